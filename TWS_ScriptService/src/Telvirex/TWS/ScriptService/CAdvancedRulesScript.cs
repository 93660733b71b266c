/*
 * Starts rule scripts when a call object arrives. For each connection in the CONNECTED state, the
 * code checks a double-delivery verifier, reads that domain's scripts from a shared cache and adds
 * a default DLL script entry. It then starts every script whose start event matches the connection
 * direction. A DLL script runs on a background thread, which builds a semicolon-separated
 * parameter string, filters by domain list and user authorization, and calls
 * TWS_MainScriptRUL.StartScript. All state is static, so every instance uses the values passed to
 * the most recent constructor and shares one script cache.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TWS_Constants;
using SelleNia;
using TWS_Database;
using TWS_Logger;
using Prironor.Trace;
using Telvirex.TWS.GenericClass;
using Telvirex.Script;

#endregion

namespace Telvirex.TWS.ScriptService
{
    class CAdvancedRulesScript
    {
        /// <summary>
        /// Domain GUIDs allowed to run scripts; when null or empty, connections from any domain
        /// pass the domain check in StartDllRulesThread.
        /// </summary>
        static private List<string> _domainsGuidInstance = new List<string>();
        static private CGenericSocketClient _genericSendEventProvider = null;
        /// <summary>
        /// Consulted once for each connected connection; a refusal ends handling of the whole call
        /// event, not just that connection.
        /// </summary>
        static private DoubleDeliveredEvtsList _verificationDeliveredCall = null;
        /// <summary>
        /// Per-domain script lists, keyed by domain GUID and filled lazily on the first call event
        /// for that domain; no code in this class removes or reloads entries, so later admin
        /// changes to a cached domain are not picked up here.
        /// </summary>
        static private Dictionary<string, List<CScript>> _domainScriptList; 

        /// <summary>
        /// Read from the "RULESSCRIPTACTIVATED" parameter with a default of true; when false, call
        /// events start no rule scripts.
        /// </summary>
        private static bool _RULESScriptActivated = true;
        #region .Ctor

        /// <summary>
        /// The cache is created only if it does not exist yet, so it survives the creation of new
        /// instances; the other static fields are overwritten with the arguments each time.
        /// </summary>
        public CAdvancedRulesScript(CGenericSocketClient genericSendEventProvider, List<string> domainsGuidInstance, DoubleDeliveredEvtsList verification)
        {
            if (_domainScriptList == null)
                _domainScriptList = new Dictionary<string, List<CScript>>();
            _RULESScriptActivated = CContext.Controllers.Parameters.GetValue("RULESSCRIPTACTIVATED", true, string.Empty, "TWS-RUL");
            _genericSendEventProvider = genericSendEventProvider;
            _domainsGuidInstance = domainsGuidInstance;
            _verificationDeliveredCall = verification;
        }

        #endregion

        /// <summary>
        /// Built fresh on each call event and added to a domain's list only when no equivalent
        /// entry exists. Because it is an NMA-event DLL script with no file, NMA connections start
        /// the DLL rule thread even for a domain whose configured scripts are all for other events.
        /// </summary>
        private CScript GetDefaultScript()
        {
            return new CScript
                       {
                           ApplicationGuid = CTwsApplicationsGuids.RUL,
                           EventName = EScriptStartEvent.NMA,
                           File = string.Empty,
                           Type = EScriptType.DLL
                       };
        }
        /// <summary>
        /// Takes object so it can be handed any event payload; anything that is not a CGenericCCo,
        /// including null, is ignored. Exceptions are logged and swallowed so a failing event does
        /// not reach the caller.
        /// </summary>
        public void StartScriptOnCallEvent(object objCCo)
        {
            try
            {
                CGenericCCo cco = null;

                if (objCCo is CGenericCCo)
                    cco = (CGenericCCo)objCCo;
                else
                    return;

                if (!_RULESScriptActivated)
                    return;

                var defaultScript = GetDefaultScript();

                // A call with a null or empty connection array starts nothing.
                if (cco != null && cco.m_Connections != null && cco.m_Connections.Length > 0)
                {
                    for (var i = 0; i < cco.m_Connections.Length; i++)
                    {
                        CGenericConnection cn = null;
                        List<CScript> scriptList = null;
                        if (cco.m_Connections[i] != null && cco.m_Connections[i].m_currentState == EConnectionState.CONNECTED)
                        {

                            #region doubleDelivered test
                            // This is a return, not a continue, so connections after this one in
                            // the same call are not examined either.
                            if (!_verificationDeliveredCall.Authorized(cco.m_Connections[i]))
                            {
                                ClTrace.WriteLine(" verif false - cco not authorized");
                                return;
                            }

                            #endregion

                            cn = cco.m_Connections[i];
                            lock (_domainScriptList)
                            {
                                // Check and add happen under one lock so two concurrent events for
                                // a new domain cannot both add the key, which would make
                                // Dictionary.Add throw.
                                if (!_domainScriptList.ContainsKey(cn.m_domainGuid))
                                    _domainScriptList.Add(cn.m_domainGuid, CContext.Controllers.Admin.GetScriptsByDomain(cn.m_domainGuid).ToList());

                                // The cached list object itself is used below, so the default
                                // entry added to it stays in the cache for later events of the
                                // same domain.
                                scriptList = _domainScriptList[cn.m_domainGuid];
                            }

                            if (scriptList != null)
                            {
                                // Locked because events for the same domain share this list, and
                                // one may add the default entry while another enumerates it;
                                // adding during a foreach would throw.
                                lock (scriptList)
                                {
                                    // Equivalence is judged on application GUID, event, type, and
                                    // a null or empty file, so the entry is added at most once per
                                    // cached list.
                                    if (!scriptList.Any(s => s.ApplicationGuid == defaultScript.ApplicationGuid &&
                                        s.EventName == defaultScript.EventName &&
                                        s.Type == defaultScript.Type &&
                                        string.IsNullOrEmpty(s.File)))
                                        scriptList.Add(defaultScript);

                                    foreach (CScript script in scriptList)
                                    {
                                        // NMA connections start NMA scripts and TNMA connections
                                        // start TNMA scripts; other directions start nothing. Each
                                        // match starts separately: for example, a domain with one
                                        // configured NMA DLL script plus the default entry starts
                                        // two DLL threads for one NMA connection.
                                        if ((cn.m_connectionDirection == EConnectionDirection.NMA && script.EventName == EScriptStartEvent.NMA) ||
                                        (cn.m_connectionDirection == EConnectionDirection.TNMA && script.EventName == EScriptStartEvent.TNMA))

                                            StartRulesScript(script.Type, script.File, script.ApplicationGuid, cco, i);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
            }
        }

        #region Methods

        /// <summary>
        /// Chooses what to start from the script type. For DLL it starts a thread that receives
        /// only the connection index and the call object, not the file or application GUID.
        /// </summary>
        public void StartRulesScript(EScriptType ScriptType, string ScriptFile, string ScriptAppGuid, CGenericCCo cco, int connIndex)
        {
            ClTrace.WriteLine("Start");

            try
            {
                if (ScriptType == EScriptType.VBA)
                {
                }
                else if (ScriptType == EScriptType.TCL || ScriptType == EScriptType.BAT || ScriptType == EScriptType.PRO)
                {
                }
                else if (ScriptType == EScriptType.DLL)
                {
                    // Background, so a script still running does not keep the process alive at
                    // shutdown; the caller returns without waiting for it.
                    var dllThread = new Thread(StartDllRulesThread) { IsBackground = true };
                    dllThread.Start(new Tuple<int, CGenericCCo>(connIndex, cco));
                }
                else if (ScriptType == EScriptType.ALG)
                {
                }
            }
            catch (Exception ex)
            {
                // The file name is traced only when present; the exception is logged either way.
                if (ScriptFile != null)
                    ClTrace.WriteLine(" Exception:{0}", ScriptFile);
                TWS_Logger.CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Returns null when the connection array is null or empty or the indexed entry is null;
        /// callers treat null as "run nothing".
        /// </summary>
        private CRULScriptParameters GetRULScriptParameters(int connIdex, CGenericCCo cco)
        {
            CRULScriptParameters myScriptParameters = null;
            if (cco.m_Connections != null &&
                cco.m_Connections.Length > 0 &&
                cco.m_Connections[connIdex] != null)
            {
                myScriptParameters = new CRULScriptParameters();
                myScriptParameters.scriptParmId = cco.m_ccoId;
                myScriptParameters.scriptParmState = cco.m_ccoState.ToString();
                myScriptParameters.scriptParmDevice = cco.m_Connections[connIdex].m_deviceNumber;
                myScriptParameters.scriptParmCnDir = cco.m_Connections[connIdex].m_connectionDirection.ToString();
                myScriptParameters.scriptParmCnId = cco.m_Connections[connIdex].m_connectionId;
                myScriptParameters.scriptParmCallLogId = cco.m_Connections[connIdex].m_callLogId;
                if (cco.m_Connections[connIdex].m_Users != null &&
                    cco.m_Connections[connIdex].m_Users.Length > 0 &&
                    cco.m_Connections[connIdex].m_Users[0] != null)
                {
                    // The first user supplies User1; its GUID comes from casting it to CContact.
                    myScriptParameters.scriptParmUser1 = cco.m_Connections[connIdex].m_Users[0].m_publicUserNumber;
                    myScriptParameters.scriptParmUser1Guid = ((CContact)cco.m_Connections[connIdex].m_Users[0]).Guid;
                }

                else
                {
                    // Without a first user, both User1 fields become empty strings.
                    myScriptParameters.scriptParmUser1 = string.Empty;
                    myScriptParameters.scriptParmUser1Guid = string.Empty;
                }
                // User2 comes from the last redirected user of the connection, if there is one.
                if (cco.m_Connections[connIdex].genericLastRedirectedUser != null)
                {
                    myScriptParameters.scriptParmUser2 = cco.m_Connections[connIdex].genericLastRedirectedUser.
                        m_publicUserNumber;
                    myScriptParameters.scriptParmUser2Guid = ((CContact)cco.m_Connections[connIdex].genericLastRedirectedUser).Guid;
                }
                else
                {
                    myScriptParameters.scriptParmUser2 = string.Empty;
                    myScriptParameters.scriptParmUser2Guid = string.Empty;
                }
                myScriptParameters.scriptParmUserGuid = cco.m_Connections[connIdex].m_userGuid;
                myScriptParameters.scriptParmDomainGuid = cco.m_Connections[connIdex].m_domainGuid;
            }
            return myScriptParameters;
        }

        public void StartDllThread(object cco)
        {
        }

        /// <summary>
        /// Thread body for DLL scripts. The argument must be a Tuple&lt;int, CGenericCCo&gt;; any
        /// other object ends the thread quietly.
        /// </summary>
        public void StartDllRulesThread(object t)
        {
            try
            {
                ClTrace.WriteLine("Start");
                CRULScriptParameters scriptParameters = null;
                String scriptIdentifier = string.Empty;
                CGenericCCo cco = null;
                int connIndex = 0;

                try
                {
                    if (t is Tuple<int, CGenericCCo>)
                    {
                        connIndex = ((Tuple<int, CGenericCCo>) t).Item1;
                        cco = ((Tuple<int, CGenericCCo>) t).Item2;
                    }
                    else
                        return;

                    // The traced user display is included only when a first user exists; otherwise
                    // the line reports that the user is null or masked.
                    if (cco.m_Connections[connIndex].m_Users != null &&
                        cco.m_Connections[connIndex].m_Users.Length > 0 &&
                        cco.m_Connections[connIndex].m_Users[0] != null)
                        ClTrace.WriteLine(
                            " cco: cooId {0} - calllogId {1} - connId {2} - dev {3} - userDisplay {4} - cDir {5}",
                            cco.m_ccoId, cco.m_Connections[connIndex].m_callLogId,
                            cco.m_Connections[connIndex].m_connectionId, cco.m_Connections[connIndex].m_deviceNumber,
                            cco.m_Connections[connIndex].m_Users[0].m_UserDisplay,
                            cco.m_Connections[connIndex].m_connectionDirection);
                    else
                        ClTrace.WriteLine(
                            " cco: cooId {0} - calllogId {1} - connId {2} - dev {3} - user=null or masked number - cDir {4}",
                            cco.m_ccoId, cco.m_Connections[connIndex].m_callLogId,
                            cco.m_Connections[connIndex].m_connectionId, cco.m_Connections[connIndex].m_deviceNumber,
                            cco.m_Connections[connIndex].m_connectionDirection);

                    scriptParameters = GetRULScriptParameters(connIndex, cco);
                    if (scriptParameters != null)
                    {
                        // A null or empty domain list disables this filter; otherwise a domain not
                        // in the list discards the parameters, and the null check below then ends
                        // the thread.
                        if (_domainsGuidInstance != null)
                        {
                            if (_domainsGuidInstance.Count > 0)
                            {
                                if (!_domainsGuidInstance.Contains(scriptParameters.scriptParmDomainGuid))
                                {
                                    ClTrace.WriteLine(" delivered callEvt rejected because of Domain Instance, bad domain: {0}", scriptParameters.scriptParmDomainGuid);
                                    scriptParameters = null;
                                }
                            }
                        }
                    }
                    if (scriptParameters == null)
                        return;

                    // The connection's user must be authorized for the RUL application, or no
                    // script runs.
                    if (!CContext.Controllers.Authorizations.IsUserAuthorizedToApplication(CTwsApplicationsGuids.RUL, scriptParameters.scriptParmUserGuid))
                        return;

                    // Used only in the closing trace line, e.g. domain "D", device "100" and user1
                    // "200" give "D;100;200".
                    scriptIdentifier = scriptParameters.scriptParmDomainGuid+ ';' + scriptParameters.scriptParmDevice + ';' + scriptParameters.scriptParmUser1; 

                    // The script receives key=value pairs joined by semicolons in this fixed
                    // order, e.g. "Device=100;State=...;CnDir=NMA;...;CallLogId=...".
                    string scriptParameter = "Device=" + scriptParameters.scriptParmDevice;
                    scriptParameter += ";State=" + scriptParameters.scriptParmState;
                    scriptParameter += ";CnDir=" + scriptParameters.scriptParmCnDir;
                    scriptParameter += ";User1=" + scriptParameters.scriptParmUser1;
                    scriptParameter += ";User2=" + scriptParameters.scriptParmUser2;
                    scriptParameter += ";User1Guid=" + scriptParameters.scriptParmUser1Guid;
                    scriptParameter += ";User2Guid=" + scriptParameters.scriptParmUser2Guid;
                    scriptParameter += ";UserGuid=" + scriptParameters.scriptParmUserGuid;
                    scriptParameter += ";DomainGuid=" + scriptParameters.scriptParmDomainGuid;
                    scriptParameter += ";Id=" + scriptParameters.scriptParmId;
                    scriptParameter += ";CnId=" + scriptParameters.scriptParmCnId;
                    // RedList carries the text form of whatever CHelps reports for this
                    // connection.
                    scriptParameter += ";RedList=" + CHelps.IsCallerorUserInRedList(cco.m_Connections[connIndex]);
                    scriptParameter += ";CallLogId=" + scriptParameters.scriptParmCallLogId;

                    // The tick count of the current local time is appended below as a final
                    // unnamed field after the last semicolon.
                    var tempID = DateTime.Now.Ticks.ToString();

                    // A new script object is created for each run, so concurrent threads do not
                    // share one instance.
                    var cscript = new TWS_MainScriptRUL();
                    var version = cscript.getVersion();
                    ClTrace.WriteLine("Telvirex.Script.CScript({0}) ------------>", version.ToString());
                    try
                    {
                        var startTime = DateTime.Now;
                        // The duration is measured by wall clock around the call; an exception
                        // from the script is only traced with its message and is not sent to
                        // CLogger.
                        cscript.StartScript(scriptParameter + ";" + tempID, null);
                        var endTime = DateTime.Now;
                        var ts = endTime - startTime;
                        ClTrace.WriteLine("cscript.StartScript() - Total script duration " + ts.TotalSeconds + " s");
                    }
                    catch (Exception ssEx)
                    {
                        ClTrace.WriteLine("cscript.StartScript()->Exception: {0}", ssEx.Message);
                    }

                    ClTrace.WriteLine(" END - (scriptIdentifier = {0}) ", scriptIdentifier);

                }
                catch (Exception dllEx)
                {
                    // Failures while preparing or running the script are logged here, so they
                    // never escape the thread.
                    CLogger.Error(dllEx);
                }
            }
            catch (Exception ex)
            {
                // Catches anything the inner handler does not, such as a failure of the first
                // trace call.
                CLogger.Error(ex);
            }

        }

        #endregion
    }
}
