/*
 * Restarts device monitoring after it has been stopped. StopMonitor marks the device as resetting,
 * clears its connections, hooks Event and starts a waiter thread before stopping the monitor.
 * Event restarts monitoring as soon as the device reports no provider. If no such event arrives
 * within 5 seconds, the waiter restarts it itself, and in both cases the waiter detaches the
 * handler.
 */
using System.Runtime.CompilerServices;
using System.Threading;
using Telvirex.TWS.GenericClass;
using TWS_Constants;
using TWS_Logger;
using Prironor.Trace;

namespace Telvirex.TWS.Server.VTI
{
	public class CResetMonitor
	{
		private CGenericDevice m_genericDevice;

		private AutoResetEvent m_event;

		private Thread m_waitThread;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CResetMonitor(CGenericDevice genericDevice)
		{
			RrkR8V5M9X5jpO8u66.yrmH1aWF9Y131iIpsj.pST9rbPzJboRv();
			ClTrace.WriteLine(SnFog7hLWShZF12wgj.z1d9TMYxGLL2uDQH6d.ttxXWr9xFm(188));
			m_genericDevice = genericDevice;
			m_genericDevice.OnDeviceEvent = Event;
			m_event = new AutoResetEvent(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Event(CGenericCCo[] e)
		{
			ClTrace.WriteLine(SnFog7hLWShZF12wgj.z1d9TMYxGLL2uDQH6d.ttxXWr9xFm(252));
			if (m_genericDevice.m_LastError == EServerError.DEVICE_PROVIDERERROR_NOPROVIDER)
			{
				m_event.Set();
				StartMonitor();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void StartMonitor()
		{
			ClTrace.WriteLine(SnFog7hLWShZF12wgj.z1d9TMYxGLL2uDQH6d.ttxXWr9xFm(304));
			m_genericDevice.StartMonitor(true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void StopMonitor()
		{
			ClTrace.WriteLine(SnFog7hLWShZF12wgj.z1d9TMYxGLL2uDQH6d.ttxXWr9xFm(366));
			m_genericDevice.m_currentAction = EDeviceAction.DEVICEACTION_RESETMONITOR;
			m_genericDevice.ResetConnections();
			// Hooked again here because WaitForTimeOut clears OnDeviceEvent, so each reset needs
			// it set again; the fresh event drops any earlier signal.
			m_genericDevice.OnDeviceEvent = Event;
			m_event = new AutoResetEvent(false);
			// The waiter is already running when StopMonitor is issued, so a no-provider event
			// raised by the stop can be caught.
			m_waitThread = new Thread(WaitForTimeOut);
			m_waitThread.IsBackground = true;
			m_waitThread.Start();
			if (m_genericDevice.m_LastError == EServerError.TELEPHONYSERVICE_OPENED)
			{
				m_genericDevice.StopMonitor();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void WaitForTimeOut()
		{
			// restarted is true when Event already restarted monitoring, so StartMonitor runs once in
			// either case.
			bool restarted = m_event.WaitOne(5000, exitContext: false);
			m_genericDevice.OnDeviceEvent = null;
			ClTrace.WriteLine(SnFog7hLWShZF12wgj.z1d9TMYxGLL2uDQH6d.ttxXWr9xFm(426));
			if (!restarted)
			{
				StartMonitor();
			}
		}
	}
}
