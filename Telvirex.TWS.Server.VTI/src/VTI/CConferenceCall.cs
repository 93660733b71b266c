/*
 * Drives a multi-step call sequence on one device as a state machine over m_option and m_step.
 * Start hooks Event to the device's OnDeviceEvent and runs Event once right away, and each later
 * device event runs it again. Each step issues one device request, then waits for a matching
 * call-object state before moving on. The steps transfer the active and held calls to their
 * targets and retrieve calls; in OPTION1 they finally dial a third party. The handler is detached
 * when a sequence finishes or throws.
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
	public class CConferenceCall
	{
		private enum EConferenceOption
		{
			NONE,
			OPTION1,
			OPTION2,
			OPTION3
		}

		/// <summary>
		/// OPT3_STEP1 shares the value 12 with OPT1_STEP5, and OPT3_STEP2 shares 10 with
		/// OPT1_STEP3, so a comparison with either name matches both. The OPTION3 branch tests the
		/// OPT1_ names for its two steps.
		/// </summary>
		private enum EConferenceStep
		{
			NONE = 0,
			OPT1_STEP1 = 1,
			OPT1_STEP2 = 9,
			OPT1_STEP3 = 10,
			OPT1_STEP4 = 11,
			OPT1_STEP5 = 12,
			OPT3_STEP1 = 12,
			OPT3_STEP2 = 10,
			OPT2_STEP0 = 13
		}

		private CGenericDevice m_genericDevice;

		private string m_device;

		private string m_activeCall;

		private string m_heldCall;

		private string m_info;

		private AutoResetEvent m_event;

		private Thread m_thread;

		private string m_firstConnectionId;

		private string m_secondConnectionId;

		private string m_thirdConnectionId;

		private string m_activeTarget;

		private string m_heldTarget;

		private string m_thirdParty;

		private EConferenceOption m_option;

		private EConferenceStep m_step;

		private int m_counter;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CConferenceCall(CGenericDevice genericDevice, string activeCall, string heldCall)
		{
			RrkR8V5M9X5jpO8u66.yrmH1aWF9Y131iIpsj.pST9rbPzJboRv();
			ClTrace.WriteLine(SnFog7hLWShZF12wgj.z1d9TMYxGLL2uDQH6d.ttxXWr9xFm(836), genericDevice.m_Device, activeCall, heldCall);
			m_genericDevice = genericDevice;
			m_device = m_genericDevice.m_Device;
			m_activeCall = activeCall;
			m_heldCall = heldCall;
			m_firstConnectionId = null;
			m_secondConnectionId = null;
			m_thirdConnectionId = null;
			m_activeTarget = null;
			m_heldTarget = null;
			m_thirdParty = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Release()
		{
			ClTrace.WriteLine(SnFog7hLWShZF12wgj.z1d9TMYxGLL2uDQH6d.ttxXWr9xFm(920));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public EError Init()
		{
			return EError.OK;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public EError Start()
		{
			EError result = EError.OK;
			try
			{
				result = Init();
				if (result == EError.OK)
				{
					ClTrace.WriteLine(SnFog7hLWShZF12wgj.z1d9TMYxGLL2uDQH6d.ttxXWr9xFm(1000), m_genericDevice.m_Device, m_activeCall, m_heldCall, m_option);
					m_genericDevice.OnDeviceEvent = Event;
					m_event = new AutoResetEvent(false);
					// Passing null makes Event read the device's current call objects, so the
					// first step runs without waiting for a device event.
					Event(null);
				}
			}
			catch (Exception ex)
			{
				m_genericDevice.writeException(ex, SnFog7hLWShZF12wgj.z1d9TMYxGLL2uDQH6d.ttxXWr9xFm(1106));
			}
			return result;
		}

		/// <summary>
		/// Matches on each call object's first connection only, and returns null when none matches.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CGenericCCo getCCoByConnectionId(CGenericCCo[] ccos, string connectionId)
		{
			for (int i = 0; i < ccos.Length; i++)
			{
				if (ccos[i].m_Connections[0].m_connectionId == connectionId)
				{
					return ccos[i];
				}
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string getActiveConnection(CGenericCCo[] ccos)
		{
			for (int i = 0; i < ccos.Length; i++)
			{
				if (ccos[i].m_ccoState == ECCoState.CCOSTATE_ACTIVE)
				{
					return ccos[i].m_Connections[0].m_connectionId;
				}
			}
			return string.Empty;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CGenericCCo getActiveCco(CGenericCCo[] ccos)
		{
			for (int i = 0; i < ccos.Length; i++)
			{
				if (ccos[i].m_ccoState == ECCoState.CCOSTATE_ACTIVE)
				{
					return ccos[i];
				}
			}
			return null;
		}

		/// <summary>
		/// The steps below wait for an IDLE call object whose first connection is the transferred
		/// call before they move on.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CGenericCCo getFreeCco(CGenericCCo[] ccos)
		{
			for (int i = 0; i < ccos.Length; i++)
			{
				if (ccos[i].m_ccoState == ECCoState.CCOSTATE_IDLE)
				{
					return ccos[i];
				}
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Event(CGenericCCo[] ccos)
		{
			_ = string.Empty;
			try
			{
				// Locking on the device makes overlapping events run one at a time. Both sleeps,
				// 150 ms before the call objects are read and 200 ms after, happen while the lock
				// is held.
				lock (m_genericDevice)
				{
					Thread.Sleep(150);
					if (ccos == null)
					{
						ccos = m_genericDevice.genericCCos;
					}
					ClTrace.WriteLine(SnFog7hLWShZF12wgj.z1d9TMYxGLL2uDQH6d.ttxXWr9xFm(1162), ccos.Length, m_step);
					getActiveConnection(ccos);
					// OPTION1 trace: STEP1 transfers the active call to m_activeTarget. Once the
					// first IDLE call object holds that call, the held call is retrieved; once the
					// held call is ACTIVE, it is transferred to m_heldTarget. Once the held call
					// is IDLE, the handler is detached and m_thirdParty is dialled.
					if (m_option == EConferenceOption.OPTION1)
					{
						CGenericCCo activeCco = getActiveCco(ccos);
						if (activeCco != null)
						{
							_ = activeCco.m_Connections[0].m_connectionId;
						}
						if (m_step == EConferenceStep.OPT1_STEP1)
						{
							m_genericDevice.SingleStepTransfer(m_activeCall, m_activeTarget);
							m_step = EConferenceStep.OPT1_STEP3;
						}
						else if (m_step == EConferenceStep.OPT1_STEP3)
						{
							activeCco = getFreeCco(ccos);
							if (activeCco != null && activeCco.m_Connections[0].m_connectionId == m_activeCall)
							{
								m_step = EConferenceStep.OPT1_STEP2;
								m_genericDevice.RetrieveCall(m_heldCall);
							}
						}
						else if (m_step == EConferenceStep.OPT1_STEP2)
						{
							activeCco = getActiveCco(ccos);
							if (activeCco != null && activeCco.m_Connections[0].m_connectionId == m_heldCall)
							{
								m_step = EConferenceStep.OPT1_STEP4;
								m_genericDevice.SingleStepTransfer(m_heldCall, m_heldTarget);
							}
						}
						else if (m_step == EConferenceStep.OPT1_STEP4)
						{
							activeCco = getFreeCco(ccos);
							if (activeCco != null && activeCco.m_Connections[0].m_connectionId == m_heldCall)
							{
								m_step = EConferenceStep.OPT1_STEP5;
								m_genericDevice.OnDeviceEvent = null;
								m_genericDevice.MakeCall(m_thirdParty);
							}
						}
						else if (ccos == null)
						{
							m_genericDevice.OnDeviceEvent = null;
						}
						// An empty call list also detaches the handler, whatever the step.
						if (ccos.Length == 0)
						{
							m_genericDevice.OnDeviceEvent = null;
						}
					}
					else if (m_option == EConferenceOption.OPTION3)
					{
						CGenericCCo activeCco = getActiveCco(ccos);
						if (activeCco != null)
						{
							_ = activeCco.m_Connections[0].m_connectionId;
						}
						// OPTION3 starts at 12 and ends after one transfer. The active call goes
						// to m_activeTarget; once it is IDLE, the held call is retrieved and the
						// handler is detached.
						if (m_step == EConferenceStep.OPT1_STEP5)
						{
							m_genericDevice.SingleStepTransfer(m_activeCall, m_activeTarget);
							m_step = EConferenceStep.OPT1_STEP3;
						}
						else if (m_step == EConferenceStep.OPT1_STEP3)
						{
							activeCco = getFreeCco(ccos);
							if (activeCco != null && activeCco.m_Connections[0].m_connectionId == m_activeCall)
							{
								m_step = EConferenceStep.NONE;
								m_genericDevice.RetrieveCall(m_heldCall);
								m_genericDevice.OnDeviceEvent = null;
							}
						}
					}
					else if (m_option == EConferenceOption.OPTION2)
					{
						CGenericCCo activeCco = getActiveCco(ccos);
						if (activeCco != null)
						{
							_ = activeCco.m_Connections[0].m_connectionId;
						}
						// OPTION2 runs the other way round. It retrieves the held call, transfers
						// it to m_heldTarget once it is ACTIVE, then retrieves the active call
						// once the held one is IDLE.
						if (m_step == EConferenceStep.OPT2_STEP0)
						{
							m_genericDevice.RetrieveCall(m_heldCall);
							m_step = EConferenceStep.OPT1_STEP2;
						}
						else if (m_step == EConferenceStep.OPT1_STEP2)
						{
							activeCco = getActiveCco(ccos);
							if (activeCco != null && activeCco.m_Connections[0].m_connectionId == m_heldCall)
							{
								m_step = EConferenceStep.OPT1_STEP5;
							}
						}
						// This is a separate if, not an else, so reaching OPT1_STEP5 above issues
						// the transfer in the same pass: STEP2 to STEP5 to STEP4 on one event.
						if (m_step == EConferenceStep.OPT1_STEP5)
						{
							m_genericDevice.SingleStepTransfer(m_heldCall, m_heldTarget);
							m_step = EConferenceStep.OPT1_STEP4;
						}
						else if (m_step == EConferenceStep.OPT1_STEP4)
						{
							activeCco = getFreeCco(ccos);
							if (activeCco != null && activeCco.m_Connections[0].m_connectionId == m_heldCall)
							{
								m_step = EConferenceStep.NONE;
								m_genericDevice.RetrieveCall(m_activeCall);
								m_genericDevice.OnDeviceEvent = null;
							}
						}
					}
					Thread.Sleep(200);
				}
			}
			catch (Exception)
			{
				// Any exception detaches the handler and clears the option, so any later call to
				// Event makes no further device requests.
				m_option = EConferenceOption.NONE;
				m_genericDevice.OnDeviceEvent = null;
			}
		}
	}
}
