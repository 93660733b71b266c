/*
 * Drives call recording and rule scripts from telephony socket events, and passes rule and profile
 * requests straight to the context's Rules controller. Events from the recorder socket client
 * reach OnClientConnectioEvent, which hands presence, forward and server events to tasks and puts
 * call events into per-device queues. One worker thread per device drains its queue into
 * StartRecordByDevice, which decides whether to stop, start, pause or resume. Recorder links are
 * opened per domain on background threads, cached in static dictionaries with a 120 s back-off
 * after failures, and fetched by the start and stop paths. The constructor must run before Start,
 * since it creates the dictionaries and wait handle those paths use.
 */
#pragma warning disable 1591

namespace Telvirex.TWS.ScriptService {
    using System.Linq;
    
    
    /// <summary>
    /// Exposed over .NET Remoting as a MarshalByRefObject, so clients call it by reference from
    /// other processes. Those calls run on remoting threads at the same time as socket-event tasks
    /// and per-device queue workers. All of them share the static state below.
    /// </summary>
    public class CScriptManager : System.MarshalByRefObject, TWS_Interfaces.IRulesController {
        
        /// <summary>
        /// Receives every event this class handles. StartEventClient creates it with
        /// OnClientConnectioEvent as its callback and replaces it on each call, so a second Start
        /// swaps in a new client.
        /// </summary>
        private static Telvirex.TWS.GenericClass.CGenericSocketClient m_pRecorderSocketClient;
        
        /// <summary>
        /// Sending client for the FACADE server, created without a callback. Start hands it to the
        /// three script services, and secondRecord sends record-state events through it, creating
        /// it itself when it is still null.
        /// </summary>
        private static Telvirex.TWS.GenericClass.CGenericSocketClient m_pGenericSocketClient;
        
        /// <summary>
        /// Per-instance serializer that OnClientConnectioEvent uses to turn a string event into a
        /// CGenericEvent; a string that yields no event is dropped there.
        /// </summary>
        private Telvirex.TWS.GenericClass.CGenericEventSerializer m_oGenEvtSerializer;
        
        /// <summary>
        /// Domain guid to mode name to remote recorder object. mixed is stored and read under
        /// noSocket.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, object>> m_httpRecorderApp;
        
        /// <summary>
        /// Recorder URL to "domainGuid, separator, ticks". Tick 0 marks a success, while an empty
        /// guid with current ticks marks a failure that starts the 120 s back-off.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, string> m_dicRecorderApp;
        
        /// <summary>
        /// Presence service built once in Start. Presence events run OnPresenceChanged on it as a
        /// task, and Stop calls StopRefreshTimer on it before anything else.
        /// </summary>
        private static PresenceRuleSync.PresenceRuleSyncService m_pScriptDeliveredEvents;
        
        /// <summary>
        /// Runs the start scripts for Delivered CCos. It is built once in Start with the FACADE
        /// client, the domain list and the shared double-delivered filter, and each call runs as
        /// its own task.
        /// </summary>
        private static RulScriptDispatch.RulScriptRunner m_pScriptRUL;
        
        /// <summary>
        /// Runs forward scripts and the forward verification. It is built once in Start and used
        /// from forward events, from connection server events and from VerifyAllUserForwards.
        /// </summary>
        private static CManualRuleScript m_pManualRuleScript;
        
        private TWS_Sockets.SocketClient m_objSocketIp;
        
        private TWS_Sockets.SocketClient m_objClientSocket;
        
        private string m_objCalUID;
        
        private string m_objPhpUID;
        
        private string m_objRulUID;
        
        private string m_objRecUID;
        
        private string m_strRuleScriptPath;
        
        private int m_RulPort;
        
        private int m_RecPort;
        
        /// <summary>
        /// Conversion queue for finished recordings. The first stop that hands over a device
        /// creates and starts it, later stops reuse it, and Stop waits on its StopAllRecordEvt.
        /// </summary>
        private static EmptyClass.CConverter m_pAudioRecorderConverter;
        
        /// <summary>
        /// Device list, read through DevicesByDomain. Start creates it once and refreshes it with
        /// UpdateDevices on every call, and Stop sets StopThreadUpdateParam on it before stopping
        /// recordings.
        /// </summary>
        private static EmptyClass.CRDevices m_pRDeviceler;
        
        /// <summary>
        /// Recorder configurations from the latest StartServerAndRecorderApps call that found any.
        /// The cache helpers only test it for null; its entries are not read there.
        /// </summary>
        private static System.Collections.Generic.List<TWS_Database.CRecorderConfig> m_listDomainRecorderConfig;
        
        /// <summary>
        /// Guids of the configured domains that Start found in the database. The same list object
        /// is assigned to CRDevices.DomainsInstance and passed to the three script services, and
        /// StartServerAndRecorderApps accepts every domain while it is empty.
        /// </summary>
        private static System.Collections.Generic.List<string> m_liDomains;
        
        private static bool pbxStarted;
        
        /// <summary>
        /// Incremented on each successful start and decremented on stop, never below 0. The recount
        /// in StartRecordNowByDevice corrects it.
        /// </summary>
        private static int m_recordingDevices;
        
        /// <summary>
        /// Checked before any recorder is contacted in StartRecordNowByDevice. It starts true and
        /// is set to true again after every start attempt that got a record file.
        /// </summary>
        private static bool m_canRecord;
        
        /// <summary>
        /// One media-device flag for all devices and numbers, not one per device. UsesAMediaDevice
        /// reads it and its helper thread writes it, so an answer for one number also applies to
        /// the next.
        /// </summary>
        private static bool m_isAMediaDevice;
        
        private static bool m_isMessageDialogEvent;
        
        /// <summary>
        /// When true, secondRecord sends no record-state events at all. The constructor reads it
        /// from configuration, and the static default is false.
        /// </summary>
        private static bool m_recordCalEvent;
        
        /// <summary>
        /// Gates the recording side of event handling. Call events are queued for recording, and
        /// connection server events start StartRecorderScriptServerEventThread, only while it is
        /// true.
        /// </summary>
        private static bool m_recordServerConnectEvents;
        
        /// <summary>
        /// Gates presence handling and the start scripts run for Delivered CCos in
        /// OnClientConnectioEvent; call-event recording is gated separately by
        /// m_recordServerConnectEvents.
        /// </summary>
        private static bool m_recordServerDisconnectEvents;
        
        /// <summary>
        /// When true, a connection server event also reruns the forward script for users authorized
        /// for CAL, in addition to any recording work.
        /// </summary>
        private static bool m_runForwardScriptOnServerEvent;
        
        /// <summary>
        /// When true, Start launches the forward verification thread after the recorder links are
        /// requested.
        /// </summary>
        private static bool m_isVerified;
        
        /// <summary>
        /// Duplicate filter consulted in StartRecorderScriptQueueEvents before a call event is
        /// queued for a device. StartEventClient creates it once and later calls keep it.
        /// </summary>
        private static DoubleCallEventStateEvtsList m_doubleCallevtIdAndState;
        
        /// <summary>
        /// Set by Stop through AllRecordStartEventSet; only the static constructor sets it to
        /// false. While it is true, isRuleFoundAndMusOrOutGoingUser answers false for every device.
        /// </summary>
        private static bool m_isStopping;
        
        /// <summary>
        /// Domain guid to the device numbers waiting for CallStarted before their recording starts.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> m_recordWaitForEstablished;
        
        /// <summary>
        /// Domain guid to the device numbers that are currently recording.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> m_dicRecordingDevice;
        
        /// <summary>
        /// Device number to its event queue and worker flag.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, RecordQueue> m_dicRecordDeviceProcessQueue;
        
        /// <summary>
        /// Signalled by the link start threads and waited on, for up to 10 s, when a remote object
        /// is missing.
        /// </summary>
        private static System.Threading.AutoResetEvent m_recordHttpRequestWaiter;
        
