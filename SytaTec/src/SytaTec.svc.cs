using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Telvirex.TWS.GenericClass;
using TWS_Database;
using System.Windows.Forms;

namespace SytaTec
{
   /// <summary>
   /// Classe du service web du Toolkit
   /// </summary>
   public partial class SytaTec : IToolkitWebSvc
   {
      #region Méthodes & fonctions
      #region ToolkitWebSvc

      #region Gestion des appels de base
      /// <summary>
      /// Permet de récupérer un appel Held pour le mettre sur le device passé en paramètre.
      /// </summary>
      /// <param name="tokenGuid">Token de l'utilisateur (Guid userguid ou _api Guid host)</param>
      /// <param name="szCall">L'identifiant de l'appel held a récupérer</param>
      /// <param name="szDevice">Le dev sur lequel on récupère l'appel</param>
      /// <returns>0 si OK</returns>
      #endregion Gestion des appels de base
      [MethodImpl(MethodImplOptions.NoInlining)]
      public int TWS_RetrieveCall(string tokenGuid, string szCall, string szDevice)
		{
				if (!InitContext(tokenGuid, true, false).Ok) {
					return Convert.ToInt32(TWS_Constants.EError.OK_INVALID_TOKEN);

				}
            if (currentToken != null)
            {
               CResult lResult = InitDeviceContext(currentToken.DomainGuid, szDevice, false);
               if (!lResult.Ok)
               {
                  return Convert.ToInt32(TWS_Constants.EErrorParser.Parse(lResult.ErrorMessage));
               }
            }

            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false))
            {
               return Convert.ToInt32(TWS_Constants.EError.ERROR_INVALID_TOKEN);
         }


            if (!IsMyDevice(szDevice))
            {
               return Convert.ToInt32(TWS_Constants.EError.ERROR_INVALID_TOKEN);
         }

         int RetrieveCallRes = Convert.ToInt32(ActiveControl.RetrieveCall(szCall, szDevice));

