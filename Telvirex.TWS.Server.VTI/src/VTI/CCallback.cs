/*
 * Places a call to one number and, once the device reports that call as offered, single-step
 * transfers it to a second number. The constructor hooks Event to the device's OnDeviceEvent.
 * Event re-runs Make2CallTransfer only after the first call has been placed. A background thread
 * waits up to 30 seconds for the outcome, then cleans up and detaches the handler. The owner must
 * call Make2CallTransfer once to begin, since m_state starts empty.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using Telvirex.TWS.GenericClass;
using TWS_Constants;
using TWS_Logger;
using Prironor.Trace;

namespace Telvirex.TWS.Server.VTI
{
	public class CCallback
	{
		private CGenericDevice m_genericDevice;

		private string m_device;

		private string m_num1;

		private string m_num2;

		/// <summary>
		/// Empty until MakeCall has been issued; Event compares it with the marker set then, so
		/// device events before the call are ignored.
		/// </summary>
		private string m_state;

		/// <summary>
		/// Keeps the number from being dialled twice if the device still shows no calls on a later
		/// pass.
		/// </summary>
		private bool m_callMade;

		private AutoResetEvent m_event;

		private Thread m_waitThread;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CCallback(CGenericDevice genericDevice, string num1, string num2)
		{
			RrkR8V5M9X5jpO8u66.yrmH1aWF9Y131iIpsj.pST9rbPzJboRv();
			m_genericDevice = genericDevice;
			m_device = m_genericDevice.m_Device;
			m_num1 = num1;
			m_num2 = num2;
			m_state = string.Empty;
			m_genericDevice.OnDeviceEvent = Event;
			m_event = new AutoResetEvent(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Event(CGenericCCo[] e)
		{
			ClTrace.WriteLine(SnFog7hLWShZF12wgj.z1d9TMYxGLL2uDQH6d.ttxXWr9xFm(0));
			if (m_state == SnFog7hLWShZF12wgj.z1d9TMYxGLL2uDQH6d.ttxXWr9xFm(28))
			{
				Make2CallTransfer();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Make2CallTransfer()
		{
			CGenericCCo[] genericCCos = m_genericDevice.genericCCos;
			if (genericCCos == null)
			{
				return;
			}
			if (genericCCos.Length == 0)
			{
				if (!m_callMade)
				{
					m_genericDevice.MakeCall(m_num1);
					m_state = SnFog7hLWShZF12wgj.z1d9TMYxGLL2uDQH6d.ttxXWr9xFm(28);
					m_waitThread = new Thread(WaitForTimeOut);
					m_waitThread.IsBackground = true;
					m_waitThread.Start();
					m_callMade = true;
				}
			}
			else if (genericCCos.Length == 1 && genericCCos[0].m_Connections.Length == 1)
			{
				// Only one call object holding one connection is handled here. Offered starts the
				// transfer; failed only releases the waiting thread early.
				if (genericCCos[0].m_Connections[0].m_currentState == EConnectionState.CONNECTIONSTATE_OFFERED)
				{
					m_genericDevice.SingleStepTransfer(genericCCos[0].m_Connections[0].m_connectionId, m_num2);
					m_state = string.Empty;
					m_event.Set();
				}
				else if (genericCCos[0].m_Connections[0].m_currentState == EConnectionState.CONNECTIONSTATE_FAILED)
				{
					m_event.Set();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void WaitForTimeOut()
		{
			try
			{
				// Returns on the signal or after 30 000 ms, and the cleanup below runs in both
				// cases. A remaining call object with exactly one connection is cleared.
				m_event.WaitOne(30000, exitContext: false);
				CGenericCCo[] genericCCos = m_genericDevice.genericCCos;
				if (genericCCos != null && genericCCos.Length != 0 && genericCCos[0].m_Connections != null)
				{
					if (genericCCos[0].m_Connections.Length == 1)
					{
						m_genericDevice.ClearConnectionActive();
					}
					CLogger.Info(SnFog7hLWShZF12wgj.z1d9TMYxGLL2uDQH6d.ttxXWr9xFm(66), new object[0]);
				}
				m_genericDevice.OnDeviceEvent = null;
			}
			catch (Exception ex)
			{
				if (m_genericDevice != null)
				{
					m_genericDevice.writeException(ex, SnFog7hLWShZF12wgj.z1d9TMYxGLL2uDQH6d.ttxXWr9xFm(130));
				}
				else
				{
					CLogger.Error(ex);
				}
			}
		}
	}
}