        /// <summary>
        /// The device list viewed as domain guid to device number to device. It is null until Start
        /// creates m_pRDeviceler, and any lookup through it before then throws.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, EmptyClass.CRDevice>> DevicesByDomain {
            get {
                return m_pRDeviceler;
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetPhpUid() {
            if ((this.m_objPhpUID == string.Empty)) {
                this.m_objPhpUID = TWS_Constants.CTwsApplicationsGuids.PHP;
            }
            return this.m_objPhpUID;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetCalUid() {
            if ((this.m_objCalUID == string.Empty)) {
                this.m_objCalUID = TWS_Constants.CTwsApplicationsGuids.CAL;
            }
            return this.m_objCalUID;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetRulUid() {
            if ((this.m_objRulUID == string.Empty)) {
                this.m_objRulUID = TWS_Constants.CTwsApplicationsGuids.RUL;
            }
            return this.m_objRulUID;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetRecUid() {
            if ((this.m_objRecUID == string.Empty)) {
                this.m_objRecUID = TWS_Constants.CTwsApplicationsGuids.REC;
            }
            return this.m_objRecUID;
        }
        
        /// <summary>
        /// Initialises per-instance fields, recreates the per-device static collections and reads
        /// the event switches. Four boolean app settings are read in order, each only when present
        /// and not blank, and then two values come from the parameter store. Convert.ToBoolean
        /// accepts True or false in any letter case but throws on values such as 1 or yes; that
        /// exception lands in the empty catch, so one bad setting leaves every later one at its
        /// static default. Example: a bad first setting means the other five are never read.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CScriptManager() {
            this.m_objCalUID = string.Empty;
            this.m_objPhpUID = string.Empty;
            this.m_objRulUID = string.Empty;
            this.m_objRecUID = string.Empty;
            this.m_strRuleScriptPath = LocalizedStrings.StringLookup.DsHyLvDxOg(2386);
            this.m_RulPort = 9001;
            this.m_RecPort = 9002;
            this.m_oGenEvtSerializer = new Telvirex.TWS.GenericClass.CGenericEventSerializer();
            // These statics are recreated by every instance, so constructing a second
            // CScriptManager drops the wait, recording and queue state of the first.
            m_recordWaitForEstablished = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>();
            m_dicRecordingDevice = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>();
            m_dicRecordDeviceProcessQueue = new System.Collections.Generic.Dictionary<string, RecordQueue>();
            // Created once, initially signalled, and shared by all instances.
            if ((m_recordHttpRequestWaiter == null)) {
                m_recordHttpRequestWaiter = new System.Threading.AutoResetEvent(true);
            }
            // The whole configuration block shares one catch, so any failure stops reading at that
            // point and keeps the defaults already in place for the rest.
            try {
                string sAccepted = System.Configuration.ConfigurationManager.AppSettings[LocalizedStrings.StringLookup.DsHyLvDxOg(2408)];
                if ((string.IsNullOrWhiteSpace(sAccepted) == false)) {
                    m_recordServerConnectEvents = System.Convert.ToBoolean(sAccepted);
                }
                sAccepted = System.Configuration.ConfigurationManager.AppSettings[LocalizedStrings.StringLookup.DsHyLvDxOg(2458)];
                if ((string.IsNullOrWhiteSpace(sAccepted) == false)) {
                    m_recordServerDisconnectEvents = System.Convert.ToBoolean(sAccepted);
                }
                sAccepted = System.Configuration.ConfigurationManager.AppSettings[LocalizedStrings.StringLookup.DsHyLvDxOg(2492)];
                if ((string.IsNullOrWhiteSpace(sAccepted) == false)) {
                    m_recordCalEvent = System.Convert.ToBoolean(sAccepted);
                }
                sAccepted = System.Configuration.ConfigurationManager.AppSettings[LocalizedStrings.StringLookup.DsHyLvDxOg(2528)];
                if ((string.IsNullOrWhiteSpace(sAccepted) == false)) {
                    m_isMessageDialogEvent = System.Convert.ToBoolean(sAccepted);
                }
                // These two come from the parameter store and default to true. A store failure
                // lands in the same catch and keeps the static defaults.
                m_runForwardScriptOnServerEvent = SelleNia.CContext.Controllers.Parameters.GetValue<bool>(LocalizedStrings.StringLookup.DsHyLvDxOg(2576), true, (string)null, (string)null);
                m_isVerified = SelleNia.CContext.Controllers.Parameters.GetValue<bool>(LocalizedStrings.StringLookup.DsHyLvDxOg(2644), true, (string)null, (string)null);
            }
            catch {
            }
            // Every constructed instance adds its own handler. The handler only logs and does not
            // keep the process from terminating.
            System.AppDomain.CurrentDomain.UnhandledException += this.CurrentDomain_UnhandledException;
        }

        /// <summary>
        /// Registered once per constructed instance, so with several instances one unhandled
        /// exception is logged once per instance.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CurrentDomain_UnhandledException(object p_pSender, System.UnhandledExceptionEventArgs p_eEventArgs) {
            TWS_Logger.CLogger.Error((p_eEventArgs.ExceptionObject as System.Exception), true);
        }

        /// <summary>
        /// Brings the service up in a fixed order: domain filter, device list, socket clients,
        /// script services, recorder links, then forward verification. The filter must be filled
        /// before the device list and the services receive the list, and StartEventClient must run
        /// before the services are built because they are handed m_pGenericSocketClient. The outer
        /// catch logs any failure, and the steps after the failing one do not run.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Start() {
            string sDomains;
            System.Collections.Generic.List<string> toCheckDomainName = new System.Collections.Generic.List<string>();
            try {
                // When the setting is absent, no names are checked, m_liDomains is left as it is
                // and the closing summary trace is skipped.
                sDomains = System.Configuration.ConfigurationManager.AppSettings[LocalizedStrings.StringLookup.DsHyLvDxOg(2710)];
                if ((sDomains != null)) {
                    // The parameter key is a fixed prefix followed by the configured domain
                    // setting. Its value is a separated list of domain names.
                    string domainNames = SelleNia.CContext.Controllers.Parameters.GetValue((LocalizedStrings.StringLookup.DsHyLvDxOg(2736) + sDomains), string.Empty, (string)null, (string)null);
                    if (((domainNames != string.Empty) 
                                && (0 < domainNames.Length))) {
                        // Each character of the separator string splits the value, and empty
                        // pieces from doubled separators are kept as empty names. Example: a value
                        // holding two names with one separator between them gives two entries to
                        // match.
                        string[] listArray = domainNames.Split(LocalizedStrings.StringLookup.DsHyLvDxOg(796).ToCharArray());
                        for (int iArray = 0; (iArray < listArray.Length); iArray = (iArray + 1)) {
                            toCheckDomainName.Add(listArray[iArray]);
                        }
                    }
                }
                // Names are matched against database domains and their guids are collected. When
                // nothing matches, m_liDomains stays empty, which later code treats as all
                // domains.
                if ((0 < toCheckDomainName.Count)) {
                    // All domains are loaded and compared by exact, case-sensitive name, since
                    // List.Contains on strings uses ordinal equality.
                    TWS_Database.CDomain[] listDomains = SelleNia.CContext.Database.Queryable<TWS_Database.CDomain>().ToArray();
                    if (((listDomains != null) 
                                && (0 < listDomains.Length))) {
                        for (int iDomains = 0; (iDomains < listDomains.Length); iDomains = (iDomains + 1)) {
                            if (toCheckDomainName.Contains(listDomains[iDomains].Name)) {
                                m_liDomains.Add(listDomains[iDomains].Guid);
                                Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(2766), new object[] {
                                            listDomains[iDomains].Name,
                                            listDomains[iDomains].Guid});
                            }
                        }
                    }
                }
                else {
                    Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(2860));
                }
                // The device list is created only once, but UpdateDevices runs on every Start,
                // after DomainsInstance has been set to the filter list.
                if ((m_pRDeviceler == null)) {
                    m_pRDeviceler = new EmptyClass.CRDevices();
                }
                EmptyClass.CRDevices.DomainsInstance = m_liDomains;
                m_pRDeviceler.UpdateDevices();
                // Runs before the services below are created, since each of them is handed
                // m_pGenericSocketClient at construction.
                this.StartEventClient();
                // Each service is created only once. A later Start keeps the first instances and
                // the socket client they were given.
                if ((m_pScriptDeliveredEvents == null)) {
                    m_pScriptDeliveredEvents = new PresenceRuleSync.PresenceRuleSyncService(m_pGenericSocketClient, m_liDomains);
                }
                if ((m_pScriptRUL == null)) {
                    m_pScriptRUL = new RulScriptDispatch.RulScriptRunner(m_pGenericSocketClient, m_liDomains, DoubleDeliveredEvtsList.Instance);
                }
                if ((m_pManualRuleScript == null)) {
                    m_pManualRuleScript = new CManualRuleScript(m_pGenericSocketClient, m_liDomains);
                }
                // A failure to start the recorder links is logged but does not abort Start, so
                // event handling still runs without recorder links.
                try {
                    // Unknown mode starts both link threads for each accepted configuration and
                    // does not wait for them, so Start returns while the links are still being
                    // opened.
                    this.StartServerAndRecorderApps(TWS_Constants.ERecordingMode.Unknown);
                }
                catch (System.Exception ex) {
                    TWS_Logger.CLogger.Error(ex);
                }
                // Forward verification runs on a below-normal background thread, and Start does
                // not wait for it.
                if (m_isVerified) {
                    this.VerifyAllUserForwards();
                }
                if ((sDomains != null)) {
                    // Written only when the domain setting exists; it records the domain setting
                    // and the switches read in the constructor.
                    Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(2912), new object[] {
                                sDomains,
                                m_recordServerConnectEvents,
                                m_recordServerDisconnectEvents,
                                m_runForwardScriptOnServerEvent,
                                m_isVerified});
                }
            }
            catch (System.Exception ex) {
                TWS_Logger.CLogger.Error(ex, true);
            }
        }

        /// <summary>
        /// Opens the remote recorder link for one domain configuration on a background thread
        /// started by StartServerAndRecorderApps; the object argument is the CRecorderConfig given
        /// to Thread.Start. It reads the port, builds the URL, honours the back-off entry in
        /// m_dicRecorderApp, tests the link, records success or failure, caches a working proxy
        /// under twsRecorder and finally signals m_recordHttpRequestWaiter. A null argument skips
        /// everything but the signal.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void StartServerAppForDomain(object domain) {
            object oRemoteObject = null;
            TWS_Database.CRecorderConfig _domainConfig = null;
            string _remoteUrl = string.Empty;
            int _remoteNetworkPort = 8101;
            bool recordStartExceedTimeBool = false;
            if ((domain != null)) {
                _domainConfig = ((TWS_Database.CRecorderConfig)(domain));
                try {
                    // The port comes from the domain-scoped parameter, with 8101 as fallback. A
                    // non-numeric value makes Convert.ToInt32 throw, and that is handled as a
                    // connect failure.
                    string _remoteNetworkPortString = SelleNia.CContext.Controllers.Parameters.GetValue(LocalizedStrings.StringLookup.DsHyLvDxOg(3072), _remoteNetworkPort.ToString(), _domainConfig.DomainGuid, LocalizedStrings.StringLookup.DsHyLvDxOg(3100));
                    // An empty string from the parameter store keeps the 8101 fallback.
                    if ((string.IsNullOrEmpty(_remoteNetworkPortString) == false)) {
                        _remoteNetworkPort = System.Convert.ToInt32(_remoteNetworkPortString);
                    }
                    // The URL combines fixed parts with the configuration Value and the port. It
                    // is the key of the back-off entry, so a changed port gives a new key with no
                    // history.
                    _remoteUrl = (LocalizedStrings.StringLookup.DsHyLvDxOg(3118) 
                                + (_domainConfig.Value 
                                + (LocalizedStrings.StringLookup.DsHyLvDxOg(3134) + (_remoteNetworkPort + LocalizedStrings.StringLookup.DsHyLvDxOg(3140)))));
                    // m_dicRecorderApp is created in StartServerAndRecorderApps before any link
                    // thread starts, so this lock target exists here, and the same lock guards
                    // every read and write of back-off entries.
                    lock (m_dicRecorderApp) {
                        if (((m_dicRecorderApp != null) 
                                    && m_dicRecorderApp.ContainsKey(_remoteUrl))) {
                            string _appPoolRemoteUrlAndTimeValue = m_dicRecorderApp[_remoteUrl];
                            if ((string.IsNullOrEmpty(_appPoolRemoteUrlAndTimeValue) == false)) {
                                // A success entry is the domain guid, the separator and 0, and a
                                // failure entry is the separator and the current ticks; split,
                                // they give the guid or an empty first part and the ticks second.
                                // Any split that does not give exactly two parts skips the
                                // back-off check and goes on to connect.
                                string[] oValues = _appPoolRemoteUrlAndTimeValue.Split(LocalizedStrings.StringLookup.DsHyLvDxOg(796).ToCharArray());
                                if (((oValues != null) 
                                            && (oValues.Length == 2))) {
                                    // A stored value that is not a number makes Convert.ToInt64
                                    // throw, and the catch then writes a fresh failure entry for
                                    // this URL.
                                    long exceedTimeLong = System.Convert.ToInt64(oValues[1]);
                                    // Elapsed time since the stored ticks. A success entry stores
                                    // tick 0, so the difference spans years and the back-off never
                                    // applies. A failure 30 s ago gives 30 s, which is under 120,
                                    // so no new connect is tried and oRemoteObject stays null.
                                    System.TimeSpan _exceedTimeDiff = new System.TimeSpan((System.DateTime.Now.Ticks - exceedTimeLong));
                                    if ((_exceedTimeDiff.TotalSeconds < 120)) {
                                        Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(3162), new object[] {
                                                    _domainConfig.Value,
                                                    _remoteUrl,
                                                    _exceedTimeDiff.TotalSeconds});
                                        // Failure entries have an empty first part, so a cached
                                        // configuration is looked up only for entries that carry a
                                        // domain guid.
                                        if ((string.IsNullOrEmpty(oValues[0]) == false)) {
                                            oRemoteObject = this.GetAppPoolConfig(_domainConfig.DomainGuid, TWS_Constants.ERecordingMode.twsRecorder.ToString());
                                        }
                                        // Within the window the connect below is skipped whether
                                        // or not a cached object was found.
                                        recordStartExceedTimeBool = true;
                                    }
                                }
                            }
                        }
                    }
                    if ((recordStartExceedTimeBool == false)) {
                        // Activator.GetObject only builds a remoting proxy without contacting the
                        // remote side. The RemotingTest call inside the trace line forces a round
                        // trip, so an unreachable recorder throws here and is recorded as a
                        // failure in the catch.
                        oRemoteObject = ((Telvirex.TWS.Server.CAppPool)(System.Activator.GetObject(typeof(Telvirex.TWS.Server.CAppPool), _remoteUrl)));
                        Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(3446), new object[] {
                                    ((Telvirex.TWS.Server.CAppPool)(oRemoteObject)).RemotingTest()});
                        // Written only after RemotingTest has answered, so a success entry marks a
                        // link that responded at least once.
                        lock (m_dicRecorderApp) {
                            if (m_dicRecorderApp.ContainsKey(_remoteUrl)) {
                                m_dicRecorderApp[_remoteUrl] = (_domainConfig.DomainGuid 
                                            + (LocalizedStrings.StringLookup.DsHyLvDxOg(796) 
                                            + new System.DateTime(0).Ticks.ToString()));
                            }
                            else {
                                m_dicRecorderApp.Add(_remoteUrl, (_domainConfig.DomainGuid 
                                                + (LocalizedStrings.StringLookup.DsHyLvDxOg(796) 
                                                + new System.DateTime(0).Ticks.ToString())));
                            }
                        }
                    }
                }
                catch (System.Exception ex) {
                    // The failure entry keeps the URL as key with the current ticks, so calls
                    // within the next 120 s skip the connect attempt.
                    Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(3588), new object[] {
                                _domainConfig.Value,
                                _remoteUrl,
                                ex.Message});
                    // Clearing the reference keeps a proxy that was built but failed its test from
                    // being cached below.
                    oRemoteObject = null;
                    lock (m_dicRecorderApp) {
                        if (m_dicRecorderApp.ContainsKey(_remoteUrl)) {
                            m_dicRecorderApp[_remoteUrl] = (LocalizedStrings.StringLookup.DsHyLvDxOg(796) + System.DateTime.Now.Ticks.ToString());
                        }
                        else {
                            m_dicRecorderApp.Add(_remoteUrl, (LocalizedStrings.StringLookup.DsHyLvDxOg(796) + System.DateTime.Now.Ticks.ToString()));
                        }
                    }
                }
            }
            // Only a non-null object reaches the cache, so a failure leaves any object stored
            // earlier for this domain in place.
            if ((oRemoteObject != null)) {
                this.SetAppPoolRemoteObject(_domainConfig.DomainGuid, TWS_Constants.ERecordingMode.twsRecorder.ToString(), oRemoteObject);
            }
            // Set after every outcome (success, back-off or failure), so a caller blocked in
            // StartServerAndRecorderApps with isWaiting is released before its 10 s timeout. The
            // event is auto-reset, so each Set releases one waiter.
            m_recordHttpRequestWaiter.Set();
            oRemoteObject = null;
        }
        
        /// <summary>
        /// Counterpart of StartServerAppForDomain for the noSocket link, with its own port
        /// parameter, default 8095, and its own URL suffix. It never calls Activator.GetObject, so
        /// outside the back-off window it only records a success entry, and a cached object can
        /// reach SetAppPoolRemoteObject only through the back-off branch. Like its counterpart it
        /// signals m_recordHttpRequestWaiter in every outcome.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void StartServerOnlyAppForDomain(object domain) {
            object oRemoteObject = null;
            TWS_Database.CRecorderConfig oDomainConfig = null;
            string _remoteUrl = string.Empty;
            int _remoteNetworkPort = 8095;
            bool recordStartExceedTimeBool = false;
            if ((domain != null)) {
                oDomainConfig = ((TWS_Database.CRecorderConfig)(domain));
                try {
                    // Same scheme as in StartServerAppForDomain: the domain-scoped parameter may
                    // override 8095, and a non-numeric value throws into the catch, which writes a
                    // failure entry.
                    string _remoteNetworkPortString = SelleNia.CContext.Controllers.Parameters.GetValue(LocalizedStrings.StringLookup.DsHyLvDxOg(3818), _remoteNetworkPort.ToString(), oDomainConfig.DomainGuid, LocalizedStrings.StringLookup.DsHyLvDxOg(3100));
                    if ((string.IsNullOrEmpty(_remoteNetworkPortString) == false)) {
                        _remoteNetworkPort = System.Convert.ToInt32(_remoteNetworkPortString);
                    }
                    // Here the URL serves only as the back-off key; nothing connects to it in this
                    // method.
                    _remoteUrl = (LocalizedStrings.StringLookup.DsHyLvDxOg(3118) 
                                + (oDomainConfig.Value 
                                + (LocalizedStrings.StringLookup.DsHyLvDxOg(3134) + (_remoteNetworkPort + LocalizedStrings.StringLookup.DsHyLvDxOg(3842)))));
                    lock (m_dicRecorderApp) {
                        if (((m_dicRecorderApp != null) 
                                    && m_dicRecorderApp.ContainsKey(_remoteUrl))) {
                            string _appPoolRemoteUrlAndTimeValue = m_dicRecorderApp[_remoteUrl];
                            if ((string.IsNullOrEmpty(_appPoolRemoteUrlAndTimeValue) == false)) {
                                string[] oValues = _appPoolRemoteUrlAndTimeValue.Split(LocalizedStrings.StringLookup.DsHyLvDxOg(796).ToCharArray());
                                if (((oValues != null) 
                                            && (oValues.Length == 2))) {
                                    long exceedTimeLong = System.Convert.ToInt64(oValues[1]);
                                    System.TimeSpan _exceedTimeDiff = new System.TimeSpan((System.DateTime.Now.Ticks - exceedTimeLong));
                                    if ((_exceedTimeDiff.TotalSeconds < 120)) {
                                        Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(3896), new object[] {
                                                    oDomainConfig.Value,
                                                    _remoteUrl,
                                                    _exceedTimeDiff.TotalSeconds});
                                        if ((string.IsNullOrEmpty(oValues[0]) == false)) {
                                            // The cached object is read under the twsRecorder key
                                            // here and stored further down under the noSocket key.
                                            oRemoteObject = this.GetAppPoolConfig(oDomainConfig.DomainGuid, TWS_Constants.ERecordingMode.twsRecorder.ToString());
                                        }
                                        recordStartExceedTimeBool = true;
                                    }
                                }
                            }
                        }
                    }
                    // Outside the back-off window this only writes a success entry with tick 0.
                    // Nothing is contacted, so a failure can come only from reading the port.
                    if ((recordStartExceedTimeBool == false)) {
                        lock (m_dicRecorderApp) {
                            if (m_dicRecorderApp.ContainsKey(_remoteUrl)) {
                                m_dicRecorderApp[_remoteUrl] = (oDomainConfig.DomainGuid 
                                            + (LocalizedStrings.StringLookup.DsHyLvDxOg(796) 
                                            + new System.DateTime(0).Ticks.ToString()));
                            }
                            else {
                                m_dicRecorderApp.Add(_remoteUrl, (oDomainConfig.DomainGuid 
                                                + (LocalizedStrings.StringLookup.DsHyLvDxOg(796) 
                                                + new System.DateTime(0).Ticks.ToString())));
                            }
                        }
                    }
                }
                catch (System.Exception ex) {
                    Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(4176), new object[] {
                                oDomainConfig.Value,
                                _remoteUrl,
                                ex.Message});
                    oRemoteObject = null;
                    lock (m_dicRecorderApp) {
                        if (m_dicRecorderApp.ContainsKey(_remoteUrl)) {
                            m_dicRecorderApp[_remoteUrl] = (LocalizedStrings.StringLookup.DsHyLvDxOg(796) + System.DateTime.Now.Ticks.ToString());
                        }
                        else {
                            m_dicRecorderApp.Add(_remoteUrl, (LocalizedStrings.StringLookup.DsHyLvDxOg(796) + System.DateTime.Now.Ticks.ToString()));
                        }
                    }
                }
            }
            if ((oRemoteObject != null)) {
                this.SetAppPoolRemoteObject(oDomainConfig.DomainGuid, TWS_Constants.ERecordingMode.noSocket.ToString(), oRemoteObject);
            }
            m_recordHttpRequestWaiter.Set();
            oRemoteObject = null;
        }
        
        /// <summary>
        /// Adds or replaces the object for one domain and mode under the lock on m_httpRecorderApp;
        /// a domain seen for the first time gets an empty inner dictionary first. Example: two
        /// stores for the same domain under twsRecorder leave only the second object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetAppPoolRemoteObject(string guidDomain, string eMode, object o) {
            if ((m_listDomainRecorderConfig != null)) {
                lock (m_httpRecorderApp) {
                    if ((m_httpRecorderApp.ContainsKey(guidDomain) == false)) {
                        m_httpRecorderApp.Add(guidDomain, new System.Collections.Generic.Dictionary<string, object>());
                    }
                    if ((m_httpRecorderApp[guidDomain].ContainsKey(eMode) == false)) {
                        m_httpRecorderApp[guidDomain].Add(eMode, o);
                    }
                    else {
                        m_httpRecorderApp[guidDomain][eMode] = o;
                    }
                }
            }
        }
        
        /// <summary>
        /// Reads the entry for a domain and mode under the same lock as SetAppPoolRemoteObject, and
        /// returns null when the domain, its inner dictionary or the mode is missing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private TWS_Database.CRecorderConfig GetAppPoolConfig(string domainGuid, string mode) {
            TWS_Database.CRecorderConfig oRetVal = null;
            if ((m_listDomainRecorderConfig != null)) {
                lock (m_httpRecorderApp) {
                    if (((m_httpRecorderApp.ContainsKey(domainGuid) == true) 
                                && ((m_httpRecorderApp[domainGuid] != null) 
                                && m_httpRecorderApp[domainGuid].ContainsKey(mode)))) {
                        oRetVal = ((TWS_Database.CRecorderConfig)(m_httpRecorderApp[domainGuid][mode]));
                    }
                }
            }
            return oRetVal;
        }
        
        /// <summary>
        /// Short form used by Start and the socket-failure paths: every accepted domain, with no
        /// waiting.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void StartServerAndRecorderApps(TWS_Constants.ERecordingMode eMode) {
            this.StartServerAndRecorderApps(eMode, string.Empty, false);
        }
        
        /// <summary>
        /// Reads all domain recorder configurations, keeps them in m_listDomainRecorderConfig and,
        /// for each configuration that passes the domain filter and the optional guidDomain, starts
        /// the link threads that eMode asks for. Unknown starts both; twsRecorder starts
        /// StartServerAppForDomain; noSocket and mixed start StartServerOnlyAppForDomain. With
        /// isWaiting, the caller blocks after each accepted configuration until one thread signals
        /// or 10 s pass. When the configuration array is null, only m_dicRecorderApp is created and
        /// nothing starts.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void StartServerAndRecorderApps(TWS_Constants.ERecordingMode eMode, string guidDomain, bool isWaiting = false) {
            TWS_Database.CRecorderConfig[] oDomainRecorderConfig = EmptyClass.CRecorderConfigManager.GetAllDomainServerToRecord();
            if ((m_dicRecorderApp == null)) {
                m_dicRecorderApp = new System.Collections.Generic.Dictionary<string, string>();
            }
            if ((oDomainRecorderConfig != null)) {
                // Reset before the threads start, so a Set left from an earlier run cannot satisfy
                // the wait below.
                m_recordHttpRequestWaiter.Reset();
                // Created on the first call that finds configurations; the cache helpers lock on
                // it and GetAppPoolRemoteObject reads it.
                if ((m_httpRecorderApp == null)) {
                    m_httpRecorderApp = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, object>>();
                }
                // Replaced on every call with the current list. SetAppPoolRemoteObject and
                // GetAppPoolConfig do nothing while it is null.
                m_listDomainRecorderConfig = new System.Collections.Generic.List<TWS_Database.CRecorderConfig>(oDomainRecorderConfig);
                if ((m_listDomainRecorderConfig != null)) {
                    foreach (TWS_Database.CRecorderConfig config in m_listDomainRecorderConfig) {
                        TWS_Database.CDomain domainServer = null;
                        // With guidDomain set, the domain row is the requested one for every
                        // configuration, so the filter check below tests that domain and the guid
                        // comparison after it picks that domain's configurations.
                        if ((string.IsNullOrEmpty(guidDomain) == true)) {
                            domainServer = SelleNia.CContext.Database.Queryable<TWS_Database.CDomain>().Where(x => (x.Guid == config.DomainGuid)).FirstOrDefault();
                        }
                        else {
                            domainServer = domainServer = SelleNia.CContext.Database.Queryable<TWS_Database.CDomain>().Where(x => (x.Guid == guidDomain)).FirstOrDefault();
                        }
                        if ((domainServer != null)) {
                            // An empty m_liDomains means Start found no configured domain filter,
                            // so every domain is accepted.
                            if (((m_liDomains.Count == 0) 
                                        || m_liDomains.Contains(domainServer.Guid))) {
                                // Example: guidDomain B and configurations for domains A and B,
                                // both allowed by the filter: A is traced as not requested and
                                // skipped, while B starts its threads.
                                if (((string.IsNullOrEmpty(guidDomain) == true) 
                                            || (guidDomain == config.DomainGuid))) {
                                    Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(4412), new object[] {
                                                config.DomainGuid,
                                                config.Value});
                                    if (((eMode == TWS_Constants.ERecordingMode.Unknown) 
                                                || (eMode == TWS_Constants.ERecordingMode.twsRecorder))) {
                                        // Each configuration gets its own background thread, so
                                        // one slow recorder does not hold up the others, and
                                        // background threads do not keep the process alive on
                                        // shutdown.
                                        new System.Threading.Thread(this.StartServerAppForDomain) {
                                                IsBackground = true}.Start(config);
                                    }
                                    if (((eMode == TWS_Constants.ERecordingMode.Unknown) 
                                                || ((eMode == TWS_Constants.ERecordingMode.noSocket) 
                                                || (eMode == TWS_Constants.ERecordingMode.mixed)))) {
                                        new System.Threading.Thread(this.StartServerOnlyAppForDomain) {
                                                IsBackground = true}.Start(config);
                                    }
                                    // For twsRecorder or noSocket one thread starts per
                                    // configuration and its Set ends the wait; with Unknown two
                                    // threads start and the first Set ends it, since the event is
                                    // auto-reset.
                                    if ((isWaiting == true)) {
                                        Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(4552), new object[] {
                                                    guidDomain,
                                                    config.DomainGuid});
                                        // Waits at most 10 s per configuration for a start thread
                                        // to signal. A timeout is not reported; the caller simply
                                        // finds no remote object.
                                        m_recordHttpRequestWaiter.WaitOne(10000, false);
                                    }
                                    continue;
                                }
                                else {
                                    Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(4716), new object[] {
                                                guidDomain,
                                                config.DomainGuid});
                                    continue;
                                }
                            }
                        }
                        // Reached only for a domain outside m_liDomains. Every accepted
                        // configuration ends in continue, and a configuration without a matching
                        // domain row is skipped without a trace.
                        if ((domainServer != null)) {
                            Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(4842), new object[] {
                                        domainServer.Name});
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Returns the cached link for a domain and mode, starting and waiting for it when it is
        /// missing; mixed is read under the noSocket key. On a miss, StartServerAndRecorderApps
        /// runs for this domain and mode with waiting, and the cache is read once more; the result
        /// is null when the link is still missing. Example: with one configuration for the domain,
        /// a miss blocks the caller for at most about 10 s.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private object GetAppPoolRemoteObject(string guidDomain, TWS_Constants.ERecordingMode eMode) {
            object retVal = null;
            Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(4998), new object[] {
                        guidDomain,
                        eMode.ToString()});
            if ((eMode == TWS_Constants.ERecordingMode.mixed)) {
                eMode = TWS_Constants.ERecordingMode.noSocket;
            }
            if ((m_httpRecorderApp.ContainsKey(guidDomain) 
                        && m_httpRecorderApp[guidDomain].ContainsKey(eMode.ToString()))) {
                retVal = m_httpRecorderApp[guidDomain][eMode.ToString()];
            }
            else {
                Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(5122), new object[] {
                            guidDomain,
                            eMode.ToString()});
                // Callers include StartRecordNowByDevice and StopRecordingOnDevice, which hold the
                // device lock here, so that device's other starts and stops wait out this call
                // too.
                this.StartServerAndRecorderApps(eMode, guidDomain, true);
                if ((m_httpRecorderApp.ContainsKey(guidDomain) 
                            && m_httpRecorderApp[guidDomain].ContainsKey(eMode.ToString()))) {
                    retVal = m_httpRecorderApp[guidDomain][eMode.ToString()];
                }
            }
            return retVal;
        }
        
        /// <summary>
        /// Drops the cached object stored under the mode's name for one domain; a later
        /// GetAppPoolRemoteObject for that name then misses and restarts the link.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RemoveAppPoolRemoteObject(string guidDomain, TWS_Constants.ERecordingMode eMode) {
            lock (m_httpRecorderApp) {
                if ((m_httpRecorderApp.ContainsKey(guidDomain) 
                            && m_httpRecorderApp[guidDomain].ContainsKey(eMode.ToString()))) {
                    m_httpRecorderApp[guidDomain].Remove(eMode.ToString());
                }
            }
        }
        
        /// <summary>
        /// Raises the stopping flag that isRuleFoundAndMusOrOutGoingUser checks before anything
        /// else.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AllRecordStartEventSet() {
            m_isStopping = true;
        }
        
        /// <summary>
        /// Shuts recording down: it stops the presence refresh timer, raises the stopping flag,
        /// tells the device list to stop its parameter updates, stops every device that is
        /// recording and then waits for the converter to finish.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Stop() {
            bool isAllRecordStopped = true;
            m_pScriptDeliveredEvents.StopRefreshTimer();
            Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(5312), new object[] {
                        m_dicRecordingDevice.Values.Count});
            // m_isStopping is set first so that isRuleFoundAndMusOrOutGoingUser refuses new
            // rule-based starts while the active recordings are being stopped.
            this.AllRecordStartEventSet();
            m_pRDeviceler.StopThreadUpdateParam = true;
            // The dictionary is enumerated directly; the stops below remove only from the inner
            // lists and do not add or remove a domain key.
            System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>.Enumerator keyRecord = m_dicRecordingDevice.GetEnumerator();
            while (keyRecord.MoveNext()) {
                // Each domain's list is copied first, because stopping a device removes its number
                // from the original. Example: list 101, 102; stopping 101 shifts 102 to index 0 of
                // the original, which the index loop would skip, while the copy still yields 102
                // at index 1.
                System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<string>> domainItem = new System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<string>>(keyRecord.Current.Key, ((keyRecord.Current.Value == null) ? null : new System.Collections.Generic.List<string>(keyRecord.Current.Value)));
                for (int iItemDevice = 0; ((domainItem.Value != null) 
                            && (iItemDevice < domainItem.Value.Count)); iItemDevice = (iItemDevice + 1)) {
                    // Numbers that are no longer in the device list give null and are skipped, as
                    // are devices whose IsRecording is already false.
                    EmptyClass.CRDevice transDevice = this.GetRecordDevice(domainItem.Key, domainItem.Value[iItemDevice]);
                    if (((transDevice != null) 
                                && transDevice.IsRecording)) {
                        // StopRecordingOnDevice returns the record guid when the stop succeeded
                        // and an empty string otherwise.
                        isAllRecordStopped &= (string.IsNullOrEmpty(this.StopRecordingOnDevice(ref transDevice)) == false);
                    }
                }
            }
            // A fixed 2 s pause, then a wait on the converter of 2000 ms plus 300 ms per entry in
            // m_dicRecordingDevice. That dictionary counts domains, not devices. Example:
            // recordings in 3 domains give 2000 + 900 = 2900 ms. With no entries the event is set
            // first, so the wait returns at once.
            System.Threading.Thread.Sleep(2000);
            // Domain keys stay in m_dicRecordingDevice after their lists empty, so a domain that
            // recorded once still adds 300 ms to the wait here.
            if ((m_pAudioRecorderConverter != null)) {
                if ((m_dicRecordingDevice.Count == 0)) {
                    m_pAudioRecorderConverter.StopAllRecordEvt.Set();
                }
                else {
                    m_pAudioRecorderConverter.StopAllRecordEvt.Reset();
                }
                m_pAudioRecorderConverter.StopAllRecordEvt.WaitOne((2000 
                                + (300 * m_dicRecordingDevice.Count)), true);
            }
            Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(5396));
        }
        
        /// <summary>
        /// Creates the duplicate filter once and both socket clients on every call. Only the
        /// RECORDER client gets a callback, so all inbound events arrive through it; the FACADE
        /// client is used for sending. An exception is logged, and a client whose construction did
        /// not complete keeps its earlier value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void StartEventClient() {
            try {
                if ((m_doubleCallevtIdAndState == null)) {
                    m_doubleCallevtIdAndState = new DoubleCallEventStateEvtsList();
                }
                m_pRecorderSocketClient = new Telvirex.TWS.GenericClass.CGenericSocketClient(LocalizedStrings.StringLookup.DsHyLvDxOg(5470), new Telvirex.TWS.GenericClass.OnEventDelegate(this.OnClientConnectioEvent), true, true, TWS_Constants.ESocketServerType.RECORDER, (System.Net.IPEndPoint)null, 0);
                m_pGenericSocketClient = new Telvirex.TWS.GenericClass.CGenericSocketClient(LocalizedStrings.StringLookup.DsHyLvDxOg(5470), (Telvirex.TWS.GenericClass.OnEventDelegate)null, false, true, TWS_Constants.ESocketServerType.FACADE, (System.Net.IPEndPoint)null, 0);
            }
            catch (System.Exception ex) {
                TWS_Logger.CLogger.Error(ex, true);
            }
        }

        /// <summary>
        /// The thread target is bound to m_pManualRuleScript when the thread is created, so Start
        /// calls this only after that service exists; the outcome of the verification is not
        /// awaited or checked.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void VerifyAllUserForwards() {
            System.Threading.Thread scriptAppThread = new System.Threading.Thread(m_pManualRuleScript.VerifyAllUserForwards);
            scriptAppThread.IsBackground = true;
            scriptAppThread.Priority = System.Threading.ThreadPriority.BelowNormal;
            scriptAppThread.Start();
        }

        /// <summary>
        /// Callback for every event from the recorder socket client. A fixed status string is only
        /// traced, any other string is deserialized, and a CGenericEvent is used as it is; anything
        /// else ends here. The event type is matched against enum names, and the handlers are
        /// started as tasks so this callback returns quickly, except the call-event queueing, which
        /// runs inline.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnClientConnectioEvent(object objEvent) {
            try {
                Telvirex.TWS.GenericClass.CGenericEvent genEvt = null;
                if (((objEvent is string) 
                            && (((string)(objEvent)) == LocalizedStrings.StringLookup.DsHyLvDxOg(5546)))) {
                    Prironor.Trace.ClTrace.WriteLine(((string)(objEvent)));
                }
                else if ((objEvent is string)) {
                    genEvt = this.m_oGenEvtSerializer.deserializeXmlToGenericEvent(((string)(objEvent)));
                }
                else if ((objEvent is Telvirex.TWS.GenericClass.CGenericEvent)) {
                    genEvt = ((Telvirex.TWS.GenericClass.CGenericEvent)(objEvent));
                }
                // A deserialize that yields null, the traced status string and any other object
                // type all end here without further work.
                if ((genEvt == null)) {
                    return;
                }
                // Presence events are handled only while m_recordServerDisconnectEvents is true.
                // When it is false they fall into the else-if chain, match no branch and are
                // dropped.
                if ((m_recordServerDisconnectEvents 
                            && (genEvt.eventType == TWS_Constants.EEventType.PresenceEvent.ToString()))) {
                    // Needs both the presence array and the event's objectGuid; without either the
                    // presence event is dropped.
                    if (((genEvt.genericPresenceEvent != null) 
                                && (string.IsNullOrEmpty(genEvt.objectGuid) == false))) {
                        bool isPresenceFound = false;
                        bool isFirstPresence = true;
                        string presenceGuid = string.Empty;
                        Telvirex.TWS.GenericClass.CGenericPresence[] genPresences = genEvt.genericPresenceEvent;
                        if (((genPresences != null) 
                                    && (genPresences.Length != 0))) {
                            foreach (Telvirex.TWS.GenericClass.CGenericPresence presence in genPresences) {
                                if ((string.IsNullOrEmpty(presenceGuid) 
                                            && (presenceGuid != presence.ObjectGuid))) {
                                    presenceGuid = presence.ObjectGuid;
                                    if ((isFirstPresence == false)) {
                                        Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(5568), new object[] {
                                                    presenceGuid});
                                    }
                                }
                                // The non-short-circuit & still evaluates isFirstPresence, which
                                // stays true throughout, so the match depends only on the guid
                                // comparison.
                                if ((((presence != null) 
                                            && (presence.ObjectGuid == genEvt.objectGuid)) 
                                            & isFirstPresence)) {
                                    Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(5748), new object[] {
                                                (presence.ObjectGuid ?? ""),
                                                (presence.Status ?? ""),
                                                (presence.StatusBusy ?? "")});
                                    isPresenceFound = true;
                                }
                            }
                        }
                        // The whole presence array goes to OnPresenceChanged, but only when one of
                        // its entries has the event's objectGuid.
                        if (isPresenceFound) {
                            // An exception thrown inside the task is kept on the task object and
                            // is not caught by this method's catch.
                            System.Threading.Tasks.Task.Factory.StartNew(() => m_pScriptDeliveredEvents.OnPresenceChanged(genPresences));
                        }
                    }
                }
                else if ((genEvt.eventType == TWS_Constants.EEventType.CallEvent.ToString())) {
                    if (((genEvt.genericCallEvent != null) 
                                && (string.IsNullOrEmpty(genEvt.userGuid) == false))) {
                        // An event may carry several CCos; the first two are traced with the total
                        // count before every CCo is processed.
                        Telvirex.TWS.GenericClass.CGenericCCo[] ccos = genEvt.genericCallEvent;
                        if (((ccos.Length != 0) 
                                    && (ccos[0] != null))) {
                            this.TraceCallEventCCo(genEvt.userGuid, ccos[0], ccos.Length);
                        }
                        if (((ccos.Length > 1) 
                                    && (ccos[1] != null))) {
                            this.TraceCallEventCCo(genEvt.userGuid, ccos[1], ccos.Length);
                        }
                        // Every CCo in the event is processed in array order, each on its own, so
                        // one event can both run a start script and queue recording work.
                        for (int iCCo = 0; (iCCo < ccos.Length); iCCo = (iCCo + 1)) {
                            Telvirex.TWS.GenericClass.CGenericCCo cco = ccos[iCCo];
                            // Domain and device number come from the first connection of each CCo
                            // and are empty when it has none.
                            string domainGuid = this.GetDomainGuidForCallEvent(cco);
                            string deviceNber = this.GetDeviceNumberForCallEvent(cco);
                            // Start scripts run for Delivered CCos while
                            // m_recordServerDisconnectEvents is set. Recording is driven
                            // separately below by m_recordServerConnectEvents, and only for
                            // devices already in the device list.
                            if (((cco != null) 
                                        && ((cco.m_ccoState == TWS_Constants.ECCoState.Delivered) 
                                        && m_recordServerDisconnectEvents))) {
                                // cco is declared inside the loop body, so each task captures its
                                // own CCo rather than the last one.
                                System.Threading.Tasks.Task.Factory.StartNew(() => m_pScriptRUL.RunStartScripts(cco));
                            }
                            // ContainsDevice limits recording to numbers in the device list, and
                            // the call below only enqueues the CCo and, when needed, starts that
                            // device's worker thread.
                            if (((string.IsNullOrEmpty(deviceNber) == false) 
                                        && ((string.IsNullOrEmpty(domainGuid) == false) 
                                        && (m_pRDeviceler.ContainsDevice(domainGuid, deviceNber) 
                                        && m_recordServerConnectEvents)))) {
                                this.StartRecorderScriptQueueEvents(cco);
                            }
                        }
                    }
                }
                else if ((genEvt.eventType == TWS_Constants.EEventType.ForwardEvent.ToString())) {
                    // Forward events need the forward payload and a user guid; otherwise they are
                    // dropped without a trace.
                    if (((genEvt.genericForwardEvent != null) 
                                && (string.IsNullOrEmpty(genEvt.userGuid) == false))) {
                        // Forward scripts run only for users authorized for the CAL application;
                        // other users are traced and skipped.
                        if (SelleNia.CContext.Controllers.Authorizations.IsUserAuthorizedToApplication(TWS_Constants.CTwsApplicationsGuids.CAL, genEvt.userGuid)) {
                            Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(6398), new object[] {
                                        genEvt.userGuid});
                            // The task captures genEvt, so the script receives the same event
                            // object this callback got.
                            System.Threading.Tasks.Task.Factory.StartNew(() => m_pManualRuleScript.StartScriptOnForwardEvent(genEvt));
                        }
                        else {
                            Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(6484), new object[] {
                                        genEvt.userGuid});
                        }
                    }
                }
                else if (((genEvt.eventType == TWS_Constants.EEventType.ServerEvent.ToString()) 
                            && ((genEvt.genericServerEvent != null) 
                            && (string.IsNullOrEmpty(genEvt.userGuid) == false)))) {
                    // svrEvt here comes from genericServerEvent, while
                    // StartRecorderScriptServerEventThread reads the server event from
                    // objectEvent.
                    Telvirex.TWS.GenericClass.CGenericServerEvent svrEvt = genEvt.genericServerEvent;
                    // The message is compared in lower case with two fixed strings. In
                    // StartRecorderScriptServerEventThread the first marks the device as
                    // server-disconnected and the second clears that mark. A null message throws
                    // and is logged by the catch below.
                    bool isConnectionMessage = ((svrEvt.message.ToLower() == LocalizedStrings.StringLookup.DsHyLvDxOg(1906)) 
                                || (svrEvt.message.ToLower() == LocalizedStrings.StringLookup.DsHyLvDxOg(1934)));
                    // Both tasks below can start for one message; they run independently and in no
                    // fixed order.
                    if ((isConnectionMessage && m_recordServerConnectEvents)) {
                        // The whole event goes to the task, and the device is resolved there from
                        // objectGuid through the database.
                        System.Threading.Tasks.Task.Factory.StartNew(() => this.StartRecorderScriptServerEventThread(genEvt));
                    }
                    // When enabled, the forward script runs again on either connection message for
                    // users authorized for CAL.
                    if ((isConnectionMessage 
                                && (m_runForwardScriptOnServerEvent 
                                && SelleNia.CContext.Controllers.Authorizations.IsUserAuthorizedToApplication(TWS_Constants.CTwsApplicationsGuids.CAL, genEvt.userGuid)))) {
                        System.Threading.Tasks.Task.Factory.StartNew(() => m_pManualRuleScript.StartScriptOnForwardEvent(genEvt));
                    }
                }
            }
            catch (System.Exception ex) {
                // Any exception in the inline part is logged, and the rest of this event is
                // dropped.
                TWS_Logger.CLogger.Error(ex, true);
            }
        }
        
        /// <summary>
        /// Trace only: chooses one of three formats by how much of the connection array is usable.
        /// Example: two non-null leading connections give the full format with both connection ids,
        /// states and call-log ids; a null second connection falls to the one-connection format; a
        /// null or empty array gives the CCo id and state only.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void TraceCallEventCCo(string userGuid, Telvirex.TWS.GenericClass.CGenericCCo cco, int ccoCount) {
            Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(5852), new object[] {
                        ccoCount});
            if (((cco.m_Connections != null) 
                        && ((cco.m_Connections.Length > 1) 
                        && ((cco.m_Connections[0] != null) 
                        && (cco.m_Connections[1] != null))))) {
                Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(5884), new object[] {
                            userGuid,
                            cco.m_ccoId,
                            cco.m_ccoState,
                            cco.m_Connections[0].m_connectionId,
                            cco.m_Connections[0].m_currentState,
                            cco.m_Connections[0].m_callLogId,
                            cco.m_Connections[1].m_connectionId,
                            cco.m_Connections[1].m_currentState,
                            cco.m_Connections[1].m_callLogId});
            }
            else if (((cco.m_Connections != null) 
                        && ((cco.m_Connections.Length != 0) 
                        && (cco.m_Connections[0] != null)))) {
                Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(6158), new object[] {
                            userGuid,
                            cco.m_ccoId,
                            cco.m_ccoState,
                            cco.m_Connections[0].m_connectionId,
                            cco.m_Connections[0].m_currentState,
                            cco.m_Connections[0].m_callLogId});
            }
            else {
                Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(6330), new object[] {
                            userGuid,
                            cco.m_ccoId,
                            cco.m_ccoState});
            }
        }
        
        /// <summary>
        /// Domain, and in GetDeviceNumberForCallEvent the number, come from the first connection
        /// only. A null CCo, a null or empty connection array, or a null first entry gives an empty
        /// string, and OnClientConnectioEvent then skips recording for that CCo.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetDomainGuidForCallEvent(Telvirex.TWS.GenericClass.CGenericCCo cco) {
            if (((cco != null) 
                        && ((cco.m_Connections != null) 
                        && ((0 < cco.m_Connections.Length) 
                        && (cco.m_Connections[0] != null))))) {
                return cco.m_Connections[0].m_domainGuid;
            }
            return string.Empty;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetUserGuidForCallEvent(Telvirex.TWS.GenericClass.CGenericCCo cco) {
            if (((cco != null) 
                        && ((cco.m_Connections != null) 
                        && ((0 < cco.m_Connections.Length) 
                        && (cco.m_Connections[0] != null))))) {
                return cco.m_Connections[0].m_userGuid;
            }
            return string.Empty;
        }
        
        /// <summary>
        /// Reads the device number from the same first connection as GetDomainGuidForCallEvent,
        /// with the same empty-string result when it is missing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetDeviceNumberForCallEvent(Telvirex.TWS.GenericClass.CGenericCCo cco) {
            if (((cco != null) 
                        && ((cco.m_Connections != null) 
                        && ((0 < cco.m_Connections.Length) 
                        && (cco.m_Connections[0] != null))))) {
                return cco.m_Connections[0].m_deviceNumber;
            }
            return string.Empty;
        }
        
        /// <summary>
        /// Looks the device up in the database by the event's objectGuid and returns its domain
        /// guid, or an empty string when the guid is blank or no device matches.
        /// GetDeviceNberForPresenceEvent runs the same query for the number, so each server event
        /// costs two queries.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetDomainGuidForPresenceEvent(Telvirex.TWS.GenericClass.CGenericEvent genEvt) {
            if (((genEvt != null) 
                        && (string.IsNullOrWhiteSpace(genEvt.objectGuid) == false))) {
                TWS_Database.CDevice dev = SelleNia.CContext.Database.Queryable<TWS_Database.CDevice>().Where(x => (x.Guid == genEvt.objectGuid)).FirstOrDefault();
                if ((dev != null)) {
                    return dev.DomainGuid;
                }
            }
            return string.Empty;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetDeviceNberForPresenceEvent(Telvirex.TWS.GenericClass.CGenericEvent genEvt) {
            if (((genEvt != null) 
                        && (string.IsNullOrWhiteSpace(genEvt.objectGuid) == false))) {
                TWS_Database.CDevice dev = SelleNia.CContext.Database.Queryable<TWS_Database.CDevice>().Where(x => (x.Guid == genEvt.objectGuid)).FirstOrDefault();
                if ((dev != null)) {
                    return dev.Number;
                }
            }
            return string.Empty;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetCallLogIdForCurrentState(EmptyClass.CRDevice device) {
            string callId = string.Empty;
            Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(6596), new object[] {
                        device.ActiveState});
            if ((device.ActiveState != TWS_Constants.EConnectionState.Unknown)) {
                Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(6644), new object[] {
                            device.ActiveCCo.m_Connections.Length});
                for (int iConnection = 0; (iConnection < device.ActiveCCo.m_Connections.Length); iConnection = (iConnection + 1)) {
                    Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(6678), new object[] {
                                device.ActiveCCo.m_Connections[iConnection].m_currentState,
                                device.ActiveState});
                    if (((device.ActiveCCo.m_Connections[iConnection] != null) 
                                && (device.ActiveCCo.m_Connections[iConnection].m_currentState == device.ActiveState))) {
                        callId = device.ActiveCCo.m_Connections[iConnection].m_callLogId;
                        Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(6754), new object[] {
                                    device.ActiveCCo.m_Connections[iConnection].m_callLogId});
                        break;
                    }
                }
            }
            else {
                Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(6778));
            }
            return callId;
        }
        
        /// <summary>
        /// Announces a record state for a user over the FACADE socket unless m_recordCalEvent is
        /// set. The start, stop and pause paths use it to report Start, Pause or NoRecord, and it
        /// returns Success in every case, including when nothing is sent.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private TWS_Constants.EError secondRecord(string user, string deviceGuid, TWS_Constants.EDeviceRecordState recState, TWS_Constants.ERecordingType recType) {
            TWS_Constants.EError retVal = TWS_Constants.EError.Success;
            if ((m_recordCalEvent == false)) {
                // Creates the FACADE sender on demand when StartEventClient has not set it.
                if ((m_pGenericSocketClient == null)) {
                    m_pGenericSocketClient = new Telvirex.TWS.GenericClass.CGenericSocketClient(LocalizedStrings.StringLookup.DsHyLvDxOg(5470), (Telvirex.TWS.GenericClass.OnEventDelegate)null, false, true, TWS_Constants.ESocketServerType.FACADE, (System.Net.IPEndPoint)null, 0);
                }
                // The event carries the user, an empty second value, the state name and a body
                // built from fixed text around the state and type names; with Pause and
                // NormalRecord both names appear in the body.
                Telvirex.TWS.GenericClass.CGenericEvent objGenPresence = new Telvirex.TWS.GenericClass.CGenericEvent(TWS_Constants.EEventType.CalRecordPresenceChanged, user, string.Empty, recState.ToString(), ((object)((((LocalizedStrings.StringLookup.DsHyLvDxOg(6820) 
                                    + (recState.ToString() 
                                    + LocalizedStrings.StringLookup.DsHyLvDxOg(6864))) 
                                    + (recType.ToString() 
                                    + LocalizedStrings.StringLookup.DsHyLvDxOg(6910)))))));
                // There is no try here, so a send failure propagates to the caller's catch.
                m_pGenericSocketClient.SendGenericEvent(objGenPresence);
                Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(6966), new object[] {
                            user,
                            recState});
            }
            return retVal;
        }
        
        /// <summary>
        /// Handles a connection server event for the device named by objectGuid. Domain and number
        /// come from the database, and the device must also be in the device list. An enabled
        /// device not yet marked gets marked as disconnected on the first message and goes through
        /// StartRecordByDevice, which then takes its stop branch; the second message only clears
        /// the mark. Exceptions are logged, and null or non-event input returns at once.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void StartRecorderScriptServerEventThread(object objEvt) {
            EmptyClass.CRDevice recordDevice = null;
            Telvirex.TWS.GenericClass.CGenericEvent genEvt = null;
            string domainGuid = string.Empty;
            string deviceNber = string.Empty;
            try {
                if ((objEvt == null)) {
                    return;
                } else if ((objEvt is Telvirex.TWS.GenericClass.CGenericEvent)) {
                    genEvt = ((Telvirex.TWS.GenericClass.CGenericEvent)(objEvt));
                }
                else {
                    return;
                }
                if ((genEvt != null)) {
                    domainGuid = this.GetDomainGuidForPresenceEvent(genEvt);
                    deviceNber = this.GetDeviceNberForPresenceEvent(genEvt);
                }
                // A device not found in the database ends the method here, before any trace.
                if (((string.IsNullOrWhiteSpace(domainGuid) == true) 
                            || (string.IsNullOrWhiteSpace(deviceNber) == true))) {
                    return;
                }
                // The device must also be in the device list; a device found only in the database
                // leaves recordDevice null and is traced further down by its number.
                if (((string.IsNullOrWhiteSpace(domainGuid) == false) 
                            && ((string.IsNullOrWhiteSpace(deviceNber) == false) 
                            && (DevicesByDomain.ContainsKey(domainGuid) 
                            && DevicesByDomain[domainGuid].ContainsKey(deviceNber))))) {
                    recordDevice = DevicesByDomain[domainGuid][deviceNber];
                }
                if ((recordDevice != null)) {
                    // A device whose user is no longer in the authorized list is dropped from the
                    // device list unless it is recording. This event is still processed with the
                    // local reference.
                    if ((EmptyClass.CRDevices.AuthorizedUsersList.Contains(recordDevice.User.Guid) == false)) {
                        if ((recordDevice.IsRecording == false)) {
                            DevicesByDomain[recordDevice.DomainGuid].Remove(recordDevice.Number);
                        }
                    }
                    // A disabled device is only traced; its disconnect mark is left unchanged.
                    if ((recordDevice.Enabled == true)) {
                        // A svrEvt that is not a CGenericServerEvent comes out null, and reading
                        // its message throws into the catch.
                        Telvirex.TWS.GenericClass.CGenericServerEvent svrEvt = (genEvt.objectEvent as Telvirex.TWS.GenericClass.CGenericServerEvent);
                        if ((string.IsNullOrWhiteSpace(genEvt.objectGuid) == true)) {
                            Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(7048), new object[] {
                                        svrEvt.message});
                        }
                        else {
                            Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(7102), new object[] {
                                        genEvt.objectGuid,
                                        svrEvt.message});
                        }
                        // Only the change into the disconnected state triggers
                        // StartRecordByDevice; repeated disconnect messages while the device is
                        // already marked do nothing.
                        if (((recordDevice.IsServerDisconnected == false) 
                                    && (svrEvt.message.ToLower() == LocalizedStrings.StringLookup.DsHyLvDxOg(1906)))) {
                            recordDevice.IsServerDisconnected = true;
                            // With the mark set, StartRecordByDevice enters its stop branch;
                            // whether the mark survives depends on CurrentReceivedCCo there.
                            this.StartRecordByDevice(ref recordDevice);
                        }
                        else if ((svrEvt.message.ToLower() == LocalizedStrings.StringLookup.DsHyLvDxOg(1934))) {
                            // Nothing restarts on reconnect; the next call event for the device
                            // decides whether recording begins again.
                            recordDevice.IsServerDisconnected = false;
                        }
                    }
                    else {
                        Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(7194), new object[] {
                                    recordDevice.Number});
                    }
                } else if ((string.IsNullOrEmpty(deviceNber) == true)) {
                    Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(7256));
                } else {
                    Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(7318), new object[] {
                                deviceNber});
                }
            }
            catch (System.Exception ex) {
                TWS_Logger.CLogger.Error(ex);
            }
        }
        
        /// <summary>
        /// Producer side of the per-device queues, called inline from OnClientConnectioEvent, so
        /// one device's events are queued in arrival order. It checks the CCo, finds the device,
        /// gets or creates its RecordQueue, drops duplicates, enqueues under the queue lock and
        /// starts a worker thread when none is claimed. Errors are logged and drop only this event.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void StartRecorderScriptQueueEvents(Telvirex.TWS.GenericClass.CGenericCCo cco) {
            string domainGuid = string.Empty;
            string deviceNber = string.Empty;
            try {
                // A null CCo, or one without connections, cannot name a device and is dropped
                // here.
                if ((cco == null)) {
                    return;
                }
                if (((cco.m_Connections == null) 
                            || (cco.m_Connections.Length == 0))) {
                    return;
                }
                domainGuid = this.GetDomainGuidForCallEvent(cco);
                deviceNber = this.GetDeviceNumberForCallEvent(cco);
                // Only devices in the device list get a queue; other events are dropped without a
                // trace.
                if ((DevicesByDomain.ContainsKey(domainGuid) 
                            && DevicesByDomain[domainGuid].ContainsKey(deviceNber))) {
                    // Queues are keyed by device number alone. DomainGuid on the queue is
                    // overwritten with the domain of the latest event.
                    if ((m_dicRecordDeviceProcessQueue.ContainsKey(deviceNber) == false)) {
                        RecordQueue qEntrie = new RecordQueue();
                        m_dicRecordDeviceProcessQueue.Add(deviceNber, qEntrie);
                    }
                    if ((m_dicRecordDeviceProcessQueue.ContainsKey(deviceNber) == true)) {
                        RecordQueue rQueue = m_dicRecordDeviceProcessQueue[deviceNber];
                        rQueue.DomainGuid = domainGuid;
                        rQueue.DeviceNumber = deviceNber;
                        // The event queue inside a RecordQueue is created on first use.
                        if ((rQueue.EventQueues == null)) {
                            rQueue.EventQueues = new System.Collections.Queue();
                        }
                        // Events rejected by the duplicate filter are dropped before they reach
                        // the queue.
                        if (((cco != null) 
                                    && (m_doubleCallevtIdAndState.Authorized(deviceNber, cco) == false))) {
                            Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(7396), new object[] {
                                        deviceNber});
                            return;
                        }
                        Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(7608), new object[] {
                                    deviceNber});
                        try {
                            // Enqueuing under the same lock that HasQueuedEventOrRelease uses
                            // means the worker either sees this event before it finds the queue
                            // empty, or has already cleared its flag, in which case the claim
                            // below starts a new worker.
                            lock (rQueue) {
                                rQueue.EventQueues.Enqueue(cco);
                            }
                        }
                        catch (System.Exception ex) {
                            TWS_Logger.CLogger.Error(ex);
                            return;
                        }
                        Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(7752), new object[] {
                                    deviceNber,
                                    rQueue.DequeueEventThreadStarted});
                        m_dicRecordDeviceProcessQueue[deviceNber] = rQueue;
                        // The flag is set before the thread starts, so an event that arrives in
                        // the meantime is only enqueued. It is reset when the thread fails to
                        // start, so the next event can try again.
                        if (this.TryClaimDequeueThread(rQueue)) {
                            try {
                                System.Threading.Thread deQueueCallEvtThread = new System.Threading.Thread(this.StartRecorderScriptQueueEventsThread);
                                // A foreground thread, so the process does not exit while a device
                                // queue is being drained.
                                deQueueCallEvtThread.IsBackground = false;
                                deQueueCallEvtThread.Priority = System.Threading.ThreadPriority.Highest;
                                Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(7970), new object[] {
                                            deviceNber});
                                // The thread receives the device number, not the queue, and looks
                                // the queue up again in m_dicRecordDeviceProcessQueue on every
                                // pass.
                                deQueueCallEvtThread.Start(rQueue.DeviceNumber);
                            }
                            catch (System.Exception ex) {
                                rQueue.DequeueEventThreadStarted = false;
                                Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(8114), new object[] {
                                            ex.Message});
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex) {
                TWS_Logger.CLogger.Error(ex);
            }
        }
        
        /// <summary>
        /// Consumer side: one thread per device drains its queue in order. Each dequeue happens
        /// under the queue lock, and the event is handled outside it so the producer can keep
        /// enqueuing during long start and stop calls. The loop ends when HasQueuedEventOrRelease
        /// finds the queue empty and clears the worker flag in the same step. Example: three queued
        /// events give three passes, then the empty check releases the flag and the thread ends.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void StartRecorderScriptQueueEventsThread(object o) {
            string domainGuid = string.Empty;
            string deviceNumber = ((string)(o));
            try {
                while (this.HasQueuedEventOrRelease(m_dicRecordDeviceProcessQueue[deviceNumber])) {
                    object objCCo = null;
                    Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(8248), new object[] {
                                deviceNumber});
                    try {
                        lock (m_dicRecordDeviceProcessQueue[deviceNumber]) {
                            objCCo = m_dicRecordDeviceProcessQueue[deviceNumber].EventQueues.Dequeue();
                            // DomainGuid is read with each event, so the domain last written by
                            // the producer is the one used.
                            domainGuid = m_dicRecordDeviceProcessQueue[deviceNumber].DomainGuid;
                        }
                    }
                    catch (System.Exception ex) {
                        TWS_Logger.CLogger.Error(ex);
                        return;
                    }
                    Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(8372), new object[] {
                                deviceNumber});
                    // Only this thread handles queued events for this device, so
                    // StartRecordByDevice calls from the queue never overlap for one device.
                    this.StartRecorderScriptForCallEvent(domainGuid, deviceNumber, ((Telvirex.TWS.GenericClass.CGenericCCo)(objCCo)));
                }
            }
            catch (System.Exception ex) {
                TWS_Logger.CLogger.Error(ex);
            }
        }
        
        /// <summary>
        /// Check and release as one step under the queue lock: a non-empty queue keeps the worker
        /// going, and an empty one clears DequeueEventThreadStarted before returning false.
        /// </summary>
        private bool HasQueuedEventOrRelease(RecordQueue rQueue) {
            lock (rQueue) {
                if ((0 < rQueue.EventQueues.Count)) {
                    return true;
                }
                rQueue.DequeueEventThreadStarted = false;
                return false;
            }
        }
        
        /// <summary>
        /// Test-and-set under the queue lock, so only one caller claims the worker until
        /// HasQueuedEventOrRelease or a failed thread start clears the flag. Example: while a
        /// worker runs for device 101, a new event for 101 sees the flag set and is only enqueued.
        /// </summary>
        private bool TryClaimDequeueThread(RecordQueue rQueue) {
            lock (rQueue) {
                if ((rQueue.DequeueEventThreadStarted == false)) {
                    rQueue.DequeueEventThreadStarted = true;
                    return true;
                }
                return false;
            }
        }
        
        /// <summary>
        /// Applies one queued call event to its device. It looks the device up, removes it from the
        /// list when its user lost authorization and it is not recording, and for an enabled device
        /// stores the event's bridge id and CCo, traces, and runs StartRecordByDevice. A disabled
        /// device is only traced. An exception while applying the event is logged and ends this
        /// event only.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void StartRecorderScriptForCallEvent(string evtDomainGuid, string evtDeviceNumber, Telvirex.TWS.GenericClass.CGenericCCo cco) {
            EmptyClass.CRDevice recordDevice = null;
            try {
                if ((cco == null)) {
                    return;
                }
                // Both keys must be non-blank and present in the device list; otherwise the
                // number, when there is one, is traced as unknown.
                if (((string.IsNullOrWhiteSpace(evtDomainGuid) == false) 
                            && ((string.IsNullOrWhiteSpace(evtDeviceNumber) == false) 
                            && (DevicesByDomain.ContainsKey(evtDomainGuid) 
                            && DevicesByDomain[evtDomainGuid].ContainsKey(evtDeviceNumber))))) {
                    recordDevice = DevicesByDomain[evtDomainGuid][evtDeviceNumber];
                }
                if ((recordDevice != null)) {
                    // Same authorization cleanup as in StartRecorderScriptServerEventThread; the
                    // event is still applied through the local reference.
                    if ((EmptyClass.CRDevices.AuthorizedUsersList.Contains(recordDevice.User.Guid) == false)) {
                        if ((recordDevice.IsRecording == false)) {
                            DevicesByDomain[recordDevice.DomainGuid].Remove(recordDevice.Number);
                        }
                    }
                    if ((recordDevice.Enabled == true)) {
                        if ((cco != null)) {
                            try {
                                // LinkedCCoId is what StartRecordByDevice compares with
                                // LastLinkedCCoId to decide whether a call on a different bridge
                                // keeps the current recording running.
                                recordDevice.LinkedCCoId = cco.m_conferenceBridgeId.ToString();
                                recordDevice.ActiveCCo = cco;
                                if (((cco.m_Connections.Length > 1) 
                                            && ((cco.m_Connections[0] != null) && (cco.m_Connections[1] != null)))) {
                                    Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(8518), new object[] {
                                                recordDevice.Number,
                                                recordDevice.ActiveState,
                                                cco.m_ccoId,
                                                recordDevice.CCoState,
                                                cco.m_Connections[0].m_connectionId,
                                                cco.m_Connections[0].m_currentState,
                                                cco.m_Connections[0].m_callLogId,
                                                cco.m_Connections[1].m_connectionId,
                                                cco.m_Connections[1].m_currentState,
                                                cco.m_Connections[1].m_callLogId,
                                                recordDevice.RecordedCCoState});
                                }
                                else if (((cco.m_Connections.Length != 0) 
                                            && (cco.m_Connections[0] != null))) {
                                    Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(8976), new object[] {
                                                recordDevice.Number,
                                                recordDevice.ActiveState,
                                                cco.m_ccoId,
                                                recordDevice.CCoState,
                                                cco.m_Connections[0].m_connectionId,
                                                cco.m_Connections[0].m_currentState,
                                                cco.m_Connections[0].m_callLogId,
                                                recordDevice.RecordedCCoState});
                                }
                                else {
                                    Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(9330), new object[] {
                                                recordDevice.Number,
                                                recordDevice.ActiveState,
                                                cco.m_ccoId,
                                                recordDevice.CCoState,
                                                recordDevice.RecordedCCoState});
                                }
                                // Runs after both assignments, so StartRecordByDevice sees this
                                // event's CCo on the device.
                                this.StartRecordByDevice(ref recordDevice);
                            }
                            catch (System.Exception ex) {
                                TWS_Logger.CLogger.Error(ex);
                                return;
                            }
                        }
                    }
                    else {
                        Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(9580));
                    }
                } else if ((string.IsNullOrEmpty(evtDeviceNumber) == true)) {
                    Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(9730));
                } else {
                    Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(9896), new object[] {
                                evtDeviceNumber});
                }
            }
            catch (System.Exception ex) {
                TWS_Logger.CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Helper thread started by UsesAMediaDevice; it traces the number and sets the shared flag
        /// to true, so the next UsesAMediaDevice call returns true.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void IsAMediaDeviceThreadMethod(object o) {
            CIsAMediaDeviceVerifyInfo vInfo = ((CIsAMediaDeviceVerifyInfo)(o));
            try {
                Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(10068), new object[] {
                            vInfo.number,
                            vInfo.remoteUser});
                m_isAMediaDevice = true;
            }
            catch (System.Exception ex) {
                Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(10246), new object[] {
                            vInfo.number,
                            m_isAMediaDevice,
                            ex.Message});
                m_isAMediaDevice = false;
            }
        }
        
        /// <summary>
        /// Returns the shared media-device flag rather than checking the number. When it is true
        /// the result is true at once; when false the result is false and a helper thread is
        /// started that sets it true. Example: flag false, the first call returns false and starts
        /// the thread; a call after the thread ran returns true. domainGuid and remoteUser do not
        /// change the result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool UsesAMediaDevice(string domainGuid, string number, string remoteUser) {
            bool _retVal = false;
            try {
                if ((m_isAMediaDevice == true)) {
                    _retVal = true;
                    Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(10442), new object[] {
                                number,
                                remoteUser});
                    m_isAMediaDevice = true;
                }
                else {
                    // The helper receives the domain, number and remote user in a
                    // CIsAMediaDeviceVerifyInfo.
                    CIsAMediaDeviceVerifyInfo vInfo = new CIsAMediaDeviceVerifyInfo();
                    vInfo.domainGuid = domainGuid;
                    vInfo.number = number;
                    vInfo.remoteUser = remoteUser;
                    new System.Threading.Thread(this.IsAMediaDeviceThreadMethod) {
                            IsBackground = true}.Start(vInfo);
                }
            }
            catch (System.Exception ex) {
                Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(10608), new object[] {
                            number,
                            m_isAMediaDevice,
                            ex.Message});
                // An exception while starting the helper sets the flag false, and the call returns
                // false.
                m_isAMediaDevice = false;
            }
            return _retVal;
        }
        
        /// <summary>
        /// Tells StartRecordByDevice whether the active call looks held or queued, which pauses a
        /// running recording. With two connections the result is true when one is LocalHold and the
        /// other is neither CallStarted nor OutgoingCall; with one usable connection, when it is
        /// LocalHold or Queued; otherwise false. Example: LocalHold with IncommingCall gives true,
        /// LocalHold with CallStarted gives false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool isCallInEstablishingState(Telvirex.TWS.GenericClass.CGenericCCo cco) {
            bool _retVal = false;
            Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(10792));
            if (((cco != null) 
                        && ((cco.m_Connections != null) 
                        && ((1 < cco.m_Connections.Length) 
                        && ((cco.m_Connections[0] != null) 
                        && (cco.m_Connections[1] != null)))))) {
                Telvirex.TWS.GenericClass.CGenericConnection conn1 = cco.m_Connections[0];
                Telvirex.TWS.GenericClass.CGenericConnection conn2 = cco.m_Connections[1];
                Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(10858), new object[] {
                            conn1.m_currentState,
                            conn2.m_currentState});
                if (((conn1.m_currentState == TWS_Constants.EConnectionState.LocalHold) 
                            && ((conn2.m_currentState != TWS_Constants.EConnectionState.CallStarted) 
                            && (conn2.m_currentState != TWS_Constants.EConnectionState.OutgoingCall)))) {
                    _retVal = true;
                }
                else if (((conn2.m_currentState == TWS_Constants.EConnectionState.LocalHold) 
                            && ((conn1.m_currentState != TWS_Constants.EConnectionState.CallStarted) 
                            && (conn1.m_currentState != TWS_Constants.EConnectionState.OutgoingCall)))) {
                    _retVal = true;
                }
            }
            else if (((cco != null) 
                        && ((cco.m_Connections != null) 
                        && ((0 < cco.m_Connections.Length) 
                        && (cco.m_Connections[0] != null))))) {
                Telvirex.TWS.GenericClass.CGenericConnection conn1 = cco.m_Connections[0];
                Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(10948), new object[] {
                            conn1.m_currentState});
                if ((conn1 != null)) {
                    if (((conn1.m_currentState == TWS_Constants.EConnectionState.LocalHold) 
                                || (conn1.m_currentState == TWS_Constants.EConnectionState.Queued))) {
                        _retVal = true;
                    }
                }
            }
            return _retVal;
        }

        /// <summary>
        /// Central decision for one device after an event. The steps run in a fixed order and most
        /// end with a return: stop on a finished, replaced or disconnected call; set MSRUser on
        /// outgoing calls; stop self-recording or internal mixed recordings; require a recordable
        /// device; start link or waiting records at CallStarted; announce Pause for normal records;
        /// resume, or pause; and finally clear a closed CCo. Exceptions are logged and leave the
        /// device as it is at that point.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void StartRecordByDevice(ref EmptyClass.CRDevice pDevice) {
            // The recorded state and bridge ids are read once at entry, so the later checks still
            // use them after a stop in the first step has changed the device.
            TWS_Constants.EConnectionState actualRecordedState = pDevice.RecordedCCoState;
            TWS_Constants.ERecordingType recType = TWS_Constants.ERecordingType.NormalRecord;
            TWS_Constants.ERecordingMode recMode = TWS_Constants.ERecordingMode.twsRecorder;
            string conferenceCallId = pDevice.LinkedCCoId;
            string lastConferenceCallId = pDevice.LastLinkedCCoId;
            try {
                recType = pDevice.RecordType;
                recMode = pDevice.RecordMode;
                // Ends the current recording when the recorded call finished or was cleared, when
                // a different CCo has reached CallStarted, or when the device is marked
                // server-disconnected.
                if ((((((actualRecordedState == TWS_Constants.EConnectionState.CallFinished) 
                                || (actualRecordedState == TWS_Constants.EConnectionState.CallCleared)) 
                                || ((pDevice.CurrentReceivedCCo != null) 
                                && ((pDevice.CCoRecordedId != pDevice.CurrentReceivedCCo.m_ccoId) 
                                && (pDevice.ReceivedCCoActiveState == TWS_Constants.EConnectionState.CallStarted)))) 
                                || (pDevice.IsServerDisconnected == true)))) {
                    // The disconnect mark is cleared only when a received CCo exists. Without one
                    // it stays set, and the return below is taken after the stop.
                    if ((pDevice.CurrentReceivedCCo != null)) {
                        if ((pDevice.IsServerDisconnected == true)) {
                            pDevice.IsServerDisconnected = false;
                        }
                        Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(11026), new object[] {
                                    pDevice.Number,
                                    pDevice.CallRecordedId,
                                    pDevice.IsServerDisconnected,
                                    pDevice.ReceivedCCoActiveState,
                                    pDevice.CCoRecordedId,
                                    pDevice.CurrentReceivedCCo.m_ccoId,
                                    (conferenceCallId == lastConferenceCallId).ToString()});
                    }
                    else {
                        Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(11460), new object[] {
                                    pDevice.Number,
                                    pDevice.CallRecordedId,
                                    pDevice.IsServerDisconnected});
                    }
                    // A noSocket device that is still in its start attempt is not stopped here.
                    if (((pDevice.IsTryingToRecord == false) 
                                || (recMode != TWS_Constants.ERecordingMode.noSocket))) {
                        // The stop is skipped only for a different, started CCo on a different
                        // conference bridge, where LinkedCCoId differs from LastLinkedCCoId. In
                        // that case the recording keeps running.
                        if (((pDevice.CurrentReceivedCCo == null) 
                                    || ((pDevice.CCoRecordedId == pDevice.CurrentReceivedCCo.m_ccoId) 
                                    || ((pDevice.ReceivedCCoActiveState != TWS_Constants.EConnectionState.CallStarted) 
                                    || (conferenceCallId == lastConferenceCallId))))) {
                            this.StopRecordingOnDevice(ref pDevice);
                        }
                    }
                    if ((pDevice.IsServerDisconnected == true)) {
                        return;
                    }
                }
                // For an outgoing call in mixed or noSocket mode, MSRUser becomes the remote party
                // when the other party is the active user and the media-device check is true.
                // connectionUsers must hold at least two entries.
                if ((actualRecordedState == TWS_Constants.EConnectionState.OutgoingCall)) {
                    // The MSR step runs only while recording, or while a mixed or noSocket start
                    // attempt is still open.
                    if ((pDevice.IsRecording 
                                || (pDevice.IsTryingToRecord 
                                && ((recMode == TWS_Constants.ERecordingMode.mixed) 
                                || (recMode == TWS_Constants.ERecordingMode.noSocket))))) {
                        Telvirex.TWS.GenericClass.CGenericUser[] connectionUsers = pDevice.GetUsersFromActiveConnection();
                        if ((connectionUsers != null)) {
                            // Example: users A and B where A is ActiveUser, with a true
                            // media-device check, make B the MSRUser; UsesAMediaDevice runs only
                            // when the left-hand number matches.
                            if (((connectionUsers[0].m_publicUserNumber == pDevice.ActiveUser) 
                                        && this.UsesAMediaDevice(pDevice.DomainGuid, pDevice.Device.Number, connectionUsers[1].m_publicUserNumber))) {
                                pDevice.MSRUser = connectionUsers[1].m_publicUserNumber;
                            }
                            else if (((connectionUsers[1].m_publicUserNumber == pDevice.ActiveUser) 
                                        && this.UsesAMediaDevice(pDevice.DomainGuid, pDevice.Device.Number, connectionUsers[0].m_publicUserNumber))) {
                                pDevice.MSRUser = connectionUsers[0].m_publicUserNumber;
                            }
                            Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(11732), new object[] {
                                        pDevice.Number,
                                        pDevice.MSRUser,
                                        pDevice.IsTryingToRecord});
                        }
                        // This OutgoingCall event ends the start attempt that
                        // StartRecordNowByDevice leaves open for mixed and noSocket devices.
                        if (((recMode == TWS_Constants.ERecordingMode.noSocket) 
                                    || (recMode == TWS_Constants.ERecordingMode.mixed))) {
                            if ((pDevice.IsTryingToRecord == true)) {
                                pDevice.IsTryingToRecord = false;
                            }
                        }
                    }
                }
                // Same guard as in the stop step: an open noSocket start attempt skips the
                // self-recording stop.
                if (((pDevice.IsTryingToRecord == false) 
                            || (recMode != TWS_Constants.ERecordingMode.noSocket))) {
                    // In mixed or noSocket mode, a recording whose MSRUser is the device's own
                    // active user is stopped when the recorded state is incoming, started or on
                    // hold.
                    if (((recMode == TWS_Constants.ERecordingMode.mixed) 
                                || (recMode == TWS_Constants.ERecordingMode.noSocket))) {
                        if (((pDevice.IsRecording 
                                    && (pDevice.MSRUser == pDevice.ActiveUser)) 
                                    && ((actualRecordedState == TWS_Constants.EConnectionState.IncommingCall) 
                                    || ((actualRecordedState == TWS_Constants.EConnectionState.CallStarted) 
                                    || (actualRecordedState == TWS_Constants.EConnectionState.LocalHold))))) {
                            Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(11960), new object[] {
                                        pDevice.Number,
                                        pDevice.MSRUser});
                            this.StopRecordingOnDevice(ref pDevice);
                            return;
                        }
                    }
                }
                // Trace only, for mixed and noSocket recordings that reached this point.
                if (pDevice.IsRecording) {
                    if (((recMode == TWS_Constants.ERecordingMode.noSocket) 
                                || (recMode == TWS_Constants.ERecordingMode.mixed))) {
                        Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(12164), new object[] {
                                    pDevice.Number,
                                    recMode,
                                    pDevice.IsTryingToRecord,
                                    pDevice.MSRUser,
                                    pDevice.ActiveUser,
                                    actualRecordedState});
                    }
                }
                // A mixed recording whose MSRUser equals INTUser2 is stopped once the call is
                // outgoing or started.
                if (((((recMode == TWS_Constants.ERecordingMode.mixed) 
                                && pDevice.IsRecording) 
                                && (pDevice.MSRUser == pDevice.INTUser2)) 
                                && ((pDevice.ActiveState == TWS_Constants.EConnectionState.OutgoingCall) 
                                || (pDevice.ActiveState == TWS_Constants.EConnectionState.CallStarted)))) {
                    this.StopRecordingOnDevice(ref pDevice);
                    return;
                }
                // Needs an enabled device with an active CCo and a known recorded state; without
                // one, nothing below starts, pauses or resumes.
                if ((this.isDeviceRecordable(pDevice, false) == false)) {
                    Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(12496), new object[] {
                                pDevice.Number});
                    return;
                }
                // Link records, and devices registered through WaitUntilEstablished, start only
                // when the recorded state reaches CallStarted. The wait registration is then
                // removed.
                bool isRecordByLink = ((recType == TWS_Constants.ERecordingType.LinkRecord) 
                            || this.IsWaitingUntilEstablished(pDevice.DomainGuid, pDevice.Number));
                // A link record that is already recording, or whose recorded state is not
                // CallStarted, falls through to the later steps.
                if (((pDevice.IsRecording == false) 
                            && (isRecordByLink && (actualRecordedState == TWS_Constants.EConnectionState.CallStarted)))) {
                    Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(12676), new object[] {
                                pDevice.Number,
                                isRecordByLink});
                    this.StartRecordNowByDevice(ref pDevice, false);
                    // The wait registration is removed after the start attempt whether or not the
                    // start succeeded.
                    this.StopWaitingEstablished(pDevice.DomainGuid, pDevice.Number);
                    return;
                }
                // For normal records, a started call, or an outgoing one in twsRecorder mode, only
                // announces a Pause state when isRuleFoundAndMusOrOutGoingUser allows it. This
                // step starts nothing.
                if (((pDevice.IsRecording == false) 
                            && (recType == TWS_Constants.ERecordingType.NormalRecord))) {
                    if (((actualRecordedState == TWS_Constants.EConnectionState.CallStarted) 
                                || ((actualRecordedState == TWS_Constants.EConnectionState.OutgoingCall) 
                                && (recMode == TWS_Constants.ERecordingMode.twsRecorder)))) {
                        if ((this.isRuleFoundAndMusOrOutGoingUser(pDevice) == true)) {
                            this.secondRecord(pDevice.User.Guid, pDevice.Device.Guid, TWS_Constants.EDeviceRecordState.Pause, recType);
                        }
                    }
                }
                // A paused recording resumes as soon as the device is started or outgoing again.
                // This check comes before the pause check below.
                if (((pDevice.IsRecording == true) 
                            && (pDevice.IsRecordPaused == true))) {
                    if (((pDevice.ActiveState == TWS_Constants.EConnectionState.CallStarted) 
                                || (pDevice.ActiveState == TWS_Constants.EConnectionState.OutgoingCall))) {
                        this.ResumeCurrentRecordByDevice(ref pDevice);
                        return;
                    }
                }
                // Pausing needs a recording that is not paused and an active call that
                // isCallInEstablishingState judges held or queued.
                if (((pDevice.IsRecording == true) 
                            && ((pDevice.IsRecordPaused == false) 
                            && this.isCallInEstablishingState(pDevice.ActiveCCo)))) {
                    this.PauseCurrentRecordByDevice(ref pDevice);
                    return;
                }
                // A closed CCo clears the device's call and its recording flag without contacting
                // the recorder.
                if (((pDevice.CCoState == TWS_Constants.ECCoState.Closed) 
                            && (pDevice.ActiveCCo != null))) {
                    pDevice.ActiveCCo = null;
                    pDevice.IsRecording = false;
                }
                Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(12856), new object[] {
                            pDevice.Number});
            }
            catch (System.Exception ex) {
                TWS_Logger.CLogger.Error(ex);
            }
        }
        
        /// <summary>
        /// false for a null or disabled device; otherwise false only when there is no active CCo or
        /// the recorded state is Unknown, and waitEstablished is false. Example: an enabled idle
        /// device with no ActiveCCo fails with false but passes with true, which lets StartRecord
        /// go on to register a wait.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool isDeviceRecordable(EmptyClass.CRDevice device, bool waitEstablished) {
            if (((device == null) 
                        || ((device.Enabled == false) 
                        || (((device.ActiveCCo == null) 
                        || (device.RecordedCCoState == TWS_Constants.EConnectionState.Unknown)) 
                        && (waitEstablished == false))))) {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Rule check used before a start or a Pause announcement; during Stop it answers false.
        /// Link records and devices with RulesForManualRecords need no recording in progress and a
        /// match from RecordingRules.FindTheRule on number, active user, second user and direction;
        /// other devices need only no recording in progress. Then, for a CCo that is not Closed, a
        /// true UsesAMediaDevice result turns the answer to false; an exception there is traced and
        /// leaves the answer as it was.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool isRuleFoundAndMusOrOutGoingUser(EmptyClass.CRDevice device) {
            bool canRecord;
            string MSRUser = device.ActiveUser;
            if (m_isStopping) {
                return false;
            }
            if (((device.RecordType == TWS_Constants.ERecordingType.LinkRecord) 
                        || device.RulesForManualRecords)) {
                canRecord = (((device.IsRecording == false) 
                                && (device.RecordingRules != null)) 
                                && device.RecordingRules.FindTheRule(device.Number, MSRUser, device.ActiveUser2, device.CallDirection));
            }
            else {
                canRecord = (device.IsRecording == false);
            }
            try {
                if (((device.CCoState != TWS_Constants.ECCoState.Closed) 
                            && this.UsesAMediaDevice(device.DomainGuid, device.Number, MSRUser))) {
                    canRecord = false;
                    Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(13004), new object[] {
                                device.Number,
                                MSRUser});
                }
            }
            catch (System.Exception) {
                Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(13172), new object[] {
                            device.Number});
            }
            return canRecord;
        }
        
        /// <summary>
        /// Used by StartRecord. Both checks run first; a recordable device with a matching rule
        /// that is not recording starts now. Separately, when the rule matches, ActiveState is
        /// Unknown and waitEstablished is set, the device is registered to wait and the wait text
        /// becomes the result. A logged exception gives an empty result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string StartOrWaitUntilEstablish(ref EmptyClass.CRDevice pDevice, bool waitEstablished) {
            string retVal = string.Empty;
            try {
                bool isRuleFound = this.isRuleFoundAndMusOrOutGoingUser(pDevice);
                // Passes false, not waitEstablished, so an immediate start still needs an active
                // call even when the caller asked to wait.
                bool isDeviceRecordable = this.isDeviceRecordable(pDevice, false);
                Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(13324), new object[] {
                            pDevice.Number,
                            isDeviceRecordable.ToString(),
                            isRuleFound.ToString()});
                if (((isDeviceRecordable & isRuleFound) 
                            && (pDevice.IsRecording == false))) {
                    // A result from this start is replaced when the wait branch below also
                    // applies.
                    retVal = this.StartRecordNowByDevice(ref pDevice);
                }
                if ((isRuleFound 
                            && (pDevice.ActiveState == TWS_Constants.EConnectionState.Unknown))) {
                    if (waitEstablished) {
                        retVal = this.WaitUntilEstablished(pDevice.DomainGuid, pDevice.Number);
                    }
                }
            }
            catch (System.Exception ex) {
                TWS_Logger.CLogger.Error(ex, true);
            }
            return retVal;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string StartRecordNowByDevice(ref EmptyClass.CRDevice pDevice) {
            return this.StartRecordNowByDevice(ref pDevice, true);
        }
        
        /// <summary>
        /// Starts a recording for one device under the device lock: prepares the device, needs a
        /// record file, starts according to RecordMode when m_canRecord is true, and on a non-empty
        /// RecordingID marks the device as recording, registers it, counts it and stores its start
        /// values. Then it announces the outcome, recounts recording devices and sets m_canRecord.
        /// The result is the record guid on success and empty otherwise.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string StartRecordNowByDevice(ref EmptyClass.CRDevice pDevice, bool forceRestart) {
            string retVal = string.Empty;
            object oSuRemoteObject = null;
            try {
                Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(13498), new object[] {
                            pDevice.Number});
                // StopRecordingOnDevice locks the same device object, so a start and a stop on one
                // device never interleave; the lock is held through remote calls and the waits in
                // GetAppPoolRemoteObject and StartForwardRecordForDevice.
                lock (pDevice) {
                    // Every attempt, including one that ends at the record-file check, runs
                    // InitDevice and raises IsTryingToRecord.
                    pDevice.InitDevice();
                    pDevice.IsTryingToRecord = true;
                    string _tempRecordFile = pDevice.GetNewRecordFile();
                    Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(13578), new object[] {
                                pDevice.Number,
                                _tempRecordFile});
                    // Without a record file there is no start, and the method returns before
                    // contacting any recorder.
                    if ((string.IsNullOrEmpty(_tempRecordFile) == true)) {
                        Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(13700), new object[] {
                                    pDevice.Number,
                                    pDevice.DomainGuid});
                        return retVal;
                    }
                    // twsRecorder asks the remote recorder and stores its id, while noSocket waits
                    // on call state in StartForwardRecordForDevice. A non-empty RecordingID is the
                    // only success signal below.
                    if ((m_canRecord == true)) {
                        if ((pDevice.RecordMode == TWS_Constants.ERecordingMode.twsRecorder)) {
                            oSuRemoteObject = this.GetAppPoolRemoteObject(pDevice.DomainGuid, pDevice.RecordMode);
                            if ((oSuRemoteObject != null)) {
                                // The recorder writes to the temp directory, followed by a
                                // separator and the record guid.
                                pDevice.Record.RecordingID = ((Telvirex.TWS.Server.CAppPool)(oSuRemoteObject)).StartRecord(pDevice.Number, pDevice.Device.Ip, (pDevice.Record.MediaFile.DirectoryTemp 
                                                + (LocalizedStrings.StringLookup.DsHyLvDxOg(13854) + pDevice.Record.Guid)));
                            }
                        }
                        else if ((pDevice.RecordMode == TWS_Constants.ERecordingMode.mixed)) {
                            // In mixed mode this branch only fetches the noSocket link;
                            // RecordingID keeps the value the record holds at this point, and that
                            // value decides the success check below.
                            oSuRemoteObject = this.GetAppPoolRemoteObject(pDevice.DomainGuid, TWS_Constants.ERecordingMode.noSocket);
                        }
                        else if ((pDevice.RecordMode == TWS_Constants.ERecordingMode.noSocket)) {
                            // Returns the RecordingID the record already held once the call has
                            // progressed, or empty when the token or id is missing or the call did
                            // not come up in time.
                            pDevice.Record.RecordingID = this.StartForwardRecordForDevice(pDevice, _tempRecordFile);
                        }
                        if ((string.IsNullOrEmpty(pDevice.Record.RecordingID) == false)) {
                            retVal = pDevice.Record.Guid;
                            pDevice.IsRecording = true;
                            // The device is listed under its domain for Stop and added to the
                            // counter, which the recount below can correct later.
                            this.AddRecordingDevice(pDevice.DomainGuid, pDevice.Number);
                            m_recordingDevices = (m_recordingDevices + 1);
                            Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(13860), new object[] {
                                        pDevice.Number,
                                        m_recordingDevices});
                            // Start and record values are stored only after a successful start.
                            pDevice.SetStartValues();
                            pDevice.SetRecordValues();
                        }
                        // IsTryingToRecord stays true only after a successful mixed or noSocket
                        // start. StartRecordByDevice clears it on the next OutgoingCall event.
                        if (((pDevice.RecordMode == TWS_Constants.ERecordingMode.twsRecorder) 
                                    || (string.IsNullOrEmpty(pDevice.Record.RecordingID) == true))) {
                            pDevice.IsTryingToRecord = false;
                        }
                    }
                    // The announced state follows the outcome: Start when recording, Pause when
                    // the call is up but nothing records, and NoRecord otherwise.
                    if ((pDevice.IsRecording == true)) {
                        this.secondRecord(pDevice.User.Guid, pDevice.Device.Guid, TWS_Constants.EDeviceRecordState.Start, pDevice.RecordType);
                    }
                    else if (((pDevice.ActiveState == TWS_Constants.EConnectionState.CallStarted) 
                                || (pDevice.ActiveState == TWS_Constants.EConnectionState.OutgoingCall))) {
                        this.secondRecord(pDevice.User.Guid, pDevice.Device.Guid, TWS_Constants.EDeviceRecordState.Pause, pDevice.RecordType);
                    }
                    else {
                        this.secondRecord(pDevice.User.Guid, pDevice.Device.Guid, TWS_Constants.EDeviceRecordState.NoRecord, pDevice.RecordType);
                    }
                    // Recounts the recording devices across all domains and corrects
                    // m_recordingDevices when the two differ. Example: counter 3, scan finds 2, so
                    // the counter becomes 2. A scan that finds 0 leaves the counter unchanged.
                    int count = 0;
                    if (((m_pRDeviceler != null) 
                                && (0 < DevicesByDomain.Count))) {
                        foreach (System.Collections.Generic.Dictionary<string, EmptyClass.CRDevice> domains in DevicesByDomain.Values) {
                            if ((domains != null)) {
                                foreach (EmptyClass.CRDevice dev in domains.Values) {
                                    if (dev.IsRecording) {
                                        count++;
                                    }
                                }
                            }
                        }
                    }
                    if (((count != 0) 
                                && (count != m_recordingDevices))) {
                        Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(13998), new object[] {
                                    pDevice.Number,
                                    m_recordingDevices,
                                    count});
                        m_recordingDevices = count;
                    }
                    // Set to true after every attempt that got past the record-file check.
                    m_canRecord = true;
                    Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(14138), new object[] {
                                pDevice.Number,
                                pDevice.Record.RecordingID,
                                m_canRecord});
                }
            }
            catch (System.Net.Sockets.SocketException ex) {
                // On a socket failure the device's cached recorder link is dropped, the recorder
                // links for its mode are restarted without waiting, and the start is tried again
                // outside the lock. The retry's GetAppPoolRemoteObject waits up to 10 s if the
                // link is still missing.
                TWS_Logger.CLogger.Error(ex, true);
                this.RemoveAppPoolRemoteObject(pDevice.DomainGuid, pDevice.RecordMode);
                this.StartServerAndRecorderApps(pDevice.RecordMode);
                retVal = this.StartRecordNowByDevice(ref pDevice, false);
            }
            catch (System.Exception ex) {
                TWS_Logger.CLogger.Error(ex, true);
            }
            return retVal;
        }

        /// <summary>
        /// noSocket start helper, called inside the device lock of StartRecordNowByDevice. It needs
        /// an existing RecordingID and a TokenGuid, which the API methods of this class store, then
        /// waits for CallStarted with two connections and afterwards for OutgoingCall. It gives up
        /// with a Pause announcement when, after the first wait, the call has fewer than two
        /// connections or timed out, while its state is neither Unknown nor CallStarted.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string StartForwardRecordForDevice(EmptyClass.CRDevice device, string tempRecordFile) {
            string retVal = string.Empty;
            int iCounter = -1;
            int intCount = 0;
            // Both the existing RecordingID and TokenGuid must be set. Otherwise the id is
            // cleared, a Pause state is announced and the caller gets an empty id, which
            // StartRecordNowByDevice treats as a failed start.
            if (((string.IsNullOrEmpty(device.Record.RecordingID) == false) 
                        && (string.IsNullOrEmpty(device.TokenGuid) == false))) {
                Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(14310), new object[] {
                            device.Number,
                            device.MSRUser});
                Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(14416), new object[] {
                            device.Number,
                            device.MSRUser});
                Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(14786), new object[] {
                            device.Number,
                            retVal});
                TWS_Constants.EConnectionState actState = device.ActiveState;
                intCount = 0;
                // Polls every 200 ms for at most 50 rounds, about 10 s, until the device reports
                // CallStarted with at least two connections. Short-circuit evaluation increments
                // the counter only when the state check fails. A call that is ready on the third
                // check leaves intCount at 2; a full timeout leaves it at 51.
                while ((((device.ActiveState != TWS_Constants.EConnectionState.CallStarted) 
                            || (device.ActiveCCo.m_Connections.Length < 2)) 
                            && (intCount++ < 50))) {
                    System.Threading.Thread.Sleep(200);
                    actState = device.ActiveState;
                    Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(14928), new object[] {
                                device.Number,
                                actState,
                                device.ActiveCCo.m_Connections.Length,
                                intCount});
                }
                // 50 <= intCount holds only after a timeout, when intCount has reached 51. Even
                // then the method gives up only if the state is neither Unknown nor CallStarted. A
                // call still in Unknown carries on to the next wait.
                if (((device.ActiveCCo.m_Connections.Length < 2) 
                            || (50 <= intCount))) {
                    if (((device.ActiveState != TWS_Constants.EConnectionState.Unknown) 
                                && (device.ActiveState != TWS_Constants.EConnectionState.CallStarted))) {
                        iCounter = 0;
                        Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(15096), new object[] {
                                    device.Number,
                                    device.ActiveState,
                                    iCounter});
                        this.secondRecord(device.User.Guid, device.Device.Guid, TWS_Constants.EDeviceRecordState.Pause, device.RecordType);
                        return string.Empty;
                    }
                }
                System.Threading.Thread.Sleep(200);
                Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(15330), new object[] {
                            device.Number,
                            device.ActiveState});
                if (((device.ActiveState != TWS_Constants.EConnectionState.Unknown) 
                            && (2 <= device.ActiveCCo.m_Connections.Length))) {
                    iCounter = 0;
                    Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(15444), new object[] {
                                device.Number,
                                iCounter});
                }
                intCount = 0;
                // Second wait: up to 25 rounds of 200 ms, about 5 s, for OutgoingCall, then a
                // fixed 500 ms. In the worst case the method blocks about 10 + 0.2 + 5 + 0.5 =
                // 15.7 s. It is called inside StartRecordNowByDevice's lock on the device, so
                // stops and other starts on that device wait that long too.
                while (((device.ActiveState != TWS_Constants.EConnectionState.OutgoingCall) 
                            && (intCount++ < 25))) {
                    System.Threading.Thread.Sleep(200);
                }
                System.Threading.Thread.Sleep(500);
                Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(15330), new object[] {
                            device.Number,
                            device.ActiveState});
                Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(15862), new object[] {
                            device.Number,
                            iCounter});
            }
            else {
                device.Record.RecordingID = string.Empty;
                Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(15986), new object[] {
                            device.Number,
                            device.Record.RecordingID,
                            device.TokenGuid});
                this.secondRecord(device.User.Guid, device.Device.Guid, TWS_Constants.EDeviceRecordState.Pause, device.RecordType);
            }
            // On the waiting path RecordingID is returned as it was on entry; the waits only
            // decide whether to give up.
            return device.Record.RecordingID;
        }

        /// <summary>
        /// Stops one device under its lock when it is recording with a RecordingID. It fetches the
        /// recorder link, stops the remote recording for twsRecorder, hands the device to the
        /// converter with duration values, then clears its recording state and announces Pause or
        /// NoRecord. The result is the record guid when the duration is not negative, and empty
        /// otherwise, including when the device was not recording.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string StopRecordingOnDevice(ref EmptyClass.CRDevice pDevice) {
            string retVal = string.Empty;
            long recordTimeMilliseconds = 0;
            object oSuRemoteObject = null;
            try {
                // The first trace tolerates a missing Record; the check inside the lock reads
                // RecordingID only when IsRecording is true.
                if ((pDevice.Record != null 
                            && string.IsNullOrEmpty(pDevice.Record.RecordingID) == false)) {
                    Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(16124), new object[] {
                                pDevice.Number,
                                pDevice.IsRecording.ToString(),
                                pDevice.Record.RecordingID});
                }
                else {
                    Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(16274), new object[] {
                                pDevice.Number});
                }
                lock (pDevice) {
                    if (pDevice.IsRecording 
                                && string.IsNullOrEmpty(pDevice.Record.RecordingID) == false) {
                        // Runs for every mode, so stopping a mixed or noSocket device can also
                        // start link threads and wait when no link is cached.
                        oSuRemoteObject = this.GetAppPoolRemoteObject(pDevice.DomainGuid, pDevice.RecordMode);
                        // Only twsRecorder contacts the recorder. For other modes the duration
                        // stays 0 and the stop still counts as a success.
                        if ((pDevice.RecordMode == TWS_Constants.ERecordingMode.twsRecorder)) {
                            if ((oSuRemoteObject != null)) {
                                recordTimeMilliseconds = ((Telvirex.TWS.Server.CAppPool)(oSuRemoteObject)).StopRecord(pDevice.Number);
                            }
                        }
                        // A negative duration from the recorder means failure: no guid is returned
                        // and 0 ms is passed on.
                        if ((0 <= recordTimeMilliseconds)) {
                            retVal = pDevice.Record.Guid;
                        }
                        else {
                            recordTimeMilliseconds = 0;
                        }
                        if ((string.IsNullOrEmpty(pDevice.Record.RecordingID) == false)) {
                            Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(16340), new object[] {
                                        pDevice.Number,
                                        recordTimeMilliseconds});
                            // The converter is created and started on the first stop and shared
                            // afterwards. Stop waits on its StopAllRecordEvt.
                            if ((m_pAudioRecorderConverter == null)) {
                                m_pAudioRecorderConverter = new EmptyClass.CConverter();
                                m_pAudioRecorderConverter.Start();
                            }
                            pDevice.SetRemoteUserValues();
                            pDevice.SetDurationValues(recordTimeMilliseconds);
                            // The device reaches the converter with its remote-user and duration
                            // values set, before RecordingID and the flags below are reset.
                            m_pAudioRecorderConverter.Enqueue(ref pDevice);
                        }
                        this.RemoveRecordingDevice(pDevice.DomainGuid, pDevice.Number);
                        pDevice.IsRecording = false;
                        pDevice.Record.RecordingID = string.Empty;
                        // The counter never drops below 0.
                        if ((0 < m_recordingDevices)) {
                            m_recordingDevices = (m_recordingDevices - 1);
                            Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(16468), new object[] {
                                        pDevice.Number,
                                        m_recordingDevices});
                        }
                        // With the recorded ids cleared, the next stop check in
                        // StartRecordByDevice compares the received CCo against an empty
                        // CCoRecordedId.
                        pDevice.IsTryingToRecord = false;
                        pDevice.CallRecordedId = string.Empty;
                        pDevice.CCoRecordedId = string.Empty;
                        // The call object is kept while a call is still active, so later events
                        // can act on it.
                        if (((pDevice.ActiveState == TWS_Constants.EConnectionState.CallFinished) 
                                    || (pDevice.ActiveState == TWS_Constants.EConnectionState.Unknown))) {
                            pDevice.ActiveCCo = null;
                        }
                        // IsRecording is always false at this point, so this announces Pause when
                        // a call is still up and NoRecord otherwise.
                        if (((pDevice.IsRecording == false) 
                                    && ((pDevice.ActiveState == TWS_Constants.EConnectionState.CallStarted) 
                                    || (pDevice.ActiveState == TWS_Constants.EConnectionState.OutgoingCall)))) {
                            this.secondRecord(pDevice.User.Guid, pDevice.Device.Guid, TWS_Constants.EDeviceRecordState.Pause, pDevice.RecordType);
                        }
                        else if ((pDevice.IsRecording == false)) {
                            this.secondRecord(pDevice.User.Guid, pDevice.Device.Guid, TWS_Constants.EDeviceRecordState.NoRecord, pDevice.RecordType);
                        }
                    }
                    else {
                        // A device that is not recording, or has no RecordingID, is only traced
                        // and the result stays empty.
                        Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(16592), new object[] {
                                    pDevice.IsRecording.ToString(),
                                    pDevice.Record.RecordingID});
                    }
                }
            }
            catch (System.Net.Sockets.SocketException ex) {
                // A socket failure restarts the recorder links for the mode without waiting. The
                // stop is not retried, and the device keeps its recording flags.
                TWS_Logger.CLogger.Error(ex, true);
                this.StartServerAndRecorderApps(pDevice.RecordMode);
            }
            catch (System.Exception ex) {
                TWS_Logger.CLogger.Error(ex, true);
            }
            Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(16732), new object[] {
                        pDevice.Number});
            return retVal;
        }
        
        /// <summary>
        /// Pauses a running recording. It needs the device not already paused, either a link record
        /// or a recordable normal record, and IsRecording with a RecordingID. twsRecorder pauses
        /// remotely and marks the device paused on 0; mixed and noSocket set -100. The result is
        /// the RecordingID when the code is not negative and empty otherwise. Example: a mixed
        /// device returns empty and stays unpaused.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string PauseCurrentRecordByDevice(ref EmptyClass.CRDevice device) {
            string retVal = string.Empty;
            object oSuRemoteObject = null;
            int lError = 0;
            try {
                if ((device != null)) {
                    Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(16810), new object[] {
                                device.Number});
                    if ((device.IsRecordPaused == false)) {
                        // Link records skip the recordable check; normal records need it.
                        if (((device.RecordType == TWS_Constants.ERecordingType.LinkRecord) 
                                    || ((this.isDeviceRecordable(device, false) == true) 
                                    && (device.RecordType == TWS_Constants.ERecordingType.NormalRecord)))) {
                            if (((device.IsRecording == true) 
                                        && string.IsNullOrEmpty(device.Record.RecordingID) == false)) {
                                if ((device.RecordMode == TWS_Constants.ERecordingMode.twsRecorder)) {
                                    oSuRemoteObject = this.GetAppPoolRemoteObject(device.DomainGuid, device.RecordMode);
                                    if ((oSuRemoteObject != null)) {
                                        lError = ((Telvirex.TWS.Server.CAppPool)(oSuRemoteObject)).PauseCurrentRecordByDevice(device.Number);
                                        if ((lError == 0)) {
                                            device.IsRecordPaused = true;
                                        }
                                    }
                                }
                                else if (((device.RecordMode == TWS_Constants.ERecordingMode.mixed) 
                                            || (device.RecordMode == TWS_Constants.ERecordingMode.noSocket))) {
                                    lError = -100;
                                }
                                Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(16908), new object[] {
                                            device.Number,
                                            ((TWS_Constants.EError)(lError)).ToString()});
                                if ((0 <= lError)) {
                                    retVal = device.Record.RecordingID;
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex) {
                TWS_Logger.CLogger.Error(ex);
            }
            return retVal;
        }
        
        /// <summary>
        /// Mirror of PauseCurrentRecordByDevice: it needs a paused device and the same record
        /// conditions, resumes remotely for twsRecorder and clears IsRecordPaused on 0, and sets
        /// -100 for mixed and noSocket, which gives an empty result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string ResumeCurrentRecordByDevice(ref EmptyClass.CRDevice device) {
            string retVal = string.Empty;
            object oSuRemoteObject = null;
            int lError = 0;
            try {
                if ((device != null)) {
                    Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(17034), new object[] {
                                device.Number});
                    if ((device.IsRecordPaused == true)) {
                        if (((device.RecordType == TWS_Constants.ERecordingType.LinkRecord) 
                                    || ((this.isDeviceRecordable(device, false) == true) 
                                    && (device.RecordType == TWS_Constants.ERecordingType.NormalRecord)))) {
                            if (((device.IsRecording == true) 
                                        && string.IsNullOrEmpty(device.Record.RecordingID) == false)) {
                                if ((device.RecordMode == TWS_Constants.ERecordingMode.twsRecorder)) {
                                    oSuRemoteObject = this.GetAppPoolRemoteObject(device.DomainGuid, device.RecordMode);
                                    if ((oSuRemoteObject != null)) {
                                        lError = ((Telvirex.TWS.Server.CAppPool)(oSuRemoteObject)).ResumeCurrentRecordByDevice(device.Number);
                                        if ((lError == 0)) {
                                            device.IsRecordPaused = false;
                                        }
                                    }
                                }
                                else if (((device.RecordMode == TWS_Constants.ERecordingMode.mixed) 
                                            || (device.RecordMode == TWS_Constants.ERecordingMode.noSocket))) {
                                    lError = -100;
                                }
                                Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(17134), new object[] {
                                            device.Number,
                                            ((TWS_Constants.EError)(lError)).ToString()});
                                if ((0 <= lError)) {
                                    retVal = device.Record.RecordingID;
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex) {
                TWS_Logger.CLogger.Error(ex);
            }
            return retVal;
        }
        
        /// <summary>
        /// Looks a device up by domain guid and number; an empty key, an unknown domain or an
        /// unknown number gives null. Example: a known domain with an unlisted number returns null,
        /// and most callers then only trace that the device was not found.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private EmptyClass.CRDevice GetRecordDevice(string domainGuid, string deviceNumber) {
            EmptyClass.CRDevice recordDevice = null;
            if ((((string.IsNullOrEmpty(domainGuid) == false) 
                        && ((string.IsNullOrEmpty(deviceNumber) == false) 
                        && DevicesByDomain.ContainsKey(domainGuid))) 
                        && DevicesByDomain[domainGuid].ContainsKey(deviceNumber))) {
                recordDevice = DevicesByDomain[domainGuid][deviceNumber];
            }
            return recordDevice;
        }
        
        /// <summary>
        /// Read used by StartRecordByDevice to treat a waiting device like a link record; a missing
        /// dictionary, domain or list gives false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsWaitingUntilEstablished(string domainGuid, string device) {
            return (((m_recordWaitForEstablished != null) 
                        && (m_recordWaitForEstablished.ContainsKey(domainGuid) 
                        && ((m_recordWaitForEstablished[domainGuid] != null) 
                        && m_recordWaitForEstablished[domainGuid].Contains(device)))));
        }
        
        /// <summary>
        /// Registers a device to start once its call reaches CallStarted; a repeated call adds
        /// nothing. It returns fixed text followed by the number, which StartOrWaitUntilEstablish
        /// passes back as its result. Unlike IsWaitingUntilEstablished it relies on the dictionary
        /// the constructor creates.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string WaitUntilEstablished(string domainGuid, string device) {
            if ((m_recordWaitForEstablished.ContainsKey(domainGuid) == false)) {
                m_recordWaitForEstablished.Add(domainGuid, new System.Collections.Generic.List<string>());
            }
            if ((m_recordWaitForEstablished[domainGuid].Contains(device) == false)) {
                m_recordWaitForEstablished[domainGuid].Add(device);
            }
            Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(17262), new object[] {
                        device});
            return (LocalizedStrings.StringLookup.DsHyLvDxOg(17350) + device);
        }
        
        /// <summary>
        /// Removes a device from its domain's wait list. The text result is returned whenever the
        /// domain has a list, even if the number was not in it, since List.Remove then just returns
        /// false; an unknown domain gives an empty string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string StopWaitingEstablished(string domainGuid, string device) {
            string retVal = string.Empty;
            if ((((m_recordWaitForEstablished != null) 
                        && m_recordWaitForEstablished.ContainsKey(domainGuid)) 
                        && (m_recordWaitForEstablished[domainGuid] != null))) {
                m_recordWaitForEstablished[domainGuid].Remove(device);
                Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(17368), new object[] {
                            device});
                retVal = (LocalizedStrings.StringLookup.DsHyLvDxOg(17460) + device.ToString());
            }
            return retVal;
        }

        /// <summary>
        /// Adds a number to its domain's recording list once; a domain key, once created, is not
        /// removed, which is why Stop's wait still counts emptied domains.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddRecordingDevice(string domainGuid, string device) {
            if ((m_dicRecordingDevice.ContainsKey(domainGuid) == false)) {
                m_dicRecordingDevice.Add(domainGuid, new System.Collections.Generic.List<string>());
            }
            if ((m_dicRecordingDevice[domainGuid].Contains(device) == false)) {
                m_dicRecordingDevice[domainGuid].Add(device);
            }
            Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(17486), new object[] {
                        device});
        }
        
        /// <summary>
        /// Removes the number but keeps the domain key, even when its list becomes empty.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RemoveRecordingDevice(string domainGuid, string device) {
            if ((((m_dicRecordingDevice != null) 
                        && m_dicRecordingDevice.ContainsKey(domainGuid)) 
                        && (m_dicRecordingDevice[domainGuid] != null))) {
                m_dicRecordingDevice[domainGuid].Remove(device);
                Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(17570), new object[] {
                            device});
            }
        }
        
        /// <summary>
        /// API entry for starting a normal record. The token is stored before any check, and
        /// StartForwardRecordForDevice later requires it for noSocket starts. Only NormalRecord
        /// devices that pass isDeviceRecordable with the caller's waitEstablished go on; the result
        /// is the record guid, the wait text, or empty.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string StartRecord(string tokenGuid, string domainGuid, string deviceNber, bool waitEstablished) {
            string retVal = string.Empty;
            try {
                EmptyClass.CRDevice recordDevice = this.GetRecordDevice(domainGuid, deviceNber);
                if ((recordDevice != null)) {
                    recordDevice.TokenGuid = tokenGuid;
                    Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(17660), new object[] {
                                recordDevice.Number});
                    if (((this.isDeviceRecordable(recordDevice, waitEstablished) == true) 
                                && (recordDevice.RecordType == TWS_Constants.ERecordingType.NormalRecord))) {
                        retVal = this.StartOrWaitUntilEstablish(ref recordDevice, waitEstablished);
                    }
                    else {
                        Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(17756), new object[] {
                                    recordDevice.Number,
                                    recordDevice.RecordType.ToString()});
                    }
                }
                else {
                    Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(17910), new object[] {
                                deviceNber});
                }
            }
            catch (System.Exception ex) {
                TWS_Logger.CLogger.Error(ex);
            }
            return retVal;
        }
        
        /// <summary>
        /// API wrapper: stores the token and pauses through the device overload; an unknown device
        /// gives an empty result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string PauseCurrentRecordByDevice(string tokenGuid, string domainGuid, string deviceNumber) {
            string retVal = string.Empty;
            try {
                EmptyClass.CRDevice recordDevice = this.GetRecordDevice(domainGuid, deviceNumber);
                if ((recordDevice != null)) {
                    Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(18106), new object[] {
                                deviceNumber});
                    recordDevice.TokenGuid = tokenGuid;
                    retVal = this.PauseCurrentRecordByDevice(ref recordDevice);
                }
            }
            catch (System.Exception ex) {
                TWS_Logger.CLogger.Error(ex);
            }
            return retVal;
        }
        
        /// <summary>
        /// API wrapper: stores the token and resumes through the device overload; an unknown device
        /// gives an empty result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string ResumeCurrentRecordByDevice(string tokenGuid, string domainGuid, string deviceNumber) {
            string retVal = string.Empty;
            try {
                EmptyClass.CRDevice recordDevice = this.GetRecordDevice(domainGuid, deviceNumber);
                if ((recordDevice != null)) {
                    Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(18232), new object[] {
                                deviceNumber});
                    recordDevice.TokenGuid = tokenGuid;
                    retVal = this.ResumeCurrentRecordByDevice(ref recordDevice);
                }
            }
            catch (System.Exception ex) {
                TWS_Logger.CLogger.Error(ex);
            }
            return retVal;
        }
        
        /// <summary>
        /// API entry for stopping. Only NormalRecord devices that pass isDeviceRecordable with
        /// waitEstablished false are stopped, so a device whose ActiveCCo is null or whose recorded
        /// state is Unknown is not stopped through this call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string StopRecord(string tokenGuid, string domainGuid, string deviceNumber) {
            string retVal = string.Empty;
            try {
                EmptyClass.CRDevice recordDevice = this.GetRecordDevice(domainGuid, deviceNumber);
                if ((recordDevice != null)) {
                    recordDevice.TokenGuid = tokenGuid;
                    Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(18360), new object[] {
                                deviceNumber});
                    if (((this.isDeviceRecordable(recordDevice, false) == true) 
                                && (recordDevice.RecordType == TWS_Constants.ERecordingType.NormalRecord))) {
                        retVal = this.StopRecordingOnDevice(ref recordDevice);
                    }
                    else {
                        Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(18454), new object[] {
                                    recordDevice.Number,
                                    recordDevice.RecordType.ToString()});
                    }
                }
                else {
                    Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(18606), new object[] {
                                deviceNumber});
                }
            }
            catch (System.Exception ex) {
                TWS_Logger.CLogger.Error(ex);
            }
            return retVal;
        }
        
        /// <summary>
        /// A recording device returns its current record guid; otherwise the user's last record id
        /// comes from CRDevice.GetLastRecordId.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetLastRecordIdByDevice(string domainGuid, string deviceNumber) {
            string retVal = null;
            try {
                EmptyClass.CRDevice recordDevice = this.GetRecordDevice(domainGuid, deviceNumber);
                if (((recordDevice != null) 
                            && recordDevice.IsRecording)) {
                    retVal = this.GetCurrentRecordIdByDevice(domainGuid, deviceNumber);
                }
                // GetCurrentRecordIdByDevice returns an empty string, not null, when it finds no
                // record, so a recording device without a record yields empty rather than the last
                // record id.
                if (((retVal == null) 
                            || (recordDevice.IsRecording == false))) {
                    retVal = EmptyClass.CRDevice.GetLastRecordId(recordDevice.User.Guid);
                    Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(18800), new object[] {
                                recordDevice.Number,
                                retVal});
                }
                else {
                    Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(18950), new object[] {
                                deviceNumber});
                }
            }
            catch (System.Exception ex) {
                TWS_Logger.CLogger.Error(ex);
            }
            return retVal;
        }
        
        /// <summary>
        /// Returns the guid of the device's current record whether or not it is recording; empty
        /// when the device or its record is missing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetCurrentRecordIdByDevice(string domainGuid, string deviceNumber) {
            string retVal = string.Empty;
            try {
                EmptyClass.CRDevice recordDevice = this.GetRecordDevice(domainGuid, deviceNumber);
                if (((recordDevice != null) 
                            && (recordDevice.Record != null))) {
                    retVal = recordDevice.Record.Guid;
                    Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(18800), new object[] {
                                recordDevice.Number,
                                retVal});
                }
                else {
                    Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(18950), new object[] {
                                deviceNumber});
                }
            }
            catch (System.Exception ex) {
                TWS_Logger.CLogger.Error(ex);
            }
            return retVal;
        }
        
        /// <summary>
        /// With a known device that has a record, the result is that record's guid; recordID,
        /// dataId and value only go to the trace. An empty device name gives an empty result, as
        /// does an unknown device.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string SetPrivateData(string domainGuid, string device, string recordID, int dataId, string value) {
            string retval = string.Empty;
            try {
                EmptyClass.CRDevice recordDevice = this.GetRecordDevice(domainGuid, device);
                if (((recordDevice != null) 
                            && (recordDevice.Record != null))) {
                    Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(19176), new object[] {
                                device,
                                recordID,
                                dataId,
                                value});
                    retval = recordDevice.Record.Guid;
                }
                else if ((string.IsNullOrEmpty(device) == true)) {
                    Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(19284), new object[] {
                                recordID,
                                dataId,
                                value});
                    TWS_Database.CRecord _tempRecord = new TWS_Database.CRecord();
                    retval = string.Empty;
                }
            }
            catch (System.Exception ex) {
                TWS_Logger.CLogger.Error(ex, true);
            }
            return retval;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetPrivateData(string recordId, int dataId) {
            string retval = string.Empty;
            try {
                Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(19382), new object[] {
                            recordId,
                            dataId});
                TWS_Database.CRecord _tempRecord = new TWS_Database.CRecord();
                retval = string.Empty;
            }
            catch (System.Exception ex) {
                TWS_Logger.CLogger.Error(ex, true);
            }
            return retval;
        }
        
        /// <summary>
        /// Returns the media URL of the device's current record object, whether or not it is
        /// recording; empty when the device or record is missing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetRecordUrlByCurrentRecordedDevice(string domainGuid, string device) {
            string retval = string.Empty;
            try {
                EmptyClass.CRDevice recordDevice = this.GetRecordDevice(domainGuid, device);
                if (((recordDevice != null) 
                            && (recordDevice.Record != null))) {
                    Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(19470), new object[] {
                                domainGuid,
                                device});
                    retval = recordDevice.Record.MediaFile.URL;
                }
            }
            catch (System.Exception ex) {
                TWS_Logger.CLogger.Error(ex, true);
            }
            return retval;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetRecordUrl(string recordId) {
            string retval = string.Empty;
            try {
                Prironor.Trace.ClTrace.WriteLine(LocalizedStrings.StringLookup.DsHyLvDxOg(19600), new object[] {
                            recordId});
                TWS_Database.CRecord _tempRecord = new TWS_Database.CRecord();
                retval = string.Empty;
            }
            catch (System.Exception ex) {
                TWS_Logger.CLogger.Error(ex, true);
            }
            return retval;
        }
        
        /// <summary>
        /// Always returns 0.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int RemotingTest() {
            TWS_Logger.CLogger.Info("");
            return default(int);
        }

        /// <summary>
        /// This member and the ones below log an empty info line and forward to
        /// CContext.Controllers.Rules, returning its results unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        TWS_Database.CResult TWS_Interfaces.IRulesController.ActivateRulesOnPresence(string userGuid, int instant, bool isInactivityUpdate) {
            TWS_Logger.CLogger.Info("");
            return SelleNia.CContext.Controllers.Rules.ActivateRulesOnPresence(userGuid, instant, isInactivityUpdate);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        TWS_Database.CResult TWS_Interfaces.IRulesController.DisableUserRulesOnPresence(string userGuid, int instant) {
            TWS_Logger.CLogger.Info("");
            return SelleNia.CContext.Controllers.Rules.DisableUserRulesOnPresence(userGuid, instant);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        TWS_Database.CResult<TWS_Database.CProfile> TWS_Interfaces.IRulesController.DeleteRule(string appGuid, string guidProfile, string guidUser, string guidRule) {
            TWS_Logger.CLogger.Info("");
            return SelleNia.CContext.Controllers.Rules.DeleteRule(appGuid, guidProfile, guidUser, guidRule);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        TWS_Database.CResult<TWS_Database.CProfile> TWS_Interfaces.IRulesController.DeleteRules(string appGuid, string guidProfile, string guidUser) {
            TWS_Logger.CLogger.Info("");
            return SelleNia.CContext.Controllers.Rules.DeleteRules(appGuid, guidProfile, guidUser);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        int TWS_Interfaces.IRulesController.GetInstantInt(TWS_Constants.EPresenceType presence, object presenceEnumObject) {
            TWS_Logger.CLogger.Info("");
            return SelleNia.CContext.Controllers.Rules.GetInstantInt(presence, presenceEnumObject);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        int TWS_Interfaces.IRulesController.GetInstantIntByPresenceString(TWS_Constants.EPresenceType presence, string enumObjectType) {
            TWS_Logger.CLogger.Info("");
            return SelleNia.CContext.Controllers.Rules.GetInstantIntByPresenceString(presence, enumObjectType);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        TWS_Database.CResult<TWS_Database.CRule[]> TWS_Interfaces.IRulesController.GetModelRules(string domainGuid) {
            TWS_Logger.CLogger.Info("");
            return SelleNia.CContext.Controllers.Rules.GetModelRules(domainGuid);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        TWS_Database.CResult<TWS_Database.CProfile> TWS_Interfaces.IRulesController.GetUserRules(string appGuid, string guidProfile, string guidUser) {
            TWS_Logger.CLogger.Info("");
            return SelleNia.CContext.Controllers.Rules.GetUserRules(appGuid, guidProfile, guidUser);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        TWS_Database.CResult<TWS_Database.CProfile> TWS_Interfaces.IRulesController.SaveRule(string appGuid, string guidProfile, TWS_Database.CRule rule) {
            TWS_Logger.CLogger.Info("");
            return SelleNia.CContext.Controllers.Rules.SaveRule(appGuid, guidProfile, rule);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        TWS_Database.CResult<TWS_Database.CProfile> TWS_Interfaces.IRulesController.SetActivationState(string appGuid, string guidProfile, string guidUser, string guidRule, TWS_Constants.ERuleActivationState state) {
            TWS_Logger.CLogger.Info("");
            return SelleNia.CContext.Controllers.Rules.SetActivationState(appGuid, guidProfile, guidUser, guidRule, state);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        TWS_Database.CResult<TWS_Database.CRule> TWS_Interfaces.IRulesController.FindTheRuleForRULScript(string userGuid, System.DateTime callDate, string caller, string caller2, TWS_Constants.ENumMapNumberType numMap, string[] rulesToExclude) {
            TWS_Logger.CLogger.Info("");
            return SelleNia.CContext.Controllers.Rules.FindTheRuleForRULScript(userGuid, callDate, caller, caller2, numMap, rulesToExclude);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        TWS_Database.CResult TWS_Interfaces.IRulesController.DeleteProfile(string guidUser, string guidProfile) {
            TWS_Logger.CLogger.Info("");
            return SelleNia.CContext.Controllers.Rules.DeleteProfile(guidUser, guidProfile);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        TWS_Database.CResult<TWS_Database.CProfile> TWS_Interfaces.IRulesController.GetActiveProfile(string guidUser) {
            TWS_Logger.CLogger.Info("");
            return SelleNia.CContext.Controllers.Rules.GetActiveProfile(guidUser);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        TWS_Database.CResult<TWS_Database.CProfile[]> TWS_Interfaces.IRulesController.GetProfiles(string guidUser) {
            TWS_Logger.CLogger.Info("");
            return SelleNia.CContext.Controllers.Rules.GetProfiles(guidUser);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        TWS_Database.CResult<TWS_Database.CProfile> TWS_Interfaces.IRulesController.SaveProfile(string guidUser, TWS_Database.CProfile profile) {
            TWS_Logger.CLogger.Info("");
            return SelleNia.CContext.Controllers.Rules.SaveProfile(guidUser, profile);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        TWS_Database.CResult<TWS_Database.CProfile> TWS_Interfaces.IRulesController.SetActiveProfile(string guidUser, string guidProfile) {
            TWS_Logger.CLogger.Info("");
            return SelleNia.CContext.Controllers.Rules.SetActiveProfile(guidUser, guidProfile);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult<TWS_Database.CProfile> SetOutNumberInProfile(string guidToken, string guidProfile, string outNumber) {
            TWS_Logger.CLogger.Info("");
            return SelleNia.CContext.Controllers.Rules.SetOutNumberInProfile(guidToken, guidProfile, outNumber);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult VerifyUserRulesAndPBXForwardSetAndCreate(string guidUser, string domainGuid, TWS_Database.CForwardInfo pbxFwdInfo) {
            TWS_Logger.CLogger.Info("");
            return SelleNia.CContext.Controllers.Rules.VerifyUserRulesAndPBXForwardSetAndCreate(guidUser, domainGuid, pbxFwdInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult VerifyUserRulesAndPBXForwardSetAndCreate(string guidUser, TWS_Database.CContact user, string guidDevice, TWS_Database.CForwardInfo pbxFwdInfo) {
            TWS_Logger.CLogger.Info("");
            return SelleNia.CContext.Controllers.Rules.VerifyUserRulesAndPBXForwardSetAndCreate(guidUser, user, guidDevice, pbxFwdInfo);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult VerifyUserPresenceRulesAndSet(string guidUser, TWS_Database.CContact user) {
            TWS_Logger.CLogger.Info("");
            return SelleNia.CContext.Controllers.Rules.VerifyUserPresenceRulesAndSet(guidUser, user);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetOfficialForwardNumber(string guidUser, string fwdContactGuid, TWS_Database.CContact fwdContact, string fwdNumber, string fwdPhoneType, bool fwdToVoiceMail) {
            TWS_Logger.CLogger.Info("");
            return SelleNia.CContext.Controllers.Rules.GetOfficialForwardNumber(guidUser, fwdContactGuid, fwdContact, fwdNumber, fwdPhoneType, fwdToVoiceMail);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult<TWS_Database.CRule[]> DeleteAdminRule(string appGuid, string guidDomain, string guidRule) {
            TWS_Logger.CLogger.Info("");
            return SelleNia.CContext.Controllers.Rules.DeleteAdminRule(appGuid, guidDomain, guidRule);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult<TWS_Database.CRule[]> DeleteAdminRules(string appGuid, string guidDomain) {
            TWS_Logger.CLogger.Info("");
            return SelleNia.CContext.Controllers.Rules.DeleteAdminRules(appGuid, guidDomain);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult<TWS_Database.CRule[]> GetAdminRules(string appGuid, string guidDomain) {
            TWS_Logger.CLogger.Info("");
            return SelleNia.CContext.Controllers.Rules.GetAdminRules(appGuid, guidDomain);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult<TWS_Database.CRule[]> SaveAdminRule(string appGuid, TWS_Database.CRule rule) {
            TWS_Logger.CLogger.Info("");
            return SelleNia.CContext.Controllers.Rules.SaveAdminRule(appGuid, rule);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult<TWS_Database.CRule[]> SetAdminActivationState(string appGuid, string guidDomain, string guidRule, TWS_Constants.ERuleActivationState state) {
            TWS_Logger.CLogger.Info("");
            return SelleNia.CContext.Controllers.Rules.SetAdminActivationState(appGuid, guidDomain, guidRule, state);
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult<TWS_Database.CRule[]> GetAllRulesToActivateOrNotWithGoodOrBadDateTimeInterval(System.DateTime dateTime) {
            TWS_Logger.CLogger.Info("");
            return SelleNia.CContext.Controllers.Rules.GetAllRulesToActivateOrNotWithGoodOrBadDateTimeInterval(dateTime);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Constants.EError DeleteUsersRulesAndProfiles(string[] guidsUsers) {
            TWS_Logger.CLogger.Info("");
            return SelleNia.CContext.Controllers.Rules.DeleteUsersRulesAndProfiles(guidsUsers);
        }

        /// <summary>
        /// An omitted profileGuid reaches the controller as an empty string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult CreateDefaultVoiceMailRule(string guidUser, string domainGuid, string profileGuid = "") {
            TWS_Logger.CLogger.Info("");
            return SelleNia.CContext.Controllers.Rules.CreateDefaultVoiceMailRule(guidUser, domainGuid, profileGuid);
        }

        /// <summary>
        /// An omitted rulesToExclude reaches the controller as null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TWS_Database.CResult<TWS_Database.CRule> FindTheRuleForMALScript(string userGuid, System.DateTime callDate, string caller, string caller2, TWS_Constants.ENumMapNumberType numMap, string[] rulesToExclude = null) {
            TWS_Logger.CLogger.Info("");
            return SelleNia.CContext.Controllers.Rules.FindTheRuleForMALScript(userGuid, callDate, caller, caller2, numMap, rulesToExclude);
        }

        /// <summary>
        /// Defaults used until the constructor reads configuration: recording allowed, media-device
        /// flag true, server connect and disconnect handling on, and CAL record events off. The
        /// dictionaries and the wait handle stay null until an instance is constructed.
        /// </summary>
        static CScriptManager() {
            m_pRecorderSocketClient = null;
            m_pGenericSocketClient = null;
            m_httpRecorderApp = null;
            m_dicRecorderApp = null;
            m_pScriptDeliveredEvents = null;
            m_pScriptRUL = null;
            m_pManualRuleScript = null;
            m_pAudioRecorderConverter = null;
            // The only collection created here; the instance constructor does not recreate it, so
            // domain guids added by Start survive a second instance.
            m_liDomains = new System.Collections.Generic.List<string>();
            pbxStarted = false;
            m_recordingDevices = 0;
            m_canRecord = true;
            // Starting true means UsesAMediaDevice returns true from its first call.
            m_isAMediaDevice = true;
            m_isMessageDialogEvent = true;
            m_recordCalEvent = false;
            m_recordServerConnectEvents = true;
            m_recordServerDisconnectEvents = true;
            m_runForwardScriptOnServerEvent = true;
            m_isVerified = true;
            m_isStopping = false;
            m_recordWaitForEstablished = null;
            m_dicRecordingDevice = null;
            m_dicRecordDeviceProcessQueue = null;
            m_recordHttpRequestWaiter = null;
        }
    }
}

#pragma warning restore 1591
