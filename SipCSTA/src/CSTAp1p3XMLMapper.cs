/*
 * Translates between the CSTAp3XMLEd3 XML object model and the CSTAp1V3 ASN.1 types in both
 * directions, using only static methods and no shared state. Requests go from XML to p1 through
 * MapConnectionID's XML-to-p1 overload and MapDeviceID_CDN, and BuildROSp1Argument packs an
 * operation argument into a ROS invoke. Results, event reports and universal failures go from p1
 * to XML through the MapDeviceID overloads, MapConnectionID, MapConnectionList and integer tables
 * for cause and local connection state. Device numbers travel in XML as a string plus a
 * TypeOfNumber code from 0 to 17. The p1-to-XML and XML-to-p1 device mappers must agree on that
 * code for each number form. Binary identifiers such as call IDs and monitor cross-reference IDs
 * are carried in XML as hex text.
 */
using System;
using System.Collections;

using CSTAp1V3.CSTA_alternate_call;
using CSTAp1V3.CSTA_answer_call;
using CSTAp1V3.CSTA_clear_connection;
using CSTAp1V3.CSTA_conference_call;
using CSTAp1V3.CSTA_consultation_call;
using CSTAp1V3.CSTA_divert_call;
using CSTAp1V3.CSTA_hold_call;
using CSTAp1V3.CSTA_make_call;
using CSTAp1V3.CSTA_monitor_start;
using CSTAp1V3.CSTA_monitor_stop;
using CSTAp1V3.CSTA_reconnect_call;
using CSTAp1V3.CSTA_retrieve_call;
using CSTAp1V3.CSTA_set_feature;
using CSTAp1V3.CSTA_transfer_call;
using CSTAp1V3.Remote_Operations_Generic_ROS_PDUs;

using CSTAp3XMLEd3.Ed3;

using Unigone.Asn1RT.Type;

using Ed3 = CSTAp3XMLEd3.Ed3;

namespace SipCSTA
{

