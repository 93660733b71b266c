/*
 * Base provider that owns one link to a telephony switch: it keeps the link's address, status and
 * device count, and opens the transport that the switch type needs. The constructor and
 * updateProperties copy settings from a CPbxLink, redirecting three ISDN types to a local relay
 * address. Start and Restart run Connect on a helper thread and block until it returns, then mark
 * the provider started and call DelayedLogin. Connect either dials TCP until it succeeds, binds
 * UDP, or listens for incoming CSTA clients; after a TCP connect it calls Login and waits for it
 * before starting the ReceivePdu thread. Stop aborts those threads and closes every socket, and
 * the send, receive and session methods are empty hooks for subclasses.
 */
namespace Telvirex.TWS.Server {
	using System;
	using System.Diagnostics;
	using System.Threading;
	using System.Net;
	using System.Net.Sockets;
	using System.IO;
	using System.Collections;
	using Telvirex.TWS.GenericClass;
	using TWS_Constants;
	using TWS_Logger;
	using Prironor.Trace;
	using TWS_Database;
	using SelleNia;

	public class CGenericProvider : Telvirex.TWS.GenericClass.IGenericProvider {
		/// <summary>
		/// Socket shared by Connect, Stop and m_Connected; Connect replaces it after each failed
		/// BeginConnect attempt and Stop sets it to null.
		/// </summary>
		protected Socket s;
		protected TcpClient tcpClient = null;
		protected UdpClient udpClient = null;
		/// <summary>
		/// Created only by Connect for the listener-based CSTA type; Stop stops it, which makes the
		/// accept thread's AcceptSocket throw and end its loop.
		/// </summary>
		public TcpListener tcpUaCSTAListener = null;
		protected Thread thAcceptUaCSTA;
		protected IPAddress  host;
		private  IPEndPoint  endPoint_;
		public IPEndPoint endPoint {
			set {
				endPoint_ = value;
			}
			get {
				return endPoint_;
			}
		}
		[NonSerialized]
		public TWS_Database.CPbxLink m_pbxLink;
		[NonSerialized]
		public TWS_Database.CDomain m_domain;
		[NonSerialized]
		public int m_SendAudit;
		[NonSerialized]
		public int m_RecvAudit;
		[NonSerialized]
		public int m_AuditLost;
		/// <summary>
		/// Fixed 2048-byte buffer behind m_msOut and m_bwOut; a MemoryStream built on an existing
		/// array cannot grow, so writing past 2048 bytes throws.
		/// </summary>
		protected byte[] m_PduOut=new byte[2048];
		/// <summary>
		/// Reader thread; Start returns at once while this is non-null, and in this class only Stop
		/// clears it.
		/// </summary>
		protected Thread oThRead = null;
		protected Thread oThReadStart = null;
		[NonSerialized]
		protected int remotePort;
		[NonSerialized]
		protected string remoteIp;
		protected MemoryStream  m_msOut;
		protected BinaryWriter  m_bwOut;
		public event ProviderEventHandler ProviderEvent;
		public int m_DeconnexionNumber=0;
		public bool m_ConnectedStateForOtherPBX = false;
		// public variables
		public bool m_Connected {
			get {
				// Four types report connected unconditionally, PBX_OTHER reports the flag held in
				// m_ConnectedStateForOtherPBX, and every other type reports the live state of s,
				// which is false when s is null, as it is after Stop.
				switch (m_pbxType) {
				case TWS_Constants.EPbxType.PBX_CSTA_UNI_AVAYA_S8100:
				case TWS_Constants.EPbxType.PBX_IPO_OMNI:
				case TWS_Constants.EPbxType.PBX_HTTP_ERICSSON_BSP:
				case TWS_Constants.EPbxType.PBX_HTTP_GENERIC:
					return true;
				case TWS_Constants.EPbxType.PBX_OTHER:
					return m_ConnectedStateForOtherPBX;
				default:
					return s != null && s.Connected;
				}
			}
		}
		public TWS_Constants.EProviderStatus m_Status {
			get { return status_; }
			set { status_ = value; }
		}
		public event RestartEvent m_RestartEvent;
		public event DisconnectedEvent m_DisconnectedEvent;
		public  string m_Id { 
			get { return id_; }
			set { id_ = value; }
		}
		public  string m_sipDomain { 
			get { return sipDomain_; }
			set { sipDomain_ = value; }
		}
		public  int m_maxDevices { 
			get { return maxDevices_; }
			set { maxDevices_ = value; }
		}
		public  int m_curDevices { 
			// Counts the keys in curDevices_, so a device added twice through AddDevice is counted
			// once.
			get { return curDevices_.Count; }
		}
		public  int m_tosValue { 
			get { return tosValue_; }
			set { tosValue_ = value; }
		}
		[NonSerialized]
		protected bool bBinaryPduTrace = false;
		[NonSerialized]
		protected FileStream writeBinaryFile = null;
		[NonSerialized]
		protected BinaryWriter writeBinaryTrace = null;
		public IPEndPoint localEndPoint = null;
		/// <summary>
		/// Keyed by the remote endpoint text of each accepted socket, with the Socket as value; the
		/// constructor creates it only for the CSTA listener link type, so it stays null for other
		/// types.
		/// </summary>
		[NonSerialized]
		public Hashtable m_uaCSTAEndPoint = null;
		
