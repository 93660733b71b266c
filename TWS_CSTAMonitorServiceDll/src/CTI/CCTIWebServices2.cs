/*
 * Drives telephony actions on top of a generic device layer. CSingleStepTransfer2 runs a small
 * step machine: it makes itself the device's event handler, starts a consultation call from a held
 * connection, and on later device events transfers once the consulted leg answers or rings.
 * CGetExtentedForwardInfo queries a device's forwarding list and keeps the last one with fewer
 * than three entries. CCiscoDorreNo sets up one Web Dialer SOAP client, credential and profile,
 * shared by all instances, and matches a line number against the profile's device lines.
 */
using Telvirex.TWS.GenericClass;
using Telvirex.TWS.Server.TWS_CiscoWebDialer;
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using TWS_Constants;
using SelleNia;
using TWS_Database;
using TWS_Logger;
using Prironor.Trace;

namespace Telvirex.TWS.Server.CTI
{
	public class CSingleStepTransfer2
	{
		private CGenericDevice myDevice;

		private string m_device;

		private CGenericConnection myConnectionChild;

		private string m_szDeviceNum;

		private string m_szChildDeviceNum;

		private string m_szStep;

		private bool m_hold;

		private AutoResetEvent m_autoResetEvent;

		private Thread m_thread;

