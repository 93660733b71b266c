/*
 * Starts RUL scripts for calls. RunStartScripts takes a call object raised by an event, walks its
 * alive connections and looks up the connection domain's script list in a shared cache. For each
 * entry whose start event matches the connection direction it calls StartScriptThread, which for
 * EasyScript entries starts a background thread running RunScriptThread with the connection index
 * and call object. That thread gathers call data through CollectParameters, applies the domain
 * whitelist and the user's RUL authorization, and passes a ';'-separated Name#value string to the
 * main RUL script. The static fields are shared by all instances and set by the latest constructor
 * call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using SelleNia;
using TWS_Database;
using TWS_Constants;
using TWS_Logger;
using Prironor.Trace;
using Telvirex.TWS.GenericClass;
using Telvirex.TWS.ScriptService;

namespace RulScriptDispatch
{
    internal class RulScriptRunner
    {
        /// <summary>
        /// Domain GUID whitelist read by RunScriptThread; when it is null or empty every domain
        /// passes, otherwise only listed domains run scripts.
        /// </summary>
        private static List<string> m_limitedDomainList = new List<string>();
        private static CGenericSocketClient m_genericSocketClient = null;
        /// <summary>
        /// Shared filter asked, for each alive connection, whether its event may be processed; it
        /// is consulted only while m_ApplyDoubleDeliverEventCheck is true.
        /// </summary>
        private static DoubleDeliveredEvtsList m_doubleDeliveredEvtsList = null;
        private static bool m_ApplyDoubleDeliverEventCheck = true;
        /// <summary>
        /// Cache of script lists keyed by domain GUID, shared across instances and threads and also
        /// used as its own lock object; the shown code never removes entries, so each domain's list
        /// is loaded from the admin controller only once.
        /// </summary>
        private static Dictionary<string, List<CScript>> m_tempEventsDict;

        /// <summary>
        /// Builds a fresh RUL EasyScript entry bound to incoming-call start with an empty file,
        /// used as the fallback script that RunStartScripts inserts into a domain list.
        /// </summary>
        private CScript getDefaultScript()
        {
            return (new CScript
            {
                ApplicationGuid = CTwsApplicationsGuids.RUL,
                EventName = EScriptStartEvent.AtIncomingCallStarted,
                File = string.Empty,
                Type = EScriptType.EasyScript                
            });
        }

        /// <summary>
        /// Static fields are overwritten on each construction, so every instance works with the
        /// arguments of the most recently built one; the cache dictionary is created only on the
        /// first construction.
        /// </summary>
        public RulScriptRunner(CGenericSocketClient genericSocketClient, List<string> limitedDomainList, DoubleDeliveredEvtsList doubleDeliveredEvtsList)
        {
            if (m_tempEventsDict == null)
            {
                m_tempEventsDict = new Dictionary<string, List<CScript>>();
            }

            // Reads the double-delivery switch, passing true as the default value.
            m_ApplyDoubleDeliverEventCheck = CContext.Controllers.Parameters.GetValue(ECookieKeys.ApplyDoubleDeliverEventCheck, true, string.Empty, EParameterNameEnums.ApplyDoubleDeliverEventCheck);

            m_genericSocketClient = genericSocketClient;
            m_limitedDomainList = limitedDomainList;
            m_doubleDeliveredEvtsList = doubleDeliveredEvtsList;
        }

        /// <summary>
        /// Accepts only a CGenericCCo sender and returns at once for anything else. Every exception
        /// in the scan is caught and logged, so a failing connection or script lookup ends the scan
        /// for this call without reaching the event source.
        /// </summary>
        public void RunStartScripts(object sender)
        {
            CGenericCCo ccoSender = null;
            try
            {
                if (sender is CGenericCCo)
                {
                    ccoSender = (CGenericCCo)sender;
                }
                else
                {
                    return;
                }

                if (ccoSender != null)
                {
                    if ((ccoSender.m_Connections != null) && (ccoSender.m_Connections.Length > 0))
                    {
                        for (int cnIndex = 0; cnIndex < ccoSender.m_Connections.Length; cnIndex++)
                        {
                            CGenericConnection cn = null;
                            List<CScript> lstScripts = null;

                            // Connections that are null or not in EState_Alive are skipped.
                            if (ccoSender.m_Connections[cnIndex] != null && ccoSender.m_Connections[cnIndex].m_currentState == EConnectionState.EState_Alive)
                            {
                                // A refused event returns from the whole method, not just this
                                // iteration, so connections after this index are not examined for
                                // this call.
                                if (m_ApplyDoubleDeliverEventCheck && m_doubleDeliveredEvtsList.Authorized(ccoSender.m_Connections[cnIndex]) == false)
                                {
                                    ClTrace.WriteLine("Double delivered event avoided!!!");
                                    return;
                                }

                                cn = ccoSender.m_Connections[cnIndex];

                                // The dictionary lock covers both the lookup and the load, so two
                                // calls arriving for the same new domain trigger one
                                // GetScriptsByDomain; ToList stores a new list that later receives
                                // the default script.
                                lock (m_tempEventsDict)
                                {
                                    if (!m_tempEventsDict.ContainsKey(cn.m_domainGuid))
                                    {
                                        m_tempEventsDict.Add(cn.m_domainGuid, CContext.Controllers.Admin.GetScriptsByDomain(cn.m_domainGuid).ToList());
                                    }
                                    lstScripts = m_tempEventsDict[cn.m_domainGuid];
                                }

                                if (lstScripts != null)
                                {
                                    // Locking the cached list keeps the default-script insertion
                                    // and the enumeration below from overlapping with another
                                    // thread working on the same domain list, which would make the
                                    // foreach throw.
                                    lock (lstScripts)
                                    {
                                        var defaultScript = getDefaultScript();

                                        // Ensures each domain list holds one incoming-call
                                        // EasyScript, so an incoming call starts a
                                        // script even if the domain configured none; the check
                                        // stops repeat inserts on later calls.
                                        if (!lstScripts.Any(s => s.EventName == defaultScript.EventName && s.Type == defaultScript.Type))
                                        {
                                            lstScripts.Add(defaultScript);
                                        }

                                        // Example: an Inc connection runs every
                                        // AtIncomingCallStarted entry, including the inserted
                                        // default, while an Out connection runs only the
                                        // AtOutgoingCallStarted entries the domain configured;
                                        // each match starts its own thread, so two matching
                                        // entries give two script runs for one connection.
                                        foreach (CScript script in lstScripts)
                                        {
                                            if ((cn.m_connectionDirection == EConnectionDirection.Out) && (script.EventName == EScriptStartEvent.AtOutgoingCallStarted)
                                                || (cn.m_connectionDirection == EConnectionDirection.Inc) && (script.EventName == EScriptStartEvent.AtIncomingCallStarted))
                                            {
                                                StartScriptThread(script.Type, script.File, script.ApplicationGuid, ccoSender, cnIndex);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Only EasyScript entries lead to work here: a background thread runs RunScriptThread, so
        /// the caller does not wait for the script and the thread does not keep the process alive
        /// at shutdown.
        /// </summary>
        public void StartScriptThread(EScriptType scriptType, string scriptFile, string scriptApplicationGUID, CGenericCCo ccoSender, int cnIdex)
        {
            ClTrace.WriteLine(null);

            try
            {
                switch (scriptType)
                {
                    case EScriptType.Imacros:
                        {
                            break;
                        }
                    case EScriptType.ExternalApplication:
                        {
                            break;
                        }
                    case EScriptType.EasyScript:
                        {
                            // The index is passed rather than the connection, so the thread reads
                            // m_Connections again when it runs and sees whatever the array holds
                            // at that moment.
                            new Thread(RunScriptThread) { IsBackground = true }.Start(new Tuple<int, CGenericCCo>(cnIdex, ccoSender));
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                if (scriptFile != null)
                {
                    ClTrace.WriteLine("Session: '{0}', Script: '{1}'.", scriptFile);
                }

                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Copies call and connection data into a new CRULScriptParameters, or returns null when
        /// the call has no connections or the entry at cnIndex is null. Fields without a source
        /// keep the constructor's empty strings; for example, with a null or empty m_Users array
        /// both first-user fields stay empty.
        /// </summary>
        private CRULScriptParameters CollectParameters(int cnIndex, CGenericCCo ccoSender)
        {
            CRULScriptParameters scriptParameters = null;
            if ((ccoSender.m_Connections != null) && (ccoSender.m_Connections.Length > 0) && (ccoSender.m_Connections[cnIndex] != null))
            {
                scriptParameters = new CRULScriptParameters();
                scriptParameters.scriptParmId = ccoSender.m_ccoId;

                // State and direction are stored as their enum text through Convert.ToString.
                scriptParameters.scriptParmState = Convert.ToString(ccoSender.m_ccoState);
                scriptParameters.scriptParmDevice = ccoSender.m_Connections[cnIndex].m_deviceNumber;
                scriptParameters.scriptParmCnDir = Convert.ToString(ccoSender.m_Connections[cnIndex].m_connectionDirection);
                scriptParameters.scriptParmCnId = ccoSender.m_Connections[cnIndex].m_connectionId;
                scriptParameters.scriptParmCallLogId = ccoSender.m_Connections[cnIndex].m_callLogId;
                if ((ccoSender.m_Connections[cnIndex].m_Users != null) && (ccoSender.m_Connections[cnIndex].m_Users.Length > 0))
                {
                    if (ccoSender.m_Connections[cnIndex].m_Users[0] != null)
                    {
                        scriptParameters.scriptParmUser1 = ccoSender.m_Connections[cnIndex].m_Users[0].m_publicUserNumber;
                        scriptParameters.scriptParmUser1Guid = ccoSender.m_Connections[cnIndex].m_Users[0].Guid;
                    }
                    else
                    {
                        scriptParameters.scriptParmUser1 = string.Empty;
                        scriptParameters.scriptParmUser1Guid = string.Empty;
                    }
                }

                // The second user pair comes from the last redirected user and is empty when there
                // is none.
                if (ccoSender.m_Connections[cnIndex].genericLastRedirectedUser != null)
                {
                    scriptParameters.scriptParmUser2 = ccoSender.m_Connections[cnIndex].genericLastRedirectedUser.m_publicUserNumber;
                    scriptParameters.scriptParmUser2Guid = ccoSender.m_Connections[cnIndex].genericLastRedirectedUser.Guid;
                }
                else
                {
                    scriptParameters.scriptParmUser2 = string.Empty;
                    scriptParameters.scriptParmUser2Guid = string.Empty;
                }
                scriptParameters.scriptParmUserGuid = ccoSender.m_Connections[cnIndex].m_userGuid;
                scriptParameters.scriptParmDomainGuid = ccoSender.m_Connections[cnIndex].m_domainGuid;
            }
            return scriptParameters;
        }

        public void OnEmptyCallback(object arg)
        {
        }

        /// <summary>
        /// Thread body that expects the Tuple built by StartScriptThread and returns quietly for
        /// any other argument. It traces the call, builds parameters, drops the call if its domain
        /// is outside a non-empty whitelist or its user lacks RUL authorization, then runs the main
        /// RUL script synchronously on this thread.
        /// </summary>
        public void RunScriptThread(object arg)
        {
            try
            {
                ClTrace.WriteLine(null);

                Telvirex.Script.TWS_MainScriptRUL mainScriptRUL;

                CRULScriptParameters scriptParameters = null;
                string socketKey = string.Empty;
                CGenericCCo ccoSender = null;
                int cnIndex = 0;

                try
                {
                    if (arg is Tuple<int, CGenericCCo>)
                    {
                        cnIndex = ((Tuple<int, CGenericCCo>)arg).Item1;
                        ccoSender = ((Tuple<int, CGenericCCo>)arg).Item2;
                    }
                    else
                    {
                        return;
                    }

                    // The user display is traced only when a first user exists; otherwise a format
                    // without it is used.
                    if (ccoSender.m_Connections[cnIndex].m_Users != null && ccoSender.m_Connections[cnIndex].m_Users.Length > 0 && ccoSender.m_Connections[cnIndex].m_Users[0] != null)
                    {
                        ClTrace.WriteLine("CCO ID: '{0}', WSA ID: '{1}'(User Device Number: '{2}'), LINE Id: '{3}'(Device Number: '{4}' ), USER : '{5}', Direction : '{6}' .", ccoSender.m_ccoId, ccoSender.m_Connections[cnIndex].m_callLogId, ccoSender.m_Connections[cnIndex].m_connectionId, ccoSender.m_Connections[cnIndex].m_deviceNumber, ccoSender.m_Connections[cnIndex].m_Users[0].m_UserDisplay, ccoSender.m_Connections[cnIndex].m_connectionDirection);
                    }
                    else
                    {
                        ClTrace.WriteLine("CCO ID: '{0}', WSA ID: '{1}'(User Device Number: '{2}'), LINE Id: '{3}'(Device Number: '{4}' ), Direction : '{5}' .", ccoSender.m_ccoId, ccoSender.m_Connections[cnIndex].m_callLogId, ccoSender.m_Connections[cnIndex].m_connectionId, ccoSender.m_Connections[cnIndex].m_deviceNumber, ccoSender.m_Connections[cnIndex].m_connectionDirection);
                    }

                    scriptParameters = CollectParameters(cnIndex, ccoSender);

                    // Example: with whitelist {A, B}, a call in domain C is traced and discarded;
                    // with a null or empty whitelist any domain passes.
                    if (scriptParameters != null && m_limitedDomainList != null && m_limitedDomainList.Count > 0 && m_limitedDomainList.Contains(scriptParameters.scriptParmDomainGuid) == false)
                    {
                        ClTrace.WriteLine("DomainGUID: '{0}' is not in whitelisted.", scriptParameters.scriptParmDomainGuid);
                        scriptParameters = null;
                    }

                    if (scriptParameters == null)
                    {
                        return;
                    }

                    // Authorization is checked against the connection's user GUID, not the
                    // caller's.
                    if (CContext.Controllers.Authorizations.IsUserAuthorizedToApplication(CTwsApplicationsGuids.RUL, scriptParameters.scriptParmUserGuid) == false)
                    {
                        return;
                    }
                    
                    // Example: domain D1, device 201 and first user 5551 give the key
                    // 'D1;201;5551'; here the key appears only in the closing trace.
                    socketKey = scriptParameters.scriptParmDomainGuid + ";" + scriptParameters.scriptParmDevice + ";" + scriptParameters.scriptParmUser1;
                    // Builds the script input as ';'-separated Name#value pairs in a fixed order;
                    // ScreenPop carries the red-list check result for this connection.
                    var mailSlotInfo = "Device#" + scriptParameters.scriptParmDevice + ";State#" + scriptParameters.scriptParmState + ";CallType#" + scriptParameters.scriptParmCnDir + ";Caller#" + scriptParameters.scriptParmUser1 + ";CallerReplaced#" + scriptParameters.scriptParmUser2 + ";CallerGuid#" + scriptParameters.scriptParmUser1Guid + ";CallerReplacedGuid#" + scriptParameters.scriptParmUser2Guid + ";UserGuid#" + scriptParameters.scriptParmUserGuid + ";DomainGuid#" + scriptParameters.scriptParmDomainGuid + ";CcoId#" + scriptParameters.scriptParmId + ";ConnId#" + scriptParameters.scriptParmCnId + ";ScreenPop#" + CHelps.IsCallerorUserInRedList(ccoSender.m_Connections[cnIndex]) + ";WSAID#" + scriptParameters.scriptParmCallLogId;
                    // Current local time in ticks is appended after a final ';', so two runs with
                    // identical call data still produce different input strings.
                    var ticks = DateTime.Now.Ticks.ToString();

                    mainScriptRUL = new Telvirex.Script.TWS_MainScriptRUL();

                    var ver = mainScriptRUL.getVersion();
                    ClTrace.WriteLine("Case when m_ApplyDoubleDeliverEventCheck= false, Use Scipt Manager version : {0} ", ver.ToString());
                    // A failure inside the script is only traced, not logged as an error, and
                    // execution still reaches the closing trace below.
                    try
                    {
                        // Duration is measured around StartScript alone and traced in seconds.
                        DateTime start = DateTime.Now;
                        mainScriptRUL.StartScript(mailSlotInfo + ";" + ticks, null);
                        TimeSpan total = DateTime.Now - start;
                        ClTrace.WriteLine("Dana, trigger RUL final , duration: " + total.TotalSeconds + "(seconds)");
                    }
                    catch (Exception ex)
                    {
                        ClTrace.WriteLine("Dana, trigger RUL final err : {0}", new object[] { ex.Message });
                    }

					ClTrace.WriteLine("CScriptManager::RULScriptHandling: Ended successfully [key='{0}'].", socketKey);
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex);
                }
            }
            catch (Exception ex)
            {
                // The outer handler also covers the entry trace and anything escaping the inner
                // one, so no exception leaves the thread.
                CLogger.Error(ex);
            }
        }
    }
}