		[NonSerialized]
		public bool m_httpDirectRoot=false;
		
		/// <summary>
		/// Binary Semaphore pour le processus de connection via Start
		/// </summary>
		[NonSerialized]
		public bool m_connectingProcessOn = false;
		/// <summary>
		/// Manual-reset event used to wait for BeginConnect: Connect resets it before each attempt
		/// and ConnectCallback sets it when the attempt completes.
		/// </summary>
		[NonSerialized]
		public ManualResetEvent m_connectionAllDone = new ManualResetEvent(false);
		/// <summary>
		/// Class Restarter
		/// </summary>
		[NonSerialized]
		public CRestartProvider m_restarter = null;
		
		public TWS_Constants.EPbxType m_pbxType {
			get { return pbxType_; }
			set { pbxType_ = value; }
		}
		public int m_PbxVersion {
			get { return pbxVersion_; }
			set { pbxVersion_ = value; }
		}
		public TWS_Constants.EProtocol m_ProtocolType {
			get { return pbxProtocol_; }
			set { pbxProtocol_ = value; }
		}
		public TWS_Constants.EProcoleSubType m_ProtocolSubType {
			get { return pbxProtocolSubType_; }
			set { pbxProtocolSubType_ = value; }
		}

		[NonSerialized]
		private TWS_Constants.EPbxType pbxType_;			// PbxType
		[NonSerialized]
		private int pbxVersion_;			// PbxVersion
		[NonSerialized]
		private TWS_Constants.EProtocol pbxProtocol_;	// Protocol
		[NonSerialized]
		private TWS_Constants.EProcoleSubType pbxProtocolSubType_;	// Protocol
		private TWS_Constants.EProviderStatus status_;		// State of the ICS.
		private  string id_;						// Identifier of the provider	
		private  string sipDomain_;
		[NonSerialized]
		protected bool m_ResynchronizeNeeded = false;
		private  int maxDevices_;					// Max capacity of devices on the PBX. Board capacity
		private  int tosValue_=0;					// TOS value !!DSCP
		private  Hashtable curDevices_;					// current registered devices. There are alive
		/// <summary>
		/// Auto-reset event that base Login sets and Connect waits on after a successful connect;
		/// each Set releases one wait and then resets itself.
		/// </summary>
		private  AutoResetEvent connectDone_;
		[NonSerialized]
		private  int loginDelay_=60000;

		public string m_szId;
		public string m_szDomain;
		