		private int m_stepWaitTimeout;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CSingleStepTransfer2(CGenericDevice genericDevice, CGenericConnection genericConnexion, string num2)
		{
			this.myDevice = genericDevice;
			this.myConnectionChild = genericConnexion;
			this.m_device = this.myDevice.m_Device;
			this.m_szChildDeviceNum = num2;
			this.m_szStep = StringTable.Get(1316);
			// Plain assignment replaces any handler already on the device, so this object alone
			// receives its events until the step machine clears the handler.
			this.myDevice.OnDeviceEvent = new OnDeviceEventDelegate(this.Event);
			this.m_autoResetEvent = new AutoResetEvent(false);
			// Delay in milliseconds that is slept before the transfer, read per domain with a
			// default of 100.
			this.m_stepWaitTimeout = CContext.Controllers.Parameters.GetValue<int>(StringTable.Get(672), 100, genericDevice.m_domainGuid, StringTable.Get(712));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Event(CGenericCCo[] e)
		{
			ClTrace.WriteLine(StringTable.Get(730), new object[]
			{
				this.m_szStep
			});
			// Events move the machine only after the consultation call has been placed; in the
			// initial step they are just traced.
			if (this.m_szStep == StringTable.Get(802))
			{
				this.MakeSingleStepTransfer();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void MakeSingleStepTransfer()
		{
			// With no child connection nothing happens and the step does not advance.
			if (this.myConnectionChild != null)
			{
				if (this.m_szStep == StringTable.Get(1316))
				{
					ClTrace.WriteLine(StringTable.Get(850), new object[]
					{
						this.myConnectionChild.m_currentState
					});
					// Only a held connection can start the consultation; any other state ends the
					// procedure by clearing the step and detaching the handler, so later events
					// are ignored.
					if (this.myConnectionChild.m_currentState == EConnectionState.Hold)
					{
						this.myDevice.ConsultationCall(this.myConnectionChild.m_connectionId, this.m_szChildDeviceNum, true);
						this.m_szStep = StringTable.Get(802);
						return;
					}
					this.m_szStep = string.Empty;
					this.myDevice.OnDeviceEvent = null;
					return;
				}
				else if (this.m_szStep == StringTable.Get(802) && this.myConnectionChild.connectionChild != null)
				{
					ClTrace.WriteLine(StringTable.Get(1360), new object[]
					{
						this.myConnectionChild.m_currentState,
						this.myConnectionChild.connectionChild
					});
					// The consultation leg is looked up by the id stored on the held connection;
					// if it is not found, the step is unchanged and the next event retries.
					CGenericConnection genericConnection = this.myDevice.getGenericConnection(this.myConnectionChild.connectionChild);
					if (genericConnection != null)
					{
						if (genericConnection.m_currentState == EConnectionState.Connected)
						{
							// Connected or Delivered substate lets the transfer join the held
							// connection with the consulted one.
							if (genericConnection.m_currentSubState == EConnectionState.Connected || genericConnection.m_currentSubState == EConnectionState.Delivered)
							{
								Thread.Sleep(this.m_stepWaitTimeout);
								this.myDevice.TransferCall(genericConnection.m_connectionId, this.myConnectionChild.m_connectionId);
								return;
							}
						}
						// A leg that has left Connected ends the procedure, while a Connected leg
						// in another substate keeps waiting for further events.
						if (genericConnection.m_currentState != EConnectionState.Connected)
						{
							this.m_szStep = string.Empty;
							this.myDevice.OnDeviceEvent = null;
						}
					}
				}
			}
		}
	}

	public class CGetExtentedForwardInfo
	{
		private CGenericDevice myDevice;

		private CForwardInfo m_confortableCFWD;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CGetExtentedForwardInfo(CGenericDevice gd)
		{
			this.m_confortableCFWD = new CForwardInfo();
			this.myDevice = gd;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CForwardInfo GetExtentedForwardInfo(CGenericDevice gd)
		{
			long queryId = 0L;
			gd.QueryDevice(2, ref queryId);
			// A list with fewer than three entries is cached and returned; otherwise the query
			// runs once more, and if that list is also too long, the list cached by an earlier
			// call (initially a new CForwardInfo) is returned.
			if (gd.m_forwardInfo.Count < 3)
			{
				this.m_confortableCFWD = gd.m_forwardInfo;
				return gd.m_forwardInfo;
			}
			gd.QueryDevice(2, ref queryId);
			if (gd.m_forwardInfo.Count < 3)
			{
				this.m_confortableCFWD = gd.m_forwardInfo;
				return gd.m_forwardInfo;
			}
			return this.m_confortableCFWD;
		}
	}

	public class CCiscoDorreNo
	{
		/// <summary>
		/// Static fields are shared by every instance and set once by the first constructor.
		/// </summary>
		private static WebdialerSoap s_webdialerService;

		private static Credential s_credential;

		private static GetConfigResponse s_configOA;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CCiscoDorreNo(CProvider gp)
		{
			// Only the first construction configures the client, so later providers' addresses and
			// credentials have no effect.
			if (CCiscoDorreNo.s_webdialerService == null)
			{
				CCiscoDorreNo.s_webdialerService = new WebdialerSoap();
				WebdialerSoap webdialerSoap = CCiscoDorreNo.s_webdialerService;
				// The PBX address replaces the placeholder text in the default service URL.
				webdialerSoap.Url = webdialerSoap.Url.Replace(StringTable.Get(1596), gp.m_pbxLink.Ip);
				CCiscoDorreNo.s_credential = new Credential();
				CCiscoDorreNo.s_credential.userID = gp.m_pbxLink.Username;
				CCiscoDorreNo.s_credential.password = gp.m_pbxLink.Password;
				CCiscoDorreNo.s_configOA = CCiscoDorreNo.s_webdialerService.getProfileSoap(CCiscoDorreNo.s_credential, CCiscoDorreNo.s_credential.userID);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void MakeCall(string szFrom, string szTo)
		{
			UserProfile userProfile = new UserProfile();
			userProfile.lineNumber = szFrom;
			userProfile.supportEM = false;
			userProfile.user = CCiscoDorreNo.s_credential.userID;
			// Each device whose line text contains szFrom overwrites deviceName, so the last match
			// wins and no match leaves it unset.
			foreach (WDDeviceInfo value in CCiscoDorreNo.s_configOA.deviceInfoList)
			{
				foreach (string text in value.lines)
				{
					if (text.IndexOf(userProfile.lineNumber) >= 0)
					{
						userProfile.deviceName = value.deviceName;
					}
				}
			}
		}
	}
}
