/*
 * Moves the device's single call to another number by consultation and transfer. When the only
 * call object has one offered connection, it starts a consultation call to m_num2 and sets m_state
 * to a marker. Event runs the method again only while that marker is set. Once the call object
 * shows one held and one connected connection, they are joined with TransferCall. A failed leg
 * ends the sequence, and every ending clears m_state and detaches the handler. The owner calls
 * MakeSingleStepTransfer once to begin.
 */
using System.Runtime.CompilerServices;
using System.Threading;
using Telvirex.TWS.GenericClass;
using TWS_Constants;
using TWS_Logger;
using Prironor.Trace;

namespace Telvirex.TWS.Server.VTI
{
	public class CSingleStepTransfer
	{
		private CGenericDevice m_genericDevice;

		private string m_device;

		private string m_num1;

		private string m_num2;

		/// <summary>
		/// Empty means no consultation is pending, so Event ignores device events.
		/// </summary>
		private string m_state;

		private bool m_started;

		private AutoResetEvent m_event;

		private Thread m_waitThread;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CSingleStepTransfer(CGenericDevice genericDevice, string num2)
		{
			RrkR8V5M9X5jpO8u66.yrmH1aWF9Y131iIpsj.pST9rbPzJboRv();
			m_genericDevice = genericDevice;
			m_device = m_genericDevice.m_Device;
			m_num2 = num2;
			m_state = string.Empty;
			m_genericDevice.OnDeviceEvent = Event;
			m_event = new AutoResetEvent(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Event(CGenericCCo[] e)
		{
			ClTrace.WriteLine(SnFog7hLWShZF12wgj.z1d9TMYxGLL2uDQH6d.ttxXWr9xFm(1212), m_state);
			if (m_state == SnFog7hLWShZF12wgj.z1d9TMYxGLL2uDQH6d.ttxXWr9xFm(1284))
			{
				MakeSingleStepTransfer();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void MakeSingleStepTransfer()
		{
			CGenericCCo[] genericCCos = m_genericDevice.genericCCos;
			// Any other count of call objects, including none, leaves the state as it is and waits
			// for the next event.
			if (genericCCos == null || genericCCos.Length != 1)
			{
				return;
			}
			if (genericCCos[0].m_Connections.Length == 1)
			{
				ClTrace.WriteLine(SnFog7hLWShZF12wgj.z1d9TMYxGLL2uDQH6d.ttxXWr9xFm(1332), genericCCos[0].m_Connections[0].m_currentState);
				if (genericCCos[0].m_Connections[0].m_currentState == EConnectionState.CONNECTIONSTATE_OFFERED)
				{
					m_genericDevice.ConsultationCall(genericCCos[0].m_Connections[0].m_connectionId, m_num2, false);
					m_state = SnFog7hLWShZF12wgj.z1d9TMYxGLL2uDQH6d.ttxXWr9xFm(1284);
				}
				else if (genericCCos[0].m_Connections[0].m_currentState == EConnectionState.CONNECTIONSTATE_FAILED)
				{
					// A failed offered call ends the sequence before any consultation is started.
					m_state = string.Empty;
					m_genericDevice.OnDeviceEvent = null;
				}
			}
			else
			{
				// Three or more connections are ignored without ending the sequence.
				if (genericCCos[0].m_Connections.Length != 2)
				{
					return;
				}
				ClTrace.WriteLine(SnFog7hLWShZF12wgj.z1d9TMYxGLL2uDQH6d.ttxXWr9xFm(1472), genericCCos[0].m_Connections[0].m_currentState, genericCCos[0].m_Connections[1].m_currentState);
				// The held and connected legs may show up in either order. Both orders pass
				// the connected leg first and the held leg second to TransferCall.
				if (genericCCos[0].m_Connections[0].m_currentState == EConnectionState.CONNECTIONSTATE_HELD && genericCCos[0].m_Connections[1].m_currentState == EConnectionState.CONNECTIONSTATE_CONNECTED)
				{
					m_genericDevice.TransferCall(genericCCos[0].m_Connections[1].m_connectionId, genericCCos[0].m_Connections[0].m_connectionId);
					m_state = string.Empty;
					m_genericDevice.OnDeviceEvent = null;
				}
				else if (genericCCos[0].m_Connections[1].m_currentState == EConnectionState.CONNECTIONSTATE_HELD && genericCCos[0].m_Connections[0].m_currentState == EConnectionState.CONNECTIONSTATE_CONNECTED)
				{
					m_genericDevice.TransferCall(genericCCos[0].m_Connections[0].m_connectionId, genericCCos[0].m_Connections[1].m_connectionId);
					m_state = string.Empty;
					m_genericDevice.OnDeviceEvent = null;
				}
				else if (genericCCos[0].m_Connections[0].m_currentState == EConnectionState.CONNECTIONSTATE_HELD && genericCCos[0].m_Connections[1].m_currentState == EConnectionState.CONNECTIONSTATE_FAILED)
				{
					// Held plus failed, in either order, means the consultation leg failed, so the
					// sequence ends without a transfer.
					m_state = string.Empty;
					m_genericDevice.OnDeviceEvent = null;
				}
				else if (genericCCos[0].m_Connections[1].m_currentState == EConnectionState.CONNECTIONSTATE_HELD && genericCCos[0].m_Connections[0].m_currentState == EConnectionState.CONNECTIONSTATE_FAILED)
				{
					m_state = string.Empty;
					m_genericDevice.OnDeviceEvent = null;
				}
			}
		}
	}
}