		public CGenericProvider (string id, TWS_Database.CPbxLink pbxLink, TWS_Database.CDomain domain) {
			try {
				m_pbxLink = pbxLink;
				ClTrace.WriteLine("Entre In CGenericProvider... {0}", domain.Name);
				m_domain  = domain;
				// Trace Dev
				bBinaryPduTrace = CContext.Controllers.Parameters.GetValue<bool>(domain.Name+"_TRACE_DEV", false, null, null);
                if (m_pbxLink.PbxType == TWS_Constants.EPbxType.PBX_ISDN_TONAGOS) {
                    remoteIp = pbxLink.Ip;
                    remotePort = pbxLink.Port;

                    pbxLink.Ip = "127.0.0.1";
                    if (global::System.Configuration.ConfigurationManager.AppSettings["TonagosIsdnLocalIP"] != null) {
                        pbxLink.Ip = global::System.Configuration.ConfigurationManager.AppSettings["TonagosIsdnLocalIP"];
                    }
                    pbxLink.Port = 2555;
                    // Convert.ToInt32 throws FormatException on a non-numeric port setting, which
                    // lands in the catch at the end of the constructor.
                    if (global::System.Configuration.ConfigurationManager.AppSettings["TonagosIsdnLocalPort"] != null) {
                        pbxLink.Port = Convert.ToInt32(global::System.Configuration.ConfigurationManager.AppSettings["TonagosIsdnLocalPort"]);
                    }
                }
                if (m_pbxLink.PbxType == TWS_Constants.EPbxType.PBX_ISDN_NEVA) {
                    remoteIp = pbxLink.Ip;
                    remotePort = pbxLink.Port;

                    pbxLink.Ip = "127.0.0.1";
                    if (global::System.Configuration.ConfigurationManager.AppSettings["NevaIsdnLocalIP"] != null)
                    {
                        pbxLink.Ip = global::System.Configuration.ConfigurationManager.AppSettings["NevaIsdnLocalIP"];
                    }
                    pbxLink.Port = 2556;
                    if (global::System.Configuration.ConfigurationManager.AppSettings["NevaIsdnLocalPort"] != null)
                    {
                        pbxLink.Port = Convert.ToInt32(global::System.Configuration.ConfigurationManager.AppSettings["NevaIsdnLocalPort"]);
                    }
                }
                if (m_pbxLink.PbxType == TWS_Constants.EPbxType.PBX_ISDN_TONAGOS_ED4_1)
                {
                    remoteIp = pbxLink.Ip;
                    remotePort = pbxLink.Port;

                    pbxLink.Ip = "127.0.0.1";
                    if (global::System.Configuration.ConfigurationManager.AppSettings["Ed4_1IsdnLocalIP"] != null)
                    {
                        pbxLink.Ip = global::System.Configuration.ConfigurationManager.AppSettings["Ed4_1IsdnLocalIP"];
                    }
                    pbxLink.Port = 2557;
                    if (global::System.Configuration.ConfigurationManager.AppSettings["Ed4_1IsdnLocalPort"] != null)
                    {
                        pbxLink.Port = Convert.ToInt32(global::System.Configuration.ConfigurationManager.AppSettings["Ed4_1IsdnLocalPort"]);
                    }
                }

                // These checks use m_pbxLink.PbxType, whereas Connect and Restart branch on
                // m_pbxType, which the constructor does not assign.
                if (m_pbxLink.PbxType == TWS_Constants.EPbxType.PBX_CSTA_UNI_AVAYA_S8100) {
                    m_uaCSTAEndPoint = new Hashtable();
                }
                if (m_pbxLink.PbxType == TWS_Constants.EPbxType.PBX_HTTP_ERICSSON_BSP) {
                    m_httpDirectRoot = CContext.Controllers.Parameters.GetValue<bool>("HTTP_DIRECT_ROOT", false, pbxLink.DomainGuid, "WS_HANDLER");
                    CLogger.Info("Get WS Config DomainKey = {0} WSDL_DIRECT_ROOT_VALUE={1}", pbxLink.DomainGuid, m_httpDirectRoot);
                }

				m_szId		= domain.Name +"_"+ pbxLink.Ip + "_" + pbxLink.Port;
				m_Id		= pbxLink.Guid;
				m_szDomain	= pbxLink.DomainGuid;
				m_maxDevices = pbxLink.Capacity;
				curDevices_ = new Hashtable();
				ClTrace.WriteLine("{0} nbLinks={1}", m_szId, m_maxDevices);
				// Status passes through STATE_STARTING and ends as STATE_STOPPED once construction
				// succeeds; Start sets it again.
				m_Status = TWS_Constants.EProviderStatus.STATE_STARTING;
				// IPAddress.Parse throws on a host name or malformed text, which skips endPoint
				// and every assignment after it.
				host			= IPAddress.Parse(pbxLink.Ip);
				endPoint	= new IPEndPoint(host, pbxLink.Port);
				m_msOut	= new MemoryStream(m_PduOut);
				m_bwOut			= new BinaryWriter(m_msOut);
				m_DeconnexionNumber=0;
				m_RestartEvent = null;
				m_Status = TWS_Constants.EProviderStatus.STATE_STOPPED;
				m_tosValue = 0;
				connectDone_ = new AutoResetEvent(false);
			} catch (Exception e) {
				ClTrace.WriteLine("CGenericProvider exception {0} {1}", m_szId, e.Message);
				ClTraceEvt.WriteEvt("CGenericProvider exception {0} {1} {2} {3}",EventLogEntryType.Error, m_szId, e.Message, e.Source, e.StackTrace);
			}
		}
		/// <summary>
		/// Reapplies link settings and returns true when the new IP text or port differs from the
		/// current endPoint; for example, the same IP with the port changing from 2000 to 2001
		/// returns true. The comparison runs after any relay rewrite, so for relay types it
		/// compares relay addresses. m_szId is not rebuilt, so traces keep the address from
		/// construction.
		/// </summary>
		public virtual bool updateProperties (TWS_Database.CPbxLink  pbxLink) {
			bool addressChanged = false;
			m_pbxLink = pbxLink;
            if (m_pbxLink.PbxType == TWS_Constants.EPbxType.PBX_ISDN_TONAGOS)
            {
                setLocalRelay(pbxLink, "TonagosIsdnLocal", 2555);
            }
            if (m_pbxLink.PbxType == TWS_Constants.EPbxType.PBX_ISDN_NEVA)
            {
                setLocalRelay(pbxLink, "NevaIsdnLocal", 2556);
            }
            if (m_pbxLink.PbxType == TWS_Constants.EPbxType.PBX_ISDN_TONAGOS_ED4_1)
            {
                setLocalRelay(pbxLink, "Ed4_1IsdnLocal", 2557);
            }
			m_Id		= pbxLink.Guid;
			m_szDomain	= pbxLink.DomainGuid;
			m_maxDevices = pbxLink.Capacity;
			ClTrace.WriteLine("{0} nbLinks={1}", m_szId, m_maxDevices);
			if ((this.host.ToString() != pbxLink.Ip) || (endPoint.Port != pbxLink.Port)) {
				addressChanged = true;
			}
			host		= IPAddress.Parse(pbxLink.Ip);
			endPoint	= new IPEndPoint(host, pbxLink.Port);
			return addressChanged;
		}
		private void setLocalRelay(TWS_Database.CPbxLink pbxLink, string prefix, int defaultPort) {
			remoteIp = pbxLink.Ip;
			remotePort = pbxLink.Port;
			pbxLink.Ip = "127.0.0.1";
			if (global::System.Configuration.ConfigurationManager.AppSettings[prefix + "IP"] != null) {
				pbxLink.Ip = global::System.Configuration.ConfigurationManager.AppSettings[prefix + "IP"];
			}
			pbxLink.Port = defaultPort;
			if (global::System.Configuration.ConfigurationManager.AppSettings[prefix + "Port"] != null) {
				pbxLink.Port = Convert.ToInt32(global::System.Configuration.ConfigurationManager.AppSettings[prefix + "Port"]);
			}
		}
		/// <summary>
		/// Writes the same message, tagged with m_szId, to the trace and to the event log.
		/// </summary>
		private void traceException(Exception e, string msg) {
			ClTrace.WriteLine("Exception(" + msg + ") {0} {1}", m_szId, e.Message);
			ClTraceEvt.WriteEvt("Exception(" + msg + ") {0} {1}", EventLogEntryType.Error, m_szId, e.Message, e.Source,e.StackTrace);
		}
		/// <summary>
		/// Shuts the restarter down first when one is set and the type is not PBX_UNKNOWN, then
		/// runs Stop.
		/// </summary>
		public virtual void Shutdown () {
			ClTrace.WriteLine("CGenericProvider.Shutdown {0}", m_szId);
			if ((m_restarter != null) && (m_pbxType != TWS_Constants.EPbxType.PBX_UNKNOWN)) {
				m_restarter.Shutdown();
			}
			this.Stop();
		}
		/// <summary>
		/// Add a new device in the provider.
		/// </summary>
		public void AddDevice(string device) {
			// Locks on the provider instance so concurrent AddDevice and RemoveDevice calls see a
			// consistent table.
			lock (this) {
				if (!curDevices_.Contains(device)) {
					ClTrace.WriteLine("Device added in the provider {0} device={1}", m_szId, device);
					curDevices_.Add(device,null);
				}
				// Checked after the add, so the warning fires when this call makes the count equal
				// m_maxDevices; the device stays registered either way. With a maximum of 2, the
				// second add logs the warning and a third raises the count to 3 without one.
				if (m_curDevices == m_maxDevices) {
					ClTrace.WriteLine("Device not added in the provider. Max devices is reached {0} maxDevices={1}", m_szId, m_maxDevices);
					ClTraceEvt.WriteEvt("Device not added in the provider {0}. Max devices is reached {1}", EventLogEntryType.Warning, m_szId, m_maxDevices);                
				}
			}
		}
		/// <summary>
		/// Remove a  device in the provider.
		/// </summary>
		public void RemoveDevice(string device) {
			lock (this) {
				if (curDevices_.Contains(device)) {
					ClTrace.WriteLine("Device removed from the provider {0} device={1}", m_szId, device);
					curDevices_.Remove(device);
				}
			}
		}
		/// <summary>
		/// Blocks the caller until Connect returns; for the TCP types Connect returns only once
		/// connected or aborted, so Start can wait indefinitely.
		/// </summary>
		public virtual void Start() {
			// A reader thread already exists, so the provider is treated as running.
			if (oThRead != null) return;
			m_Status = TWS_Constants.EProviderStatus.STATE_STARTING;
			// A capacity of -1 stops here, with status left at STATE_STARTING and no connection
			// attempt; Stop also returns early for -1.
			if (m_maxDevices == -1) return;
			ClTrace.WriteLine("Start Provider {0}", m_szId);
			try {
				ClTrace.WriteLine("Start Thread {0} ", m_szId);		// Thread Connection
				oThReadStart = new Thread(new ThreadStart(this.Connect));
				oThReadStart.IsBackground = true;
				oThReadStart.Start();
				oThReadStart.Join();									// join until connect 
				ClTrace.WriteLine("End Start Thread {0} ", m_szId);		// Thread Connection
				m_Status = TWS_Constants.EProviderStatus.STATE_STARTED;

				// Empty in this class; a subclass override runs after status becomes
				// STATE_STARTED.
				DelayedLogin();
			} catch (Exception e) {
				traceException(e, "START Provider");
			}
			ClTrace.WriteLine("End Start Provider {0}", m_szId);
		}
		/// <summary>
		/// Raises m_DisconnectedEvent, waits loginDelay_ (60 s by default), then runs Connect on a
		/// joined thread as Start does. Afterwards it sets STATE_STARTED, calls DelayedLogin and
		/// raises m_RestartEvent.
		/// </summary>
		public virtual void Restart() {
			ClTrace.WriteLine("Restart Provider {0}", m_szId);
			ClTraceEvt.WriteEvt("Restart Provider {0}", EventLogEntryType.Error, m_szId);
			m_Status = TWS_Constants.EProviderStatus.STATE_STARTING;
			if (m_maxDevices == -1) return;
			if (m_DisconnectedEvent != null) m_DisconnectedEvent(m_Id);
			try {
				Thread.Sleep(loginDelay_);

				oThReadStart = new Thread(new ThreadStart(this.Connect));
				oThReadStart.IsBackground = true;
				oThReadStart.Start();
				oThReadStart.Join();									// join until connect 

				// Types outside this list take the branch with an extra pause before reporting
				// started; listed types continue without it.
				if ((this.m_pbxType != TWS_Constants.EPbxType.PBX_SIP_TAM) &&
				    (this.m_pbxType != TWS_Constants.EPbxType.PBX_ISDN_DT300) &&
				    (this.m_pbxType != TWS_Constants.EPbxType.PBX_ED31) &&
				    (this.m_pbxType != TWS_Constants.EPbxType.PBX_ISDN_NEVA) &&
				    (this.m_pbxType != TWS_Constants.EPbxType.PBX_SIP_PE8) &&
				    (this.m_pbxType != TWS_Constants.EPbxType.PBX_ISDN_NEC) &&
				    (this.m_pbxType != TWS_Constants.EPbxType.PBX_SIP_ASTERISK) &&
				    (this.m_pbxType != TWS_Constants.EPbxType.PBX_UNKNOWN) &&
				    (this.m_pbxType != TWS_Constants.EPbxType.PBX_SIP_3CX) &&
				    (this.m_pbxType != TWS_Constants.EPbxType.PBX_ISDN_TONAGOS_ED400) &&
				    (this.m_pbxType != TWS_Constants.EPbxType.PBX_CSTA_UNI_SAMSUNG_OSV) &&
				    (this.m_pbxType != TWS_Constants.EPbxType.PBX_SIP_TAM) &&
				    (this.m_pbxType != TWS_Constants.EPbxType.PBX_SIP_ALCATEL_OV) &&
				    (this.m_pbxType != TWS_Constants.EPbxType.PBX_HTTP_TWS_NMS) &&
				    (this.m_pbxType != TWS_Constants.EPbxType.PBX_SIP_GENERIC)) {
					ClTrace.WriteLine("Restart failed (cx) {0} {1}", EventLogEntryType.Error, m_szId);
					// A further 20 s pause before the provider is reported started.
					Thread.Sleep(20000);
					m_Status = TWS_Constants.EProviderStatus.STATE_STARTED;

					DelayedLogin();

					if (m_RestartEvent != null) m_RestartEvent(m_Id);
				} else if (this.m_pbxType == TWS_Constants.EPbxType.PBX_ISDN_TONAGOS) {
					ClTrace.WriteLine("Restart failed (cx) {0} {1}", EventLogEntryType.Error, m_szId);
					Thread.Sleep(60000);
					m_Status = TWS_Constants.EProviderStatus.STATE_STARTED;

					DelayedLogin();

					if (m_RestartEvent != null) m_RestartEvent(m_Id);
				} else {
					m_Status = TWS_Constants.EProviderStatus.STATE_STARTED;
					DelayedLogin();
					if (m_RestartEvent != null) m_RestartEvent(m_Id);
				}
			} catch (Exception e) {
				traceException(e, "Restart Provider");
			}
			ClTrace.WriteLine("End Restart Provider {0}", m_szId);
		}
		/// <summary>
		/// Aborts the connect and reader threads, closes s, and waits up to 5 s for each thread;
		/// clearing oThRead and m_connectingProcessOn lets a later Start or Connect begin again.
		/// The CSTA listener and every accepted socket are closed too, with close errors ignored.
		/// </summary>
		public virtual void Stop() {
			if (m_maxDevices == -1) return;
			ClTrace.WriteLine("Stop Provider {0}", m_szId);
			try {
				m_Status = TWS_Constants.EProviderStatus.STATE_STOPPING;
				if (oThReadStart != null || oThRead !=null) {
					// Aborting the connect thread raises ThreadAbortException inside Connect's
					// retry loop, whose handler leaves the loop.
					if (oThReadStart != null) oThReadStart.Abort(); // stop il peut être lancé
					if (oThRead != null) oThRead.Abort();			// stop il peut être lancé
					if (s != null) {
						try {
							// Shutdown on a socket that never connected throws; the catch keeps
							// the rest of Stop running.
							s.Shutdown(SocketShutdown.Both);
							s.Close();
						} catch (Exception e) {
							traceException(e, "Stop Provider s.Shutdown()");
						}
					}
					s = null;
					if (oThReadStart != null) oThReadStart.Join(5000);
					if (oThRead != null) oThRead.Join(5000);
					oThRead = null;
					
					m_connectingProcessOn = false;
				}
				if (tcpUaCSTAListener != null) {
					// Stopping the listener makes the pending AcceptSocket throw, which ends
					// AcceptUaCSTAClientThread.
					tcpUaCSTAListener.Stop();
				}
				if (m_uaCSTAEndPoint != null) {
					foreach(Socket sock in m_uaCSTAEndPoint.Values) {
						try {
							sock.Close();
						} catch(Exception) {
						}
					}
					m_uaCSTAEndPoint.Clear();
				}
			} catch (Exception e) {
				traceException(e, "Stop Provider");
			}
			ClTrace.WriteLine("End Stop Provider {0}", m_szId);
		}
		/// <summary>
		/// The base version only releases Connect's wait on connectDone_. Because connectDone_ is
		/// private, an override that does not call base.Login leaves Connect blocked after a
		/// successful connect, and no reader thread starts.
		/// </summary>
		public virtual void Login() {
			connectDone_.Set();
		}
		/// <summary>
		/// Empty hook called by Start and Restart once status is STATE_STARTED.
		/// </summary>
		public virtual void DelayedLogin() {
		}
		/// <summary>
		/// Completion callback for BeginConnect. It signals m_connectionAllDone after EndConnect,
		/// in a finally block, so the waiting Connect thread is released even if EndConnect throws.
		/// </summary>
		public void ConnectCallback(IAsyncResult ar) {
            // client stays null when AsyncState is null or the cast throws, which is why the log
            // falls back to an empty string.
            Socket client = null;
            try {
				// Retrieve the socket from the state object.
				client = (Socket) ar.AsyncState;
	
				// Complete the connection.
				client.EndConnect(ar);
            } catch (Exception e) {
                CLogger.Error(e, "CGenericProvider.ConnectCallback exception {0} {1}", m_szId, client != null ? client.Connected.ToString() : ""); 
            } finally {
				// Signal that the connection attempt has completed.
				m_connectionAllDone.Set();
            }
		}
		/// <summary>
		/// Chooses a transport by m_pbxType: most types dial TCP with BeginConnect and retry until
		/// connected, the web-service type only runs Login on a thread, the CSTA listener type
		/// waits for the switch to connect in, the UDP type binds locally, and the three remaining
		/// excluded types dial with a blocking TcpClient.
		/// </summary>
		public virtual void Connect() {
			if ((m_pbxType != TWS_Constants.EPbxType.PBX_ISDN_TONAGOS_ED400) &&
				(m_pbxType != TWS_Constants.EPbxType.PBX_IPO_OMNI) &&
				(m_pbxType != TWS_Constants.EPbxType.PBX_CSTA_UNI_AVAYA_S8100) &&
                (m_pbxType != TWS_Constants.EPbxType.PBX_CSTA_UNI_SAMSUNG_OSV) &&
                (m_pbxType != TWS_Constants.EPbxType.PBX_HTTP_NEC_NEAX) &&
                (m_pbxType != TWS_Constants.EPbxType.PBX_WEBSERVICE)) {
				ClTrace.WriteLine("CGenericProvider.Connect {0} {1}", m_Id, m_connectingProcessOn);
				// Only one dialling loop runs at a time; a call made while the flag is set returns
				// without connecting.
				if (m_connectingProcessOn == false) {
					m_connectingProcessOn = true;
					s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp );
					s.Blocking = true;
					s.SetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.Debug, 1);
					ClTrace.WriteLine("CGenericProvider.Connect SocketOptionName.Debug {0}={1}", m_Id, s.GetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.Debug));
					// TOS is set only for positive values, so the default 0 leaves the system's
					// value in place.
					if (m_tosValue > 0) {
						s.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.TypeOfService, m_tosValue);
					}
					ClTrace.WriteLine("CGenericProvider.Connect SocketOptionName.TypeOfService {0}={1}", m_Id, s.GetSocketOption(SocketOptionLevel.IP, SocketOptionName.TypeOfService));
					while (s.Connected==false) {
						ClTrace.WriteLine("CGenericProvider.Connect TCPclient is connecting {0}", m_Id);
						try {
							this.m_connectionAllDone.Reset();
							Console.WriteLine("Establishing Connection to {0}", host);
							s.BeginConnect(endPoint, 
								new AsyncCallback(ConnectCallback), s);
							// Wakes as soon as ConnectCallback signals. The callback signals
							// after EndConnect, so s.Connected reflects this attempt's outcome.
							// A false result replaces the socket and retries after the delay.
							m_connectionAllDone.WaitOne();
							// On success the local endpoint is recorded, Login runs, and this
							// thread waits for connectDone_ before the reader thread starts, so
							// ReceivePdu does not start before Login has signalled.
							if (s.Connected == true) {
								if (s != null && s.Connected == true) {
									localEndPoint = (IPEndPoint)s.LocalEndPoint;
									Login();
									connectDone_.WaitOne();
								}
								oThRead = new Thread(new ThreadStart(this.ReceivePdu));
								oThRead.IsBackground = true;
								oThRead.Start();
							} else {
								// A new socket is used for the next attempt after the failed one.
								s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp );
							}
						} catch (ThreadAbortException) {
							m_connectingProcessOn = false;
							try {
								s.Disconnect(true);
								CLogger.Warn("WARN RESTART FAILED {0} Connected={1}", m_Id, s.Connected);
							} catch (Exception e) {
								CLogger.Error(e, "CGenericProvider.Connect.s.Disconnect exception {0}", m_Id);
							}
							break;
						} catch (Exception  e) {
							try {
								s.Disconnect(true);
								CLogger.Error(e, "CGenericProvider.Connect exception {0} {1}", m_szId, s.Connected.ToString()); 
							} catch (Exception eIn) {
								CLogger.Error(eIn, "CGenericProvider.Connect.s.Disconnect exception {0} {1}", m_szId, s.Connected.ToString());
							}
						}
						// Only a failed attempt waits loginDelay_ (60 s by default) before the
						// next try; a successful one ends the loop.
						if (s.Connected == false) Thread.Sleep(loginDelay_);
					}
					m_connectingProcessOn = false;
					ClTrace.WriteLine("CGenericProvider.Connect OUT {0} {1}", m_Id, m_connectingProcessOn);
				}
			} else if (m_pbxType == TWS_Constants.EPbxType.PBX_WEBSERVICE) {
				// No socket here: Login runs on oThRead, which also satisfies Start's
				// already-running check.
				oThRead = new Thread(new ThreadStart(this.Login));
				oThRead.IsBackground = true;
				oThRead.Start();
			} else if (m_pbxType == TWS_Constants.EPbxType.PBX_CSTA_UNI_AVAYA_S8100) {
                // Activite pour le CSTA UNI 4.3.1
                // Cote PBX 'Server' Cote FIXVPHONE 'Client'
                // Ouvrir le serveur TCP et ecouter
                try {
                    // Listens on every local address at the link's configured port; the switch
                    // opens the connection.
                    tcpUaCSTAListener = new TcpListener(IPAddress.Any, m_pbxLink.Port);
                    tcpUaCSTAListener.Start();
                    // Accepter les clients sur le port - passive open
                    thAcceptUaCSTA = new Thread(new ParameterizedThreadStart(CGenericProvider.AcceptUaCSTAClientThread));
                    thAcceptUaCSTA.IsBackground = true;
                    thAcceptUaCSTA.Start(this);
                }
                catch (Exception e) {
                    ClTrace.WriteLine("CGenericProvider.Connect Exception {0} ({1})", m_szId, e.Message);
                }
            } else if (m_pbxType == TWS_Constants.EPbxType.PBX_IPO_OMNI) {
                // Lancer l udp client !!
                try {
                    // The UDP variant binds to the local address of the IpoLocalAddress setting and a
                    // fixed port; construction fails if that address is not on this host. It is
                    // marked started without any handshake.
                    IPAddress IPLocal = IPAddress.Parse(System.Configuration.ConfigurationManager.AppSettings["IpoLocalAddress"] ?? "127.0.0.1");
                    localEndPoint = new IPEndPoint(IPLocal, 5090);
                    udpClient = new UdpClient(localEndPoint);
                    s = udpClient.Client;
                    m_Status = TWS_Constants.EProviderStatus.STATE_STARTED;
                    oThRead = new Thread(new ThreadStart(this.ReceivePdu));
                    oThRead.IsBackground = true;
                    oThRead.Start();
                }
                catch (Exception e) {
                    ClTrace.WriteLine("CGenericProvider.Connect Exception {0} ({1})", m_szId, e.Message);
   
                }
            } else {
				// Dials synchronously with a blocking Connect; unlike the branch above it has no
				// m_connectingProcessOn guard and no event wait.
				tcpClient = new TcpClient();
				s = tcpClient.Client;
				s.Blocking = true;
				s.SetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.Debug, 1);
				ClTrace.WriteLine("CGenericProvider.Connect SocketOptionName.Debug {0}={1}", m_Id, s.GetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.Debug));
				if (m_tosValue > 0) {
					s.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.TypeOfService, m_tosValue);
				}
				ClTrace.WriteLine("CGenericProvider.Connect SocketOptionName.TypeOfService {0}={1}", m_Id, s.GetSocketOption(SocketOptionLevel.IP, SocketOptionName.TypeOfService));
				while (s.Connected==false) {
					ClTrace.WriteLine("CGenericProvider.Connect TCPclient is connecting {0}", m_Id);
					try {
						s.Connect(endPoint);
						if (s.Connected == true) {
							ClTrace.WriteLine("Connected in CGenericProvider.Connect {0} {1}", m_Id, s.Connected);
							if (s != null && s.Connected == true) {
								localEndPoint = (IPEndPoint)s.LocalEndPoint;
								Login();
								connectDone_.WaitOne();
							}
							oThRead = new Thread(new ThreadStart(this.ReceivePdu));
							oThRead.IsBackground = true;
							oThRead.Start();
						}
					} catch (ThreadAbortException) {
						ClTrace.WriteLine("In Trace Line CGenericProvider.Connect Exception (ThreadAbortException) {0}", m_Id);
						break;
					} catch (Exception e) {
						ClTrace.WriteLine("Provider ({0}) had received an exception during connect (Ex:{1})", m_szId, e.Message);
						// Each failure waits loginDelay_ before the next Connect call on the same
						// socket.
						Thread.Sleep(loginDelay_); //temporaire
					}
				}
			}
			// Uses m_pbxLink.PbxType rather than m_pbxType, and logs the final state of s for
			// every type but the listener type.
			if (m_pbxLink.PbxType != TWS_Constants.EPbxType.PBX_CSTA_UNI_AVAYA_S8100) {
				/* Demande 22/12/2015 touchant la supervision des sockets */
				if (s != null) {
					ClTrace.WriteLine("Connected in CGenericProvider.Connect {0} {1}", m_szId, s.Connected);
					ClTraceEvt.WriteEvt("Connected in CGenericProvider.Connect {0} {1}", EventLogEntryType.Information ,m_szId, s.Connected);
				}
			}
		}
		/// <summary>
		/// Raises ProviderEvent only when at least one handler is attached.
		/// </summary>
		public virtual void OnEvent(ProviderEventArgs e) {
			/* Raise event  */
			if (ProviderEvent != null)
				ProviderEvent(this, e);
		}
		/// <summary>
		/// Static accept loop started by Connect with the provider as argument. Each accepted
		/// socket is wrapped in myTcpClient, recorded in m_uaCSTAEndPoint under its remote endpoint
		/// text unless that key already exists, and handed to its own background thread running
		/// ReceivePduFormEndPoint. localEndPoint is overwritten by every accepted client. Any
		/// exception, including the one raised when Stop stops the listener, ends the loop.
		/// </summary>
		public static void AcceptUaCSTAClientThread(object _gn) {
			// Lire depuis le thread dans l'objet transmis en parametre        // Reception
			CGenericProvider gn = _gn as CGenericProvider;
			ClTrace.WriteLine("CGenericProvider.AcceptUaCSTAClientThread (IN) ");
			while (true) {
				myTcpClient tcpClient;
                Socket cSock;
				ClTrace.WriteLine("CGenericProvider.AcceptUaCSTAClientThread (IN) ");
				try {
					cSock = gn.tcpUaCSTAListener.AcceptSocket();
					tcpClient = new myTcpClient(cSock);
					gn.localEndPoint = (IPEndPoint)tcpClient.Client.LocalEndPoint;
					if (!gn.m_uaCSTAEndPoint.Contains(cSock.RemoteEndPoint.ToString())) {
                        gn.m_uaCSTAEndPoint.Add(cSock.RemoteEndPoint.ToString(), cSock);
					}
					ClTrace.WriteLine("Ouverture d'une connexion LocalEndPoint={0} RemoteEndPoint={1}", cSock.LocalEndPoint.ToString(), cSock.RemoteEndPoint.ToString());
					
					tcpClient.myThread = new Thread(new ParameterizedThreadStart(gn.ReceivePduFormEndPoint));
					tcpClient.myThread.IsBackground = true;
					tcpClient.myThread.Start(tcpClient);
				} catch (Exception e) {
					ClTrace.WriteLine("CGenericProvider.AcceptUaCSTAClientThread Exception {0}", e.Message);
					break;
				}
			}
			ClTrace.WriteLine("CGenericProvider.AcceptUaCSTAClientThread (OUT) ");
		}
		/// <summary>
		/// The send, session and id methods below return 0, and IsMyProvider returns false; a
		/// provider type that does not override one of them gets that value.
		/// </summary>
		public virtual long getNextInvId() {
			return 0;
		}
		public virtual long SendPDU( object m_pdu) {
			return 0;
		}
		public virtual long SendPDUFromLCS( object m_pdu) {
			return 0;
		}
		public virtual long SendAdminPDU( object m_pdu) {
			return 0;
		}
		public virtual bool IsMyProvider(object providerKey) {
			return false;
		}
		/// <summary>
		/// Connect starts this on oThRead once a link is up; the base body returns at once, so the
		/// thread ends immediately unless a subclass overrides it.
		/// </summary>
		public virtual void ReceivePdu() {
		}
		/// <summary>
		/// Run once per accepted CSTA client, with that client's myTcpClient passed as the
		/// argument.
		/// </summary>
		public virtual void ReceivePduFormEndPoint(object tcpClient) {
		}
		public virtual long SendPDU( byte[] pduEnc) {
			return 0;
		}
		public virtual long OpenSipSession(string device, object objPdu) {
			return 0;
		}
		public virtual long OpenSipSessionEd4(string device, object objPdu) {
			return 0;
		}
		public virtual long OpenSipSessionToEndPoint(string device, object objPdu, IPEndPoint endPoint) {
			return 0;
		}
		public virtual long SendSipPDUToEndPoint(string device, object objPdu, IPEndPoint endPoint) {
			return 0;
		}
		public virtual long SendSipInfoPDU(string device, object objPdu) {
			return 0;
		}
		public virtual long SendSipInvitePDU(string device, object objPdu) {
			return 0;
		}
		public virtual long SendSipReInvitePDU(string device, object objPdu) {
			return 0;
		}
		public virtual long CloseSipSession(string device, object objPdu) {
			return 0;
		}
		public virtual long SendXmlEd3PDU(object objPdu) {
			return 0;
		}
		public virtual long SendXmlEd4PDU(object objPdu) {
			return 0;
		}
		public virtual long SendXmlEd5PDU(object objPdu) {
			return 0;
		}
        public virtual void StartReceivePDU(myTcpClient tcpClient, string ipSrcIpAddress) {
		}
        public virtual long SendHTTPPDU(string device, object objPdu, string user, string password) {
			return 0;
		}
		public virtual long TranslateAndSendPDU(object objPUD) {
			return 0;
		}
	}
}