	/// <summary>Class which maps CSTAp3XMLEd3 schema data to ASN.1 data.
	/// </summary>
	public class CSTAp1p3XMLMapper
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static ROS BuildROSp1Argument(int localOpcode, Asn1Type operation, long invokeID)
		{
			// Builds a ROS PDU whose Invoke part holds the invoke ID in its present form, the
			// local opcode widened to long, and the operation argument. The argument object is
			// stored as given and is not re-encoded. The caller must pair the opcode with the
			// argument type that it matches.
			ROS ros = new ROS();

			ros.Invoke.InvokeId.Present = invokeID;
			ros.Invoke.Opcode.Local = (long)localOpcode;
			ros.Invoke.Argument = operation;

			return ros;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static AlternateCallArgument MapCSTAp3XMLAlternateCall2CSTAp1(AlternateCall acP3)
		{
			// The XML held and active calls fill the BothCalls form of CallsInvolved. Both go
			// through the XML-to-p1 MapConnectionID overload, which throws ArgumentException when
			// either XML connection is null.
			AlternateCallArgument acArgP1 = new AlternateCallArgument();
			MapConnectionID(acArgP1.CallsInvolved.BothCalls.HeldCall, acP3.HeldCall);
			MapConnectionID(acArgP1.CallsInvolved.BothCalls.ActiveCall, acP3.ActiveCall);
			return acArgP1;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static AlternateCallResponse MapCSTAp1AlternateCallResult2CSTAp3XML(
			CSTAp1V3.CSTA_alternate_call.AlternateCallResult acrP1)
		{
			// The p1 result is not read. A new, empty XML response is returned, and the same holds
			// for the other result mappers that only construct their response.
			AlternateCallResponse acrP3 = new AlternateCallResponse();
			return acrP3;
		}


		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static AnswerCallArgument MapCSTAp3XMLAnswerCall2CSTAp1(AnswerCall acP3)
		{
			AnswerCallArgument acArgP1 = new AnswerCallArgument();
			// Only the connection to answer is carried over. A device of TypeOfNumber 0 is parsed
			// with Int64.Parse, so non-numeric text there throws FormatException.
			MapConnectionID(acArgP1.CallToBeAnswered, acP3.CallToBeAnswered);
			return acArgP1;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static AnswerCallResponse MapCSTAp1AnswerCallResult2CSTAp3XML(
			CSTAp1V3.CSTA_answer_call.AnswerCallResult acrP1)
		{
			AnswerCallResponse acrP3 = new AnswerCallResponse();
			return acrP3;
		}



		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static ClearConnectionArgument MapCSTAp3XMLClearConnection2CSTAp1(ClearConnection ccP3)
		{
			ClearConnectionArgument ccArg = new ClearConnectionArgument();
			// The connection to clear is the only field filled in the p1 argument.
			MapConnectionID(ccArg.ConnectionToBeCleared, ccP3.ConnectionToBeCleared);
			return ccArg;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static ClearConnectionResponse MapCSTAp1ClearConnectionResult2CSTAp3XML(
			CSTAp1V3.CSTA_clear_connection.ClearConnectionResult ccrP1)
		{
			// Nothing from the p1 clear-connection result reaches the XML response.
			ClearConnectionResponse ccrPDU = new ClearConnectionResponse();
			return ccrPDU;
		}



		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static ConferenceCallArgument MapCSTAp3XMLConferenceCall2CSTAp1(ConferenceCall ccP3)
		{
			ConferenceCallArgument ccArgP1 = new ConferenceCallArgument();
			// Conference uses the same held/active pairing as alternate call, under
			// CallsInvolved.BothCalls.
			MapConnectionID(ccArgP1.CallsInvolved.BothCalls.HeldCall, ccP3.HeldCall);
			MapConnectionID(ccArgP1.CallsInvolved.BothCalls.ActiveCall, ccP3.ActiveCall);
			return ccArgP1;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static ConferenceCallResponse MapCSTAp1ConferenceCallResult2CSTAp3XML(
			CSTAp1V3.CSTA_conference_call.ConferenceCallResult ccrP1)
		{
			ConferenceCallResponse ccrP3 = new ConferenceCallResponse();
			// The new conference call ID is mapped, then its connection list. A null p1 list
			// leaves the XML list empty because MapConnectionList returns early.
			MapConnectionID(ccrP3.ConferenceCall, ccrP1.ConferenceCall);
			MapConnectionList(ccrP3.Connections, ccrP1.Connections);
			return ccrP3;
		}



		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static ConsultationCallArgument MapCSTAp3XMLConsultationCall2CSTAp1(ConsultationCall ccP3)
		{
			ConsultationCallArgument ccArgP1 = new ConsultationCallArgument();
			// The existing call goes through MapConnectionID, and the consulted device becomes the
			// p1 called directory number through the MapDeviceID_CDN overload chosen by that
			// field's type.
			MapConnectionID(ccArgP1.ExistingCall, ccP3.ExistingCall);
			MapDeviceID_CDN(ccArgP1.CalledDirectoryNumber, ccP3.ConsultedDevice);
			return ccArgP1;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static ConsultationCallResponse MapCSTAp1ConsultationCallResult2CSTAp3XML(
			CSTAp1V3.CSTA_consultation_call.ConsultationCallResult ccrP1)
		{
			ConsultationCallResponse ccrP3 = new ConsultationCallResponse();
			// Only the call started by the consultation is reported back.
			MapConnectionID(ccrP3.InitiatedCall, ccrP1.InitiatedCall);
			return ccrP3;
		}



		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static DivertCallArgument MapCSTAp3XMLDeflectCall2CSTAp1(DeflectCall dcP3)
		{
			DivertCallArgument dcArgP1 = new DivertCallArgument();
			// An XML DeflectCall is expressed as the Deflect form of a p1 DivertCall, carrying the
			// call to divert and its new destination.
			MapConnectionID(dcArgP1.DivertInfo.Deflect.CallToBeDiverted, dcP3.CallToBeDiverted);
			MapDeviceID_CDN(dcArgP1.DivertInfo.Deflect.NewDestination, dcP3.NewDestination);
			return dcArgP1;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static DeflectCallResponse MapCSTAp1DivertCallResult2CSTAp3XML(
			CSTAp1V3.CSTA_divert_call.DivertCallResult dcrP1)
		{
			// The p1 divert result adds nothing, so an empty XML DeflectCallResponse is returned.
			DeflectCallResponse dcrPDU = new DeflectCallResponse();
			return dcrPDU;
		}


		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static HoldCallArgument MapCSTAp3XMLHoldCall2CSTAp1(HoldCall hcP3)
		{
			HoldCallArgument hcArgP1 = new HoldCallArgument();
			// The call to hold is the only input field.
			MapConnectionID(hcArgP1.CallToBeHeld, hcP3.CallToBeHeld);
			return hcArgP1;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static HoldCallResponse MapCSTAp1HoldCallResult2CSTAp3XML(
			CSTAp1V3.CSTA_hold_call.HoldCallResult hcrP1)
		{
			HoldCallResponse hcrP3 = new HoldCallResponse();
			return hcrP3;
		}



		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static MakeCallArgument MapCSTAp3XMLMakeCall2CSTAp1(MakeCall mcP3)
		{
			MakeCallArgument mcArg = new MakeCallArgument();
			// Both device numbers go through MapDeviceID_CDN. Each target field's p1 type picks
			// the overload, and codes that overload does not handle leave the field unset.
			MapDeviceID_CDN(mcArg.CallingDevice, mcP3.CallingDevice);
			MapDeviceID_CDN(mcArg.CalledDirectoryNumber, mcP3.CalledDirectoryNumber);
			return mcArg;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static MakeCallResponse MapCSTAp1MakeCallResult2CSTAp3XML(
			CSTAp1V3.CSTA_make_call.MakeCallResult mcrP1)
		{
			MakeCallResponse mcrP3 = new MakeCallResponse();
			// The p1 InitiatedCall connection is written into the XML response's CallingDevice
			// field.
			MapConnectionID(mcrP3.CallingDevice, mcrP1.InitiatedCall);
			return mcrP3;
		}



		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static MonitorStartArgument MapCSTAp3XMLMonitorStart2CSTAp1(MonitorStart msP3)
		{
			MonitorStartArgument msP1 = new MonitorStartArgument();
			// Only the Number of the XML device object is copied, as a p1 dialing number. Its
			// TypeOfNumber is not consulted.
			msP1.MonitorObject.Device.DialingNumber = msP3.MonitorObject.Choice.DeviceObject.Number;
			return msP1;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static MonitorStartResponse MapCSTAp1MonitorStartResult2CSTAp3XML(
			CSTAp1V3.CSTA_monitor_start.MonitorStartResult msrP1)
		{
			MonitorStartResponse msrP3 = new MonitorStartResponse();
			// The cross-reference bytes become hex text with no separator. Event reports encode
			// the same way, so this string matches the MonitorCrossRefID on later events and is
			// the value MapCSTAp3XMLMonitorStop2CSTAp1 decodes.
			msrP3.MonitorCrossRefID = Unigone.Asn1RT.Util.ByteArray.ByteArrayToHexString
				(msrP1.CrossRefIdentifier, "", -1);
			return msrP3;
		}


		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static MonitorStopArgument MapCSTAp3XMLMonitorStop2CSTAp1(MonitorStop msP3)
		{
			MonitorStopArgument msP1 = new MonitorStopArgument();
			// Decodes the hex text produced at monitor start back to bytes. The XML ID must be
			// that exact hex text for the p1 cross reference to match.
			msP1.CrossRefIdentifier = Unigone.Asn1RT.Util.ByteArray.HexStringToByteArray
				(msP3.MonitorCrossRefID);
			return msP1;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static MonitorStopResponse MapCSTAp1MonitorStopResult2CSTAp3XML(
			CSTAp1V3.CSTA_monitor_stop.MonitorStopResult msrP1)
		{
			// The stop result carries nothing into XML.
			MonitorStopResponse msrP3 = new MonitorStopResponse();
			return msrP3;
		}



		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static ReconnectCallArgument MapCSTAp3XMLReconnectCall2CSTAp1(ReconnectCall rcP3)
		{
			ReconnectCallArgument rcP1 = new ReconnectCallArgument();
			// Reconnect puts the held and active calls under ReconnectInfo.BothCalls, in the same
			// pattern as transfer.
			MapConnectionID(rcP1.ReconnectInfo.BothCalls.HeldCall, rcP3.HeldCall);
			MapConnectionID(rcP1.ReconnectInfo.BothCalls.ActiveCall, rcP3.ActiveCall);
			return rcP1;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static ReconnectCallResponse MapCSTAp1ReconnectCallResult2CSTAp3XML(
			CSTAp1V3.CSTA_reconnect_call.ReconnectCallResult rcrP1)
		{
			ReconnectCallResponse rcrP3 = new ReconnectCallResponse();
			return rcrP3;
		}



		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static RetrieveCallArgument MapCSTAp3XMLRetrieveCall2CSTAp1(RetrieveCall rcP3)
		{
			RetrieveCallArgument rcArgP1 = new RetrieveCallArgument();
			// Only the call to retrieve is mapped.
			MapConnectionID(rcArgP1.CallToBeRetrieved, rcP3.CallToBeRetrieved);
			return rcArgP1;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static RetrieveCallResponse MapCSTAp1RetrieveCallResult2CSTAp3XML(
			CSTAp1V3.CSTA_retrieve_call.RetrieveCallResult rcrP1)
		{
			RetrieveCallResponse rcrP3 = new RetrieveCallResponse();
			return rcrP3;
		}


		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static SetFeatureArgument MapCSTAp3XMLSetForwarding2CSTAp1(SetForwarding sfP3)
		{
			SetFeatureArgument sfArgP1 = new SetFeatureArgument();

			// The device whose feature is set is mapped before the feature itself is chosen.
			MapDeviceID_CDN(sfArgP1.Device, sfP3.Device);

			// XML forwarding types 3, 4 and 5 do not pick a forward code. They switch the p1
			// DoNotDisturbOn feature to ActivateForward, and Forward.ForwardingType is not set on
			// this path.
			if (sfP3.ForwardingType == 3 ||
				sfP3.ForwardingType == 4 ||
				sfP3.ForwardingType == 5)
			{
				sfArgP1.Feature.DoNotDisturbOn = sfP3.ActivateForward;
			}
			else
			{
				// Each listed XML type picks a pair of p1 codes: the even code when
				// ActivateForward is true and the next odd code when it is false. For example, XML
				// type 1 gives 8 when activating and 9 when not. A value outside 0 to 11 sets no
				// feature code.
				if (sfP3.ForwardingType == 0)
				{
					if (sfP3.ActivateForward)
						sfArgP1.Feature.Forward.ForwardingType = 2;
					else
						sfArgP1.Feature.Forward.ForwardingType = 3;
				}
				else if (sfP3.ForwardingType == 1)
				{
					if (sfP3.ActivateForward)
						sfArgP1.Feature.Forward.ForwardingType = 8;
					else
						sfArgP1.Feature.Forward.ForwardingType = 9;
				}
				else if (sfP3.ForwardingType == 2)
				{
					if (sfP3.ActivateForward)
						sfArgP1.Feature.Forward.ForwardingType = 6;
					else
						sfArgP1.Feature.Forward.ForwardingType = 7;
				}
				else if (sfP3.ForwardingType == 8)
				{
					// XML types 8, 6 and 7 all map to the p1 pair 0/1.
					// MapCSTAEventReportArgument2ForwardingEvent maps p1 0/1 back only to XML type
					// 8.
					if (sfP3.ActivateForward)
						sfArgP1.Feature.Forward.ForwardingType = 0;
					else
						sfArgP1.Feature.Forward.ForwardingType = 1;
				}
				else if (sfP3.ForwardingType == 6)
				{
					if (sfP3.ActivateForward)
						sfArgP1.Feature.Forward.ForwardingType = 0;
					else
						sfArgP1.Feature.Forward.ForwardingType = 1;
				}
				else if (sfP3.ForwardingType == 7)
				{
					if (sfP3.ActivateForward)
						sfArgP1.Feature.Forward.ForwardingType = 0;
					else
						sfArgP1.Feature.Forward.ForwardingType = 1;
				}
				else if (sfP3.ForwardingType == 9)
				{
					// XML type 9 gives p1 4/5, type 10 gives 12/13 and type 11 gives 10/11. The
					// forwarding-event table below reverses each pair.
					if (sfP3.ActivateForward)
						sfArgP1.Feature.Forward.ForwardingType = 4;
					else
						sfArgP1.Feature.Forward.ForwardingType = 5;
				}
				else if (sfP3.ForwardingType == 10)
				{
					if (sfP3.ActivateForward)
						sfArgP1.Feature.Forward.ForwardingType = 12;
					else
						sfArgP1.Feature.Forward.ForwardingType = 13;
				}
				else if (sfP3.ForwardingType == 11)
				{
					if (sfP3.ActivateForward)
						sfArgP1.Feature.Forward.ForwardingType = 10;
					else
						sfArgP1.Feature.Forward.ForwardingType = 11;
				}
			}

			// The forward destination is written whenever the XML request carries one, whichever
			// branch ran above.
			if (sfP3.HasForwardDN())
			{
				// MapDeviceID_PrimitiveString gives the raw number text for TypeOfNumber 0 to 17
				// and an empty string for any other code.
				sfArgP1.Feature.Forward.ForwardDN = MapDeviceID_PrimitiveString(sfP3.ForwardDN);
			}


			return sfArgP1;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static SetForwardingResponse MapCSTAp1SetFeatureForwardResult2CSTAp3XML(
			CSTAp1V3.CSTA_set_feature.SetFeatureResult sfrP1)
		{
			// The p1 set-feature result adds nothing to the XML response.
			SetForwardingResponse sfrP3 = new SetForwardingResponse();
			return sfrP3;
		}



		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static TransferCallArgument MapCSTAp3XMLTransferCall2CSTAp1(TransferCall tcP3)
		{
			TransferCallArgument tcArgP1 = new TransferCallArgument();
			// Transfer pairs the held and active calls under TransferInfo.BothCalls.
			MapConnectionID(tcArgP1.TransferInfo.BothCalls.HeldCall, tcP3.HeldCall);
			MapConnectionID(tcArgP1.TransferInfo.BothCalls.ActiveCall, tcP3.ActiveCall);
			return tcArgP1;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static TransferCallResponse MapCSTAp1TransferCallResult2CSTAp3XML(
			CSTAp1V3.CSTA_transfer_call.TransferCallResult tcrP1)
		{
			TransferCallResponse tcrP3 = new TransferCallResponse();
			// The transferred call is mapped first, then the connections left by the transfer.
			MapConnectionID(tcrP3.TransferredCall, tcrP1.TransferredCall);
			MapConnectionList(tcrP3.Connections, tcrP1.Connections);
			return tcrP3;
		}



		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static CSTAp3XMLEd3.PDUS.EventPDU MapCSTAp1CSTAEventReportArgument2CSTAp3XML(CSTAp1V3.CSTA_event_report_definitions.CSTAEventReportArgument evtP1, string dialingNumber)
		{
			CSTAp3XMLEd3.PDUS.EventPDU ep3 = new CSTAp3XMLEd3.PDUS.EventPDU();
			// Computed once and stamped on whichever event the switch fills, so every XML event
			// carries the same hex form as the monitor-start response.
			string crossRefID = Unigone.Asn1RT.Util.ByteArray.ByteArrayToHexString(evtP1.CrossRefIdentifier, "", -1);
			// CSTAform selects the event kind, and EventInfo is cast to that kind's info type. A
			// mismatched EventInfo throws InvalidCastException. A form not listed returns the PDU
			// with no event filled.
			switch (evtP1.EventType.CSTAform)
			{
				case 1:
					ep3.CallClearedEvent.MonitorCrossRefID = crossRefID;
					MapCSTAEventReportArgument2CallClearedEvent((CSTAp1V3.CSTA_call_cleared_event.CallClearedEventInfo)evtP1.EventInfo, ep3.CallClearedEvent);
					break;
				case 2:
					ep3.ConferencedEvent.MonitorCrossRefID = crossRefID;
					// Conferenced and transferred events also receive the monitored dialing
					// number, which their mappers use to pick the other party.
					MapCSTAEventReportArgument2ConferencedEvent((CSTAp1V3.CSTA_conferenced_event.ConferencedEventInfo)evtP1.EventInfo,
						ep3.ConferencedEvent, dialingNumber);
					break;
				case 3:
					ep3.ConnectionClearedEvent.MonitorCrossRefID = crossRefID;
					MapCSTAEventReportArgument2ConnectionClearedEvent(
						(CSTAp1V3.CSTA_connection_cleared_event.ConnectionClearedEventInfo)evtP1.EventInfo, ep3.ConnectionClearedEvent);
					break;
				case 4:
					ep3.DeliveredEvent.MonitorCrossRefID = crossRefID;
					MapCSTAEventReportArgument2DeliveredEvent((CSTAp1V3.CSTA_delivered_event.DeliveredEventInfo)evtP1.EventInfo,
						ep3.DeliveredEvent);
					break;
				case 5:
					ep3.DivertedEvent.MonitorCrossRefID = crossRefID;
					MapCSTAEventReportArgument2DivertedEvent((CSTAp1V3.CSTA_diverted_event.DivertedEventInfo)evtP1.EventInfo,
						ep3.DivertedEvent);
					break;
				case 6:
					ep3.EstablishedEvent.MonitorCrossRefID = crossRefID;
					MapCSTAEventReportArgument2EstablishedEvent((CSTAp1V3.CSTA_established_event.EstablishedEventInfo)evtP1.EventInfo,
						ep3.EstablishedEvent);
					break;
				case 7:
					ep3.FailedEvent.MonitorCrossRefID = crossRefID;
					MapCSTAEventReportArgument2FailedEvent((CSTAp1V3.CSTA_failed_event.FailedEventInfo)evtP1.EventInfo,
						ep3.FailedEvent);
					break;
				case 8:
					ep3.HeldEvent.MonitorCrossRefID = crossRefID;
					MapCSTAEventReportArgument2HeldEvent((CSTAp1V3.CSTA_held_event.HeldEventInfo)evtP1.EventInfo,
						ep3.HeldEvent);
					break;
				case 9:
					ep3.NetworkReachedEvent.MonitorCrossRefID = crossRefID;
					MapCSTAEventReportArgument2NetworkReachedEvent((CSTAp1V3.CSTA_network_reached_event.NetworkReachedEventInfo)evtP1.EventInfo,
						ep3.NetworkReachedEvent);
					break;
				case 10:
					ep3.OriginatedEvent.MonitorCrossRefID = crossRefID;
					MapCSTAEventReportArgument2OriginatedEvent((CSTAp1V3.CSTA_originated_event.OriginatedEventInfo)evtP1.EventInfo,
						ep3.OriginatedEvent);
					break;
				case 11:
					ep3.QueuedEvent.MonitorCrossRefID = crossRefID;
					MapCSTAEventReportArgument2QueuedEvent((CSTAp1V3.CSTA_queued_event.QueuedEventInfo)evtP1.EventInfo,
						ep3.QueuedEvent);
					break;
				case 12:
					ep3.RetrievedEvent.MonitorCrossRefID = crossRefID;
					MapCSTAEventReportArgument2RetrievedEvent((CSTAp1V3.CSTA_retrieved_event.RetrievedEventInfo)evtP1.EventInfo,
						ep3.RetrievedEvent);
					break;
				case 13:
					ep3.ServiceInitiatedEvent.MonitorCrossRefID = crossRefID;
					MapCSTAEventReportArgument2ServiceInitiatedEvent(
						(CSTAp1V3.CSTA_service_initiated_event.ServiceInitiatedEventInfo)evtP1.EventInfo, ep3.ServiceInitiatedEvent);
					break;
				case 14:
					ep3.TransferedEvent.MonitorCrossRefID = crossRefID;
					MapCSTAEventReportArgument2TransferedEvent((CSTAp1V3.CSTA_transferred_event.TransferedEventInfo)evtP1.EventInfo,
						ep3.TransferedEvent, dialingNumber);
					break;
				// Forms 102 and 103 map the do-not-disturb and forwarding feature events.
				case 102:
					ep3.DoNotDisturbEvent.MonitorCrossRefID = crossRefID;
					MapCSTAEventReportArgument2DoNotDisturbEvent((CSTAp1V3.CSTA_do_not_disturb_event.DoNotDisturbEventInfo)evtP1.EventInfo,
						ep3.DoNotDisturbEvent);
					break;
				case 103:
					ep3.ForwardingEvent.MonitorCrossRefID = crossRefID;
					MapCSTAEventReportArgument2ForwardingEvent((CSTAp1V3.CSTA_forwarding_event.ForwardingEventInfo)evtP1.EventInfo,
						ep3.ForwardingEvent);
					break;
			}

			return ep3;
		}

		/// <summary>
		/// Maps the cleared call and the cause. When p1 gives no cause, the XML event gets the
		/// fixed value 18.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAEventReportArgument2CallClearedEvent(
			CSTAp1V3.CSTA_call_cleared_event.CallClearedEventInfo arg,
			CSTAp3XMLEd3.Ed3.CallClearedEvent ce)
		{
			// ClearedCall
			MapConnectionID(ce.ClearedCall, arg.ClearedCall);

			// Cause
			if (arg.HasCause())
			{
				// p1 cause codes are translated through the MapCause_CSTAp1_2_CSTAp3XML table
				// rather than copied.
				ce.Cause = MapCause_CSTAp1_2_CSTAp3XML(arg.Cause);
			}
			else
			{
				ce.Cause = 18;
			}
		}

		/// <summary>
		/// Besides the plain field copies, this method picks a single added party from the
		/// conference connections, excluding both the monitored DN and the conference controller.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAEventReportArgument2ConferencedEvent(
			CSTAp1V3.CSTA_conferenced_event.ConferencedEventInfo arg,
			CSTAp3XMLEd3.Ed3.ConferencedEvent ce, string DN)
		{
			// PrimaryOldCall
			MapConnectionID(ce.PrimaryOldCall, arg.PrimaryOldCall);

			// SecondaryOldCall
			if (arg.HasSecondaryOldCall())
			{
				// The secondary call is optional in p1 and is mapped only when present.
				MapConnectionID(ce.SecondaryOldCall, arg.SecondaryOldCall);
			}

			// ConferencingDevice
			MapDeviceID(ce.ConferencingDevice, arg.ConfController);

			// AddedParty
			string AddedParty = null;

			// Only a dialing-number device identifier starts the selection below. Every other form
			// of AddedParty is copied through MapDeviceID unchanged.
			if (arg.AddedParty.IsDeviceIdentifier())
				if (arg.AddedParty.DeviceIdentifier.IsDeviceIdentifier())
					if (arg.AddedParty.DeviceIdentifier.DeviceIdentifier.IsDialingNumber())
					{
						AddedParty = arg.addedParty().DeviceIdentifier.DeviceIdentifier.DialingNumber;

						//  we are maybe adding ourself hence use DN as last known connection
						IList cl = GetConnectionList(DN, arg.ConferenceConnections);
						// GetConnectionList already drops DN. If nothing else is left and the
						// reported party is not DN itself, that party becomes the only candidate.
						// If it is DN, the list stays empty and the result is NotKnown.
						if (cl.Count == 0 && !DN.Equals(AddedParty))
						cl.Add(AddedParty);

						if (cl.Count > 0)
						{
							// Cleared so that when every candidate is the controller, the party
							// ends up NotKnown below.
							AddedParty = null;

							// filter from connectionlist
							string ConfControllerDN = null;
							// The controller's number is known only in its dialing-number form.
							// Otherwise it stays null, and no candidate is skipped because a
							// string never equals null.
							if( arg.ConfController.IsDeviceIdentifier() && 
								arg.ConfController.DeviceIdentifier.IsDeviceIdentifier() &&
								arg.ConfController.DeviceIdentifier.DeviceIdentifier.IsDialingNumber())
								ConfControllerDN = arg.ConfController.DeviceIdentifier.DeviceIdentifier.DialingNumber;
							

							// assume first entry is the right one
							for (int i = 0; i < cl.Count; i++)
							{
								// Example: DN "100", connections "100", "200" and "300", and
								// controller "200". The list is ["200", "300"], "200" is skipped
								// and "300" becomes the added party.
								if (!cl[i].Equals(ConfControllerDN))
								{
									AddedParty = (string)cl[i];
									break;
								}
							}
						}

						if (AddedParty != null)
						{
							ce.AddedParty.Choice.DeviceIdentifier.Number = AddedParty;
						} 
						else
						{
							// No usable candidate remains, so the XML party is marked NotKnown
							// rather than left empty.
							ce.AddedParty.Choice.NotKnown.Empty = null;
						}

					}
					else
					{
						// Non-dialing device identifiers go through the general MapDeviceID
						// mapping.
						MapDeviceID(ce.AddedParty, arg.AddedParty);
					}
				else
				{
					MapDeviceID(ce.AddedParty, arg.AddedParty);
				}
			else
			{
				MapDeviceID(ce.AddedParty, arg.AddedParty);
			}

			// ConferenceConnections
			MapConnectionList(ce.ConferenceConnections, arg.ConferenceConnections);

			// LocalConnectionInfo
			if (arg.HasLocalConnectionInfo())
			{
				// Local connection states go through their own table, and an unknown p1 state
				// becomes -1.
				ce.LocalConnectionInfo = MapLocalConnectionState_CSTAp1_2_CSTAp3XML(arg.LocalConnectionInfo);
			}


			// Cause
			if (arg.HasCause())
			{
				ce.Cause = MapCause_CSTAp1_2_CSTAp3XML(arg.Cause);
			}
			else
			{
				// Without a p1 cause, a conferenced event gets the fixed value 29.
				ce.Cause = 29;
			}
		}

		/// <summary>
		/// Maps a dropped connection and its releasing device. When p1 gives no cause, the default
		/// is 78.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAEventReportArgument2ConnectionClearedEvent(CSTAp1V3.CSTA_connection_cleared_event.ConnectionClearedEventInfo arg, CSTAp3XMLEd3.Ed3.ConnectionClearedEvent ce3)
		{
			// DroppedConnection
			MapConnectionID(ce3.DroppedConnection, arg.DroppedConnection);

			// ReleasingDevice
			MapDeviceID(ce3.ReleasingDevice, arg.ReleasingDevice);

			// LocalConnectionInfo
			if (arg.HasLocalConnectionInfo())
			{
				// Local connection info is optional and is copied only when present.
				ce3.LocalConnectionInfo = MapLocalConnectionState_CSTAp1_2_CSTAp3XML(arg.LocalConnectionInfo);
			}

			// Cause
			if (arg.HasCause())
			{
				ce3.Cause = MapCause_CSTAp1_2_CSTAp3XML(arg.Cause);
			}
			else
			{
				ce3.Cause = 78;
			}
		}

		/// <summary>
		/// Each device field is mapped without a presence check. Every MapDeviceID overload throws
		/// ArgumentException on a null p1 value, so these fields must be filled in the p1 event.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAEventReportArgument2DeliveredEvent
			(CSTAp1V3.CSTA_delivered_event.DeliveredEventInfo arg, CSTAp3XMLEd3.Ed3.DeliveredEvent ce)
		{
			// Connection
			MapConnectionID(ce.Connection, arg.Connection);

			// AlertingDevice
			MapDeviceID(ce.AlertingDevice, arg.AlertingDevice);

			// CallingDevice
			MapDeviceID(ce.CallingDevice, arg.CallingDevice);

			// CalledDevice
			MapDeviceID(ce.CalledDevice, arg.CalledDevice);

			// LastRedirectionDevice
			MapDeviceID(ce.LastRedirectionDevice, arg.LastRedirectionDevice);

			// LocalConnectionInfo
			if (arg.HasLocalConnectionInfo())
			{
				ce.LocalConnectionInfo = MapLocalConnectionState_CSTAp1_2_CSTAp3XML(arg.LocalConnectionInfo);
			}

			// Cause
			if (arg.HasCause())
			{
				ce.Cause = MapCause_CSTAp1_2_CSTAp3XML(arg.Cause);
			}
			else
			{
				// Without a p1 cause, a delivered event gets the fixed value 70.
				ce.Cause = 70;
			}
		}

		/// <summary>
		/// Maps the diverted connection, the diverting device and the new destination. When p1
		/// gives no cause, the default is 77.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAEventReportArgument2DivertedEvent
			(CSTAp1V3.CSTA_diverted_event.DivertedEventInfo arg, CSTAp3XMLEd3.Ed3.DivertedEvent ce)
		{
			// Connection
			MapConnectionID(ce.Connection, arg.Connection);

			// DivertingDevice
			MapDeviceID(ce.DivertingDevice, arg.DivertingDevice);

			// NewDestination
			MapDeviceID(ce.NewDestination, arg.NewDestination);

			// LocalConnectionInfo
			if (arg.HasLocalConnectionInfo())
			{
				ce.LocalConnectionInfo = MapLocalConnectionState_CSTAp1_2_CSTAp3XML(arg.LocalConnectionInfo);
			}

			// Cause
			if (arg.HasCause())
			{
				ce.Cause = MapCause_CSTAp1_2_CSTAp3XML(arg.Cause);
			}
			else
			{
				ce.Cause = 77;
			}
		}

		/// <summary>
		/// Copies the established connection and its four device fields in the same way as the
		/// delivered event. When p1 gives no cause, the default is 77.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAEventReportArgument2EstablishedEvent(CSTAp1V3.CSTA_established_event.EstablishedEventInfo arg, CSTAp3XMLEd3.Ed3.EstablishedEvent ce3)
		{
			// EstablishedConnection
			MapConnectionID(ce3.EstablishedConnection, arg.EstablishedConnection);

			// AnsweringDevice
			MapDeviceID(ce3.AnsweringDevice, arg.AnsweringDevice);

			// CallingDevice
			MapDeviceID(ce3.CallingDevice, arg.CallingDevice);

			// CalledDevice
			MapDeviceID(ce3.CalledDevice, arg.CalledDevice);

			// LastRedirectionDevice
			MapDeviceID(ce3.LastRedirectionDevice, arg.LastRedirectionDevice);

			// LocalConnectionInfo
			if (arg.HasLocalConnectionInfo())
			{
				ce3.LocalConnectionInfo = MapLocalConnectionState_CSTAp1_2_CSTAp3XML(arg.LocalConnectionInfo);
			}

			// Cause
			if (arg.HasCause())
			{
				ce3.Cause = MapCause_CSTAp1_2_CSTAp3XML(arg.Cause);
			}
			else
			{
				ce3.Cause = 77;
			}
		}

		/// <summary>
		/// The XML calling device and last redirection device are always set to NotKnown here,
		/// whatever the p1 event holds. Only the failing and called devices come from p1. When p1
		/// gives no cause, the default is 77.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAEventReportArgument2FailedEvent(CSTAp1V3.CSTA_failed_event.FailedEventInfo arg, CSTAp3XMLEd3.Ed3.FailedEvent ce)
		{
			// FailedConnection
			MapConnectionID(ce.FailedConnection, arg.FailedConnection);

			// FailingDevice
			MapDeviceID(ce.FailingDevice, arg.FailingDevice);

			// CallingDevice
			ce.CallingDevice.Choice.NotKnown.Empty = null;

			// CalledDevice
			MapDeviceID(ce.CalledDevice, arg.CalledDevice);

			// LastRedirectionDevice
			ce.LastRedirectionDevice.Choice.NotKnown.Empty = null;

			// LocalConnectionInfo
			if (arg.HasLocalConnectionInfo())
			{
				ce.LocalConnectionInfo = MapLocalConnectionState_CSTAp1_2_CSTAp3XML(arg.LocalConnectionInfo);
			}

			// Cause
			if (arg.HasCause())
			{
				ce.Cause = MapCause_CSTAp1_2_CSTAp3XML(arg.Cause);
			}
			else
			{
				ce.Cause = 77;
			}
		}

		/// <summary>
		/// Maps the held connection and the holding device. When p1 gives no cause, the default is
		/// 77.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAEventReportArgument2HeldEvent
			(CSTAp1V3.CSTA_held_event.HeldEventInfo arg, CSTAp3XMLEd3.Ed3.HeldEvent ce3)
		{
			// HeldConnection
			MapConnectionID(ce3.HeldConnection, arg.HeldConnection);

			// HoldingDevice
			MapDeviceID(ce3.HoldingDevice, arg.HoldingDevice);

			// LocalConnectionInfo
			if (arg.HasLocalConnectionInfo())
			{
				ce3.LocalConnectionInfo = MapLocalConnectionState_CSTAp1_2_CSTAp3XML(arg.LocalConnectionInfo);
			}

			// Cause
			if (arg.HasCause())
			{
				ce3.Cause = MapCause_CSTAp1_2_CSTAp3XML(arg.Cause);
			}
			else
			{
				ce3.Cause = 77;
			}
		}

		/// <summary>
		/// The p1 Connection and TrunkUsed fill the XML OutboundConnection and
		/// NetworkInterfaceUsed. Calling and last redirection devices are always NotKnown. When p1
		/// gives no cause, the default is 70.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAEventReportArgument2NetworkReachedEvent(CSTAp1V3.CSTA_network_reached_event.NetworkReachedEventInfo arg, CSTAp3XMLEd3.Ed3.NetworkReachedEvent ce)
		{
			// OutboundConnection
			MapConnectionID(ce.OutboundConnection, arg.Connection);

			// NetworkInterfaceUsed
			MapDeviceID(ce.NetworkInterfaceUsed, arg.TrunkUsed);

			// CallingDevice
			ce.CallingDevice.Choice.NotKnown.Empty = null;

			// CalledDevice
			MapDeviceID(ce.CalledDevice, arg.CalledDevice);

			// LastRedirectionDevice
			ce.LastRedirectionDevice.Choice.NotKnown.Empty = null;

			// LocalConnectionInfo
			if (arg.HasLocalConnectionInfo())
			{
				ce.LocalConnectionInfo = MapLocalConnectionState_CSTAp1_2_CSTAp3XML(arg.LocalConnectionInfo);
			}

			// Cause
			if (arg.HasCause())
			{
				ce.Cause = MapCause_CSTAp1_2_CSTAp3XML(arg.Cause);
			}
			else
			{
				ce.Cause = 70;
			}
		}

		/// <summary>
		/// Maps the originated connection with its calling and called devices. When p1 gives no
		/// cause, the default is 70.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAEventReportArgument2OriginatedEvent
			(CSTAp1V3.CSTA_originated_event.OriginatedEventInfo arg, CSTAp3XMLEd3.Ed3.OriginatedEvent ce)
		{
			// OriginatedConnection
			MapConnectionID(ce.OriginatedConnection, arg.OriginatedConnection);

			// CallingDevice
			MapDeviceID(ce.CallingDevice, arg.CallingDevice);

			// CalledDevice
			MapDeviceID(ce.CalledDevice, arg.CalledDevice);

			// LocalConnectionInfo
			if (arg.HasLocalConnectionInfo())
			{
				ce.LocalConnectionInfo = MapLocalConnectionState_CSTAp1_2_CSTAp3XML(arg.LocalConnectionInfo);
			}

			// Cause
			if (arg.HasCause())
			{
				ce.Cause = MapCause_CSTAp1_2_CSTAp3XML(arg.Cause);
			}
			else
			{
				ce.Cause = 70;
			}
		}

		/// <summary>
		/// Maps the queued connection, the queue and three device fields. When p1 gives no cause,
		/// the default is 70.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAEventReportArgument2QueuedEvent
			(CSTAp1V3.CSTA_queued_event.QueuedEventInfo arg, CSTAp3XMLEd3.Ed3.QueuedEvent ce)
		{
			// QueuedConnection
			MapConnectionID(ce.QueuedConnection, arg.QueuedConnection);

			// Queue
			MapDeviceID(ce.Queue, arg.Queue);

			// CallingDevice
			MapDeviceID(ce.CallingDevice, arg.CallingDevice);

			// CalledDevice
			MapDeviceID(ce.CalledDevice, arg.CalledDevice);

			// LastRedirectionDevice
			MapDeviceID(ce.LastRedirectionDevice, arg.LastRedirectionDevice);

			// NumberQueued
			if (arg.HasNumberedQueued())
			{
				// The queue depth is optional in p1. When absent, the XML NumberQueued keeps its
				// default.
				ce.NumberQueued = arg.NumberedQueued;
			}

			// LocalConnectionInfo
			if (arg.HasLocalConnectionInfo())
			{
				ce.LocalConnectionInfo = MapLocalConnectionState_CSTAp1_2_CSTAp3XML(arg.LocalConnectionInfo);
			}

			// Cause
			if (arg.HasCause())
			{
				ce.Cause = MapCause_CSTAp1_2_CSTAp3XML(arg.Cause);
			}
			else
			{
				ce.Cause = 70;
			}
		}

		/// <summary>
		/// Maps the retrieved connection and the retrieving device. When p1 gives no cause, the
		/// default is 77.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAEventReportArgument2RetrievedEvent
			(CSTAp1V3.CSTA_retrieved_event.RetrievedEventInfo arg, CSTAp3XMLEd3.Ed3.RetrievedEvent ce)
		{
			// RetrievedConnection
			MapConnectionID(ce.RetrievedConnection, arg.RetrievedConnection);

			// RetrievingDevice
			MapDeviceID(ce.RetrievingDevice, arg.RetrievingDevice);

			// LocalConnectionInfo
			if (arg.HasLocalConnectionInfo())
			{
				ce.LocalConnectionInfo = MapLocalConnectionState_CSTAp1_2_CSTAp3XML(arg.LocalConnectionInfo);
			}

			// Cause
			if (arg.HasCause())
			{
				ce.Cause = MapCause_CSTAp1_2_CSTAp3XML(arg.Cause);
			}
			else
			{
				ce.Cause = 77;
			}
		}

		/// <summary>
		/// Only the initiated connection comes from p1, and the initiating device is always
		/// NotKnown. When p1 gives no cause, the default is 70.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAEventReportArgument2ServiceInitiatedEvent(CSTAp1V3.CSTA_service_initiated_event.ServiceInitiatedEventInfo arg, CSTAp3XMLEd3.Ed3.ServiceInitiatedEvent ce3)
		{
			// InitiatedConnection
			MapConnectionID(ce3.InitiatedConnection, arg.InitiatedConnection);

			// InitiatingDevice
			ce3.InitiatingDevice.Choice.NotKnown.Empty = null;

			// LocalConnectionInfo
			if (arg.HasLocalConnectionInfo())
			{
				ce3.LocalConnectionInfo = MapLocalConnectionState_CSTAp1_2_CSTAp3XML(arg.LocalConnectionInfo);
			}

			// Cause
			if (arg.HasCause())
			{
				ce3.Cause = MapCause_CSTAp1_2_CSTAp3XML(arg.Cause);
			}
			else
			{
				ce3.Cause = 70;
			}
		}

		/// <summary>
		/// Follows the conferenced mapper, but the transferred-to device is the first connection
		/// that is not the monitored DN. No controller is filtered out. When p1 gives no cause, the
		/// default is 109.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAEventReportArgument2TransferedEvent(
			CSTAp1V3.CSTA_transferred_event.TransferedEventInfo arg,
			CSTAp3XMLEd3.Ed3.TransferedEvent ce, string DN)
		{
			// PrimaryOldCall
			MapConnectionID(ce.PrimaryOldCall, arg.PrimaryOldCall);

			// SecondaryOldCall
			if (arg.HasSecondaryOldCall())
			{
				MapConnectionID(ce.SecondaryOldCall, arg.SecondaryOldCall);
			}

			// TransferringDevice
			MapDeviceID(ce.TransferringDevice, arg.TransferringDevice);

			// TransferedToDevice
			string TransfereToDevice = null;

			// Only a dialing-number device identifier goes through the connection-list selection.
			// All other forms are copied through MapDeviceID.
			if (arg.TransferredDevice.IsDeviceIdentifier())
				if (arg.TransferredDevice.DeviceIdentifier.IsDeviceIdentifier())
					if (arg.TransferredDevice.DeviceIdentifier.DeviceIdentifier.IsDialingNumber())
					{
						TransfereToDevice = arg.TransferredDevice.DeviceIdentifier.DeviceIdentifier.DialingNumber;

						//  we are maybe adding ourself hence use DN as last known connection
						IList cl = GetConnectionList(DN, arg.TransferredConnections);
						// If every connection is DN and the reported device differs from DN, that
						// device is the fallback. If it equals DN, the list stays empty and the
						// result is NotKnown.
						if (cl.Count == 0 && !DN.Equals(TransfereToDevice))
							cl.Add(TransfereToDevice);

						if (cl.Count > 0)
						{
							// Example: DN "100" with connections "100" and "400" gives ["400"], so
							// "400" is the transferred-to device.
							ce.TransferredToDevice.Choice.DeviceIdentifier.Number = (string)cl[0];
						}
						else
						{
							// No candidate other than the monitored DN, so the device is reported
							// as NotKnown.
							ce.TransferredToDevice.Choice.NotKnown.Empty = null;
						}
					}
					else
					{
						MapDeviceID(ce.TransferredToDevice, arg.TransferredDevice);
					}
				else
				{
					MapDeviceID(ce.TransferredToDevice, arg.TransferredDevice);
				}
			else
			{
				MapDeviceID(ce.TransferredToDevice, arg.TransferredDevice);
			}

			// TransferredConnections
			MapConnectionList(ce.TransferredConnections, arg.TransferredConnections);

			// LocalConnectionInfo
			if (arg.HasLocalConnectionInfo())
			{
				ce.LocalConnectionInfo = MapLocalConnectionState_CSTAp1_2_CSTAp3XML(arg.LocalConnectionInfo);
			}

			// Cause
			if (arg.HasCause())
			{
				ce.Cause = MapCause_CSTAp1_2_CSTAp3XML(arg.Cause);
			}
			else
			{
				// Without a p1 cause, a transferred event gets the fixed value 109.
				ce.Cause = 109;
			}
		}

		/// <summary>
		/// Copies the device and the do-not-disturb flag directly. This event has no cause or local
		/// connection info.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAEventReportArgument2DoNotDisturbEvent(
			CSTAp1V3.CSTA_do_not_disturb_event.DoNotDisturbEventInfo arg,
			CSTAp3XMLEd3.Ed3.DoNotDisturbEvent de)
		{
			// Device
			MapDeviceID(de.Device, arg.Device);

			// DoNotDisturbOn
			de.DoNotDisturbOn = arg.DoNotDisturbOn;
		}

		/// <summary>
		/// Reverses the SetForwarding code table. An even p1 code gives ForwardStatus true and the
		/// next odd code gives false, both with the same XML type. For example, p1 9 becomes XML
		/// type 1 with ForwardStatus false. A p1 code outside 0 to 13 leaves both fields at their
		/// defaults.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAEventReportArgument2ForwardingEvent(
			CSTAp1V3.CSTA_forwarding_event.ForwardingEventInfo arg,
			CSTAp3XMLEd3.Ed3.ForwardingEvent fe)
		{
			// Device
			MapDeviceID(fe.Device, arg.Device);

			// ForwardingType/Forward status
			if (arg.ForwardingInformation.ForwardingType == 3)
			{
				fe.ForwardingType = 0;
				fe.ForwardStatus = false;
			}
			else if (arg.ForwardingInformation.ForwardingType == 2)
			{
				fe.ForwardingType = 0;
				fe.ForwardStatus = true;
			}

			else if (arg.ForwardingInformation.ForwardingType == 9)
			{
				fe.ForwardingType = 1;
				fe.ForwardStatus = false;
			}
			else if (arg.ForwardingInformation.ForwardingType == 8)
			{
				fe.ForwardingType = 1;
				fe.ForwardStatus = true;
			}

			else if (arg.ForwardingInformation.ForwardingType == 7)
			{
				fe.ForwardingType = 2;
				fe.ForwardStatus = false;
			}
			else if (arg.ForwardingInformation.ForwardingType == 6)
			{
				fe.ForwardingType = 2;
				fe.ForwardStatus = true;
			}

			else if (arg.ForwardingInformation.ForwardingType == 1)
			{
				fe.ForwardingType = 8;
				fe.ForwardStatus = false;
			}
			else if (arg.ForwardingInformation.ForwardingType == 0)
			{
				// p1 0/1 always comes back as XML type 8, although XML types 6, 7 and 8 all
				// produce 0/1 in SetForwarding.
				fe.ForwardingType = 8;
				fe.ForwardStatus = true;
			}

			else if (arg.ForwardingInformation.ForwardingType == 5)
			{
				fe.ForwardingType = 9;
				fe.ForwardStatus = false;
			}
			else if (arg.ForwardingInformation.ForwardingType == 4)
			{
				fe.ForwardingType = 9;
				fe.ForwardStatus = true;
			}

			else if (arg.ForwardingInformation.ForwardingType == 13)
			{
				fe.ForwardingType = 10;
				fe.ForwardStatus = false;
			}
			else if (arg.ForwardingInformation.ForwardingType == 12)
			{
				fe.ForwardingType = 10;
				fe.ForwardStatus = true;
			}

			else if (arg.ForwardingInformation.ForwardingType == 11)
			{
				fe.ForwardingType = 11;
				fe.ForwardStatus = false;
			}
			else if (arg.ForwardingInformation.ForwardingType == 10)
			{
				fe.ForwardingType = 11;
				fe.ForwardStatus = true;
			}

			// Forward DN
			if (arg.ForwardingInformation.HasForwardDN())
			{
				// The p1 forward DN is a plain string, so only ForwardTo.Number is set. No
				// TypeOfNumber is written here.
				fe.ForwardTo.Number = arg.ForwardingInformation.ForwardDN;
			}

		}

		/// <summary>
		/// Appends one XML item per p1 entry, in p1 order, to whatever the XML list already holds.
		/// A null p1 list adds nothing.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapConnectionList(Ed3.ConnectionList ce, CSTAp1V3.CSTA_connection_states.ConnectionList arg)
		{
			if (arg == null)
				return;

			// The p1 list is one of two forms, a plain connection ID list or call information with
			// separate endpoints. Each form has its own loop.
			if (arg.IsConnections())
			{
				// Connections/ConnectionIDList
				for (int i = 0; i < arg.Connections.Count; i++)
				{
					// The element is created from the target list, filled, then appended with Add.
					// A created element that is not added never appears in the list.
					Ed3.ConnectionList._connectionListItem_list._connectionListItem newCon = ce.ConnectionListItem_list.NewElement();

					// NewConnection
					MapConnectionID(newCon.NewConnection, arg.Connections[i]);

					// Endpoint/DeviceID
					// only available in case of a monitoring party connection
					string DN = null;
					// An endpoint is written only when the connection carries a static dialing
					// number. Device numbers and dynamic IDs leave Endpoint unset.
					if (arg.Connections[i].HasDevice() && arg.Connections[i].Device.IsStaticID() &&
						arg.Connections[i].Device.StaticID.IsDialingNumber())
						DN = arg.Connections[i].Device.StaticID.DialingNumber;
						
					if (DN != null)
					{
						newCon.Endpoint.Choice.DeviceID.Number = DN;
					}
					
					ce.ConnectionListItem_list.Add(newCon);
				}
			}
			else if (arg.IsCallinformation())
			{
				// Callinformation/CallInfo
				for (int i = 0; i < arg.Callinformation.Count; i++)
				{
					// In call-information form, the connection comes from Endpoint and the device
					// number from StaticEndpoint.
					CSTAp1V3.CSTA_connection_states.CallInfo._element_ tmpci = arg.Callinformation[i];
					Ed3.ConnectionList._connectionListItem_list._connectionListItem newCon = ce.ConnectionListItem_list.NewElement();

					// NewConnection
					MapConnectionID(newCon.NewConnection, tmpci.Endpoint);

					// StaticEndpoint
					MapDeviceID(newCon.Endpoint.Choice.DeviceID, tmpci.StaticEndpoint);

					ce.ConnectionListItem_list.Add(newCon);
				}
			}
		}

		/// <summary>
		/// Fills one choice of the XML subject device. p1 NotRequired is reported as XML
		/// Restricted. A p1 value of none of the three checked forms leaves sdid unchanged.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapDeviceID(Ed3.SubjectDeviceID sdid, CSTAp1V3.CSTA_device_identifiers.SubjectDeviceID arg)
		{
			if (arg == null)
				throw new ArgumentException("MapDeviceID called with empty input");

			if (arg.IsDeviceIdentifier())
			{
				// DeviceIdentifier
				MapDeviceID_ExtendedD_2_D(sdid.Choice.DeviceIdentifier, arg.DeviceIdentifier);
				return;
			}
			else if (arg.IsNotKnown())
			{
				// NotKnown/Empty
				sdid.Choice.NotKnown.Empty = null;
				return;
			}
			else if (arg.IsNotRequired())
			{
				// Restricted/Empty
				sdid.Choice.Restricted.Empty = null;
				return;
			}
		}

		/// <summary>
		/// Only the device-identifier form is mapped into a bare XML DeviceID. NotKnown and
		/// NotRequired leave dev unchanged, since DeviceID has no choice to hold them.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapDeviceID(Ed3.DeviceID dev, CSTAp1V3.CSTA_device_identifiers.SubjectDeviceID arg)
		{
			if (arg == null)
				throw new ArgumentException("MapDeviceID called with empty input");

			if (arg.IsDeviceIdentifier())
			{
				// DeviceIdentifier
				MapDeviceID_ExtendedD_2_D(dev, arg.DeviceIdentifier);
				return;
			}
		}

		/// <summary>
		/// Same three-way mapping as the SubjectDeviceID overload, applied to calling devices.
		/// NotRequired becomes Restricted.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapDeviceID(Ed3.CallingDeviceID cd, CSTAp1V3.CSTA_device_identifiers.CallingDeviceID arg)
		{
			if (arg == null)
				throw new ArgumentException("MapDeviceID called with empty input");

			if (arg.IsDeviceIdentifier())
			{
				// DeviceIdentifier
				MapDeviceID_ExtendedD_2_D(cd.Choice.DeviceIdentifier, arg.DeviceIdentifier);
				return;
			}
			else if (arg.IsNotKnown())
			{
				// NotKnown/Empty
				cd.Choice.NotKnown.Empty = null;
				return;
			}
			else if (arg.IsNotRequired())
			{
				// Restricted/Empty
				cd.Choice.Restricted.Empty = null;
				return;
			}
		}

		/// <summary>
		/// Writes a p1 calling device into an XML subject-device field, with the same choice
		/// mapping.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapDeviceID(Ed3.SubjectDeviceID ce3, CSTAp1V3.CSTA_device_identifiers.CallingDeviceID arg)
		{
			if (arg == null)
				throw new ArgumentException("MapDeviceID called with empty input");

			if (arg.IsDeviceIdentifier())
			{
				// DeviceIdentifier
				MapDeviceID_ExtendedD_2_D(ce3.Choice.DeviceIdentifier, arg.DeviceIdentifier);
				return;
			}
			else if (arg.IsNotKnown())
			{
				// NotKnown/Empty
				ce3.Choice.NotKnown.Empty = null;
				return;
			}
			else if (arg.IsNotRequired())
			{
				// Restricted/Empty
				ce3.Choice.Restricted.Empty = null;
				return;
			}
		}


		/// <summary>
		/// Called-device version of the three-way mapping. NotRequired becomes Restricted.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapDeviceID(Ed3.CalledDeviceID cd, CSTAp1V3.CSTA_device_identifiers.CalledDeviceID arg)
		{
			if (arg == null)
				throw new ArgumentException("MapDeviceID called with empty input");

			if (arg.IsDeviceIdentifier())
			{
				// DeviceIdentifier
				MapDeviceID_ExtendedD_2_D(cd.Choice.DeviceIdentifier, arg.DeviceIdentifier);
				return;
			}
			else if (arg.IsNotKnown())
			{
				// NotKnown/Empty
				cd.Choice.NotKnown.Empty = null;
				return;
			}
			else if (arg.IsNotRequired())
			{
				// Restricted/Empty
				cd.Choice.Restricted.Empty = null;
				return;
			}
		}

		/// <summary>
		/// Writes a p1 called device into an XML subject-device field, with the same choice
		/// mapping.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapDeviceID(Ed3.SubjectDeviceID ce3, CSTAp1V3.CSTA_device_identifiers.CalledDeviceID arg)
		{
			if (arg == null)
				throw new ArgumentException("MapDeviceID called with empty input");

			if (arg.IsDeviceIdentifier())
			{
				// DeviceIdentifier
				MapDeviceID_ExtendedD_2_D(ce3.Choice.DeviceIdentifier, arg.DeviceIdentifier);
				return;
			}
			else if (arg.IsNotKnown())
			{
				// NotKnown/Empty
				ce3.Choice.NotKnown.Empty = null;
				return;
			}
			else if (arg.IsNotRequired())
			{
				// Restricted/Empty
				ce3.Choice.Restricted.Empty = null;
				return;
			}
		}


		/// <summary>
		/// Redirection devices differ from the other overloads. NotRequired maps to the XML
		/// NotRequired choice, not Restricted, and the device comes from the Numberdialed form.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapDeviceID(Ed3.RedirectionDeviceID rd, CSTAp1V3.CSTA_device_identifiers.RedirectionDeviceID arg)
		{
			if (arg == null)
				throw new ArgumentException("MapDeviceID called with empty input");

			if (arg.IsNumberdialed())
			{
				// Numberdialed/AddressMap/*DeviceID
				MapDeviceID_ExtendedD_2_D(rd.Choice.NumberDialed, arg.Numberdialed);
				return;
			}
			else if (arg.IsNotKnown())
			{
				// NotKnown/Empty
				rd.Choice.NotKnown.Empty = null;
				return;
			}
			else if (arg.IsNotRequired())
			{
				// NotRequired/Empty
				rd.Choice.NotRequired.Empty = null;
				return;
			}
		}

		/// <summary>
		/// Flattens each p1 extended device form to a number string plus a TypeOfNumber code. 0 is
		/// a device number, 1 a dialing number, 2–8 are explicit private forms, 9–14 explicit
		/// public forms, 15 and 16 implicit private and public, and 17 Other. The CalledDeviceID
		/// overload of MapDeviceID_CDN uses the same codes. A form not matched leaves dev
		/// unchanged.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapDeviceID_ExtendedD_2_D(Ed3.DeviceID dev, CSTAp1V3.CSTA_device_identifiers.ExtendedDeviceID arg)
		{
			if (arg == null)
				throw new ArgumentException("MapDeviceID called with empty input");

			if (arg.IsDeviceIdentifier())
			{
				if (arg.DeviceIdentifier.IsDeviceNumber())
				{
					// A numeric device number becomes decimal text. MapDeviceID_CDN reads code 0
					// back with Int64.Parse.
					dev.Number = arg.DeviceIdentifier.DeviceNumber.ToString();
					dev.TypeOfNumber = 0;
					return;
				}
				else if (arg.DeviceIdentifier.IsDialingNumber())
				{
					dev.Number = arg.DeviceIdentifier.DialingNumber;
					dev.TypeOfNumber = 1;
					return;
				}
			}
			else if (arg.IsImplicitPublic())
			{
				dev.Number = arg.ImplicitPublic;
				dev.TypeOfNumber = 16;
				return;
			}
			else if (arg.IsExplicitPublic())
			{
				if (arg.ExplicitPublic.IsUnknown())
				{
					dev.Number = arg.ExplicitPublic.Unknown;
					dev.TypeOfNumber = 14;
					return;
				}
				else if (arg.ExplicitPublic.IsInternational())
				{
					dev.Number = arg.ExplicitPublic.International;
					dev.TypeOfNumber = 10;
					return;
				}
				else if (arg.ExplicitPublic.IsNational())
				{
					dev.Number = arg.ExplicitPublic.National;
					dev.TypeOfNumber = 11;
					return;
				}
				else if (arg.ExplicitPublic.IsNetworkspecific())
				{
					dev.Number = arg.ExplicitPublic.Networkspecific;
					dev.TypeOfNumber = 12;
					return;
				}
				else if (arg.ExplicitPublic.IsSubscriber())
				{
					dev.Number = arg.ExplicitPublic.Subscriber;
					dev.TypeOfNumber = 13;
					return;
				}
				else if (arg.ExplicitPublic.IsAbbreviated())
				{
					dev.Number = arg.ExplicitPublic.Abbreviated;
					dev.TypeOfNumber = 9;
					return;
				}
			}
			else if (arg.IsImplicitPrivate())
			{
				dev.Number = arg.ImplicitPrivate;
				dev.TypeOfNumber = 15;
				return;
			}
			else if (arg.IsExplicitPrivate())
			{
				if (arg.ExplicitPrivate.IsUnknown())
				{
					dev.Number = arg.ExplicitPrivate.Unknown;
					dev.TypeOfNumber = 8;
					return;
				}
				else if (arg.ExplicitPrivate.IsLevel3RegionalNumber())
				{
					dev.Number = arg.ExplicitPrivate.Level3RegionalNumber;
					dev.TypeOfNumber = 5;
					return;
				}
				else if (arg.ExplicitPrivate.IsLevel2RegionalNumber())
				{
					dev.Number = arg.ExplicitPrivate.Level2RegionalNumber;
					dev.TypeOfNumber = 4;
					return;
				}
				else if (arg.ExplicitPrivate.IsLevel1RegionalNumber())
				{
					dev.Number = arg.ExplicitPrivate.Level1RegionalNumber;
					dev.TypeOfNumber = 3;
					return;
				}
				else if (arg.ExplicitPrivate.IsPTNSpecificNumber())
				{
					dev.Number = arg.ExplicitPrivate.PTNSpecificNumber;
					dev.TypeOfNumber = 7;
					return;
				}
				else if (arg.ExplicitPrivate.IsLocalNumber())
				{
					dev.Number = arg.ExplicitPrivate.LocalNumber;
					dev.TypeOfNumber = 6;
					return;
				}
				else if (arg.ExplicitPrivate.IsAbbreviated())
				{
					dev.Number = arg.ExplicitPrivate.Abbreviated;
					dev.TypeOfNumber = 2;
					return;
				}
			}
			else if (arg.IsOther())
			{
				// Other is raw bytes, so it travels as hex text under code 17, and MapDeviceID_CDN
				// decodes code 17 with HexStringToByteArray.
				dev.Number =
					Unigone.Asn1RT.Util.ByteArray.ByteArrayToHexString(arg.Other, null, -1);
				dev.TypeOfNumber = 17;
			}
		}

		/// <summary>
		/// Maps a binary connection ID to XML. The call ID becomes hex text with no separator. The
		/// sequence form is used whenever a call is present.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapConnectionID(Ed3.ConnectionID ce, CSTAp1V3.CSTA_call_connection_identifiers.ConnectionID arg)
		{
			// A missing p1 connection still produces an XML connection: the sequence form with an
			// empty call ID and no device.
			if (arg == null)
			{
				ce.SetValue(getDummyConnectionID());
				return;
			}

			Ed3.LocalDeviceID dev = null;

			// With a call ID, the device goes inside the sequence. Without one, a device fills the
			// bare DeviceID choice. With neither, nothing is written.
			if (arg.HasCall())
			{
				// CallID
				ce.Choice.Sequence.CallID = Unigone.Asn1RT.Util.ByteArray.ByteArrayToHexString(arg.Call, "", -1);
				if (arg.HasDevice())
					dev = ce.Choice.Sequence.DeviceID;
			}
			else if (arg.HasDevice())
			{
				dev = ce.Choice.DeviceID;
			}


			if (dev == null)
				return;

			// Device
			if (arg.Device.IsStaticID())
			{
				// Static device IDs use the same codes as device identifiers: 0 for a device
				// number and 1 for a dialing number.
				if (arg.Device.StaticID.IsDeviceNumber())
				{
					dev.Number = arg.Device.StaticID.DeviceNumber.ToString();
					dev.TypeOfNumber = 0;
					return;
				}
				else if (arg.Device.StaticID.IsDialingNumber())
				{
					dev.Number = arg.Device.StaticID.DialingNumber;
					dev.TypeOfNumber = 1;
					return;
				}
			}
			else if (arg.Device.IsDynamicID())
			{
				// Dynamic IDs become hex text under code 2. The XML-to-p1 MapConnectionID overload
				// decodes code 2 as hex. In device identifiers, code 2 means a private abbreviated
				// number instead.
				dev.Number = Unigone.Asn1RT.Util.ByteArray.ByteArrayToHexString(arg.Device.DynamicID, "", -1);
				dev.TypeOfNumber = 2;
			}

		}

		/// <summary>
		/// Used only to fill the XML side when the p1 connection is null, giving a sequence with an
		/// empty call ID.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static Ed3.ConnectionID getDummyConnectionID()
		{
			Ed3.ConnectionID ci = new Ed3.ConnectionID();
			ci.Choice.Sequence.CallID = "";
			return ci;
		}

		/// <summary>
		/// Reverse of the p1-to-XML overload; the p1 target comes first. It throws
		/// ArgumentException on a null XML connection.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapConnectionID(CSTAp1V3.CSTA_call_connection_identifiers.ConnectionID arg, Ed3.ConnectionID ci)
		{
			if (ci == null)
			{
				throw new ArgumentException("MapDeviceID called with empty input");
			}

			Ed3.LocalDeviceID dev;

			// In sequence form, the hex call ID is decoded to bytes and the device is read from
			// inside the sequence. Otherwise only the bare device is used.
			if (ci.Choice.IsSequence())
			{
				// CallID
				arg.Call = Unigone.Asn1RT.Util.ByteArray.HexStringToByteArray(ci.Choice.Sequence.CallID);
				dev = ci.Choice.Sequence.DeviceID;
			}
			else
			{
				dev = ci.Choice.DeviceID;
			}

			// Only codes 2, 0 and 1 are recognised, matching what the p1-to-XML overload writes.
			// Any other code leaves the p1 device unset.
			if (dev.TypeOfNumber == 2)
			{
				arg.Device.DynamicID = Unigone.Asn1RT.Util.ByteArray.HexStringToByteArray(dev.Number);
				return;
			}
			else if (dev.TypeOfNumber == 0)
			{
				// Code 0 text must be a decimal that fits a long. Otherwise Int64.Parse throws
				// FormatException or OverflowException.
				arg.Device.StaticID.DeviceNumber = Int64.Parse(dev.Number);
				return;
			}
			else if (dev.TypeOfNumber == 1)
			{
				arg.Device.StaticID.DialingNumber = dev.Number;
				return;
			}
		}

		/// <summary>
		/// Maps a p1 static device ID to code 0 or 1. A p1 value in neither form leaves ce
		/// unchanged.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapDeviceID(Ed3.DeviceID ce, CSTAp1V3.CSTA_device_identifiers.DeviceID arg)
		{
			if (arg == null)
				throw new ArgumentException("MapDeviceID called with empty input");

			if (arg.IsDeviceNumber())
			{
				// Number/TypeOfNumber
				ce.Number = arg.DeviceNumber.ToString();
				ce.TypeOfNumber = 0;
				return;
			}
			else if (arg.IsDialingNumber())
			{
				// Number/TypeOfNumber
				ce.Number = arg.DialingNumber;
				ce.TypeOfNumber = 1;
			}
		}

		/// <summary>
		/// The parameter order is reversed from the other helpers: arg is the p1 target and ce the
		/// XML source. Only codes 0 and 1 are carried, and any other code leaves arg unset.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapDeviceID_CDN(CSTAp1V3.CSTA_device_identifiers.DeviceID arg, Ed3.DeviceID ce)
		{
			if (ce == null)
				throw new ArgumentException("MapDeviceID called with empty input");

			if (ce.TypeOfNumber == 0)
			{
				arg.DeviceNumber = Int64.Parse(ce.Number);
			}
			else if (ce.TypeOfNumber == 1)
			{
				arg.DialingNumber = ce.Number;
			}
		}

		/// <summary>
		/// Inverse of MapDeviceID_ExtendedD_2_D for all codes 0 to 17. For example, TypeOfNumber 10
		/// writes the number into ExplicitPublic.International, and 17 decodes hex into Other. Any
		/// other code leaves the p1 device empty.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapDeviceID_CDN(CSTAp1V3.CSTA_device_identifiers.CalledDeviceID arg, Ed3.DeviceID ce)
		{
			if (ce == null)
				throw new ArgumentException("MapDeviceID called with empty input");

			if (ce.TypeOfNumber == 0)
			{
				arg.DeviceIdentifier.DeviceIdentifier.DeviceNumber = Int64.Parse(ce.Number);
			}
			else if (ce.TypeOfNumber == 1)
			{
				arg.DeviceIdentifier.DeviceIdentifier.DialingNumber = ce.Number;
			}
			else if (ce.TypeOfNumber == 2)
			{
				arg.DeviceIdentifier.ExplicitPrivate.Abbreviated = ce.Number;
			}
			else if (ce.TypeOfNumber == 3)
			{
				arg.DeviceIdentifier.ExplicitPrivate.Level1RegionalNumber = ce.Number;
			}
			else if (ce.TypeOfNumber == 4)
			{
				arg.DeviceIdentifier.ExplicitPrivate.Level2RegionalNumber = ce.Number;
			}
			else if (ce.TypeOfNumber == 5)
			{
				arg.DeviceIdentifier.ExplicitPrivate.Level3RegionalNumber = ce.Number;
			}
			else if (ce.TypeOfNumber == 6)
			{
				arg.DeviceIdentifier.ExplicitPrivate.LocalNumber = ce.Number;
			}
			else if (ce.TypeOfNumber == 7)
			{
				arg.DeviceIdentifier.ExplicitPrivate.PTNSpecificNumber = ce.Number;
			}
			else if (ce.TypeOfNumber == 8)
			{
				arg.DeviceIdentifier.ExplicitPrivate.Unknown = ce.Number;
			}
			else if (ce.TypeOfNumber == 9)
			{
				arg.DeviceIdentifier.ExplicitPublic.Abbreviated = ce.Number;
			}
			else if (ce.TypeOfNumber == 10)
			{
				arg.DeviceIdentifier.ExplicitPublic.International = ce.Number;
			}
			else if (ce.TypeOfNumber == 11)
			{
				arg.DeviceIdentifier.ExplicitPublic.National = ce.Number;
			}
			else if (ce.TypeOfNumber == 12)
			{
				arg.DeviceIdentifier.ExplicitPublic.Networkspecific = ce.Number;
			}
			else if (ce.TypeOfNumber == 13)
			{
				arg.DeviceIdentifier.ExplicitPublic.Subscriber = ce.Number;
			}
			else if (ce.TypeOfNumber == 14)
			{
				arg.DeviceIdentifier.ExplicitPublic.Unknown = ce.Number;
			}
			else if (ce.TypeOfNumber == 15)
			{
				arg.DeviceIdentifier.ImplicitPrivate = ce.Number;
			}
			else if (ce.TypeOfNumber == 16)
			{
				arg.DeviceIdentifier.ImplicitPublic = ce.Number;
			}
			else if (ce.TypeOfNumber == 17)
			{
				arg.DeviceIdentifier.Other = Unigone.Asn1RT.Util.ByteArray.HexStringToByteArray(ce.Number);
			}
		}

		/// <summary>
		/// Every code from 0 to 17 returns Number unchanged, so the code only decides between the
		/// number and an empty string.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static string MapDeviceID_PrimitiveString(Ed3.DeviceID ce)
		{
			if (ce == null)
				throw new ArgumentException("MapDeviceID called with empty input");

			switch (ce.TypeOfNumber)
			{
				case 0:
					return ce.Number;
				case 1:
					return ce.Number;
				case 2:
					return ce.Number;
				case 3:
					return ce.Number;
				case 4:
					return ce.Number;
				case 5:
					return ce.Number;
				case 6:
					return ce.Number;
				case 7:
					return ce.Number;
				case 8:
					return ce.Number;
				case 9:
					return ce.Number;
				case 10:
					return ce.Number;
				case 11:
					return ce.Number;
				case 12:
					return ce.Number;
				case 13:
					return ce.Number;
				case 14:
					return ce.Number;
				case 15:
					return ce.Number;
				case 16:
					return ce.Number;
				case 17:
					return ce.Number;
			}

			return "";
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTACommonArguments(Ed3.CSTACommonArguments arg,
			CSTAp1V3.CSTA_extension_types.CSTACommonArguments ce)
		{
		}

		/// <summary>
		/// Translates p1 local connection states 0 to 6 to XML codes; for example, p1 2 becomes 0
		/// and p1 0 becomes 5. Any other value returns -1, which callers store as is.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static int MapLocalConnectionState_CSTAp1_2_CSTAp3XML(int lcs)
		{
			switch (lcs)
			{
				case 2:
					return 0;
				case 0:
					return 5;
				case 1:
					return 4;
				case 3:
					return 1;
				case 6:
					return 2;
				case 4:
					return 3;
				case 5:
					return 6;
			}

			return -1;
		}

		/// <summary>
		/// Translates p1 causes 1 to 34 to XML cause codes; for example, 5 becomes 18 and 32
		/// becomes 109. Code 34 and any unlisted value both return 98.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static int MapCause_CSTAp1_2_CSTAp3XML(int c)
		{

			switch (c)
			{
				case 1:
					return 4;
				case 2:
					return 6;
				case 3:
					return 14;
				case 4:
					return 17;
				case 5:
					return 18;
				case 6:
					return 21;
				case 7:
					return 20;
				case 8:
					return 22;
				case 9:
					return 19;
				case 10:
					return 23;
				case 11:
					return 24;
				case 12:
					return 25;
				case 13:
					return 33;
				case 14:
					return 37;
				case 15:
					return 46;
				case 16:
					return 49;
				case 17:
					return 54;
				case 18:
					return 56;
				case 19:
					return 57;
				case 20:
					return 65;
				case 21:
					return 67;
				case 22:
					return 70;
				case 23:
					return 73;
				case 24:
					return 85;
				case 25:
					return 86;
				case 26:
					return 84;
				case 27:
					return 90;
				case 28:
					return 95;
				case 29:
					return 97;
				case 30:
					return 99;
				case 31:
					return 101;
				case 32:
					return 109;
				case 33:
					return 110;
				case 34:
					return 98;

			}

			return 98;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static Ed3.CSTAErrorCode MapCSTAp1UniversalFailure2CSTAp3XML(CSTAp1V3.CSTA_error_definition.UniversalFailure ufP1)
		{
			CSTAp3XMLEd3.Ed3.CSTAErrorCode err = new CSTAp3XMLEd3.Ed3.CSTAErrorCode();

			// A null failure is reported as Operation 135, the same value operational error 4
			// gives.
			if (ufP1 == null)
			{
				err.UniversalFailure.Choice.Operation = 135;
				return err;
			}

			#region Verbose Error Mapping


			// Categories are tested in order and the first match returns. In each category, the
			// default case repeats that category's lowest listed case, so an unknown sub-code
			// still yields a valid value.
			if (ufP1.IsOperationalErrors())
			{
				int opErrCode = ufP1.OperationalErrors;
				switch (opErrCode)
				{
					case 1:
						err.UniversalFailure.Choice.Operation = 41;
						break;
					case 2:
						err.UniversalFailure.Choice.Operation = 168;
						break;
					case 3:
						err.UniversalFailure.Choice.Operation = 192;
						break;
					case 4:
						err.UniversalFailure.Choice.Operation = 135;
						break;
					case 5:
						err.UniversalFailure.Choice.Operation = 67;
						break;
					case 6:
						err.UniversalFailure.Choice.Operation = 65;
						break;
					case 7:
						err.UniversalFailure.Choice.Operation = 86;
						break;
					case 8:
						err.UniversalFailure.Choice.Operation = 150;
						break;
					case 9:
						err.UniversalFailure.Choice.Operation = 143;
						break;
					case 10:
						err.UniversalFailure.Choice.Operation = 144;
						break;
					case 11:
						err.UniversalFailure.Choice.Operation = 59;
						break;
					case 12:
						err.UniversalFailure.Choice.Operation = 79;
						break;
					case 13:
						err.UniversalFailure.Choice.Operation = 69;
						break;
					case 14:
						err.UniversalFailure.Choice.Operation = 75;
						break;
					case 15:
						err.UniversalFailure.Choice.Operation = 83;
						break;
					case 16:
						err.UniversalFailure.Choice.Operation = 54;
						break;
					case 17:
						err.UniversalFailure.Choice.Operation = 73;
						break;
					case 18:
						err.UniversalFailure.Choice.Operation = 107;
						break;
					case 19:
						err.UniversalFailure.Choice.Operation = 180;
						break;
					default:
						err.UniversalFailure.Choice.Operation = 41;
						break;
				}
				return err;
			}

			#endregion

			#region Verbose Error Mapping

			if (ufP1.IsStateErrors())
			{
				int opErrCode = ufP1.StateErrors;
				switch (opErrCode)
				{
					case 1:
						err.UniversalFailure.Choice.StateIncompatibility = 3;
						break;
					case 2:
						err.UniversalFailure.Choice.StateIncompatibility = 17;
						break;
					case 3:
						err.UniversalFailure.Choice.StateIncompatibility = 10;
						break;
					case 4:
						err.UniversalFailure.Choice.StateIncompatibility = 20;
						break;
					case 5:
						err.UniversalFailure.Choice.StateIncompatibility = 25;
						break;
					case 6:
						err.UniversalFailure.Choice.StateIncompatibility = 22;
						break;
					case 7:
						err.UniversalFailure.Choice.StateIncompatibility = 24;
						break;
					case 8:
						err.UniversalFailure.Choice.StateIncompatibility = 21;
						break;
					case 9:
						err.UniversalFailure.Choice.StateIncompatibility = 23;
						break;
					default:
						err.UniversalFailure.Choice.StateIncompatibility = 3;
						break;
				}
				return err;
			}

			#endregion

			#region Verbose Error Mapping

			if (ufP1.IsSystemResourceErrors())
			{
				int opErrCode = ufP1.SystemResourceErrors;
				switch (opErrCode)
				{
					case 1:
						err.UniversalFailure.Choice.SystemResourceAvailibility = 11;
						break;
					case 2:
						err.UniversalFailure.Choice.SystemResourceAvailibility = 13;
						break;
					case 3:
						err.UniversalFailure.Choice.SystemResourceAvailibility = 22;
						break;
					case 4:
						err.UniversalFailure.Choice.SystemResourceAvailibility = 24;
						break;
					case 5:
						err.UniversalFailure.Choice.SystemResourceAvailibility = 14;
						break;
					case 6:
						err.UniversalFailure.Choice.SystemResourceAvailibility = 15;
						break;
					case 7:
						err.UniversalFailure.Choice.SystemResourceAvailibility = 18;
						break;
					case 8:
						err.UniversalFailure.Choice.SystemResourceAvailibility = 7;
						break;
					default:
						err.UniversalFailure.Choice.SystemResourceAvailibility = 11;
						break;
				}
				return err;
			}

			#endregion

			#region Verbose Error Mapping

			if (ufP1.IsSubscribedResourceAvailabilityErrors())
			{
				int opErrCode = ufP1.SubscribedResourceAvailabilityErrors;
				switch (opErrCode)
				{
					case 1:
						err.UniversalFailure.Choice.SubscribedResourceAvailability = 0;
						break;
					case 2:
						err.UniversalFailure.Choice.SubscribedResourceAvailability = 1;
						break;
					case 3:
						err.UniversalFailure.Choice.SubscribedResourceAvailability = 4;
						break;
					case 4:
						err.UniversalFailure.Choice.SubscribedResourceAvailability = 3;
						break;
					default:
						err.UniversalFailure.Choice.SubscribedResourceAvailability = 0;
						break;
				}
					return err;
			}

			#endregion

			#region Verbose Error Mapping

			if (ufP1.IsPerformanceErrors())
			{
				int opErrCode = ufP1.PerformanceErrors;
				switch (opErrCode)
				{
					case 1:
						err.UniversalFailure.Choice.PerformanceManagement = 0;
						break;
					case 2:
						err.UniversalFailure.Choice.PerformanceManagement = 1;
						break;
					default:
						err.UniversalFailure.Choice.PerformanceManagement = 0;
						break;
				}

				return err;
			}

			#endregion

			#region Verbose Error Mapping

			if (ufP1.IsSecurityErrors())
			{
				int opErrCode = ufP1.SecurityErrors;
				switch (opErrCode)
				{
					// Security codes start at 0, and p1 3 and 4 both map to 1.
					case 0:
						err.UniversalFailure.Choice.Security = 0;
						break;
					case 1:
						err.UniversalFailure.Choice.Security = 2;
						break;
					case 2:
						err.UniversalFailure.Choice.Security = 3;
						break;
					case 3:
						err.UniversalFailure.Choice.Security = 1;
						break;
					case 4:
						err.UniversalFailure.Choice.Security = 1;
						break;
					default:
						err.UniversalFailure.Choice.Security = 0;
						break;
				}

				return err;
			}

			#endregion

			#region Verbose Error Mapping

			if (ufP1.IsUnspecifiedErrors())
			{
				// An unspecified p1 error selects the XML Unspecified choice and carries no code.
				err.UniversalFailure.Choice.Unspecified.Empty = null;
				return err;
			}

			#endregion

			#region Verbose Error Mapping

			if (ufP1.IsNonStandardErrors())
			{
				// Non-standard codes become text. For example, code 7 yields "UFError7".
				err.UniversalFailure.Choice.PrivateErrorCode = "UFError" + ufP1.NonStandardErrors.ToString();
				return err;
			}

			#endregion

			// A failure of none of the tested kinds returns an error code with no choice selected.
			return err;
		}

		/// <summary>
		/// Collects dialing numbers of the list's devices other than DN, in list order and with
		/// duplicates kept. DN must not be null because it is compared with DN.Equals. A null list
		/// gives an empty result.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static IList GetConnectionList(string DN,
			CSTAp1V3.CSTA_connection_states.ConnectionList arg)
		{
			IList ret = new ArrayList();

			if (arg == null)
				return ret;

			if (arg.IsCallinformation())
			{
				for (int i = 0; i < arg.Callinformation.Count; i++)
				{
					CSTAp1V3.CSTA_connection_states.CallInfo._element_ tmpci = arg.Callinformation[i];
					
					CSTAp1V3.CSTA_device_identifiers.DeviceID deviceID = null;

					// In call-information form, the static endpoint is preferred. The endpoint
					// connection's static device is used only when there is no static endpoint.
					if (tmpci.HasStaticEndpoint())
						deviceID = tmpci.StaticEndpoint;
					else if (tmpci.Endpoint.HasDevice() && tmpci.Endpoint.Device.IsStaticID())
						deviceID = tmpci.Endpoint.Device.StaticID;
					

					// Device numbers and dynamic IDs are skipped, so only dialing numbers can
					// become candidates.
					if (deviceID != null)
					if (deviceID.IsDialingNumber())
						if (!DN.Equals(deviceID.DialingNumber))
							ret.Add(deviceID.DialingNumber);
				}
			}
			else if (arg.IsConnections())
			{
				for (int i = 0; i < arg.Connections.Count; i++)
				{
					CSTAp1V3.CSTA_connection_states.ConnectionIDList._element_ tmpci = arg.Connections[i];
					CSTAp1V3.CSTA_device_identifiers.DeviceID deviceID = null;

					// In connection-ID form, the only source is each connection's static device.
					if (tmpci.HasDevice() && tmpci.Device.IsStaticID())
						deviceID = tmpci.Device.StaticID;

					if (deviceID != null)
					if (deviceID.IsDialingNumber())
						if (!DN.Equals(deviceID.DialingNumber))
							ret.Add(deviceID.DialingNumber);
				}
			}

			return ret;
		}
	}
}
