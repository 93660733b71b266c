/*
 * Provides domain-scoped reads, saves and deletes for intercom groups, mail servers, SMS providers
 * and PBX links, all backed by CContext.Database. Each getter filters by DomainGuid and returns
 * null if the query throws. Each save rejects an empty DomainGuid before calling Database.Save.
 * Intercom groups and PBX links then go further: they notify the Update controller and keep
 * related state in step, namely bound groups for intercom groups and a domain parameter holding
 * the link protocol for PBX links. Every public method catches its exceptions and logs them; the
 * CResult-returning ones also copy the message into ErrorMessage instead of rethrowing.
 */
using System;
using System.Linq;
using TWS_Constants;
using TWS_Database;
using SelleNia;
using TWS_Logger;

namespace RenleZo
{
	/// <summary>
	/// CAdminController.
	/// </summary>
	public partial class CAdminController : TWS_Interfaces.IAdminController
	{
        #region Интерфейс IAdminController

        #region IntercomGroups
        /// <summary>
        /// GetIntercomGroupsByDomain - возвращает список абонентских групп домена по GUID домена.
        /// </summary>
        /// <param name="guidDomain">GUID домена</param>
        public CIntercomGroup[] GetIntercomGroupsByDomain(string guidDomain)
        {
            // Stays null if the query throws, so callers must tell null (failure) apart from an
            // empty array (the domain has no groups).
            CIntercomGroup[] result = null;
            try
            {
                // ToArray runs the query inside the try, so database errors are caught here rather
                // than at the caller's enumeration.
                result = (from obj in CContext.Database.Queryable<CIntercomGroup>() where obj.DomainGuid == guidDomain select obj).ToArray();
            }
            catch(Exception ex)
            {
                // The error is only logged and the caller receives null.
                CLogger.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// SaveIntercomGroup - сохраняет абонентскую группу домена.
        /// </summary>
        /// <param name="intercomGroup">сохраняемая абонентская группа</param>
        public CResult<CIntercomGroup> SaveIntercomGroup(CIntercomGroup intercomGroup)
        {
            // If validation or saving throws before reassignment, this empty result is returned
            // carrying only ErrorMessage.
            CResult<CIntercomGroup> result = new CResult<CIntercomGroup>();
            try
            {
                // A null argument throws NullReferenceException here, which ends up as the
                // ErrorMessage of the default result.
                if (String.IsNullOrEmpty(intercomGroup.DomainGuid))
                    throw new CTwsException("Domain undefined.");

                // The database result replaces the local one wholesale; if its Result is null, no
                // signal or bound-group work is done and this object is returned as is.
                result = CContext.Database.Save(intercomGroup);

                if (result.Result != null)
                {
                    // Announces the Guid of the saved object as returned by Save, not the one read
                    // from the argument.
                    CContext.Controllers.Update.SignalUpdate(EUpdateWhat.INTERCOM_GROUP, result.Result.Guid, true);

                    // Keeps a bound group keyed by this intercom group's GUID, name and domain. By
                    // this point the group is already saved and signalled, so a failure here only
                    // surfaces as ErrorMessage.
                    SaveBoundGroup(result.Result.Guid, EGuidType.INTERCOM, result.Result.Name, result.Result.DomainGuid).ThrowIfError();
                }
            }
            catch(Exception ex)
            {
                // If the exception came after the save, result still holds the saved object, so
                // the caller can see both Result and ErrorMessage.
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// DeleteIntercomGroups - удаляет абонентские группы домена.
        /// </summary>
        /// <param name="guidsIntercomGroups">массив GUID-ов удаляемых абонентских групп</param>
        public CResult DeleteIntercomGroups(string[] guidsIntercomGroups)
        {
            CResult result = new CResult();
            try
            {
                result = CContext.Database.Delete<CIntercomGroup>(guidsIntercomGroups);
                // Throws on a failed delete so neither the group signal nor the bound-group
                // cleanup runs for rows that still exist.
                result.ThrowIfError();
                // Sends one group-level signal with the whole GUID array rather than one signal
                // per group.
                CContext.Controllers.Update.SignalUpdate(EUpdateWhat.G_INTERCOM_GROUP, guidsIntercomGroups);

                // Bound groups are removed last; if this fails, the groups themselves are already
                // deleted and signalled.
                DeleteBoundGroups(guidsIntercomGroups, EGuidType.INTERCOM).ThrowIfError();
            }
            catch(Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }
        #endregion

        #region MailServers
        /// <summary>
        /// GetMailServersByDomain - возвращает список почтовых серверов домена по GUID домена.
        /// </summary>
        /// <param name="guidDomain">GUID домена</param>
        public CMailServer[] GetMailServersByDomain(string guidDomain)
        {
            CMailServer[] result = null;
            try
            {
                // Same pattern as the intercom group lookup: null on error, empty array when the
                // domain has none.
                result = (from obj in CContext.Database.Queryable<CMailServer>() where obj.DomainGuid == guidDomain select obj).ToArray();
            }
            catch(Exception ex)
            {
                CLogger.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// SaveMailServer - сохраняет почтовый сервер.
        /// </summary>
        /// <param name="mailServer">сохраняемый почтовый сервер</param>
        public CResult<CMailServer> SaveMailServer(CMailServer mailServer)
        {
            CResult<CMailServer> result = new CResult<CMailServer>();
            try
            {
                if (String.IsNullOrEmpty(mailServer.DomainGuid))
                    throw new CTwsException("Domain undefined.");
                // Unlike intercom groups, saving a mail server sends no update signal.
                result = CContext.Database.Save(mailServer);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// DeleteMailServers - удаляет почтовые сервера.
        /// </summary>
        /// <param name="guidsMailServers">массив GUID-ов удаляемых почтовых серверов</param>
        public CResult DeleteMailServers(string[] guidsMailServers)
        {
            CResult result = new CResult();
            try
            {
                // The delete result is returned unchanged; it is neither checked with ThrowIfError
                // nor signalled.
                result = CContext.Database.Delete<CMailServer>(guidsMailServers);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }
        #endregion

        #region SmsProviders
        /// <summary>
        /// GetSmsProvidersByDomain - возвращает список СМС-провайдеров домена по GUID домена.
        /// </summary>
        /// <param name="guidDomain">GUID домена</param>
        public CSmsProvider[] GetSmsProvidersByDomain(string guidDomain)
        {
            CSmsProvider[] result = null;
            try
            {
                // Null is returned on error, and an empty array when nothing matches.
                result = (from obj in CContext.Database.Queryable<CSmsProvider>() where obj.DomainGuid == guidDomain select obj).ToArray();
            }
            catch(Exception ex)
            {
                CLogger.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// SaveSmsProvider - сохраняет СМС-провайдер.
        /// </summary>
        /// <param name="smsProvider">сохраняемый СМС-провайдер</param>
        public CResult<CSmsProvider> SaveSmsProvider(CSmsProvider smsProvider)
        {
            CResult<CSmsProvider> result = new CResult<CSmsProvider>();
            try
            {
                if (String.IsNullOrEmpty(smsProvider.DomainGuid))
                    throw new CTwsException("Domain undefined.");
                // No update signal is sent after saving.
                result = CContext.Database.Save(smsProvider);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// DeleteSmsProviders - удаляет СМС-провайдеры.
        /// </summary>
        /// <param name="guidsSmsProviders">массив GUID-ов удаляемых СМС-провайдеров</param>
        public CResult DeleteSmsProviders(string[] guidsSmsProviders)
        {
            CResult result = new CResult();
            try
            {
                // Returned as received from the database, with no signalling.
                result = CContext.Database.Delete<CSmsProvider>(guidsSmsProviders);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }
        #endregion

        #region PbxLinks
        /// <summary>
        /// GetPbxLinksByDomain - возвращает список связок АТС домена по GUID домена.
        /// </summary>
        /// <param name="guidDomain">GUID домена</param>
        public CPbxLink[] GetPbxLinksByDomain(string guidDomain)
        {
            CPbxLink[] result = null;
            try
            {
                // Null on error; otherwise every link whose DomainGuid equals the argument.
                result = (from obj in CContext.Database.Queryable<CPbxLink>() where obj.DomainGuid == guidDomain select obj).ToArray();
            }
            catch(Exception ex)
            {
                CLogger.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// GetPbxLinksByProtocol - возвращает список звязок АТС домена по GUID домена и протоколу.
        /// </summary>
        /// <param name="guidDomain">GUID домена</param>
        /// <param name="protocol">протокол</param>
        public CPbxLink[] GetPbxLinksByProtocol(string guidDomain, EProtocol protocol)
        {
            CPbxLink[] result = null;
            try
            {
                // Both enums are cast to int, so matching is by numeric value.
                result = (from obj in CContext.Database.Queryable<CPbxLink>() where obj.DomainGuid == guidDomain && (int)obj.Protocol == (int)protocol select obj).ToArray();
            }
            catch(Exception ex)
            {
                CLogger.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// SavePbxLink - сохраняет связку АТС.
        /// </summary>
        /// <param name="pbxLink">сохраняемая связка АТС</param>
        public CResult<CPbxLink> SavePbxLink(CPbxLink pbxLink)
        {
            // Logged at error level on every call, not only when a failure occurs.
            CLogger.Error("SavePbxLink...");
            CResult<CPbxLink> result = new CResult<CPbxLink>();
            try
            {
                if (String.IsNullOrEmpty(pbxLink.DomainGuid))
                    throw new CTwsException("Domain undefined.");

                // Automatic port selection applies only to the four trunk link types, and only
                // when the caller left Port at 0.
                if (pbxLink.PbxType == EPbxType.SIP_TRUNK || pbxLink.PbxType == EPbxType.H323_TRUNK
                    || pbxLink.PbxType == EPbxType.CISCO_UCM_TRUNK_LINK || pbxLink.PbxType == EPbxType.CISCO_UCM_TRUNK_INBOUND_LINK)
                {
                    if (pbxLink.Port == 0)
                    {
                        int i = -1;
                        // The ports come from trunk links of every domain, with no domain filter,
                        // so the chosen port is unused by any trunk link in the database.
                        int[] temp = (from obj in CContext.Database.Queryable<CPbxLink>()
                                      where obj.PbxType == EPbxType.SIP_TRUNK || obj.PbxType == EPbxType.H323_TRUNK
                                      || obj.PbxType == EPbxType.CISCO_UCM_TRUNK_LINK || obj.PbxType == EPbxType.CISCO_UCM_TRUNK_INBOUND_LINK
                                      select obj.Port).ToArray().OrderBy(x => x).ToArray();
                        // Takes the first free port from 7000 to 8000 inclusive. Example: if 7000,
                        // 7001 and 7003 are taken, j stops at 7002. If all 1001 ports are taken, i
                        // keeps -1 and that value is stored as the Port.
                        for (int j = 7000; j <= 8000; j++)
                            if (!temp.Contains(j))
                            {
                                i = j;
                                break;
                            }
                        pbxLink.Port = i;

                    }
                }

                // The port chosen above is persisted together with the rest of the link in this
                // single save.
                result = CContext.Database.Save(pbxLink);

                if (result.Result != null)
                {
                    // For links with a real protocol, the domain's register-server parameter is
                    // rewritten before any update signal is sent.
                    if (result.Result.Protocol != EProtocol.NONE)
                        ApplyProtocolToDomainParameter(result.Result.DomainGuid, result.Result.Protocol);

                    // WasNew selects the NEW_* signal codes over the update codes; a protocol
                    // other than the four listed sends no signal at all.
                    if (result.WasNew)
                    {
                        if (result.Result.Protocol == EProtocol.H323)
                            CContext.Controllers.Update.SignalUpdate(EUpdateWhat.NEW_IP_GATEWAY_H323, result.Result.Guid, true);
                        else if (result.Result.Protocol == EProtocol.SIP)
                            CContext.Controllers.Update.SignalUpdate(EUpdateWhat.NEW_IP_GATEWAY_SIP, result.Result.Guid, true);
                        else if (result.Result.Protocol == EProtocol.IAX)
                            CContext.Controllers.Update.SignalUpdate(EUpdateWhat.NEW_IP_GATEWAY_IAX, result.Result.Guid, true);
                        else if (result.Result.Protocol == EProtocol.NONE)
                            CContext.Controllers.Update.SignalUpdate(EUpdateWhat.NEW_IP_GATEWAY, result.Result.Guid, true);
                    }
                    else
                    {
                        // An existing link gets the update code that matches its protocol; the
                        // link's Guid is passed in both branches.
                        if (result.Result.Protocol == EProtocol.H323)
                            CContext.Controllers.Update.SignalUpdate(EUpdateWhat.IP_GATEWAY_H323, result.Result.Guid, true);
                        else if (result.Result.Protocol == EProtocol.SIP)
                            CContext.Controllers.Update.SignalUpdate(EUpdateWhat.IP_GATEWAY_SIP, result.Result.Guid, true);
                        else if (result.Result.Protocol == EProtocol.IAX)
                            CContext.Controllers.Update.SignalUpdate(EUpdateWhat.IP_GATEWAY_IAX, result.Result.Guid, true);
                        else if (result.Result.Protocol == EProtocol.NONE)
                            CContext.Controllers.Update.SignalUpdate(EUpdateWhat.IP_GATEWAY, result.Result.Guid, true);
                    }
                }
            }
            catch (Exception ex)
            {
                // As with other saves, a failure after the save can leave Result set alongside
                // ErrorMessage.
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// SavePbxLink2 - сохраняет связку АТС.
        /// </summary>
        /// <param name="pbxLink">сохраняемая связка АТС</param>
        public CResult<CPbxLink> SavePbxLink2(CPbxLink pbxLink)
        {
            // Unlike SavePbxLink, this performs no port allocation and ignores WasNew, so even a
            // brand-new link is signalled with the non-new IP_GATEWAY codes.
            CLogger.Error("SavePbxLink...");
            CResult<CPbxLink> result = new CResult<CPbxLink>();
            try
            {
                if (String.IsNullOrEmpty(pbxLink.DomainGuid))
                    throw new CTwsException("Domain undefined.");

                result = CContext.Database.Save(pbxLink);

                if (result.Result != null)
                {
                    if (result.Result.Protocol != EProtocol.NONE)
                        ApplyProtocolToDomainParameter(result.Result.DomainGuid, result.Result.Protocol);

                    // A protocol value outside the four cases sends no signal.
                    switch (result.Result.Protocol)
                    {
                        case EProtocol.SIP:
                            CContext.Controllers.Update.SignalUpdate(EUpdateWhat.IP_GATEWAY_SIP, result.Result.Guid, true);
                            break;
                        case EProtocol.H323:
                            CContext.Controllers.Update.SignalUpdate(EUpdateWhat.IP_GATEWAY_H323, result.Result.Guid, true);
                            break;
                        case EProtocol.IAX:
                            CContext.Controllers.Update.SignalUpdate(EUpdateWhat.IP_GATEWAY_IAX, result.Result.Guid, true);
                            break;
                        case EProtocol.NONE:
                            CContext.Controllers.Update.SignalUpdate(EUpdateWhat.IP_GATEWAY, result.Result.Guid, true);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }


        /// <summary>
        /// Rewrites the protocol token inside a domain's IPGATEWAYREGISTERSRV_LINK parameter so it
        /// matches the saved link. Errors are logged and swallowed, so the save that called it
        /// still succeeds.
        /// </summary>
        private void ApplyProtocolToDomainParameter(string GateDomain, EProtocol proto)
        {
            try
            {
                // Reads the parameter value at domain level; the two trailing arguments are passed
                // as null.
                string razd = CContext.Controllers.Parameters.GetValue(ObdeTix.TWSP.TWSParCode.IPGATEWAYREGISTERSRV_LINK,GateDomain,null,null);
                // Only a non-empty value is rewritten. A null value passes this check, and
                // Regex.Replace then throws ArgumentNullException, which the catch below logs.
                if (razd != "")
                {
                    // The lazy group stops at the first following space, and every match is
                    // replaced. Example: with H323, "host=a protocol=SIP port=5060" becomes
                    // "host=a protocol=H323 port=5060". A "protocol=" at the very end without a
                    // trailing space is left unchanged.
                    razd = System.Text.RegularExpressions.Regex.Replace(razd, "protocol=(.*?) ", "protocol=" + proto.ToString() + " ");// zamena protokola
                    // The whole rewritten string is written back as the domain-level value.
                    CContext.Controllers.Parameters.SetValueForDomain(ObdeTix.TWSP.TWSParCode.IPGATEWAYREGISTERSRV_LINK, GateDomain, razd,null);  // setting of parameters
                }
            }
            catch (Exception ex)
            {
                // Only logged; the caller is not told that the parameter update failed.
                CLogger.Error(ex);
            }

        }

        /// <summary>
        /// DeletePbxLinks - удаляет связки АТС.
        /// </summary>
        /// <param name="guidsPbxLinks">массив GUID-ов удаляемых связок АТС</param>
        public CResult DeletePbxLinks(string[] guidsPbxLinks)
        {
            CResult result = new CResult();
            try
            {
                // Deletes all listed links in one call; ThrowIfError below keeps failed deletes
                // from being signalled.
                result = CContext.Database.Delete<CPbxLink>(guidsPbxLinks);
                result.ThrowIfError();
                // The protocol of each deleted link is not looked up, so all four gateway group
                // signals are sent with the same GUID array.
                CContext.Controllers.Update.SignalUpdate(EUpdateWhat.G_IP_GATEWAY_H323, guidsPbxLinks);
                CContext.Controllers.Update.SignalUpdate(EUpdateWhat.G_IP_GATEWAY_SIP, guidsPbxLinks);
                CContext.Controllers.Update.SignalUpdate(EUpdateWhat.G_IP_GATEWAY_IAX, guidsPbxLinks);
                CContext.Controllers.Update.SignalUpdate(EUpdateWhat.G_IP_GATEWAY, guidsPbxLinks);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }
        #endregion

        #endregion
    }
}
