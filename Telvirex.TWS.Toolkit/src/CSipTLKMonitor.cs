/*
 * Exposes SIP devices to the generic monitoring layer through the IGenericMonitor contract. All
 * devices live in the static CSipTLKControl.Devices list, keyed by device number, so every monitor
 * instance shares it. Init must run before the other methods: Start checks for its dictionary, and
 * StartSIPMonitor uses the event provider and domain it stores. StartSIPMonitor registers a
 * device, after which the call-control methods find it by number and hand the request to the
 * device object. The remaining members report FEATURE_NOT_SUPPORTED, return null or zero, or do
 * nothing.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Telvirex.TWS.GenericClass;
using Telvirex.TWS.MediaService;
using System.Collections.Generic;
using System.Data;

using TWS_Logger;
using Prironor.Trace;
using TWS_Database;
using SelleNia;

namespace Telvirex.TWS.Toolkit
{
	public partial class CSipTLKMonitor : IGenericMonitor
	{
		/// <summary>
		/// Created on the first Init and never filled in this class. Start treats a null value as
		/// "Init has not run" and returns early.
		/// </summary>
		protected Dictionary<string, object> genericProvider;
		/// <summary>
		/// Set by Init. StartSIPMonitor passes it to createDevice, so devices registered there
		/// belong to this domain.
		/// </summary>
		public CDomain m_domain;
		public RestartEvent m_RestartEvent;
		public DisconnectedEvent m_DisconnectedEvent;
		/// <summary>
		/// Event provider handed to each CGenericApplication built in StartSIPMonitor. Init
		/// supplies it, either from its caller or from a fallback socket client.
		/// </summary>
		protected CGenericEventProvider m_genericEventProvider;
        /// <summary>
        /// Lifecycle state. The constructor sets it to SERVER_LOADED and Start moves it to
        /// SERVER_STARTED.
        /// </summary>
        protected TWS_Constants.EServerStatus m_Status;
        protected TWS_Constants.EMonitorType m_monitorType;
        /// <summary>
        /// Returned through the MediaControl property. No shown code assigns it, so the property
        /// yields whatever was stored elsewhere in the class.
        /// </summary>
        private CSipTLKControl m_pMediaControl;

		#region contructor

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CSipTLKMonitor()
		{
            // A new monitor starts in the loaded state. It reaches SERVER_STARTED only through
            // Start.
            m_Status = TWS_Constants.EServerStatus.SERVER_LOADED;
            // The device list is static and created lazily, only when it is still null. A second
            // monitor instance therefore reuses the list and devices the first one built rather
            // than replacing them.
            if (CSipTLKControl.Devices == null)
            {
                CSipTLKControl.Devices = new CDeviceList();
            }
    }
		#endregion

		/// <summary>
		/// Reports an exception twice: a short trace line with the message, then an Error entry in
		/// the event log with message, source and stack trace. The bloc text is prefixed so the
		/// entries name the operation that failed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ExceptionOccured(Exception e, String bloc)
		{
			ClTrace.WriteLine("Exception Occured : " + bloc + " MESSAGE = {0}", e.Message);
			ClTraceEvt.WriteEvt("Exception Occured : " + bloc + " MESSAGE = {0} , SOURCE = {1} , STACK = {2}", EventLogEntryType.Error, e.Message, e.Source, e.StackTrace);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public void PrintPdu(String device, object objPdu, String InOut, String providerNumber)
		{
		}


		#region init

		/// <summary>
		/// Prepares the monitor for use. It keeps the domain, picks an event provider and creates
		/// the marker dictionary that Start checks. Calling it again replaces the domain and
		/// provider but keeps the existing dictionary.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public int Init(CGenericEventProvider genericEventProvider, CDomain domain)
		{
		    ClTrace.WriteLine("");
		    try
			{
                // Only created when absent, so a repeated Init does not discard an existing
                // instance.
                if (genericProvider == null)
                {
                    genericProvider = new Dictionary<string, object>();
                }
                m_genericEventProvider = genericEventProvider;
		        // With no provider from the caller, a socket client named "Proxy" with no server
		        // type is built only to borrow its EventProvider. Devices created later then still
		        // have a provider to report through.
		        if (m_genericEventProvider == null)
		        {
                    CGenericSocketClient newHandler = new CGenericSocketClient("Proxy", null, true, true, TWS_Constants.ESocketServerType.NO_SERVER_TYPE, null, 0);
                    m_genericEventProvider = newHandler.EventProvider;
                }
				m_domain = domain;

				// Dereferences domain for the trace, so a null domain throws here and lands in the
				// catch block below.
				ClTrace.WriteLine("SipTLKMonitor m_domain.Guid= {0}, m_domain.Name= {1}", m_domain.Guid, m_domain.Name);

				return (int)TWS_Constants.EError.NO_ERROR;
			}
			catch(Exception e)
			{
				CLogger.Error(e, true);
                return (int)TWS_Constants.EError.NO_ERROR;
			}

		}

		/// <summary>
		/// Moves the status to SERVER_STARTED, but only after Init has created genericProvider.
		/// Before that it returns without changing anything.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Start()
		{
			ClTrace.WriteLine("");
            if (genericProvider == null)
                return;
            m_Status = TWS_Constants.EServerStatus.SERVER_LOADED;
			m_Status = TWS_Constants.EServerStatus.SERVER_STARTED;
			ClTrace.WriteLine("CSipTLKMonitor Monitor m_Status {0}", m_Status);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void InitMedia(string providerId = "")
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Restart(string providerId)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Restart(string providerId, string option)
		{
		}

		/// <summary>
		/// Only traces the provider id; no device or status state changes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Disconnected(string providerId)
		{
			ClTrace.WriteLine("providerId = {0}", providerId);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        private void NotifyOffering(string callId, string calledId)
        {
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        private void NotifyDeviceOffering(string callId, object device)
        {
        }



		[MethodImpl(MethodImplOptions.NoInlining)]
        private CDevice FindDeviceByAccountId(string accountId)
        {
            CDevice device = null;
            if (CSipTLKControl.Devices != null && ((ICollection)CSipTLKControl.Devices).Count > 0)
            {
                lock (((ICollection)CSipTLKControl.Devices).SyncRoot)
                {
                    foreach (DictionaryEntry pair in (IDictionary)CSipTLKControl.Devices)
                    {
                        if (((CDevice)pair.Value).accountId == accountId)
                        {
                            device = (CDevice)pair.Value;
                            break;
                        }
                    }
                }
            }
            return device;
        }

		#endregion




		#region IGenericMonitor Members

		/// <summary>
		/// The getter returns m_monitorType. The setter below discards its value, so assigning
		/// MonitorType has no effect on what the getter reports.
		/// </summary>
		public TWS_Constants.EMonitorType MonitorType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return m_monitorType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public CGenericCCo GetActiveCCo(string szDevice)
		{
            return null;
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
        public CGenericConnection GetActiveConnection(string szDevice)
		{
			return null;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
        public string GetBisNumber(string szDevice)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public CDeviceInfos[] GetDevicesState(string firstNumber, string lastNumber)
		{
            return null;
		}

		/// <summary>
		/// Copies the PBX type, PBX version, protocol type and protocol subtype from the device's
		/// provider onto the device itself, when a provider is attached. The bInit flag is not
		/// read, and the returned provider name is always an empty string.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public string GetMyProvider(IGenericDevice genericDevice, bool bInit)
		{
			// A direct cast, so the device passed in must be a CDevice; any other IGenericDevice
			// throws InvalidCastException.
			CDevice tmpDevice = (CDevice) genericDevice;
			// Without a provider, the device keeps its current PBX and protocol values untouched.
			if (tmpDevice.m_provider != null)
			{
				tmpDevice.m_pbxType = tmpDevice.m_provider.m_pbxType;
				tmpDevice.m_PbxVersion = tmpDevice.m_provider.m_PbxVersion;
				tmpDevice.m_ProtocolSubType = tmpDevice.m_provider.m_ProtocolSubType;
				tmpDevice.m_ProtocolType = tmpDevice.m_provider.m_ProtocolType;
			}

			return "";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public CProviderInfos[] GetProvidersState()
		{
            return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public int Make2CallTransfer(string device, string num1, string num2)
		{
			return 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public int QueryAgentState(string szDevice)
		{
			return 0;
		}

		/// <summary>
		/// Id is set to zero so the out parameter is assigned before returning
		/// FEATURE_NOT_SUPPORTED.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Constants.EError QueryDevice(String szDevice, Int16 intFeature, out Int64 Id)
		{
			Id = 0;
            return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public CForwardInfo QueryDeviceForwardInfo(String szDevice)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public CGenericCCo[] QueryGenericCCosByDevice(string szDevice)
		{
            return null;
		}


		/// <summary>
		/// Resets monitoring for one registered SIP device. It looks up the number, asks the device
		/// itself to reset, and returns ERROR_WRONG_ADDRESS when the number is not in the shared
		/// list.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Constants.EError ResetSIPMonitor(String szDevice)
		{
			TWS_Constants.EError pError = TWS_Constants.EError.NO_ERROR;
			
			IGenericDevice dev = GetDevice(szDevice);

			// The reset is done by the device object, unlike ResetMonitor below, which refuses
			// with FEATURE_NOT_SUPPORTED for any device.
			if (dev != null)
				dev.ResetMonitor();
			else
				pError = TWS_Constants.EError.ERROR_WRONG_ADDRESS;

			return pError;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TWS_Constants.EError ResetMonitor(IGenericDevice genericDevice)
		{
			return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Constants.EError RestoreSoftphoneMonitor(String szDevice)
		{
			return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SendMessageEvent(string userGuid, string Class, string Application, string xmlEvent)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public CForwardInfo SetAllForwards(String szDevice, CForwardInfo fwdToDelete, CForwardInfo fwdToSet)
        {
			return null;
		}

		/// <summary>
		/// Forwarding is not available here; Id is zeroed to satisfy the out parameter.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Constants.EError SetForward(String szDevice, Int16 intFeature, Int16 intForwardType, String szForwardNum, out Int64 Id)
        {
			Id = 0;
			return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Constants.EError SetMessageLight(String szDevice, Boolean bState)
		{
			return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public void Shutdown()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Constants.EError SnapshotDevice(String szDevice)
		{
			return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Constants.EError StartAdminMonitor(IGenericDevice genericDevice, string pbxLinkGuid = "")
		{
            return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
		}

		/// <summary>
		/// Asks the device to start monitoring with a true flag and reports NO_ERROR without
		/// inspecting any result. The device must be non-null, since it is dereferenced directly.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Constants.EError StartMonitor(IGenericDevice device)
		{
		 	device.StartMonitor(true);
			return TWS_Constants.EError.NO_ERROR;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Constants.EError StartMonitorOnly(IGenericDevice device)
		{
			return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
        public void StartSysLog(String Ip)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Constants.EError StartVoipMonitor(string szApp, String szDevice, String szIpVoice, Int32 iPortVoice, String szCodec, Int32 frameRate)
		{
			return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Constants.EError StopMonitor(IGenericDevice device)
		{
			return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TWS_Constants.EError StopMonitor(string genericDevice)
		{
			return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public void StopSysLog()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public void TWS_StartPduTrace(String device)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public void TWS_StartRawPduTrace()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public void TWS_StopPduTrace()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public void WebClientSendUdpMessage(string szDevice, string szSender, string szMessage, string App)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Constants.EError WebResetDeviceMonitor(string szDevice)
		{
			return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Constants.EError WebStartCTIMonitor(String szApp, String szDevice)
		{
			return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Constants.EError WebStartCTIMonitor(String szApp, String szDevice, String szIpClient, Int32 iPort, Int32 iAlertType)
		{
			return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Constants.EError WebStartVoipMonitor(String szApp, String szDevice, String szIpVoice, Int32 iPortVoice, String szCodec, Int32 frameRate)
		{
			return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Constants.EError WebStopCTIMonitor(String szApp, String szDevice)
		{
			return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Constants.EError WebStopVoipMonitor(String szApp, String szDevice)
		{
			return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Constants.EError WebStopVTIMonitor(String szApp, String szDevice, String szIpClient, Int32 iPort)
		{
			return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
		}

		/// <summary>
		/// Registers a SIP device by number in the shared list, creating it only if the number is
		/// new. If "1001" is started with account "a1" and later again with account "a2", the first
		/// call creates the device and stores "a1" with the other SIP properties. The second call
		/// finds the existing entry, skips SetSIPproperties, and keeps "a1". Either call ends by
		/// marking the device as SIP_DEVICE. Any exception is logged and reported as ERROR_GENERIC;
		/// otherwise NO_ERROR is returned.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Constants.EError StartSIPMonitor(String _deviceNumber, String _accountId, String _userName, String _password, String _proxy, string _userGuid, string _objectGuid)
        {
            TWS_Constants.EError error = TWS_Constants.EError.NO_ERROR;
			// The monitor instance is locked first and the list's SyncRoot second. Other code
			// taking both locks needs the same order to avoid a deadlock.
			lock (this)
			{
				try
				{
					// Holding SyncRoot across the lookup and the Add keeps two concurrent
					// registrations of one number from both seeing it as missing and both creating
					// a device.
					lock (((ICollection)CSipTLKControl.Devices).SyncRoot)
					{
						ClTrace.WriteLine("_deviceNumber = {0}, _accountId = {1}, _userName = {2}", _deviceNumber, _accountId, _userName);

						if (error == TWS_Constants.EError.NO_ERROR)
						{
							// The list is indexed by device number. A null result is what sends
							// the code down the creation branch.
							CDevice dev = (CDevice)((IDictionary)CSipTLKControl.Devices)[_deviceNumber];
							if (dev == null)
							{
								// Each new device gets its own application object bound to this
								// monitor and to the event provider chosen in Init.
								CGenericApplication tmpGenericApplication = new CGenericApplication(this, m_genericEventProvider);
								dev = (CDevice)CSipTLKControl.Devices.createDevice(_deviceNumber, m_domain, TWS_Constants.EServiceDeviceType.SIP_DEVICE, ref tmpGenericApplication);
								// SIP credentials and proxy are stored only when the device is
								// created, never on a repeat registration.
								dev.SetSIPproperties(_accountId, _userName, _password, _proxy, _userGuid, _objectGuid);
								CSipTLKControl.Devices.Add(dev);
								ClTrace.WriteLine("_deviceNumber:{0} added to the SipTLKMonitor::Devices", _deviceNumber);
							}
							// Runs for new and existing devices alike, so a number already in the
							// list is forced back to the SIP device type.
							dev.m_DeviceType = TWS_Constants.EServiceDeviceType.SIP_DEVICE;
						}
					}
				}
				catch(Exception e) 
				{
					// Logs through ExceptionOccured with the operation name, then returns from
					// inside the lock; the lock statements release both locks on the way out.
					ExceptionOccured (e, "StartSIPMonitor");
					return TWS_Constants.EError.ERROR_GENERIC;
				}
			}
			return TWS_Constants.EError.NO_ERROR;
		}

			/// <summary>
			/// Exposes the stored media control object through the generic interface type.
			/// </summary>
			public IGenericMediaControlInterface MediaControl
			{
				[MethodImpl( MethodImplOptions.NoInlining )]
				get
				{
					return m_pMediaControl;
				}
			}

			[MethodImpl( MethodImplOptions.NoInlining )]
			public void addConversationInCallLogQueue( CGenericConnection genericConnexion )
			{
			}

			[MethodImpl( MethodImplOptions.NoInlining )]
			public void addConversationInSpeakerUpdateQueue( ref CGenericDevice genericDevice, ref CGenericConnection genericConnexion )
			{
			}

			[MethodImpl( MethodImplOptions.NoInlining )]
			public void addDeviceRequest( object rq )
			{
			}

			[MethodImpl( MethodImplOptions.NoInlining )]
			public void addDeviceRequest( long requestId, CGenericDevice device )
			{
			}

			[MethodImpl( MethodImplOptions.NoInlining )]
			public void addDeviceRequest( long requestId, CGenericDevice device, bool waitResponse )
			{
			}

			[MethodImpl( MethodImplOptions.NoInlining )]
			public void addQueueConversationInSpeakerUpdateQueue( ref CGenericDevice genericDevice, ref CGenericConnection genericConnexion )
			{
			}

			[MethodImpl( MethodImplOptions.NoInlining )]
			public void AutoStartDevicesForIntercomGroup()
			{
			}

			[MethodImpl( MethodImplOptions.NoInlining )]
			public void AutoStartDevicesForOneApplication( string appGuid )
			{
			}

			[MethodImpl( MethodImplOptions.NoInlining )]
			public object findDeviceRequestObject( long requestId )
			{
				return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
			}

			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError ForwardUpdate( string szDevice )
			{
				return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
			}

			[MethodImpl( MethodImplOptions.NoInlining )]
			public object getDeviceByNumber( string deviceNumber )
			{
				return null;
			}

			[MethodImpl( MethodImplOptions.NoInlining )]
			public string GetDevicevmNumber( string szDevice )
			{
				return null;
			}

			[MethodImpl( MethodImplOptions.NoInlining )]
			public CGenericDeviceSet[] getMyDeviceSetList( string szDevice )
			{
				return null;
			}

			[MethodImpl( MethodImplOptions.NoInlining )]
			public string GetNextActionCall( string szCall, string szDevice )
			{
				return null;
			}

			[MethodImpl( MethodImplOptions.NoInlining )]
			public string GetNextActionCallActive( string szDevice )
			{
				return null;
			}

            [MethodImpl(MethodImplOptions.NoInlining)]
            public DataSet GetPbxUsers()
            {
                return null;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void removeDeviceRequest(long requestId)
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
			public void SaveMonitoredDevice()
			{
			}

			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError setMyActiveDeviceSet( string device, string szId )
			{
				return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
			}

			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError setMyActiveDeviceSetByName( string device, string szName )
			{
				return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
			}

			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError SetNextActionCall( string szCall, string szDevice, string szAction )
			{
				return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
			}

			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError SetNextActionCallActive( string szDevice, string szAction )
			{
				return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
			}

			[MethodImpl( MethodImplOptions.NoInlining )]
			public void TWS_StopRawPduTrace()
			{
			}

			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError waitResponseEvent( long requestId )
			{
				return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
			}

			/// <summary>
			/// Central lookup used by every call-control method below. It reads the shared list by
			/// device number without taking SyncRoot, unlike StartSIPMonitor. Callers treat a null
			/// result as an unknown number and answer ERROR_WRONG_ADDRESS.
			/// </summary>
			[MethodImpl( MethodImplOptions.NoInlining )]
			public IGenericDevice GetDevice( string szDevice )
			{
                return (IGenericDevice)((IDictionary)CSipTLKControl.Devices)[szDevice];
			}

			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError AcceptOfferingCall( string szCall, string szDevice )
			{
				return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
			}

			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError AcceptOfferingCallWithForwardInfo( string szCall, string szDevice, string szForwardNumber, int delay )
			{
				return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
			}

			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError ActionSendDTMFCallActive( string szDevice, string szDTMF )
			{
				return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
			}

			/// <summary>
			/// Swaps the active and held calls on the active device. A null active call id is
			/// rejected with ERROR_CALL_INFORMATION_MISSING before any lookup. The held device
			/// number is only traced, because the held call is resolved through the active device.
			/// </summary>
			[MethodImpl( MethodImplOptions.NoInlining )]
        	public TWS_Constants.EError AlternateCall(String szActiveCall, String szActiveDev, String szHeldCall, String szHeldDev)
			{
                ClTrace.WriteLine("CTI    AlternateCall {0} {1} {2} {3}", szActiveCall, szActiveDev, szHeldCall, szHeldDev);
                if (szActiveCall == null)
                {
                    return TWS_Constants.EError.ERROR_CALL_INFORMATION_MISSING;
                }
                IGenericDevice device = GetDevice(szActiveDev);
                if (device != null)
                {
                    return device.AlternateCall(szActiveCall, szHeldCall);
                }
                return TWS_Constants.EError.ERROR_WRONG_ADDRESS;
            }

			/// <summary>
			/// Same swap, but the device chooses the active and held calls itself, so no call ids
			/// are needed.
			/// </summary>
			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError AlternateCallActive( string szDevice )
			{
                ClTrace.WriteLine("CTI    AlternateCallActive {0}", szDevice);
                IGenericDevice device = GetDevice(szDevice);
                if (device != null)
                {
                    return device.AlternateCallActive();
                }
                return TWS_Constants.EError.ERROR_WRONG_ADDRESS;
            }

			/// <summary>
			/// Answers the given call on the device. This is one of the few methods that checks for
			/// a null call id before the lookup. An unknown device yields ERROR_WRONG_ADDRESS, and
			/// a known one returns whatever the device reports.
			/// </summary>
			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError AnswerCall( string szCall, string szDevice )
			{
                ClTrace.WriteLine("CTI    AnswerCall {0} {1}", szCall, szDevice);
                if (szCall == null)
                {
                    return TWS_Constants.EError.ERROR_CALL_INFORMATION_MISSING;
                }
                IGenericDevice device = GetDevice(szDevice);
                if (device != null)
                {
                    return device.AnswerCall(szCall);
                }
                return TWS_Constants.EError.ERROR_WRONG_ADDRESS;
            }

			/// <summary>
			/// Like AnswerCall, but passes the conference id along so the device can join the
			/// answered call to that conference. A null call id is rejected before the lookup.
			/// </summary>
			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError ConferenceAnswerCall( string conferenceId, string szCall, string szDevice )
			{
                ClTrace.WriteLine("CTI    ConferenceAnswerCall {0} {1} {2}", conferenceId, szCall, szDevice);
                if (szCall == null)
                {
                    return TWS_Constants.EError.ERROR_CALL_INFORMATION_MISSING;
                }
                IGenericDevice device = GetDevice(szDevice);
                if (device != null)
                {
                    return device.ConferenceAnswerCall(conferenceId, szCall);
                }
                return TWS_Constants.EError.ERROR_WRONG_ADDRESS;
			}
			
			/// <summary>
			/// Leaves the device to pick the queued call, so only the device number is validated.
			/// </summary>
			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError AnswerCallQueued( string szDevice )
			{
                ClTrace.WriteLine("CTI    AnswerCall {0}", szDevice);
                IGenericDevice device = GetDevice(szDevice);
                if (device != null)
                {
                    return device.AnswerCallQueued();
                }
                return TWS_Constants.EError.ERROR_WRONG_ADDRESS;
			}

			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError AutoAnswerCallFrom( string szDevice, string szFrom )
			{
				return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
			}

			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError Bis( string szDevice )
			{
				return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
			}
			
			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError CallbackConnection( string szCall, string szDevice )
			{
				return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
			}
			
			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError CallbackConnectionActive( string szDevice )
			{
				return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
			}
			
			/// <summary>
			/// Releases the named call on the device. A null call id gets
			/// ERROR_CALL_INFORMATION_MISSING before the device is looked up.
			/// </summary>
			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError ClearConnection( string szCall, string szDevice )
			{
                ClTrace.WriteLine("CTI    ClearConnection {0} {1}", szCall, szDevice);
                if (szCall == null)
                {
                    return TWS_Constants.EError.ERROR_CALL_INFORMATION_MISSING;
                }
                IGenericDevice device = GetDevice(szDevice);
                if (device != null)
                {
                    return device.ClearConnection(szCall);
                }
                return TWS_Constants.EError.ERROR_WRONG_ADDRESS;
            }

			/// <summary>
			/// Releases whichever call the device considers active; no call id is involved.
			/// </summary>
			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError ClearConnectionActive( string szDevice )
			{
				ClTrace.WriteLine("CTI    ClearConnectionActive {0}", szDevice);
                IGenericDevice device = GetDevice(szDevice);
                if (device != null)
                {
                    return device.ClearConnectionActive();
                }
                return TWS_Constants.EError.ERROR_WRONG_ADDRESS;
            }
			
			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError ConferenceCall( string szActiveCall, string szActiveDev, string szHeldCall, string szHeldDev )
			{
				return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
			}
			
			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError ConferenceCallActive( string szDevice )
			{
				return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
			}
			
			/// <summary>
			/// Starts a consultation from the given call to szTo, passing a fixed false as the
			/// device method's third argument. The call id is not checked for null here, so that
			/// case reaches the device.
			/// </summary>
			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError ConsultationCall( string szCall, string szDevice, string szTo )
			{
                ClTrace.WriteLine("CTI    ConsultationCall {0} {1} {2}", szCall, szDevice, szTo);
                IGenericDevice device = GetDevice(szDevice);
                if (device != null)
                {
                    return device.ConsultationCall(szCall, szTo, false);
                }
                return TWS_Constants.EError.ERROR_WRONG_ADDRESS;
            }
			
			/// <summary>
			/// Consultation from the device's active call; only the device number and target are
			/// passed through.
			/// </summary>
			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError ConsultationCallActive( string szDevice, string szTo )
			{
                ClTrace.WriteLine("CTI    ConsultationCallActive {0} {1}", szDevice, szTo);
                IGenericDevice device = GetDevice(szDevice);
                if (device != null)
                {
                    return device.ConsultationCallActive(szTo);
                }
                return TWS_Constants.EError.ERROR_WRONG_ADDRESS;
            }
			
			/// <summary>
			/// Diverts the named call to szTo. There is no null check on the call id, so validating
			/// it is left to the device.
			/// </summary>
			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError DivertCall( string szCall, string szDevice, string szTo )
			{
                ClTrace.WriteLine("CTI    DivertCall {0} {1} {2}", szDevice, szCall, szTo);
                IGenericDevice device = GetDevice(szDevice);
                if (device != null)
                {
                    return device.DivertCall(szCall, szTo);
                }
                return TWS_Constants.EError.ERROR_WRONG_ADDRESS;
            }
			
			/// <summary>
			/// Diverts the device's active call to szTo.
			/// </summary>
			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError DivertCallActive( string szDevice, string szTo )
			{
				ClTrace.WriteLine("CTI    DivertCallActive {0} {1}", szDevice, szTo);
                IGenericDevice device = GetDevice(szDevice);
                if (device != null)
                {
                    return device.DivertCallActive(szTo);
                }
                return TWS_Constants.EError.ERROR_WRONG_ADDRESS;
			}
			
			/// <summary>
			/// Queued calls take the same path as an ordinary divert: the same trace, the same
			/// lookup and the same error codes.
			/// </summary>
			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError DivertCallFromQueue( string szCall, string szDevice, string szTo )
			{
				return DivertCall( szCall, szDevice, szTo );
			}
			
			/// <summary>
			/// Delegates to DivertCallActive, so a queued divert behaves exactly like diverting the
			/// active call.
			/// </summary>
			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError DivertCallQueued( string szDevice, string szTo )
			{
				return DivertCallActive( szDevice, szTo );
			}
			
			/// <summary>
			/// Puts the named call on hold through the device. The call id is passed on without a
			/// null check.
			/// </summary>
			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError HoldCall( string szCall, string szDevice )
			{
				ClTrace.WriteLine("CTI    HoldCall {0} {1}", szDevice, szCall);
                IGenericDevice device = GetDevice(szDevice);
                if (device != null)
                {
                    return device.HoldCall(szCall);
                }
                return TWS_Constants.EError.ERROR_WRONG_ADDRESS;
            }
			
			/// <summary>
			/// Holds whichever call the device treats as active.
			/// </summary>
			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError HoldCallActive( string szDevice )
			{
				ClTrace.WriteLine("CTI    HoldCallActive {0}", szDevice);
                IGenericDevice device = GetDevice(szDevice);
                if (device != null)
                {
                    return device.HoldCallActive();
                }
                return TWS_Constants.EError.ERROR_WRONG_ADDRESS;
            }
			
			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError InterceptCall( string szDevice, string szTo )
			{
				return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
			}
			
			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError IntrudeConnection( string szCall, string szDevice )
			{
				return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
			}
			
			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError IntrudeConnectionActive( string szDevice )
			{
				return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
			}

			/// <summary>
			/// Places a call carrying media details. The media type enum is passed to the device as
			/// its integer value, along with the IP address and id.
			/// </summary>
			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError MakeCallVideo( string szDevice, string szTo, TWS_Constants.EMediaType type, string ipAddress, string id )
			{
                ClTrace.WriteLine("CTI    MakeCallVideo {0} {1} {2} {3} {4}", szDevice, szTo, type, ipAddress, id);
                IGenericDevice device = GetDevice(szDevice);
                if (device != null)
                {
                    return device.MakeCallVideo(szTo, (int)type, ipAddress, id);
                }
                return TWS_Constants.EError.ERROR_WRONG_ADDRESS;
            }

            /// <summary>
            /// Plain outgoing call from the device to szTo; an unknown device gives
            /// ERROR_WRONG_ADDRESS.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public TWS_Constants.EError MakeCall(string szDevice, string szTo)
            {
                ClTrace.WriteLine("CTI    MakeCall {0} {1}", szDevice, szTo);
                IGenericDevice device = GetDevice(szDevice);
                if (device != null)
                {
                    return device.MakeCall(szTo);
                }
                return TWS_Constants.EError.ERROR_WRONG_ADDRESS;
            }

            /// <summary>
            /// Outgoing call that carries a caller-supplied id, which the device receives along
            /// with the target.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public TWS_Constants.EError MakeCallWithID(string szDevice, string szTo, string id)
            {
                ClTrace.WriteLine("CTI    MakeCall {0} {1}", id, szTo);
                IGenericDevice device = GetDevice(szDevice);
                if (device != null)
                {
                    return device.MakeCallWithID(szTo, id);
                }
                return TWS_Constants.EError.ERROR_WRONG_ADDRESS;
            }
		
			/// <summary>
			/// Places the second call of a conference setup, passing a fixed true to the device
			/// method.
			/// </summary>
			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError MakeCall2ForConference( string szDevice, string szTo )
			{
                ClTrace.WriteLine("CTI    MakeCall2ForConference {0} {1}", szDevice, szTo);
                IGenericDevice device = GetDevice(szDevice);
                if (device != null)
                {
                    return device.MakeCall2ForConference(szTo, true);
                }
                return TWS_Constants.EError.ERROR_WRONG_ADDRESS;
            }
			
			/// <summary>
			/// Conference variant that also carries a caller-supplied id, again with a fixed true
			/// flag.
			/// </summary>
			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError MakeCall2WithIDForConference( string szDevice, string szTo, string id )
			{
                ClTrace.WriteLine("CTI    MakeCall   {0} {1}", id, szTo);
                IGenericDevice device = GetDevice(szDevice);
                if (device != null)
                {
                    return device.MakeCall2WithIDForConference(szTo, id, true);
                }
                return TWS_Constants.EError.ERROR_WRONG_ADDRESS;
            }
			
			/// <summary>
			/// Dials the voicemail number resolved for the device's owner. If number "9999" is not
			/// registered, the method returns ERROR_WRONG_ADDRESS without consulting the dialing
			/// plan. If "1001" is registered but the resolver returns null or an empty string, it
			/// returns ERROR_WRONG_LOGIN. Otherwise the resolved number goes to the device's
			/// MakeCall.
			/// </summary>
			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError MakeCallTovmNumber( string szDevice )
			{
                ClTrace.WriteLine("CTI    MakeCallTovmNumber {0}", szDevice);

                IGenericDevice device = GetDevice(szDevice);
                if (device != null)
                {
                    // The lookup is keyed by the device's domain guid and user guid, plus the
                    // string name of the VMNUMBER constant, so different users in one domain can
                    // resolve to different numbers.
                    string number = CContext.Controllers.DialingPlan.ResolveVmNumber(device.m_domainGuid, device.m_UserGuid, TWS_Constants.ETWSGlobalName.VMNUMBER.ToString());
                    if (!string.IsNullOrEmpty(number))
                    {
                        return device.MakeCall(number);
                    }
                    return TWS_Constants.EError.ERROR_WRONG_LOGIN;
                }
                return TWS_Constants.EError.ERROR_WRONG_ADDRESS;
			}

			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError OpenMakeCall( string szDevice, string szTo )
			{
				return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
			}
			
			/// <summary>
			/// Reconnects the named call on the device. The call id is handed over without a null
			/// check.
			/// </summary>
			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError ReconnectCall( string szCall, string szDevice )
			{
                ClTrace.WriteLine("CTI    ReconnectCall {0} {1}", szCall, szDevice);
                IGenericDevice device = GetDevice(szDevice);
                if (device != null)
                {
                    return device.ReconnectCall(szCall);
                }
                return TWS_Constants.EError.ERROR_WRONG_ADDRESS;
            }
			
			/// <summary>
			/// Reconnect using the device's active call.
			/// </summary>
			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError ReconnectCallActive( string szDevice )
			{
                ClTrace.WriteLine("CTI    ReconnectCallActive {0}", szDevice);
                IGenericDevice device = GetDevice(szDevice);
                if (device != null)
                {
                    return device.ReconnectCallActive();
                }
                return TWS_Constants.EError.ERROR_WRONG_ADDRESS;
            }

			/// <summary>
			/// Refuses the named offering call. An unknown device number gives ERROR_WRONG_ADDRESS,
			/// and any other outcome comes from the device.
			/// </summary>
			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError RejectOfferingCall( string szCall, string szDevice )
			{
                ClTrace.WriteLine("CTI    RejectOfferingCall {0} {1}", szCall, szDevice);
                IGenericDevice device = GetDevice(szDevice);
                if (device != null)
                {
                    return device.RejectOfferingCall(szCall);
                }
                return TWS_Constants.EError.ERROR_WRONG_ADDRESS;
            }
			
			/// <summary>
			/// Takes back the named held call through the device. Retrieving without a call id
			/// (RetrieveCallHeld) is reported as not supported.
			/// </summary>
			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError RetrieveCall( string szCall, string szDevice )
			{
                ClTrace.WriteLine("CTI    RetrieveCall {0} {1}", szCall, szDevice);
                IGenericDevice device = GetDevice(szDevice);
                if (device != null)
                {
                    return device.RetrieveCall(szCall);
                }
                return TWS_Constants.EError.ERROR_WRONG_ADDRESS;
            }
			
			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError RetrieveCallHeld( string szDevice )
			{
				return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
			}
			
			/// <summary>
			/// One-step transfer of the named call to szTo, performed by the device.
			/// </summary>
			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError SingleStepTransfer( string szCall, string szDevice, string szTo )
			{
                ClTrace.WriteLine("CTI    SingleStepTransfer %s %s %s", szCall, szDevice, szTo);
                IGenericDevice device = GetDevice(szDevice);
                if (device != null)
                {
                    return device.SingleStepTransfer(szCall, szTo);
                }
                return TWS_Constants.EError.ERROR_WRONG_ADDRESS;
            }
			
			/// <summary>
			/// One-step transfer of the device's active call to szTo.
			/// </summary>
			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError SingleStepTransferActive( string szDevice, string szTo )
			{
                ClTrace.WriteLine("CTI    SingleStepTransferActive {0} {1}", szDevice, szTo);
                IGenericDevice device = GetDevice(szDevice);
                if (device != null)
                {
                    return device.SingleStepTransferActive(szTo);
                }
                return TWS_Constants.EError.ERROR_WRONG_ADDRESS;
            }
			
			/// <summary>
			/// Joins the given call with the held call on the same device. The held device number
			/// is only traced, since both call ids are resolved by the device found for szDevice.
			/// </summary>
			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError TransferCall( string szCall, string szDevice, string szHeldCall, string szHeldDevice )
			{
                ClTrace.WriteLine("CTI    TransferCall {0} {1} {2} {3}", szCall, szDevice, szHeldCall, szHeldDevice);
                IGenericDevice device = GetDevice(szDevice);
                if (device != null)
                {
                    return device.TransferCall(szCall, szHeldCall);
                }
                return TWS_Constants.EError.ERROR_WRONG_ADDRESS;
			}
			
			/// <summary>
			/// Transfer in which the device picks both the active and held calls itself.
			/// </summary>
			[MethodImpl( MethodImplOptions.NoInlining )]
			public TWS_Constants.EError TransferCallActive( string szDevice )
			{
                ClTrace.WriteLine("CTI    TransferCallActive {0}", szDevice);
                IGenericDevice device = GetDevice(szDevice);
                if (device != null)
                {
                    return device.TransferCallActive();
                }
                return TWS_Constants.EError.ERROR_WRONG_ADDRESS;
            }
		#endregion
	}
}