            return RetrieveCallRes;
		}

		#region Gestion des appels de base
		/// <summary>
		/// Permet de récupérer un appel Held pour le mettre sur le device passé en paramètre.
		/// </summary>
		/// <param name="tokenGuid">Token de l'utilisateur (Guid userguid ou _api Guid host)</param>
		/// <param name="szDevice">Le dev sur lequel on récupère l'appel</param>
		/// <returns>0 si OK</returns>
		#endregion Gestion des appels de base
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int TWS_RetrieveCallHeld(string tokenGuid, string szDevice)
		{
				if (!InitContext(tokenGuid, true, false).Ok)
				{
					return Convert.ToInt32(TWS_Constants.EError.OK_INVALID_TOKEN);

				}
            if (currentToken != null)
            {
               CResult lResult = InitDeviceContext(currentToken.DomainGuid, szDevice, false);
               if (!lResult.Ok)
               {
                  return Convert.ToInt32(TWS_Constants.EErrorParser.Parse(lResult.ErrorMessage));
               }
            }

            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false))
            {
					return Convert.ToInt32(TWS_Constants.EError.ERROR_INVALID_TOKEN);
         }


            if (!IsMyDevice(szDevice))
            {
					return Convert.ToInt32(TWS_Constants.EError.ERROR_INVALID_TOKEN);
         }

         int RetrieveCallHeldRes = Convert.ToInt32(ActiveControl.RetrieveCallHeld(szDevice));

         return RetrieveCallHeldRes;
		}

		#region Gestion des appels de base
		/// <summary>
		/// Permet de récupérer un appel Held pour le mettre sur le device par défaut du contact.
		/// </summary>
		/// <param name="tokenGuid">Token de l'utilisateur (Guid userguid ou _api Guid host)</param>
		/// <returns>0 si OK</returns>
		#endregion Gestion des appels de base
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int TWS_RetrieveCallHeldByDefaultDevice(string tokenGuid)
		{
				if (InitContext(tokenGuid, true, false).Ok == false)
				{

					return Convert.ToInt32(TWS_Constants.EError.OK_INVALID_TOKEN);
				}
				if (string.IsNullOrEmpty(defaultDevice))
					return Convert.ToInt32(TWS_Constants.EError.ERROR_FORMAT); // pas de poste par défaut

				int RetrieveCallHeldRes = Convert.ToInt32(ActiveControl.RetrieveCallHeld(defaultDevice));

				return RetrieveCallHeldRes;
		}

      #region Gestion des appels de base
      /// <summary>
      /// Permet de faire un transfert en 1 étape sur le poste passé en paramètre
      /// </summary>
      /// <param name="tokenGuid">Token de l'utilisateur (Guid userguid ou _api Guid host)</param>
      /// <param name="szCall">Appel qui sera transferé</param>
      /// <param name="szDevice">Le dev sur lequel on a l'appel</param>
      /// <param name="szTo">Le contact a qui on transfère l'appel</param>
      /// <returns>0 si OK</returns>
      #endregion Gestion des appels de base
      [MethodImpl(MethodImplOptions.NoInlining)]
      public int TWS_SingleStepTrans(string tokenGuid, string szCall, string szDevice, string szTo)
      {
				if (!InitContext(tokenGuid, true, false).Ok)
				{
					return Convert.ToInt32(TWS_Constants.EError.OK_INVALID_TOKEN);
				}
            if (currentToken != null)
            {
               CResult lResult = InitDeviceContext(currentToken.DomainGuid, szDevice, false);
               if (!lResult.Ok)
               {
                  return Convert.ToInt32(TWS_Constants.EErrorParser.Parse(lResult.ErrorMessage));
               }
            }

            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false))
            {
               return Convert.ToInt32(TWS_Constants.EError.ERROR_INVALID_TOKEN);
         }

            if (!IsMyDevice(szDevice))
            {
               return Convert.ToInt32(TWS_Constants.EError.ERROR_INVALID_TOKEN);
         }

         szDevice = NormalizeNumber(szDevice);
         szTo = TWS_ResolveNumber(szDevice, szTo);

         int SingleStepTransRes = Convert.ToInt32(ActiveControl.SingleStepTransfer(szCall, szDevice, szTo));

         return SingleStepTransRes;
      }

      #region Gestion des appels de base
      /// <summary>
      /// Permet de faire un transfert en 1 étape sur le poste passé en paramètre
      /// </summary>
      /// <param name="tokenGuid">Token de l'utilisateur (Guid userguid ou _api Guid host)</param>
      /// <param name="szDevice">Le device local qui a l'appel</param>
      /// <param name="szTo">Le contact a qui on transfère l'appel</param>
      /// <returns>0 si OK</returns>
      #endregion Gestion des appels de base
      [MethodImpl(MethodImplOptions.NoInlining)]
      public int TWS_SingleStepTransActive(string tokenGuid, string szDevice, string szTo)
      {
				if (!InitContext(tokenGuid, true, false).Ok)
				{
					return Convert.ToInt32(TWS_Constants.EError.OK_INVALID_TOKEN);

				}
            // Vérification qu'on a le droit d'utiliser ce profil
            if (currentToken != null)
            {
               CResult lResult = InitDeviceContext(currentToken.DomainGuid, szDevice, false);
               if (!lResult.Ok)
               {
                  return Convert.ToInt32(TWS_Constants.EErrorParser.Parse(lResult.ErrorMessage));
               }
            }

            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false))
            {
               return Convert.ToInt32(TWS_Constants.EError.ERROR_INVALID_TOKEN);
         }


            if (!IsMyDevice(szDevice))
            {
               return Convert.ToInt32(TWS_Constants.EError.ERROR_INVALID_TOKEN);
         }

         szDevice = NormalizeNumber(szDevice);
         szTo = TWS_ResolveNumber(szDevice, szTo);

         int SingleStepTransActiveRes = Convert.ToInt32(ActiveControl.SingleStepTransferActive(szDevice, szTo));

         return SingleStepTransActiveRes;
      }

      #region Gestion des appels de base
      /// <summary>
      /// Permet de faire un transfert en 1 étape sur le poste par défaut du contact
      /// </summary>
      /// <param name="tokenGuid">Token de l'utilisateur (Guid userguid ou _api Guid host)</param>
      /// <param name="szTo">Le contact a qui on transfère l'appel</param>
      /// <returns>0 si OK</returns>
      #endregion Gestion des appels de base
      [MethodImpl(MethodImplOptions.NoInlining)]
      public int TWS_SingleStepTransActiveByDefaultDevice(string tokenGuid, string szTo)
      {
				if (InitContext(tokenGuid, true, false).Ok == false)
				{
					return Convert.ToInt32(TWS_Constants.EError.OK_INVALID_TOKEN);
				}

            if (string.IsNullOrEmpty(defaultDevice))
               return Convert.ToInt32(TWS_Constants.EError.ERROR_FORMAT); // pas de poste par défaut

            szTo = TWS_ResolveNumber(defaultDevice, szTo);
            int SingleStepTransActiveRes = Convert.ToInt32(ActiveControl.SingleStepTransferActive(defaultDevice, szTo));

            return SingleStepTransActiveRes;
      }

      #region Gestion des appels de base
      /// <summary>
      /// Permet de faire un transfert normal sur le poste passé en paramètre.
      /// </summary>
      /// <param name="tokenGuid">Token de l'utilisateur (Guid userguid ou _api Guid host)</param>
      /// <param name="szCall">Appel qui sera transferé</param>
      /// <param name="szDevice">Le dev sur lequel on a l'appel</param>
      /// <param name="szHeldCall">Appel en Held si il est connu</param>
      /// <param name="szHeldDev">Device local associé à l'appel held si il est connu</param>
      /// <returns>0 si OK</returns>
		#endregion Gestion des appels de base
      [MethodImpl(MethodImplOptions.NoInlining)]
      public int TWS_TransferCall(string tokenGuid, string szCall, string szDevice, string szHeldCall, string szHeldDev)
		{
				if (!InitContext(tokenGuid, true, false).Ok)
				{
					return Convert.ToInt32(TWS_Constants.EError.OK_INVALID_TOKEN);
				}
            if (currentToken != null)
            {
               CResult lResult = InitDeviceContext(currentToken.DomainGuid, szDevice, false);
               if (!lResult.Ok)
               {
                  return Convert.ToInt32(TWS_Constants.EErrorParser.Parse(lResult.ErrorMessage));
               }
            }

            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false))
            {
               return Convert.ToInt32(TWS_Constants.EError.ERROR_INVALID_TOKEN);
         }

            if (!IsMyDevice(szDevice))
            {
               return Convert.ToInt32(TWS_Constants.EError.ERROR_INVALID_TOKEN);
         }

         szDevice = NormalizeNumber(szDevice);

         int transferCallRes = Convert.ToInt32(ActiveControl.TransferCall(szCall, szDevice, szHeldCall, szHeldDev));

         return transferCallRes;
      }

      #region Gestion des appels de base
      /// <summary>
      /// Permet de faire un transfert normal sur le poste passé en paramètre
      /// </summary>
      /// <param name="tokenGuid">Token de l'utilisateur (Guid userguid ou _api Guid host)</param>
      /// <param name="szDevice">Le dev sur lequel on a l'appel</param>
      /// <returns>0 si OK</returns>
      #endregion Gestion des appels de base
      [MethodImpl(MethodImplOptions.NoInlining)]
      public int TWS_TransferCallTransActive(string tokenGuid, string szDevice)
      {
				if (!InitContext(tokenGuid, true, false).Ok)
				{
					return Convert.ToInt32(TWS_Constants.EError.OK_INVALID_TOKEN);
				}
            if (currentToken != null)
            {
               CResult lResult = InitDeviceContext(currentToken.DomainGuid, szDevice, false);
               if (!lResult.Ok)
               {
                  return Convert.ToInt32(TWS_Constants.EErrorParser.Parse(lResult.ErrorMessage));
               }
            }

            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false))
            {
               return Convert.ToInt32(TWS_Constants.EError.ERROR_INVALID_TOKEN);
         }

            if (!IsMyDevice(szDevice))
            {
               return Convert.ToInt32(TWS_Constants.EError.ERROR_INVALID_TOKEN);
         }

         szDevice = NormalizeNumber(szDevice);

         int transferCallTransActiveRes = Convert.ToInt32(ActiveControl.TransferCallActive(szDevice));

         return transferCallTransActiveRes;
      }

      #region Gestion des appels de base
      /// <summary>
      /// Permet de faire un transfert sur le contact associé à l'utilisateur du token
      /// </summary>
      /// <param name="tokenGuid">Token de l'utilisateur (Guid userguid ou _api Guid host)</param>
      /// <returns>0 si OK</returns>
      #endregion Gestion des appels de base
      [MethodImpl(MethodImplOptions.NoInlining)]
      public int TWS_TransferCallActiveByDefaultDevice(string tokenGuid)
      {
				if (!InitContext(tokenGuid, true, false).Ok)
				{
					return Convert.ToInt32(TWS_Constants.EError.OK_INVALID_TOKEN);
				}

            if (string.IsNullOrEmpty(defaultDevice))
               return Convert.ToInt32(TWS_Constants.EError.ERROR_FORMAT); // pas de poste par défaut

            int transfercallactivebydefaultdeviceRes = Convert.ToInt32(ActiveControl.TransferCallActive(defaultDevice));

            return transfercallactivebydefaultdeviceRes;
      }

      #region Gestion des appels de base
      /// <summary>
      /// Permet de mettre en parc un appel en cours sur un poste toolkit
      /// </summary>
      /// <param name="tokenGuid">Token de l'utilisateur (Guid userguid ou _api Guid host)</param>
      /// <param name="szCall">Appel qui sera mis en parc</param>
      /// <param name="szDevice">Le device local sur lequel l'appel est concerné</param>
      /// <param name="szTo">Le contact à qui on met l'appel en parc</param>
      /// <returns>0 si OK</returns>
      #endregion Gestion des appels de base
      [MethodImpl(MethodImplOptions.NoInlining)]
      public int TWS_ParkCall(string tokenGuid, string szCall, string szDevice, string szTo)
      {
				if (!InitContext(tokenGuid, true, false).Ok)
				{
					return Convert.ToInt32(TWS_Constants.EError.OK_INVALID_TOKEN);
				}

            if (currentToken != null)
            {
               CResult lResult = InitDeviceContext(currentToken.DomainGuid, szDevice, false);
               if (!lResult.Ok)
               {
                  return Convert.ToInt32(TWS_Constants.EErrorParser.Parse(lResult.ErrorMessage));
               }
            }

            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false))
            {
               return Convert.ToInt32(TWS_Constants.EError.ERROR_INVALID_TOKEN);
         }

            if (!IsMyDevice(szDevice))
            {
               return Convert.ToInt32(TWS_Constants.EError.ERROR_INVALID_TOKEN);
         }


         int parkCallRes = Convert.ToInt32(ActiveControl.ParkCall(szCall, szDevice, szTo));

         return parkCallRes;
      }

      #region Gestion des appels de base
      /// <summary>
      /// Permet de mettre en parc un appel en cours sur le poste de l'utilisateur authentifié par le token donné
      /// </summary>
      /// <param name="tokenGuid">Token de l'utilisateur (Guid userguid ou _api Guid host)</param>
      /// <param name="szTo">Le contact à qui on met l'appel en parc</param>
      /// <returns>0 si OK</returns>
      #endregion Gestion des appels de base
      [MethodImpl(MethodImplOptions.NoInlining)]
      public int TWS_ParkCallActiveByDefaultDevice(string tokenGuid, string szTo)
      {
				if (!InitContext(tokenGuid, true, false).Ok)
				{
					return Convert.ToInt32(TWS_Constants.EError.OK_INVALID_TOKEN);
				}
            if (string.IsNullOrEmpty(defaultDevice))
               return Convert.ToInt32(TWS_Constants.EError.ERROR_FORMAT); // pas de poste par défaut

            int parkCallActiveRes = Convert.ToInt32(ActiveControl.ParkCallActive(defaultDevice, szTo));

            return parkCallActiveRes;
      }

      #region Gestion des appels de base
      /// <summary>
		/// Envoie une facility sur le poste actuellement utilisé par le contact actuellement authentifié 
      /// par le token passé en paramètre
      /// </summary>
      /// <param name="tokenGuid">Token de l'utilisateur (Guid userguid ou _api Guid host)</param>
      /// <param name="szPrefix">Type de facilité à utiliser (HOLD, HOLDRMP, HOLD_ALERT, HOLD_TS, HOLD_TS_RMP_ALERT)</param>
      /// <param name="szArg">Numéro associé à la facilité</param>
      /// <returns>0 si OK</returns>
      #endregion Gestion des appels de base
      [MethodImpl(MethodImplOptions.NoInlining)]
      public int TWS_SendFacility(string tokenGuid, string szPrefix, string szArg)
      {
				if (!InitContext(tokenGuid, true, false).Ok)
				{
					return Convert.ToInt32(TWS_Constants.EError.OK_INVALID_TOKEN);
				}

            if (string.IsNullOrEmpty(defaultDevice))
               return Convert.ToInt32(TWS_Constants.EError.ERROR_FORMAT); // pas de poste par défaut

            int sendfacilityRes = Convert.ToInt32(ActiveControl.SendFacility(defaultDevice, szPrefix, szArg));

            return sendfacilityRes;
      }

      #region Gestion d'un agent
      /// <summary>
      /// Positionne l'état d'un agent
      /// </summary>
      /// <param name="tokenGuid">Token de l'utilisateur (Guid userguid ou _api Guid host)</param>
      /// <param name="agentId">identifiant de l'agent: c'est le numéro du device</param>
      /// <param name="state">Etat de l'agent</param>
      /// <returns>0 si OK</returns>
      #endregion Gestion d'un agent
      [MethodImpl(MethodImplOptions.NoInlining)]
      public int TWS_SetAgentState(string tokenGuid, string agentId, int state)
      {
				if (!InitContext(tokenGuid, true, false).Ok)
				{
					return Convert.ToInt32(TWS_Constants.EError.OK_INVALID_TOKEN);
				}
            if (string.IsNullOrEmpty(defaultDevice))
               return Convert.ToInt32(TWS_Constants.EError.ERROR_FORMAT); // pas de poste par défaut

            int setagentstateRes = Convert.ToInt32(ActiveControl.SetAgentState(defaultDevice, agentId, state));

            return setagentstateRes;
      }

      #region Gestion d'un agent
      /// <summary>
      /// Permet de se logguer à un groupe
      /// </summary>
      /// <param name="tokenGuid">Token de l'utilisateur (Guid userguid ou _api Guid host)</param>
      /// <param name="szDevice">Le poste demandant le "login"</param>
      /// <param name="agentDevice">le device a loguer comme Agent</param>
      /// <param name="agentID">le proprio du poste humain s'il est présent. S'il est vide le poste est "déloggué"</param>
      /// <param name="agentGroup">Le groupe sur lequel on va logguer l'agent</param>
      /// <param name="password">Le mot de passe de l'AGENT</param>
      /// <returns>0 si OK</returns>
		#endregion Gestion d'un agent

		[MethodImpl(MethodImplOptions.NoInlining)]
      public int TWS_AgentLogin(string tokenGuid, string szDevice, string agentDevice, string agentID, string agentGroup, string password)
		{
				if (!InitContext(tokenGuid, true, false).Ok)
				{
					return Convert.ToInt32(TWS_Constants.EError.OK_INVALID_TOKEN);
				}
            // Vérification qu'on a le droit d'utiliser ce profil
            if (currentToken != null)
            {
               CResult lResult = InitDeviceContext(currentToken.DomainGuid, szDevice, false);
               if (!lResult.Ok)
               {
                  return Convert.ToInt32(TWS_Constants.EErrorParser.Parse(lResult.ErrorMessage));
               }
            }

            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false))
            {
               return Convert.ToInt32(TWS_Constants.EError.ERROR_INVALID_TOKEN);
            }

            if (!IsMyDevice(szDevice))
            {
               return Convert.ToInt32(TWS_Constants.EError.ERROR_INVALID_TOKEN);
            }

         int agentloginRes = Convert.ToInt32(ActiveControl.AgentLogin(szDevice, agentDevice, agentID, agentGroup, password));

         return agentloginRes;
      }

		#region Gestion d'un agent
		/// <summary>
		/// Permet à l'agent de se deloguer d'un groupe
		/// </summary>
		/// <param name="tokenGuid">Token de l'utilisateur (Guid userguid ou _api Guid host)</param>
		/// <param name="szDevice">Le device sur le quel l'agent se trouve. Il doit être borné au token (envoyé à la connexion)</param>
		/// <param name="agentID">le proprio du poste humain s'il est présent. S'il est vide le poste est "déloggué" ou c'est le device AGENT qui sera deloggué</param>
		/// <param name="password">Le mot de passe du AGENT</param>
		/// <returns>0 si OK</returns>
		#endregion Gestion d'un agent
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int TWS_AgentLogout(string tokenGuid, string szDevice, string agentID, string password)
		{
				if (!InitContext(tokenGuid, true, false).Ok)
				{
					return Convert.ToInt32(TWS_Constants.EError.OK_INVALID_TOKEN);
				}
            if (currentToken != null)
            {
               CResult lResult = InitDeviceContext(currentToken.DomainGuid, szDevice, false);
               if (!lResult.Ok)
               {
                  return Convert.ToInt32(TWS_Constants.EErrorParser.Parse(lResult.ErrorMessage));
               }
            }
            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false))
            {
               return Convert.ToInt32(TWS_Constants.EError.ERROR_INVALID_TOKEN);
            }

            if (!IsMyDevice(szDevice))
            {
					return Convert.ToInt32(TWS_Constants.EError.ERROR_INVALID_TOKEN);
            }

            int agentlogoutRes = Convert.ToInt32(ActiveControl.AgentLogout(szDevice, agentID, password));

            return agentlogoutRes;
      }

      #region Gestion d'un agent
      /// <summary>
      /// Permet d'obtenir le status de l'agent
      /// </summary>
      /// <param name="tokenGuid">Token de l'utilisateur (Guid userguid ou _api Guid host)</param>
      /// <param name="szDevice">Le device du demandeur. Il doit être borné au token (envoyé à la connexion)</param>
      /// <returns>Le status de l'agent
      /// -2 QUEUE_STATUS_AGENT_INTRANSFER
      /// -1 QUEUE_STATUS_AGENT_PENDINGSTATUSCHANGED
      /// 1 QUEUE_STATUS_AGENT_LOGIN
      /// 99 QUEUE_STATUS_AGENT_LOGIN_HUMAN (Agent loggued with a human inside)
      /// 0 QUEUE_STATUS_AGENT_LOGOUT
      /// 2 QUEUE_STATUS_AGENT_WAITTING
      /// 3 QUEUE_STATUS_AGENT_WRAPUP
      /// 98 QUEUE_STATUS_AGENT_LOGIN_BOUTONS (Agent loggued with a human inside)
      ///Sinon -1 si nok
      /// </returns>
      #endregion Gestion d'un agent

      [MethodImpl(MethodImplOptions.NoInlining)]
      public int TWS_QueryAgentState(string tokenGuid, string szDevice)
		{
				if (!InitContext(tokenGuid, true, false).Ok)
				{
					return (int)TWS_Constants.EError.OK_INVALID_TOKEN;

				}
            if (currentToken != null)
            {
               CResult lResult = InitDeviceContext(currentToken.DomainGuid, szDevice, false);
               if (!lResult.Ok)
               {
                  return Convert.ToInt32(TWS_Constants.EErrorParser.Parse(lResult.ErrorMessage));
               }
            }
            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false))
            {
               return (int)TWS_Constants.EError.ERROR_INVALID_TOKEN;
            }
			
            if (!IsMyDevice(szDevice))
            {
					return (int)TWS_Constants.EError.ERROR_INVALID_TOKEN;
            }

            int queryagentstateRes = ActiveControl.QueryAgentState(szDevice);

            return queryagentstateRes;
      }

      #region Gestion d'un agent
      /// <summary>
      /// Permet l'obtenir le status de l'agent associé au device par défaut
      /// </summary>
      /// <param name="tokenGuid">Token de l'utilisateur (Guid userguid ou _api Guid host)</param>
      /// <returns>Le status de l'agent.
      /// -2 QUEUE_STATUS_AGENT_INTRANSFER
      /// -1 QUEUE_STATUS_AGENT_PENDINGSTATUSCHANGED
      /// 1 QUEUE_STATUS_AGENT_LOGIN
      /// 99 QUEUE_STATUS_AGENT_LOGIN_HUMAN (Agent loggued with a human inside)
      /// 0 QUEUE_STATUS_AGENT_LOGOUT
      /// 2 QUEUE_STATUS_AGENT_WAITTING
      /// 3 QUEUE_STATUS_AGENT_WRAPUP
      /// 98 QUEUE_STATUS_AGENT_LOGIN_BOUTONS (Agent loggued with a human inside)
      /// Sinon -1 si nok
      /// </returns>
      #endregion Gestion d'un agent
      [MethodImpl(MethodImplOptions.NoInlining)]
      public int TWS_QueryAgentStateByDefaultDevice(string tokenGuid)
      {
				if (!InitContext(tokenGuid, true, false).Ok)
				{
					return Convert.ToInt32(TWS_Constants.EError.OK_INVALID_TOKEN);
				}
            if (string.IsNullOrEmpty(defaultDevice))
               return Convert.ToInt32(TWS_Constants.EError.ERROR_FORMAT); // pas de poste par défaut

            int queryagentstatebydefaultdeviceRes = ActiveControl.QueryAgentState(defaultDevice);

            return queryagentstatebydefaultdeviceRes;
      }

      #region Gestion des appels de base
      /// <summary>
      /// Permet de récupérer la liste des profils de l'utilisateur du token
      /// </summary>
      /// <param name="tokenGuid">Token de l'utilisateur (Guid userguid ou _api Guid host)</param>
      /// <param name="szDevice">Le device de retour du prefix API</param>
      /// <returns>La liste des device sous forme de CDeviceSet</returns>
      #endregion Gestion des appels de base
      [MethodImpl(MethodImplOptions.NoInlining)]
      public CGenericDeviceSet[] TWS_GetMyDeviceSetList(string tokenGuid, string szDevice)
      {
				if (!InitContext(tokenGuid, true, false).Ok)
				{
					return null;
				}

				if (currentToken != null)
            {
               var lResult = InitDeviceContext(currentToken.DomainGuid, szDevice, false);
               if (!lResult.Ok)
               {
                  return null;
               }
            }

            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false))
            {
               return null;
            }
				if (!IsMyDevice(szDevice))
				{
					return null;
				}

            if (ActiveControl.MonitorType == TWS_Constants.EMonitorType.MONITOR_VOCAL)
            {
               var device = SelleNia.CContext.Controllers.Admin.GetDeviceByNumber(szDevice, Contact.DomainGuid);

               List<CGenericDeviceSet> tempDevice = new List<CGenericDeviceSet>();

               if (device.IsOneNumber == true)
               {
                  tempDevice.Add(new CGenericDeviceSet(MessageStrings.Lookup.mPugBwbcaU(3310), MessageStrings.Lookup.mPugBwbcaU(3316), TWS_Constants.EPbxType.VOCALVIZ, Protocol, string.Empty, true, ""));
                  tempDevice.Add(new CGenericDeviceSet(MessageStrings.Lookup.mPugBwbcaU(3310), MessageStrings.Lookup.mPugBwbcaU(1784), TWS_Constants.EPbxType.VOCALVIZ, Protocol, string.Empty, true, ""));
               }
               else
               {
                  tempDevice.Add(new CGenericDeviceSet(MessageStrings.Lookup.mPugBwbcaU(3310), MessageStrings.Lookup.mPugBwbcaU(3316), TWS_Constants.EPbxType.VOCALVIZ, Protocol, string.Empty, true, ""));
               }

               return tempDevice.ToArray();
            }

            return ActiveControl.getMyDeviceSetList(defaultDevice);
      }

      #region Gestion des appels de base
      /// <summary>
      /// Permet d'activer un profil de l'utilisateur du token
      /// </summary>
      /// <param name="tokenGuid">Token de l'utilisateur (Guid userguid ou _api Guid host)</param>
      /// <param name="szDevice">Le device du Prefix</param>
      /// <param name="szId">Le profil a activer</param>
      /// <returns>0 ok</returns>
      #endregion Gestion des appels de base
      [MethodImpl(MethodImplOptions.NoInlining)]
      public int TWS_SetMyActiveDeviceSet(string tokenGuid, string szDevice, string szId)
      {
				if (!InitContext(tokenGuid, true, false).Ok)
				{
					return Convert.ToInt32(TWS_Constants.EError.OK_INVALID_TOKEN);
				}
            if (currentToken != null)
            {
               CResult lResult = InitDeviceContext(currentToken.DomainGuid, szDevice, false);
               if (!lResult.Ok)
               {
                  return Convert.ToInt32(TWS_Constants.EErrorParser.Parse(lResult.ErrorMessage));
               }
            }

            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false))
            {
               return Convert.ToInt32(TWS_Constants.EError.ERROR_INVALID_TOKEN);
            }

				if (!IsMyDevice(szDevice))
				{
					return Convert.ToInt32(TWS_Constants.EError.ERROR_INVALID_TOKEN);
				}
				
            int ressetmyactivedeviceset = Convert.ToInt32(ActiveControl.setMyActiveDeviceSet(defaultDevice, szId));

				return ressetmyactivedeviceset;
      }

      #region Gestion des appels de base
      /// <summary>
      /// Permet d'activer un profil de l'utilisateur du token à partir de son nom
      /// </summary>
      /// <param name="tokenGuid">Token de l'utilisateur (Guid userguid ou _api Guid host)</param>
      /// <param name="szDevice">Le device du Prefix</param>
      /// <param name="szName">Le nom du profil a activer</param>
      /// <returns>0 ok</returns>
      #endregion Gestion des appels de base
      [MethodImpl(MethodImplOptions.NoInlining)]
      public int TWS_SetMyActiveDeviceSetByName(string tokenGuid, string szDevice, string szName)
      {
				if (!InitContext(tokenGuid, true, false).Ok)
				{
					return Convert.ToInt32(TWS_Constants.EError.OK_INVALID_TOKEN);
				}
            if (currentToken != null)
            {
               CResult lResult = InitDeviceContext(currentToken.DomainGuid, szDevice, false);
               if (!lResult.Ok)
               {
                  return Convert.ToInt32(TWS_Constants.EErrorParser.Parse(lResult.ErrorMessage));
               }
            }

            if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, false))
            {
               return Convert.ToInt32(TWS_Constants.EError.ERROR_INVALID_TOKEN);
            }

				if (!IsMyDevice(szDevice))
				{
					return -1;
				}

				int ressetmyactivedevicesetbyname = Convert.ToInt32(ActiveControl.setMyActiveDeviceSetByName(defaultDevice, szName));

				return ressetmyactivedevicesetbyname;
      }

      #region Gestion des appels de base
      /// <summary>
      /// Permet de mettre un renvoi destiné à l'agent actuellement actif
      /// </summary>
      /// <param name="szTo">Destinataire du renvoi.</param>
      /// <param name="szType">Le type de renvoi souhaité sous forme de chaine de caractères.
      /// </param>
      /// <returns>Le résultat de l'appel du code de renvoi</returns>
      #endregion Gestion des appels de base
      [MethodImpl(MethodImplOptions.NoInlining)]
      public int TWS_SetForwardByFacility(string szTo, string szType)
      {
         InitContext(szTo, true, false);
         // Ca swiche sur le type
         string FeatureAccessCode = string.Empty;
         if (szTo != "")
         {
            if (szType == MessageStrings.Lookup.mPugBwbcaU(3326))
            {
               FeatureAccessCode = MessageStrings.Lookup.mPugBwbcaU(3348) + szTo;
            }
            else if (szType == MessageStrings.Lookup.mPugBwbcaU(3358))
            {
               FeatureAccessCode = MessageStrings.Lookup.mPugBwbcaU(3370) + szTo;
            }
            else if (szType == MessageStrings.Lookup.mPugBwbcaU(3380))
            {
               FeatureAccessCode = MessageStrings.Lookup.mPugBwbcaU(3400) + szTo;
            }
            else if (szType == MessageStrings.Lookup.mPugBwbcaU(3410))
            {
               FeatureAccessCode = MessageStrings.Lookup.mPugBwbcaU(3438) + szTo;
            }
            else if (szType == MessageStrings.Lookup.mPugBwbcaU(3448))
            {
               FeatureAccessCode = MessageStrings.Lookup.mPugBwbcaU(3476) + szTo;
            }

            // on fait le call du FAC
            int makecallresult = Convert.ToInt32(ActiveControl.MakeCall(defaultDevice, FeatureAccessCode));

            return makecallresult;
         }
         else
         {
            if (szType == MessageStrings.Lookup.mPugBwbcaU(3326))
            {
               FeatureAccessCode = MessageStrings.Lookup.mPugBwbcaU(3486);
            }
            else if (szType == MessageStrings.Lookup.mPugBwbcaU(3358))
            {
               FeatureAccessCode = MessageStrings.Lookup.mPugBwbcaU(3496);
            }
            else if (szType == MessageStrings.Lookup.mPugBwbcaU(3380))
            {
               FeatureAccessCode = MessageStrings.Lookup.mPugBwbcaU(3506);
            }
            else if (szType == MessageStrings.Lookup.mPugBwbcaU(3410))
            {
               FeatureAccessCode = MessageStrings.Lookup.mPugBwbcaU(3516) + szTo;
            }
            else if (szType == MessageStrings.Lookup.mPugBwbcaU(3448))
            {
               FeatureAccessCode = MessageStrings.Lookup.mPugBwbcaU(3526) + szTo;
            }

            // on fait le call du FAC
            int makecallresult = Convert.ToInt32(ActiveControl.MakeCall(defaultDevice, FeatureAccessCode));

            return makecallresult;
         }
      }

      #region API VoiceMessaging
      /// <summary>
      /// Envoi les commandes clavier sur la VoiceMessaging platform.
      /// </summary>
      /// <param name="vmProfile">Le profil sur lequel on effectue le rappel.</param>
      /// <param name="szSequence">la chaine contenant la commande keypad.</param>
      /// <returns>0</returns>
      #endregion API VoiceMessaging

      [MethodImpl(MethodImplOptions.NoInlining)]
      public int TWS_vmExecByDefaulDevice(string vmProfile, string szSequence)
      {
			return 0;
		}

		#region API VoiceMessaging
		/// <summary>
		/// Récupère l'identifiant du profil affecté à l'utilisateur dont le numéro de téléphone est passé en paramètre
		/// </summary>
		/// <param name="vmNumber">Numéro de l'utilisateur dont on souhaite récupérer le profil </param>
		/// <returns>Une chaîne vide</returns>
		#endregion API VoiceMessaging

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string TWS_vmGetMyProfil(string vmNumber)
		{
			return string.Empty;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CProviderInfos[] TWS_GetProvidersState(string domainGuid, TWS_Constants.EProtocol protocol)
		{
         IGenericMonitor monitor = null;
			CProviderInfos[] returnedInfos = null;

			try
			{
				switch (protocol) {
					case TWS_Constants.EProtocol.PROT_SIP:
						 monitor = CcstaMonitors.getControl(domainGuid);
						break;
					case TWS_Constants.EProtocol.PROT_MITEL:
						 monitor = MonitorsSecondary.getControl(domainGuid);
						break;
					case TWS_Constants.EProtocol.PROT_VOCAL:
						 monitor = MonitorsTertiary.getControl(domainGuid);
						break;
					default:
						 monitor = null;
						break;
				}

				if (monitor != null)
				{
					returnedInfos = monitor.GetProvidersState();
				}
			}
			catch (Exception e)
			{
				TWS_Logger.CLogger.ErrorLog(MessageStrings.Lookup.mPugBwbcaU(1194), e);
			}

			return returnedInfos;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CDeviceInfos[] TWS_GetDevicesState(string domainGuid, TWS_Constants.EProtocol protocol, string firstNumber, string lastNumber)
		{
         IGenericMonitor monitor = null;
			CDeviceInfos[] returnedInfos = null;

			try
			{
				switch (protocol) {
					case TWS_Constants.EProtocol.PROT_SIP:
						 monitor = CcstaMonitors.getControl(domainGuid);
						break;
					case TWS_Constants.EProtocol.PROT_MITEL:
						 monitor = MonitorsSecondary.getControl(domainGuid);
						break;
					case TWS_Constants.EProtocol.PROT_VOCAL:
						 monitor = MonitorsTertiary.getControl(domainGuid);
						break;
					default:
						 monitor = null;
						break;
				}

				if (monitor != null)
				{
					returnedInfos = monitor.GetDevicesState(firstNumber, lastNumber);
				}
			}
			catch (Exception e)
			{
				TWS_Logger.CLogger.ErrorLog(MessageStrings.Lookup.mPugBwbcaU(1194), e);
			}

			return returnedInfos;
		}


		/// <summary>
		/// Permet l'envoi d'un message par le webservice
		/// pour le transmettre aux utilisateurs ayant accès à la classe/application spécifique
		/// </summary>
		/// <param name="tokenGuid">Token de l'utilisateur envoyant le message</param>
		/// <param name="_userGuid">Utilisateur destinataire de l'évènement</param>
		/// <param name="_class">Classe du message</param>
		/// <param name="_application">Application du message</param>
		/// <param name="_xmlEvent">Contenu XML du message</param>
		#region Messages Moderators

		#endregion Messages Moderators
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void TWS_SendMessageEvent(string tokenGuid, string _userGuid, string _class, string _application, string _xmlEvent)
		{
			if (!InitContext(tokenGuid, true, false).Ok)
			{
				return;
			}
			CGenericMessageEvent messageEvent = new CGenericMessageEvent(_class, _application, _xmlEvent);
			CGenericEvent genericEvent = new CGenericEvent(_userGuid, string.Empty, string.Empty, messageEvent);
			EventProvider.sendGenericEvent(genericEvent, false);
		}

		/// <summary>
		/// Permet de faire le Make Call sur le poste par défaut
		/// Dispo pour les appli avec profil web call back ou direct call back
		/// </summary>
		/// <param name="tokenGuid">Token de l'utilisateur envoyant le message</param>
		/// <param name="szTo">Le numero appelé</param>
		/// <returns>0 si OK</returns>

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int TWS_OpenMakeCallByDefaultDevice(string tokenGuid, string szTo)
		{
			if (!InitContext(tokenGuid, false, false).Ok)
			{
				return Convert.ToInt32(TWS_Constants.EError.OK_INVALID_TOKEN);
			}
			if (string.IsNullOrEmpty(defaultDevice))
			{ 
				return -1;
			}

			bool amiALLOWED = false;

			// Contrôle des droits sur les applications Click-To-Call
			if (SelleNia.CContext.Controllers.Authorizations.IsUserAuthorizedToApplication(MakeCallAppGuid, Contact.Guid) ||
				 SelleNia.CContext.Controllers.Authorizations.IsUserAuthorizedToApplication(CalApplicationGuid, Contact.Guid))
			{
				amiALLOWED = true;
			}

			if (amiALLOWED == false)
			{
				return -25; // "Bad permission"
			}

            szTo = TWS_ResolveNumber(tokenGuid, szTo);

            SelectActiveMonitor();

			return Convert.ToInt32(MakeCallMonitor.OpenMakeCall(defaultDevice, szTo));
		}

		/// <summary>
		/// Permet de faire le Make Call sur le poste passé en paramètre
		/// Dispo pour les appli avec profil web call back
		/// </summary>
		/// <param name="tokenGuid">Token de l'utilisateur envoyant le message</param>
		/// <param name="szDevice">Le numero du device</param>
		/// <param name="szTo">Le numero appelé</param>
		/// <returns>0 si OK</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int TWS_OpenMakeCall(string tokenGuid, string szDevice, string szTo)
		{
			if (!InitContext(tokenGuid, true, false).Ok)
			{
				return Convert.ToInt32(TWS_Constants.EError.OK_INVALID_TOKEN);
			}
			if (!IsUserAuthorizedForPhone(tokenGuid, szDevice, true))
			{
				return Convert.ToInt32(TWS_Constants.EError.ERROR_INVALID_TOKEN);
			}
			if (IsMyDevice(szDevice) == false)
			{
				return Convert.ToInt32(TWS_Constants.EError.ERROR_INVALID_TOKEN);
			}
			string callingDevice = defaultDevice != MessageStrings.Lookup.mPugBwbcaU(1312) && IsTokenLimited == false ? defaultDevice : szDevice ;
			if (defaultDevice != MessageStrings.Lookup.mPugBwbcaU(1312) && IsTokenLimited == false)
			{
				bool amiALLOWED = false;

				// Pour simplifier la gestion des API avec contrôle profil
				if (SelleNia.CContext.Controllers.Authorizations.IsUserAuthorizedToApplication(TWS_Constants.CTwsApplicationsGuids.OMK, Contact.Guid) || SelleNia.CContext.Controllers.Authorizations.IsUserAuthorizedToApplication(TWS_Constants.CTwsApplicationsGuids.CAL, Contact.Guid))
				{
					amiALLOWED = true;
				}

				if (amiALLOWED == false)
				{
					return -25; // "Bad permission"
				}
			}

            szTo = TWS_ResolveNumber(tokenGuid, szTo);

            SelectActiveMonitor();

			return Convert.ToInt32(MakeCallMonitor.OpenMakeCall(callingDevice, szTo));
		}
      #endregion ToolkitWebSvc
      #endregion Méthodes & fonctions
   }
}
