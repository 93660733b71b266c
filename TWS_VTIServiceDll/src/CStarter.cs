/*
 * Runs a monitoring service over telephony domains that have TAPI PBX links. The constructor reads
 * the instance's domain list and global flags from stored parameters, applies a remoting config
 * file and starts background work; Start then runs on its own thread. Start opens a socket client
 * to a local event server and builds one CMonitor per selected domain. For each monitor it starts
 * supervisor and phone-queue monitoring, then subscribes to configuration updates in WatchConfig.
 * The update handlers re-read database rows and start or stop monitors on the matching domain's
 * monitor. All fields are static, so every instance shares the same monitors, event provider and
 * domain list.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Threading;
using System.Runtime.Remoting;
using System.ServiceModel;
using System.ServiceModel.Description;


using System.Collections;
using System.Diagnostics;
using System.Linq;

using System.Net;
using System.Net.Sockets;

using TWS_Logger;
using Prironor.Trace;
using TWS_Constants;
using TWS_Interfaces;
using SelleNia;
using TWS_Database;
using TWS_Factory;
using Telvirex.TWS.GenericClass;
using TWS_Sockets;

using System.ServiceProcess;



namespace Telvirex.TWS.Server.VTI
{
    public class CStarter
    {
        /// <summary>
        /// Read from TWS_GLOBAL-LogLocalInfo in the constructor before Start's thread is created,
        /// then copied onto each monitor Start builds.
        /// </summary>
        private static bool m_bLogLocalInfo = false;
        /// <summary>
        /// Start connects the socket client to this address on port 9001.
        /// </summary>
        private static string eventServerIp = "127.0.0.1";       
        /// <summary>
        /// Domain names this instance serves, filled from the semicolon-separated
        /// TWS_INSTANCE-&lt;instance&gt; parameter. When it is empty, every domain counts as an
        /// instance domain because the checks also accept Count &lt;= 0. For example, "A;B" gives
        /// two entries.
        /// </summary>
        private static ArrayList domains = new ArrayList();
        /// <summary>
        /// Read from TWS_GLOBAL-DongleInfo with a default of true; LicencesOverflow ends the
        /// process only while this is true.
        /// </summary>
        private static bool stopServiceOnLicenceOverflow = true;

        /// <summary>
        /// Created at the start of Start on the background thread, so it is null until then; the
        /// save routines check for null for that reason.
        /// </summary>
        private static CGenericMonitors m_CMonitors;
        /// <summary>
        /// One provider is passed to the socket client and to every monitor's Init, including
        /// re-inits in PbxLinksVtixml_CREATE.
        /// </summary>
        private static CGenericEventProvider m_genericEventProvider;
        private static SocketClient m_socketClient;
        private static ServiceHost monitorHost;

        /// <summary>
        /// Runs CFactory.Init before any parameter lookup, then fills the static domain list and
        /// flags, and only then starts the Start thread and the save thread and timer.
        /// </summary>
        public CStarter()
        {
            ClTrace.WriteLine("CStarter({0})", "1.000");
            ClTrace.WriteLine("CFactory.Init()");
            CFactory.Init();

            // The instance name comes from the application config; when it is missing, the domain
            // list stays empty and every domain is served.
            string szInstance = ConfigurationSettings.AppSettings["TWSInstance"];
            if (szInstance != null)
            {
                ClTrace.WriteLine("strInstance != null : " + szInstance);
                // The key is built from the instance name: instance "North" reads
                // "TWS_INSTANCE-North", and a missing value gives string.Empty.
                string szDomains = CContext.Controllers.Parameters.GetValue<string>("TWS_INSTANCE-" + szInstance, string.Empty);
                if (szDomains != string.Empty)
                {
                    ClTrace.WriteLine("strDomains != string.Empty");
                    // Split keeps empty pieces, so "A;;B" or a trailing ";" also adds an empty
                    // string to the list.
                    string[] splitiPhoneUpdate = szDomains.Split(";".ToCharArray());
                    for (int i = 0; i < splitiPhoneUpdate.Length; i++)
                    {
                        domains.Add(splitiPhoneUpdate[i]);
                    }
                }
                else
                {
                    ClTrace.WriteLine("strDomains == string.Empty");
                }
            }
            else
            {
                ClTrace.WriteLine("strInstance == null");
            }


            ClTrace.WriteLine("test licence");
            stopServiceOnLicenceOverflow = CContext.Controllers.Parameters.GetValue<bool>("TWS_GLOBAL-DongleInfo", true);

            szInstance = CContext.Controllers.Parameters.GetValue<string>("TWS_INSTANCE-" + szInstance, string.Empty);
            // The remoting configuration file is taken from the application's base directory under
            // a fixed name.
            string sz_remote = AppDomain.CurrentDomain.BaseDirectory + "TWS_VTIXMLRemoteSvc_Remote.Config";
            if (sz_remote != "")
            {
                RemotingConfiguration.Configure(sz_remote, false);
            }

            // This must be set before the Start thread is launched below, because Start copies it
            // onto each new monitor.
            m_bLogLocalInfo = CContext.Controllers.Parameters.GetValue<bool>("TWS_GLOBAL-LogLocalInfo", true);
            // Start runs on a background thread, so the constructor returns without waiting for
            // database and socket setup. Background threads also do not keep the process alive.
            Thread thr = new Thread(new ThreadStart(Start));
            thr.IsBackground = true;
            thr.Start();

            // This thread saves monitored devices once per saveContextTimer interval, starting one
            // interval after launch.
            thr = new Thread(new ThreadStart(this.SaveMonitoredDeviceThread));
            thr.IsBackground = true;
            thr.Start();
           
            // The parameter is in seconds: the default 3600 gives 3,600,000 ms. A dueTime of 0
            // fires the first tick at once, usually before Start has created m_CMonitors, so that
            // tick does nothing. Values above 2,147,483 seconds overflow int.
            saveContextTimer = CContext.Controllers.Parameters.GetValue<int>("TWS_VTIXML-SaveContextTimer", 3600) * 1000;
            tmSaveMonitoredDevice = new Timer(new TimerCallback(this.SaveMonitoredDeviceWorkerThread), null, 0, saveContextTimer);
        }        

        public void Start()
        {
            // The default is kept if the parameter lookup below throws.
            int iSocketBufferSize = 2048;

            try
            {
                ClTrace.WriteLine(string.Empty);
                ClTrace.WriteLine("----------------------------------------------------------------------------------------");
                ClTrace.WriteLine("CStarter->Start()");

                m_CMonitors = new CGenericMonitors();

                // This failure is caught on its own, so a bad buffer-size parameter falls back to
                // 2048 instead of ending startup through the outer catch.
                try
                {
                    iSocketBufferSize = CContext.Controllers.Parameters.GetValue<int>("TWS_VTIXML-SocketBufferSize", 2048);
                }
                catch (Exception ex)
                {
                    iSocketBufferSize = 2048;
                    ClTrace.WriteLine("error={0} - socketBufferSize={1}", ex.Message, iSocketBufferSize.ToString());
                }

                CDelimiter strdelimiter = CDelimiter.STATICDELIMITER;

                m_genericEventProvider = new CGenericEventProvider("4BCBA9C6-0001-ffff-ffff-ffffffffffff");
                // The socket client shares the event provider that every monitor also receives,
                // and uses the buffer size read above.
                m_socketClient = new SocketClient(m_genericEventProvider, DelimiterType.String, CDelimiter.STATICDELIMITER, iSocketBufferSize, 65535, 20 * 60 * 1000);
                // The connector is named TWS_EventServices and targets eventServerIp on port 9001,
                // with no encryption or compression.
                m_socketClient.AddConnector("TWS_EventServices", new IPEndPoint(IPAddress.Parse(eventServerIp), 9001), EncryptType.None, CompressionType.None, null, 65000, 30000);
                m_socketClient.Start();

                // This local array hides the static domain list, so the static list is reached as
                // CStarter.domains in the loop.
                CDomain[] domains = CContext.Database.Queryable<CDomain>().ToArray();
                for (int i = 0; i < domains.Length; i++)
                {
                    // With list {"A"}, domain "B" gives false; with an empty list, every domain
                    // gives true.
                    bool bInstanceDomain = CStarter.domains.Contains(domains[i].Name) || CStarter.domains.Count <= 0;

                    if (bInstanceDomain)
                    {
                        // Domains without TAPI links get no monitor, and the supervisor and queue
                        // setup is not run for them.
                        CPbxLink[] pbxLinks = CContext.Controllers.Admin.GetPbxLinksByProtocol(domains[i].Guid, EProtocol.TAPI);
                        if (pbxLinks.Length != 0)
                        {
                            ClTrace.WriteLine("CStarter->m_CMonitors->Add({0}-{1})", domains[i].Guid, domains[i].Name);

                            // The monitor is initialised and added to m_CMonitors before
                            // Start(true), and its events are attached after that.
                            CMonitor pMonitor = new CMonitor(EMonitorType.VTIXML_SERVER);
                            pMonitor.Init(m_genericEventProvider, domains[i], pbxLinks);
                            m_CMonitors.Add(domains[i].Guid, pMonitor);

                            pMonitor.Start(true);

                            pMonitor.m_bLogLocalInfo = m_bLogLocalInfo;
                            pMonitor.m_RestartEvent += new RestartEvent(this.Restart);
                            pMonitor.m_DisconnectedEvent += new DisconnectedEvent(this.Disconnected);

                            ClTrace.WriteLine("CStarter->StartSupervisor({0})", domains[i].Guid);
                            // StartSupervisor and StartPhoneQueues look the monitor up in
                            // CGenericMonitors.m_Monitors by domain Guid and return at once if it
                            // is not found there.
                            this.StartSupervisor(domains[i].Guid);

                            ClTrace.WriteLine("CStarter->StartPhoneQueues({0})", domains[i].Guid);
                            this.StartPhoneQueues(domains[i].Guid);

                        }
                    }
                }

                // Update subscriptions are taken only after every domain has been set up, so
                // handlers never run during this loop.
                this.WatchConfig();

            }
            catch (Exception ex)
            {
                // Any exception ends setup for the remaining domains and skips WatchConfig; it is
                // written to the event log and the trace.
                ClTraceEvt.WriteEvt("CStarter Exception: {0} \n  {1}", EventLogEntryType.Error, ex.Message, ex.Source);
                ClTrace.WriteLine("CStarter()->Start() Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Devices are saved before the monitors shut down so their last state is stored. This
        /// requires Start to have created m_CMonitors.
        /// </summary>
        public void Shutdown()
        {
            m_CMonitors.SaveMonitoredDevice();
            m_CMonitors.Shutdown();
            ClTrace.WriteLine("CStarter()->Shutdown->Done)");
        }

        public void Disconnected(string id)
        {

        }

        private static Timer tmSaveMonitoredDevice = null;
        private static int saveContextTimer = 0;

        /// <summary>
        /// The interval is re-read here, so this thread uses the value current when it starts. The
        /// loop never ends and stops only with the process, since the thread is a background
        /// thread.
        /// </summary>
        public void SaveMonitoredDeviceThread()
        {
            saveContextTimer = CContext.Controllers.Parameters.GetValue<int>("TWS_VTIXML-SaveContextTimer", 3600) * 1000;
            while (true)
            {
                Thread.Sleep(saveContextTimer);
                if (m_CMonitors != null)
                {
                    m_CMonitors.SaveMonitoredDevice();
                }
            }
        }

        /// <summary>
        /// Timer callback; the state argument is ignored, and nothing happens while m_CMonitors is
        /// still null.
        /// </summary>
        public void SaveMonitoredDeviceWorkerThread(object o)
        {
            if (m_CMonitors != null)
            {
                m_CMonitors.SaveMonitoredDevice();
            }
        }

        public void Restart(string id)
        {
        }

        /// <summary>
        /// Each TAPI device of each intercom group in the domain is mapped by media protocol:
        /// VIRTUAL becomes INTERCOM_GROUP and IP becomes INTERCOM_DEVICE; other protocols are
        /// skipped. The group's Guid is passed, not the device's. For example, group G with virtual
        /// device 100 and IP device 101 gives two calls, both carrying G.
        /// </summary>
        public void StartSupervisor(string szDomain)
        {
            ClTrace.WriteLine("CStarter()->StartSupervisor({0})", szDomain);

            CGenericMonitor pMonitor = CGenericMonitors.m_Monitors[szDomain] as CGenericMonitor;
            if (pMonitor == null)
            {
                return;
            }

            // The flag is set on the monitor even when the domain has no intercom groups.
            pMonitor.bEnabledSupervisor = true;

            CIntercomGroup[] arrytpIntercomGroup = CContext.Database.Queryable<CIntercomGroup>()
                .Where(igrp => igrp.DomainGuid == szDomain)
                .ToArray();

            for (int i = 0; i < arrytpIntercomGroup.Length; i++)
            {
                // A group with a null device list is skipped rather than throwing.
                if (arrytpIntercomGroup[i].Devices == null)
                {
                    continue;
                }

                for (int j = 0; j < arrytpIntercomGroup[i].Devices.Count; j++)
                {
                    if (arrytpIntercomGroup[i].Devices[j].Protocole == EProtocol.TAPI)
                    {
                        if (arrytpIntercomGroup[i].Devices[j].MediaProtocole == EMediaProtocol.VIRTUAL)
                        {
                            pMonitor.StartSupervisorMonitor(arrytpIntercomGroup[i].Devices[j].Number, arrytpIntercomGroup[i].Guid, EServiceDeviceType.INTERCOM_GROUP);
                        }
                        else if (arrytpIntercomGroup[i].Devices[j].MediaProtocole == EMediaProtocol.IP)
                        {
                            pMonitor.StartSupervisorMonitor(arrytpIntercomGroup[i].Devices[j].Number, arrytpIntercomGroup[i].Guid, EServiceDeviceType.INTERCOM_DEVICE);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each phone queue has one device. A null device or a non-TAPI device is skipped, VIRTUAL
        /// starts a PHONE_QUEUE monitor, and IP starts a PHONE_DEVICE monitor, always keyed by the
        /// queue's Guid.
        /// </summary>
        public void StartPhoneQueues(string szDomain)
        {
            ClTrace.WriteLine("CStarter()->StartPhoneQueues({0})", szDomain);

            CGenericMonitor pMonitor = CGenericMonitors.m_Monitors[szDomain] as CGenericMonitor;
            if (pMonitor == null)
            {
                return;
            }

            CPhoneQueue[] arrytpPhoneQueue = CContext.Database.Queryable<CPhoneQueue>()
                .Where(obj => obj.DomainGuid == szDomain)
                .ToArray();

            for (int i = 0; i < arrytpPhoneQueue.Length; i++)
            {
                if (arrytpPhoneQueue[i].Device != null)
                {
                    if (arrytpPhoneQueue[i].Device.Protocole == EProtocol.TAPI)
                    {
                        if (arrytpPhoneQueue[i].Device.MediaProtocole == EMediaProtocol.VIRTUAL)
                        {
                            pMonitor.StartQueueMonitor(arrytpPhoneQueue[i].Device.Number, arrytpPhoneQueue[i].Guid, EServiceDeviceType.PHONE_QUEUE);
                        }
                        else if (arrytpPhoneQueue[i].Device.MediaProtocole == EMediaProtocol.IP)
                        {
                            pMonitor.StartQueueMonitor(arrytpPhoneQueue[i].Device.Number, arrytpPhoneQueue[i].Guid, EServiceDeviceType.PHONE_DEVICE);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only TAPI devices with IP media are started, each with the device's own Guid and type
        /// INTERCOM_DEVICE. Groups with a null or empty device list are skipped.
        /// </summary>
        public void StartCallbackDevices(string szDomain)
        {
            ClTrace.WriteLine("CStarter()->StartCallbackDevices({0})", szDomain);

            CGenericMonitor pMonitor = CGenericMonitors.m_Monitors[szDomain] as CGenericMonitor;
            if (pMonitor == null)
            {
                return;
            }

            CCallbackGroup[] arrytpCallbackGroup = CContext.Database.Queryable<CCallbackGroup>()
                .Where(obj => obj.DomainGuid == szDomain)
                .ToArray();

            for (int i = 0; i < arrytpCallbackGroup.Length; i++)
            {
                if (arrytpCallbackGroup[i].Devices == null || arrytpCallbackGroup[i].Devices.Count <= 0)
                {
                    continue;
                }

                for (int j = 0; j < arrytpCallbackGroup[i].Devices.Count; j++)
                {
                    if (arrytpCallbackGroup[i].Devices[j].Protocole == EProtocol.TAPI &&
                        arrytpCallbackGroup[i].Devices[j].MediaProtocole == EMediaProtocol.IP)
                    {
                        pMonitor.StartCallbackDeviceMonitor(arrytpCallbackGroup[i].Devices[j].Number, arrytpCallbackGroup[i].Devices[j].Guid, EServiceDeviceType.INTERCOM_DEVICE);
                    }
                }
            }
        }

        #region Configuration Watch

        /// <summary>
        /// Each subscription passes the changed object's Guid as a string to a static handler.
        /// VTIXML_CREATE goes to the UPDATE handler, which forwards to PbxLinksVtixml_CREATE.
        /// </summary>
        public void WatchConfig()
        {
            ClTrace.WriteLine("CStarter()->WatchConfig ()");

            CContext.Controllers.Update.Subscribe(EUpdateWhat.VTIXML_CREATE, PbxLinksVtixml_UPDATE);
            CContext.Controllers.Update.Subscribe(EUpdateWhat.VTIXML_DELETE, PbxLinksVtixml_DELETE);

            CContext.Controllers.Update.Subscribe(EUpdateWhat.AGENT_DELETE, User_DELETE);
            CContext.Controllers.Update.Subscribe(EUpdateWhat.AGENT_UPDATE, User_UPDATE);

            CContext.Controllers.Update.Subscribe(EUpdateWhat.PHONEQUEUE_DELETE, PhoneQueue_DELETE);
            CContext.Controllers.Update.Subscribe(EUpdateWhat.PHONEQUEUE_UPDATE, PhoneQueue_UPDATE);

            CContext.Controllers.Update.Subscribe(EUpdateWhat.INTERCOMGROUP_DELETE, IntercomGroup_DELETE);
            CContext.Controllers.Update.Subscribe(EUpdateWhat.INTERCOMGROUP_UPDATE, IntercomGroup_UPDATE);

            CContext.Controllers.Update.Subscribe(EUpdateWhat.SOMETHINGSCACHE_UPDATE, SomethingsCache_UPDATE);
        }

        /// <summary>
        /// Writes an error event first, then ends the process with exit code 0 only when
        /// stopServiceOnLicenceOverflow is true.
        /// </summary>
        static void LicencesOverflow(string guid)
        {
            ClTrace.WriteLine("WatchConfig()->LicencesOverflow()");

            ClTraceEvt.WriteEvt("VTIXML Services LicencesOverflow stop Services", EventLogEntryType.Error);

            // Stop service
            if (stopServiceOnLicenceOverflow == true)
            {
                System.Environment.Exit(0);
            }
        }

        /// <summary>
        /// The guid argument is ignored: every instance domain that has a monitor refreshes its
        /// cache. The lock on m_CMonitors serialises this with the delete handlers, and an
        /// exception stops the refresh for the remaining domains.
        /// </summary>
        static void SomethingsCache_UPDATE(string guid)
        {
            ClTrace.WriteLine("WatchConfig()->SomethingsCache_UPDATE");

            lock (m_CMonitors)
            {
                try
                {
                    CDomain[] domains = CContext.Database.Queryable<CDomain>().ToArray();
                    for (int i = 0; i < domains.Length; i++)
                    {
                        if (CStarter.domains.Contains(domains[i].Name) || CStarter.domains.Count <= 0)
                        {
                            // getControl gives null for domains without a monitor, such as those
                            // that had no TAPI links at startup; they are skipped.
                            CGenericMonitor pMonitor = m_CMonitors.getControl(domains[i].Guid) as CGenericMonitor;
                            if (pMonitor != null)
                            {
                                pMonitor.SomethingsCacheUPDATE();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ClTrace.WriteLine("CStarter()->SomethingsCache_UPDATE() Exception: {0}", ex.Message);
                }
            }

            ClTrace.WriteLine("WatchConfig()->SomethingsCache_UPDATE->End");
        }

        /// <summary>
        /// The Guid is not looked up in the database, so this still works after the row is gone;
        /// each matching domain's monitor is asked to stop it.
        /// </summary>
        static void Device_DELETE(string guid)
        {
            ClTrace.WriteLine("WatchConfig()->Device_DELETE : {0}", guid);

            lock (m_CMonitors)
            {
                try
                {
                    CDomain[] domains = CContext.Database.Queryable<CDomain>().ToArray();
                    for (int i = 0; i < domains.Length; i++)
                    {
                        if (CStarter.domains.Contains(domains[i].Name))
                        {
                            CGenericMonitor pMonitor = m_CMonitors.getControl(domains[i].Guid) as CGenericMonitor;
                            if (pMonitor != null)
                            {
                                pMonitor.StopDeviceMonitor(guid);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ClTrace.WriteLine("CStarter()->Start() Exception: {0}", ex.Message);
                }
            }
        }
        static void Device_UPDATE(string guid)
        {
            ClTrace.WriteLine("WatchConfig()->Device_UPDATE : {0}", guid);
        }

        /// <summary>
        /// A bare user Guid does not say which domain holds it, so every selected domain's monitor
        /// is asked to stop it under the monitor lock.
        /// </summary>
        static void User_DELETE(string guid)
        {
            ClTrace.WriteLine("WatchConfig()->User_DELETE : {0}", guid);

            lock (m_CMonitors)
            {
                try
                {
                    CDomain[] domains = CContext.Database.Queryable<CDomain>().ToArray();
                    for (int i = 0; i < domains.Length; i++)
                    {
                        // As in SomethingsCache_UPDATE, every domain is reached when no
                        // instance domains are configured.
                        if (CStarter.domains.Contains(domains[i].Name) || CStarter.domains.Count <= 0)
                        {
                            CGenericMonitor pMonitor = m_CMonitors.getControl(domains[i].Guid) as CGenericMonitor;
                            if (pMonitor != null)
                            {
                                pMonitor.StopUserMonitor(guid);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ClTrace.WriteLine("CStarter()->Start() Exception: {0}", ex.Message);
                }
            }
        }
        static void User_UPDATE(string guid)
        {
            ClTrace.WriteLine("WatchConfig()->User_UPDATE : {0}", guid);
        }

        /// <summary>
        /// First() throws when no queue has this Guid, and a queue with a null device throws at the
        /// protocol check; both end in the catch below. A non-TAPI device starts nothing. This
        /// handler takes no lock.
        /// </summary>
        static void PhoneQueue_CREATE(string guid)
        {
            ClTrace.WriteLine("WatchConfig()->PhoneQueue_CREATE : {0}", guid);

            try
            {
                CPhoneQueue pPhoneQueue = CContext.Database.Queryable<CPhoneQueue>()
                    .Where(obj => obj.Guid == guid)
                    .First();

                // Only the queue's own domain is touched, found by its DomainGuid.
                CGenericMonitor pMonitor = CGenericMonitors.m_Monitors[pPhoneQueue.DomainGuid] as CGenericMonitor;
                if (pMonitor == null)
                {
                    return;
                }

                if (pPhoneQueue.Device.Protocole != EProtocol.TAPI)
                {
                    return;
                }

                if (pPhoneQueue.Device.MediaProtocole == EMediaProtocol.VIRTUAL)
                {
                    pMonitor.StartQueueMonitor(pPhoneQueue.Device.Number, pPhoneQueue.Guid, EServiceDeviceType.PHONE_QUEUE);
                }
                else if (pPhoneQueue.Device.MediaProtocole == EMediaProtocol.IP)
                {
                    pMonitor.StartQueueMonitor(pPhoneQueue.Device.Number, pPhoneQueue.Guid, EServiceDeviceType.PHONE_DEVICE);
                }
            }
            catch (Exception ex)
            {
                ClTrace.WriteLine("CStarter()->Start() Exception: {0}", ex.Message);
            }
        }
        /// <summary>
        /// The queue row may already be deleted, so each selected domain's monitor is asked to stop
        /// the Guid instead of reading the queue's domain.
        /// </summary>
        static void PhoneQueue_DELETE(string guid)
        {
            ClTrace.WriteLine("WatchConfig()->PhoneQueue_DELETE : {0}", guid);

            lock (m_CMonitors)
            {
                try
                {
                    CDomain[] domains = CContext.Database.Queryable<CDomain>().ToArray();
                    for (int i = 0; i < domains.Length; i++)
                    {
                        // As in SomethingsCache_UPDATE, every domain is reached when no
                        // instance domains are configured.
                        if (CStarter.domains.Contains(domains[i].Name) || CStarter.domains.Count <= 0)
                        {
                            CGenericMonitor pMonitor = m_CMonitors.getControl(domains[i].Guid) as CGenericMonitor;
                            if (pMonitor != null)
                            {
                                pMonitor.StopQueueMonitor(guid);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ClTrace.WriteLine("CStarter()->Start() Exception: {0}", ex.Message);
                }
            }
        }
        /// <summary>
        /// Nothing here catches exceptions, so a missing row or a null device lets the exception
        /// leave this handler. Otherwise the monitor is stopped and then rebuilt through
        /// PhoneQueue_CREATE.
        /// </summary>
        static void PhoneQueue_UPDATE(string guid)
        {
            ClTrace.WriteLine("WatchConfig()->PhoneQueue_UPDATE : {0}", guid);

            CPhoneQueue pPhoneQueue = CContext.Database.Queryable<CPhoneQueue>()
                .Where(obj => obj.Guid == guid)
                .First();

            CGenericMonitor pMonitor = CGenericMonitors.m_Monitors[pPhoneQueue.DomainGuid] as CGenericMonitor;
            if (pMonitor == null)
            {
                return;
            }

            if (pPhoneQueue.Device.Protocole != EProtocol.TAPI)
            {
                pMonitor.StopQueueMonitor(guid);
                return;
            }

            if (pMonitor != null)
            {
                // An update is done as stop plus create, so the queue's monitor is rebuilt from
                // the row as it is now. A device that has left TAPI is stopped above and not
                // recreated.
                pMonitor.StopQueueMonitor(guid);
            }

            // PhoneQueue_CREATE reads the row again and applies the same TAPI and media-protocol
            // choice as StartPhoneQueues.
            PhoneQueue_CREATE(guid);
        }

        /// <summary>
        /// Uses the same device mapping as StartSupervisor, keyed by the group's Guid. A null
        /// device list throws and lands in the catch, as does a missing row.
        /// </summary>
        static void IntercomGroup_CREATE(string guid)
        {
            ClTrace.WriteLine("WatchConfig()->IntercomGroup_CREATE : {0}", guid);

            try
            {
                CIntercomGroup pIntercomGroup = CContext.Database.Queryable<CIntercomGroup>()
                    .Where(obj => obj.Guid == guid)
                    .First();

                CGenericMonitor pMonitor = CGenericMonitors.m_Monitors[pIntercomGroup.DomainGuid] as CGenericMonitor;
                if (pMonitor == null)
                {
                    return;
                }

                for (int i = 0; i < pIntercomGroup.Devices.Count; i++)
                {
                    if (pIntercomGroup.Devices[i].Protocole == EProtocol.TAPI)
                    {
                        if (pIntercomGroup.Devices[i].MediaProtocole == EMediaProtocol.VIRTUAL)
                        {
                            pMonitor.StartSupervisorMonitor(pIntercomGroup.Devices[i].Number, pIntercomGroup.Guid, EServiceDeviceType.INTERCOM_GROUP);
                        }
                        else if (pIntercomGroup.Devices[i].MediaProtocole == EMediaProtocol.IP)
                        {
                            pMonitor.StartSupervisorMonitor(pIntercomGroup.Devices[i].Number, pIntercomGroup.Guid, EServiceDeviceType.INTERCOM_DEVICE);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ClTrace.WriteLine("CStarter()->Start() Exception: {0}", ex.Message);
            }
        }
        /// <summary>
        /// The group row may already be gone, so every selected domain's monitor is asked to stop
        /// supervising the Guid.
        /// </summary>
        static void IntercomGroup_DELETE(string guid)
        {
            ClTrace.WriteLine("WatchConfig()->IntercomGroup_DELETE : {0}", guid);

            lock (m_CMonitors)
            {
                try
                {
                    CDomain[] domains = CContext.Database.Queryable<CDomain>().ToArray();
                    for (int i = 0; i < domains.Length; i++)
                    {
                        // As in SomethingsCache_UPDATE, every domain is reached when no
                        // instance domains are configured.
                        if (CStarter.domains.Contains(domains[i].Name) || CStarter.domains.Count <= 0)
                        {
                            CGenericMonitor pMonitor = m_CMonitors.getControl(domains[i].Guid) as CGenericMonitor;
                            if (pMonitor != null)
                            {
                                pMonitor.StopSupervisorMonitor(guid);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ClTrace.WriteLine("CStarter()->Start() Exception: {0}", ex.Message);
                }
            }
        }
        /// <summary>
        /// Stops supervision for the whole group, then IntercomGroup_CREATE restarts it from the
        /// current row. Nothing here catches exceptions, so a missing row leaves this handler with
        /// an exception.
        /// </summary>
        static void IntercomGroup_UPDATE(string guid)
        {
            ClTrace.WriteLine("WatchConfig()->IntercomGroup_UPDATE : {0}", guid);

            CIntercomGroup pIntercomGroup = CContext.Database.Queryable<CIntercomGroup>()
                .Where(obj => obj.Guid == guid)
                .First();

            CGenericMonitor pMonitor = CGenericMonitors.m_Monitors[pIntercomGroup.DomainGuid] as CGenericMonitor;
            if (pMonitor == null)
            {
                return;
            }

            if (pMonitor != null)
            {
                pMonitor.StopSupervisorMonitor(guid);
            }
            IntercomGroup_CREATE(guid);
        }

        /// <summary>
        /// Re-initialises an existing domain monitor with all of that domain's current TAPI links,
        /// then restarts it with Start(false) rather than the Start(true) used at startup. First()
        /// throws if the link Guid is not found.
        /// </summary>
        static void PbxLinksVtixml_CREATE(string guid)
        {
            ClTrace.WriteLine("WatchConfig()->PbxLinksVtixml_CREATE : {0}", guid);

            CPbxLink pbxLink = CContext.Database.Queryable<CPbxLink>()
                .Where(obj => obj.Guid == guid)
                .First();

            if (pbxLink != null)
            {
                // This takes only the TAPI links of the domain, as Start does with
                // GetPbxLinksByProtocol.
                CPbxLink[] pbxLinks = CContext.Controllers.Admin.GetPbxLinksByProtocol(pbxLink.DomainGuid, EProtocol.TAPI);

                // With no TAPI links left in the domain, the monitor is left as it is.
                if (pbxLinks.Length == 0)
                {
                    return;
                }

                // A domain with no monitor, such as one that had no TAPI links at startup, is not
                // set up here; the handler returns.
                CMonitor monitor = (CMonitor)m_CMonitors.getControl(pbxLink.DomainGuid);
                if (monitor == null)
                {
                    return;
                }

                CDomain domain = CContext.Database.Queryable<CDomain>()
                    .Where(obj => obj.Guid == pbxLink.DomainGuid)
                    .First();

                // The domain row is read again so Init gets its current data together with the
                // full link list.
                monitor.Init(m_genericEventProvider, domain, pbxLinks);

                monitor.Start(false);
            }
        }
        static void PbxLinksVtixml_DELETE(string guid)
        {
            ClTrace.WriteLine("WatchConfig()->PbxLinksVtixml_DELETE : {0}", guid);
        }

        /// <summary>
        /// An update runs the same full re-initialisation as a create.
        /// </summary>
        static void PbxLinksVtixml_UPDATE(string guid)
        {
            ClTrace.WriteLine("WatchConfig()->PbxLinksVtixml_UPDATE : {0}", guid);
            PbxLinksVtixml_CREATE(guid);
        }

        #endregion

        /// <summary>
        /// Writes the host's name and each base address to the console and to CLogger, one address
        /// per line.
        /// </summary>
        private void displayBaseAddresses(ServiceHost service)
        {
            Console.WriteLine(service.Description.Name);
            CLogger.Info(service.Description.Name + Environment.NewLine);
            foreach (Uri baseAddress in service.BaseAddresses)
            {
                Console.WriteLine("\t" + baseAddress.AbsoluteUri);
                CLogger.Info("\t" + baseAddress.AbsoluteUri + Environment.NewLine);
            }
        }
    }

}
