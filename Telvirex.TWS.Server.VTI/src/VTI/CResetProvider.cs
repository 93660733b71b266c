/*
 * Resets the telephony provider link. StopMonitor marks the action as a provider reset, clears
 * connections, hooks Event, reports a no-provider server error to the web client and starts a
 * waiter thread. The waiter stops monitoring if the telephony service is open, then waits up to 5
 * seconds. Event or the waiter, whichever comes first, restarts monitoring.
 */
using System.Runtime.CompilerServices;
using System.Threading;
using Telvirex.TWS.GenericClass;
using TWS_Constants;
using TWS_Logger;
using Prironor.Trace;

namespace Telvirex.TWS.Server.VTI
{
	public class CResetProvider
	{
		private CGenericDevice m_genericDevice;

		private AutoResetEvent m_event;

		private Thread m_waitThread;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CResetProvider(CGenericDevice genericDevice)
		{
			RrkR8V5M9X5jpO8u66.yrmH1aWF9Y131iIpsj.pST9rbPzJboRv();
			ClTrace.WriteLine(SnFog7hLWShZF12wgj.z1d9TMYxGLL2uDQH6d.ttxXWr9xFm(506));
			m_genericDevice = genericDevice;
			m_genericDevice.OnDeviceEvent = Event;
			m_event = new AutoResetEvent(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Event(CGenericCCo[] e)
		{
			ClTrace.WriteLine(SnFog7hLWShZF12wgj.z1d9TMYxGLL2uDQH6d.ttxXWr9xFm(574));
			// Requiring the reset action and then setting it back to NONE means only the first
			// no-provider event of a reset restarts monitoring.
			if (m_genericDevice.m_LastError == EServerError.DEVICE_PROVIDERERROR_NOPROVIDER && m_genericDevice.m_currentAction == EDeviceAction.DEVICEACTION_RESETPROVIDER)
			{
				m_genericDevice.m_currentAction = EDeviceAction.DEVICEACTION_NONE;
				m_event.Set();
				StartMonitor();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void StartMonitor()
		{
			ClTrace.WriteLine(SnFog7hLWShZF12wgj.z1d9TMYxGLL2uDQH6d.ttxXWr9xFm(628));
			m_genericDevice.StartMonitor(true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void StopMonitor()
		{
			ClTrace.WriteLine(SnFog7hLWShZF12wgj.z1d9TMYxGLL2uDQH6d.ttxXWr9xFm(692));
			m_genericDevice.m_currentAction = EDeviceAction.DEVICEACTION_RESETPROVIDER;
			m_genericDevice.ResetConnections();
			m_genericDevice.OnDeviceEvent = Event;
			m_event = new AutoResetEvent(false);
			m_genericDevice.WebClientSendServerErrorEvent(EServerError.DEVICE_PROVIDERERROR_NOPROVIDER);
			m_waitThread = new Thread(WaitForTimeOut);
			m_waitThread.IsBackground = true;
			m_waitThread.Start();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void WaitForTimeOut()
		{
			// Unlike the monitor reset, the stop is issued on the waiter thread, just before it
			// begins waiting.
			if (m_genericDevice.m_LastError == EServerError.TELEPHONYSERVICE_OPENED)
			{
				m_genericDevice.StopMonitor();
			}
			bool restarted = m_event.WaitOne(5000, exitContext: false);
			m_genericDevice.OnDeviceEvent = null;
			ClTrace.WriteLine(SnFog7hLWShZF12wgj.z1d9TMYxGLL2uDQH6d.ttxXWr9xFm(754));
			if (!restarted)
			{
				StartMonitor();
			}
		}
	}
}
