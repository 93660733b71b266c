/*
 * Runs the socket endpoints of the event server and routes incoming events to the connected
 * clients. On the first instance, the constructor reads timeouts, buffer sizes and the scaling
 * peers, then builds the relay services, socket servers, the web socket server and the shared
 * static registries. Start opens the listeners and Shutdown stops them. Every relay and peer
 * client service passes received data, new connections and disconnects to OnEventReceived, which
 * picks a handler by server type and action. Those handlers keep the per-connection registries up
 * to date, resolve each message to target user GUIDs, and send it to per-user dispatchers,
 * supervision connections, web socket connections and peer connections, partly on background task
 * queues.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using Telvirex.TWS.GenericClass;
using TWS_Sockets;
using Telvirex.TWS.Server.TWS_EventServer.Helpers;
using Telvirex.TWS.Server.WebSockets;
using ClientConnections;
using ClientEventHandling;
using MulticastRelay;
using ResourceStrings;
using TWS_Constants;
using SelleNia;
using SelleNia.Tasks;
using TWS_Database;
using SyreTo.Helpers;
using TWS_Logger;
using TWS_Stats;
using WelcomeBanner;

namespace Telvirex.TWS.Server.TWS_EventServer
{
    /// <summary>
    /// Class CEventAppPool.
    /// </summary>
    public class CEventAppPool : MarshalByRefObject
    {
        /// <summary>
        /// The static constructor sets this flag and the constructor clears it only at the end of
        /// its setup block, so only the first successfully initialised instance builds the shared
        /// servers and registries. If an exception is thrown before that point, the flag stays set
        /// and the next constructed instance tries the whole setup again.
        /// </summary>
        private static bool bFirstStart;
        /// <summary>
        /// CheckMulticast sets this when one of the configured scaling addresses belongs to this
        /// host. It decides whether the AllEventsTMP service and socket are built, whether
        /// StartEvtAllServer opens its listener, and whether Shutdown stops it.
        /// </summary>
        private static bool xml_IsWindowsIntegrated;
        /// <summary>
        /// CheckMulticast sets this when at least one scaling address remains after this host's own
        /// address is removed. It enables one outgoing SocketClient per remaining peer, started in
        /// StartEvtAllServer and stopped in Shutdown.
        /// </summary>
        private static bool xml_IsWindowsClient;

        /// <summary>
        /// All socket servers and relay services below are static and shared by every instance.
        /// Only the first instance creates them, and none of them listens until the matching Start
        /// method adds a listener.
        /// </summary>
        private static SocketServer m_sockServer;
        private static SocketServer m_sockServerZIP;
        private static SocketServer m_sockServerAll;
        private static SocketServer m_sockServerAllTMP;
        /// <summary>
        /// Built in the same order as m_ScalingServers, so index i of this list always connects to
        /// m_ScalingServers[i].
        /// </summary>
        private static List<SocketClient> m_SockClientAll;
        private static SocketServer m_sockSupServer;
        private static SocketServer m_sockFlashSecurityServer;

        private static MulticastRelayService _EventServer;
        private static MulticastRelayService _EventServerZIP;
        private static MulticastRelayService _EventServerAll;
        private static MulticastRelayService _EventAllServerTMP;
        /// <summary>
        /// Client-side services paired index for index with m_SockClientAll. Their received data
        /// enters OnEventReceived as EventsRmt messages and is handled by
        /// CheckRequestSupervision2Client.
        /// </summary>
        private static List<EventSocketService> m_EventServerAllRmt;
        private static MulticastRelayService _EventSupServer;
        /// <summary>
        /// Unlike the socket servers, this server starts listening in the constructor and is not
        /// stopped by Shutdown in this class.
        /// </summary>
        private static CWebSocketsServer wsEventServer;
        private static WelcomeService _FlashSecurityServer;

        /// <summary>
        /// Per-user registry of event connections, keyed by the user GUID resolved from the login
        /// token. CheckEventCallback adds connections, the Events disconnect branch removes them,
        /// and broadcasts look registries up by target GUID.
        /// </summary>
        private static Dictionary<string, SocketRegistry> m_CheckDispatcher;
        /// <summary>
        /// Supervision connections keyed by connection id. CheckRequestConnection registers them
        /// after the token resolves to a user, and SendToSupervisionClients,
        /// DispatcherConnectionAddAvailable and GetAdministrationConnectionIds read them.
        /// </summary>
        private static Dictionary<long, ISocketConnection> m_ListCallbackSupervisionEvent;
        /// <summary>
        /// AllEvents connections that sent the removeItAll token. CheckRequestSupervision2 copies
        /// remove-all type events to them.
        /// </summary>
        private static Dictionary<long, ISocketConnection> m_ListCallbackWebSocketEvent;
        /// <summary>
        /// AllEvents connections, added when they connect. CheckRequestSupervision2 forwards binary
        /// events to them after subscription and user filtering, and CheckRequestSupervision2Client
        /// forwards peer events to them unfiltered. A connection leaves this list once it registers
        /// as a supervision or removeItAll connection, or when it disconnects.
        /// </summary>
        private static Dictionary<long, ISocketConnection> m_ListCallbackWebSocketPresenceEvent;
        /// <summary>
        /// AllEventsTMP connections, meaning peer links into this host. CheckRequestSupervision2
        /// copies every binary supervision message to them without any filtering.
        /// </summary>
        private static Dictionary<long, ISocketConnection> m_ListCallbackAll;
        /// <summary>
        /// Maps a key made of the server type name, a separator and the connection id to the user
        /// GUID. SetTimmer writes it on login so that the Events disconnect branch can find the
        /// user's registry again.
        /// </summary>
        private static Dictionary<string, string> m_ListClientTypeToken;
        /// <summary>
        /// Per connection id, the user GUIDs that connection follows. SendToSupervisionClients
        /// treats entry 0 as the connection's own user. An absent or empty list means the
        /// connection is not filtered by user.
        /// </summary>
        private static Dictionary<long, List<string>> m_ListUserConnections;
        /// <summary>
        /// Per connection id, the event types the connection subscribed to. IsEventTypeSubscribed
        /// reads an absent or empty list as subscribing to every type.
        /// </summary>
        private static Dictionary<long, List<string>> m_ListUserConnectionsAll;
        /// <summary>
        /// Caches the application name derived from a supervision connection's token, keyed by
        /// connection id. It is a concurrent dictionary because GetEventAppName reads and writes it
        /// without taking a lock.
        /// </summary>
        private static ConcurrentDictionary<long, string> m_LstUserGuidFromIdentityEvent;
        /// <summary>
        /// Caches, per object GUID, whether the intercom check in ResolveSupervisionRecipients
        /// passed. Nothing in this class removes entries, so the first result for an object is
        /// reused from then on.
        /// </summary>
        private static Dictionary<string, bool> m_ListUserTimmer;
        /// <summary>
        /// User GUIDs that sent a call event through CheckEventCallback. GetTargetUserGuids removes
        /// them from the targets of one event type, and the Events disconnect branch drops the user
        /// again.
        /// </summary>
        private static List<string> m_ListEventThatCanTouchUserPresence;
        /// <summary>
        /// Configured scaling peers, with this host's own address removed. Stays null when the
        /// scaling parameter is empty, in which case neither multicast mode is turned on.
        /// </summary>
        private static List<IPAddress> m_ScalingServers;
        private static CGenericEventSerializer m_GenericSerializer;
        /// <summary>
        /// Set by Shutdown so that disconnects raised while the sockets stop do not mark users
        /// offline in SetOfflineIfNoConnection.
        /// </summary>
        private static bool isShutdown;

        /// <summary>
        /// Background queue for call supervision resolving. Each item holds the object GUID, the
        /// connection text, the recipient GUIDs, the message, the supervision flag, the callback
        /// that sends the result, and the resolve timestamp.
        /// </summary>
        private static CSmartMultiTasks<Tuple<string, string, string[], CEventMessage, bool, CallMethodDelegate2, DateTime>> smartMultiCoreBackgroundWorkerCS;
        /// <summary>
        /// Background queue for supervision message dispatch, consumed by SendMetodBg. Each item
        /// holds the message, the target GUIDs, the binary flag and the enqueue time used for the
        /// latency log.
        /// </summary>
        private static CSmartMultiTasks<Tuple<CEventMessage, string[], bool, DateTime>> smartMultiCoreBackgroundWorkerE;

        /// <summary>
        /// Instance settings read in the constructor. They are assigned only on the first instance,
        /// so later instances keep these initial values.
        /// </summary>
        private bool xml_isSSL = true;
        private bool m_isWebSocketSSL = true;
        private int xml_TransmitTimeout;
        private int xml_ReceiveTimeout;
        private int xml_BufferSize = 16384;
        private int xml_BufferSizeSup = 16384;
        private bool xml_isMulticast = true;

        /// <summary>
        /// Maps a token to the user GUIDs authorized for supervision information. It is loaded once
        /// in the constructor, and ResolveSupervisionRecipients intersects the targets with it.
        /// </summary>
        private static Dictionary<string, string[]> m_Auth;
        /// <summary>
        /// Null until CheckCallSupervisionResolver first reads the parameter; from then on it holds
        /// the cached value for this instance.
        /// </summary>
        private bool? m_CheckCallSupervisionResolver;
        /// <summary>
        /// Serialises every SendEventToDispatcher call on this instance.
        /// </summary>
        private object m_CheckObject = new object();
        /// <summary>
        /// Serialises the writes in SentMethodValues1, so concurrent background dispatches send to
        /// supervision connections one at a time.
        /// </summary>
        private object m_SendObject = new object();

        /// <summary>
        /// Switch that SendMetodBg reads to decide whether ResolveSupervisionRecipients runs before
        /// the direct dispatch.
        /// </summary>
        private bool CheckCallSupervisionResolver
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The parameter is read on first access only, so later changes to the
                // configuration are not seen by this instance.
                if (!m_CheckCallSupervisionResolver.HasValue)
                {
                    m_CheckCallSupervisionResolver = CContext.Controllers.Parameters.GetValue<bool>(StringTable.AFphvT1ikI(560), false);
                }
                return m_CheckCallSupervisionResolver.Value;
            }
        }

        /// <summary>
        /// The first instance reads the settings and builds every socket server, service and
        /// registry, but opens no socket listener. Later instances only log and attach the
        /// exception handler. Start must be called afterwards to open the listeners.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CEventAppPool()
        {
            CLogger.Info("Loading EventAppPool...");
            try
            {
                // Only the first instance builds the shared static state; bFirstStart is cleared
                // at the end of this block.
                if (bFirstStart)
                {
                    // Must run before any server is built, because it sets
                    // xml_IsWindowsIntegrated, xml_IsWindowsClient and m_ScalingServers. Those
                    // decide below whether the TMP server and the peer clients are created.
                    CheckMulticast();

                    // xml_isSSL selects the delimiter type of m_sockServer: a string delimiter
                    // when true, a byte array delimiter otherwise.
                    xml_isSSL = CContext.Controllers.Parameters.GetValue<bool>(":EventApp:SSLconection", true, "", StringTable.AFphvT1ikI(702));
                    m_isWebSocketSSL = CContext.Controllers.Parameters.GetValue<bool>(":EventAppPool:isWebSocketSSL", true);

                    xml_isMulticast = CContext.Controllers.Parameters.GetValue<bool>(":EventApp:isMulticast", true);

                    // Loads the ports that the Start methods and the web socket server use.
                    CEventAppPorts.GetAllPorts();

                    // The transmit timeout defaults to 60000 ms, and a configured value of 100 or
                    // less falls back to 60000.
                    xml_TransmitTimeout = 60000; xml_TransmitTimeout = CContext.Controllers.Parameters.GetValue<int>(":EventApp:EventAppPoolTransmitTimeout", xml_TransmitTimeout);

                    if (xml_TransmitTimeout <= 100) xml_TransmitTimeout = 60000;

                    // The receive timeout is the configured value minus 100 ms. The default 120000
                    // gives 119900 and a configured 30000 gives 29900. A configured value of 100
                    // or less yields 0 or below and is replaced by 119900.
                    xml_ReceiveTimeout = 120000; xml_ReceiveTimeout = CContext.Controllers.Parameters.GetValue<int>(":EventApp:EventAppPoolReceiveTimeout", xml_ReceiveTimeout) - 100;

                    if (xml_ReceiveTimeout <= 0) xml_ReceiveTimeout = 119900;

                    // Buffer
                    xml_BufferSize = CContext.Controllers.Parameters.GetValue<int>(":EventApp:EventAppPoolBufferSize", xml_BufferSize);

                    // xml_BufferSizeSup is the buffer size for the Events, EventsGZip, AllEvents,
                    // AllEventsTMP and peer sockets, while xml_BufferSize goes only to the
                    // supervision socket.
                    xml_BufferSizeSup = CContext.Controllers.Parameters.GetValue<int>(":EventApp:EventAppPoolBufferSizeSup", xml_BufferSizeSup);

                    // Both call supervision filters share one batch interval, 2000 ms unless
                    // configured.
                    CallSupervisionSendToFilter.TIMERINTERVALL = CallSupervisionFilter.TIMERINTERVALL = CContext.Controllers.Parameters.GetValue<int>(":EventApp:CallSupervisionBatchInterval", 2000);

                    // Every relay service reports to OnEventReceived. The server type given to
                    // each one here is the value that OnEventReceived branches on.
                    _EventServer = new MulticastRelayService(new OnEventServerHandler(OnEventReceived), ESocketServerType.Events);
                    DelimiterType oDelimiterType = xml_isSSL ? DelimiterType.DelimiterString : DelimiterType.DelimiterButeArray;
                    // Only the Events and EventsGZip sockets take the audit buffer and the
                    // configured transmit and receive timeouts.
                    m_sockServer = new SocketServer(_EventServer, oDelimiterType, CDelimiter.STATICDELIMITER, CDelimiter.AUDITBUFFER, xml_BufferSizeSup, 65536, xml_TransmitTimeout, xml_ReceiveTimeout);
                    CLogger.Info("Started SocketServer. key: #0, Delimiter: #1, Buffer: #2, PacketSize: #3, xml_TransmitTimeout: #4, xml_ReceiveTimeout: #5", DelimiterType.DelimiterString.ToString(), CDelimiter.STATICDELIMITER.ToString(), xml_BufferSizeSup, 65536, xml_TransmitTimeout, xml_ReceiveTimeout);

                    _EventServerZIP = new MulticastRelayService(new OnEventServerHandler(OnEventReceived), ESocketServerType.EventsGZip);
                    m_sockServerZIP = new SocketServer(_EventServerZIP, DelimiterType.DelimiterButeArray, CDelimiter.STATICDELIMITER, CDelimiter.AUDITBUFFER, xml_BufferSizeSup, 65536, xml_TransmitTimeout, xml_ReceiveTimeout);
                    CLogger.Info(StringTable.AFphvT1ikI(1502), DelimiterType.DelimiterButeArray.ToString(), CDelimiter.STATICDELIMITER.ToString(), xml_BufferSizeSup, 65536, xml_TransmitTimeout, xml_ReceiveTimeout);

                    // Third
                    _EventServerAll = new MulticastRelayService(new OnEventServerHandler(OnEventReceived), ESocketServerType.AllEvents);
                    // The AllEvents, AllEventsTMP, peer and supervision sockets use a fixed
                    // 1200000 ms transmit timeout and -1 for the receive timeout, instead of the
                    // configured values.
                    m_sockServerAll = new SocketServer(_EventServerAll, DelimiterType.DelimiterButeArray, CDelimiter.STATICDELIMITER, xml_BufferSizeSup, 65536, 1200000, -1);
                    CLogger.Info(StringTable.AFphvT1ikI(1756), DelimiterType.DelimiterButeArray.ToString(), CDelimiter.STATICDELIMITER.ToString(), xml_BufferSizeSup, 65536, 1200000, -1);

                    // Created only when this host found itself in the scaling list; its listener
                    // is opened in StartEvtAllServer.
                    if (xml_IsWindowsIntegrated == true)
                    {
                        _EventAllServerTMP = new MulticastRelayService(new OnEventServerHandler(OnEventReceived), ESocketServerType.AllEventsTMP);

                        m_sockServerAllTMP = new SocketServer(_EventAllServerTMP, DelimiterType.DelimiterButeArray, CDelimiter.STATICDELIMITER, xml_BufferSizeSup, 65536, 1200000, -1);
                        CLogger.Info(StringTable.AFphvT1ikI(1756), DelimiterType.DelimiterButeArray.ToString(), CDelimiter.STATICDELIMITER.ToString(), xml_BufferSizeSup, 65536, 1200000, -1);
                    }

                    // One service and one client are created per remaining peer, in list order, so
                    // StartEvtAllServer can pair m_SockClientAll[i] with m_ScalingServers[i].
                    if (xml_IsWindowsClient == true)
                    {
                        m_EventServerAllRmt = new List<EventSocketService>();
                        m_SockClientAll = new List<SocketClient>();

                        for (int i = 0; i < m_ScalingServers.Count; i++)
                        {
                            // Each peer service receives its own copy of the audit buffer bytes
                            // from GetRandomTransmitMsgQueueName.
                            m_EventServerAllRmt.Add(new EventSocketService(new OnEventClientHandler(OnEventReceived), ESocketServerType.EventsRmt, null, GetRandomTransmitMsgQueueName()));
                            m_SockClientAll.Add(new SocketClient(
                                                m_EventServerAllRmt[i],
                                                DelimiterType.DelimiterButeArray, CDelimiter.STATICDELIMITER,
                                                xml_BufferSizeSup,
                                                65536, 1200000, -1));
                        }
                        CLogger.Info("Started SocketServer. key: #0, Delimiter: #1, Buffer: #2, PacketSize: #3, xml_TransmitTimeout: #4, xml_ReceiveTimeout: #5, ScalingServers: #6",
                                                                DelimiterType.DelimiterButeArray.ToString(), CDelimiter.STATICDELIMITER.ToString(), xml_BufferSizeSup, 65536, 1200000, -1, m_ScalingServers.Count);
                    }

                    //Supervision
                    _EventSupServer = new MulticastRelayService(new OnEventServerHandler(OnEventReceived), ESocketServerType.Supervision);
                    // The supervision socket feeds CheckRequestSupervision2 through
                    // OnEventReceived.
                    m_sockSupServer = new SocketServer(_EventSupServer, DelimiterType.DelimiterButeArray, CDelimiter.STATICDELIMITER, xml_BufferSize, 65536, 1200000, -1);
                    CLogger.Info("Started SocketServerSup. key: #0, Delimiter: #1, Buffer: #2, PacketSize: #3, xml_TransmitTimeout: #4, xml_ReceiveTimeout: #5", DelimiterType.DelimiterButeArray.ToString(), CDelimiter.STATICDELIMITER.ToString(), xml_BufferSize, 65536, 1200000, -1);

                    // With m_isWebSocketSSL false, 0 is passed in place of the SSL port.
                    if (m_isWebSocketSSL)
                    {
                        wsEventServer = new CWebSocketsServer(CEventAppPorts.TcpWebSockectListenerPort, CEventAppPorts.TcpWebSockectListenerPortSSL);
                    }
                    else
                    {
                        wsEventServer = new CWebSocketsServer(CEventAppPorts.TcpWebSockectListenerPort, 0);
                    }

                    // The web socket server starts listening here, before Start is called.
                    wsEventServer.Start(m_isWebSocketSSL);
                    CLogger.Info("Started WebSocketServer.");

                    _FlashSecurityServer = new WelcomeService();
                    // A fixed 2 KB buffer and an 8192 packet size. This service is a
                    // WelcomeService and does not report to OnEventReceived.
                    m_sockFlashSecurityServer = new SocketServer(_FlashSecurityServer, DelimiterType.DelimiterString, CDelimiter.STATICDELIMITER, 2 * 1024, 8192, 1200000, -1);
                    CLogger.Info("Started FlashSecurityServer. key: #0, Delimiter: #1, Buffer: #2, PacketSize: #3, xml_TransmitTimeout: #4, xml_ReceiveTimeout: #5", DelimiterType.DelimiterString.ToString(), CDelimiter.STATICDELIMITER.ToString(), 2 * 1024, 8192, 1200000, -1);

                    // EventList
                    m_GenericSerializer = new CGenericEventSerializer();
                    // The registries are created after the servers but before any socket listener
                    // opens in Start, so the handlers find them in place once the sockets accept
                    // traffic.
                    m_CheckDispatcher = new Dictionary<String, SocketRegistry>();
                    m_ListCallbackWebSocketEvent = new Dictionary<long, ISocketConnection>();
                    m_ListCallbackSupervisionEvent = new Dictionary<long, ISocketConnection>();
                    m_ListCallbackWebSocketPresenceEvent = new Dictionary<long, ISocketConnection>();
                    m_ListCallbackAll = new Dictionary<long, ISocketConnection>();
                    m_ListClientTypeToken = new Dictionary<String, String>();
                    m_ListUserConnections = new Dictionary<long, List<string>>();
                    m_ListUserConnectionsAll = new Dictionary<long, List<string>>();
                    m_LstUserGuidFromIdentityEvent = new ConcurrentDictionary<long, string>();
                    m_ListUserTimmer = new Dictionary<string, Boolean>();
                    m_ListEventThatCanTouchUserPresence = new List<string>();

                    // Read Authorization Links between users and Supervision info
                    m_Auth = CallSupervisionResolver.GetAuthorizationsForSupervisionInformation();

                    CallSupervisionAuthorization.Instance.FillForAll();

                    // The worker queues are created only when missing, so a retried setup after an
                    // earlier failure keeps the existing ones.
                    if (smartMultiCoreBackgroundWorkerCS == null)
                    {
                        smartMultiCoreBackgroundWorkerCS = new CSmartMultiTasks<Tuple<string, string, string[], CEventMessage, bool, CallMethodDelegate2, DateTime>>();
                    }

                    if (smartMultiCoreBackgroundWorkerE == null)
                    {
                        smartMultiCoreBackgroundWorkerE = new CSmartMultiTasks<Tuple<CEventMessage, string[], bool, DateTime>>();
                    }

                    // Cleared only after everything above has succeeded.
                    bFirstStart = false;
                }
                else
                {
                    CLogger.Info("Singleton Instance already running.");
                }
                // This runs for every instance, outside the first-start block, so each constructed
                // instance adds one more handler.
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(OnHandleUnhandledExceptions);
            }
            catch (Exception e)
            {
                // Setup failures are logged and not rethrown; bFirstStart then stays true for the
                // next attempt.
                CLogger.Error(e, true);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnHandleUnhandledExceptions(object sender, UnhandledExceptionEventArgs e)
        {
            // The handler only logs the exception object.
            if (e.ExceptionObject != null)
            {
                CLogger.Error((Exception)e.ExceptionObject, true);
            }
        }

        /// <summary>
        /// Method GetRandomTransmitMsgQueueName.
        /// </summary>
        /// <returns>Array of bytes.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] GetRandomTransmitMsgQueueName()
        {
            // Returns a new array with the same bytes as CDelimiter.AUDITBUFFER. Only Position
            // bytes are copied, because GetBuffer can return an internal array longer than what
            // was written.
            MemoryStream _MemoryStream = new MemoryStream();
            _MemoryStream.Write(CDelimiter.AUDITBUFFER, 0, CDelimiter.AUDITBUFFER.Length);

            byte[] _TransmitMsgQueueBuffer = new byte[_MemoryStream.Position];
            Array.Copy(_MemoryStream.GetBuffer(), _TransmitMsgQueueBuffer, _MemoryStream.Position);
            return _TransmitMsgQueueBuffer;
        }

        /// <summary>
        /// Method CheckMulticast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckMulticast()
        {
            IPHostEntry HosyEntry = null;

            try
            {
                // The parameter is a semicolon-separated list of addresses; an empty value leaves
                // both multicast modes off and m_ScalingServers null.
                string CCalingSERVER_MULTICAST = CContext.Controllers.Parameters.GetValue<string>(":EventApp:SCALINGSERVER", "");
                if (!string.IsNullOrWhiteSpace(CCalingSERVER_MULTICAST))
                {
                    m_ScalingServers = new List<IPAddress>();

                    // Add all IP
                    foreach (string sIP in CCalingSERVER_MULTICAST.Split(";".ToCharArray()))
                    {
                        IPAddress NewIp = null;

                        // Blank and unparsable entries are skipped without a log.
                        if ((!string.IsNullOrWhiteSpace(sIP)) && (IPAddress.TryParse(sIP, out NewIp)) && (NewIp != null))
                            m_ScalingServers.Add(NewIp);
                    }

                    // Find myself in the list and remove it
                    if (m_ScalingServers.Count > 0)
                    {
                        // Resolves this host's own addresses so that its entry can be found in the
                        // list.
                        HosyEntry = Dns.GetHostEntry(Dns.GetHostName());

                        // Scans from the end so that RemoveAt(i) does not shift entries still to
                        // be visited. The scan stops after the first match, so at most one own
                        // address is removed.
                        for (int i = m_ScalingServers.Count - 1; i >= 0; i--)
                        {
                            foreach (IPAddress HosyIpAddress in HosyEntry.AddressList)
                            {
                                CLogger.Info("CheckService IP: #0, CCalingSERVER_MULTICAST: #1", HosyIpAddress.ToString(), m_ScalingServers[0].ToString());
                                // Matches only IPv4 addresses (the enum names are compared as
                                // strings) that do not start with 127.0, comparing their text
                                // forms.
                                if ((HosyIpAddress.AddressFamily.ToString() == ProtocolFamily.InterNetwork.ToString()) &&
                                    (HosyIpAddress.ToString().IndexOf("127.0") != 0) &&
                                    (HosyIpAddress.ToString() == m_ScalingServers[i].ToString()))
                                {
                                    xml_IsWindowsIntegrated = true;
                                    m_ScalingServers.RemoveAt(i);
                                    CLogger.Info("Service is Multicast input client");
                                    break;
                                }
                            }
                            if (xml_IsWindowsIntegrated == true)
                            {
                                break;
                            }
                        }
                        // Whatever remains are peers. For example, entries A;B where B is one of
                        // this host's IPv4 addresses give integrated true, list [A] and client
                        // true; entries A;B with neither local give integrated false and client
                        // true.
                        if (m_ScalingServers.Count > 0)
                        {
                            xml_IsWindowsClient = true;
                            CLogger.Info("Service is Multicast output client");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a DNS error, turns both modes off, so no TMP server or peer
                // clients are built.
                CLogger.Info("CheckMulticast. IP: #0", ex.Message);
                xml_IsWindowsIntegrated = false;
                xml_IsWindowsClient = false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start()
        {
            try
            {
                // Starts from a clean presence state: all contacts are set offline and presence
                // statistics are reset before any listener accepts connections.
                TWS_Database.CResult oCRemoveConnections = CContext.Database.SetAllContactsOffline();
                CLogger.Info("CContactController.SetAllContactsOffline " + oCRemoveConnections.ErrorMessage);
                // reset Stats
                CStatsManager.ResetStatsPresenceHistory();

                // Server
                StartEvtServer();

                // Server All
                StartEvtAllServer();

                // Client
                StartSupEvtClient();

                // Flash Server
                StartFlashSecurityServer();
            }
            catch (Exception ex)
            {
                // Each Start method catches its own errors, so a failing listener does not stop
                // the others; this catch covers the database and statistics calls.
                CLogger.Error(ex, true);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartMulticastMode(string multicast, int port)
        {
            // Requires the first instance's constructor to have created _EventSupServer.
            _EventSupServer.StartMulticast(multicast, port);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartEvtServer()
        {
            try
            {
                // Start listeners
                m_sockServer.AddListener(StringTable.AFphvT1ikI(3832), new IPEndPoint(IPAddress.Any, CEventAppPorts.TcpListenerPort));

                m_sockServer.AddListener(StringTable.AFphvT1ikI(3872), new IPEndPoint(IPAddress.Any, CEventAppPorts.TcpListenerPortJSON));

                // The ZIP server reuses the two listener keys of m_sockServer for its own two
                // ports, with GZip compression and no encryption.
                m_sockServerZIP.AddListener(StringTable.AFphvT1ikI(3832), new IPEndPoint(IPAddress.Any, CEventAppPorts.TcpListenerPortZIP), EncryptType.None, CompressionType.GZipStream, null);

                m_sockServerZIP.AddListener(StringTable.AFphvT1ikI(3872), new IPEndPoint(IPAddress.Any, CEventAppPorts.TcpListenerPortJSONZIP), EncryptType.None, CompressionType.GZipStream, null);

                // Start handle incoming connections requests
                m_sockServer.Start(); m_sockServerZIP.Start();

                CLogger.Info("Service is listening on tcp port: [#0] and [#1]", CEventAppPorts.TcpListenerPort, CEventAppPorts.TcpListenerPortZIP);
            }
            catch (Exception e)
            {
                CLogger.Error(e, true);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartEvtAllServer()
        {
            try
            {
                // Third - Listeners
                m_sockServerAll.AddListener(StringTable.AFphvT1ikI(4162), new IPEndPoint(IPAddress.Any, CEventAppPorts.TcpListenerAllPort));
                m_sockServerAll.Start();

                CLogger.Info("Service is listening on tcp port: [#0]", CEventAppPorts.TcpListenerAllPort);
                // The TMP listener is opened only on a host that found itself in the scaling list.
                if (xml_IsWindowsIntegrated == true)
                {
                    m_sockServerAllTMP.AddListener(StringTable.AFphvT1ikI(4400), new IPEndPoint(IPAddress.Any, CEventAppPorts.TcpListenerAllRmtPort));
                    m_sockServerAllTMP.Start();
                    CLogger.Info(StringTable.AFphvT1ikI(4462), CEventAppPorts.TcpListenerAllRmtPort);
                }

                if (xml_IsWindowsClient == true)
                {
                    // Peers are reached on the port from this parameter, 9005 by default, not on a
                    // port from CEventAppPorts.
                    int xml_UsedAllRmtPort = CContext.Controllers.Parameters.GetValue<int>(":EventApp:EventAppListenerRmtPort", 9005);

                    // Connects only when the client list was built for exactly the current peer
                    // list, so index i in both lists refers to the same peer.
                    if ((m_SockClientAll != null) && (m_SockClientAll.Count == m_ScalingServers.Count))
                    {
                        for (int i = 0; i < m_SockClientAll.Count; i++)
                        {
                            m_SockClientAll[i].AddConnector(StringTable.AFphvT1ikI(4752), new IPEndPoint(m_ScalingServers[i], xml_UsedAllRmtPort), EncryptType.None, CompressionType.None, null, 65000, 30000);
                            m_SockClientAll[i].Start();
                            CLogger.Info("Service is connecting to remote Events service: [#0], PORT: [#1]", m_ScalingServers[i].ToString(), xml_UsedAllRmtPort);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e, true);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartSupEvtClient()
        {
            try
            {
                // Opens the supervision listener; messages received on it reach
                // CheckRequestSupervision2 through OnEventReceived.
                m_sockSupServer.AddListener(StringTable.AFphvT1ikI(5056), new IPEndPoint(IPAddress.Any, CEventAppPorts.TcpSupListenerPort));
                m_sockSupServer.Start();
                CLogger.Info(StringTable.AFphvT1ikI(5098), CEventAppPorts.TcpSupListenerPort);
            }
            catch (Exception e)
            {
                CLogger.Error(e, true);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartFlashSecurityServer()
        {
            try
            {
                // Opens the listener of the WelcomeService socket, whose traffic that service
                // handles itself.
                m_sockFlashSecurityServer.AddListener(StringTable.AFphvT1ikI(5188), new IPEndPoint(IPAddress.Any, CEventAppPorts.TcpFlashSecurityListenerPort));

                m_sockFlashSecurityServer.Start();
                CLogger.Info(StringTable.AFphvT1ikI(5240), CEventAppPorts.TcpFlashSecurityListenerPort);
            }
            catch (Exception e)
            {
                CLogger.Error(e, true);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Shutdown()
        {
            try
            {
                // Stop the server
                isShutdown = true;

                // isShutdown is already set at this point, so disconnects raised while the sockets
                // stop do not set users offline.
                m_sockServer.Stop(); m_sockServerZIP.Stop();
                m_sockServerAll.Stop();

                // The peer clients and the TMP server exist only in their modes, so they are
                // stopped under the same flags that created them.
                if (xml_IsWindowsClient == true)
                    foreach (SocketClient _SocketClient in m_SockClientAll)
                    {
                        _SocketClient.Stop();
                    }

                if (xml_IsWindowsIntegrated == true)
                {
                    m_sockServerAllTMP.Stop();
                }

                m_sockSupServer.Stop();
                m_sockFlashSecurityServer.Stop();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }

        /// <summary>
        /// Method CheckRequestConnection.
        /// </summary>
        /// <param name="oConn">ISocketConnection</param>
        /// <param name="cEM">CEventMessage</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckRequestConnection(ISocketConnection oConn, CEventMessage cEM)
        {
            String sOconection = String.Empty;
            String sUser = String.Empty;
            String sSonParamTest = String.Empty;

            // Only non-string messages are inspected; string payloads and null messages leave the
            // registries unchanged and get no reply.
            if (cEM != null && cEM.EventMessageObject.GetType() != sSonParamTest.GetType())
            {
                sOconection = CDelimiter.GetTokenGuid(cEM.EventMessageObject);

                // A control message carries no token but a generic event from application Server,
                // and its Class decides which per-connection list changes and how.
                if ((String.IsNullOrEmpty(sOconection) == true) && (cEM.EventMessageGeneric != null) && (cEM.EventMessageGeneric.eventType == "generic"))
                {
                    CGenericMessageEvent _genericMessageEvent = cEM.EventMessageGeneric.genericMessageEvent;

                    // Classes containing callback but not callbackAll change
                    // m_ListUserConnections, the connection's user filter. Classes containing
                    // callbackAll change m_ListUserConnectionsAll, its event type filter. The
                    // message is split on semicolons and stays null when empty.
                    if ((_genericMessageEvent.Application == "Server") && (_genericMessageEvent.Class.IndexOf("callback") >= 0) && (_genericMessageEvent.Class.IndexOf("callbackAll") < 0))
                    {
                        String[] aGenericMessageEventMessage = null;
                        if (!String.IsNullOrEmpty(_genericMessageEvent.Message)) aGenericMessageEventMessage = _genericMessageEvent.Message.Split(new char[] { ';' });
                        // Inside each branch, the Add class merges values, the Rem class removes
                        // them and the bare class replaces the whole list.
                        if (_genericMessageEvent.Class == "calbackUserAdd")
                        {
                            FillListDictionary(m_ListUserConnections, oConn.ConnectionId, aGenericMessageEventMessage);
                            return;
                        }
                        else if (_genericMessageEvent.Class == "calbackUserRem")
                        {
                            RemoveItemListDictionary(m_ListUserConnections, oConn.ConnectionId, aGenericMessageEventMessage);
                            return;
                        }
                        else if (_genericMessageEvent.Class == "callback")
                        {
                            AssignListDictionary(m_ListUserConnections, oConn.ConnectionId, aGenericMessageEventMessage);
                            return;
                        }
                    }
                    else if ((_genericMessageEvent.Application == "Server") && (_genericMessageEvent.Class.IndexOf("callbackAll") >= 0))
                    {
                        String[] oGenericMessageEventMessage = null;
                        if (!String.IsNullOrEmpty(_genericMessageEvent.Message)) oGenericMessageEventMessage = _genericMessageEvent.Message.Split(new char[] { ';' });
                        if (_genericMessageEvent.Class == "allCalbackUserAdd")
                        {
                            FillListDictionary(m_ListUserConnectionsAll, oConn.ConnectionId, oGenericMessageEventMessage);
                            return;
                        }
                        if (_genericMessageEvent.Class == "allCalbackUserRem")
                        {
                            RemoveItemListDictionary(m_ListUserConnectionsAll, oConn.ConnectionId, oGenericMessageEventMessage);
                            return;
                        }
                        else if (_genericMessageEvent.Class == "callbackAll")
                        {
                            AssignListDictionary(m_ListUserConnectionsAll, oConn.ConnectionId, oGenericMessageEventMessage);
                            return;
                        }
                    }
                }
                else
                {
                    // A removeItAll token registers the connection for remove-all events and takes
                    // it out of the presence broadcast list.
                    if (sOconection == "removeItAll")
                    {
                        lock (m_ListCallbackWebSocketEvent)
                        {
                            if (m_ListCallbackWebSocketEvent.ContainsKey(oConn.ConnectionId) == false)
                                m_ListCallbackWebSocketEvent.Add(oConn.ConnectionId, oConn);
                            m_ListCallbackWebSocketEvent[oConn.ConnectionId] = oConn;
                        }
                        lock (m_ListCallbackWebSocketPresenceEvent)
                        {
                            if (m_ListCallbackWebSocketPresenceEvent.ContainsKey(oConn.ConnectionId) == true)
                                m_ListCallbackWebSocketPresenceEvent.Remove(oConn.ConnectionId);
                        }
                    }
                    else if ((String.IsNullOrEmpty(sOconection) == false) && IsClientEvent(cEM.EventMessageObject, "POConection", StringTable.AFphvT1ikI(5782)) == true)
                    {
                        // Other tokens must pass the client-event marker check in IsClientEvent. A
                        // token that resolves to a user turns this AllEvents connection into a
                        // supervision connection: it is registered, removed from the presence
                        // list, and the user is added to its user list, becoming entry 0 if that
                        // list was empty.
                        sUser = DiscoverUserGuidFromToken(sOconection);
                        if ((String.IsNullOrEmpty(sUser) == false) && (oConn != null))
                        {
                            // Add server(TCP) supervision connection to the dictionary
                            if (m_ListCallbackSupervisionEvent.ContainsKey(oConn.ConnectionId) == false)
                                m_ListCallbackSupervisionEvent.Add(oConn.ConnectionId, oConn);
                            m_ListCallbackSupervisionEvent[oConn.ConnectionId] = oConn;

                            // Remove web-sockets connection from the dictionary
                            // and disable web-sockets event notifications
                            lock (m_ListCallbackWebSocketPresenceEvent)
                            {
                                if (m_ListCallbackWebSocketPresenceEvent.ContainsKey(oConn.ConnectionId) == true)
                                    m_ListCallbackWebSocketPresenceEvent.Remove(oConn.ConnectionId);
                            }

                            FillListDictionary(m_ListUserConnections, oConn.ConnectionId, new String[] { sUser });

                            if ((String.IsNullOrEmpty(sOconection) == false) || (String.IsNullOrEmpty(sUser) == false))
                            {
                                CLogger.Info(StringTable.AFphvT1ikI(5790) + oConn.RemoteEndPoint.ToString() + StringTable.AFphvT1ikI(5918) + sUser + StringTable.AFphvT1ikI(5950) + oConn.ConnectionId);
                            }
                            else
                            {
                                CLogger.Info(StringTable.AFphvT1ikI(5992) + oConn.RemoteEndPoint.ToString() + StringTable.AFphvT1ikI(5950) + oConn.ConnectionId);
                            }
                        }

                        // The reply with the remote address is sent even when the token did not
                        // resolve to a user, in which case sUser is empty.
                        CGenericMessageEvent oGenericMessageEventResponse = new CGenericMessageEvent(StringTable.AFphvT1ikI(6088), StringTable.AFphvT1ikI(6110), oConn.RemoteEndPoint.Address.ToString());
                        CGenericEvent oGenericEvent = new CGenericEvent(sUser, string.Empty, string.Empty, oGenericMessageEventResponse);
                        oConn.Send(m_GenericSerializer.serializeGenericEventFromObject(oGenericEvent));
                        CEventLog.LogEvent(false, sUser, cEM.EventType, cEM.EventMessageString);
                    }
                }
            }
        }

        /// <summary>
        /// Method CheckEventCallback.
        /// </summary>
        /// <param name="oConn">ISocketConnection</param>
        /// <param name="cEM">CEventMessage</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckEventCallback(ISocketConnection oConn, CEventMessage cEM)
        {
            // Messages carrying a generic call event are device events. Other messages on the
            // Events servers are logins that register the connection for its user.
            if (cEM.EventMessageGeneric != null && cEM.EventMessageGeneric.genericCallEvent != null)
            {
                // When multicast is turned off, call events are dropped here.
                if (xml_isMulticast)
                {
                    // Remembers the sending user so that GetTargetUserGuids can leave such users
                    // out of one event type's targets.
                    lock (m_ListEventThatCanTouchUserPresence)
                    {
                        if ((m_ListEventThatCanTouchUserPresence != null) && (!m_ListEventThatCanTouchUserPresence.Contains(cEM.EventMessageGeneric.userGuid)))
                        {
                            m_ListEventThatCanTouchUserPresence.Add(cEM.EventMessageGeneric.userGuid);
                        }
                    }

                    // The raw bytes are re-wrapped as a Supervision input message and passed back
                    // into OnEventReceived, so they take the CheckRequestSupervision2 path.
                    CEventMessage oCallEvent = new CEventMessage((byte[])cEM.EventMessageObject, ESocketServerType.Supervision, ESocketEventActionType.AllowInput);
                    oCallEvent.EventMessageGeneric = cEM.EventMessageGeneric;

                    // The PBX system sent an event of a device
                    // -> we have to send it to all users which are authorized to see this device
                    Thread tEvent = new Thread(new ParameterizedThreadStart((oRPC) =>
                    {
                        OnEventReceived(oConn, oCallEvent);
                    }));

                    // Each re-dispatch runs on its own thread. OnEventReceived locks oConn, so
                    // these threads are handled one at a time for this connection.
                    tEvent.Start();

                    // Next, for each distinct user that this sender supervises, a separate
                    // supervision event wraps the active connection found for the call.
                    String[] sUserIds = CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(cEM.EventMessageGeneric.userGuid, EGuidType.Supervisor);
                    if (sUserIds != null)
                    {
                        CGenericConnection oGenericConnection = CGenericCCo.GetActiveConnectionForSupervisionEvent(cEM.EventMessageGeneric.genericCallEvent);
                        sUserIds = sUserIds.Distinct().ToArray();
                        // When no active connection is found, the loop does not run and only the
                        // raw re-dispatch above takes place.
                        for (int i = 0; (oGenericConnection != null) && (i < sUserIds.Length); i++)
                        {
                            CGenericEvent oGenericEvent = new CGenericEvent(cEM.EventMessageGeneric.userGuid, sUserIds[i], cEM.EventMessageGeneric.objectName, new CGenericConnectionSupervision(ref oGenericConnection));
                            CEventMessage oCallEventSup = new CEventMessage(null, ESocketServerType.Supervision, ESocketEventActionType.AllowInput);
                            oCallEventSup.EventMessageGeneric = oGenericEvent;
                            Thread tEventSup = new Thread(new ParameterizedThreadStart((oRPC) =>
                            {
                                OnEventReceived(oConn, oCallEventSup);
                            }));
                            tEventSup.Start();
                        }
                    }
                }
            }
            else
            {
                // Login path: the message token gives the user GUID, and the mobile GUID decides
                // whether the client is mobile.
                String sUser = CDelimiter.GetTokenGuid(cEM.EventMessageObject);
                String sMobileGuid = CDelimiter.GetMobileGuid(cEM.EventMessageObject);
                String sTokenUser = DiscoverUserGuidFromToken(sUser);

                if ((String.IsNullOrEmpty(sUser) == false) || (String.IsNullOrEmpty(sTokenUser) == false))
                {
                    CLogger.Info(StringTable.AFphvT1ikI(5992) + oConn.RemoteEndPoint.ToString() + StringTable.AFphvT1ikI(5918) + sTokenUser + StringTable.AFphvT1ikI(5950) + oConn.ConnectionId);
                }
                else
                {
                    CLogger.Info(StringTable.AFphvT1ikI(5992) + oConn.RemoteEndPoint.ToString() + StringTable.AFphvT1ikI(5950) + oConn.ConnectionId);
                }

                // DiscoverUserGuidFromToken returns string.Empty on failure, so an unknown token
                // skips registration and reply, though the log line above is still written.
                if ((sUser != string.Empty) && (sTokenUser != string.Empty))
                {
                    // The client counts as mobile only when the message's mobile GUID equals the
                    // configured mobile token.
                    Boolean isMobile = !String.IsNullOrEmpty(sMobileGuid) && (sMobileGuid == CContext.Controllers.Tokens.MOBILE_TOKEN);
                    // Event to Users
                    String[] sCheckDispatcherL = new String[] { };
                    // The lock covers only the following if/else. The addresses of the user's
                    // existing connections are read before the new connection is added, so the
                    // reply lists the others but not this one.
                    lock (m_CheckDispatcher)
                    if (m_CheckDispatcher.ContainsKey(sTokenUser) == true)
                    {
                        sCheckDispatcherL = m_CheckDispatcher[sTokenUser].GetRemoteAddresses(sUser);
                        m_CheckDispatcher[sTokenUser].AddConnection(sUser, oConn, isMobile);
                        // SetTimmer records which user owns this connection under its server type;
                        // the Events disconnect branch needs that entry to find the registry
                        // again.
                        SetTimmer(oConn.ConnectionId, sTokenUser, cEM.ServerTypeDedicated);
                    }
                    else
                    {
                        m_CheckDispatcher.Add(sTokenUser, new SocketRegistry(sUser, oConn, isMobile));
                        SetTimmer(oConn.ConnectionId, sTokenUser, cEM.ServerTypeDedicated);
                    }

                    // A mobile login sets mobile presence to Online; any other login only updates
                    // presence statistics.
                    if (isMobile == true)
                    {
                        CPresenceInfo _presenceInfo = new CPresenceInfo() { Type = EPresenceType.Mobile, UserPresenceGuid = sTokenUser, StatusBusy = "Online" };
                        _presenceInfo.Start = DateTime.Now;
                        CContext.Controllers.Contacts.SetPresence(sTokenUser, _presenceInfo, false);
                    }
                    else
                    {
                        CStatsManager.SetStatsPresenceHistory(sTokenUser, true, EApplication.EventService);
                    }

                    // Example: existing addresses a and b give ";a;b", which is appended to this
                    // connection's remote address. With no other connection, only the address is
                    // sent.
                    String sSendCheckDispatcherL = (sCheckDispatcherL.Length > 0) ? ";" + String.Join(";", sCheckDispatcherL) : "";
                    CGenericMessageEvent oGenericMessageEventResponse = new CGenericMessageEvent(StringTable.AFphvT1ikI(6088), StringTable.AFphvT1ikI(702), oConn.RemoteEndPoint.Address.ToString() + sSendCheckDispatcherL);
                    CEventMessage oGenericEventSer = new CEventMessage(null, ESocketServerType.Supervision, ESocketEventActionType.AllowInput);
                    oGenericEventSer.EventMessageGeneric = new CGenericEvent(sTokenUser, string.Empty, string.Empty, oGenericMessageEventResponse);
                    // The reply goes through the user's registry with this connection id and the
                    // mobile flag, rather than directly on oConn.
                    m_CheckDispatcher[sTokenUser].SendToGroup(sUser, oGenericEventSer, isMobile, oConn.ConnectionId);
                    CEventLog.LogEvent(true, sTokenUser, cEM.EventType, cEM.EventMessageString);
                }
            }
        }

        /// <summary>
        /// Method CheckRequestEvent.
        /// </summary>
        /// <param name="sUser">String</param>
        /// <param name="sEvents">Target user GUIDs</param>
        /// <param name="cEM">CEventMessage</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckRequestEvent(string sUser, string[] sEvents, CEventMessage cEM, Boolean isMobile, ISocketConnection oConn)
        {
            try
            {
                // The loop ends at once when no user registry exists at all.
                for (int i = 0; (m_CheckDispatcher.Count > 0) && (sEvents != null) && (i < sEvents.Length); i++)
                {
                    // One trailing semicolon is stripped, so a GUID built as "guid;" by
                    // GetTargetUserGuids is looked up as "guid".
                    String sEvent = (!String.IsNullOrEmpty(sEvents[i]) && sEvents[i].LastIndexOf(";") == sEvents[i].Length - 1) ? sEvents[i].Substring(0, sEvents[i].Length - 1) : sEvents[i];
                    if (String.IsNullOrEmpty(sEvent) == false)
                    {
                        // A target is passed on only if it is the broadcast target allconection or
                        // a user whose registry still has connections.
                        if ((sEvent == "allconection") || (m_CheckDispatcher.ContainsKey(sEvent) && (m_CheckDispatcher[sEvent].GetConnectionCount() > 0)))
                        {
                            SendEventToDispatcher(sUser, sEvent, cEM, isMobile, oConn);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure stops the remaining targets and is logged without being rethrown.
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Method SendEventToDispatcher.
        /// </summary>
        /// <param name="sEvent">String</param>
        /// <param name="cEM">CEventMessage</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SendEventToDispatcher(string sUser, string sEvent, CEventMessage cEM, Boolean isMobile, ISocketConnection oConn)
        {
            string sLogMessafe = string.Empty;
            // Every dispatcher broadcast on this instance runs under m_CheckObject; the
            // allconection branch also takes the m_CheckDispatcher lock.
            lock (m_CheckObject)
            {
                // A GUID whose only semicolon is its last character is broadcast to that user's
                // registry with the first flag set to true. CheckRequestEvent strips one trailing
                // semicolon before it calls here.
                if (String.IsNullOrEmpty(sEvent) == false && sEvent.IndexOf(";") == sEvent.Length - 1)
                {
                    try
                    {
                        string sGuid = (sEvent.Substring(0, sEvent.Length - 1));
                        sLogMessafe += "---> " + sGuid + " : " + m_CheckDispatcher[sGuid].BroadcastEvent(cEM, true) + StringTable.AFphvT1ikI(6208);

                        CEventLog.LogEvent(true, sGuid, cEM.EventType, cEM.EventMessageString);
                    }
                    catch (Exception _e)
                    {
                        CLogger.Info("Error event HandlerUtil: #0 ", _e.Message);
                    }
                }
                else
                {
                    // A named user is served only when the isMobile argument is true;
                    // DispatchEvent fills it from its bIsSupervision value. The non-short-circuit
                    // & evaluates both sides. When the argument is false, a named user receives
                    // nothing here and only the log line is written.
                    if ((m_CheckDispatcher.ContainsKey(sEvent) && (m_CheckDispatcher[sEvent].GetConnectionCount() > 0)) & isMobile)
                    {
                        try
                        {
                            sLogMessafe += "---> " + sEvent + " : " + m_CheckDispatcher[sEvent].BroadcastEvent(cEM, false) + StringTable.AFphvT1ikI(6208);
                            CEventLog.LogEvent(true, sEvent, cEM.EventType, cEM.EventMessageString);
                        }
                        catch (Exception _e)
                        {
                            CLogger.Info("Error event HandlerUtil: #0 ", _e.Message);
                        }
                    }
                    else if (sEvent == "allconection")
                    {
                        // allconection broadcasts to every user registry. Each registry is logged
                        // and caught on its own, so one failing registry does not stop the rest.
                        int i = 0;

                        if (m_CheckDispatcher.Values.Count > 0)
                        {
                            sLogMessafe += StringTable.AFphvT1ikI(6332);
                        }

                        lock (m_CheckDispatcher)
                        {
                            foreach (KeyValuePair<string, SocketRegistry> _GuidHandlerUtil in m_CheckDispatcher)
                            {
                                try
                                {
                                    sLogMessafe += StringTable.AFphvT1ikI(6358) + i++ + " : " + _GuidHandlerUtil.Value.BroadcastEvent(cEM, false) + StringTable.AFphvT1ikI(6208);
                                    CEventLog.LogEvent(true, _GuidHandlerUtil.Key, cEM.EventType, cEM.EventMessageString);
                                }
                                catch (Exception _e)
                                {
                                    CLogger.Info(StringTable.AFphvT1ikI(6378), _e.Message);
                                }
                            }
                        }
                    }
                }
            }
            // The log is written after the lock is released, and includes the generic event type
            // when the message has one.
            if ((!String.IsNullOrEmpty(sLogMessafe)) && (cEM != null) && (cEM.EventMessageGeneric != null))
            {
                CLogger.Info(sEvent + StringTable.AFphvT1ikI(6516) + cEM.EventMessageGeneric.eventType + StringTable.AFphvT1ikI(6542) + sLogMessafe);
            }
            else
            {
                CLogger.Info(sEvent + StringTable.AFphvT1ikI(6542) + sLogMessafe);
            }
        }

        /// <summary>
        /// Sends an event to the authenticated supervision connections that follow one of the target users.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SendToSupervisionClients(string sOconection, string[] sUserGuids, CEventMessage cEM, Boolean bIsSupervision, ISocketConnection oConn, Boolean bfilterClient = true)
        {
            try
            {
                // Nothing is sent unless there are targets, at least one supervision connection
                // exists, and IsSupervisionEvent accepts the event type.
                Boolean isClients = (m_ListCallbackSupervisionEvent.Count > 0);

                if ((null != sUserGuids) && (sUserGuids.Length > 0) && (true == isClients)
                    && IsSupervisionEvent(cEM))
                {
                    // GetAdministrationConnectionIds returns null for no recipient, a single 0 for
                    // every supervision connection, or the chosen connection ids.
                    Int64[] IdsAdminL = GetAdministrationConnectionIds(cEM);
                    if (null != IdsAdminL && IdsAdminL.Length >= 0)
                    {
                        foreach (ISocketConnection _ISocketConnection in m_ListCallbackSupervisionEvent.Values)
                        {
                            // Example: ids [0] let every connection through; ids [5, 9] let only
                            // connections 5 and 9 through, because FirstOrDefault returns 0 when
                            // the id is absent.
                            if ((IdsAdminL.Length == 1 && IdsAdminL[0] == 0) || (IdsAdminL.FirstOrDefault(x => x == _ISocketConnection.ConnectionId) > 0))
                            {
                                // With filtering, a connection is served only when entry 0 of its
                                // user list, its own user, is among the targets, or when the
                                // targets include allconection. That user is passed on for logging
                                // and for the supervision filter.
                                if (bfilterClient == true)
                                {
                                    if ((m_ListUserConnections[_ISocketConnection.ConnectionId] != null) && (m_ListUserConnections[_ISocketConnection.ConnectionId].Count > 0))
                                    {
                                        string sConnectionUserGuid = m_ListUserConnections[_ISocketConnection.ConnectionId][0];
                                        if (sUserGuids.Any(s => !string.IsNullOrEmpty(s) && ((s == "allconection") || (s == sConnectionUserGuid))))
                                        {
                                            SentMethodValues1(sOconection, sConnectionUserGuid, cEM, bIsSupervision, _ISocketConnection);
                                        }
                                    }
                                }
                                else
                                {
                                    // Without filtering, every selected connection receives the
                                    // event with an empty user GUID, which turns off the
                                    // end-of-call case in SentMethodValues1.
                                    SentMethodValues1(sOconection, "", cEM, bIsSupervision, _ISocketConnection);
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
        /// Method SentMethodValues1.
        /// </summary>
        /// <param name="_ISocketConnection">ISocketConnection</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SentMethodValues1(string sOConnection, String sUserGuid, CEventMessage cEM, Boolean bIsSupervision, ISocketConnection _ISocketConnection)
        {
            if (_ISocketConnection != null)
            {
                // Sends are serialised across this instance, and BeginSend writes the original
                // message bytes unchanged.
                lock (m_SendObject)
                {
                    // Only the literal supervision event type goes through the call supervision
                    // filter; every other type is sent as is.
                    if (cEM.EventType != "supervision")
                    {
                        _ISocketConnection.BeginSend((byte[])cEM.EventMessageObject);
                        CEventLog.LogEvent(false, sUserGuid, cEM.EventType, cEM.EventMessageString);
                    }
                    else
                    {
                        // A supervision event goes out when the filter allows it for this
                        // connection's key, or when a user GUID is known and the call state is
                        // Cleared or Finished. End-of-call states therefore reach the connection's
                        // user even when the filter would hold them back.
                        if (CallSupervisionFilter.Instance.CanISendCallSupervisionEventTo(StringTable.AFphvT1ikI(5782) + _ISocketConnection.ConnectionId, cEM.EventMessageGeneric)
                            || (false == String.IsNullOrEmpty(sUserGuid)
                               && (cEM.EventMessageGeneric.genericCallSupervisionEvent.m_currentState == EConnectionState.Cleared || cEM.EventMessageGeneric.genericCallSupervisionEvent.m_currentState == EConnectionState.Finished)
                               ))
                        {
                            // Send the event
                            if (cEM.EventMessageGeneric != null)
                            {
                                CLogger.Info(StringTable.AFphvT1ikI(6596) + _ISocketConnection.RemoteEndPoint.ToString() + StringTable.AFphvT1ikI(5950) + _ISocketConnection.ConnectionId
                                                + StringTable.AFphvT1ikI(6680) + sUserGuid + StringTable.AFphvT1ikI(6696) + GetSupervisionDebugText(sOConnection, cEM.EventMessageGeneric.genericCallSupervisionEvent));
                            }
                            _ISocketConnection.BeginSend((byte[])cEM.EventMessageObject);
                            CEventLog.LogEvent(false, sUserGuid, cEM.EventType, cEM.EventMessageString);
                        }
                        else
                        {
                            // Events that are held back are logged with the same debug text as
                            // sent ones.
                            CLogger.Info(StringTable.AFphvT1ikI(6702) + _ISocketConnection.RemoteEndPoint.ToString() + StringTable.AFphvT1ikI(5950) + _ISocketConnection.ConnectionId
                                + StringTable.AFphvT1ikI(6680) + sUserGuid + StringTable.AFphvT1ikI(6696) + GetSupervisionDebugText(sOConnection, cEM.EventMessageGeneric.genericCallSupervisionEvent));
                        }
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DispatchEvent(string sOconection, string[] sUserGuids, CEventMessage cEM, bool bIsSupervision, ISocketConnection oConn, bool useCSR)
        {
            // Dispatchers are served first, then supervision connections; useCSR becomes the
            // bfilterClient flag of SendToSupervisionClients.
            CheckRequestEvent(sOconection, sUserGuids, cEM, bIsSupervision, oConn);

            SendToSupervisionClients(sOconection, sUserGuids, cEM, bIsSupervision, oConn, useCSR);
        }

        /// <summary>
        /// Sends the event to the dispatchers and to the supervision clients of the given users.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InformCallbackUsers(string sOconection, string[] sUserGuids, CEventMessage cEM, bool bIsSupervision, ISocketConnection oConn)
        {
            // Has the shape of CallMethodDelegate2, so the resolver queue can call it back, and it
            // always turns on supervision client filtering.
            DispatchEvent(sOconection, sUserGuids, cEM, bIsSupervision, oConn, true);
        }

        /// <summary>
        /// Builds a text describing the supervised connection for the log.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetSupervisionDebugText(string sText, CGenericConnectionSupervision oCGenericConnectionSupervision)
        {
            String debug = "";
            // A null supervision object yields an empty string.
            if (oCGenericConnectionSupervision != null)
            {
                String sUserText = "";
                // The user text joins the first user's public number, first name and last name,
                // each only when set; the first user is cast to CContact to read the names.
                sUserText +=
                    oCGenericConnectionSupervision.m_Users != null && oCGenericConnectionSupervision.m_Users.Length > 0 && oCGenericConnectionSupervision.m_Users[0] != null && !string.IsNullOrEmpty(oCGenericConnectionSupervision.m_Users[0].m_publicUserNumber) ? oCGenericConnectionSupervision.m_Users[0].m_publicUserNumber : "";
                sUserText +=
                    oCGenericConnectionSupervision.m_Users != null && oCGenericConnectionSupervision.m_Users.Length > 0 && oCGenericConnectionSupervision.m_Users[0] != null && !string.IsNullOrEmpty(((CContact)oCGenericConnectionSupervision.m_Users[0]).Firstname) ? StringTable.AFphvT1ikI(6808) + ((CContact)oCGenericConnectionSupervision.m_Users[0]).Firstname : "";
                sUserText +=
                    oCGenericConnectionSupervision.m_Users != null && oCGenericConnectionSupervision.m_Users.Length > 0 && oCGenericConnectionSupervision.m_Users[0] != null && !string.IsNullOrEmpty(((CContact)oCGenericConnectionSupervision.m_Users[0]).Lastname) ? StringTable.AFphvT1ikI(6808) + ((CContact)oCGenericConnectionSupervision.m_Users[0]).Lastname : "";
                // Fields are joined with one separator in this order: text, connection id, state,
                // device number, user text.
                debug = sText + StringTable.AFphvT1ikI(6820) + oCGenericConnectionSupervision.m_connectionId + StringTable.AFphvT1ikI(6820) + oCGenericConnectionSupervision.m_currentState + StringTable.AFphvT1ikI(6820) + oCGenericConnectionSupervision.m_deviceNumber + StringTable.AFphvT1ikI(6820) + sUserText;
            }

            return debug;
        }

        /// <summary>
        /// Resolves the supervision recipients through the permanent authorizations and queues them for resolving.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResolveSupervisionRecipients(string oConn, CEventMessage cEM, ref string[] sUserGuids, string sOToken, Boolean isSupervision)
        {
            // Callers must pass a message whose generic supervision event is set, which
            // SendMetodBg checks first. SendMetodBg passes the object GUID string as oConn and the
            // device user's GUID as sOToken.
            CGenericConnectionSupervision oCGenericConnectionSupervision = cEM.EventMessageGeneric.genericCallSupervisionEvent;
            // foundDeviceUser is true when the first user of the call has a public number.
            bool foundDeviceUser = oCGenericConnectionSupervision.m_Users != null && oCGenericConnectionSupervision.m_Users.Length > 0 && oCGenericConnectionSupervision.m_Users[0] != null && string.IsNullOrEmpty(oCGenericConnectionSupervision.m_Users[0].m_publicUserNumber) == false;
            // Resolving needs a token with at least one authorized GUID in m_Auth; otherwise the
            // targets stay unchanged and only a log line is written.
            if (!string.IsNullOrEmpty(sOToken) && m_Auth.ContainsKey(sOToken) && m_Auth[sOToken].Count() > 0)
            {
                // Only Routing, Finished, or Cleared with a known device user are resolved; other
                // states log and return without changing sUserGuids.
                if (oCGenericConnectionSupervision.m_currentState == EConnectionState.Routing || oCGenericConnectionSupervision.m_currentState == EConnectionState.Finished || (oCGenericConnectionSupervision.m_currentState == EConnectionState.Cleared && foundDeviceUser))
                {
                    DateTime ldResolveID = DateTime.Now;
                    // Only targets that the token authorizes take part; when there is no overlap,
                    // the method logs and returns.
                    IEnumerable<String> lsIECs = sUserGuids.Intersect(m_Auth[sOToken].ToArray());
                    if ((lsIECs != null) && (lsIECs.Count() > 0))
                    {
                        // When the token equals the object GUID, the message's user becomes the
                        // object and the intercom check is skipped; otherwise the object GUID
                        // itself is checked.
                        bool isAuthorized = (sOToken == oConn);
                        String loObjectGUID = (isAuthorized == true) ? cEM.UserGuid : oConn;
                        if (!string.IsNullOrEmpty(loObjectGUID))
                        {
                            bool isVerifiedForIntercom = true;
                            // The lock applies only when isAuthorized is false, and covers both
                            // the cache read and the database lookup.
                            if (isAuthorized == false)
                            lock (m_ListUserTimmer)
                            {
                                if (m_ListUserTimmer.ContainsKey(loObjectGUID))
                                {
                                    isVerifiedForIntercom = m_ListUserTimmer[loObjectGUID];
                                }
                                else
                                {
                                    DateTime loStartTime = DateTime.Now;
                                    String sDefaultPresenceStatus = "";
                                    // The intercom check runs once per object and is cached in
                                    // m_ListUserTimmer. It passes when no group with this GUID
                                    // exists, when the group's domain sets no default presence
                                    // status, or when the group name equals that status ignoring
                                    // case.
                                    CIntercomGroup q = CContext.Database.Queryable<CIntercomGroup>().FirstOrDefault(g => g.Guid == loObjectGUID);
                                    if (null != q)
                                    {
                                        sDefaultPresenceStatus = GetParameterCache<string>.Instance.Get(":DefaultPresenceStatus", "", q.DomainGuid, StringTable.AFphvT1ikI(702));
                                        isVerifiedForIntercom = string.IsNullOrEmpty(sDefaultPresenceStatus) || q.Name.ToLower() == sDefaultPresenceStatus.ToLower();
                                    }
                                    m_ListUserTimmer[loObjectGUID] = isVerifiedForIntercom;
                                    TimeSpan loTempTime = DateTime.Now - loStartTime;
                                    CLogger.Info(StringTable.AFphvT1ikI(6892) + (isAuthorized ? StringTable.AFphvT1ikI(6932) : StringTable.AFphvT1ikI(6926)) + StringTable.AFphvT1ikI(6938) + GetSupervisionDebugText(oConn, oCGenericConnectionSupervision) + StringTable.AFphvT1ikI(6946),
                                                   loTempTime.TotalMilliseconds, sDefaultPresenceStatus);
                                }
                            }

                            if (isVerifiedForIntercom)
                            {
                                IEnumerable<String> lsOnlineUserIds = lsIECs;
                                if ((lsOnlineUserIds != null) && (lsOnlineUserIds.Count() > 0))
                                {
                                    CLogger.Info(StringTable.AFphvT1ikI(6992) + lsOnlineUserIds.Count() + StringTable.AFphvT1ikI(7038) + loObjectGUID + StringTable.AFphvT1ikI(6696) + GetSupervisionDebugText(oConn, oCGenericConnectionSupervision)
                                                 + StringTable.AFphvT1ikI(7060) + (!(oCGenericConnectionSupervision.m_currentState == EConnectionState.Routing) | foundDeviceUser).ToString());

                                    // A resolve id is registered for every verified object, even
                                    // for Routing without a device user, where nothing is queued.
                                    DateTime dtResolveID = CallSupervisionResolver.Instance.AddCSResolveID(loObjectGUID, oCGenericConnectionSupervision, false);

                                    // Uses the non-short-circuit |: resolving is queued unless the
                                    // call is Routing and no device user is known.
                                    if (!(oCGenericConnectionSupervision.m_currentState == EConnectionState.Routing) | foundDeviceUser)
                                    {
                                        string[] csrFilteredUserGuids = CallSupervisionSendToFilter.Instance.CanISendCallSupervisionEventTo(cEM.EventMessageGeneric, lsOnlineUserIds.ToArray(), false);

                                        if (null != csrFilteredUserGuids && csrFilteredUserGuids.Length > 0)
                                        {
                                            CLogger.Info(StringTable.AFphvT1ikI(7092) + loObjectGUID + StringTable.AFphvT1ikI(6696) + GetSupervisionDebugText(oConn, oCGenericConnectionSupervision),
                                                   csrFilteredUserGuids.Count(),
                                                   lsOnlineUserIds.Count(),
                                                   sUserGuids.Count()
                                               );

                                            // Authorized targets that the send-to filter rejected
                                            // are removed from the caller's array, and the other
                                            // targets stay. Example: targets {A,B,C}, authorized
                                            // overlap {A,B}, filter keeps {A}; Except({B}) leaves
                                            // {A,C}, which SendMetodBg then dispatches directly.
                                            sUserGuids = sUserGuids.Except(lsOnlineUserIds.Except(csrFilteredUserGuids)).ToArray();

                                            // The kept GUIDs are resolved in the background by
                                            // ResolveCallSupervision2, which receives
                                            // InformCallbackUsers as its callback together with
                                            // the resolve timestamp.
                                            smartMultiCoreBackgroundWorkerCS.Enqueue
                                                (
                                                    new Tuple<string, string, String[], CEventMessage, bool, CallMethodDelegate2, DateTime>
                                                    (
                                                        loObjectGUID,
                                                        oConn,
                                                        csrFilteredUserGuids,
                                                        cEM,
                                                        isSupervision,
                                                        InformCallbackUsers,
                                                        dtResolveID
                                                    ),
                                                    CallSupervisionResolver.Instance.ResolveCallSupervision2
                                                );
                                        }
                                        else
                                        {
                                            CLogger.Info(StringTable.AFphvT1ikI(7252) + loObjectGUID + StringTable.AFphvT1ikI(6696) + GetSupervisionDebugText(oConn, oCGenericConnectionSupervision));
                                        }
                                    }
                                }
                            }
                        }
                        // The timing log covers the whole resolve, whether or not anything was
                        // queued.
                        TimeSpan loResolveTime = DateTime.Now - ldResolveID;
                        CLogger.Info(StringTable.AFphvT1ikI(7286) + (isAuthorized ? StringTable.AFphvT1ikI(6932) : StringTable.AFphvT1ikI(6926)) + StringTable.AFphvT1ikI(6938) + GetSupervisionDebugText(oConn, oCGenericConnectionSupervision) + StringTable.AFphvT1ikI(6946),
                                       loResolveTime.TotalMilliseconds);
                        return;
                    }
                    CLogger.Info(StringTable.AFphvT1ikI(7308) + GetSupervisionDebugText(oConn, oCGenericConnectionSupervision));
                    return;
                }
            }
            CLogger.Info(StringTable.AFphvT1ikI(7342) + GetSupervisionDebugText(oConn, oCGenericConnectionSupervision));
        }

        /// <summary>
        /// Method SendMetodBg.
        /// </summary>
        /// <param name="oValues">Object</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SendMetodBg(object oValues)
        {
            CEventMessage oCEM = null;
            String[] sLsUserGuids = null;
            bool IsSupervision = false;
            DateTime dt = DateTime.MinValue;
            // Items of any other type leave sLsUserGuids null, so nothing is sent or logged.
            if (oValues != null && oValues is Tuple<CEventMessage, string[], bool, DateTime>)
            {
                Tuple<CEventMessage, string[], bool, DateTime> oValuesTpls = ((Tuple<CEventMessage, string[], bool, DateTime>)oValues);
                oCEM = oValuesTpls.Item1;
                sLsUserGuids = oValuesTpls.Item2;
                IsSupervision = oValuesTpls.Item3;
                dt = oValuesTpls.Item4;
            }

            if (sLsUserGuids != null)
            {
                // Non-supervision types are dispatched to the target GUIDs without supervision
                // client filtering.
                if (oCEM.EventType != "supervision")
                {
                    DispatchEvent("", sLsUserGuids, oCEM, IsSupervision, null, false);
                }
                else
                {
                    string sObjectGuid = "";
                    string sDeviceUserGuid = "";
                    if (oCEM.EventMessageGeneric != null && oCEM.EventMessageGeneric.genericCallSupervisionEvent != null)
                    {
                        CIntercomGroup oIntercomGroup = null;
                        CGenericConnectionSupervision oSupervision = oCEM.EventMessageGeneric.genericCallSupervisionEvent;
                        // The object is the intercom group when ObjectGuid names one, and the
                        // message's user otherwise. With an empty ObjectGuid, both GUIDs stay
                        // empty and the event is not sent.
                        if (!string.IsNullOrEmpty(oCEM.ObjectGuid))
                        {
                            oIntercomGroup = CContext.Database.Queryable<CIntercomGroup>().FirstOrDefault(g => g.Guid == oCEM.ObjectGuid);
                            sObjectGuid = (oIntercomGroup != null) ? oIntercomGroup.Guid : oCEM.UserGuid;
                            // The device user is the message's user when the event's object name
                            // equals the device number. Otherwise it is looked up by device number
                            // in the domain of the call's first user.
                            if (oCEM.EventMessageGeneric.objectName == oSupervision.m_deviceNumber)
                            {
                                sDeviceUserGuid = oCEM.UserGuid;
                            }
                            else if (oSupervision.m_Users != null && oSupervision.m_Users.Length > 0 && oSupervision.m_Users[0] != null)
                            {
                                CContact oContact = GetByPhoneNumberCache.Instance.Get(oSupervision.m_deviceNumber, ((CContact)oSupervision.m_Users[0]).DomainGuid);
                                if (oContact != null)
                                {
                                    sDeviceUserGuid = oContact.Guid;
                                }
                            }
                        }

                        // The object must first pass the call supervision filter; the targets are
                        // then narrowed by the send-to filter, and an empty result drops the
                        // event.
                        if (!string.IsNullOrEmpty(sObjectGuid) && CallSupervisionFilter.Instance.CanISendCallSupervisionEventTo(sObjectGuid, oCEM.EventMessageGeneric))
                        {
                            sLsUserGuids = CallSupervisionSendToFilter.Instance.CanISendCallSupervisionEventTo(oCEM.EventMessageGeneric, sLsUserGuids, true);
                            if (sLsUserGuids != null && sLsUserGuids.Length > 0)
                            {
                                // For a user object whose device belongs to another known user,
                                // that device user becomes the object passed on.
                                if (!string.IsNullOrEmpty(sDeviceUserGuid) && oIntercomGroup == null && sObjectGuid == oCEM.UserGuid)
                                {
                                    sObjectGuid = sDeviceUserGuid;
                                }
                                // The resolver step runs only when the cached parameter is on, and
                                // it can shrink sLsUserGuids through its ref parameter before the
                                // direct dispatch.
                                if (CheckCallSupervisionResolver)
                                {
                                    ResolveSupervisionRecipients(sObjectGuid, oCEM, ref sLsUserGuids, sDeviceUserGuid, IsSupervision);
                                }
                                DispatchEvent(sObjectGuid, sLsUserGuids, oCEM, IsSupervision, null, false);
                            }
                        }
                    }
                }

                // Logs the event type, the target count, the enqueue time, the current time and
                // the milliseconds spent in between.
                DateTime dtNow = DateTime.Now;
                CLogger.Info(oCEM.EventType + StringTable.AFphvT1ikI(7394) + sLsUserGuids.Length + StringTable.AFphvT1ikI(7402) + dt.ToString("dd-MMM HH:mm:ss.fff")
                     + StringTable.AFphvT1ikI(7462) + dtNow.ToString("dd-MMM HH:mm:ss.fff") + StringTable.AFphvT1ikI(7510)
                     + (dtNow - dt).TotalMilliseconds + StringTable.AFphvT1ikI(7542));
            }
        }

        /// <summary>
        /// Method CheckRequestSupervision2.
        /// </summary>
        /// <param name="oConn">ISocketConnection</param>
        /// <param name="cEM">CEventMessage</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckRequestSupervision2(ISocketConnection oConn, CEventMessage cEM)
        {
            String sLogMessafe = String.Empty;
            // GetEventAppName can mark the message as an identity event: the first message from a
            // connection whose token yields a name only records that name and is not forwarded.
            string sName = GetEventAppName(oConn, cEM);
            Boolean isBinaryMessage = (cEM != null && cEM.EventMessageObject.GetType() != sLogMessafe.GetType()) ? true : false;

            if (string.IsNullOrWhiteSpace(sName))
            {
                // Falls back to the name of the listener that created the connection; the name is
                // used only in log text.
                sName = oConn.Creator.Name;
            }

            if (cEM.IsIdentityEvent == true)
            {
                return;
            }

            string sLogPrefix = StringTable.AFphvT1ikI(7550) + sName + StringTable.AFphvT1ikI(7636) + oConn.RemoteEndPoint.ToString() + StringTable.AFphvT1ikI(5950) + oConn.ConnectionId;

            // Remove-all type events are copied to the removeItAll connections.
            if ((m_ListCallbackWebSocketEvent.Count > 0) && IsRemoveAllClientEvent(cEM))
            {
                lock (m_ListCallbackWebSocketEvent)
                {
                    foreach (ISocketConnection oConnBase in m_ListCallbackWebSocketEvent.Values)
                    {
                        try
                        {
                            CLogger.Info(sLogPrefix + StringTable.AFphvT1ikI(7654) + oConnBase.RemoteEndPoint.ToString() + StringTable.AFphvT1ikI(5950) + oConn.ConnectionId);
                            oConnBase.BeginSend((byte[])cEM.EventMessageObject);
                        }
                        catch (Exception ex)
                        {
                            CLogger.Info("Error event m_ListCallbackAll: #0 ", ex.Message);
                        }
                        break;
                    }
                }
            }

            // Targets are computed with presence filtering on. Their dispatch to dispatchers and
            // supervision connections happens later, on the background queue, through SendMetodBg.
            String[] sUserGuids = GetTargetUserGuids(cEM, true);

            CEventLog.LogEvent(sUserGuids, cEM.EventType, cEM.EventMessageString);

            if (sUserGuids != null && sUserGuids.Length != 0)
            {
                // Queued with the time of receipt so that SendMetodBg can log the queue delay.
                smartMultiCoreBackgroundWorkerE.Enqueue(new Tuple<CEventMessage, string[], bool, DateTime>(cEM, sUserGuids, isBinaryMessage, DateTime.Now), SendMetodBg);
            }

            // sFilterUserGuids starts null. The first connection that has a user list fills it
            // through ref, and later connections in the loop reuse it.
            String[] sFilterUserGuids = null;
            lock (m_ListCallbackWebSocketPresenceEvent)
            {
                foreach (ISocketConnection oConnBase in m_ListCallbackWebSocketPresenceEvent.Values)
                {
                    int i = 0;
                    // Presence connections receive only binary messages of a subscribed event type
                    // whose targets overlap their user list, or any targets when they have no
                    // list.
                    if (isBinaryMessage && IsEventTypeSubscribed(oConnBase.ConnectionId, cEM) && SendToAllDispatcherConnectionAVAILABLE(oConnBase.ConnectionId, cEM, ref sFilterUserGuids))
                    {
                        try
                        {
                            CLogger.Info(sLogPrefix + StringTable.AFphvT1ikI(7880) + i++ + StringTable.AFphvT1ikI(7956) + oConnBase.RemoteEndPoint.ToString() + StringTable.AFphvT1ikI(5950) + oConn.ConnectionId);
                            oConnBase.BeginSend((byte[])cEM.EventMessageObject);
                        }
                        catch (Exception ex)
                        {
                            CLogger.Info(StringTable.AFphvT1ikI(7976), ex.Message);
                        }
                    }
                }
            }

            if (cEM.EventMessageGeneric != null)
            {
                // The generic event is also handed to the web socket event manager on the thread
                // pool.
                ThreadPool.QueueUserWorkItem(CWsEventManager.OnEventDelegateMethod, cEM.EventMessageGeneric);
            }

            // Peer TMP connections receive every binary message, with no subscription or user
            // filter.
            lock (m_ListCallbackAll)
            {
                foreach (ISocketConnection oConnBase in m_ListCallbackAll.Values)
                {
                    int i = 0;
                    if (isBinaryMessage)
                    {
                        try
                        {
                            CLogger.Info(sLogPrefix + StringTable.AFphvT1ikI(8088) + i++ + StringTable.AFphvT1ikI(7956) + oConnBase.RemoteEndPoint.ToString() + StringTable.AFphvT1ikI(5950) + oConn.ConnectionId);
                            oConnBase.BeginSend((byte[])cEM.EventMessageObject);
                        }
                        catch (Exception ex)
                        {
                            CLogger.Info(StringTable.AFphvT1ikI(8174), ex.Message);
                        }
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckRequestSupervision2Client(ISocketConnection oConn, CEventMessage cEM)
        {
            String sLogMessafe = String.Empty;
            // Handles messages from a peer server: binary ones go to every presence connection
            // unfiltered, then to the local dispatchers of the target users.
            Boolean isSupervision = (cEM != null && cEM.EventMessageObject.GetType() != sLogMessafe.GetType()) ? true : false;
            string sLogPrefix = StringTable.AFphvT1ikI(8310) + oConn.RemoteEndPoint.ToString() + StringTable.AFphvT1ikI(5950) + oConn.ConnectionId;

            lock (m_ListCallbackWebSocketPresenceEvent)
            {
                foreach (ISocketConnection oConnBase in m_ListCallbackWebSocketPresenceEvent.Values)
                {
                    int i = 0;
                    if (isSupervision == true)
                    {
                        CLogger.Info(sLogPrefix + StringTable.AFphvT1ikI(8412) + i++ + StringTable.AFphvT1ikI(7956) + oConnBase.RemoteEndPoint.ToString() + StringTable.AFphvT1ikI(5950) + oConn.ConnectionId);
                        oConnBase.BeginSend((byte[])cEM.EventMessageObject);
                    }
                }
            }

            // Targets are computed without the presence filter.
            String[] EventNameList = GetTargetUserGuids(cEM, true);
            for (int i = 0; (m_CheckDispatcher.Count > 0) && (EventNameList != null) && (i < EventNameList.Length); i++)
            {
                String sEvent = (!String.IsNullOrEmpty(EventNameList[i]) && EventNameList[i].LastIndexOf(";") == EventNameList[i].Length - 1) ? EventNameList[i].Substring(0, EventNameList[i].Length - 1) : EventNameList[i];
                // A named user with connections is served only for binary messages, while
                // allconection reaches every registry whatever the message type.
                if ((m_CheckDispatcher.ContainsKey(sEvent) && (m_CheckDispatcher[sEvent].GetConnectionCount() > 0)) & isSupervision)
                {
                    sLogMessafe += "---> " + sEvent + " : " + m_CheckDispatcher[sEvent].BroadcastEvent(cEM, false) + StringTable.AFphvT1ikI(8458);
                }
                else if (EventNameList[i] == "allconection")
                {
                    int j = 0;
                    lock (m_CheckDispatcher)
                    {
                        foreach (SocketRegistry _CheckDispatcher in m_CheckDispatcher.Values)
                        {
                            sLogMessafe += StringTable.AFphvT1ikI(8472) + j++ + " : " + _CheckDispatcher.BroadcastEvent(cEM, false) + StringTable.AFphvT1ikI(8458);
                        }
                    }
                }
            }

            if (sLogMessafe != string.Empty)
            {
                CLogger.Info(sLogPrefix + StringTable.AFphvT1ikI(466) + sLogMessafe);
            }
        }

        /// <summary>
        /// Sets the user offline when no connection of the user is left.
        /// </summary>
        /// <param name="sTokenUser">String</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetOfflineIfNoConnection(string sTokenUser)
        {
            // A user is set offline only when a registry for the user exists with a connection
            // count of 0 and the server is not shutting down; a user without a registry entry is
            // left as is.
            if (!String.IsNullOrEmpty(sTokenUser) && m_CheckDispatcher.ContainsKey(sTokenUser) && (m_CheckDispatcher[sTokenUser].GetConnectionCount() == 0) && !isShutdown)
            {
                try
                {
                    CPresenceInfo _presenceInfo = new CPresenceInfo() { Type = EPresenceType.Automatic, StatusBusy = "Offline" };
                    CResult oPresenceUpdate = CContext.Controllers.Contacts.SetPresence(sTokenUser, _presenceInfo, true);
                    CLogger.Info("SetPresence: #0 - #1", sTokenUser, (oPresenceUpdate.Ok) ? "Ok" : oPresenceUpdate.ErrorMessage);
                }
                catch (Exception e)
                {
                    CLogger.Info("Error change Presence to offline: #0 #1", sTokenUser, e.Message);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnEventReceived(ISocketConnection oConn, CEventMessage cEM)
        {
            String sSonParamTest = String.Empty;
            Boolean isLogMessafe = (cEM != null && cEM.EventMessageObject.GetType() != sSonParamTest.GetType()) ? true : false;

            // Handling is serialised per connection object, including the re-dispatch threads that
            // CheckEventCallback starts with the same connection.
            lock (oConn)
            {
                try
                {
                    // Branches are tried in order by server type and action: Request registers or
                    // logs new connections, AllowInput routes messages, and Disconnect cleans up
                    // the registries.
                    ESocketServerType _serverType = cEM.ServerTypeDedicated;
                    ESocketEventActionType _eventConnectionActionType = cEM.EventConnectionActionType;
                    // Events and EventsGZip share every branch.
                    Boolean isEventServer = (_serverType == ESocketServerType.Events) || (_serverType == ESocketServerType.EventsGZip);

                    if (isEventServer && (_eventConnectionActionType == ESocketEventActionType.Request))
                    {
                        CLogger.Info(_serverType.ToString() + StringTable.AFphvT1ikI(8810) + oConn.RemoteEndPoint.ToString() + StringTable.AFphvT1ikI(5950) + oConn.ConnectionId);
                    }
                    else if ((_serverType == ESocketServerType.Supervision) && (_eventConnectionActionType == ESocketEventActionType.Request))
                    {
                        CLogger.Info(StringTable.AFphvT1ikI(8904) + oConn.RemoteEndPoint.ToString() + StringTable.AFphvT1ikI(5950) + oConn.ConnectionId);
                    }
                    else if ((_serverType == ESocketServerType.EventsRmt) && (_eventConnectionActionType == ESocketEventActionType.Request))
                    {
                        if (oConn != null)
                        {
                            CLogger.Info(StringTable.AFphvT1ikI(9008) + oConn.RemoteEndPoint.ToString() + StringTable.AFphvT1ikI(5950) + oConn.ConnectionId);
                        }
                        else
                        {
                            CLogger.Info(StringTable.AFphvT1ikI(9152));
                        }
                    }
                    else if ((_serverType == ESocketServerType.AllEvents) && (_eventConnectionActionType == ESocketEventActionType.Request))
                    {
                        if (oConn != null)
                        {
                            CLogger.Info(StringTable.AFphvT1ikI(9320) + oConn.RemoteEndPoint.ToString() + StringTable.AFphvT1ikI(5950) + oConn.ConnectionId);
                        }
                        else
                        {
                            CLogger.Info(StringTable.AFphvT1ikI(9434));
                        }
                        // A new AllEvents connection joins the presence broadcast list until it
                        // registers as a supervision or removeItAll connection.
                        lock (m_ListCallbackWebSocketPresenceEvent)
                        {
                            if (oConn != null && m_ListCallbackWebSocketPresenceEvent.ContainsKey(oConn.ConnectionId) == false)
                                m_ListCallbackWebSocketPresenceEvent.Add(oConn.ConnectionId, oConn);
                            else
                                m_ListCallbackWebSocketPresenceEvent[oConn.ConnectionId] = oConn;
                        }
                    }
                    else if ((_serverType == ESocketServerType.AllEventsTMP) && (_eventConnectionActionType == ESocketEventActionType.Request))
                    {
                        if (oConn != null)
                        {
                            CLogger.Info(StringTable.AFphvT1ikI(9538) + oConn.Creator.Name + StringTable.AFphvT1ikI(7636) + oConn.RemoteEndPoint.ToString() + StringTable.AFphvT1ikI(5950) + oConn.ConnectionId);
                        }
                        else
                        {
                            CLogger.Info(StringTable.AFphvT1ikI(9652));
                        }
                        // A new peer TMP connection joins m_ListCallbackAll and from then on
                        // receives every binary supervision message.
                        lock (m_ListCallbackAll)
                        {
                            if (oConn != null && m_ListCallbackAll.ContainsKey(oConn.ConnectionId) == false)
                                m_ListCallbackAll.Add(oConn.ConnectionId, oConn);
                            else
                                m_ListCallbackAll[oConn.ConnectionId] = oConn;
                        }
                    }
                    else if ((_serverType == ESocketServerType.AllEvents) && (_eventConnectionActionType == ESocketEventActionType.AllowInput))
                    {
                        CheckRequestConnection(oConn, cEM);
                    }
                    else if (isEventServer && (_eventConnectionActionType == ESocketEventActionType.AllowInput))
                    {
                        CheckEventCallback(oConn, cEM);
                    }
                    else if ((_serverType == ESocketServerType.Supervision) && (_eventConnectionActionType == ESocketEventActionType.AllowInput))
                    {
                        CheckRequestSupervision2(oConn, cEM);
                    }
                    else if ((_serverType == ESocketServerType.EventsRmt) && (_eventConnectionActionType == ESocketEventActionType.AllowInput))
                    {
                        CheckRequestSupervision2Client(oConn, cEM);
                    }
                    else if ((_serverType == ESocketServerType.AllEvents) && (_eventConnectionActionType == ESocketEventActionType.Disconnect))
                    {
                        // An AllEvents disconnect removes the connection from every list it can
                        // belong to.
                        lock (m_ListCallbackWebSocketPresenceEvent)
                        {
                            if (m_ListCallbackWebSocketPresenceEvent.ContainsKey(oConn.ConnectionId))
                                m_ListCallbackWebSocketPresenceEvent.Remove(oConn.ConnectionId);
                        }

                        lock (m_ListCallbackWebSocketEvent)
                        {
                            if (m_ListCallbackWebSocketEvent.ContainsKey(oConn.ConnectionId))
                                m_ListCallbackWebSocketEvent.Remove(oConn.ConnectionId);
                        }

                        // For a supervision connection, the user GUID at entry 0 of its user list
                        // is read before that list is removed, so the user can be set offline when
                        // no dispatcher connection remains.
                        if (m_ListCallbackSupervisionEvent.ContainsKey(oConn.ConnectionId))
                        {
                            m_ListCallbackSupervisionEvent.Remove(oConn.ConnectionId);

                            if (m_ListUserConnections.ContainsKey(oConn.ConnectionId))
                            {
                                List<String> oUserConn = m_ListUserConnections[oConn.ConnectionId];
                                if (oUserConn != null && oUserConn.Count > 0)
                                {
                                    SetOfflineIfNoConnection(oUserConn[0]);
                                }
                            }
                        }

                        if (m_ListUserConnections.ContainsKey(oConn.ConnectionId))
                        {
                            m_ListUserConnections.Remove(oConn.ConnectionId);
                        }

                        if (m_ListUserConnectionsAll.ContainsKey(oConn.ConnectionId))
                        {
                            m_ListUserConnectionsAll.Remove(oConn.ConnectionId);
                        }
                    }
                    else if ((_serverType == ESocketServerType.AllEventsTMP) && (_eventConnectionActionType == ESocketEventActionType.Disconnect))
                    {
                        lock (m_ListCallbackAll)
                        {
                            if (m_ListCallbackAll.ContainsKey(oConn.ConnectionId))
                                m_ListCallbackAll.Remove(oConn.ConnectionId);
                        }
                    }
                    else if (isEventServer && (_eventConnectionActionType == ESocketEventActionType.Disconnect))
                    {
                        lock (m_ListClientTypeToken)
                        {
                            // The key matches the one SetTimmer wrote at login; when no such key
                            // exists, the disconnect changes nothing.
                            string sKey = _serverType.ToString() + StringTable.AFphvT1ikI(9800) + oConn.ConnectionId.ToString();
                            if (m_ListClientTypeToken.ContainsKey(sKey))
                            {
                                string sTokenUser = m_ListClientTypeToken[sKey];
                                // The mobile flag is read from the registry before the connection
                                // is removed from it.
                                bool isMobile = m_CheckDispatcher[sTokenUser].IsSubscribed(oConn.ConnectionId);
                                CLogger.Info(StringTable.AFphvT1ikI(9806) + oConn.Creator.Name + StringTable.AFphvT1ikI(9918) + oConn.RemoteEndPoint.ToString() + StringTable.AFphvT1ikI(5950) + oConn.ConnectionId, sTokenUser);
                                if (!string.IsNullOrEmpty(sTokenUser))
                                {
                                    m_CheckDispatcher[sTokenUser].RemoveConnection(oConn);
                                    m_ListClientTypeToken.Remove(sKey);
                                    lock (m_ListEventThatCanTouchUserPresence)
                                    {
                                        if (m_ListEventThatCanTouchUserPresence.Contains(sTokenUser))
                                        {
                                            m_ListEventThatCanTouchUserPresence.Remove(sTokenUser);
                                        }
                                    }
                                    try
                                    {
                                        // Mobile clients get a mobile presence update, others only
                                        // a statistics entry. SetOfflineIfNoConnection then sets
                                        // automatic offline presence once the user has no
                                        // connection left.
                                        if (isMobile)
                                        {
                                            CPresenceInfo _presenceInfo = new CPresenceInfo() { Type = EPresenceType.Mobile, UserPresenceGuid = sTokenUser, StatusBusy = StringTable.AFphvT1ikI(9940), Start = DateTime.Now };
                                            CResult oPresenceUpdate = CContext.Controllers.Contacts.SetPresence(sTokenUser, _presenceInfo, true);
                                            CLogger.Info(StringTable.AFphvT1ikI(9968), sTokenUser, (oPresenceUpdate.Ok) ? "Ok" : oPresenceUpdate.ErrorMessage);
                                        }
                                        else
                                        {
                                            CStatsManager.SetStatsPresenceHistory(sTokenUser, false, EApplication.EventService);
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        CLogger.Info("Error change Presence to offline: #0 #1", sTokenUser, e.Message);
                                    }
                                    SetOfflineIfNoConnection(sTokenUser);
                                }
                            }
                        }
                    }
                    else if ((_serverType == ESocketServerType.Supervision) && (_eventConnectionActionType == ESocketEventActionType.Disconnect) && m_LstUserGuidFromIdentityEvent.ContainsKey(oConn.ConnectionId))
                    {
                        string sRemovedName = string.Empty;
                        // Dropping the cached name makes a later connection with the same id
                        // derive its name again and send a new identity event.
                        m_LstUserGuidFromIdentityEvent.TryRemove(oConn.ConnectionId, out sRemovedName);
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged and not rethrown, so the socket service keeps running.
                    CLogger.Error(ex, true);
                }
            }
        }

        /// <summary>
        /// Method DiscoverUserGuidFromToken.
        /// </summary>
        /// <param name="sToken">String</param>
        /// <returns>String.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string DiscoverUserGuidFromToken(string sToken)
        {
            try
            {
                if (String.IsNullOrEmpty(sToken) == false)
                {
                    // One special token maps to itself instead of to a user; GetTargetUserGuids
                    // treats the same value as a broadcast user GUID.
                    if (sToken == StringTable.AFphvT1ikI(10136)) return StringTable.AFphvT1ikI(10136);
                    CContact oCToken = CContext.Controllers.Tokens.GetUserByToken(sToken, true);
                    if (oCToken != null)
                    {
                        return oCToken.Guid;
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
            // Empty is returned for an empty, unknown or failing token.
            return string.Empty;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Boolean IsClientEvent(object oObject, String sSonParamTest = "POConection", String sUserTest = "PO")
        {
            Boolean isAllConection = false;
            String sLog = String.Empty;
            // Only byte arrays are inspected; any other object gives false.
            if (oObject is byte[])
            {
                String sSonMethodInitTest = StringTable.AFphvT1ikI(10212) + sSonParamTest + StringTable.AFphvT1ikI(508);
                String sSonMethodEndTest = StringTable.AFphvT1ikI(10218) + sSonParamTest + StringTable.AFphvT1ikI(508);
                // The bytes are decoded with CDelimiter.MsgEncoding and searched for an opening
                // and a closing marker built around the parameter name; the text between them must
                // equal sUserTest exactly.
                sLog = Encoding.GetEncoding(CDelimiter.MsgEncoding).GetString((byte[])oObject, 0, ((byte[])oObject).Length);
                // Both markers must be found after position 0; a marker at the very start counts
                // as missing.
                if (sLog.IndexOf(sSonMethodInitTest) > 0 && sLog.IndexOf(sSonMethodEndTest) > 0)
                {
                    isAllConection = sLog.Substring(
                            sLog.IndexOf(sSonMethodInitTest) + sSonMethodInitTest.Length,
                            sLog.IndexOf(sSonMethodEndTest) - (sLog.IndexOf(sSonMethodInitTest) + sSonMethodInitTest.Length)
                            ) == sUserTest;
                }
                else
                {
                    // When the default name is not found, one retry checks a second parameter name
                    // against the Administration application name.
                    if (sSonParamTest == "POConection")
                    {
                        isAllConection = IsClientEvent(oObject, StringTable.AFphvT1ikI(10226), EApplication.Administration.ToString());
                    }
                }
            }
            return isAllConection;
        }

        /// <summary>
        /// Method IsRemoveAllClientEvent.
        /// </summary>
        /// <param name="cEventMessage">CEventMessage</param>
        /// <returns>Boolean.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Boolean IsRemoveAllClientEvent(CEventMessage cEventMessage)
        {
            Boolean isSupMethod = false;
            try
            {
                String sSupMethod = cEventMessage.EventType;

                // Accepts four event types, three of which IsSupervisionEvent also accepts; a null
                // message is caught and gives false.
                if (sSupMethod == StringTable.AFphvT1ikI(10238) || sSupMethod == StringTable.AFphvT1ikI(10260) || sSupMethod == StringTable.AFphvT1ikI(10304) || sSupMethod == StringTable.AFphvT1ikI(10330))
                {
                    isSupMethod = true;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
            return isSupMethod;
        }

        /// <summary>
        /// Method IsSupervisionEvent.
        /// </summary>
        /// <param name="cEventMessage">CEventMessage</param>
        /// <returns>Boolean.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Boolean IsSupervisionEvent(CEventMessage cEventMessage)
        {
            Boolean isSupMethod = false;
            try
            {
                String sSupMethod = cEventMessage.EventType;

                // Accepts six event types, including the literal supervision type; any other type,
                // or a failure while reading the type, gives false.
                if (sSupMethod == StringTable.AFphvT1ikI(10304) || sSupMethod == StringTable.AFphvT1ikI(10238) || sSupMethod == StringTable.AFphvT1ikI(10360)
                    || sSupMethod == "supervision" || sSupMethod == StringTable.AFphvT1ikI(10330) || sSupMethod == StringTable.AFphvT1ikI(10392))
                {
                    isSupMethod = true;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
            return isSupMethod;
        }

        /// <summary>
        /// Method DispatcherConnectionAddAvailable.
        /// </summary>
        /// <param name="sUserIds">String[]</param>
        /// <returns>Boolean.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Boolean DispatcherConnectionAddAvailable(ref String[] sUserIds)
        {
            Boolean isDispatcherConnectionAddAvailable = false;
            // Returns true as soon as one supervision connection would receive events for these
            // GUIDs, which includes any connection without a user list. Returns false for null or
            // empty input or when there is no supervision connection.
            ICollection<ISocketConnection> lSockCon = m_ListCallbackSupervisionEvent.Values;

            if ((sUserIds != null) && (sUserIds.Length > 0))
                foreach (ISocketConnection _ISocketConnection in lSockCon)
                {
                    isDispatcherConnectionAddAvailable |= SendToAllDispatcherConnectionAVAILABLE(_ISocketConnection.ConnectionId, null, ref sUserIds);
                    if (isDispatcherConnectionAddAvailable == true) break;
                }
            return isDispatcherConnectionAddAvailable;
        }

        /// <summary>
        /// Method SendToAllDispatcherConnectionAVAILABLE.
        /// </summary>
        /// <param name="iId">Int64</param>
        /// <param name="cEventMessage">CEventMessage</param>
        /// <param name="sUserIds">String[]</param>
        /// <returns>Boolean.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Boolean SendToAllDispatcherConnectionAVAILABLE(Int64 iId, CEventMessage cEventMessage, ref String[] sUserIds)
        {
            Boolean isSendToAll = false;

            lock (m_ListUserConnections)
            {
                try
                {
                    // A connection with no entry, or with an empty user list, accepts every event.
                    if (!m_ListUserConnections.ContainsKey(iId))
                    {
                        isSendToAll = true;
                    }
                    else if ((m_ListUserConnections[iId] == null) || (m_ListUserConnections[iId].Count == 0))
                    {
                        isSendToAll = true;
                    }
                    else
                    {
                        // Targets are computed only when the caller passed null, then written back
                        // through ref so the caller can reuse them for the next connection.
                        if (sUserIds == null) sUserIds = GetTargetUserGuids(cEventMessage, false);
                        if ((sUserIds != null) && (sUserIds.Length > 0))
                        {
                            // Otherwise the targets must share at least one GUID with the
                            // connection's list. Example: targets {A,B} with list {B} give true;
                            // with list {C} they give false.
                            IEnumerable<String> lsOrdenadoPais = sUserIds.ToList().Intersect(m_ListUserConnections[iId]);
                            if (lsOrdenadoPais != null && lsOrdenadoPais.Count() > 0)
                            {
                                // at least one
                                isSendToAll = true;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex, true);
                }
            }
            return isSendToAll;
        }

        /// <summary>
        /// Checks whether the connection subscribed to the event type of the message.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Boolean IsEventTypeSubscribed(Int64 iId, CEventMessage cEventMessage)
        {
            Boolean isSubscribed = false;

            lock (m_ListUserConnectionsAll)
            {
                try
                {
                    if (!m_ListUserConnectionsAll.ContainsKey(iId))
                    {
                        isSubscribed = true;
                    }
                    else
                    {
                        // Example: a connection with list {X} receives only events of type X,
                        // while a connection with no entry or an empty list receives every type. A
                        // failure leaves the result false.
                        isSubscribed = (m_ListUserConnectionsAll[iId] == null) || (m_ListUserConnectionsAll[iId].Count == 0) || m_ListUserConnectionsAll[iId].Contains(cEventMessage.EventType);
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex, true);
                }
            }
            return isSubscribed;
        }

        /// <summary>
        /// Finds the GUIDs of the users an event is sent to.
        /// </summary>
        /// <param name="cEM"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String[] GetTargetUserGuids(CEventMessage cEM, bool bfilterClient = true)
        {
            String[] sUserGuids = null;
            try
            {
                // Checks run in this order: the special user GUID, the allconection object, an
                // object GUID by event type, then the user GUID alone. An empty array means no
                // target, and an unhandled event type leaves null.
                if (cEM.UserGuid == StringTable.AFphvT1ikI(10136))
                {
                    sUserGuids = new String[] { StringTable.AFphvT1ikI(10136) };
                }
                else if (cEM.ObjectGuid == "allconection")
                {
                    sUserGuids = new String[] { "allconection" };
                }
                else if (!String.IsNullOrEmpty(cEM.ObjectGuid))
                {
                    String sEventType = cEM.EventType;

                    // Three event types go to users authorized on the object as intercom, and the
                    // next type uses device authorization.
                    if (sEventType == StringTable.AFphvT1ikI(10238) || sEventType == StringTable.AFphvT1ikI(10434) || sEventType == StringTable.AFphvT1ikI(10304))
                    {
                        sUserGuids = CContext.Controllers.Authorizations.GetAuthorizedUsersGuidsBySomething(cEM.ObjectGuid, EGuidType.Intercom, true);
                    }
                    else if (sEventType == StringTable.AFphvT1ikI(10360)) // authorize for the device of the group
                    {
                        sUserGuids = CContext.Controllers.Authorizations.GetAuthorizedUsersGuidsBySomething(cEM.ObjectGuid, EGuidType.Device, true);
                    }
                    else if (sEventType == "supervision")
                    {
                        // For supervision, a per-user parameter, true by default, turns on the
                        // authorization lookup; when it is off, only the message's user is
                        // targeted.
                        if (CContext.Controllers.Parameters.GetValue<bool>(StringTable.AFphvT1ikI(10474), true, cEM.UserGuid, StringTable.AFphvT1ikI(702)))
                        {
                            String[] sSupervisorGuids = CContext.Controllers.Authorizations.GetAuthorizedUsersGuidsBySomething(cEM.ObjectGuid, EGuidType.Supervisor, true);
                            sUserGuids = CContext.Controllers.Authorizations.GetAuthorizedUsersGuidsBySomething(cEM.ObjectGuid, EGuidType.Intercom, true);
                            if (sUserGuids == null)
                            {
                                sUserGuids = sSupervisorGuids;
                            }
                            else if (sSupervisorGuids != null)
                            {
                                // Supervisor and intercom authorizations are merged without
                                // duplicates.
                                sUserGuids = sUserGuids.Union(sSupervisorGuids).ToArray();
                            }

                            if (sUserGuids != null && sUserGuids.Length > 0)
                            {
                                List<string> lsAuthorizedGuids = new List<string>();
                                String[] sAvailableGuids = sUserGuids.ToArray();
                                // If any supervision connection would accept these GUIDs, all of
                                // them are kept; otherwise only users with open dispatcher
                                // connections who are authorized for the call's device in its
                                // domain.
                                bool hasAuthorizedUser = DispatcherConnectionAddAvailable(ref sAvailableGuids);
                                if (hasAuthorizedUser && sAvailableGuids != null && sAvailableGuids.Length > 0)
                                {
                                    lsAuthorizedGuids.AddRange(sAvailableGuids);
                                }

                                sUserGuids.ToList().ForEach(sGuid =>
                                {
                                    hasAuthorizedUser = m_CheckDispatcher.ContainsKey(sGuid) && m_CheckDispatcher[sGuid].GetConnectionCount() > 0;
                                    if (hasAuthorizedUser)
                                    {
                                        CGenericConnectionSupervision oSupervision = cEM.EventMessageGeneric.genericCallSupervisionEvent;
                                        string sDomainGuid = (oSupervision.m_Users != null && oSupervision.m_Users.Length > 0 && oSupervision.m_Users[0] != null) ? ((CContact)oSupervision.m_Users[0]).DomainGuid : "";
                                        hasAuthorizedUser = CallSupervisionAuthorization.Instance.IsAuthorized(sDomainGuid, sGuid, oSupervision.m_deviceNumber);
                                        if (hasAuthorizedUser)
                                        {
                                            lsAuthorizedGuids.Add(sGuid);
                                        }
                                    }
                                });

                                // Distinct removes GUIDs added by both steps. Example: merged
                                // {A,B} with an unfiltered supervision connection keeps {A,B};
                                // with no such connection, and only A connected and authorized,
                                // the result is {A}.
                                sUserGuids = lsAuthorizedGuids.Distinct().ToArray();
                            }
                        }
                        else
                        {
                            sUserGuids = new String[] { cEM.UserGuid };
                        }
                    }
                    else if (sEventType == StringTable.AFphvT1ikI(10330))
                    {
                        // Internal presence goes to the dispatchers authorized on the object when
                        // the per-object parameter, true by default, is on, and to the object
                        // otherwise. Mobile presence goes to the object, and any other presence
                        // goes to users authorized on the contact.
                        if ((cEM.EventMessageGeneric != null) && (cEM.EventMessageGeneric.genericPresenceEvent != null) && (cEM.EventMessageGeneric.genericPresenceEvent.Length > 0)
                            && (cEM.EventMessageGeneric.genericPresenceEvent[0] != null) && (cEM.EventMessageGeneric.genericPresenceEvent[0].PresenceType == EPresenceType.Internal))
                        {
                            if (CContext.Controllers.Parameters.GetValue<bool>(":EventApp:GiveAccessToSupervisorAndDispatcher", true, cEM.ObjectGuid, StringTable.AFphvT1ikI(702)) == true)
                            {
                                sUserGuids = CContext.Controllers.Authorizations.GetAuthorizedUsersGuidsBySomething(cEM.ObjectGuid, EGuidType.Dispatcher, true);
                            }
                            else if (!String.IsNullOrEmpty(cEM.ObjectGuid))
                            {
                                sUserGuids = new String[] { cEM.ObjectGuid };
                            }
                        }
                        else if ((cEM.EventMessageGeneric != null) && (cEM.EventMessageGeneric.genericPresenceEvent != null) && (cEM.EventMessageGeneric.genericPresenceEvent.Length > 0)
                            && (cEM.EventMessageGeneric.genericPresenceEvent[0] != null) && (cEM.EventMessageGeneric.genericPresenceEvent[0].PresenceType == EPresenceType.Mobile))
                        {
                            if (!String.IsNullOrEmpty(cEM.ObjectGuid))
                            {
                                sUserGuids = new String[] { cEM.ObjectGuid };
                            }
                        }
                        else if (!String.IsNullOrEmpty(cEM.ObjectGuid))
                        {
                            sUserGuids = CContext.Controllers.Authorizations.GetAuthorizedUsersGuidsBySomething(cEM.ObjectGuid, EGuidType.Contact, true);
                        }
                    }
                    else if (sEventType == "generic")
                    {
                        // A generic event for the mobile token targets the user with a trailing
                        // semicolon, which CheckRequestEvent strips again.
                        if (cEM.ObjectGuid == CContext.Controllers.Tokens.MOBILE_TOKEN && !String.IsNullOrEmpty(cEM.UserGuid))
                        {
                            sUserGuids = new String[] { cEM.UserGuid + ";" };
                        }
                    }
                }
                else if (!String.IsNullOrEmpty(cEM.UserGuid))
                {
                    sUserGuids = new String[] { cEM.UserGuid };
                }
                else
                {
                    // A message with neither object nor user gives an empty array.
                    sUserGuids = new String[0];
                }

                // With filtering on, for one event type whose sender is in
                // m_ListEventThatCanTouchUserPresence, every user in that list is removed from the
                // targets.
                if ((bfilterClient == true) && (sUserGuids != null) && (sUserGuids.Length > 0) && (cEM.EventType == StringTable.AFphvT1ikI(10238)) && m_ListEventThatCanTouchUserPresence.Contains(cEM.UserGuid))
                {
                    lock (m_ListEventThatCanTouchUserPresence)
                    {
                        sUserGuids = sUserGuids.ToList().Except(m_ListEventThatCanTouchUserPresence).ToArray();
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure, the targets assigned so far are returned, which can be null.
                CLogger.Error(ex, true);
            }
            return sUserGuids;
        }

        /// <summary>
        /// Finds the supervision connections an event is sent to; a single 0 means all of them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Int64[] GetAdministrationConnectionIds(CEventMessage cEM)
        {
            Int64[] IdsAdministration = null;
            List<Int64> lsIds = null;
            try
            {
                // First group of three types: find the users concerned, then select the
                // supervision connections that follow any of them.
                if ((m_ListCallbackSupervisionEvent.Count > 0) && (cEM.EventType == StringTable.AFphvT1ikI(10238) || cEM.EventType == StringTable.AFphvT1ikI(10360) || cEM.EventType == StringTable.AFphvT1ikI(10304)))
                {
                    String[] sUserGuids = null;
                    // One of these types, and any message without an object GUID, uses the
                    // message's own user; with neither, the list is empty and null is returned.
                    if (!String.IsNullOrEmpty(cEM.ObjectGuid) && cEM.EventType != StringTable.AFphvT1ikI(10304))
                    {
                        if (cEM.EventType == StringTable.AFphvT1ikI(10238))
                        {
                            sUserGuids = CContext.Controllers.Authorizations.GetAuthorizedUsersGuidsBySomething(cEM.ObjectGuid, EGuidType.Intercom, true);
                        }
                        else if (cEM.EventType == StringTable.AFphvT1ikI(10360)) // authorize for the device of the group
                        {
                            sUserGuids = CContext.Controllers.Authorizations.GetAuthorizedUsersGuidsBySomething(cEM.ObjectGuid, EGuidType.Device, true);
                        }
                    }
                    else if (!String.IsNullOrEmpty(cEM.UserGuid))
                    {
                        sUserGuids = new String[] { cEM.UserGuid };
                    }
                    else
                    {
                        sUserGuids = new String[] { };
                    }

                    if (sUserGuids != null && sUserGuids.Length > 0)
                    {
                        foreach (Int64 Idi64 in m_ListCallbackSupervisionEvent.Keys)
                        {
                            // A connection is chosen when its user list contains any of the users.
                            if (!String.IsNullOrEmpty(sUserGuids.FirstOrDefault(m_UserGuid => m_ListUserConnections.ContainsKey(Idi64) && m_ListUserConnections[Idi64] != null && m_ListUserConnections[Idi64].Contains(m_UserGuid))))
                            {
                                if (lsIds == null) lsIds = new List<Int64>();
                                lsIds.Add(Idi64);
                            }
                        }
                    }

                    // When no connection is chosen, the result stays null and
                    // SendToSupervisionClients sends to none.
                    if (lsIds != null && lsIds.Count > 0)
                        IdsAdministration = lsIds.ToArray();
                }
                else if ((m_ListCallbackSupervisionEvent.Count > 0) && (cEM.EventType == StringTable.AFphvT1ikI(10330) || cEM.EventType == "supervision" || cEM.EventType == StringTable.AFphvT1ikI(10392)))
                {
                    // Second group: presence, supervision and one more type select connections by
                    // the domain of the event's subject when the parameter read below, true by
                    // default, is on. When it is off, the result is [0] and every supervision
                    // connection is chosen.
                    string sLookupGuid = "";
                    string sDomainGuid = "";

                    if (CContext.Controllers.Parameters.GetValue<bool>(StringTable.AFphvT1ikI(10568), true, "", StringTable.AFphvT1ikI(6110)))
                    {
                        if (cEM.EventType == StringTable.AFphvT1ikI(10330))
                        {
                            sLookupGuid = cEM.ObjectGuid;
                        }

                        if (cEM.EventType == "supervision" || cEM.EventType == StringTable.AFphvT1ikI(10392))
                        {
                            if (!String.IsNullOrEmpty(cEM.UserGuid))
                            {
                                sLookupGuid = cEM.UserGuid;
                            }

                            // Without a user, the domain comes from the intercom group named by
                            // ObjectGuid; otherwise it comes from the contact looked up by GUID.
                            if (String.IsNullOrEmpty(sLookupGuid))
                            {
                                CIntercomGroup oIntercomGroup = CContext.Database.Queryable<CIntercomGroup>().FirstOrDefault(g => g.Guid == cEM.ObjectGuid);
                                if (oIntercomGroup != null)
                                {
                                    sDomainGuid = oIntercomGroup.DomainGuid;
                                }
                            }
                        }

                        if (String.IsNullOrEmpty(sDomainGuid) && !String.IsNullOrEmpty(sLookupGuid))
                        {
                            CContact oLookupContact = CContext.Database.Queryable<CContact>().FirstOrDefault(c => c.Guid == sLookupGuid);
                            if (oLookupContact != null)
                            {
                                sDomainGuid = oLookupContact.DomainGuid;
                            }
                        }

                        if (!String.IsNullOrEmpty(sDomainGuid))
                        {
                            foreach (Int64 Idi64 in m_ListCallbackSupervisionEvent.Keys)
                            {
                                if (m_ListUserConnections.ContainsKey(Idi64) && m_ListUserConnections[Idi64] != null)
                                {
                                    // Each user of each connection is looked up, and a connection
                                    // is added once per matching user. Repeats do no harm, because
                                    // the ids are only used for membership tests.
                                    foreach (string sUserGuid in m_ListUserConnections[Idi64])
                                    {
                                        CContact oUserContact = CContext.Database.Queryable<CContact>().FirstOrDefault(c => c.Guid == sUserGuid);
                                        if (oUserContact != null && sDomainGuid == oUserContact.DomainGuid)
                                        {
                                            if (lsIds == null) lsIds = new List<Int64>();
                                            lsIds.Add(Idi64);

                                            // For the last type, a match also requires the user to
                                            // pass IsInProvisionGroup; otherwise the id just added
                                            // is removed again.
                                            if (cEM.EventType == StringTable.AFphvT1ikI(10392) && !IsInProvisionGroup(sUserGuid, cEM.UserGuid))
                                            {
                                                lsIds.RemoveAt(lsIds.Count - 1);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // A rule event with UpdateAll clears the selection, so the result stays
                        // null.
                        if (cEM.EventType == StringTable.AFphvT1ikI(10392) && cEM.EventMessageGeneric.genericRuleEvent != null && cEM.EventMessageGeneric.genericRuleEvent.UpdateAll)
                        {
                            lsIds = null;
                        }
                    }
                    else
                    {
                        IdsAdministration = new Int64[1];
                    }

                    if (lsIds != null && lsIds.Count > 0)
                    {
                        IdsAdministration = lsIds.ToArray();
                    }
                }
                else
                {
                    // Any other event type, or no supervision connection, gives [0], meaning all;
                    // SendToSupervisionClients still checks the type on its own.
                    IdsAdministration = new Int64[1];
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
            return IdsAdministration;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Boolean IsInProvisionGroup(string _objectGuid, string sParentDomain)
        {
            // Reads the provision group name configured for the connection's user; when none is
            // configured, the result is false.
            string sGroupName = CContext.Controllers.Parameters.GetValue<string>(":Supervision:GroupProvision", "", _objectGuid, StringTable.AFphvT1ikI(702));
            Boolean isShow = false;
            if (!string.IsNullOrEmpty(sGroupName))
            {
                // sParentDomain receives the message's user GUID. The result is true when that
                // user belongs to a group whose name equals the configured one, ignoring case.
                string[] asGroupGuid = CContext.Controllers.Admin.GetGroupsGuidsByUser(sParentDomain);
                if (asGroupGuid != null && asGroupGuid.Length > 0)
                {
                    IEnumerable<CGroup> _CGroup = CContext.Database.Queryable<CGroup>().Where(w => w.Name.ToUpper() == sGroupName.ToUpper());

                    if (_CGroup != null && _CGroup.Count() > 0)
                    {
                        foreach (CGroup item in _CGroup)
                        {
                            if (asGroupGuid.Contains(item.Guid))
                            {
                                isShow = true;

                                break;
                            }
                        }
                    }
                }
            }

            return isShow;
        }

        /// <summary>
        /// Remembers the user of a connection per server type.
        /// </summary>
        /// <param name="iId">Int64</param>
        /// <param name="sUser">String</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetTimmer(Int64 iId, String sUser, ESocketServerType oServerType)
        {
            lock (m_ListClientTypeToken)
            {
                try
                {
                    // Example: server type Events and connection 42 give the key "Events", the
                    // separator, then "42". A repeated login on the same connection overwrites the
                    // user.
                    String sKey = oServerType.ToString() + StringTable.AFphvT1ikI(9800) + iId.ToString();
                    if (m_ListClientTypeToken.ContainsKey(sKey))
                    {
                        m_ListClientTypeToken[sKey] = sUser;
                    }
                    else
                    {
                        m_ListClientTypeToken.Add(sKey, sUser);
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex, true);
                }
            }
        }

        /// <summary>
        /// Adds values to the list of a connection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FillListDictionary(Dictionary<Int64, List<string>> m_ListUserConnectionsX, Int64 iId, string[] aValue)
        {
            lock (m_ListUserConnectionsX)
            {
                try
                {
                    // The entry is created first, so even null values leave an empty list for the
                    // connection.
                    if (!m_ListUserConnectionsX.ContainsKey(iId))
                        m_ListUserConnectionsX.Add(iId, null);

                    if (m_ListUserConnectionsX.ContainsKey(iId))
                    {
                        if (m_ListUserConnectionsX[iId] == null)
                            m_ListUserConnectionsX[iId] = new List<string>();

                        if ((m_ListUserConnectionsX[iId] != null) && (aValue != null))
                            foreach (string sValue in aValue)
                            {
                                // Duplicates are skipped. Example: an existing {A} plus {A,B}
                                // gives {A,B}.
                                if (m_ListUserConnectionsX[iId].Contains(sValue) == false)
                                    m_ListUserConnectionsX[iId].Add(sValue);
                            }
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex, true);
                }
            }
        }

        /// <summary>
        /// Replaces the list of a connection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AssignListDictionary(Dictionary<Int64, List<string>> m_ListUserConnectionsX, Int64 iId, string[] aValue)
        {
            List<string> sValue = new List<string>();

            // Null or empty input stores an empty list, which the filters read as no restriction.
            if ((aValue != null) && (aValue.Length > 0)) sValue = new List<string>(aValue);

            lock (m_ListUserConnectionsX)
            {
                try
                {
                    if (!m_ListUserConnectionsX.ContainsKey(iId))
                        m_ListUserConnectionsX.Add(iId, sValue);

                    else if (m_ListUserConnectionsX.ContainsKey(iId))
                        m_ListUserConnectionsX[iId] = sValue;
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex, true);
                }
            }
        }

        /// <summary>
        /// Removes values from the list of a connection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemoveItemListDictionary(Dictionary<Int64, List<string>> m_ListUserConnectionsX, Int64 iId, string[] aValue)
        {
            lock (m_ListUserConnectionsX)
            {
                try
                {
                    // Connections without an entry are left alone. Removing every value leaves an
                    // empty list, which the filters read as no restriction.
                    if (m_ListUserConnectionsX.ContainsKey(iId))
                    {
                        if (m_ListUserConnectionsX[iId] == null)
                            m_ListUserConnectionsX[iId] = new List<string>();

                        if ((m_ListUserConnectionsX[iId] != null) && (aValue != null))
                            foreach (string sValue in aValue)
                            {
                                if (m_ListUserConnectionsX[iId].Contains(sValue))
                                    m_ListUserConnectionsX[iId].Remove(sValue);
                            }
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex, true);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetEventAppNameBase(string sMessage)
        {
            string sName = string.Empty;
            string sToken = CDelimiter.GetTokenGuid(sMessage);
            // Known tokens map to fixed names, an unknown token is returned as the name itself,
            // and a missing token gives an empty name.
            if (!string.IsNullOrWhiteSpace(sToken))
            {
                if (sToken == StringTable.AFphvT1ikI(10692)) sName = StringTable.AFphvT1ikI(11452);
                else if (sToken == StringTable.AFphvT1ikI(10768)) sName = StringTable.AFphvT1ikI(11480);
                else if (sToken == StringTable.AFphvT1ikI(10844)) sName = StringTable.AFphvT1ikI(11510);
                else if (sToken == StringTable.AFphvT1ikI(10920)) sName = StringTable.AFphvT1ikI(11538);
                else if (sToken == StringTable.AFphvT1ikI(10996)) sName = StringTable.AFphvT1ikI(11568);
                else if (sToken == StringTable.AFphvT1ikI(11072)) sName = StringTable.AFphvT1ikI(11598);
                else if (sToken == StringTable.AFphvT1ikI(10136)) sName = StringTable.AFphvT1ikI(11632);
                else if (sToken == StringTable.AFphvT1ikI(11148)) sName = StringTable.AFphvT1ikI(11662);
                else if (sToken == "removeItAll") sName = StringTable.AFphvT1ikI(11692);
                else if (sToken == StringTable.AFphvT1ikI(11224)) sName = StringTable.AFphvT1ikI(11724);
                else if (sToken == StringTable.AFphvT1ikI(11300)) sName = StringTable.AFphvT1ikI(11758);
                else if (sToken == StringTable.AFphvT1ikI(11376)) sName = StringTable.AFphvT1ikI(11790);
                else sName = sToken;
            }
            return sName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetEventAppName(ISocketConnection oConn, CEventMessage cEM)
        {
            string sName = string.Empty;
            if (oConn != null)
            {
                // A name already cached for the connection is used first. Otherwise a name is
                // derived from the message token and cached, and the message is marked as an
                // identity event.
                if (m_LstUserGuidFromIdentityEvent.ContainsKey(oConn.ConnectionId))
                {
                    sName = m_LstUserGuidFromIdentityEvent[oConn.ConnectionId];
                }

                if (string.IsNullOrWhiteSpace(sName))
                {
                    sName = GetEventAppNameBase(cEM.EventMessageString);
                    if (string.IsNullOrWhiteSpace(sName) == false)
                    {
                        if (m_LstUserGuidFromIdentityEvent.ContainsKey(oConn.ConnectionId) == false)
                        {
                            m_LstUserGuidFromIdentityEvent.TryAdd(oConn.ConnectionId, sName);
                        }
                        else
                        {
                            m_LstUserGuidFromIdentityEvent[oConn.ConnectionId] = sName;
                        }
                        cEM.IsIdentityEvent = true;
                    }
                }
            }
            return sName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static CEventAppPool()
        {
            // Runs before the first instance is created, so the first constructor call performs
            // the shared setup and both multicast modes start off.
            bFirstStart = true;
            xml_IsWindowsIntegrated = false;
            xml_IsWindowsClient = false;
        }
    }
}
