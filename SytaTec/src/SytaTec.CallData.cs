/*
 * Exposes web-service operations that act on telephony and user data. One operation finds a
 * callback group inside a named domain and sends a two-call transfer through its first device that
 * has no active calls. Three operations wrap the static CallData store, a process-wide MemoryCache
 * keyed by caller-chosen strings. Other operations connect to and read from a lazily created event
 * service, build a user's combined presence, and manage API keys. Every call-data and API-key
 * operation catches exceptions, logs them, and returns an error code, null or an error message
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Telvirex.TWS.GenericClass;
using System.Windows.Forms;
using Alchemy.Classes;
using TWS_Database;
using TWS_Logger;
using Prironor.Trace;
using SelleNia;
using TWS_Constants;


namespace SytaTec
{
    public partial class SytaTec : IToolkitWebSvc
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_Make2CallTransferInGroup(string DomainName, string GroupName, string FirstCall, string SecondCall)
        {
            CDomain[] domains = SelleNia.CContext.Database.Queryable<CDomain>().ToArray();
            CDomain domain = null;
            for (int i = 0; i < domains.Length; ++i)
            {
                if (domains[i].Name == DomainName)
                {
                    domain = domains[i];
                    break;
                }
            }
            if (domain != null)
            {
                CCallbackGroup[] groups = SelleNia.CContext.Database.Queryable<CCallbackGroup>().Where(k => ((k.DomainGuid == domain.Guid))).ToArray();
                for (int i = 0; i < groups.Length; ++i)
                {
                    if (groups[i].Name == GroupName)
                    {
                        for (int j = 0; j < groups[i].Devices.Count; ++j)
                        {
                            IGenericMonitor monitor = getGenericMonitor(groups[i].Devices[j].Protocole, domain.Guid);
                            if (monitor != null)
                            {
                                CGenericCCo[] ccos = monitor.QueryGenericCCosByDevice(groups[i].Devices[j].Number);
                                // A null CCo list is not treated as idle, so that device is
                                // skipped like a busy one.
                                if (ccos != null && ccos.Length == 0)
                                {
                                    return monitor.Make2CallTransfer(groups[i].Devices[j].Number, FirstCall, SecondCall);
                                }
                            }
                        }
                    }
                }
            }
            // Reached when the domain or group is not found, and also when every device in the
            // group is busy or has no monitor.
            return (int)EError.E_DeviceNotFound;
        }

        #region Microsoft Lync webservices

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_SetCallData(string key, string data, bool add)
        {
            // The result starts as failure, so only a completed SetCallData turns it into OK.
            EError ret = EError.E_GeneralFailure;
            ClTrace.WriteLine("TWS_SetCallData({0})", key);
            try
            {
                CallData.SetCallData(key, data, add);
                ret = EError.OK;
            }
            catch (Exception ex)
            {
                ClTrace.WriteLine("CallData.SetCallData Exception:{0}", ex.Message);
            }
            return Convert.ToInt32(ret);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string TWS_GetCallData(string key)
        {
            string ret = null;
            ClTrace.WriteLine("TWS_GetCallData({0})", key);
            try
            {
                ret = CallData.GetCallData(key);
            }
            catch (Exception ex)
            {
                ClTrace.WriteLine("CallData.GetCallData Exception:{0}", ex.Message);
            }
            return ret;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_ChangeKeyCallData(string oldkey, string newkey)
        {
            EError ret = EError.E_GeneralFailure;
            ClTrace.WriteLine("TWS_ChangeKeyCallData({0})", oldkey);
            try
            {
                CallData.ChangeKeyCallData(oldkey, newkey);
                ret = EError.OK;
            }
            catch (Exception ex)
            {
                ClTrace.WriteLine("CallData.ChangeKeyCallData Exception:{0}", ex.Message);
            }
            return Convert.ToInt32(ret);
        }

        #endregion

        #region Google Apps webservices

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string TWS_ConnectToEventService(string tokenGuid)
        {
            if (EventService == null) { EventService = new CEvent(); EventService.ConnectToEventService(EventServiceAddress); }
            TWS_Database.CResult result = InitContext(tokenGuid, false, false);
            if (!result.Ok)
            {
                return String.Empty;
            }

            return EventService.Connect(Contact.Guid);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TWS_DisconnectFromEventService(string eventId)
        {
            // Returns -1 if no event service has been created yet by a connect or get call.
            if (EventService == null) return -1;
            return EventService.Disconnect(eventId);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CTLKGenericEvent TWS_GetEvent(string eventId)
        {
            // Unlike TWS_ConnectToEventService, this creates the service without calling
            // ConnectToEventService.
            if (EventService == null) EventService = new CEvent();
            return EventService.GetEvent(eventId);
        }

        #endregion

        #region WebSocket WebServices

        #region Service methods

        /// <summary>
        /// Static handler that only writes the client's address to the console.
        /// </summary>
        public static void OnWsConnect(UserContext aContext)
        {
            Console.WriteLine("Client Connected " + aContext.ClientAddress.ToString());
        }

        /// <summary>
        /// Looks up the contact by email or username, both lowercased. It builds one entry per
        /// stored presence and adds one call entry per non-idle CCo on the user's first device. It
        /// then derives an overall value. It returns null for an empty input, an unknown user or
        /// any exception.
        /// </summary>
        public CMiniPresence TWS_GetUserPresence(string username_or_email)
        {
            try
            {
                CContact userinfo = null;
                if (!String.IsNullOrEmpty(username_or_email))
                {
                    //se c'est l'email
                    if (System.Text.RegularExpressions.Regex.IsMatch(username_or_email, @"\w[-\w.+]*@([A-Za-z0-9][-A-Za-z0-9]+\.)+[A-Za-z]{2,14}"))
                    {
                        userinfo = CContext.Controllers.Contacts.GetUserByEmail(username_or_email.ToLower());
                    }
                    else
                    {
                        //s'il matche un username
                        userinfo = CContext.Controllers.Contacts.GetUserByUsername(username_or_email.ToLower());
                    }
                }

                List<CMiniPresence> allPresences = new List<CMiniPresence>();
                if (userinfo != null)
                {
                    // Copying into a new list means presences is never null here. A null
                    // userinfo.Presences would throw and be caught by the outer handler.
                    List<CPresenceInfo> presences = new List<CPresenceInfo>(userinfo.Presences);
                    if (presences != null)
                        foreach (CPresenceInfo p in presences)
                        {
                            CMiniPresence minipresence = new CMiniPresence();
                            minipresence.Username = username_or_email;
                            // For IM, the value is 1 only when StatusBusy equals AVAILABLE. For
                            // PBX, the value is 0 only for "offline", so a PBX status of "busy"
                            // gives 1. Presences of any other type are still added, with only
                            // Username set.
                            if (p.Type == EPresenceType.EPT_IM)
                            {
                                minipresence.PresenceType = EPresenceType.EPT_IM;
                                if (p.StatusBusy != CMiniPresence.AVAILABLE)
                                {
                                    minipresence.PresenceValue = 0;  //borné offline
                                }
                                else
                                {
                                    minipresence.PresenceValue = 1; //borné online
                                }
                                minipresence.PresenceLabel = p.StatusBusy;
                            }
                            else if (p.Type == EPresenceType.EPT_PBX)
                            {
                                minipresence.PresenceType = EPresenceType.EPT_PBX;
                                if (p.StatusBusy == "offline")
                                {
                                    minipresence.PresenceValue = 0;  //borné offline
                                }
                                else
                                {
                                    minipresence.PresenceValue = 1; //borné busy
                                }
                                minipresence.PresenceLabel = p.Summary;
                            }

                            allPresences.Add(minipresence);
                        }

                    //ajout si liaison pbx
                    CToken userToken = CContext.Controllers.Tokens.GetTokenByUser(userinfo.Guid);

                    if (userinfo.Devices.Count > 0)
                    {
                        try
                        {
                            // Only Devices[0] is queried. If the token lookup or the query throws,
                            // the error is logged and the presence built so far is still returned.
                            CGenericCCo[] ccos = TWS_QueryCCosByDevice(userToken.Guid, userinfo.Devices[0].Number);
                            if (ccos != null)
                                foreach (CGenericCCo cco in ccos)
                                {
                                    if (cco.m_ccoState != ECCoState.ECS_Idle)
                                    {
                                        CMiniPresence minipresence = new CMiniPresence() { Username = username_or_email, PresenceValue = 1, PresenceLabel = "online", PresenceType = EPresenceType.EPT_CALL };
                                        allPresences.Add(minipresence);
                                    }
                                }
                        }
                        catch (Exception ee)
                        {
                            CLogger.ErrorLog("TWS_GetUserPresence", ee);
                        }

                    }


                    CMiniPresence u = new CMiniPresence() { Username = username_or_email };
                    u.AllPresences = allPresences.ToArray();

                    //Calcul de la présence globale
                    if (allPresences.Count(p => p.PresenceValue == 1) > 0)
                    {
                        u.PresenceValue = 1; //online
                        u.PresenceLabel = "online";
                    }
                    else
                    {
                        u.PresenceValue = 0;  //offline
                        u.PresenceLabel = "offline";
                    }


                    return u;
                }

                return null;
            }
            catch (Exception e)
            {
                CLogger.ErrorLog("TWS_GetUserPresence", e);
                return null;
            }
        }

        public CResult<CApiKey[]> TWS_GetApiKeys(string guidCompany)
        {
            // If Get throws, this empty result is returned with only ErrorMessage filled in.
            CResult<CApiKey[]> ret = new CResult<CApiKey[]>();
            try
            {
                ret = CContext.Controllers.ApiKeys.Get(guidCompany);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                ret.ErrorMessage = ex.Message;
            }

            return ret;

        }
        public CApiKey TWS_CreateApiKey(string servername, string guidCompany, string ownerguid)
        {
            CApiKey ret = null;
            try
            {
                // Always creates a server-scoped TWS API key. Null is returned after logging if
                // creation throws.
                ret = CContext.Controllers.ApiKeys.Create(EApiKeyType.AkyTWSAPI, EApiKeyScope.Server, guidCompany, servername, ownerguid);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            return ret;
        }
        public CResult TWS_DeleteApiKey(string apiKeyGuid)
        {
            CResult ret = new CResult();
            try
            {
                // An unknown guid leaves oApiKey null, so the next line throws and the caught
                // message is returned without anything being deleted.
                CApiKey oApiKey = CContext.Database.Queryable<CApiKey>().FirstOrDefault(k => k.Guid == apiKeyGuid);
                // The linked admin user is deleted before the key, and only the key deletion's
                // result is returned.
                CContext.Database.Delete<CAdminUser>(oApiKey.AdminUserGuid);
                ret = CContext.Database.Delete<CApiKey>(apiKeyGuid);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                ret.ErrorMessage = ex.Message;
            }

            return ret;
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// Static string store shared by the whole process through MemoryCache.Default. Each write sets
    /// an absolute expiry 240 minutes ahead.
    /// </summary>
    public class CallData
    {
        private static System.DateTimeOffset offset
        {
            // Computed on each read, so every write restarts the lifetime. A value written at
            // 10:00 expires at 14:00, but rewriting it at 13:00 moves its expiry to 17:00.
            get { return new System.DateTimeOffset(DateTime.Now.AddMinutes(240)); }
        }
        private static System.Runtime.Caching.ObjectCache m_Cache = null;

        static System.Runtime.Caching.ObjectCache Cache
        {
            get
            {
                // Binds lazily to the default cache, so entries share it with any other code that
                // uses MemoryCache.Default.
                if (m_Cache == null) m_Cache = System.Runtime.Caching.MemoryCache.Default;
                return m_Cache;
            }
        }

        /// <summary>
        /// With add false, the value is stored or replaced. With add true, data is appended to the
        /// existing string: "ab" plus "cd" gives "abcd". If the stored value is not a string, the
        /// as-cast yields null and only the new data remains.
        /// </summary>
        public static void SetCallData(string key, string data, bool add)
        {
            if (!add)
            {
                if (!Cache.Contains(key))
                {
                    Cache.Add(key, data, offset);
                }
                else
                {
                    Cache.Set(key, data, offset);
                }
            }else
            {
                if (!Cache.Contains(key))
                {
                    Cache.Add(key, data, offset);
                }
                else
                {
                    string localdata = Cache.Get(key) as string;
                    localdata = localdata + data;
                    Cache.Set(key, localdata, offset);
                }
            }
        }
        /// <summary>
        /// Returns null when the key is absent or its value is not a string.
        /// </summary>
        public static string GetCallData(string key)
        {
            string ret = null;
            if (Cache.Contains(key))
            {
                ret = Cache.Get(key) as string;
            }
            return ret;
        }
        /// <summary>
        /// Moves the value to newkey with a fresh 240-minute expiry and then drops oldkey.
        /// MemoryCache.Add does not overwrite, so an existing entry under newkey keeps its value
        /// while oldkey is still removed.
        /// </summary>
        public static void ChangeKeyCallData(string oldkey, string newkey)
        {
            string data = null;
            if (Cache.Contains(oldkey))
            {
                data = Cache.Get(oldkey) as string;
                Cache.Add(newkey, data, offset);
                Cache.Remove(oldkey);
            }
        }
    }
    /// <summary>
    /// Declares no members of its own, so it behaves exactly like SytaTec.
    /// </summary>
    public class SytaTec_Auth : SytaTec, IToolkitWebSvc
    {

    }
}
