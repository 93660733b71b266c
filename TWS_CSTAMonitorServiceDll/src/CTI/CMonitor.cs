/*
 * Runs one CTI monitor over a set of PBX link providers. The constructor reads tuning parameters
 * and builds the CSTA and XML decoders. Init then creates one CProvider per link, keyed by link
 * Guid in genericProvider, and wires each provider's events back into this class. Start then
 * associates each provider with its PBX, waiting up to 10 s per provider on the shared
 * m_evtProviderStarted event, starts the base worker threads, restores or auto-starts devices, and
 * sets m_Status to eStarted. The single-provider add, start, stop and remove methods and Restart
 * repeat that handshake for one id, and the config-change handlers check m_Status before acting.
 */
using System;
using System.Collections;
using System.Threading;

using Telvirex.TWS.GenericClass;
using TWS_Constants;
using SelleNia;
using TWS_Database;
using TWS_Logger;
using Prironor.Trace;

using CSTAp1V3;
using CSTAp2V3;
using CSTAp3V3;
using CSTAp3XMLEd4;

using Unigone.Asn1RT;


#pragma warning disable 219

namespace Telvirex.TWS.Server.CTI
{
    public partial class CMonitor : CGenericMonitor, IMonitor, IGenericMonitor
    {
        /// <summary>
        /// Decoders for the three binary CSTA phases, built once in the constructor by the matching
        /// factory.
        /// </summary>
        private IDecoder m_cstaP1Decoder;
        private IDecoder m_cstaP2Decoder;
        private IDecoder m_cstaP3Decoder;
        /// <summary>
        /// XML decoder set up in the constructor with two properties and with namespace matching
        /// turned off.
        /// </summary>
        private ExtendedXerDecoder m_xmlDecoder;
        /// <summary>
        /// Second XML decoder from the same factory; the constructor does not set its properties or
        /// namespace flag.
        /// </summary>
        private ExtendedXerDecoder m_xmlDecoderSecondary;
        /// <summary>
        /// Created empty in the constructor.
        /// </summary>
        private Hashtable m_lookupTable;
        /// <summary>
        /// Created empty in the constructor, next to m_lookupTable.
        /// </summary>
        private Hashtable m_auxiliaryTable;
        public ProviderEventHandler lcsDispatchEvent;
        /// <summary>
        /// Read from configuration with an empty-string default and exposed through
        /// facilityBypassForward.
        /// </summary>
        private string m_facilityBypassForward;
        /// <summary>
        /// When true, Start skips restoring previously monitored devices and calls
        /// AutoStartAllDevices instead; StartOneProvider also calls AutoStartAllDevices.
        /// </summary>
        private bool m_autoStartAllDevices;
        /// <summary>
        /// Defaults to true; when a started provider is an intercom type, Start and
        /// StartOneProvider call AutoStartDevicesForIntercomGroup.
        /// </summary>
        private bool m_autoStartIntercomGroup;
        private static object s_syncObject;
        /// <summary>
        /// Routes a configuration-file change to its handler by comparing fileName with four
        /// constant names. The nested negated tests work like an if/else-if chain: the first name
        /// goes to OnConfigChanged, the second to OnKeyChanged, the third to
        /// OnGroupIntercomChanged, and the fourth to OnAutoStartDevicesChanged(true). Any other
        /// name is only traced.
        /// </summary>
        public void DoOnConfigChange(string fileName)
        {
            ClTrace.WriteLine(CONSTANTS.bKOCCGXwaOFps(59372), new object[]
            {
                fileName
            });
            if (fileName != CONSTANTS.bKOCCGXwaOFps(59448))
            {
                if (fileName != CONSTANTS.bKOCCGXwaOFps(59492))
                {
                    if (fileName == CONSTANTS.bKOCCGXwaOFps(59532))
                    {
                        this.OnGroupIntercomChanged();
                    }
                    else if (fileName == CONSTANTS.bKOCCGXwaOFps(59604))
                    {
                        this.OnAutoStartDevicesChanged(true);
                    }
                }
                else
                {
                    this.OnKeyChanged();
                }
            }
            else
            {
                this.OnConfigChanged();
            }
        }
        /// <summary>
        /// Waits 250 ms before acting, and only acts while the monitor is eStarted. It walks
        /// Devices from the last index down to 0 and returns as soon as m_Status becomes eStopped,
        /// so a stop during the walk ends it early. Exceptions are logged and not rethrown.
        /// </summary>
        public void OnConfigChanged()
        {
            Thread.Sleep(250);
            ClTrace.WriteLine(CONSTANTS.bKOCCGXwaOFps(59670), new object[]
            {
                this.m_domain.Name
            });
            if (this.m_Status == EServerStatus.eStarted)
            {
                try
                {
                    for (int a = Devices.Count - 1; a >= 0; a--)
                    {
                        if (m_Status == EServerStatus.eStopped)
                        {
                            return;
                        }
                        Device device = (Device)Devices.GetByIndex(a);
                        var deviceType = device.m_DeviceType;
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex, true);
                }
            }
        }
        /// <summary>
        /// Waits 250 ms, then traces the domain name.
        /// </summary>
        public void OnKeyChanged()
        {
            Thread.Sleep(250);
            ClTrace.WriteLine(CONSTANTS.bKOCCGXwaOFps(59738), new object[]
            {
                this.m_domain.Name
            });
        }
        /// <summary>
        /// Waits 250 ms, then walks Devices from index 0 upward and returns once m_Status is
        /// eStopped. The walk takes no lock on Devices.
        /// </summary>
        public void OnGroupIntercomChanged()
        {
            Thread.Sleep(250);
            ClTrace.WriteLine(CONSTANTS.bKOCCGXwaOFps(59806), new object[]
            {
                this.m_domain.Name
            });
            for (int a = 0; a < Devices.Count; a++)
            {
                if (m_Status == EServerStatus.eStopped)
                {
                    return;
                }
                Device device = (Device)Devices.GetByIndex(a);
            }
        }
        /// <summary>
        /// byEvent separates the file-change path (true) from the call Start makes during startup
        /// (false). A change event that arrives while the monitor is still eStarting is dropped.
        /// Any status other than eStarted or eStarting returns at once. For example, status
        /// eStarting with byEvent false passes both tests and reaches the final 250 ms pause.
        /// </summary>
        public void OnAutoStartDevicesChanged(bool byEvent)
        {
            Thread.Sleep(500);
            ClTrace.WriteLine(CONSTANTS.bKOCCGXwaOFps(59888), new object[]
            {
                this.m_domain.Name
            });
            if (m_Status == EServerStatus.eStarting && byEvent)
            {
                return;
            }
            else if (m_Status != EServerStatus.eStarted && m_Status != EServerStatus.eStarting)
            {
                return;
            }
            Thread.Sleep(250);
        }
        /// <summary>
        /// Looks the device up through the Devices indexer, using the number string as the key.
        /// </summary>
        public override object getDeviceByNumber(string deviceNumber)
        {
            return this.Devices[deviceNumber];
        }
        /// <summary>
        /// Returns null when GetDevice finds no device for szDevice; otherwise returns that
        /// device's active CCo.
        /// </summary>
        public CGenericCCo GetActiveCCo(string szDevice)
        {
            Device device = this.GetDevice(szDevice);
            if (device != null)
            {
                return device.getGenericActiveCco();
            }
            return null;
        }
        /// <summary>
        /// Same lookup as GetActiveCCo, but returns the device's active connection, or null when
        /// there is no device.
        /// </summary>
        public CGenericConnection GetActiveConnection(string szDevice)
        {
            Device device = this.GetDevice(szDevice);
            if (device != null)
            {
                return device.getGenericActiveConnection();
            }
            return null;
        }
        /// <summary>
        /// Takes the list's SyncRoot first and then each device's own lock, so other code that
        /// holds both locks must take them in that order to avoid a deadlock. The try wraps the
        /// whole loop, so an exception stops the reset for the remaining devices. The error is
        /// written to the event log and the trace and is not rethrown.
        /// </summary>
        public void ResetAllConnections()
        {
            try
            {
                ClTrace.WriteLine(CONSTANTS.bKOCCGXwaOFps(59976));
                lock (Devices.SyncRoot)
                {
                    foreach (DictionaryEntry dictionaryEntry in Devices)
                    {
                        lock ((Device)dictionaryEntry.Value)
                        {
                            ((Device)dictionaryEntry.Value).ResetConnections();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ClTraceEvt.WriteEvt(CONSTANTS.bKOCCGXwaOFps(60046), System.Diagnostics.EventLogEntryType.Error, new object[]
                {
                    ex.Message,
                    ex.Source,
                    ex.StackTrace
                });
                ClTrace.WriteLine(CONSTANTS.bKOCCGXwaOFps(60096), new object[]
                {
                    ex.Message
                });
            }
        }
        /// <summary>
        /// Locks on this instance and returns the device's genericCCos array itself, not a copy. It
        /// returns null when the device is not in Devices or when the lookup throws, which is
        /// logged first.
        /// </summary>
        public CGenericCCo[] QueryGenericCCosByDevice(string szDevice)
        {
            lock (this)
            {
                try
                {
                    Device device = (Device)this.Devices[szDevice];
                    if (device != null)
                    {
                        return device.genericCCos;
                    }
                    return null;
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex, true);
                }
            }
            return null;
        }
        /// <summary>
        /// Plain accessor over m_facilityBypassForward; the constructor seeds the field from
        /// configuration.
        /// </summary>
        public string facilityBypassForward
        {
            get
            {
                return this.m_facilityBypassForward;
            }
            set
            {
                this.m_facilityBypassForward = value;
            }
        }
        /// <summary>
        /// auditLost is set to 2 before the m_Init test, so a monitor built after m_Init is already
        /// true keeps 2 and reads no parameters or decoders. Otherwise each GetValue supplies its
        /// default when the setting is absent: auditLost 5, GUID generation off, audit timer 60000,
        /// restore-monitored-devices on. If any step throws, the error is traced and logged and the
        /// later fields stay unset, but m_Init is still set to true.
        /// </summary>
        public CMonitor(EMonitorType monitorType) : base(monitorType)
        {
            this.auditLost = 2;
            if (m_Init)
            {
                return;
            }
            ClTrace.WriteLine(CONSTANTS.bKOCCGXwaOFps(60192));
            try
            {
                this.auditLost = CContext.Controllers.Parameters.GetValue<int>(CONSTANTS.bKOCCGXwaOFps(60236), 5, null, null);
                m_bCallGuidGenerator = CContext.Controllers.Parameters.GetValue<bool>(CONSTANTS.bKOCCGXwaOFps(60276), false, null, null);
                m_AuditTimer = CContext.Controllers.Parameters.GetValue<int>(CONSTANTS.bKOCCGXwaOFps(60332), 60000, null, null);
                this.m_facilityBypassForward = CContext.Controllers.Parameters.GetValue<string>(CONSTANTS.bKOCCGXwaOFps(60364), "", null, null);
                this.m_autoStartAllDevices = CContext.Controllers.Parameters.GetValue<bool>(CONSTANTS.bKOCCGXwaOFps(60426), false, null, null);
                this.m_autoStartIntercomGroup = CContext.Controllers.Parameters.GetValue<bool>(CONSTANTS.bKOCCGXwaOFps(60480), true, null, null);
                m_autoResetConnection = CContext.Controllers.Parameters.GetValue<bool>(CONSTANTS.bKOCCGXwaOFps(60556), false, null, null);
                m_restoreMonitoredDevice = CContext.Controllers.Parameters.GetValue<bool>(CONSTANTS.bKOCCGXwaOFps(60616), true, null, null);
                ClTrace.WriteLine(CONSTANTS.bKOCCGXwaOFps(60682), new object[]
                {
                    this.auditLost,
                    m_bCallGuidGenerator,
                    m_AuditTimer
                });
                Devices = new CDeviceList();
                this.m_cstaP1Decoder = CSTAp1Factory.CreateDecoder();
                this.m_cstaP2Decoder = CSTAp2Factory.CreateDecoder();
                this.m_cstaP3Decoder = CSTAp3Factory.CreateDecoder();
                // The as-cast gives null if the factory returns another decoder type; the
                // SetProperty call that follows would then throw into the catch below.
                this.m_xmlDecoder = CSTAp3XMLEd4Factory.CreateDecoder() as ExtendedXerDecoder;
                this.m_xmlDecoderSecondary = CSTAp3XMLEd4Factory.CreateDecoder() as ExtendedXerDecoder;
                this.m_xmlDecoder.SetProperty(CONSTANTS.bKOCCGXwaOFps(60836), CONSTANTS.bKOCCGXwaOFps(39144));
                this.m_xmlDecoder.SetProperty(CONSTANTS.bKOCCGXwaOFps(60868), CONSTANTS.bKOCCGXwaOFps(39144));
                this.m_xmlDecoder.IsIgnoringNamespace = true;
                this.m_lookupTable = new Hashtable();
                this.m_auxiliaryTable = new Hashtable();
            }
            catch (Exception ex)
            {
                ClTrace.WriteLine(CONSTANTS.bKOCCGXwaOFps(60920), new object[]
                {
                    ex.Message
                });
                ClTraceEvt.WriteEvt(CONSTANTS.bKOCCGXwaOFps(60996), System.Diagnostics.EventLogEntryType.Error, new object[]
                {
                    ex.Message,
                    ex.Source,
                    ex.StackTrace
                });
            }
            m_Init = true;
        }
        /// <summary>
        /// domain is stored before base.Init so the trace and the serialization file name can use
        /// it. The return value is the number of links passed in, not the number of providers
        /// built. With zero links it returns 0 before genericProvider is created. If the setup
        /// outside the loop throws, it returns 0.
        /// </summary>
        public int Init(ref CGenericEventProvider genericEventProvider, CDomain domain, CPbxLink[] pbxLinks)
        {
            m_domain = domain;
            ClTrace.WriteLine(CONSTANTS.bKOCCGXwaOFps(61090), new object[]
            {
                m_domain.Guid,
                m_domain.Name
            });
            try
            {
                base.Init(genericEventProvider, m_domain);
                // Builds the serialization file path from the application base directory, the
                // domain name and the domain Guid, joined by constant separators.
                m_SerFileName = AppDomain.CurrentDomain.BaseDirectory + CONSTANTS.bKOCCGXwaOFps(61148) + m_domain.Name + CONSTANTS.bKOCCGXwaOFps(1888) + m_domain.Guid + CONSTANTS.bKOCCGXwaOFps(61186);
                m_ProviderLength = pbxLinks.Length;
                if (m_ProviderLength == 0)
                {
                    return m_ProviderLength;
                }
                genericProvider = new Hashtable();
                CGenericProvider cGenericProvider = null;
                // Each link is built in its own try, so one failing link is logged and the loop
                // moves on. For example, if the second of three links repeats the first link's
                // Guid, Hashtable.Add throws, that provider gets no event handlers, the table
                // holds two providers, and Init still returns 3.
                for (int i = 0; i < pbxLinks.Length; i++)
                {
                    try
                    {
                        ClTrace.WriteLine(CONSTANTS.bKOCCGXwaOFps(61198), new object[]
                        {
                            pbxLinks[i].Ip,
                            pbxLinks[i].Port,
                            m_AuditTimer
                        });
                        // Every case of this switch builds a CProvider from the link and its Guid.
                        switch (pbxLinks[i].PbxType)
                        {
                            case EPbxType.eXMLEd3:
                            case EPbxType.eXMLEd4:
                                cGenericProvider = new CProvider(pbxLinks[i].Guid, pbxLinks[i], m_domain);
                                break;
                            case EPbxType.eXMLEd5:
                                cGenericProvider = new CProvider(pbxLinks[i].Guid, pbxLinks[i], m_domain);
                                break;
                            default:
                                cGenericProvider = new CProvider(pbxLinks[i].Guid, pbxLinks[i], m_domain);
                                break;
                        }
                        if (cGenericProvider != null)
                        {
                            // New providers start with both audit counters at zero and take the
                            // monitor's audit-lost threshold.
                            cGenericProvider.m_SendAudit = 0;
                            cGenericProvider.m_RecvAudit = 0;
                            cGenericProvider.m_AuditLost = auditLost;
                            genericProvider.Add(pbxLinks[i].Guid, cGenericProvider);
                            // The provider events feed OnProviderEvent, the provider's restart
                            // request calls Restart with its id, and a disconnect goes to the base
                            // handler.
                            cGenericProvider.ProviderEvent += new ProviderEventHandler(OnProviderEvent);
                            cGenericProvider.m_RestartEvent += new RestartEvent(Restart);
                            cGenericProvider.m_DisconnectedEvent += new DisconnectedEvent(base.Disconnected);
                        }
                    }
                    catch (Exception ex)
                    {
                        ClTrace.WriteLine(CONSTANTS.bKOCCGXwaOFps(61308), new object[]
                        {
                            ex.Message
                        });
                        ClTraceEvt.WriteEvt(CONSTANTS.bKOCCGXwaOFps(61376), System.Diagnostics.EventLogEntryType.Error, new object[]
                        {
                            ex.Message,
                            ex.Source,
                            ex.StackTrace
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                ClTrace.WriteLine(CONSTANTS.bKOCCGXwaOFps(61308), new object[]
                {
                    ex.Message
                });
                ClTraceEvt.WriteEvt(CONSTANTS.bKOCCGXwaOFps(61376), System.Diagnostics.EventLogEntryType.Error, new object[]
                {
                    ex.Message,
                    ex.Source,
                    ex.StackTrace
                });
                return 0;
            }
            return m_ProviderLength;
        }
        /// <summary>
        /// Registers one more link after Init. It relies on genericProvider already existing; if it
        /// does not, the Add throws and is only logged. The provider is built with m_domain, and
        /// the domain argument is only traced. It returns 1 whether or not registration succeeded.
        /// </summary>
        public int InitOneProvider(CDomain domain, CPbxLink pbxLink)
        {
            ClTrace.WriteLine(CONSTANTS.bKOCCGXwaOFps(61462), new object[]
            {
                domain.Guid,
                domain.Name
            });
            try
            {
                CGenericProvider cGenericProvider;
                switch (pbxLink.PbxType)
                {
                    case EPbxType.eXMLEd3:
                    case EPbxType.eXMLEd4:
                        cGenericProvider = new CProvider(pbxLink.Guid, pbxLink, m_domain);
                        break;
                    case EPbxType.eXMLEd5:
                        cGenericProvider = new CProvider(pbxLink.Guid, pbxLink, m_domain);
                        break;
                    default:
                        cGenericProvider = new CProvider(pbxLink.Guid, pbxLink, m_domain);
                        break;
                }
                cGenericProvider.m_SendAudit = 0;
                cGenericProvider.m_RecvAudit = 0;
                cGenericProvider.m_AuditLost = auditLost;
                genericProvider.Add(pbxLink.Guid, cGenericProvider);
                cGenericProvider.ProviderEvent += new ProviderEventHandler(OnProviderEvent);
                cGenericProvider.m_RestartEvent += new RestartEvent(Restart);
                cGenericProvider.m_DisconnectedEvent += new DisconnectedEvent(base.Disconnected);
            }
            catch (Exception ex)
            {
                ClTrace.WriteLine(CONSTANTS.bKOCCGXwaOFps(61542), new object[]
                {
                    ex.Message
                });
                ClTraceEvt.WriteEvt(CONSTANTS.bKOCCGXwaOFps(61624), System.Diagnostics.EventLogEntryType.Error, new object[]
                {
                    ex.Message,
                    ex.Source,
                    ex.StackTrace
                });
            }
            return 1;
        }
        /// <summary>
        /// Returning null gives this remoted object an unlimited lease, so .NET Remoting never
        /// releases it for lifetime expiry.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
        /// <summary>
        /// Providers with m_maxDevices of 0 are skipped. For each other provider the event is reset
        /// before the association request is sent, so a signal left over from an earlier provider
        /// cannot end the wait. Providers are handled one after another, so the handshakes can take
        /// up to about 10 s each. The worker threads start only after all handshakes. m_Status
        /// becomes eStarted only if the whole try completes, yet the method returns true either
        /// way.
        /// </summary>
        public override bool Start(bool RestoreMonitor, string pbxLinkGuid = "")
        {
            ClTrace.WriteLine(CONSTANTS.bKOCCGXwaOFps(61724), new object[]
            {
                RestoreMonitor
            });
            CProvider provider;
            bool intercomGroup = false;
            try
            {
                base.Start(RestoreMonitor, "");
                foreach (CGenericProvider cGenericProvider in genericProvider.Values)
                {
                    provider = (CProvider)cGenericProvider;
                    if (provider.m_maxDevices != 0)
                    {
                        if (provider.m_pbxType == EPbxType.eA800CSTAp3)
                        {
                            m_evtProviderStarted.Reset();
                            SendACSEA800CSTAp3(cGenericProvider.m_Id);
                            m_evtProviderStarted.WaitOne(10000);
                        }
                        else if (provider.m_pbxType == EPbxType.ePanasonicCSTAp3)
                        {
                            m_evtProviderStarted.Reset();
                            SendACSEPANASONICCSTAp3(cGenericProvider.m_Id);
                            m_evtProviderStarted.WaitOne(10000);
                        }
                        else if (provider.m_pbxType == EPbxType.eAlcatel4400)
                        {
                            m_evtProviderStarted.Reset();
                            SendACSEALCATEL4400(cGenericProvider.m_Id);
                            m_evtProviderStarted.WaitOne(10000);
                        }
                        else if (provider.m_pbxType == EPbxType.eAlcatelOXO)
                        {
                            // For Alcatel OXO the association is sent after the reset, with no
                            // wait here.
                            m_evtProviderStarted.Reset();
                            SendACSEALCATELOXO(cGenericProvider.m_Id);
                        }
                        else if (provider.m_pbxType == EPbxType.eSiemensCSTAp3)
                        {
                            m_evtProviderStarted.Reset();
                            SendACSESIEMENSCSTAp3(cGenericProvider.m_Id);
                            m_evtProviderStarted.WaitOne(10000);
                        }
                        else if (provider.m_pbxType != EPbxType.eSIP && provider.m_pbxType == EPbxType.eIntercom)
                        {
                            intercomGroup = true;
                        }
                    }
                }
                base.startCallLogThread();
                base.startSpeakerUpdateThread();
                StartAuditThread();
                // Restoring previously monitored devices needs all three conditions and begins
                // with a fixed 10 s pause. OnAutoStartDevicesChanged(false) then runs as the
                // startup caller, not as a file event.
                if (RestoreMonitor && !this.m_autoStartAllDevices && m_restoreMonitoredDevice)
                {
                    Thread.Sleep(10000);
                    RestoreMonitoredDevice();
                    OnAutoStartDevicesChanged(false);
                }
                if (this.m_autoStartIntercomGroup && intercomGroup)
                {
                    AutoStartDevicesForIntercomGroup();
                }
                if (this.m_autoStartAllDevices)
                {
                    AutoStartAllDevices();
                }
                base.StartReconnectThread();
                base.StartVirtualSipRegisterThread();
                base.StartWatchDogCallThread();
                m_Status = EServerStatus.eStarted;
            }
            catch (Exception ex)
            {
                ClTrace.WriteLine(CONSTANTS.bKOCCGXwaOFps(61786), new object[]
                {
                    ex.Message
                });
                ClTraceEvt.WriteEvt(CONSTANTS.bKOCCGXwaOFps(61858), System.Diagnostics.EventLogEntryType.Error, new object[]
                {
                    ex.Message,
                    ex.Source
                });
            }
            return true;
        }
        /// <summary>
        /// Starts one registered provider and runs the same per-type handshake as Start. Unlike
        /// Start, it does not start the worker threads or restore monitored devices, and here the
        /// OXO handshake also waits. A provider with m_maxDevices of 0 returns right after
        /// base.StartOneProvider. Errors are logged and true is still returned.
        /// </summary>
        public bool StartOneProvider(string id)
        {
            ClTrace.WriteLine(CONSTANTS.bKOCCGXwaOFps(61922), new object[]
            {
                id
            });
            CProvider provider;
            bool intercomGroup = false;
            try
            {
                provider = (CProvider)genericProvider[id];
                base.StartOneProvider(provider);
                if (provider.m_maxDevices == 0)
                {
                    return true;
                }
                if (provider.m_pbxType == EPbxType.eA800CSTAp3)
                {
                    m_evtProviderStarted.Reset();
                    SendACSEA800CSTAp3(provider.m_Id);
                    m_evtProviderStarted.WaitOne(10000);
                }
                else if (provider.m_pbxType == EPbxType.ePanasonicCSTAp3)
                {
                    m_evtProviderStarted.Reset();
                    SendACSEPANASONICCSTAp3(provider.m_Id);
                    m_evtProviderStarted.WaitOne(10000);
                }
                else if (provider.m_pbxType == EPbxType.eAlcatel4400)
                {
                    m_evtProviderStarted.Reset();
                    SendACSEALCATEL4400(provider.m_Id);
                    m_evtProviderStarted.WaitOne(10000);
                }
                else if (provider.m_pbxType == EPbxType.eAlcatelOXO)
                {
                    m_evtProviderStarted.Reset();
                    SendACSEALCATELOXO(provider.m_Id);
                    m_evtProviderStarted.WaitOne(10000);
                }
                else if (provider.m_pbxType == EPbxType.eSiemensCSTAp3)
                {
                    m_evtProviderStarted.Reset();
                    SendACSESIEMENSCSTAp3(provider.m_Id);
                    m_evtProviderStarted.WaitOne(10000);
                }
                else if (provider.m_pbxType != EPbxType.eSIP && provider.m_pbxType == EPbxType.eIntercom)
                {
                    intercomGroup = true;
                }
                if (this.m_autoStartIntercomGroup && intercomGroup)
                {
                    AutoStartDevicesForIntercomGroup();
                }
                if (this.m_autoStartAllDevices)
                {
                    AutoStartAllDevices();
                }
            }
            catch (Exception ex)
            {
                ClTrace.WriteLine(CONSTANTS.bKOCCGXwaOFps(61786), new object[]
                {
                    ex.Message
                });
                ClTraceEvt.WriteEvt(CONSTANTS.bKOCCGXwaOFps(61858), System.Diagnostics.EventLogEntryType.Error, new object[]
                {
                    ex.Message,
                    ex.Source
                });
            }
            return true;
        }
        /// <summary>
        /// Runs the base disconnect handling for the id before shutting the provider down. An id
        /// missing from genericProvider yields null, so Shutdown throws after Disconnected has
        /// already run, and that exception is only logged.
        /// </summary>
        public void StopOneProvider(string id)
        {
            ClTrace.WriteLine(CONSTANTS.bKOCCGXwaOFps(61988), new object[]
            {
                id
            });
            try
            {
                base.Disconnected(id);
                ((CProvider)genericProvider[id]).Shutdown();
            }
            catch (Exception ex)
            {
                ClTrace.WriteLine(CONSTANTS.bKOCCGXwaOFps(61786), new object[]
                {
                    ex.Message
                });
                ClTraceEvt.WriteEvt(CONSTANTS.bKOCCGXwaOFps(61858), System.Diagnostics.EventLogEntryType.Error, new object[]
                {
                    ex.Message,
                    ex.Source
                });
            }
        }
        /// <summary>
        /// StopOneProvider catches its own errors, so the removal always follows. Removing an id
        /// that is not in the Hashtable does nothing.
        /// </summary>
        public void RemoveOneProvider(string id)
        {
            ClTrace.WriteLine(CONSTANTS.bKOCCGXwaOFps(62052), new object[]
            {
                id
            });
            try
            {
                StopOneProvider(id);
                genericProvider.Remove(id);
            }
            catch (Exception ex)
            {
                ClTrace.WriteLine(CONSTANTS.bKOCCGXwaOFps(61786), new object[]
                {
                    ex.Message
                });
                ClTraceEvt.WriteEvt(CONSTANTS.bKOCCGXwaOFps(61858), System.Diagnostics.EventLogEntryType.Error, new object[]
                {
                    ex.Message,
                    ex.Source
                });
            }
        }
        /// <summary>
        /// Registers and then starts the link under its Guid. Both calls log their own failures and
        /// do not throw, so the start is tried even when registration logged an error.
        /// </summary>
        public void AddOneProvider(CDomain domain, CPbxLink pbxLink)
        {
            ClTrace.WriteLine(CONSTANTS.bKOCCGXwaOFps(61988), new object[]
            {
                pbxLink.Guid
            });
            try
            {
                InitOneProvider(domain, pbxLink);
                StartOneProvider(pbxLink.Guid);
            }
            catch (Exception ex)
            {
                ClTrace.WriteLine(CONSTANTS.bKOCCGXwaOFps(61786), new object[]
                {
                    ex.Message
                });
                ClTraceEvt.WriteEvt(CONSTANTS.bKOCCGXwaOFps(61858), System.Diagnostics.EventLogEntryType.Error, new object[]
                {
                    ex.Message,
                    ex.Source
                });
            }
        }
        /// <summary>
        /// Reached through each provider's m_RestartEvent with that provider's id. A SIP monitor
        /// first waits up to 10 s for m_evtMonitorStarted. The body has no try, so an exception,
        /// including the one from an id missing from genericProvider, goes back to whoever raised
        /// the restart.
        /// </summary>
        public void Restart(string id)
        {
            ClTrace.WriteLine(CONSTANTS.bKOCCGXwaOFps(62120), new object[]
            {
                id
            });
            if (m_monitorType == EMonitorType.eSIPMonitor)
            {
                ClTrace.WriteLine(CONSTANTS.bKOCCGXwaOFps(62186));
                m_evtMonitorStarted.WaitOne(10000, false);
                ClTrace.WriteLine(CONSTANTS.bKOCCGXwaOFps(62264));
            }
            CProvider provider = (CProvider)genericProvider[id];
            if (provider.m_pbxType == EPbxType.eA800CSTAp3)
            {
                m_evtProviderStarted.Reset();
                SendACSEA800CSTAp3(provider.m_Id);
                m_evtProviderStarted.WaitOne(10000);
            }
            else if (provider.m_pbxType == EPbxType.ePanasonicCSTAp3)
            {
                m_evtProviderStarted.Reset();
                SendACSEPANASONICCSTAp3(provider.m_Id);
                m_evtProviderStarted.WaitOne(10000);
            }
            else if (provider.m_pbxType == EPbxType.eAlcatel4400)
            {
                m_evtProviderStarted.Reset();
                SendACSEALCATEL4400(provider.m_Id);
                m_evtProviderStarted.WaitOne(10000);
            }
            else if (provider.m_pbxType == EPbxType.eAlcatelOXO)
            {
                m_evtProviderStarted.Reset();
                SendACSEALCATELOXO(provider.m_Id);
                m_evtProviderStarted.WaitOne(10000);
            }
            else if (provider.m_pbxType == EPbxType.eSiemensCSTAp3)
            {
                m_evtProviderStarted.Reset();
                SendACSESIEMENSCSTAp3(provider.m_Id);
                m_evtProviderStarted.WaitOne(10000);
                // Siemens providers get an extra 500 ms pause after the handshake wait.
                Thread.Sleep(500);
            }
            else if (provider.m_pbxType == EPbxType.eSIP)
            {
                // For SIP the event is not reset first, so if it is already set the wait returns
                // at once.
                m_evtProviderStarted.WaitOne(10000);
            }
            // Monitored devices are restarted only after the handshake. m_RestartEvent, if it has
            // subscribers, is then raised with the same id.
            base.RestartMonitoredDevice(id);
            m_Status = EServerStatus.eStarted;
            if (m_RestartEvent != null)
            {
                m_RestartEvent(id);
            }
        }
    }
}
