/*
 * Starts and stops the media rooms for each configured domain. StartInThread reads an optional
 * list of domain names from config and parameters, collects the domains of every company, calls
 * StartGeneric, picks a local IPv4 address, then starts one background thread per selected domain
 * that runs Start(Object). Each Start(Object) creates one SIP monitor per domain, registers every
 * SIP device of the domain's bot groups, and adds several CMediaRoom entries per registered device
 * to the inherited dictionaries. Stop walks those rooms and shuts each one down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Net;

using System.Configuration;

using SelleNia;
using TWS_Constants;
using TWS_Database;
using System.Net.Sockets;
using Telvirex.TWS.GenericClass;
using Telvirex.TWS.Server;

namespace Telvirex.TWS.MediaService
{
    public class CMediaManager : CGenericMediaManager
    {
        /// <summary>
        /// Set once in StartInThread and used as the RTP address and default device IP; if no
        /// address qualifies it stays null, the trace below throws into the outer catch, and no
        /// domain thread starts.
        /// </summary>
        static IPAddress m_ipAddress;
        /// <summary>
        /// Domain-name filter for this instance; when it is empty, every domain is started.
        /// </summary>
        static List<String> domains = new List<String>();

        public CMediaManager()
            : base()
        {
            // Filled by Start(Object) with one monitor per domain under the key "SIP:" plus the
            // domain Guid.
            _genericMonitors = new CGenericMonitors();
        }

        /// <summary>
        /// An exception on one room is traced and the loop moves on to the next room, with a 75 ms
        /// pause after each room and a one-second pause at the end.
        /// </summary>
        public void Stop()
        {
            Prironor.Trace.ClTrace.WriteLine("");
            foreach (CMediaRoom room in _mediaDevices.Values)
            {
                try
                {
                    if (room.GetCurrentCco() != null)
                        Prironor.Trace.ClTrace.WriteLine("{0} is free? {1} - state={2}", room._deviceNumber, room.IsCurrentCCOFree, room.GetCurrentCco().m_ccoState);
                    else
                        Prironor.Trace.ClTrace.WriteLine("{0} is free? {1}", room._deviceNumber, room.IsCurrentCCOFree);
                    // A connection is cleared only when the room's current slot is busy.
                    if(!room.IsCurrentCCOFree)
                        room.ClearConnectionActive();
                    // All rooms of a domain share monitor.MediaControl (assigned in
                    // Start(Object)), so this Shutdown runs once per room on the same object.
                    room._mediaControl.Shutdown();
                    room.ShutDown();
                    Thread.Sleep(75);
                }
                catch (Exception ex)
                { Prironor.Trace.ClTrace.WriteLine("Exception - CMediaManager->Stop(): {0}", ex.Message); }
            }
            Thread.Sleep(1000);

        }


        /// <summary>
        /// Returns at once; because the thread is a background thread, it does not keep the process
        /// alive.
        /// </summary>
        public void Start()
        {
            Thread thr = new Thread(new ThreadStart(StartInThread));
            thr.IsBackground = true;
            thr.Start();
        }
        
        public void StartInThread()
        {
            try
            {
                Thread.CurrentThread.Priority = ThreadPriority.Highest;
                // The setting names a parameter "TWS_INSTANCE-<value>" holding ';'-separated
                // domain names; for example "A;B" gives the filter {"A","B"}, and "A;" also adds
                // an empty entry.
                string lDomains = ConfigurationManager.AppSettings["TWSInstance"];
                if (lDomains != null)
                {
                    string lParameterValue = CContext.Controllers.Parameters.GetValue("TWS_INSTANCE-" + lDomains, "");
                    if (!string.IsNullOrEmpty(lParameterValue) && lParameterValue.Length > 0)
                    {
                        string[] splitDomains = lParameterValue.Split(";".ToCharArray());
                        for (int i = 0; i < splitDomains.Length; i++)
                            domains.Add(splitDomains[i]);
                    }
                }
                // Null or empty company and domain arrays are skipped, so lDomaines may end up
                // empty.
                List<CDomain> lDomaines = new List<CDomain>();
                CCompany[] lCompanies = CContext.Controllers.Admin.GetCompanies();
                if (lCompanies != null && lCompanies.Length > 0)
                {
                    foreach (CCompany lCompany in lCompanies)
                    {
                        CDomain[] lCompanyDomains = CContext.Controllers.Admin.GetDomainsByCompany(lCompany.Guid);
                        if (lCompanyDomains != null && lCompanyDomains.Length > 0)
                        {
                            lDomaines.AddRange(lCompanyDomains);
                        }
                    }
                }
                StartGeneric();
                // An empty parameter falls back to the host name; if the lookup throws, it is
                // retried with the host name, and a second failure goes to the outer catch.
                string lMediaServerIp = CContext.Controllers.Parameters.GetValue("TWS_MediaServer-VOIPAddress", "");
                IPHostEntry ipHostInfo = null;
                if (string.IsNullOrEmpty(lMediaServerIp))
                    lMediaServerIp = Dns.GetHostName();
                try
                {
                    ipHostInfo = Dns.GetHostEntry(lMediaServerIp);
                }
                catch
                {
                    lMediaServerIp = Dns.GetHostName();
                    ipHostInfo = Dns.GetHostEntry(lMediaServerIp);
                }

                IPAddress[] ipAddresses = ipHostInfo.AddressList;

                for (int i = 0; i < ipAddresses.Length; i++)
                {
                    IPAddress ipAddress = ipAddresses[i];
                    Prironor.Trace.ClTrace.WriteLine("ipAddress = {0}", ipAddress.ToString());
                    // Both enums print "InterNetwork" for IPv4, so comparing their names selects
                    // IPv4 addresses.
                    if (ipAddress.AddressFamily.ToString() == ProtocolFamily.InterNetwork.ToString())
                    {
                        if (ipAddress.ToString().IndexOf("169.254.") != 0) // 169.254.x.x (Zeroconf) is the valid IPv4 block reserved for dynamic configuration of devices connected to a network, and is also known as link-local addressing.
                        {
                            m_ipAddress = ipAddress;
                            break;
                        }
                    }
                }
                Prironor.Trace.ClTrace.WriteLine("ipAddress chosen = {0}", m_ipAddress.ToString());

                // A domain is skipped only when the filter is non-empty and does not contain the
                // domain's name.
                for (int i = 0; i < lDomaines.Count; i++)
                {
                    if (!domains.Contains(lDomaines[i].Name) && domains.Count > 0)
                        continue;

                    Thread thrMonitor = new Thread(new ParameterizedThreadStart(this.Start));
                    thrMonitor.IsBackground = true;
                    thrMonitor.Start(lDomaines[i]);
                }
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex, true);
            }
        }

        /// <summary>
        /// Creates the domain's list even when the number is empty; empty numbers and duplicates
        /// are not added.
        /// </summary>
        private void AddInMediaDevicesList(string domainGuid, string deviceNber)
        {
            if (!_mediaDevicesList.ContainsKey(domainGuid))
                _mediaDevicesList.Add(domainGuid, new List<string>());
            if (!string.IsNullOrEmpty(deviceNber) && !_mediaDevicesList[domainGuid].Contains(deviceNber))
                _mediaDevicesList[domainGuid].Add(deviceNber);
        }

        /// <summary>
        /// The key joins the domain Guid and the application name with no separator.
        /// </summary>
        private void AddInMediaDevicesIdList(string domainGuid, string appType, string deviceGuid)
        {
            if (!_mediaDevicesIdList.ContainsKey(domainGuid + appType))
                _mediaDevicesIdList.Add(domainGuid + appType, new List<string>());
            if (!string.IsNullOrEmpty(deviceGuid) && !_mediaDevicesIdList[domainGuid + appType].Contains(deviceGuid))
                _mediaDevicesIdList[domainGuid + appType].Add(deviceGuid);
        }

        /// <summary>
        /// The cast runs outside the try, so a domainObj that is not a CDomain throws on this
        /// thread instead of being logged.
        /// </summary>
        public void Start(Object domainObj)
        {
            EPbxType lPbxType = EPbxType.AVAYA;
            CSipMediaMonitor monitor = null;
            String numberReservedForHistory = string.Empty;
            int numberCallsPerChannel = 2;
            CDomain domain = (CDomain)domainObj;

            Prironor.Trace.ClTrace.WriteLine("({0}, {1})", domain.Guid, domain.Name);

            // The lock makes the per-domain threads set up one at a time, including every 1.5 s
            // pause below.
            lock (_mediaDevicesIdList)
            {
                try
                {
                    var lBotsGroupsList = CContext.Database.Queryable<CBotsGroup>().Where(gp => gp.DomainGuid == domain.Guid).ToList();
					CPbxLink[] pbxLinks = CContext.Controllers.Admin.GetPbxLinksByProtocol(domain.Guid, EProtocol.SIP);

                    // With no bot groups or no SIP link, no monitor is created for the domain.
                    if (lBotsGroupsList == null || lBotsGroupsList.Count == 0)
                    {
                        Prironor.Trace.ClTrace.WriteLine("(domain: {0}) - no media devices configured", domain.Name);
                        return;
                    }

                    if (pbxLinks == null || pbxLinks.Length == 0)
                    {
                        Prironor.Trace.ClTrace.WriteLine("(domain: {0}) - no SIP link configured", domain.Name);
                        return;
                    }

                    // Read in scope TWS-CAL and added to the domain's device-number list beside
                    // each room's own number.
                    numberReservedForHistory = CContext.Controllers.Parameters.GetValue(ETWSGlobalName.RESERVED_FOR_HISTORIC_RECORDING.ToString(), "", domain.Guid, "TWS-CAL");
                    numberCallsPerChannel = CContext.Controllers.Parameters.GetValue<int>("NumberCallsPerChannel", 2, domain.Guid, "TWS-MSR");

                    foreach (TWS_Database.CBotsGroup dg in lBotsGroupsList)
                    {
                    	// Serves both as the room's _app and as the key suffix in
                    	// _mediaDevicesIdList.
                    	String BotFriendlyName = CTwsApplicationsGuids.Parse(dg.ApplicationGuid);

                        foreach (TWS_Database.CDevice dev in dg.Devices)
                        {
                         	// deviceDomain is used only in the duplicate or failure trace below.
                         	CDomain deviceDomain = CContext.Database.Queryable<CDomain>().FirstOrDefault(d => d.Guid == dev.DomainGuid);
							// Only SIP devices are handled; devices with any other protocol are
							// skipped without the pause.
							switch (dev.Protocole)
                            {							
                                case EProtocol.SIP:
                                     // A null first link ends the whole method, leaving devices
                                     // already processed registered.
                                     if (pbxLinks[0] == null)
                                        {
                                            Prironor.Trace.ClTrace.WriteLine("(domain: {0}) - SIP link [0] null", domain.Name);
                                            return;
                                        }
                                    // Created on the first SIP device and reused for every later
                                    // device of this domain; the PBX type stays AVAYA unless the
                                    // first link supplies one.
                                    if (monitor == null)
                                    {
                                        monitor = new CSipMediaMonitor();
                                        monitor.Init(_genericEventProvider, domain, pbxLinks);
                                        if (!_genericMonitors.ContainsKey(dev.Protocole + ":" + domain.Guid))
                                            _genericMonitors.Add(dev.Protocole + ":" + domain.Guid, monitor);
                                        monitor.Start();
                                        if(pbxLinks.Length > 0 && pbxLinks[0] != null)
                                            lPbxType = pbxLinks[0].PbxType;
                                    }
									bool hasPassword = dg.ApplicationGuid == CTwsApplicationsGuids.VIS;  //hasPassword must be true for VIS so that dial authentication is enabled
                                    // The device number is passed for all three identifiers, with
                                    // the decrypted password and the first link as "ip:port";
                                    // rooms are built only when this returns NoError.
                                    if (monitor.StartSIPMonitor(dev.Number, dev.Number, dev.Number, CContext.Controllers.Security.Uncrypt(dev.Pass, null), pbxLinks[0].Ip + ":" + pbxLinks[0].Port, "4BCBA9C6-0004-ffff-ffff-ffffffffffff", dev.Guid, hasPassword) == EError.NoError)
                                    {
                                        // A device whose own DomainGuid is empty takes its group's
                                        // domain.
                                        if (dev.DomainGuid == domain.Guid || dg.DomainGuid == domain.Guid)
                                        {
                                            if (string.IsNullOrEmpty(dev.DomainGuid))
                                                dev.DomainGuid = dg.DomainGuid;
                                            // Builds rooms numbered 1 to numberCallsPerChannel;
                                            // with 2 and device Guid G, the keys are "G:1" and
                                            // "G:2", and a value of zero or less builds none.
                                            for (int j = 0; j < numberCallsPerChannel; j++)
                                            {
                                                int deviceNumber = j + 1;
                                                bool succeed = true;
                                                if (string.IsNullOrEmpty(dev.Ip))
                                                    dev.Ip = m_ipAddress.ToString();
                                                CMediaRoom device = null;

                                                try
                                                {
                                                    device = new CMediaRoom(dev, monitor, deviceNumber, _genericVMEventProvider, _genericServerConferenceProvider);
                                                    device._pbxType = lPbxType;
                                                    device._app = BotFriendlyName;
                                                    device._tmpApp = "";// To know if expired room or not
                                                    device._rtpIp = m_ipAddress.ToString();
                                                    device._rtpPort = 40000;
                                                    device._codec = dg.Codec.ToString();
                                                    // G729 becomes G729A; other codec names pass through
                                                    // unchanged.
                                                    if (device._codec == "G729")
                                                        device._codec = "G729A";
                                                    device._protocolType = dev.Protocole;                                                  
													device._mediaControl = monitor.MediaControl;
                                                }
                                                catch (Exception exception)
                                                {
                                                    succeed = false;
                                                    Prironor.Trace.ClTrace.WriteLine("Exception - CMediaManager->Start(): {0}", exception.Message);
                                                }

                                                // When construction fails or the key already exists,
                                                // only a trace is written, yet the list updates
                                                // below still run.
                                                if (succeed && !_mediaDevices.ContainsKey(dev.Guid + ":" + deviceNumber))
                                                    _mediaDevices.Add(dev.Guid + ":" + deviceNumber, device);
                                                else
                                                    Prironor.Trace.ClTrace.WriteLine("CGenericMediaManager()->Start() device already exists or an error occured -> domain: {0}-{1}-{2}", deviceDomain.Name, dev.Number, BotFriendlyName);
                                                AddInMediaDevicesList(domain.Guid, dev.Number);
                                                AddInMediaDevicesIdList(domain.Guid, BotFriendlyName, dev.Guid);
                                                AddInMediaDevicesList(domain.Guid, numberReservedForHistory);
                                                // Refreshed after each room, so the shared list and
                                                // the channel count always reflect every room added
                                                // so far.
                                                CMediaRoom.MediaDevicesList = _mediaDevicesList;
                                                CConfSessionData.CountAllMediaChannels = _mediaDevices.Count;
                                            }
                                        }
                                    }
                                    // The pause follows every SIP device, including those whose
                                    // registration failed.
                                    Thread.Sleep(1500);
                                    break;								
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    TWS_Logger.CLogger.Error(exception, true);
                }
            }
        }

    }

    /// <summary>
    /// Holds only a public port number.
    /// </summary>
    public class MediaPortManager
    {
        public int m_port;
    }
}
