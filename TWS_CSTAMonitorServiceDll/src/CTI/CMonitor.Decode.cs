/*
 * Routes decoded CSTA messages to the Device objects this monitor tracks. There are entry points
 * for three ROS variants and two XML editions, and each one tests which kind of PDU arrived and
 * hands it to a matching handler. ROS errors, results and invokes go to separate decoders, and XML
 * responses go to result decoders. XML events go to a Device found either by the device key the
 * caller passes or by the monitor cross-reference id inside the event. The matched Device's event
 * handler runs and that Device is returned, or null when nothing matched; handler exceptions are
 * logged, not rethrown.
 */
namespace Telvirex
{
	namespace TWS
	{
		namespace Server
		{
			namespace CTI
			{
				using System;
				using Microsoft.Win32;
				
				using TWS_Logger;
				using Prironor.Trace;
				
				public partial class CMonitor:GenericClass.CGenericMonitor
				{
					
					/// <summary>
					/// Tests the event kinds one at a time in a fixed order and returns the
					/// MonitorCrossRefID of the first kind that matches; sixteen kinds are covered.
					/// Any other event kind falls through to null, which DecodeCSTAp3Ed3XmlInvoke
					/// treats as nothing to route.
					/// </summary>
					[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
					public string getCrossRefId(ref CSTAp3XMLEd4.PDUS.EventPDU m_pdu)
					{
						
						if (m_pdu.IsBackInServiceEvent())
						{
							return m_pdu.BackInServiceEvent.MonitorCrossRefID;
						}
						else if (m_pdu.IsServiceInitiatedEvent())
						{
							return m_pdu.ServiceInitiatedEvent.MonitorCrossRefID;
						}
						else if (m_pdu.IsOriginatedEvent())
						{
							return m_pdu.OriginatedEvent.MonitorCrossRefID;
						}
						else if (m_pdu.IsDeliveredEvent())
						{
							return m_pdu.DeliveredEvent.MonitorCrossRefID;
						}
						else if (m_pdu.IsEstablishedEvent())
						{
							return m_pdu.EstablishedEvent.MonitorCrossRefID;
						}
						else if (m_pdu.IsCallClearedEvent())
						{
							return m_pdu.CallClearedEvent.MonitorCrossRefID;
						}
						else if (m_pdu.IsConnectionClearedEvent())
						{
							return m_pdu.ConnectionClearedEvent.MonitorCrossRefID;
						}
						else if (m_pdu.IsHeldEvent())
						{
							return m_pdu.HeldEvent.MonitorCrossRefID;
						}
						else if (m_pdu.IsConferencedEvent())
						{
							return m_pdu.ConferencedEvent.MonitorCrossRefID;
						}
						else if (m_pdu.IsDivertedEvent())
						{
							return m_pdu.DivertedEvent.MonitorCrossRefID;
						}
						else if (m_pdu.IsFailedEvent())
						{
							return m_pdu.FailedEvent.MonitorCrossRefID;
						}
						else if (m_pdu.IsOfferedEvent())
						{
							return m_pdu.OfferedEvent.MonitorCrossRefID;
						}
						else if (m_pdu.IsOutOfServiceEvent())
						{
							return m_pdu.OutOfServiceEvent.MonitorCrossRefID;
						}
						else if (m_pdu.IsQueuedEvent())
						{
							return m_pdu.QueuedEvent.MonitorCrossRefID;
						}
						else if (m_pdu.IsRetrievedEvent())
						{
							return m_pdu.RetrievedEvent.MonitorCrossRefID;
						}
						else if (m_pdu.IsTransferedEvent())
						{
							return m_pdu.TransferedEvent.MonitorCrossRefID;
						}
						
						return null;
					}
					
					/// <summary>
					/// Routes an XML event by cross-reference id rather than by device key:
					/// getCrossRefId supplies the id, and Devices.GetByCrossId maps it to a Device
					/// within providerId. A null id skips the lookup, so the result stays null.
					/// </summary>
					[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
					public Device DecodeCSTAp3Ed3XmlInvoke(string providerId, ref CSTAp3XMLEd3.PDUS.EventPDU m_pdu)
					{
						Device device = null;
						try
						{
							string crossRef = getCrossRefId(ref m_pdu);
							if (crossRef != null)
							{
								device = Devices.GetByCrossId(providerId, crossRef) as Device;
								if (device != null && device != null)
								{
									device.onCSTAp3Ed3XmlEventReportArgument(m_pdu);
								}
							}
						}
							
						catch (Exception ex)
						{
							// Any failure in the lookup or in the device handler is written to the
							// event log as an error with the domain name and exception details,
							// and is not rethrown. If the handler threw, device was already set,
							// so the caller still gets that Device back.
							ClTraceEvt.WriteEvt(Properties.Resources.EVT003, System.Diagnostics.EventLogEntryType.Error, m_domain.Name, ex.Message, ex.Source, ex.StackTrace);
						}
						return device;
					}
					
					[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
					public Device DecodeCSTAp3Ed4XmlInvoke(string providerId, ref CSTAp3XMLEd4.PDUS.EventPDU m_pdu)
					{
						Device device = null;
						try
						{
							string crossRef = getCrossRefId(ref m_pdu);
							
							// Unlike the edition 3 path, the id is passed to GetByCrossId even
							// when getCrossRefId returned null. What happens for unmapped event
							// kinds therefore depends on how GetByCrossId treats a null id.
							device = Devices.GetByCrossId(providerId, crossRef) as Device;
							if (device != null && device != null)
							{
								device.onCSTAp3Ed4XmlEventReportArgument(m_pdu);
							}
						}
							
						catch (Exception ex)
						{
							ClTraceEvt.WriteEvt(Properties.Resources.EVT003, System.Diagnostics.EventLogEntryType.Error, m_domain.Name, ex.Message, ex.Source, ex.StackTrace);
						}
						return device;
					}
					
					/// <summary>
					/// Routes an event to the Device stored under the given device key. Devices is
					/// indexed through the non-generic IDictionary, and the as-cast leaves owner
					/// null if the stored value is not a Device.
					/// </summary>
					[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
					public Device DecodeCSTAp3Ed3XmlEvent(string providerId, string device, ref CSTAp3XMLEd3.PDUS.EventPDU m_pdu)
					{
						Device owner = null;
						try
						{
							owner = ((System.Collections.IDictionary)Devices)[device] as Device;
							if (owner != null)
							{
								owner.onCSTAp3Ed3XmlEventReportArgument(m_pdu);
								
								// For an Avaya G3 switch only, a failed event also queues
								// connectionCleanerWorkerThread on the thread pool, with the PDU
								// as its state, after the device handler has run. This method
								// returns without waiting for that work.
								if ((owner.m_pbxType == TWS_Constants.EPbxType.EPabxAvayaG3) && (m_pdu.IsFailedEvent()))
								{
									System.Threading.ThreadPool.QueueUserWorkItem(connectionCleanerWorkerThread, m_pdu);
								}
							}
						}
						catch (Exception ex)
						{
							// As in the other decoders, the error is logged and owner is still
							// returned, even if the exception came from the handler after owner
							// was found.
							ClTraceEvt.WriteEvt(Properties.Resources.EVT003, System.Diagnostics.EventLogEntryType.Error, m_domain.Name, ex.Message, ex.Source, ex.StackTrace);
						}
						return owner;
					}
					
					/// <summary>
					/// Same key-based routing as the edition 3 version, but with no extra work
					/// queued for failed events.
					/// </summary>
					[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
					public Device DecodeCSTAp3Ed4XmlEvent(string providerId, string device, ref CSTAp3XMLEd4.PDUS.EventPDU m_pdu)
					{
						Device owner = null;
						
						try
						{
							owner = ((System.Collections.IDictionary)Devices)[device] as Device;
							if (owner != null)
							{
								owner.onCSTAp3Ed4XmlEventReportArgument(m_pdu);
							}
						}
						catch (Exception ex)
						{
							ClTraceEvt.WriteEvt(Properties.Resources.EVT003, System.Diagnostics.EventLogEntryType.Error, m_domain.Name, ex.Message, ex.Source, ex.StackTrace);
						}
						return owner;
					}
					#region CSTAp1ROS
					/// <summary>
					/// Checks return error, return result and invoke in that order and delegates to
					/// the matching decoder. A reject, or any PDU matching none of these, yields
					/// null with no further handling.
					/// </summary>
					[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
					public Device DecodeCSTAp1(string providerId, ref CSTAp1V3.Remote_Operations_Generic_ROS_PDUs.ROS m_pdu)
					{
						if(m_pdu.IsReturnError())
						{
							return DecodeCSTAp1returnError(providerId, ref m_pdu);
						}
						else if (m_pdu.IsReturnResult())
						{
							return DecodeCSTAp1returnResult(providerId, ref m_pdu);
						}						
						else if (m_pdu.IsInvoke()) 
						{
							return DecodeCSTAp1invoke(providerId, ref m_pdu);
						}						
						else if (m_pdu.IsReject()) 
						{
						}
						return null;
					}
					#endregion
					
					#region CSTAp2ROS
					/// <summary>
					/// Same dispatch order and null outcomes as DecodeCSTAp1, for the second ROS
					/// variant.
					/// </summary>
					[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
					public Device DecodeCSTAp2(string providerId, ref CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.ROS m_pdu)
					{
						
						if(m_pdu.IsReturnError())
						{
							return DecodeCSTAp2returnError(providerId, ref m_pdu);
						}
						else if (m_pdu.IsReturnResult())
						{
							return DecodeCSTAp2returnResult(providerId, ref m_pdu);
						}						
						else if (m_pdu.IsInvoke()) 
						{
							return DecodeCSTAp2invoke(providerId, ref m_pdu);
						}						
						else if (m_pdu.IsReject()) 
						{
						}
						return null;
					}
					#endregion
					#region CSTAp3ROS
					/// <summary>
					/// Same dispatch order and null outcomes as DecodeCSTAp1, for the third ROS
					/// variant.
					/// </summary>
					[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
					public Device DecodeCSTAp3(string providerId, ref CSTAp3V3.Remote_Operations_Generic_ROS_PDUs.ROS m_pdu)
					{
						
						if(m_pdu.IsReturnError())
						{
							return DecodeCSTAp3returnError(providerId, ref m_pdu);
						}
						else if (m_pdu.IsReturnResult())
						{
							return DecodeCSTAp3returnResult(providerId, ref m_pdu);
						}
						else if (m_pdu.IsInvoke()) 
						{
							return DecodeCSTAp3invoke(providerId, ref m_pdu);
						}
						else if (m_pdu.IsReject()) 
						{
						}
						return null;
					}
					#endregion
							
					#region CSTAp3Ed3XML
					/// <summary>
					/// Overload for callers that know the device key. Responses go to the result
					/// decoder with device and invokeId, and events are routed by that key through
					/// DecodeCSTAp3Ed3XmlEvent. Any other PDU kind returns null.
					/// </summary>
					[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
					public Device DecodeCSTAp3Ed3Xml(string providerId, string device, long invokeId, ref CSTAp3XMLEd3.PDUS.PDU m_pdu)
					{
						if(m_pdu.IsResponse())
						{
							CSTAp3XMLEd3.PDUS.ServiceResponsePDU response = m_pdu.Response;
							return DecodeCSTAp3Ed3XmlreturnResult(providerId, device, invokeId, ref response);
						}
						else if (m_pdu.IsEvent()) 
						{
							CSTAp3XMLEd3.PDUS.EventPDU evt = m_pdu.Event;
							return DecodeCSTAp3Ed3XmlEvent(providerId, device , ref evt);
						}												
						return null;
					}
					/// <summary>
					/// Without a device key, events are routed by cross-reference id instead.
					/// Service requests are passed to DecodeCSTAp3Ed3XmlService, but this overload
					/// still returns null after that call.
					/// </summary>
					[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
					public Device DecodeCSTAp3Ed3Xml(string providerId, long invokeId, ref CSTAp3XMLEd3.PDUS.PDU m_pdu)
					{
						
						if(m_pdu.IsResponse())
						{
							CSTAp3XMLEd3.PDUS.ServiceResponsePDU response = m_pdu.Response;
							return DecodeCSTAp3Ed3XmlreturnResult(providerId, invokeId, ref response);
						}
						else if (m_pdu.IsEvent()) 
						{
							CSTAp3XMLEd3.PDUS.EventPDU evt = m_pdu.Event;
							return DecodeCSTAp3Ed3XmlInvoke(providerId,  ref evt);
						}
						else if (m_pdu.IsService()) 
						{
							CSTAp3XMLEd3.PDUS.ServicePDU service = m_pdu.Service;
							DecodeCSTAp3Ed3XmlService(providerId, invokeId, ref service);
						}
						return null;
					}
					
					/// <summary>
					/// With neither device key nor invokeId, responses are decoded by providerId
					/// alone and events are routed by cross-reference id. Service PDUs are not
					/// handled here and return null.
					/// </summary>
					[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
					public Device DecodeCSTAp3Ed3Xml(string providerId, ref CSTAp3XMLEd3.PDUS.PDU m_pdu)
					{
						
						if(m_pdu.IsResponse())
						{
							CSTAp3XMLEd3.PDUS.ServiceResponsePDU response = m_pdu.Response;
							return DecodeCSTAp3Ed3XmlreturnResult(providerId, ref response);
						}
						else if (m_pdu.IsEvent()) 
						{
							CSTAp3XMLEd3.PDUS.EventPDU evt = m_pdu.Event;
							return DecodeCSTAp3Ed3XmlInvoke(providerId,  ref evt);
						}						
						return null;
					}
					#endregion
						
					#region CSTAp3Ed4XML
					/// <summary>
					/// Edition 4 counterpart of the invokeId overload. Only responses and events
					/// are handled, with events routed by cross-reference id; a service PDU or
					/// anything else returns null.
					/// </summary>
					[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
					public Device DecodeCSTAp3Ed4Xml(string providerId, long invokeId, ref CSTAp3XMLEd4.PDUS.PDU m_pdu)
					{
						
						if(m_pdu.IsResponse())
						{
							CSTAp3XMLEd4.PDUS.ServiceResponsePDU response = m_pdu.Response;
							return DecodeCSTAp3Ed4XmlreturnResult(providerId, invokeId, ref response);
						}
						else if (m_pdu.IsEvent()) 
						{
							CSTAp3XMLEd4.PDUS.EventPDU evt = m_pdu.Event;
							return DecodeCSTAp3Ed4XmlInvoke(providerId,  ref evt);
						}						
						return null;
					}
					#endregion
				}				
			} // end of namespace CTI	
		} // end of namespace Server
	} // end of namespace TWS
} // end of namespace Telvirex
