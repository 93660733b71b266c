/*
 * Central per-domain telephony monitor: it keeps a table of PBX providers and a list of devices
 * keyed by device number, and routes call-control, forwarding, agent and monitoring requests to
 * the matching device, creating devices on demand on the start and query paths. The constructor
 * reads settings prefixed with the monitor type and builds the queues and events; Init attaches
 * the event provider and domain; Start launches the providers; Shutdown puts devices at rest and
 * then stops threads and providers. Three producer/consumer pairs (call log, speaker update, queue
 * speaker update) each join an add method, which enqueues and sets an AutoResetEvent, to a
 * background thread that drains the queue. Reconnect, virtual-SIP and watchdog threads revisit the
 * device list, and m_Status (STARTED, RUNNING, STOPPED) gates several operations and ends those
 * loops. The web-facing start and stop methods serialize on lock(this), while passes over the
 * device list hold Devices.SyncRoot.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using System.Threading;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Lifetime;
using System.ServiceModel;

using Telvirex.TWS.GenericClass;
using TWS_Sockets;
using TWS_Logger;
using Prironor.Trace;
using TWS_Constants;
using SelleNia;
using TWS_Database;
using TWS_Interfaces;
using Telvirex.TWS.Server;
using Telvirex;

namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// Remotable object (MarshalByRefObject). Provider lookup and several start paths reach this
    /// object through casts to IGenericMonitor, so the runtime instance must implement that
    /// interface. Otherwise those casts throw InvalidCastException, which the start methods catch
    /// and turn into EE_Fail.
    /// </summary>
    [ServiceContract]
    public class CGenericMonitor : MarshalByRefObject
    {
        #region Protected Variables

        /// <summary>
        /// Providers keyed by id: isMyProvider looks up keys, Start enumerates the values as
        /// IGenericProvider and Shutdown casts them to CGenericProvider. While it is null, Start
        /// and StartOneProvider return false without starting anything.
        /// </summary>
        protected Hashtable genericProvider;
        protected int m_ProviderLength = 0; // number of provider
        /// <summary>
        /// Fixed 2048-byte receive buffer; msIn wraps this same array and bwIn writes into it. A
        /// MemoryStream built over an existing array cannot grow, so writing more than 2048 bytes
        /// through bwIn throws NotSupportedException.
        /// </summary>
        protected byte[] PduIn;
        protected MemoryStream msIn;
        protected BinaryWriter bwIn;
        
        /// <summary>
        /// Domain used for trace prefixes, event-log messages and every device creation. The
        /// constructor makes a default one and both Init overloads replace it.
        /// </summary>
        public CDomain m_domain;

        protected bool m_Init = false;
        /// <summary>
        /// Read from configuration in the constructor. Either m_bLogIncomingCall or
        /// m_bLogToExternalDB makes startCallLogThread start the log worker. Only
        /// m_bLogIncomingCall lets addConversationInCallLogQueue enqueue.
        /// </summary>
        public bool m_bLogIncomingCall;
        public bool m_bLogHistory;
        public bool m_bLogLocalInfo;
        public bool m_bLogToExternalDB;
        protected int m_Trace;
        /// <summary>
        /// PDU tracing switch read from configuration; PrintPdu returns at once while it is false.
        /// </summary>
        protected bool bPduTrace = false;
        protected bool bRawPduTrace = false;
        /// <summary>
        /// Lifecycle state. Start sets ESS_STARTED, RestartMonitoredDevice sets ESS_STARTED per
        /// entry and ESS_RUNNING at the end, and Shutdown sets ESS_STOPPED. Resetting and stopping
        /// by device number return EE_NotStarted unless it is ESS_RUNNING. ReconnectThread works
        /// only during ESS_RUNNING, and the watchdog loops end on ESS_STOPPED.
        /// </summary>
        protected EServerStatus m_Status;
        protected bool m_AutoStart;
        /// <summary>
        /// Data file names. When unset, each defaults to the monitor type name followed by a header
        /// constant, so every monitor type gets its own default name.
        /// </summary>
        protected string m_SerFileName;
        protected string m_SerSIPFileName;
        protected Encoding m_alerteEnc; // specific encoding for VIP alert only
        protected bool m_doReverveOnSupervisor;
        protected bool m_bDelayedInfo;
        protected bool m_bDelayedAlertSupervisor;
        protected bool m_bCallGuidGenerator;
        protected bool m_bRedListEnabled;
        /// <summary>
        /// Type-of-service value from configuration. It is copied into each provider's m_tosValue
        /// just before that provider starts.
        /// </summary>
        protected int m_tosValue;
        protected bool m_restoreMonitoredDevice;
        /// <summary>
        /// Set to true only after the constructor has read every parameter and built every buffer
        /// and event. If any step throws, it stays false and the later fields stay unset.
        /// </summary>
        protected bool bInit = false;

        public bool bEnabledSupervisor = true;
        
        protected int iRawPduCounter;

        public RestartEvent m_RestartEvent;
        /// <summary>
        /// Invoked by Disconnected with the lost link guid, only when a handler is attached. It
        /// runs after the device loop, outside the Devices lock.
        /// </summary>
        public DisconnectedEvent m_DisconnectedEvent;
        
        /// <summary>
        /// Worker thread handles; each start method returns without action while its field is set.
        /// Shutdown aborts and joins the log thread but leaves m_thLogIncomingCall set, so a later
        /// startCallLogThread call does not start a new worker.
        /// </summary>
        protected Thread m_thLogIncomingCall = null;
        protected Thread m_thSpeakerUpdate = null;
        protected Thread m_thQueueSpeakerUpdate = null;
        protected Thread m_thReconnect = null;
        
        protected bool m_RestoreMonitor;

        /// <summary>
        /// Device number chosen for PDU tracing. When null or empty, PrintPdu traces every device;
        /// otherwise it traces only this one.
        /// </summary>
        protected string m_pduDeviceToTrace;

        protected UdpClient WebClientUDPSender;

        protected Queue m_nextDeviceToReconnect;

        /// <summary>
        /// callLogQueue is a synchronized wrapper, so its Enqueue and Dequeue take an internal
        /// lock. The two speaker queues are plain Queue instances, shared between their add method
        /// and their worker thread.
        /// </summary>
        private Queue callLogQueue;
        private Queue speakerUpdateQueue;
        private Queue queueSpeakerUpdateQueue;

        #endregion

        #region Protected Events
        /// <summary>
        /// Auto-reset signals: each Set releases one waiter and then the event clears itself, and a
        /// Set with no waiter stays pending until the next WaitOne. The three queue events wake
        /// their workers. m_evtProviderStarted is awaited up to 10 s after an EPT_S50IP provider
        /// starts, and m_evtServiceCx up to 2 s after each device start in the reconnect and
        /// restart passes.
        /// </summary>
        protected AutoResetEvent m_evtMonitorStarted;
        protected AutoResetEvent m_evtCallLogQueue;
        protected AutoResetEvent m_evtSpeakerUpdateQueue;
        protected AutoResetEvent m_evtSpeakerQueueUpdateQueue;
        protected AutoResetEvent m_evtProviderStarted;
        protected AutoResetEvent m_evtSendAlert;
        protected AutoResetEvent m_evtServiceCx;

        /// <summary>
        /// Audit thread handle. Shutdown aborts it, waits up to 5 s for it to end and then clears
        /// the field.
        /// </summary>
        protected Thread m_thAudit;
        /// <summary>
        /// Audit period in milliseconds; the constructor assigns the same 5000 again.
        /// </summary>
        protected int m_AuditTimer = 5000;
        protected int auditLost = 0;
        #endregion

        protected CWebSupervisorClientList m_WebSupervisorClients = new CWebSupervisorClientList();
        /// <summary>
        /// Devices keyed by device number. The code reads entries by key, enumerates them as
        /// DictionaryEntry, indexes them with GetByIndex, and the watchdog and reconnect passes
        /// cast the list to SortedList. Loops over it lock Devices.SyncRoot.
        /// </summary>
        protected IGenericDeviceList Devices;

        /// <summary>
        /// Event provider set by Init. Each device created here gets a new CGenericApplication
        /// built from this monitor and this provider.
        /// </summary>
        protected CGenericEventProvider m_genericEventProvider;
        protected EMonitorType m_monitorType; // Initialized by child class
        /// <summary>
        /// When true, the web start methods call ResetConnections on the device before deciding
        /// whether to start it.
        /// </summary>
        protected bool m_autoResetConnection;
        /// <summary>
        /// Read from the AUTOCONNECT_SERVER parameter. When true, web starts restart monitoring
        /// even for devices that already exist, and StartMonitor passes it on to the device's own
        /// StartMonitor.
        /// </summary>
        protected bool m_bAutoResetMonitor;
        /// <summary>
        /// Copied onto the device by the two-argument and per-user web start methods, after the
        /// start decision. m_bAutoClearedOnDisconnect is copied only by the per-user method.
        /// </summary>
        protected bool m_bAutoAnswserPickupCall;
        protected bool m_bAutoClearedOnDisconnect;
        public CApplication[] m_applicationsList;

        /// <summary>
        /// Number of the last device that the two-argument WebStartCTIMonitor or
        /// WebStartCTIMonitorUserOneDevice sent to StartMonitor.
        /// </summary>
        public string currentStartMonitor;

        /// <summary>
        /// Numbers of devices registered as virtual SIP. StartVirtualSipRegisterThread creates the
        /// list when it is null. WebRegisterVirtualSip adds numbers and WebUnRegisterVirtualSip
        /// removes them. WebStartCTIMonitorUserOneDevice removes a number and then unsets that
        /// device's virtual registration.
        /// </summary>
        protected List<string> virtualSipDevice;
        protected Thread m_thVirtualSipDeviceRegister;

        #region Call Log

        /// <summary>
        /// Starts the call-log worker once. With both log flags false it returns without creating a
        /// thread, so a later call can still start it. IsBackground keeps the worker from holding
        /// the process open once the foreground threads end.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void startCallLogThread()
        {
            if (null != m_thLogIncomingCall)
                return;

            if (m_bLogIncomingCall || m_bLogToExternalDB)
            {
                m_thLogIncomingCall = new Thread(new ThreadStart(callLogThread));
                m_thLogIncomingCall.IsBackground = true;
                m_thLogIncomingCall.Start();
            }
        }
        /// <summary>
        /// Consumer for callLogQueue. A running background thread reports ThreadState.Background
        /// and a running foreground thread reports Running, so the loop condition holds either way
        /// while the thread lives. Each wake drains the whole queue, because several Set calls
        /// before one WaitOne collapse into a single signal. For example, three conversations
        /// enqueued before the worker wakes are all saved in that one pass. Items that are not
        /// CGenericConnection are dequeued and dropped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void callLogThread()
        {
            ClTrace.WriteLine("callLogThread: start..."); //based on monitor ...
            while ((m_thLogIncomingCall.ThreadState == System.Threading.ThreadState.Running) || (m_thLogIncomingCall.ThreadState == System.Threading.ThreadState.Background))
            {
                m_evtCallLogQueue.WaitOne();
                while (callLogQueue.Count > 0)
                {
                    try
                    {
                        Object o = callLogQueue.Dequeue();
                        if (o is CGenericConnection)
                        {
                            CGenericConnection conversation = o as CGenericConnection;
                            // on devrait sauvegarder un objet rapide
                            ClTrace.WriteLine("callLogThread: une conversation sort de la file");
                            // Persists the conversation. The handlers below log any other
                            // exception and move on to the next item, so one failing save does not
                            // end the worker.
                            CGenericConnection.save(conversation, true);
                            ClTrace.WriteLine("callLogThread: la conversation sauvee avec succes...");
                        }
                    }
                    catch (ThreadAbortException ex)
                    {
                        // Reached only when Shutdown's Abort lands inside this try. An abort
                        // raised during WaitOne never enters this handler.
                        ClTrace.WriteLine("callLogThread: ThreadAbortException");
                        break;
                    }
                    catch (Exception error)
                    {
                        CLogger.Error(error, true);
                    }
                }
            }
            ClTrace.WriteLine("callLogThread: stop...");
        }
        /// <summary>
        /// Producer side of the call log: enqueue, then signal. If the worker is not running yet,
        /// items stay queued and the pending signal wakes it on its first WaitOne.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void addConversationInCallLogQueue(CGenericConnection genericConnection)
        {
            if (!m_bLogIncomingCall)
                return;

            callLogQueue.Enqueue(genericConnection);
            m_evtCallLogQueue.Set();
        }
        #endregion

        #region Speaker Update

        /// <summary>
        /// Starts the speaker worker and the queue-speaker worker. Each is started only when its
        /// own field is null, so one can start while the other already runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void startSpeakerUpdateThread()
        {
            if (null == m_thSpeakerUpdate)
            {
                m_thSpeakerUpdate = new Thread(new ThreadStart(speakerUpdateThread));
                m_thSpeakerUpdate.IsBackground = true;
                m_thSpeakerUpdate.Start();
            }
            if (null == m_thQueueSpeakerUpdate)
            {
                m_thQueueSpeakerUpdate = new Thread(new ThreadStart(speakerQueueUpdateThread));
                m_thQueueSpeakerUpdate.IsBackground = true;
                m_thQueueSpeakerUpdate.Start();
            }
        }

        /// <summary>
        /// Consumer for speakerUpdateQueue. For each context it locks the device and refreshes the
        /// conversation's speaker data. When the device holds at least one CCo, it sends them with
        /// the conversation's reason set to EER_EventBlind and restores EER_None afterwards, so
        /// later events from that conversation carry no reason. The first-speaker test is repeated
        /// here because the conversation may have changed since it was queued.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void speakerUpdateThread()
        {
            ClTrace.WriteLine("speakerUpdateThread: start...");
            while ((m_thSpeakerUpdate.ThreadState == System.Threading.ThreadState.Running) || (m_thSpeakerUpdate.ThreadState == System.Threading.ThreadState.Background))
            {
                m_evtSpeakerUpdateQueue.WaitOne();
                while (speakerUpdateQueue.Count > 0)
                {
                    try
                    {
                        Object o = speakerUpdateQueue.Dequeue();
                        if (o is CGenerericDeviceConversationContext)
                        {
                            CGenerericDeviceConversationContext gdcc = o as CGenerericDeviceConversationContext;
                            CGenericConnection conversation = gdcc.m_genericConnexion;

                            lock (gdcc.m_genericDevice)
                            {
                                if (conversation.getGenericSpeaker(0) != null)
                                {
                                    ClTrace.WriteLine("data sent speaker_info m_super_info for {0} to supervisor Name={1} Rawnumber={2}", gdcc.m_genericDevice.m_Device, conversation.getGenericSpeaker(0).m_needUpdate, conversation.getGenericSpeaker(0).m_rawUserNumber);
                                    CGenericConnection.updateSpeakerInfo(conversation);
                                    // The blind reason has to be set while sendGenericEvent runs
                                    // and cleared right after. Moving either assignment would send
                                    // the event unmarked or leave the mark on the conversation.
                                    conversation.m_eventReason = EEventReason.EER_EventBlind;
                                    CGenericCCo[] m_genericCCos = gdcc.m_genericDevice.genericCCos;
                                    if (m_genericCCos.Length > 0)
                                        gdcc.m_genericDevice.sendGenericEvent(m_genericCCos);
                                    conversation.m_eventReason = EEventReason.EER_None;
                                    ClTrace.WriteLine("sent speaker_info m_super_info mpDevice[cDevice]->getNumber() = {0}", gdcc.m_genericDevice.m_Device);
                                }
                            }
                        }
                    }
                    catch (ThreadAbortException ex)
                    {
                        ClTrace.WriteLine("speakerUpdateThread: ThreadAbortException");
                        break;
                    }
                    catch (Exception error)
                    {
                        CLogger.Error(error, true);
                    }
                }
            }
            ClTrace.WriteLine("speakerUpdateThread: stop...");
        }

        /// <summary>
        /// Single-item form of the speaker update. It takes the context as object, the shape of a
        /// ParameterizedThreadStart or thread-pool callback, and locks the conversation where the
        /// queue worker locks the device. A null or wrongly typed argument leaves gdcc null; the
        /// resulting NullReferenceException is logged by the catch.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void speakerUpdateWorkerThread(object o)
        {
            CGenerericDeviceConversationContext gdcc = o as CGenerericDeviceConversationContext;
            CGenericConnection conversation = null;
            try
            {
                conversation = gdcc.m_genericConnexion;
                lock (conversation)
                {
                    if (conversation.getGenericSpeaker(0) != null)
                    {
                        ClTrace.WriteLine("data sent speaker_info m_super_info for {0} to supervisor Name={1} Rawnumber={2}", gdcc.m_genericDevice.m_Device, conversation.getGenericSpeaker(0).m_needUpdate, conversation.getGenericSpeaker(0).m_rawUserNumber);
                        CGenericConnection.updateSpeakerInfo(conversation);
                        conversation.m_eventReason = EEventReason.EER_EventBlind;
                        CGenericCCo[] m_genericCCos = gdcc.m_genericDevice.genericCCos;
                        if (m_genericCCos.Length > 0)
                            gdcc.m_genericDevice.sendGenericEvent(m_genericCCos);
                        conversation.m_eventReason = EEventReason.EER_None;
                        ClTrace.WriteLine("sent speaker_info m_super_info mpDevice[cDevice]->getNumber() = {0}", gdcc.m_genericDevice.m_Device);
                    }
                }
            }
            catch (Exception error)
            {
                CLogger.Error(error, true);
            }
        }

        /// <summary>
        /// The two arguments are passed by ref into the context constructor, which may therefore
        /// replace the caller's variables. The context is queued and the worker signalled only when
        /// the conversation has a first speaker; otherwise it is discarded. A null connection
        /// throws NullReferenceException to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void addConversationInSpeakerUpdateQueue(ref CGenericDevice genericDevice, ref CGenericConnection genericConnexion)
        {
            ClTrace.WriteLine("addConversationInSpeakerUpdateQueue: is getting in...");
            CGenerericDeviceConversationContext context = new CGenerericDeviceConversationContext(ref genericDevice, ref genericConnexion);
            if (genericConnexion.getGenericSpeaker(0) != null)
            {
                speakerUpdateQueue.Enqueue(context);
                m_evtSpeakerUpdateQueue.Set();
            }
        }

        #endregion

        #region speaker queue update
        /// <summary>
        /// Consumer for queueSpeakerUpdateQueue. It refreshes the queue speaker data and sends the
        /// device's queue event under EER_EventBlind, then restores EER_None. Unlike the speaker
        /// worker, it takes no lock and does not test for a first speaker.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void speakerQueueUpdateThread()
        {
            ClTrace.WriteLine("speakerQueueUpdateThread: start...");
            while ((m_thQueueSpeakerUpdate.ThreadState == System.Threading.ThreadState.Running) || (m_thQueueSpeakerUpdate.ThreadState == System.Threading.ThreadState.Background))
            {

                // should be something to do ;-)
                m_evtSpeakerQueueUpdateQueue.WaitOne();
                while (queueSpeakerUpdateQueue.Count > 0)
                {
                    try
                    {
                        Object o = queueSpeakerUpdateQueue.Dequeue();
                        if (o is CGenerericDeviceConversationContext)
                        {
                            CGenerericDeviceConversationContext gdcc = o as CGenerericDeviceConversationContext;

                            CGenericConnection conversation = gdcc.m_genericConnexion;
                            ClTrace.WriteLine("data sent queue_speaker_info m_super_info to supervisor");
                            CGenericConnection.updateQueueSpeakerInfo(conversation);

                            ClTrace.WriteLine(" speaker_info m_super_info updated");
                            conversation.m_eventReason = EEventReason.EER_EventBlind;
                            gdcc.m_genericDevice.sendGenericQueueEvent();
                            conversation.m_eventReason = EEventReason.EER_None;
                        }
                    }
                    catch (ThreadAbortException ex)
                    {
                        ClTrace.WriteLine("speakerQueueUpdateThread: ThreadAbortException");
                        break;
                    }
                    catch (Exception error)
                    {
                        CLogger.Error(error, true);
                    }
                }
            }
            ClTrace.WriteLine("speakerQueueUpdateThread: stop...");
        }

        /// <summary>
        /// Single-item form of the queue speaker update. It holds the device lock for the refresh
        /// and the send. Its catch also reports a null or wrongly typed argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void speakerQueueUpdateWorkerThread(object o)
        {
            try
            {
                CGenerericDeviceConversationContext gdcc = o as CGenerericDeviceConversationContext;
                lock (gdcc.m_genericDevice)
                {
                    ClTrace.WriteLine("data sent queue_speaker_info m_super_info for {0} to supervisor", gdcc.m_genericDevice.m_Device);
                    CGenericConnection conversation = gdcc.m_genericConnexion;
                    ClTrace.WriteLine("data sent queue_speaker_info m_super_info to supervisor");
                    CGenericConnection.updateQueueSpeakerInfo(conversation);

                    ClTrace.WriteLine(" speaker_info m_super_info updated");
                    conversation.m_eventReason = EEventReason.EER_EventBlind;
                    gdcc.m_genericDevice.sendGenericQueueEvent();
                    conversation.m_eventReason = EEventReason.EER_None;
                    ClTrace.WriteLine("sent queue_speaker_info m_super_info for {0}", gdcc.m_genericDevice.m_Device);
                }
            }
            catch (Exception error)
            {
                CLogger.Error(error, true);
            }
        }

        /// <summary>
        /// Enqueues every context, with no speaker check, and wakes the queue speaker worker.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void addQueueConversationInSpeakerUpdateQueue(ref CGenericDevice genericDevice, ref CGenericConnection genericConnexion)
        {
            ClTrace.WriteLine("addQueueConversationInSpeakerUpdateQueue: is getting in....");
            queueSpeakerUpdateQueue.Enqueue(new CGenerericDeviceConversationContext(ref genericDevice, ref genericConnexion));
            m_evtSpeakerQueueUpdateQueue.Set();
        }
        #endregion

        /// <summary>
        /// The setter discards its value, so the type chosen at construction stays.
        /// </summary>
        public EMonitorType MonitorType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_monitorType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>
        /// Builds the queues first, then loads configuration. Each key is the monitor type name
        /// followed by a header constant: a type named X reads X plus m_PDUTRACE, and so on, so
        /// each monitor type keeps its own settings. An exception in any read stops the sequence at
        /// that point. Later settings then keep their field defaults, buffers and events stay null,
        /// bInit stays false, and the error is only logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CGenericMonitor(EMonitorType monitorType)
        {
            // Created outside the try, so the three queues exist even when configuration loading
            // fails.
            callLogQueue = Queue.Synchronized(new Queue());
            speakerUpdateQueue = new Queue();
            queueSpeakerUpdateQueue = new Queue();

            m_AuditTimer = 5*1000; //5seconds
            if (m_Init == false)
            {
                ClTrace.WriteLine("CGenericMonitor constructor is getting in....");

                // Obtains the remoting lease only to trace its timings; nothing here changes them.
                ILease lease = (ILease)base.InitializeLifetimeService();
                ClTrace.WriteLine("Initial lease time = {0}.", lease.InitialLeaseTime);
                ClTrace.WriteLine("Renew lease time = {0}.", lease.RenewOnCallTime);
                ClTrace.WriteLine("Sponsorship lease time = {0}.", lease.SponsorshipTimeout);

                m_Status = EServerStatus.ESS_STARTED; // by default
                m_monitorType = monitorType;

                try {
                    ClTrace.WriteLine("CGenericMonitor loading config...");
                    bPduTrace = CContext.Controllers.Parameters.GetValue<bool>(m_monitorType.ToString() + CDatabaseHeaders.m_PDUTRACE, false);
                    bRawPduTrace = CContext.Controllers.Parameters.GetValue<bool>(m_monitorType.ToString() + CDatabaseHeaders.m_RAWPDUTRACE, false);
                    m_AutoStart = CContext.Controllers.Parameters.GetValue<bool>(m_monitorType.ToString() + CDatabaseHeaders.m_AUTOSTART, false);
                    m_SerFileName = CContext.Controllers.Parameters.GetValue<string>(m_monitorType.ToString() + CDatabaseHeaders.m_SERFILENAME, m_monitorType.ToString() + CDatabaseHeaders.m_DATAFILE);
                    m_SerSIPFileName = CContext.Controllers.Parameters.GetValue<string>(m_monitorType.ToString() + CDatabaseHeaders.m_SERSIPFILENAME, m_monitorType.ToString() + CDatabaseHeaders.m_SIPDATAFILE);
                    // The code page number comes from configuration, with 1252 as default.
                    // Encoding.GetEncoding throws for an unsupported number; that lands in the
                    // catch and leaves every later field unset.
                    m_alerteEnc = Encoding.GetEncoding(CContext.Controllers.Parameters.GetValue<int>(m_monitorType.ToString() + CDatabaseHeaders.m_ALERT_ENCODING, 1252));
                    m_doReverveOnSupervisor = CContext.Controllers.Parameters.GetValue<bool>(m_monitorType.ToString() + CDatabaseHeaders.m_DO_REVERV_ON_SUPERVISOR, true);
                    m_bDelayedInfo = CContext.Controllers.Parameters.GetValue<bool>(m_monitorType.ToString() + CDatabaseHeaders.m_DELAYED_INFO, false);
                    m_bDelayedAlertSupervisor = CContext.Controllers.Parameters.GetValue<bool>(m_monitorType.ToString() + CDatabaseHeaders.m_DELAYED_SUPERVISOR, false);
                    m_bCallGuidGenerator = CContext.Controllers.Parameters.GetValue<bool>(m_monitorType.ToString() + CDatabaseHeaders.m_CALL_GUID_GENERATOR, false);
                    m_bLogIncomingCall = CContext.Controllers.Parameters.GetValue<bool>(m_monitorType.ToString() + CDatabaseHeaders.m_LOGINCOMINGCALL, true);
                    m_bLogHistory = CContext.Controllers.Parameters.GetValue<bool>(m_monitorType.ToString() + CDatabaseHeaders.m_LOGHISTORY, true);
                    m_bLogToExternalDB = CContext.Controllers.Parameters.GetValue<bool>(m_monitorType.ToString() + CDatabaseHeaders.m_LOG_EXTERNAL_DB, false);
                    m_bRedListEnabled = CContext.Controllers.Parameters.GetValue<bool>(m_monitorType.ToString() + CDatabaseHeaders.m_REDLIST, true);
                    m_tosValue = CContext.Controllers.Parameters.GetValue<int>(m_monitorType.ToString() + CDatabaseHeaders.m_TOSVALUE, 0);
                    m_bAutoResetMonitor = CContext.Controllers.Parameters.GetValue<bool>(m_monitorType.ToString() + CDatabaseHeaders.m_AUTOCONNECT_SERVER, false);
                    m_bAutoAnswserPickupCall = CContext.Controllers.Parameters.GetValue<bool>(m_monitorType.ToString() + CDatabaseHeaders.m_AUTOANSWERPICKUPCALL, false);
                    m_bAutoClearedOnDisconnect = CContext.Controllers.Parameters.GetValue<bool>(m_monitorType.ToString() + CDatabaseHeaders.m_AUTOCLEAREDDISCONNECT, false);
                    // Snapshot of all applications, taken once at construction.
                    m_applicationsList = CContext.Controllers.Admin.GetAllApplications();

                    // Placeholder domain until one of the Init overloads supplies the real one.
                    m_domain = new CDomain();

                    PduIn = new byte[2048];
                    msIn = new MemoryStream(PduIn);
                    bwIn = new BinaryWriter(msIn);
                    m_nextDeviceToReconnect = new Queue();

                    // All events start unsignaled, so the first WaitOne on each blocks until a
                    // Set.
                    m_evtMonitorStarted = new AutoResetEvent(false);
                    m_evtCallLogQueue = new AutoResetEvent(false);
                    m_evtSpeakerUpdateQueue = new AutoResetEvent(false);
                    m_evtSpeakerQueueUpdateQueue = new AutoResetEvent(false);
                    m_evtSendAlert = new AutoResetEvent(false);
                    m_evtServiceCx = new AutoResetEvent(false);
                    m_evtProviderStarted = new AutoResetEvent(false);
                    
                    bInit = true;
                }
                catch (Exception error)
                {
                    CLogger.Error(error, true);
                }
            
            }
        }
        /// <summary>
        /// Sends the same message, prefixed with the domain name, to the trace and as an error
        /// entry to the event log. m_domain must be set, otherwise this call itself throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void writeException(Exception ex, string source, string device)
        {
            ClTrace.WriteLine("[{0}]" + source + ": Error for {1}, {2}", m_domain.Name, device, ex.Message);
            ClTraceEvt.WriteEvt("[{0}]" + source + ": Error for {1}, {2}", EventLogEntryType.Error, m_domain.Name, device, ex.Message, ex.Source, ex.StackTrace);
        }


        #region Public Operations
        /// <summary>
        /// Attaches the event provider and replaces the domain with a new CDomain, discarding the
        /// one built in the constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Init(CGenericEventProvider genericEventProvider) 
        {
            ClTrace.WriteLine("CGenericMonitor::Init");
            m_domain = new CDomain();
            m_genericEventProvider = genericEventProvider;
        }

        /// <summary>
        /// Attaches the event provider and the caller's domain, then returns 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int Init(CGenericEventProvider genericEventProvider, CDomain domain) 
        {
            m_domain = domain;
            ClTrace.WriteLine("CGenericMonitor::Init for domain {0}:{1}", m_domain.Guid, m_domain.Name);
            m_genericEventProvider = genericEventProvider;
            //No start of a generic buisness device list unless this domain subclass of GenericMonitor has it own device list
            return 0;
        }

        /// <summary>
        /// Starts every provider when pbxLinkGuid is empty, otherwise only the one whose m_Id
        /// equals it (case-sensitive comparison). Providers with m_maxDevices 0 are skipped. Each
        /// provider's Start runs on a background thread joined for at most 5 s, so a slower start
        /// keeps running while the loop moves on. EPT_S50IP providers also wait up to 10 s for
        /// m_evtProviderStarted, so two that never signal can hold the caller up to 30 s.
        /// Exceptions are written out and true is still returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool Start(bool RestoreMonitor, string pbxLinkGuid = "")
        {
            if (null == genericProvider)
                return false;

            ClTrace.WriteLine("CGenericMonitor::Start() RestoreMonitor = {0}", RestoreMonitor);
            m_RestoreMonitor = RestoreMonitor;
            m_Status = EServerStatus.ESS_STARTED;
            try
            {
                foreach (IGenericProvider gp in genericProvider.Values)
                {
                    if (string.IsNullOrEmpty(pbxLinkGuid) || gp.m_Id == pbxLinkGuid)
                    {
                        if (gp.m_maxDevices != 0)
                        {
                            gp.m_tosValue = m_tosValue;
                            Thread thStartGP = new Thread(new ThreadStart(gp.Start));
                            thStartGP.IsBackground = true;
                            thStartGP.Start();
                            thStartGP.Join(5000); // 5 seconds before getting the control back                             
                            if (gp.m_pbxType == EPbxType.EPT_S50IP)
                            {
                                ClTrace.WriteLine("wait the connection with the pbx to be done");
                                // WaitOne returns false on timeout and that result is not used, so
                                // the loop continues after 10 s either way.
                                m_evtProviderStarted.WaitOne(10000, false);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                writeException(e, "Start", "");
            }
            return true;
        }

        /// <summary>
        /// Same start sequence as Start, for one provider given by the caller and without the id
        /// filter. It returns true without starting when m_maxDevices is 0. genericProvider is only
        /// tested for null, not searched for gn.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool StartOneProvider(IGenericProvider gn)
        {
            if (null == genericProvider)
                return false;

            ClTrace.WriteLine("CGenericMonitor::Start() provider = {0}", gn.m_Id);
            if (gn.m_maxDevices == 0)
                return true;

            gn.m_tosValue = m_tosValue;
            Thread thStartGP = new Thread(new ThreadStart(gn.Start));
            thStartGP.IsBackground = true;
            thStartGP.Start();
            thStartGP.Join(5000); // 5 seconds before getting the control back                             
            if (gn.m_pbxType == EPbxType.EPT_S50IP)
            {
                ClTrace.WriteLine("wait the connection with the pbx to be done");
                m_evtProviderStarted.WaitOne(10000, false);
            }
            
            return true;
        }
        
        // Shutdown purge the list of device and stop the pbx provider link
        // it aims to be call when service is stopped
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Shutdown()
        {
            ClTrace.WriteLine("CGenericMonitor::Shutdown");
            // Devices are put at rest while the providers are still up. Every device whose type is
            // not ESD_None gets ESE_SocketDeconnected sent to its web clients and stored; only
            // error-free EPT_CIS devices are explicitly stopped first. Then the audit and
            // reconnect threads are aborted and joined for up to 5 s each. The finally block runs
            // even when the device loop throws, so the log thread and every provider are still
            // shut down.
            try
            {
                lock (Devices.SyncRoot)
                {
                    // mettre a jour la liste des postes
                    foreach (DictionaryEntry de in Devices)
                    {            
                        // Send the sockets at rest state
                        if ((((CGenericDevice)de.Value).m_DeviceType != EServiceDeviceType.ESD_None))
                        {
                            if (((CGenericDevice)de.Value).m_LastError == EServerError.ESE_ErrorNone && ((CGenericDevice)de.Value).m_pbxType == EPbxType.EPT_CIS)
                            {
                                ((CGenericDevice)de.Value).StopMonitor();
                            }
                            ((CGenericDevice)de.Value).WebClientSendServerErrorEvent(EServerError.ESE_SocketDeconnected);
                            ((CGenericDevice)de.Value).m_LastError = EServerError.ESE_SocketDeconnected;
                        }
                    }
                }
                // Arrete le thread de supervision de la perte de communication avec la centrale
                if (null != m_thAudit)
                {
                    m_thAudit.Abort();
                    m_thAudit.Join(5000);
                    m_thAudit = null;
                }

                // Arrete le thread de reconnection des devices avec la centrale
                if (null != m_thReconnect)
                {
                    // Cleared after the join, so StartReconnectThread can start a fresh loop
                    // later.
                    m_thReconnect.Abort();
                    m_thReconnect.Join(5000);
                    m_thReconnect = null;
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e, true);
            }
            finally
            {
                // Arrete le thread de log des appels
                if (null != m_thLogIncomingCall)
                {
                    m_thLogIncomingCall.Abort();
                    m_thLogIncomingCall.Join(5000);
                }

                // fermer les providers
                m_Status = EServerStatus.ESS_STOPPED;
                // m_Status is already ESS_STOPPED before any provider closes, so the watchdog
                // loops and ReconnectThread see the stop at their next check.
                foreach (object o in genericProvider.Values)
                {
                    ((CGenericProvider)o).Shutdown();
                }
                m_Status = EServerStatus.ESS_STOPPED;
            }
        }

        /// <summary>
        /// Key lookup in the provider table. Hashtable.ContainsKey throws ArgumentNullException for
        /// a null id.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool isMyProvider(string Id)
        {
            if (genericProvider.ContainsKey(Id))
                return true;
            return false;

        }

        /// <summary>
        /// Stores an action for one call on a known device. EE_BadParameter means the device number
        /// is unknown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError SetNextActionCall(string szCall, string szDevice, string szAction)
        {
            ClTrace.WriteLine("CGenericMonitor::SetNextActionCall for {0} on {1}, action={2}", szCall, szDevice, szAction);
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null != genericDevice)
                return genericDevice.SetNextActionCall(szCall, szAction);
            return EError.EE_BadParameter;
        }

        /// <summary>
        /// Same as SetNextActionCall, but for the device's active call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError SetNextActionCallActive(string szDevice, string szAction)
        {
            ClTrace.WriteLine("CGenericMonitor::SetNextActionCallActive for {0}, action={1}", szDevice, szAction);
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null != genericDevice)
                return genericDevice.SetNextActionCallActive(szAction);
            return EError.EE_BadParameter;
        }

        /// <summary>
        /// Returns null for an unknown device; otherwise returns whatever the device returns for
        /// that call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetNextActionCall(string szCall, string szDevice)
        {
            ClTrace.WriteLine("CGenericMonitor::GetNextActionCall for {0} on {1}", szCall, szDevice);
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null != genericDevice)
                return genericDevice.GetNextActionCall(szCall);
            return null;
        }

        /// <summary>
        /// Active-call form of the lookup above, with the same null for an unknown device.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetNextActionCallActive(string szDevice)
        {
            ClTrace.WriteLine("CGenericMonitor::GetNextActionCallActive for {0}", szDevice);
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null != genericDevice)
                return genericDevice.GetNextActionCallActive();
            return null;
        }


        /// <summary>
        /// Starts one device. A null device or the number "None" gives EE_BadParameter. EPT_S50ML
        /// devices of type ESD_VHSIP are not started through a provider: their error is cleared,
        /// their connections are reset and EE_Ok is returned. Any other device needs a provider
        /// from GetMyProvider, else EE_DeviceNotAvailable. Its connections are then reset, a
        /// non-web device reports its current m_LastError to web clients, and it starts with
        /// m_bAutoResetMonitor. Exceptions become EE_Fail.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError StartMonitor(IGenericDevice genericDevice)
        {
            try
            {
                if ((genericDevice != null) &&
                    (genericDevice.m_Device != "None"))
                {
                    // test interdit car la met le device deconnected notamment apres un deconnect
                    // les boucles en attendent la reconnexion avec les PBX non supervise sont dans les threads spcifiques
                    // .NET Provider for xml ne detect pas les deconnections
                    ClTrace.WriteLine("CGenericMonitor::StartMonitor for {0}:{1}", m_domain.Name, genericDevice.m_Device);
                    if (genericDevice.m_pbxType == EPbxType.EPT_S50ML && genericDevice.m_DeviceType == EServiceDeviceType.ESD_VHSIP)
                    {
                        genericDevice.m_LastError = EServerError.ESE_ErrorNone;
                        genericDevice.ResetConnections();
                        return EError.EE_Ok;
                    }
                    else
                    {
                        if (((IGenericMonitor)this).GetMyProvider(genericDevice, true) == null)
                            return EError.EE_DeviceNotAvailable;
                        genericDevice.ResetConnections();
                        if (genericDevice.m_ProtocolType != EProtocol.EP_Web)
                            genericDevice.WebClientSendServerErrorEvent(genericDevice.m_LastError);
                        genericDevice.StartMonitor(m_bAutoResetMonitor); // m_bAutoResetMonitor by default passed in parameter
                    }
                }
                else
                    return EError.EE_BadParameter;
            }
            catch (Exception e)
            {
                writeException(e, "StartMonitor", genericDevice.m_Device);
                return EError.EE_Fail;
            }
            return EError.EE_Ok;
        }

        /// <summary>
        /// Same checks and S50ML shortcut as StartMonitor, but the device starts through
        /// StartMonitorOnly with true, whatever m_bAutoResetMonitor holds. StartSIPMonitorForMSR
        /// uses this for new ESD_SIPMSR devices.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError StartMonitorOnly(IGenericDevice genericDevice)
        {
            try
            {
                if ((genericDevice != null) &&
                    (genericDevice.m_Device != "None"))
                {
                    // test interdit car la met le device deconnected notamment apres un deconnect
                    // les boucles en attendent la reconnexion avec les PBX non supervise sont dans les threads spcifiques
                    // .NET Provider for xml ne detect pas les deconnections
                    ClTrace.WriteLine("CGenericMonitor::StartMonitorOnly for {0}:{1}", m_domain.Name, genericDevice.m_Device);
                    if (genericDevice.m_pbxType == EPbxType.EPT_S50ML && genericDevice.m_DeviceType == EServiceDeviceType.ESD_VHSIP)
                    {
                        genericDevice.m_LastError = EServerError.ESE_ErrorNone;
                        genericDevice.ResetConnections();
                        return EError.EE_Ok;
                    }
                    else
                    {
                        if (((IGenericMonitor)this).GetMyProvider(genericDevice, true) == null)
                            return EError.EE_DeviceNotAvailable;
                        genericDevice.ResetConnections();
                        if (genericDevice.m_ProtocolType != EProtocol.EP_Web)
                            genericDevice.WebClientSendServerErrorEvent(genericDevice.m_LastError);
                        genericDevice.StartMonitorOnly(true); // Start(bAutoResetMonitor)
                    }
                }
                else
                    return EError.EE_BadParameter;
            }
            catch (Exception e)
            {
                writeException(e, "StartMonitorOnly", genericDevice.m_Device);
                return EError.EE_Fail;
            }
            return EError.EE_Ok;
        }

        /// <summary>
        /// Start that can bind the device to one link. Because &amp;&amp; binds tighter than ||, it
        /// rejects when no provider guid is found, or when pbxLinkGuid is given and differs
        /// ignoring case. Provider ABC passes with pbxLinkGuid abc, gives EE_DeviceNotAvailable
        /// with xyz, and passes with an empty pbxLinkGuid. Devices with a disabled user, and
        /// EPT_S50 SIP devices whose provider protocol is EP_None, are only traced and not started,
        /// while EE_Ok is still returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError StartAdminMonitor(IGenericDevice genericDevice, string pbxLinkGuid = "")
        {
            try
            {
                if ((genericDevice != null) &&
                    (genericDevice.m_Device != "None"))
                {
                    // test interdit car la met le device deconnected notamment apres un deconnect
                    // les boucles en attendent la reconnexion avec les PBX non supervise sont dans les threads spcifiques
                    // .NET Provider for Xml ne detect pas les deconnections
                    ClTrace.WriteLine("CGenericMonitor::StartAdminMonitor for {0}:{1}", m_domain.Name, genericDevice.m_Device);
                    if (genericDevice.m_pbxType == EPbxType.EPT_S50ML && genericDevice.m_DeviceType == EServiceDeviceType.ESD_VHSIP)
                    {
                        genericDevice.m_LastError = EServerError.ESE_ErrorNone;
                        genericDevice.ResetConnections();
                        return EError.EE_Ok;
                    }
                    else
                    {
                        var guid = ((IGenericMonitor)this).GetMyProvider(genericDevice, true);
                        if (string.IsNullOrEmpty(guid) || !string.IsNullOrEmpty(pbxLinkGuid) && guid.ToLower() != pbxLinkGuid.ToLower())
                            return EError.EE_DeviceNotAvailable;
                        genericDevice.ResetConnections();
                        // The as casts are dereferenced here, so the device must be a
                        // CGenericDevice.
                        if ((!(genericDevice as CGenericDevice).m_UserEnabled) ||
                            ((genericDevice as CGenericDevice).m_provider.m_ProtocolType == EProtocol.EP_None &&
                            genericDevice.m_pbxType == EPbxType.EPT_S50 && genericDevice.m_ProtocolType == EProtocol.EP_SipProto))
                        {
                            ClTrace.WriteLine("remove client .Client{0} disabled", genericDevice.m_Device);
                        }
                        else
                        {
                            if (genericDevice.m_ProtocolType != EProtocol.EP_Web)
                                genericDevice.WebClientSendServerErrorEvent(genericDevice.m_LastError);
                            genericDevice.StartMonitor(true); // Start(bAutoResetMonitor)
                        }
                    }
                }
                else
                    return EError.EE_BadParameter;
            }
            catch (Exception e)
            {
                writeException(e, "StartMonitor", genericDevice.m_Device);
                return EError.EE_Fail;
            }
            return EError.EE_Ok;
        }

        /// <summary>
        /// Like StartAdminMonitor without the VHSIP shortcut, the link filter or the enabled-user
        /// test. It does the provider lookup, resets connections, reports the error to non-web
        /// clients and calls StartMonitor(true).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError StartAdminVoipMonitor(IGenericDevice genericDevice)
        {
            try
            {
                if ((genericDevice != null) &&
                    (genericDevice.m_Device != "None"))
                {
                    ClTrace.WriteLine("CGenericMonitor::StartAdminVoipMonitor for {0}:{1}", m_domain.Name, genericDevice.m_Device);

                    if (((IGenericMonitor)this).GetMyProvider(genericDevice, true) == null)
                        return EError.EE_DeviceNotAvailable;
                    genericDevice.ResetConnections();
                    if (genericDevice.m_ProtocolType != EProtocol.EP_Web)
                        genericDevice.WebClientSendServerErrorEvent(genericDevice.m_LastError);
                    genericDevice.StartMonitor(true); // Start(bAutoResetMonitor)
                }
                else
                    return EError.EE_BadParameter;
            }
            catch (Exception e)
            {
                writeException(e, "StartMonitor", genericDevice.m_Device);
                return EError.EE_Fail;
            }
            return EError.EE_Ok;
        }

        /// <summary>
        /// Stops monitoring, but keeps the device in Devices and does not check m_Status.
        /// StopMonitor(string) below requires ESS_RUNNING and also removes the device.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError StopMonitor(IGenericDevice genericDevice)
        {
            try
            {
                if (genericDevice != null)
                {

                    ClTrace.WriteLine("CGenericMonitor::StopMonitor for {0}:{1}", m_domain.Name, genericDevice.m_Device);
                    genericDevice.StopMonitor();
                }
                else
                    return EError.EE_BadParameter;
            }
            catch (Exception e)
            {
                writeException(e, "StopMonitor", genericDevice.m_Device);
                return EError.EE_Fail;
            }
            return EError.EE_Ok;
        }

        /// <summary>
        /// Resets a device's monitoring without checking m_Status. ResetMonitor(string) adds the
        /// ESS_RUNNING test and the lookup by number.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError ResetMonitor(IGenericDevice genericDevice)
        {
            try
            {
                if (genericDevice != null)
                {

                    ClTrace.WriteLine("CGenericMonitor::ResetMonitor for {0}:{1}", m_domain.Name, genericDevice.m_Device);
                    genericDevice.ResetMonitor();
                }
                else
                    return EError.EE_BadParameter;
            }
            catch (Exception e)
            {
                writeException(e, "ResetMonitor", genericDevice.m_Device);
                return EError.EE_Fail;
            }
            return EError.EE_Ok;
        }
        /// <summary>
        /// Web start under lock(this). An unknown number creates an ESD_Operator device; a known
        /// one reloads its properties. Monitoring starts when the device is new or
        /// m_bAutoResetMonitor is set. The current error is then sent to web clients, and an
        /// existing error-free device resends its CCos so the client receives the calls in
        /// progress. The client address, port and alert type are only traced.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError WebStartCTIMonitor(string szApp, string szDevice, string szIpClient, int iPort, int iAlertType)
        {
            bool createDevice = false;
            lock (this)
            {
                try
                {
                    ClTrace.WriteLine("CGenericMonitor::WebStartCTIMonitor for {0} from app {1} device {2} wanDevice {3}:{4}", m_domain.Name, szApp, szDevice, szIpClient, iPort);
                    IGenericDevice genericDevice = (IGenericDevice)Devices[szDevice];
                    if (null == genericDevice)
                    {
                        CGenericApplication application = new CGenericApplication((IGenericMonitor)this, m_genericEventProvider);
                        genericDevice = Devices.createDevice(szDevice, m_domain, EServiceDeviceType.ESD_Operator, ref application);
                        createDevice = true;
                    }
                    else
                        genericDevice.getMyProperties();

                    if (m_autoResetConnection)
                        genericDevice.ResetConnections();

                    if (createDevice || m_bAutoResetMonitor)
                    {
                        ((IGenericMonitor)this).StartMonitor(genericDevice);
                    }
                    genericDevice.WebClientSendServerErrorEvent(genericDevice.m_LastError);
                    if (!createDevice && genericDevice.m_LastError == EServerError.ESE_ErrorNone)
                        (genericDevice as CGenericDevice).sendGenericEvent((genericDevice as CGenericDevice).genericCCos);
                    // Voice-mail notice, only for the IC application when m_VMTWSFIRST is false
                    // and messages are waiting. A count of 1 sends the singular text; a count of 3
                    // sends "You have 3 voice messages".
                    if (!genericDevice.m_VMTWSFIRST && genericDevice.m_vmNumberOfMessage > 0 && szApp == "IC")
                    {
                        if (genericDevice.m_vmNumberOfMessage == 1)
                            genericDevice.m_genericApplication.m_genericEventProvider.sendGenericEvent(new CGenericEvent(EEventType.EET_MAILBOX_CHANGED, genericDevice.m_UserGuid, genericDevice.m_DeviceGuid, genericDevice.m_Device, "You'have one new voice message :-)"), true);
                        else
                        {
                            genericDevice.m_genericApplication.m_genericEventProvider.sendGenericEvent(new CGenericEvent(EEventType.EET_MAILBOX_CHANGED, genericDevice.m_UserGuid, genericDevice.m_DeviceGuid, genericDevice.m_Device, "You have " + genericDevice.m_vmNumberOfMessage.ToString() + " voice messages"), true);
                        }
                    }
                    return EError.EE_NotSupported;
                }
                catch (Exception e)
                {
                    writeException(e, "WebStartCTIMonitor", szDevice);
                    return EError.EE_Fail;
                }
            }
        }

        /// <summary>
        /// Web start with a broader restart rule than the five-argument form. Monitoring restarts
        /// when the device is new, m_bAutoResetMonitor is set, the device speaks SIP, it is an
        /// admin device, or it carries any error. Otherwise only its error state and starting
        /// snapshot are sent; for example, an existing error-free non-SIP operator device with auto
        /// reset off is not restarted. A disabled user gets EE_BadParameter, after the device has
        /// already been created or refreshed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError WebStartCTIMonitor(string szApp, string szDevice)
        {
            bool createDevice = false;
            lock (this)
            {
                try
                {
                    ClTrace.WriteLine("WebStartCTIMonitor: for {0} from app {1} device {2}", m_domain.Name, szApp, szDevice);
                    IGenericDevice genericDevice = (IGenericDevice)Devices[szDevice];
                    if (null == genericDevice)
                    {
                        CGenericApplication application = new CGenericApplication((IGenericMonitor)this, m_genericEventProvider);
                        genericDevice = Devices.createDevice(szDevice, m_domain, EServiceDeviceType.ESD_Operator, ref application);
                        createDevice = true;
                    }
                    else
                        genericDevice.getMyProperties();

                    if (m_autoResetConnection)
                        genericDevice.ResetConnections();

                    // Dereferenced right away, so the device must be a CGenericDevice.
                    var device = genericDevice as CGenericDevice;
                    if (!device.m_UserEnabled)
                    {
                        ClTrace.WriteLine("WebStartCTIMonitor: User or Device is disabled - so we send error as result");
                        return EError.EE_BadParameter;
                    }
                    else if (createDevice || m_bAutoResetMonitor ||
                        genericDevice.m_ProtocolType == EProtocol.EP_SipProto ||
                        genericDevice.m_DeviceType == EServiceDeviceType.ESD_Admin ||
                        genericDevice.m_LastError != EServerError.ESE_ErrorNone)
                    {
                        // ici on ne demarre plus pareil si SIP ou pas sip
                        // comportement par defaut le device du loggon est automatique demarre via le Start general param monitor no on the way
                        // SIP: pas de demarrage monito SIP automatique, attente que le technicien groupe son device SIP ou pas
                        currentStartMonitor = genericDevice.m_Device;
                        ((IGenericMonitor)this).StartMonitor(genericDevice);
                    }
                    else
                    {
                        device.WebClientSendServerErrorEvent(device.m_LastError);
                        if (genericDevice.m_LastError == EServerError.ESE_ErrorNone)            
                           device.sendGenericEventWhenStarting(device.genericCCos);
                    }
                    device.m_autoAnswserPickupCall = m_bAutoAnswserPickupCall;
                    // ESE_NoEnoughSecurityThreads after the step above triggers one more reset and
                    // start.
                    if (genericDevice.m_LastError == EServerError.ESE_NoEnoughSecurityThreads)
                    {
                        genericDevice.ResetConnections();
                        ((IGenericMonitor)this).StartMonitor(genericDevice);
                    }
                    if (!genericDevice.m_VMTWSFIRST && genericDevice.m_vmNumberOfMessage > 0 && szApp == "IC")
                    {
                        if (genericDevice.m_vmNumberOfMessage == 1)
                            genericDevice.m_genericApplication.m_genericEventProvider.sendGenericEvent(new CGenericEvent(EEventType.EET_MAILBOX_CHANGED, genericDevice.m_UserGuid, genericDevice.m_DeviceGuid, genericDevice.m_Device, "You'have one new voice message :-)"), true);
                        else
                        {
                            genericDevice.m_genericApplication.m_genericEventProvider.sendGenericEvent(new CGenericEvent(EEventType.EET_MAILBOX_CHANGED, genericDevice.m_UserGuid, genericDevice.m_DeviceGuid, genericDevice.m_Device, "You have " + genericDevice.m_vmNumberOfMessage.ToString() + " voice messages"), true);
                        }
                    }
                }
                catch (Exception e)
                {
                    writeException(e, "WebStartCTIMonitor", szDevice);
                    return EError.EE_Fail;
                }
            }
            return EError.EE_Ok;
        }
        
        //Overload methode of WebStartCTIMonitor. Instead of whole monitoring provider,
        //start the monitoring of provided user device
        //It's made to manage user enabling/disabling from admin's medias (HTTP, WEBSERVICES...) status
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError WebStartCTIMonitorUserOneDevice(CContact user, CDevice device)
        {
            // Starts one device of a user. A null user, or a user whose UserInfos say disabled,
            // gets EE_BadParameter before any device work. A number found in virtualSipDevice is
            // removed there, and once the device is found or created its virtual SIP registration
            // is unset. The start rule and the security-thread retry match the two-argument
            // WebStartCTIMonitor. This form also copies m_bAutoClearedOnDisconnect and sends
            // voice-mail notices for any application. It takes no lock of its own.
            bool createDevice = false;
            if (user == null || (user.IsUser && user.UserInfos != null && !user.UserInfos.Enabled))
            {
                ClTrace.WriteLine("WebStartCTIMonitor: User or Device is disabled - so we send error as result");
                return EError.EE_BadParameter;
            }

            ClTrace.WriteLine("WebStartCTIMonitorUserOneDevice: " + user.UserInfos.Username + " begins");
            try
            {
                IGenericDevice genericDevice = null;
                bool newmodelSIP = false;

                ClTrace.WriteLine("WebStartCTIMonitorUserOneDevice: {0} needs to register virtual SIP", user.UserInfos.Username);
                if (virtualSipDevice != null && virtualSipDevice.Contains(device.Number))
                {
                    virtualSipDevice.Remove(device.Number);
                    newmodelSIP = true;
                }

                genericDevice = (IGenericDevice)Devices[device.Number];
                if (null == genericDevice)
                {
                    ClTrace.WriteLine("WebStartCTIMonitorUserOneDevice: " + user.UserInfos.Username + " creation of device");
                    CGenericApplication application = new CGenericApplication((IGenericMonitor)this, m_genericEventProvider);
                    // Uses the user-and-device overload of createDevice, unlike the number-only
                    // creations elsewhere.
                    genericDevice = Devices.createDevice(user, device, m_domain, ref application);
                    createDevice = true;
                }
                else
                {
                    ClTrace.WriteLine("WebStartCTIMonitorUserOneDevice: " + user.UserInfos.Username + " device already exist");
                    genericDevice.getMyProperties();
                }

                ClTrace.WriteLine("WebStartCTIMonitorUserOneDevice: " + user.UserInfos.Username + " properties messages fetched from db");
                if (m_autoResetConnection)
                    genericDevice.ResetConnections();

                var dev = (genericDevice as CGenericDevice);
                if (newmodelSIP && dev != null)
                    dev.UnsetVirtualSipRegister();

                if (createDevice || m_bAutoResetMonitor ||
                    genericDevice.m_ProtocolType == EProtocol.EP_SipProto ||
                    genericDevice.m_DeviceType == EServiceDeviceType.ESD_Admin ||
                    genericDevice.m_LastError != EServerError.ESE_ErrorNone)
                {
                    // ici on ne demarre plus pareil si SIP ou pas sip
                    // comportement par defaut le device du loggon est automatique demarre via le Start general param monitor no on the way
                    // SIP: pas de demarrage monito SIP automatique, attente que le technicien groupe son device SIP ou pas
                    ClTrace.WriteLine("WebStartCTIMonitorUserOneDevice: " + user.UserInfos.Username + " monitor is about to start");
                    currentStartMonitor = genericDevice.m_Device;
                    ((IGenericMonitor)this).StartMonitor(genericDevice);
                }
                else
                {
                    ClTrace.WriteLine("WebStartCTIMonitorUserOneDevice: " + user.UserInfos.Username + " monitor already running");
                    dev.WebClientSendServerErrorEvent(dev.m_LastError);
                    if (genericDevice.m_LastError == EServerError.ESE_ErrorNone)
                        dev.sendGenericEventWhenStarting(dev.genericCCos);
                }
                dev.m_autoAnswserPickupCall = m_bAutoAnswserPickupCall;
                dev.m_autoClearedOnDisconnect = m_bAutoClearedOnDisconnect;
                if (genericDevice.m_LastError == EServerError.ESE_NoEnoughSecurityThreads)
                {
                    genericDevice.ResetConnections();
                    ((IGenericMonitor)this).StartMonitor(genericDevice);
                }

                if (!genericDevice.m_VMTWSFIRST && genericDevice.m_vmNumberOfMessage > 0)
                {
                    if (genericDevice.m_vmNumberOfMessage == 1)
                        genericDevice.m_genericApplication.m_genericEventProvider.sendGenericEvent(new CGenericEvent(EEventType.EET_MAILBOX_CHANGED, genericDevice.m_UserGuid, genericDevice.m_DeviceGuid, genericDevice.m_Device, "You'have one new voice message :-)"), true);
                    else
                        genericDevice.m_genericApplication.m_genericEventProvider.sendGenericEvent(new CGenericEvent(EEventType.EET_MAILBOX_CHANGED, genericDevice.m_UserGuid, genericDevice.m_DeviceGuid, genericDevice.m_Device, "You have " + genericDevice.m_vmNumberOfMessage.ToString() + " voice messages"), true);

                }
            }
            catch (Exception e)
            {
                writeException(e, "WebStartCTIMonitorUserOneDevice", device.Number);
                return EError.EE_Fail;
            }
            ClTrace.WriteLine("WebStartCTIMonitorUserOneDevice: " + user.UserInfos.Username + " ends");
            return EError.EE_Ok;
        }
        
        
        // a mettre en overload dans les classes specialisees
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError WebStartCTIMonitorByToken(string tokenGuid, string szApp)
        {
            // Resolves the token to a contact and starts each of its devices in turn, ignoring the
            // per-device results. Monitor.TryEnter waits at most 500 ms for the lock(this)
            // monitor, and the work runs whether or not it was obtained. Monitor.Exit is called
            // only when it was, because exiting an unheld monitor throws
            // SynchronizationLockException. An unknown token leaves contact null and still returns
            // EE_Ok; only an exception that escapes returns EE_Fail.
            ClTrace.WriteLine("WebStartCTIMonitorByToken: for {0} App {1} token {2} ", m_domain.Name, szApp, tokenGuid);
            // fix bad handling race condition
            bool bLockTaken = Monitor.TryEnter(this, 500); // 500 ms
            try
            {
                ClTrace.WriteLine("WebStartCTIMonitorByToken: for {0} from app {1} token {2} ", m_domain.Name, szApp, tokenGuid);
                //trouver le user
                CContact contact = CContext.Controllers.Tokens.GetUserByToken(tokenGuid, true);
                
                if (contact != null)
                {
                    foreach (CDevice device in contact.Devices)
                    {
                        WebStartCTIMonitorUserOneDevice(contact, device);
                    }
                }
            }
            catch (Exception error)
            {
                writeException(error, "WebStartCTIMonitorByToken", tokenGuid);
                if (bLockTaken == true)
                    Monitor.Exit(this);
                return EError.EE_Fail;
            }
            // fix bad handling race condition
            if (bLockTaken == true)
                Monitor.Exit(this); // 500 ms

            ClTrace.WriteLine("WebStartCTIMonitorByToken: for {0} from app {1} token {2} Done", m_domain.Name, szApp, tokenGuid);
            return EError.EE_Ok;
        }

        /// <summary>
        /// Detaches one web client, identified by application, address and port, from a known
        /// device. Monitoring of the device itself continues. An unknown device gives
        /// EE_BadParameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError WebStopVTIMonitor(string szApp, string szDevice, string szIpClient, int iPort)
        {
            lock (this)
            {
                try
                {
                    ClTrace.WriteLine("WebStopCTIMonitor: for {0} from app {1} device {2} wanDevice {3}:{4}", m_domain.Name, szApp, szDevice, szIpClient, iPort);
                    IGenericDevice genericDevice = (IGenericDevice)Devices[szDevice];
                    if (null != genericDevice)
                    {
                        genericDevice.m_WebClients.Delete(szApp, szIpClient, iPort);
                    }
                    else
                    {
                        return EError.EE_BadParameter;
                    }
                }
                catch (Exception e)
                {
                    writeException(e, "WebStopCTIMonitor", szDevice);
                    return EError.EE_Fail;
                }
            }
            return EError.EE_Ok;
        }

        /// <summary>
        /// Under lock(this), checks only that the device is known: EE_BadParameter when it is not,
        /// EE_Ok otherwise.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError WebStopCTIMonitor(string szApp, string szDevice)
        {
            lock (this)
            {
                try
                {
                    ClTrace.WriteLine("WebStopCTIMonitor: for {0} from app {1} device {2}", m_domain.Name, szApp, szDevice);
                    IGenericDevice genericDevice = (IGenericDevice)Devices[szDevice];
                    if (null == genericDevice)
                    {
                        return EError.EE_BadParameter;
                    }
                }
                catch (Exception e)
                {
                    writeException(e, "WebStopCTIMonitor", szDevice);
                    return EError.EE_Fail;
                }
            }
            return EError.EE_Ok;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError WebStopCTIMonitorUserOneDevice(CContact user, CDevice device)
        {
            // Stops one device of a user through StopMonitor(string), which needs ESS_RUNNING and
            // removes the device from Devices, so a later start creates it again. A null user
            // gives EE_BadParameter; the user's enabled flag is not consulted here.
            EError error = EError.EE_Ok;
            if (user == null)
            {
                ClTrace.WriteLine("WebStopCTIMonitorUserOneDevice: User is null - so we send error as result");
                return EError.EE_BadParameter;
            }

            ClTrace.WriteLine("WebStopCTIMonitorUserOneDevice: " + user.UserInfos.Username + " begins");
            try
            {
                error = StopMonitor(device.Number);
            }
            catch (Exception e)
            {
                writeException(e, "WebStopCTIMonitorUserOneDevice", device.Number);
                error = EError.EE_Fail;
            }
            ClTrace.WriteLine("WebStopCTIMonitorUserOneDevice: " + user.UserInfos.Username + " ends");
            return error;
        }


        // a mettre en overload dans les classes specialisees
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError WebStopCTIMonitorByToken(string tokenGuid, string szApp)
        {
            // Token-based stop using the same 500 ms TryEnter pattern as
            // WebStartCTIMonitorByToken. Each device of the contact goes through
            // WebStopCTIMonitorUserOneDevice and the individual results are dropped.
            ClTrace.WriteLine("WebStopCTIMonitorByToken: for {0} from app {1} token {2} ", m_domain.Name, szApp, tokenGuid);
            bool bLockTaken = Monitor.TryEnter(this, 500); // 500 ms
            try
            {
                ClTrace.WriteLine("WebStopCTIMonitorByToken: for {0} from app {1} token {2} ", m_domain.Name, szApp, tokenGuid);
                //trouver le user
                CContact contact = CContext.Controllers.Tokens.GetUserByToken(tokenGuid, true);
                
                if (contact != null)
                {
                    foreach (CDevice device in contact.Devices)
                    {
                        WebStopCTIMonitorUserOneDevice(contact, device);
                    }
                }
            }
            catch (Exception error)
            {
                writeException(error, "WebStopCTIMonitorByToken", tokenGuid);
                if (bLockTaken == true)
                    Monitor.Exit(this);
                return EError.EE_Fail;
            }
            // fix bad handling race condition
            if (bLockTaken == true)
                Monitor.Exit(this); // 500 ms

            ClTrace.WriteLine("WebStopCTIMonitorByToken: for {0} from app {1} token {2} Done", m_domain.Name, szApp, tokenGuid);
            return EError.EE_Ok;
        }
        /// <summary>
        /// Resets a known device's monitoring under lock(this), once the monitor is ESS_RUNNING. It
        /// returns EE_NotStarted before that and EE_BadParameter for an unknown number.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError WebResetDeviceMonitor(string szDevice)
        {
            lock (this)
            {
                try
                {
                    ClTrace.WriteLine("WebResetDeviceMonitor: for {0} device {1}", m_domain.Name, szDevice);
                    if (m_Status != EServerStatus.ESS_RUNNING)
                    {
                        return EError.EE_NotStarted;
                    }
                    IGenericDevice genericDevice = (IGenericDevice)Devices[szDevice];
                    if (null != genericDevice)
                    {
                        genericDevice.ResetMonitor();
                    }
                    else
                    {
                        return EError.EE_BadParameter;
                    }
                }
                catch (Exception e)
                {
                    writeException(e, "WebResetDeviceMonitor", szDevice);
                    return EError.EE_Fail;
                }
            }
            return EError.EE_Ok;
        }
        //Overload methode of WebResetCTIMonitor. Instead of whole monitoring provider,
        //Reset the monitoring of provided user device
        //It's made to manage user enabling/disabling from admin's medias (HTTP, WEBSERVICES...) status
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError WebResetCTIMonitorUserOneDevice(CContact user, CDevice device)
        {
            // Resets one device of a user through ResetMonitor(string). Unlike the stop path, the
            // device stays in Devices.
            EError error = EError.EE_Ok;
            if (user == null)
            {
                ClTrace.WriteLine("WebResetCTIMonitorUserOneDevice: User is null - so we send error as result");
                return EError.EE_BadParameter;
            }

            ClTrace.WriteLine("WebResetCTIMonitorUserOneDevice: " + user.UserInfos.Username + " begins");
            try
            {
                error = ResetMonitor(device.Number);
            }
            catch (Exception e)
            {
                writeException(e, "WebResetCTIMonitorUserOneDevice", device.Number);
                error = EError.EE_Fail;
            }
            ClTrace.WriteLine("WebResetCTIMonitorUserOneDevice: " + user.UserInfos.Username + " ends");
            return error;
        }

        // a mettre en overload dans les classes specialisees
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError WebResetCTIMonitorByToken(string tokenGuid, string szApp)
        {
            // Token-based reset using the same TryEnter pattern. Each device of the contact goes
            // through WebResetCTIMonitorUserOneDevice, with results ignored.
            ClTrace.WriteLine("WebResetCTIMonitorByToken: for {0} from app {1} token {2} ", m_domain.Name, szApp, tokenGuid);
            bool bLockTaken = Monitor.TryEnter(this, 500); // 500 ms
            try
            {
                ClTrace.WriteLine("WebResetCTIMonitorByToken: for {0} from app {1} token {2} ", m_domain.Name, szApp, tokenGuid);
                //trouver le user
                CContact contact = CContext.Controllers.Tokens.GetUserByToken(tokenGuid, true);
                
                if (contact != null)
                {
                    foreach (CDevice device in contact.Devices)
                    {
                        WebResetCTIMonitorUserOneDevice(contact, device);
                    }
                }
            }
            catch (Exception error)
            {
                writeException(error, "WebResetCTIMonitorByToken", tokenGuid);
                if (bLockTaken == true)
                    Monitor.Exit(this);
                return EError.EE_Fail;
            }
            // fix bad handling race condition
            if (bLockTaken == true)
                Monitor.Exit(this); // 500 ms

            ClTrace.WriteLine("WebResetCTIMonitorByToken: for {0} from app {1} token {2} Done", m_domain.Name, szApp, tokenGuid);
            return EError.EE_Ok;
        }

        /// <summary>
        /// While the monitor is ESS_RUNNING, stops a known device and removes it under its own
        /// number. After the removal, the next web start takes the creation branch and starts the
        /// device afresh.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError StopMonitor(string genericDevice)
        {
            ClTrace.WriteLine("CGenericMonitor::StopMonitor for {0}", genericDevice);
            try
            {
                if (m_Status != EServerStatus.ESS_RUNNING)
                {
                    return EError.EE_NotStarted;
                }
                IGenericDevice device = (IGenericDevice)Devices[genericDevice];
                if (null != device)
                {
                    device.StopMonitor();
                    Devices.Remove(device.m_Device);
                }
                else
                {
                    return EError.EE_BadParameter;
                }
            }
            catch (Exception e)
            {
                writeException(e, "StopMonitor", genericDevice);
                return EError.EE_Fail;
            }
            return EError.EE_Ok;
        }

        /// <summary>
        /// Resets a known device while ESS_RUNNING, keeping it in Devices.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError ResetMonitor(string genericDevice)
        {
            ClTrace.WriteLine("CGenericMonitor::ResetMonitor for {0}", genericDevice);
            try
            {
                if (m_Status != EServerStatus.ESS_RUNNING)
                {
                    return EError.EE_NotStarted;
                }
                IGenericDevice device = (IGenericDevice)Devices[genericDevice];
                if (null != device)
                {
                    device.ResetMonitor();
                }
                else
                {
                    return EError.EE_BadParameter;
                }
            }
            catch (Exception e)
            {
                writeException(e, "ResetMonitor", genericDevice);
                return EError.EE_Fail;
            }
            return EError.EE_Ok;
        }

        /// <summary>
        /// Returns the device for a number, creating an ESD_Operator device when unknown; bStart
        /// tells the caller whether it was just created. On an exception bStart is false. The
        /// result is then null if creation failed, or the existing device if reloading its
        /// properties failed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IGenericDevice CreateLCSDevice(string szDevice, ref bool bStart)
        {
            IGenericDevice genericDevice = null;
            lock (this)
            {
                try
                {
                    bStart = false;
                    genericDevice = (IGenericDevice)Devices[szDevice];
                    if (null == genericDevice)
                    {
                        CGenericApplication application = new CGenericApplication((IGenericMonitor)this, m_genericEventProvider);
                        genericDevice = Devices.createDevice(szDevice, m_domain, EServiceDeviceType.ESD_Operator, ref application);
                        bStart = true;
                    }
                    else
                        genericDevice.getMyProperties();
                }
                catch (Exception e)
                {
                    writeException(e, "CreateLCSDevice", szDevice);
                    bStart = false;
                }
            }
            return genericDevice;
        }

        /// <summary>
        /// For a known device not yet listed: prepares virtual SIP, pauses 500 ms while still
        /// holding lock(this), then records the number. An unknown or already listed device is left
        /// alone and EE_Ok returned. virtualSipDevice must exist; StartVirtualSipRegisterThread
        /// creates it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError WebRegisterVirtualSip(string szApp, string szDevice)
        {
            lock (this)
            {
                try
                {
                    ClTrace.WriteLine("CGenericMonitor::WebRegisterVirtualSip - For {0} from app {1} on device {2}", m_domain.Name, szApp, szDevice);
                    CGenericDevice device = (CGenericDevice)Devices[szDevice];
                    if (null != device && !virtualSipDevice.Contains(szDevice))
                    {
                        device.PrepareVirtualSipDevice(device);
                        Thread.Sleep(500);
                        virtualSipDevice.Add(szDevice);
                    }
                }
                catch (Exception e)
                {
                    writeException(e, "WebRegisterVirtualSip", szDevice);
                    return EError.EE_Fail;
                }
            }
            return EError.EE_Ok;
        }

        /// <summary>
        /// Removes the number from the virtual SIP list when present, then unregisters a known
        /// device. A device that is not a CGenericDevice makes the as cast null, and the call ends
        /// in EE_Fail.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError WebUnRegisterVirtualSip(string szApp, string szDevice)
        {
            lock (this)
            {
                try
                {
                    ClTrace.WriteLine("CGenericMonitor::WebUnRegisterVirtualSip - For {0} from app {1} on device {2}", m_domain.Name, szApp, szDevice);
                    if (virtualSipDevice != null && virtualSipDevice.Contains(szDevice))
                    {
                        virtualSipDevice.Remove(szDevice);
                    }
                    IGenericDevice genericDevice = (IGenericDevice)Devices[szDevice];
                    if (null != genericDevice)
                    {
                        (genericDevice as CGenericDevice).UnRegisterVirtualSip();
                    }
                }
                catch (Exception e)
                {
                    writeException(e, "WebUnRegisterVirtualSip", szDevice);
                    return EError.EE_Fail;
                }
            }
            return EError.EE_Ok;
        }

        #region virtual SIP
        /// <summary>
        /// Starts the registration thread once, creating the virtual SIP list first when needed; a
        /// start failure is only logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartVirtualSipRegisterThread()
        {
            if (m_thVirtualSipDeviceRegister != null)
                return;

            ClTrace.WriteLine("CGenericMonitor::StartVirtualSipRegisterThread()");
            if (virtualSipDevice == null)
            {
                virtualSipDevice = new List<string>();
            }
            try
            {
                m_thVirtualSipDeviceRegister = new Thread(new ThreadStart(VirtualSipRegisterThread));
                m_thVirtualSipDeviceRegister.IsBackground = true;
                m_thVirtualSipDeviceRegister.Start();
            }
            catch (Exception e)
            {
                CLogger.Error(e, true);
            }
        }

        /// <summary>
        /// Runs a single pass. After one minute it sets the virtual SIP registration of each listed
        /// device still present in Devices, one second apart, then the thread ends. With three
        /// listed numbers, the registrations happen about 60, 61 and 62 s after start. GetRange
        /// copies the list first, because a List&lt;T&gt; enumerator throws
        /// InvalidOperationException if the web methods add or remove numbers during the pass.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void VirtualSipRegisterThread()
        {
            CLogger.Info("CGenericMonitor::VirtualSipRegisterThread start, virtual sip devices count={0}", virtualSipDevice.Count);
            Thread.Sleep(1 * 60 * 1000); // One minute between each register
            
            foreach (var deviceNumber in virtualSipDevice.GetRange(0, virtualSipDevice.Count))
            {
                CGenericDevice device = Devices[deviceNumber] as CGenericDevice;
                if (device != null)
                {
                    device.SetVirtualSipRegister();
                    Thread.Sleep(1 * 1000); //1 seconds
                }
            }
        }
        #endregion

        #region Thread Monitoring
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartWatchDogCallThread()
        {
            // Reads two per-domain switches and starts a background thread for each one that is
            // on. The threads are not kept in fields, so Shutdown does not abort them. They end by
            // watching m_Status; the fake-call thread also ends at its call limit.
            bool monitored = CContext.Controllers.Parameters.GetValue<bool>(CDatabaseHeaders.m_WATCHDOGCALL, false, m_domain.Guid, "");
            bool fake = CContext.Controllers.Parameters.GetValue<bool>(CDatabaseHeaders.m_WATCHDOGCALLFAKECONNECTION, false, m_domain.Guid, "");
            if (monitored)
            {
                Thread thwatchdog = new Thread(new ThreadStart(WatchDogCallThread));
                thwatchdog.IsBackground = true;
                thwatchdog.Start();
            }
            if (fake)
            {
                Thread thmakefakecall = new Thread(new ThreadStart(WatchDogCallFakeConnectionThread));
                thmakefakecall.IsBackground = true;
                thmakefakecall.Start();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WatchDogCallFakeConnectionThread()
        {
            // Every 10 to 20 s (Random.Next excludes its upper bound, so 10000 to 19999 ms),
            // places a fake call from the configured device to the configured number, if that
            // device is in Devices. callcounter counts only calls actually placed. With maxcall 3,
            // the thread ends after the third placed call, about 30 to 60 s in if the device is
            // present throughout. With maxcall 0, it runs until m_Status becomes ESS_STOPPED.
            Random random = new Random();
            string fakenumbercalling = CContext.Controllers.Parameters.GetValue<string>(CDatabaseHeaders.m_WATCHDOGCALLNUMBERTOCALL, string.Empty, m_domain.Guid, "");
            string fakedevice = CContext.Controllers.Parameters.GetValue<string>(CDatabaseHeaders.m_WATCHDOGCALLFAKEDEVICE, string.Empty, m_domain.Guid, "");
            int maxcall = CContext.Controllers.Parameters.GetValue<int>(CDatabaseHeaders.m_WATCHDOGCALLFAKEMAXCALL, 0, m_domain.Guid, "");
            int callcounter = 0;
            while (m_Status != EServerStatus.ESS_STOPPED)
            {
                Thread.Sleep(random.Next(10000, 20000));

                lock (Devices.SyncRoot)
                {
                    if (Devices.Contains(fakedevice))
                    {
                        (Devices[fakedevice] as CGenericDevice).createFakeCall(fakenumbercalling);
                        callcounter++;
                    }
                }
                // maximum call set  to 0 no fake, or fake connection until device is successfully rechecked in
                // note that AVayaCC will call default directory to transfer call the end of directory
                // but may not send back rcy
                if (maxcall > 0 && callcounter >= maxcall)
                {
                    break;
                }                
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WatchDogCallThread()
        {
            // Spreads the watchdog calls over about a minute. The period is fixed once, at start,
            // from the number n of devices with m_WatchDogCall: iPeriod = 60 / (n + 1) * 1000,
            // with integer division. So n = 0 gives 60000 ms, n = 2 gives 20000 ms, n = 4 gives
            // 12000 ms and n = 60 gives 0. Devices added later do not change it.
            Random random = new Random();
            int iSleep = 1;
            foreach (CGenericDevice device in Devices.Values)
            {
                if (device.m_WatchDogCall)
                    iSleep++;
            }
            int iPeriod = 60 / iSleep * 1000;
            while (m_Status != EServerStatus.ESS_STOPPED)
            {
                Thread.Sleep(iPeriod);
                // Each round works on a copy of the list, so the watchdog calls and their 500 to
                // 999 ms gaps run without holding the device list. The copy requires Devices to be
                // a SortedList.
                SortedList so = new SortedList(Devices as SortedList);

                foreach (CGenericDevice device in so.Values)
                {
                    if (device.m_WatchDogCall)
                    {
                        device.WatchDogCall();
                        Thread.Sleep(random.Next(500, 1000));
                    }
                }
            }
        }

        #endregion
        #region PbxLink

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Disconnected(string guid)
        {
            // Handles the loss of one PBX link. Each device whose m_cpNumber equals the guid and
            // whose type is not ESD_None reports ESE_SocketDeconnected to its web clients, drops
            // its connections and keeps that error. That error is what ReconnectThread looks for.
            // Errors inside the loop are written out, and m_DisconnectedEvent is raised after the
            // lock is released.
            ClTrace.WriteLine("Monitor::Disconnected guid = {0}", guid);
            lock (Devices.SyncRoot)
            {
                // mettre a jour la liste des postes
                try
                {
                    foreach (DictionaryEntry de in Devices)
                    {
                        if (((IGenericDevice)de.Value).m_cpNumber == guid)
                        {
                            // Send the sockets at rest state
                            if ((((CGenericDevice)de.Value).m_DeviceType != EServiceDeviceType.ESD_None))
                            {
                                ((IGenericDevice)de.Value).WebClientSendServerErrorEvent(EServerError.ESE_SocketDeconnected);
                                ((IGenericDevice)de.Value).ResetConnections();
                                ((IGenericDevice)de.Value).m_LastError = EServerError.ESE_SocketDeconnected;
                            }
                        }
                    }
                }
                catch(Exception ex)
                {
                    writeException(ex, "Disconnected", "");
                }
            }
            if (m_DisconnectedEvent != null)
                m_DisconnectedEvent(guid);
        }
        #endregion

        #region Reconnect thread
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartReconnectThread()
        {
            // Starts the reconnect loop once; later calls return while the field is set.
            if (m_thReconnect != null)
                return;

            ClTrace.WriteLine("CGenericMonitor::StartReconnectThread()");
            try
            {
                m_thReconnect = new Thread(new ThreadStart(ReconnectThread));
                m_thReconnect.IsBackground = true;
                m_thReconnect.Start();
            }
            catch (Exception e)
            {
                CLogger.Error(e, true);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReconnectThread()
        {
            // After a first one-minute delay, and then once a minute during ESS_RUNNING, walks
            // Devices by index under Devices.SyncRoot. Devices busy with a watchdog action are
            // skipped. Those with ESE_SocketDeconnected or ESE_ThreadAbort are restored
            // (softphones), cleared (EPT_S50ML VHSIP) or restarted with StartMonitor. After a
            // restart, it waits up to 2 s for m_evtServiceCx, plus 500 ms for EPT_S50ROIP and
            // EPT_S09. The lock is held through these waits, so ten restarted devices can keep
            // other users of the list waiting 20 s or more.
            Thread.Sleep(60 * 1000);
            ClTrace.WriteLine("CGenericMonitor:ReconnectThread start");

            while ((m_thReconnect.ThreadState == System.Threading.ThreadState.Running) || (m_thReconnect.ThreadState == System.Threading.ThreadState.Background))
            {
                try
                {
                    if (m_Status == EServerStatus.ESS_RUNNING)
                    {
                        // cherche les statut disconnected
                        lock (Devices.SyncRoot)
                        {
                            for (int i = 0; i < Devices.Count; i++)
                            {
                                // ESS_STOPPED seen here ends the thread itself, not just the
                                // current pass.
                                if (m_Status == EServerStatus.ESS_STOPPED)
                                    return;
                                IGenericDevice genericDevice = ((IGenericDevice)((SortedList)Devices).GetByIndex(i));
                                if ((genericDevice.m_currentAction != EDeviceAction.EDA_WATCHDOGLOCAL) &&
                                    (genericDevice.m_currentAction != EDeviceAction.EDA_WATCHDOGMESSAGE))
                                {
                                    if (genericDevice.m_LastError == EServerError.ESE_SocketDeconnected ||
                                        genericDevice.m_LastError == EServerError.ESE_ThreadAbort)
                                    {
                                        //trouve le premier device a connecter
                                        if (genericDevice.m_cpNumber != null)
                                        {
                                            if (genericDevice.m_DeviceType == EServiceDeviceType.ESD_Softphone)
                                            {
                                                ((IGenericMonitor)this).RestoreSoftphoneMonitor(genericDevice.m_Device);
                                            }
                                            else if (genericDevice.m_DeviceType != EServiceDeviceType.ESD_None)
                                            {
                                                if (genericDevice.m_DeviceType == EServiceDeviceType.ESD_VHSIP && genericDevice.m_pbxType == EPbxType.EPT_S50ML)
                                                {
                                                    genericDevice.m_LastError = EServerError.ESE_ErrorNone;
                                                }
                                                else
                                                {
                                                    this.StartMonitor(genericDevice);
                                                    // Looking for device loggin into the pbx
                                                    m_evtServiceCx.WaitOne(2000, false);
                                                    if (genericDevice.m_pbxType == EPbxType.EPT_S50ROIP || genericDevice.m_pbxType == EPbxType.EPT_S09)
                                                    {
                                                        Thread.Sleep(500);
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Device without a link number. ESD_None devices are
                                            // skipped, others are restored or restarted. The wait
                                            // below applies only if the link number got set during
                                            // that start.
                                            if (genericDevice.m_DeviceType == EServiceDeviceType.ESD_Softphone)
                                            {
                                                ((IGenericMonitor)this).RestoreSoftphoneMonitor(genericDevice.m_Device);
                                            }
                                            else
                                            {
                                                if (genericDevice.m_DeviceType == EServiceDeviceType.ESD_None)
                                                {
                                                    continue;
                                                }
                                                this.StartMonitor(genericDevice);
                                            }
                                            if (genericDevice.m_cpNumber != null)
                                            {
                                                // Looking for device logging into the pbx
                                                m_evtServiceCx.WaitOne(2000, false);
                                                if (genericDevice.m_pbxType == EPbxType.EPT_S50ROIP || genericDevice.m_pbxType == EPbxType.EPT_S09)
                                                {
                                                    Thread.Sleep(500);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    ClTrace.WriteLine("Exception CGenericCIC::Checkden Error is {0}", e.Message);
                }
                // Pause between passes. Any exception in a pass is traced and the loop goes on.
                Thread.Sleep(60 * 1000);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RestartMonitoredDevice(string cpNumber)
        {
            // Restarts the devices of one provider (those whose provider m_Id equals cpNumber), or
            // every device when cpNumber is null. Non-softphones go through StartAdminMonitor with
            // no link filter; softphones go through RestoreSoftphoneMonitor. m_Status is
            // ESS_STARTED during the pass and ESS_RUNNING at the end, even after an error. A
            // status set to ESS_STOPPED by another thread is seen at the top of the next entry and
            // returns at once. Per-device exceptions are logged and the pass continues.
            ClTrace.WriteLine("CGenericMonitor::RestartMonitoredDevice cpNumber = {0}", cpNumber);
            try
            {
                lock (Devices.SyncRoot)
                {
                    try
                    {
                        EError error;
                        foreach (DictionaryEntry de in Devices)
                        {
                            if (m_Status == EServerStatus.ESS_STOPPED)
                                return;
                            m_Status = EServerStatus.ESS_STARTED;
                            try
                            {
                                IGenericDevice genericDevice = (IGenericDevice)de.Value;
                                // Clears any Set left over from an earlier device, so the wait
                                // below really waits, up to 2 s, for this device's signal.
                                m_evtServiceCx.Reset();
                                if ((cpNumber == null) ||
                                    (((CGenericDevice)de.Value).m_provider != null && cpNumber == ((CGenericDevice)de.Value).m_provider.m_Id))
                                {
                                    if (genericDevice.m_DeviceType != EServiceDeviceType.ESD_Softphone)
                                    {
                                        error = this.StartAdminMonitor((IGenericDevice)de.Value);
                                    }
                                    else
                                    {
                                        error = ((IGenericMonitor)this).RestoreSoftphoneMonitor(genericDevice.m_Device);
                                    }
                                    if (error == EError.EE_Ok)
                                    {
                                        // Sometimes the S05 answer its name it is always better to wait a little
                                        m_evtServiceCx.WaitOne(2000, false);
                                        if (genericDevice.m_pbxType == EPbxType.EPT_S50ROIP || genericDevice.m_pbxType == EPbxType.EPT_S09)
                                        {
                                            Thread.Sleep(500);
                                        }
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                CLogger.Error(e, true);
                                ClTrace.WriteLine("End of RestartMonitoredDevice");
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        writeException(e, "RestartMonitoredDevice", "");
                    }
                    m_Status = EServerStatus.ESS_RUNNING;
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e, true);
                ClTrace.WriteLine("End of RestartMonitor");
            }
        }
        #endregion


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SendMailOnProviderConnected(int id)
        {
            object gn = genericProvider[id];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SendMailOnProviderDisconnected(int id)
        {
            object gn = genericProvider[id];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError StopDeviceMonitor(string szDeviceGuid)
        {
            // Stops and removes every device whose m_DeviceGuid matches. Walking from the last
            // index down keeps removals from shifting entries not yet visited: with five entries,
            // removing index 3 leaves 0 to 2 in place. The result is that of the last stop
            // performed, or EE_Ok when nothing matched.
            EError error = EError.EE_Ok;
            try
            {
                ClTrace.WriteLine("StopDeviceMonitor called for device {0}", szDeviceGuid);

                lock (Devices.SyncRoot)
                {
                    for (int index = Devices.Count - 1; index >= 0; index--)
                    {
                        var d = (IGenericDevice)Devices.GetByIndex(index);
                        if (d.m_DeviceGuid == szDeviceGuid)
                        {
                            error = this.StopMonitor(d);
                            Devices.Remove(d.m_Device);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                writeException(e, "StopDeviceMonitor", string.Empty);
                return EError.EE_Fail;
            }
            return error;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError StopUserMonitor(string szUserGuid, bool update = false)
        {
            // Stops and removes the devices of a user, walking backwards like StopDeviceMonitor.
            // With update true, a device is kept when the user, read again from the database,
            // still lists its number and has a device whose PbxLinkGuid is empty or equals the
            // device's m_cpNumber ignoring case. The first device that fails this test clears
            // update. From then on, the user's remaining devices are stopped without the database
            // check.
            EError error = EError.EE_Ok;
            try
            {
                ClTrace.WriteLine("StopUserMonitor called for user {0}", szUserGuid);

                lock (Devices.SyncRoot)
                {
                    for (int index = Devices.Count - 1; index >= 0; index--)
                    {
                        var d = (IGenericDevice)Devices.GetByIndex(index);
                        if (d.m_UserGuid == szUserGuid)
                        {
                            if (update)
                            {
                                var user = CContext.Database.Queryable<CContact>().FirstOrDefault(u => u.Guid == szUserGuid);
                                if (user != null && user.Devices != null && user.Devices.Count > 0 && user.Devices.Any(cd => cd.Number == d.m_Device) && user.Devices.Any(cd => string.IsNullOrEmpty(cd.PbxLinkGuid) || cd.PbxLinkGuid.ToLower() == d.m_cpNumber.ToLower()))
                                {
                                    // Ne rien faire si le device reste dans la liste des devices de l'utilisateur
                                    continue;
                                }
                                else
                                {
                                    update = false;
                                }
                            }
                            if (!update)
                            {
                                error = this.StopMonitor(d);
                                Devices.Remove(d.m_Device);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                writeException(e, "StopUserMonitor", string.Empty);
                return EError.EE_Fail;
            }
            return error;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError StartSupervisorMonitor(string szDevice, string intercomGuid, EServiceDeviceType deviceType)
        {
            // Creates the device with the requested type when unknown, otherwise reloads its
            // properties. In both cases it tags the device with the intercom guid, which
            // StopSupervisorMonitor matches later. Only a newly created device is started.
            bool createDevice = false;
            lock (this)
            {
                try
                {
                    ClTrace.WriteLine("StartSupervisorMonitor for device = {0}", szDevice);

                    IGenericDevice genericDevice = (IGenericDevice)Devices[szDevice];
                    if (null == genericDevice)
                    {
                        CGenericApplication application = new CGenericApplication((IGenericMonitor)this, m_genericEventProvider);
                        genericDevice = Devices.createDevice(szDevice, m_domain, deviceType, ref application);
                        createDevice = true;
                    }
                    else
                        genericDevice.getMyProperties();

                    genericDevice.supervisorGuid = intercomGuid;
                    if (createDevice)
                        ((IGenericMonitor)this).StartMonitor(genericDevice);
                }
                catch (Exception e)
                {
                    writeException(e, "StartSupervisorMonitor", szDevice);
                    return EError.EE_Fail;
                }
            }
            return EError.EE_Ok;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError StopSupervisorMonitor(string szIntercomGuid)
        {
            // Stops and removes every device tagged with this intercom guid, walking backwards as
            // the other removal loops do. It returns the last stop's result.
            EError error = EError.EE_Ok;
            try
            {
                ClTrace.WriteLine("StopSupervisorMonitor called for device {0}", szIntercomGuid);

                lock (Devices.SyncRoot)
                {
                    for (int index = Devices.Count - 1; index >= 0; index--)
                    {
                        var d = (IGenericDevice)Devices.GetByIndex(index);
                        if (d.supervisorGuid == szIntercomGuid)
                        {
                            error = this.StopMonitor(d);
                            Devices.Remove(d.m_Device);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                writeException(e, "StopSupervisorMonitor", string.Empty);
                return EError.EE_Fail;
            }
            return error;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError StartSIPMonitorForMSR(string szApp, string szDevice)
        {
            // Creates an ESD_SIPMSR device for an unknown number and starts it through
            // StartMonitorOnly. An existing device only reloads its properties and is not started.
            bool createDevice = false;
            lock (this)
            {
                try
                {
                    ClTrace.WriteLine("StartSIPMonitorForMSR for device = {0}", szDevice);

                    IGenericDevice genericDevice = (IGenericDevice)Devices[szDevice];
                    if (null == genericDevice)
                    {
                        CGenericApplication application = new CGenericApplication((IGenericMonitor)this, m_genericEventProvider);
                        genericDevice = Devices.createDevice(szDevice, m_domain, EServiceDeviceType.ESD_SIPMSR, ref application);
                        createDevice = true;
                    }
                    else
                        genericDevice.getMyProperties();
                    if (createDevice == true)
                        ((IGenericMonitor)this).StartMonitorOnly(genericDevice);
                }
                catch (Exception e)
                {
                    writeException(e, "StartSIPMonitorForMSR", szDevice);
                    return EError.EE_Fail;
                }
            }
            return EError.EE_Ok;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError WebStartSupervisorMonitor(string szApp, string szDevice, string szAlertIp, int iAlertPort, int iAlertType)
        {
            lock (this)
            {
                try
                {
                    ClTrace.WriteLine("WebStartSupervisorMonitor: for {0} device {1} alertIp {2} alertPort {3}", m_domain.Name, szDevice, szAlertIp, iAlertPort);
                }
                catch (Exception e)
                {
                    writeException(e, "WebStartSupervisorMonitor", szDevice);
                    return EError.EE_Fail;
                }
            }
            return EError.EE_Ok;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError WebStopSupervisorMonitor(string szApp, string szDevice, string szIpClient, int iPort)
        {
            lock (this)
            {
                try
                {
                    ClTrace.WriteLine("WebStopSupervisorMonitor: for {0} device {1} alertIp {2} alertPort {3}", m_domain.Name, szDevice, szIpClient, iPort);
                }
                catch (Exception e)
                {
                    writeException(e, "WebStartSupervisorMonitor", szDevice);
                    return EError.EE_Fail;
                }
            }
            return EError.EE_Ok;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError StartQueueMonitor(string szDevice, string queueGuid, EServiceDeviceType deviceType)
        {
            // Binds a device to a queue; only ESD_Operator and ESD_Softphone requests do anything,
            // and any other type returns EE_Ok untouched. An existing operator device is switched
            // to ESD_Operator. Both branches store queueGuid and use it as m_UserGuid when the
            // device has none. New devices are started, except EPT_S50ML operator devices, which
            // only get their error cleared.
            bool createDevice = false;
            lock (this)
            {
                try
                {
                    ClTrace.WriteLine("StartQueueMonitor for device = {0}", szDevice);

                    if (deviceType == EServiceDeviceType.ESD_Operator)
                    {
                        IGenericDevice genericDevice = (IGenericDevice)Devices[szDevice];
                        if (null == genericDevice)
                        {
                            CGenericApplication application = new CGenericApplication((IGenericMonitor)this, m_genericEventProvider);
                            genericDevice = Devices.createDevice(szDevice, m_domain, EServiceDeviceType.ESD_Operator, ref application);
                            createDevice = true;
                        }
                        else
                        {
                            genericDevice.m_DeviceType = EServiceDeviceType.ESD_Operator;
                            genericDevice.getMyProperties();
                        }
                        genericDevice.queueGuid = queueGuid;
                        if (genericDevice.m_UserGuid == null)
                            genericDevice.m_UserGuid = queueGuid;
                        if (genericDevice.m_pbxType != EPbxType.EPT_S50ML)
                        {
                            if (createDevice)
                                ((IGenericMonitor)this).StartMonitor(genericDevice);
                        }
                        else
                            genericDevice.m_LastError = EServerError.ESE_ErrorNone;
                    }
                    else if (deviceType == EServiceDeviceType.ESD_Softphone)
                    {
                        IGenericDevice genericDevice = (IGenericDevice)Devices[szDevice];
                        if (null == genericDevice)
                        {
                            CGenericApplication application = new CGenericApplication((IGenericMonitor)this, m_genericEventProvider);
                            genericDevice = Devices.createDevice(szDevice, m_domain, EServiceDeviceType.ESD_Softphone, ref application);
                            createDevice = true;
                        }
                        else
                            genericDevice.getMyProperties();
                        genericDevice.queueGuid = queueGuid;
                        if (genericDevice.m_UserGuid == null)
                            genericDevice.m_UserGuid = queueGuid;
                        if (createDevice)
                            ((IGenericMonitor)this).StartMonitor(genericDevice);
                    }
                }
                catch (Exception e)
                {
                    writeException(e, "StartQueueMonitor", szDevice);
                    return EError.EE_Fail;
                }
            }
            return EError.EE_Ok;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError StopQueueMonitor(string szQueueGuid)
        {
            // Removes every device bound to the queue guid. EPT_S50ML devices are removed without
            // StopMonitor, since StartQueueMonitor never starts them; all others are stopped
            // first. The backward walk and the last-result return match the other removal loops.
            EError error = EError.EE_Ok;
            try
            {
                ClTrace.WriteLine("StopQueueMonitor called for device {0}", szQueueGuid);

                lock (Devices.SyncRoot)
                {
                    for (int index = Devices.Count - 1; index >= 0; index--)
                    {
                        var d = (IGenericDevice)Devices.GetByIndex(index);
                        if (d.queueGuid == szQueueGuid)
                        {
                            if (d.m_pbxType != EPbxType.EPT_S50ML)
                                error = this.StopMonitor(d);
                            Devices.Remove(d.m_Device);                            
                        }
                    }
                }
            }
            catch (Exception e)
            {
                writeException(e, "StopSupervisorMonitor", string.Empty);
                return EError.EE_Fail;
            }
            return error;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError StartCallbackDeviceMonitor(string szDevice, string callbackDeviceGuid, EServiceDeviceType deviceType)
        {
            // Handles only ESD_Softphone requests: an unknown number becomes a softphone device
            // started at once, and a known one reloads its properties. Other types return EE_Ok
            // with no action.
            bool createDevice = false;
            lock (this)
            {
                try
                {
                    ClTrace.WriteLine("StartCallbackDeviceMonitor for device = {0}", szDevice);

                    if (deviceType == EServiceDeviceType.ESD_Softphone)
                    {
                        IGenericDevice genericDevice = (IGenericDevice)Devices[szDevice];
                        if (null == genericDevice)
                        {
                            CGenericApplication application = new CGenericApplication((IGenericMonitor)this, m_genericEventProvider);
                            genericDevice = Devices.createDevice(szDevice, m_domain, EServiceDeviceType.ESD_Softphone, ref application);
                            createDevice = true;
                        }
                        else
                            genericDevice.getMyProperties();
                        if (createDevice)
                            ((IGenericMonitor)this).StartMonitor(genericDevice);
                    }
                }
                catch (Exception e)
                {
                    writeException(e, "StartCallbackDeviceMonitor", szDevice);
                    return EError.EE_Fail;
                }
            }
            return EError.EE_Ok;
        }

        #region special SomethingsCacheUpdate qui ne doit pas creer de device

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SomethingsCacheUPDATE()
        {
            // For each device that has a user guid, refreshes the intercom group guids that user
            // is authorized for; no device is created. The auto-start hook runs after the lock is
            // released.
            ClTrace.WriteLine("SomethingsCacheUpdate");
            lock (Devices.SyncRoot)
            {
                CGenericDevice genericDevice;
                for (int index = Devices.Count - 1; index >= 0; index--)
                {
                    genericDevice = (CGenericDevice)Devices.GetByIndex(index);
                    if (genericDevice != null && genericDevice.m_UserGuid != null)
                    {
                        genericDevice.m_intercomGroups = SelleNia.CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(genericDevice.m_UserGuid, EGuidType.GT_IntercomGroup);
                    }
                }
            }

            // AutoStart activation
            AutoStartDevicesForIntercomGroup();
        }
        #endregion

        #region Snap Shot on call control operation

        /// <summary>
        /// Indexer lookup by device number. The callers here treat a null result as an unknown
        /// device.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IGenericDevice GetDevice(string szDevice)
        {
            return (IGenericDevice)Devices[szDevice];
        }

        /// <summary>
        /// Call-control methods from here on look the device up by number, delegate to it and
        /// answer EE_BadParameter for an unknown number; none of them creates a device. For
        /// alternation, both call ids go to the active device, and the held device's number is not
        /// looked up.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError AlternateCall(string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev)
        {
            ClTrace.WriteLine("AlternateCall action for {0} on {1}", szActiveCall, szActiveDev);
            IGenericDevice genericDevice = GetDevice(szActiveDev);
            if (null != genericDevice)
                return genericDevice.AlternateCall(szActiveCall, szHeldCall);
            return EError.EE_BadParameter;
        }

        /// <summary>
        /// Alternation on whichever call the device itself considers active.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError AlternateCallActive(string szDevice)
        {
            ClTrace.WriteLine("AlternateCallActive action for {0}", szDevice);
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null != genericDevice)
                return genericDevice.AlternateCallActive();
            return EError.EE_BadParameter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError RejectOfferingCall(string szCall, string szDevice)
        {
            ClTrace.WriteLine("RejectOfferingCall action for {0} on {1}", szCall, szDevice);
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null != genericDevice)
                return genericDevice.RejectOfferingCall(szCall);
            return EError.EE_BadParameter;
        }

        /// <summary>
        /// Accepts an offering call on a known device. The variant below also hands the forward
        /// number and delay to the device.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError AcceptOfferingCall(string szCall, string szDevice)
        {
            ClTrace.WriteLine("AcceptOfferingCall action for {0} on {1}", szCall, szDevice);
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null != genericDevice)
                return genericDevice.AcceptOfferingCall(szCall);
            return EError.EE_BadParameter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError AcceptOfferingCallWithForwardInfo(string szCall, string szDevice, string szForwardNumber, int delay)
        {
            ClTrace.WriteLine("AcceptOfferingCallWithForwardInfo action for {0} on {1} forward {2}", szCall, szDevice, szForwardNumber);
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null != genericDevice)
                return genericDevice.AcceptOfferingCallWithForwardInfo(szCall, szForwardNumber, delay);
            return EError.EE_BadParameter;
        }

        /// <summary>
        /// A null call id is rejected with EE_StringIncorrect before the lookup, so that code takes
        /// precedence over an unknown device.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError AnswerCall(string szCall, string szDevice)
        {
            ClTrace.WriteLine("AnswerCall action for {0} on {1}", szCall, szDevice);
            if (null == szCall)
                return EError.EE_StringIncorrect;
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null != genericDevice)
                return genericDevice.AnswerCall(szCall);
            return EError.EE_BadParameter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError AnswerCallQueued(string szDevice)
        {
            ClTrace.WriteLine("AnswerCallQueued action for {0}", szDevice);
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null != genericDevice)
                return genericDevice.AnswerCallQueued();
            return EError.EE_BadParameter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError AutoAnswerCallFrom(string szDevice, string szFrom)
        {
            ClTrace.WriteLine("AnswerCallQueued action for {0} from {1}", szDevice, szFrom);
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null != genericDevice)
                return genericDevice.AutoAnswerCallFrom(szFrom);
            return EError.EE_BadParameter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError ClearConnectionActive(string szDevice)
        {
            ClTrace.WriteLine("ClearCall action for {0}", szDevice);
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null != genericDevice)
                return genericDevice.ClearConnectionActive();
            return EError.EE_BadParameter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError ClearConnection(string szCall, string szDevice)
        {
            ClTrace.WriteLine("ClearConnection action for {0} on {1}", szCall, szDevice);
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null != genericDevice)
                return genericDevice.ClearConnection(szCall);
            return EError.EE_BadParameter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError ConferenceClearConnection(string szCall, string szDevice, string szOtherDevice)
        {
            ClTrace.WriteLine("ConferenceClearConnection action for {0} on {1} for other device {2}", szCall, szDevice, szOtherDevice);
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null != genericDevice)
                return genericDevice.ConferenceClearConnection(szCall, szOtherDevice);
            return EError.EE_BadParameter;
        }

        /// <summary>
        /// Conference between the active call and the held call, both handed to the active device.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError ConferenceCall(string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev)
        {
            ClTrace.WriteLine("ConferenceCall action for {0} on {1}", szActiveCall, szActiveDev);
            IGenericDevice genericDevice = GetDevice(szActiveDev);
            if (null != genericDevice)
                return genericDevice.ConferenceCall(szActiveCall, szHeldCall);
            return EError.EE_BadParameter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError ConferenceCallActive(string szDevice)
        {
            ClTrace.WriteLine("ConferenceCallActive action for {0}", szDevice);
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null != genericDevice)
                return genericDevice.ConferenceCallActive();
            return EError.EE_BadParameter;
        }

        /// <summary>
        /// Stores szTo as the device's last called number before consulting, so Bis and
        /// GetBisNumber use it later. The consultation is requested with false as third argument.
        /// ConsultationCallActive below does not store the number.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError ConsultationCall(string szCall, string szDevice, string szTo)
        {
            ClTrace.WriteLine("ConsultationCall action on {0} to {1}", szDevice, szTo);
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null != genericDevice)
            {
                genericDevice.m_lastCalledNumber = szTo;
                return genericDevice.ConsultationCall(szCall, szTo, false);
            }
            return EError.EE_BadParameter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError ConsultationCallActive(string szDevice, string szTo)
        {
            ClTrace.WriteLine("ConsultationCallActive action for {0}", szDevice);
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null != genericDevice)
            {
                return genericDevice.ConsultationCallActive(szTo);
            }
            return EError.EE_BadParameter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError DivertCall(string szCall, string szDevice, string szTo)
        {
            ClTrace.WriteLine("DivertCall action on {0} to {1}", szDevice, szTo);
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null != genericDevice)
                return genericDevice.DivertCall(szCall, szTo);
            return EError.EE_BadParameter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError DivertCallFromQueue(string szCall, string szQueue, string szTo)
        {
            // Diverts a queued call. If the target number is the queue itself, the queue answers
            // the call. Otherwise, if the target is a known device, its m_autoAnswerFrom is set:
            // EPT_SIP, EPT_Asterisk and EPT_S50 targets get the queue number, others get the call
            // id. With queue 500, call c1 and an EPT_SIP target, it becomes 500; with another PBX
            // type it becomes c1. An unknown target is still diverted without that setting. An
            // unknown queue gives EE_BadParameter.
            ClTrace.WriteLine("DivertCallFromQueue action on {0} to {1}", szQueue, szTo);
            IGenericDevice genericQueue = GetDevice(szQueue);
            IGenericDevice genericDevice = GetDevice(szTo);
            if (null != genericQueue)
            {
                if (genericQueue.m_Device == szTo)
                {
                    return genericQueue.AnswerCall(szCall);
                }
                if (genericDevice != null)
                {
                    if (genericDevice.m_pbxType == EPbxType.EPT_SIP || genericDevice.m_pbxType == EPbxType.EPT_Asterisk || genericDevice.m_pbxType == EPbxType.EPT_S50) // for queue captured call autoanswer signal sent instead of call exchange                    
                    {
                        genericDevice.m_autoAnswerFrom = szQueue;
                    }
                    else
                    {
                        genericDevice.m_autoAnswerFrom = szCall;
                    }
                }
                return genericQueue.DivertCallFromQueue(szCall, szTo);
            }
            return EError.EE_BadParameter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError DivertCallActive(string szDevice, string szTo)
        {
            ClTrace.WriteLine("DivertCallActive action for {0} from {1}", szDevice, szTo);
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null != genericDevice)
                return genericDevice.DivertCallActive(szTo);
            return EError.EE_BadParameter;
        }

        /// <summary>
        /// Diverts the device's queued call to szTo.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError DivertCallQueued(string szDevice, string szTo)
        {
            ClTrace.WriteLine("DivertCallQueued action for {0}", szDevice);
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null != genericDevice)
                return genericDevice.DivertCallQueued(szTo);
            return EError.EE_BadParameter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError IntrudeConnectionActive(string szDevice)
        {
            ClTrace.WriteLine("IntrudeConnectionActive action for {0}", szDevice);
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null != genericDevice)
                return genericDevice.IntrudeConnectionActive();
            return EError.EE_BadParameter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError IntrudeConnection(string szCall, string szDevice)
        {
            ClTrace.WriteLine("ClearConnection action for {0} on {1}", szCall, szDevice);
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null != genericDevice)
                return genericDevice.IntrudeConnection(szCall);
            return EError.EE_BadParameter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError HoldCall(string szCall, string szDevice)
        {
            ClTrace.WriteLine("HoldCall action for {0} on {1}", szCall, szDevice);
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null != genericDevice)
                return genericDevice.HoldCall(szCall);
            return EError.EE_BadParameter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError HoldCallActive(string szDevice)
        {
            ClTrace.WriteLine("HoldCallActive action for {0}", szDevice);
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null != genericDevice)
                return genericDevice.HoldCallActive();
            return EError.EE_BadParameter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError MakeCallWithID(string szDevice, string szTo, string id)
        {
            return EError.EE_NotImplemented;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError MakeCall2WithIDForConference(string szDevice, string szTo, string id, bool enableMerge)
        {
            return EError.EE_NotImplemented;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError MakeCallTovmNumber(string szDevice)
        {
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null != genericDevice)
                return genericDevice.MakeCallTovmNumber();
            return EError.EE_BadParameter;
        }

        /// <summary>
        /// Numbers longer than 20 characters are refused with EE_MakeCallBadNumber before the
        /// device is checked: 20 digits pass, 21 do not. A known device records the number as its
        /// last called number before dialing, so Bis redials it even if this call fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError MakeCall(string szDevice, string szTo)
        {
            IGenericDevice genericDevice = (IGenericDevice)Devices[szDevice];
            if (szTo.Length > 20)
            {
                ClTrace.WriteLine("MakeCall action for {0} number to long", szDevice);
                return EError.EE_MakeCallBadNumber;
            }
            if (null != genericDevice)
            {
                genericDevice.m_lastCalledNumber = szTo;
                return genericDevice.MakeCall(szTo);
            }
            return EError.EE_BadParameter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError MakeCall2ForConference(string szDevice, string szTo, bool enableMerge)
        {
            return EError.EE_NotImplemented;
        }

        /// <summary>
        /// Voice-over-IP monitoring of a device is not supported by the generic monitor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual EError WebStartVoipMonitor(string szApp, string szDevice, string szIpVoice, int iPortVoice, string szCodec, int frameRate)
        {
            return EError.FEATURE_NOT_SUPPORTED;
        }

        /// <summary>
        /// Call queries and the two-call transfer are answered by the monitors that keep calls
        /// (the CTI monitor, the toolkit monitor); the generic monitor keeps none.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CGenericCCo GetActiveCCo(string szDevice)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CGenericConnection GetActiveConnection(string szDevice)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CGenericCCo[] QueryGenericCCosByDevice(string szDevice)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int Make2CallTransfer(string device, string num1, string num2)
        {
            return (int)EError.FEATURE_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual EError OpenMakeCall(string szDevice, string szTo)
        {
            // Like MakeCall, with the same 20-character limit, but an unknown number gets an
            // unmonitored ESD_None device created on demand. The number is recorded after the call
            // attempt, whatever error it returned.
            EError error = EError.EE_Ok;
            ClTrace.WriteLine("OpenMakeCall action for {0}", szDevice);
            if (szTo.Length > 20)
            {
                ClTrace.WriteLine("OpenMakeCall action for {0} number to long", szDevice);
                return EError.EE_MakeCallBadNumber;
            }
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null == genericDevice)
            {
                CGenericApplication application = new CGenericApplication((object)this as IGenericMonitor, m_genericEventProvider);
                genericDevice = Devices.createDevice(szDevice, m_domain, EServiceDeviceType.ESD_None, ref application);
            }
            if (null == genericDevice)
                return EError.EE_BadParameter;
            error = genericDevice.OpenMakeCall(szTo);
            genericDevice.m_lastCalledNumber = szTo;
            return error;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetBisNumber(string szDevice)
        {
            // Last number recorded by MakeCall, ConsultationCall or OpenMakeCall for the device,
            // or null for an unknown device.
            IGenericDevice genericDevice = (IGenericDevice)Devices[szDevice];
            if (null != genericDevice)
            {
                return genericDevice.m_lastCalledNumber;
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError Bis(string szDevice)
        {
            // Redials the recorded number through the device's MakeCall, without the 20-character
            // check of the monitor's MakeCall.
            IGenericDevice genericDevice = (IGenericDevice)Devices[szDevice];
            if (null != genericDevice)
            {
                return genericDevice.MakeCall(genericDevice.m_lastCalledNumber);
            }
            return EError.EE_BadParameter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError MakeCallExt(string szDevice, string szTo, string suu, string callOrigin)
        {
            return EError.EE_BadParameter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError InterceptCall(string szDevice, string szTo)
        {
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null != genericDevice)
                return genericDevice.InterceptCall(szTo);
            return EError.EE_BadParameter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError ReconnectCall(string szCall, string szDevice)
        {
            ClTrace.WriteLine("ReconnectCall action for {0} on {1}", szCall, szDevice);
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null != genericDevice)
                return genericDevice.ReconnectCall(szCall);
            return EError.EE_BadParameter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError ReconnectCallActive(string szDevice)
        {
            ClTrace.WriteLine("ReconnectCall action for {0}", szDevice);
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null != genericDevice)
                return genericDevice.ReconnectCallActive();
            return EError.EE_BadParameter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError RetrieveCall(string szCall, string szDevice)
        {
            ClTrace.WriteLine("RetrieveCall action for {0} on {1}", szCall, szDevice);
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null != genericDevice)
                return genericDevice.RetrieveCall(szCall);
            return EError.EE_BadParameter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError RetrieveCallHeld(string szDevice)
        {
            ClTrace.WriteLine("RetrieveCallHeld action for {0}", szDevice);
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null != genericDevice)
                return genericDevice.RetrieveCallHeld();
            return EError.EE_BadParameter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError SingleStepTransfer(string szCall, string szDevice, string szTo)
        {
            ClTrace.WriteLine("SingleStepTransfer action for {0} on {1}", szCall, szDevice);
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null != genericDevice)
                return genericDevice.SingleStepTransfer(szCall, szTo);
            return EError.EE_BadParameter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError SingleStepTransferActive(string szDevice, string szTo)
        {
            ClTrace.WriteLine("SingleStepTransferActive action for {0}", szDevice);
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null != genericDevice)
                return genericDevice.SingleStepTransferActive(szTo);
            return EError.EE_BadParameter;
        }

        /// <summary>
        /// Transfer between the given call and the held call, both handled by szDevice.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError TransferCall(string szCall, string szDevice, string szHeldCall, string szHeldDev)
        {
            ClTrace.WriteLine("TransferCall action for {0} on {1}", szCall, szDevice);
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null != genericDevice)
                return genericDevice.TransferCall(szCall, szHeldCall);
            return EError.EE_BadParameter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError TransferCallActive(string szDevice)
        {
            ClTrace.WriteLine("TransferCallActive action for {0}", szDevice);
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null != genericDevice)
                return genericDevice.TransferCallActive();
            return EError.EE_BadParameter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError ParkCall(string szCall, string szDevice, string szTo)
        {
            ClTrace.WriteLine("ParkCall action for {0} on {1}", szCall, szTo);
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null != genericDevice)
                return genericDevice.ParkCall(szCall, szTo);
            return EError.EE_BadParameter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError ParkCallActive(string szDevice, string szTo)
        {
            ClTrace.WriteLine("ParkCallActive action for {0}", szDevice);
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null != genericDevice)
                return genericDevice.ParkCallActive(szTo);
            return EError.EE_BadParameter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError SendFacility(string szDevice, string prefix, string szArg)
        {
            ClTrace.WriteLine("SendFacility action for {0}:{1}", szDevice, prefix);
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null != genericDevice)
                return genericDevice.SendFacility(prefix, szArg);
            return EError.EE_BadParameter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError SetAgentState(string szDevice, string agentID, int state)
        {
            ClTrace.WriteLine("SetAgentState action for {0} state={1}", szDevice, state);
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null != genericDevice)
                return genericDevice.SetAgentState(agentID, state);
            return EError.EE_BadParameter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError AgentLogin(string szDevice, string agentDevice, string agentID, string agentGroup, string password)
        {
            // The password goes to the device and is not traced.
            ClTrace.WriteLine("AgentLogin action for {0} with {1}", szDevice, agentID);
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null != genericDevice)
                return genericDevice.AgentLogin(agentDevice, agentID, agentGroup, password);
            return EError.EE_BadParameter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError AgentLogout(string szDevice, string agentID, string password)
        {
            ClTrace.WriteLine("AgentLogout action for {0} with {1}", szDevice, agentID);
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null != genericDevice)
                return genericDevice.AgentLogout(agentID, password);
            return EError.EE_BadParameter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError QueryDevice(string szDevice, short intFeature, out long Id)
        {
            // Queries one feature of a device. Id starts at 0 and the device can fill it through
            // the ref parameter. A null number returns EE_MakeCallBadNumber. An unknown number
            // gets an ESD_None device created on demand, so queries can add entries to Devices.
            Id = 0;
            if (null != szDevice)
            {
                ClTrace.WriteLine("CGenericMonitor:QueryDevice {0} Start", szDevice);
                IGenericDevice genericDevice = GetDevice(szDevice);
                if (null == genericDevice)
                {
                    CGenericApplication application = new CGenericApplication((object)this as IGenericMonitor, m_genericEventProvider);
                    genericDevice = Devices.createDevice(szDevice, m_domain, EServiceDeviceType.ESD_None, ref application);
                }
                return genericDevice.QueryDevice(intFeature, ref Id);
            }
            else
            {
                ClTrace.WriteLine("CGenericMonitor:QueryDevice - error");
                return EError.EE_MakeCallBadNumber;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CForwardInfo QueryDeviceForwardInfo(string szDevice)
        {
            // Unknown numbers are first created as ESD_None devices. The device's m_ForwardInfo is
            // returned only when the feature 2 query succeeds. A null number, a failed creation or
            // a failed query gives null.
            CForwardInfo fwinfo = null;
            if (null != szDevice)
            {
                ClTrace.WriteLine("CGenericMonitor:QueryDeviceForwardInfo {0} Start", szDevice);
                IGenericDevice genericDevice = GetDevice(szDevice);
                if (null == genericDevice)
                {
                    CGenericApplication application = new CGenericApplication((object)this as IGenericMonitor, m_genericEventProvider);
                    genericDevice = Devices.createDevice(szDevice, m_domain, EServiceDeviceType.ESD_None, ref application);
                }
                long Id = 0;
                if (genericDevice != null && genericDevice.QueryDevice(2, ref Id) == EError.EE_Ok)    // FWD type
                {
                    fwinfo = genericDevice.m_ForwardInfo;
                }
                return fwinfo;

            }
            else
            {
                ClTrace.WriteLine("CGenericMonitor:QueryDeviceForwardInfo - error");
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError SnapshotDevice(string szDev)
        {
            ClTrace.WriteLine("SnapshotDevice action for {0}", szDev);
            IGenericDevice genericDevice = GetDevice(szDev);
            if (null != genericDevice)
                return genericDevice.SnapshotDevice();
            return EError.EE_BadParameter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError SetForward(string szDevice, short intFeature, short intForwardType, string szForwardNum, out long Id)
        {
            // Forward settings go to the device, which is created as ESD_None when unknown. Id is
            // reset to 0 and can be filled by the device.
            Id = 0;
            ClTrace.WriteLine("SetForward action for {0} to {1}", szDevice, szForwardNum);
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null == genericDevice)
            {
                CGenericApplication application = new CGenericApplication((object)this as IGenericMonitor, m_genericEventProvider);
                genericDevice = Devices.createDevice(szDevice, m_domain, EServiceDeviceType.ESD_None, ref application);
            }
            if (null == genericDevice)
                return EError.EE_BadParameter;
            return genericDevice.SetForward(intFeature,intForwardType, szForwardNum,ref Id);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CForwardInfo SetAllForwards(string szDevice, CForwardInfo fwdToDelete, CForwardInfo fwdToSet)
        {
            // Deletes and sets forwards in one device call. It returns null when no device exists
            // or can be created.
            ClTrace.WriteLine("SetAllForwards action for {0}", szDevice);
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null == genericDevice)
            {
                CGenericApplication application = new CGenericApplication((object)this as IGenericMonitor, m_genericEventProvider);
                genericDevice = Devices.createDevice(szDevice, m_domain, EServiceDeviceType.ESD_None, ref application);
            }
            if (null == genericDevice)
                return null;
            return genericDevice.SetAllForwards(fwdToDelete, fwdToSet);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError SetMessageLight(string szDevice, bool bState)
        {
            // Also creates an ESD_None device on demand before switching the message light.
            ClTrace.WriteLine("SetMessageLight action for {0}", szDevice);
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null == genericDevice)
            {
                CGenericApplication application = new CGenericApplication((object)this as IGenericMonitor, m_genericEventProvider);
                genericDevice = Devices.createDevice(szDevice, m_domain, EServiceDeviceType.ESD_None, ref application);
            }
            if (null == genericDevice)
                return EError.EE_BadParameter;
            return genericDevice.SetMessageLight(bState);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError ForwardUpdate(string szDevice)
        {
            // Unlike the other forward methods, does not create a missing device.
            ClTrace.WriteLine("ForwardUpdate action for {0}", szDevice);
            IGenericDevice genericDevice = GetDevice(szDevice);
            if (null == genericDevice)
            {
                return EError.EE_BadParameter;
            }
            return genericDevice.ForwardUpdate();
        }

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int QueryAgentState(string szDevice)
        {
            // Returns -1 for an unknown device. Otherwise asks the device to query its agent
            // state, then returns m_agentState as it stands after that call.
            IGenericDevice genericDevice = (IGenericDevice)Devices[szDevice];
            if (null != genericDevice)
            {
                IGenericDevice bufgeneric = GetDevice(szDevice);
                if (bufgeneric == null)
                    return -1;
                bufgeneric.QueryAgentState();
            }
            else
                return -1;
            return genericDevice.m_agentState;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetDevicevmNumber(string szDevice)
        {
            // Voice-mail number from the device, or null for an unknown device.
            IGenericDevice genericDevice = (IGenericDevice)Devices[szDevice];
            if (null != genericDevice)
            {
                return genericDevice.getMyVoiceMail();
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WebClientSendUdpMessage(string szDevice, string szSender, string szMessage, string App)
        {
            // Hands a UDP message to a known device while holding the same monitor as the
            // lock(this) web methods. Exceptions are caught, so Monitor.Exit is reached.
            Monitor.Enter(this);
            try
            {
                IGenericDevice genericDevice = (IGenericDevice)Devices[szDevice];
                if (null != genericDevice)
                {
                    genericDevice.WebClientSendUdpMessage(szSender, szMessage, App);
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e, true);
            }
            Monitor.Exit(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError ActionSendDTMFCallActive(string szDevice, string szDTMF)
        {
            // An unknown device and an exception both give EE_BadParameter; the exception is also
            // logged.
            ClTrace.WriteLine("ActionSendDTMFCallActive action for {0}", szDevice);
            try
            {
                IGenericDevice genericDevice = (IGenericDevice)Devices[szDevice];
                if (null != genericDevice)
                {
                    return genericDevice.ActionSendDTMFCallActive(szDTMF);
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e, true);
            }
            return EError.EE_BadParameter;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError CallbackConnection(string szCall, string szDevice)
        {
            ClTrace.WriteLine("CallbackConnection action for {0}", szDevice);
            IGenericDevice genericDevice = (IGenericDevice)Devices[szDevice];
            if (null != genericDevice)
            {
                return genericDevice.CallbackConnection(szCall);
            }
            return EError.EE_BadParameter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError CallbackConnectionActive(string szDevice)
        {
            ClTrace.WriteLine("CallbackConnectionActive action for {0}", szDevice);
            IGenericDevice genericDevice = (IGenericDevice)Devices[szDevice];
            if (null != genericDevice)
            {
                genericDevice.CallbackConnectionActive();
            }
            return EError.EE_BadParameter;
        }

        // Call Fwd List
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CGenericDeviceSet[] getMyDeviceSetList(string szDevice)
        {
            // Device sets of a known device, or null when the number is unknown.
            ClTrace.WriteLine("getMyDeviceSetList action for {0}", szDevice);
            IGenericDevice genericDevice = (IGenericDevice)Devices[szDevice];
            if (null != genericDevice)
            {
                return genericDevice.getMyDeviceSetList();
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError setMyActiveDeviceSet(string szDevice, string szId)
        {
            // Activates a device set by id; the next method does the same by name.
            ClTrace.WriteLine("setMyActivedeviceSet action for {0}", szDevice);
            IGenericDevice genericDevice = (IGenericDevice)Devices[szDevice];
            if (null != genericDevice)
            {
                return genericDevice.setMyActiveDeviceSet(szId);
            }
            return EError.EE_BadParameter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError setMyActiveDeviceSetByName(string szDevice, string szName)
        {
            ClTrace.WriteLine("setMyActivedeviceSetByName action for {0}", szName);
            IGenericDevice genericDevice = (IGenericDevice)Devices[szDevice];
            if (null != genericDevice)
            {
                return genericDevice.setMyActiveDeviceSetByName(szName);               
            }
            return EError.EE_BadParameter;
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual EError StartVoipMonitor(string szApp, string szDevice, string szIpVoice, int iPortVoice, string szCodec, int frameRate)
        {
            return EError.EE_NotImplemented;
        }

        /// <summary>
        /// Request-tracking hooks: here the add and remove forms do nothing,
        /// findDeviceRequestObject returns null and waitResponseEvent returns EE_NotImplemented.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void addDeviceRequest(long requestId, CGenericDevice device)
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void addDeviceRequest(object request)
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void addDeviceRequest(long requestId, CGenericDevice device, bool waitResponse) { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual object findDeviceRequestObject(long requestId)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void removeDeviceRequest(long requestId)
        { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual EError waitResponseEvent(long requestId)
        {
            return EError.EE_NotImplemented;
        }

        /// <summary>
        /// Returns the device as object so the method can be overridden without the interface type.
        /// </summary>
        /// <summary>
        /// Writes a PDU sent or received for a device to the trace when PDU tracing is on, for
        /// every device or only for the device chosen by TWS_StartPduTrace.
        /// </summary>
        public virtual void PrintPdu(string szDevice, object pdu, string inOut, string providerId)
        {
            if (!bPduTrace || pdu == null)
                return;
            // For example, with m_pduDeviceToTrace set to 201, PDUs of device 202 are skipped. The
            // PDU object itself is the fourth trace argument.
            if (!string.IsNullOrEmpty(m_pduDeviceToTrace) && m_pduDeviceToTrace != szDevice)
                return;
            ClTrace.WriteLine("[{0}] {1} ({2}): {3}", szDevice, inOut, providerId, pdu);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual object getDeviceByNumber(string deviceNumber)
        {
            return GetDevice(deviceNumber);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SendMessageEvent(string userGuid, string Class, string Application, string xmlEvent)
        {
            // Wraps the class, application and XML payload in a message event addressed by user
            // guid, with empty device guid and number. It is sent with false as second argument,
            // where the voice-mail notices pass true.
            CGenericMessageEvent genericMessageEvent = new CGenericMessageEvent(Class, Application, xmlEvent);
            CGenericEvent genericEvent = new CGenericEvent(userGuid, string.Empty, string.Empty, genericMessageEvent);
            m_genericEventProvider.sendGenericEvent(genericEvent, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DataSet GetPbxUsers()
        {
            return null;
        }

        /// <summary>
        /// Empty here; SomethingsCacheUPDATE calls it after refreshing the intercom groups.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void AutoStartDevicesForIntercomGroup()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void AutoStartDevicesForOneApplication(string appGuid)
        {
        }
        #endregion
    }
}
