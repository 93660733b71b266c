/*
 * Converts CSTA messages between two object models: the XML-style CSTAp3XMLEd3 requests, responses
 * and events, and the ASN.1 CSTAp2V3 arguments, results and event reports. Requests go from XML to
 * CSTAp2 through the public Map...2CSTAp2 methods, and BuildROSp2Argument then wraps the argument
 * in a ROS invoke with an opcode and invoke ID. Results, events and errors go the other way.
 * MapCSTAp2CSTAEventReportArgument2CSTAp3XML looks at the event kind and hands it to a private
 * mapper for that event. All these mappers share helpers for connection IDs, device IDs,
 * connection lists and numeric code tables. Every member is static and the class keeps no state.
 * The helpers fill nested members of target objects that already exist instead of returning new
 * ones, so a target must be constructed before it is passed in.
 */
using System;
using Unigone.Asn1RT.Type;
using Unigone.Asn1RT.Util;
using System.Collections;

namespace SipCSTA
{
	/// <summary>
	/// Implementation of methods to map/translate different versions of CSTAProtocol
	/// </summary>
	public class CSTAp2p3XMLMapper
	{
		#region Methods
		/// <summary>
		/// Construct CSTAp2 request operation argument (Remote_Operations_Generic_ROS_PDUs.ROS) containing RROSInvoke and the operation itself
		/// </summary>
		/// <param name="localOpcode">Local opcode of the operation</param>
		/// <param name="operation">CSTAp2 operation to be conained inside the Remote_Operations_Generic_ROS_PDUs.ROS</param>
		/// <param name="invokeID"> The invoke ID</param>
		/// <returns></returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.ROS BuildROSp2Argument(int localOpcode, Asn1Type operation, long invokeID)
		{
			// The ROS object is created empty and then filled in place. The invoke ID is written
			// through the Present member of the cast InvokeId, and the opcode through the Local
			// member of the cast Code.
			CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.ROS rros = new CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.ROS();
			((CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.InvokeId)rros.Invoke.InvokeId).Present = invokeID;
			((CSTAp2V3.Remote_Operations_Information_Objects.Code)rros.Invoke.Opcode).Local = localOpcode;
			// The caller must pair localOpcode with the matching argument type, for example an
			// AlternateCallArgument with the alternate-call opcode. Nothing here checks that they
			// agree, and the operation object is stored as the invoke argument.
			rros.Invoke.Argument = operation;
			return rros;
		}

		/// <summary>
		/// Map CSTAp3XML AlternateCall to CSTAp2 AlternateCallArgument
		/// </summary>
		/// <param name="acP3"> CSTAp3XML AlternateCall to be mapped to CSTAp2 AlternateCallArgument </param>
		/// <returns> CSTAp2 AlternateCallArgument </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static CSTAp2V3.CSTA_alternate_call.AlternateCallArgument MapCSTAp3XMLAlternateCall2CSTAp2(CSTAp3XMLEd3.Ed3.AlternateCall acP3)
		{
			// The target argument is created first, and its CallsInvolved member is cast to
			// ConnectionDetails so the two connection IDs can be written into its BothCalls
			// branch.
			CSTAp2V3.CSTA_alternate_call.AlternateCallArgument acP2 = new CSTAp2V3.CSTA_alternate_call.AlternateCallArgument();
			
			// The held call goes into BothCalls.HeldCall. MapCSTAp3XMLConnectionId2CSTAp2ConnId
			// throws ArgumentException when the XML connection is null, so the request must carry
			// both calls.
			MapCSTAp3XMLConnectionId2CSTAp2ConnId(((CSTAp2V3.CSTA_device_feature_types.ConnectionDetails)acP2.CallsInvolved).BothCalls.HeldCall, acP3.HeldCall);
			// The active call is mapped the same way, after the held call. Both connections are
			// written into the same BothCalls object, so they end up side by side in the CSTAp2
			// argument.
			MapCSTAp3XMLConnectionId2CSTAp2ConnId(((CSTAp2V3.CSTA_device_feature_types.ConnectionDetails)acP2.CallsInvolved).BothCalls.ActiveCall, acP3.ActiveCall);

			return acP2;
		}

		/// <summary>
		/// Map CSTAp2 AlternateCallResult  to CSTAp3XML AlternateCallResponse
		/// </summary>
		/// <param name="acrP2"> CSTAp2 AlternateCallResult to be mapped to CSTAp3XML AlternateCallResponse</param> 
		/// <returns > CSTAp3XML AlternateCallResponse </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static CSTAp3XMLEd3.Ed3.AlternateCallResponse MapCSTAp2AlternateCallResult2CSTAp3XML(CSTAp2V3.CSTA_alternate_call.AlternateCallResult acrP2)
		{
			// The CSTAp2 result is not read. The reply is a newly constructed
			// AlternateCallResponse with whatever defaults its type gives it.
			CSTAp3XMLEd3.Ed3.AlternateCallResponse acrP3 = new CSTAp3XMLEd3.Ed3.AlternateCallResponse();
			return acrP3;
		}

		/// <summary>
		/// Map CSTAp3XML AnswerCall to CSTAp2 AnswerCallArgument
		/// </summary>
		/// <param name="acP3"> CSTAp3XML AnswerCall to be mapped to CSTAp2 AnswerCallArgument </param>
		/// <returns> CSTAp2 AnswerCallArgument </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static CSTAp2V3.CSTA_answer_call.AnswerCallArgument MapCSTAp3XMLAnswerCall2CSTAp2(CSTAp3XMLEd3.Ed3.AnswerCall acP3)
		{
			// An answer request carries one connection, the call to be answered.
			CSTAp2V3.CSTA_answer_call.AnswerCallArgument acP2 = new CSTAp2V3.CSTA_answer_call.AnswerCallArgument();
			// The CSTAp2 connection is filled in place. The call ID is decoded from the XML hex
			// string, and the device form is chosen by the XML TypeOfNumber: 0, 1 or 2.
			MapCSTAp3XMLConnectionId2CSTAp2ConnId(acP2.CallToBeAnswered, acP3.CallToBeAnswered);
			return acP2;
		}

		/// <summary>
		/// Map CSTAp2 AnswerCallResult  to CSTAp3XML AnswerCallResponse
		/// </summary>
		/// <param name="acrP2"> CSTAp2 AnswerCallResult to be mapped to CSTAp3XML AnswerCallResponse</param> 
		/// <returns > CSTAp3XML AnswerCallResponse </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static CSTAp3XMLEd3.Ed3.AnswerCallResponse MapCSTAp2AnswerCallResult2CSTAp3XML(CSTAp2V3.CSTA_answer_call.AnswerCallResult acrP2)
		{
			// The reply is a fresh AnswerCallResponse, and nothing from the CSTAp2 result is
			// copied into it.
			CSTAp3XMLEd3.Ed3.AnswerCallResponse acrP3 = new CSTAp3XMLEd3.Ed3.AnswerCallResponse();
			return acrP3;
		}

		/// <summary>
		/// Map CSTAp3XML ClearConnection to CSTAp2 ClearConnectionArgument
		/// </summary>
		/// <param name="ccP3"> CSTAp3XML ClearConnection to be mapped to CSTAp2 ClearConnectionArgument </param>
		/// <returns> CSTAp2 ClearConnectionArgument </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static CSTAp2V3.CSTA_clear_connection.ClearConnectionArgument MapCSTAp3XMLClearConnection2CSTAp2(CSTAp3XMLEd3.Ed3.ClearConnection ccP3)
		{
			// A clear-connection request names exactly one connection, the one to drop.
			CSTAp2V3.CSTA_clear_connection.ClearConnectionArgument ccP2 = new CSTAp2V3.CSTA_clear_connection.ClearConnectionArgument();
			// A null ConnectionToBeCleared makes the connection helper throw ArgumentException
			// before the argument is returned.
			MapCSTAp3XMLConnectionId2CSTAp2ConnId(ccP2.ConnectionToBeCleared, ccP3.ConnectionToBeCleared);
			return ccP2;
		}

		/// <summary>
		/// Map CSTAp2 ClearConnectionResult  to CSTAp3XML ClearConnectionResponse
		/// </summary>
		/// <param name="ccrP2"> CSTAp2 ClearConnectionResult to be mapped to CSTAp3XML ClearConnectionResponse</param> 
		/// <returns > CSTAp3XML ClearConnectionResponse </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static CSTAp3XMLEd3.Ed3.ClearConnectionResponse MapCSTAp2ClearConnectionResult2CSTAp3XML(CSTAp2V3.CSTA_clear_connection.ClearConnectionResult ccrP2)
		{
			// The reply is a fresh ClearConnectionResponse, and the CSTAp2 result is not
			// consulted.
			CSTAp3XMLEd3.Ed3.ClearConnectionResponse ccrP3 = new CSTAp3XMLEd3.Ed3.ClearConnectionResponse();
			return ccrP3;
		}

		/// <summary>
		/// Map CSTAp3XML ConferenceCall to CSTAp2 ConferenceCallArgument
		/// </summary>
		/// <param name="ccP3"> CSTAp3XML ConferenceCall to be mapped to CSTAp2 ConferenceCallArgument </param>
		/// <returns> CSTAp2 ConferenceCallArgument </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static CSTAp2V3.CSTA_conference_call.ConferenceCallArgument MapCSTAp3XMLConferenceCall2CSTAp2(CSTAp3XMLEd3.Ed3.ConferenceCall ccP3)
		{
			// A conference request joins a held call and an active call. Both go into the
			// BothCalls branch of CallsInvolved, as in the alternate-call mapping.
			CSTAp2V3.CSTA_conference_call.ConferenceCallArgument ccP2 = new CSTAp2V3.CSTA_conference_call.ConferenceCallArgument();
			// The held call is written first. Each call needs a non-null XML ConnectionID, or the
			// helper throws ArgumentException.
			MapCSTAp3XMLConnectionId2CSTAp2ConnId(((CSTAp2V3.CSTA_device_feature_types.ConnectionDetails)ccP2.CallsInvolved).BothCalls.HeldCall, ccP3.HeldCall);
			// The active call fills the second slot of the same BothCalls object.
			MapCSTAp3XMLConnectionId2CSTAp2ConnId(((CSTAp2V3.CSTA_device_feature_types.ConnectionDetails)ccP2.CallsInvolved).BothCalls.ActiveCall, ccP3.ActiveCall);
			return ccP2;
		}

		/// <summary>
		/// Map CSTAp2 ConferenceCallResult  to CSTAp3XML ConferenceCallResponse
		/// </summary>
		/// <param name="ccrP2"> CSTAp2 ConferenceCallResult to be mapped to CSTAp3XML ConferenceCallResponse</param> 
		/// <returns > CSTAp3XML ConferenceCallResponse </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static CSTAp3XMLEd3.Ed3.ConferenceCallResponse MapCSTAp2ConferenceCallResult2CSTAp3XML(CSTAp2V3.CSTA_conference_call.ConferenceCallResult ccrP2)
		{
			// Unlike most result mappers, the conference result carries data back: the new
			// conference connection and the list of connections in it.
			CSTAp3XMLEd3.Ed3.ConferenceCallResponse ccrP3 = new CSTAp3XMLEd3.Ed3.ConferenceCallResponse();
			// If the CSTAp2 ConferenceCall is null, the helper stores a new ConnectionID whose
			// CallID is the empty string, so the response field is never left unset.
			MapCSTAp2ConnId2CSTAp3XMLConnId(ccrP3.ConferenceCall, ccrP2.ConferenceCall);
			// A null CSTAp2 connection list leaves the XML list untouched. Otherwise each CSTAp2
			// element is appended to the XML list as one item, in the same order.
			MapCSTAp2ConnList2CSTAp3XMLConnList(ccrP3.Connections, ccrP2.Connections);
			return ccrP3;
		}

		/// <summary>
		/// Map CSTAp3XML ConsultationCall to CSTAp2 ConsultationCallArgument
		/// </summary>
		/// <param name="ccP3"> CSTAp3XML ConsultationCall to be mapped to CSTAp2 ConsultationCallArgument </param>
		/// <returns> CSTAp2 ConsultationCallArgument </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static CSTAp2V3.CSTA_consultation_call.ConsultationCallArgument MapCSTAp3XMLConsultationCall2CSTAp2(CSTAp3XMLEd3.Ed3.ConsultationCall ccP3)
		{
			// A consultation request carries the existing call, the device to consult and three
			// optional fields, copied only when the XML request has them.
			CSTAp2V3.CSTA_consultation_call.ConsultationCallArgument ccP2 = new CSTAp2V3.CSTA_consultation_call.ConsultationCallArgument();
			// The existing call is mapped in place. A null XML connection throws
			// ArgumentException.
			MapCSTAp3XMLConnectionId2CSTAp2ConnId(ccP2.ExistingCall, ccP3.ExistingCall);
			// The consulted device uses the wide called-device mapper, which handles TypeOfNumber
			// 0 through 17. For example, 10 with Number "123" sets ExplicitPublic.International to
			// "123". Any other value leaves the device unset.
			MapCSTAp3XMLDeviceId2CSTAp2CalledDevId(ccP2.ConsultedDevice, ccP3.ConsultedDevice);
			// Account and auth codes are copied only when present, so an absent XML field leaves
			// the matching CSTAp2 optional field unset rather than empty.
			if (ccP3.HasAccountCode()) ccP2.AccountCode = ccP3.AccountCode;
			if (ccP3.HasAuthCode()) ccP2.AuthCode = ccP3.AuthCode;
			// Correlator data is read from the String alternative of CorrelatorData_1. Elsewhere
			// in this class that alternative is set from a raw byte array, so it carries octets
			// rather than text.
			if (ccP3.HasCorrelatorData()) ccP2.CorrelatorData = ((CSTAp3XMLEd3.Ed3.CorrelatorData_1)ccP3.CorrelatorData).Choice.String;
			return ccP2;
		}

		/// <summary>
		/// Map CSTAp2 ConsultationCallResult  to CSTAp3XML ConsultationCallResponse
		/// </summary>
		/// <param name="ccrP2"> CSTAp2 ConsultationCallResult to be mapped to CSTAp3XML ConsultationCallResponse</param> 
		/// <returns > CSTAp3XML ConsultationCallResponse </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static CSTAp3XMLEd3.Ed3.ConsultationCallResponse MapCSTAp2ConsultationCallResult2CSTAp3XML(CSTAp2V3.CSTA_consultation_call.ConsultationCallResult ccrP2)
		{
			// The consultation result returns the call that the consultation started.
			CSTAp3XMLEd3.Ed3.ConsultationCallResponse ccrP3 = new CSTAp3XMLEd3.Ed3.ConsultationCallResponse();
			// If the CSTAp2 InitiatedCall is null, the response still gets a ConnectionID, with an
			// empty CallID.
			MapCSTAp2ConnId2CSTAp3XMLConnId(ccrP3.InitiatedCall, ccrP2.InitiatedCall);
			return ccrP3;
		}

		/// <summary>
		/// Map CSTAp3XML DeflectCall to CSTAp2 DivertCallArgument
		/// </summary>
		/// <param name="dcP3"> CSTAp3XML DeflectCall to be mapped to CSTAp2 DivertCallArgument </param>
		/// <returns> CSTAp2 DivertCallArgument </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static CSTAp2V3.CSTA_divert_call.DivertCallArgument MapCSTAp3XMLDeflectCall2CSTAp2(CSTAp3XMLEd3.Ed3.DeflectCall dcP3)
		{
			// An XML DeflectCall is expressed in CSTAp2 as a divert-call argument. Both fields go
			// into the Deflect alternative of the cast DivertInfo.
			CSTAp2V3.CSTA_divert_call.DivertCallArgument dcP2 = new CSTAp2V3.CSTA_divert_call.DivertCallArgument();
		    // The call to divert is mapped first. A null XML connection throws ArgumentException.
		    MapCSTAp3XMLConnectionId2CSTAp2ConnId(((CSTAp2V3.CSTA_device_feature_types.DivertInfo)dcP2.DivertInfo).Deflect.CallToBeDiverted, dcP3.CallToBeDiverted);
			// The new destination uses the wide called-device mapper. Its TypeOfNumber picks which
			// CSTAp2 identifier alternative receives the Number string.
			MapCSTAp3XMLDeviceId2CSTAp2CalledDevId(((CSTAp2V3.CSTA_device_feature_types.DivertInfo)dcP2.DivertInfo).Deflect.NewDestination, dcP3.NewDestination);
			return dcP2;
		}

	    /// <summary>
        /// Map CSTAp2 DivertCallResult  to CSTAp3XML DeflectCallResponse
        /// </summary>
        /// <param name="dcrP2"> CSTAp2 DivertCallResult to be mapped to CSTAp3XML DeflectCallResponse</param> 
        /// <returns > CSTAp3XML DeflectCallResponse </returns>
	    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	    public static CSTAp3XMLEd3.Ed3.DeflectCallResponse MapCSTAp2DivertCallResult2CSTAp3XML(CSTAp2V3.CSTA_divert_call.DivertCallResult dcrP2)
		{
			// The reply is a fresh DeflectCallResponse, and the CSTAp2 result is not read.
			CSTAp3XMLEd3.Ed3.DeflectCallResponse dcrP3 = new CSTAp3XMLEd3.Ed3.DeflectCallResponse();
			return dcrP3;
		}

		/// <summary>
		/// Map CSTAp3XML HoldCall to CSTAp2 HoldCallArgument
		/// </summary>
		/// <param name="hcP3"> CSTAp3XML HoldCall to be mapped to CSTAp2 HoldCallArgument </param>
		/// <returns> CSTAp2 HoldCallArgument </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static CSTAp2V3.CSTA_hold_call.HoldCallArgument MapCSTAp3XMLHoldCall2CSTAp2(CSTAp3XMLEd3.Ed3.HoldCall hcP3)
		{
			// A hold request carries only the connection to put on hold.
			CSTAp2V3.CSTA_hold_call.HoldCallArgument hcP2 = new CSTAp2V3.CSTA_hold_call.HoldCallArgument();
			// The XML connection is copied into the CSTAp2 CallToBeHeld in place. A null value
			// throws ArgumentException.
			MapCSTAp3XMLConnectionId2CSTAp2ConnId(hcP2.CallToBeHeld, hcP3.CallToBeHeld);
			return hcP2;
		}

		/// <summary>
		/// Map CSTAp2 HoldCallResult  to CSTAp3XML HoldCallResponse
		/// </summary>
		/// <param name="hcrP2"> CSTAp2 HoldCallResult to be mapped to CSTAp3XML HoldCallResponse</param> 
		/// <returns > CSTAp3XML HoldCallResponse </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static CSTAp3XMLEd3.Ed3.HoldCallResponse MapCSTAp2HoldCallResult2CSTAp3XML(CSTAp2V3.CSTA_hold_call.HoldCallResult hcrP2)
		{
			// The reply is a fresh HoldCallResponse with no copied content.
			CSTAp3XMLEd3.Ed3.HoldCallResponse hcrP3 = new CSTAp3XMLEd3.Ed3.HoldCallResponse();
			return hcrP3;
		}

		/// <summary>
		/// Map CSTAp3XML MakeCall to CSTAp2 MakeCallArgument
		/// </summary>
		/// <param name="mcP3"> CSTAp3XML MakeCall to be mapped to CSTAp2 MakeCallArgument </param>
		/// <returns> CSTAp2 MakeCallArgument </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static CSTAp2V3.CSTA_make_call.MakeCallArgument MapCSTAp3XMLMakeCall2CSTAp2(CSTAp3XMLEd3.Ed3.MakeCall mcP3)
		{
			// A make-call request maps the calling device, the called number and optional
			// correlator data.
			CSTAp2V3.CSTA_make_call.MakeCallArgument mcP2 = new CSTAp2V3.CSTA_make_call.MakeCallArgument();
			// The calling device uses the narrow mapper, which writes only for TypeOfNumber 0,
			// parsed as a 64-bit number, or 1, copied as a dialing string. Other codes leave
			// CallingDevice unset.
			MapCSTAp3XMLDeviceId2CSTAp2DevId(mcP2.CallingDevice, mcP3.CallingDevice);
			// The called number uses the wide mapper, so any TypeOfNumber from 0 to 17 is carried
			// over.
			MapCSTAp3XMLDeviceId2CSTAp2CalledDevId(mcP2.CalledDirectoryNumber, mcP3.CalledDirectoryNumber);
			// Correlator data is copied as the raw String alternative only when the XML request
			// has it.
			if (mcP3.HasCorrelatorData()) mcP2.CorrelatorData = ((CSTAp3XMLEd3.Ed3.CorrelatorData_1)mcP3.CorrelatorData).Choice.String;
			return mcP2;
		}

		/// <summary>
		/// Map CSTAp2 MakeCallResult  to CSTAp3XML MakeCallResponse
		/// </summary>
		/// <param name="mcrP2"> CSTAp2 MakeCallResult to be mapped to CSTAp3XML MakeCallResponse</param> 
		/// <returns > CSTAp3XML MakeCallResponse </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static CSTAp3XMLEd3.Ed3.MakeCallResponse MapCSTAp2MakeCallResult2CSTAp3XML(CSTAp2V3.CSTA_make_call.MakeCallResult mcrP2)
		{
			// The make-call result is turned into a response that carries the new call's
			// connection.
			CSTAp3XMLEd3.Ed3.MakeCallResponse mcrP3 = new CSTAp3XMLEd3.Ed3.MakeCallResponse();
			// The CSTAp2 InitiatedCall is written into the response's CallingDevice member, which
			// is a connection ID here. A null InitiatedCall gives a connection with an empty
			// CallID.
			MapCSTAp2ConnId2CSTAp3XMLConnId(mcrP3.CallingDevice, mcrP2.InitiatedCall);
			return mcrP3;
		}

		/// <summary>
		/// Map CSTAp3XML MonitorStart to CSTAp2 MonitorStartArgument
		/// </summary>
		/// <param name="msP3"> CSTAp3XML MonitorStart to be mapped to CSTAp2 MonitorStartArgument </param>
		/// <returns> CSTAp2 MonitorStartArgument </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static CSTAp2V3.CSTA_monitor_start.MonitorStartArgument MapCSTAp3XMLMonitorStart2CSTAp2(CSTAp3XMLEd3.Ed3.MonitorStart msP3)
		{
			// Only a device-object monitor target is handled. The XML MonitorObject is cast to
			// reach Choice.DeviceObject, its Number becomes the CSTAp2 DialingNumber, and the XML
			// TypeOfNumber is ignored.
			CSTAp2V3.CSTA_monitor_start.MonitorStartArgument msP2 = new CSTAp2V3.CSTA_monitor_start.MonitorStartArgument();
			((CSTAp2V3.CSTA_device_identifiers.DeviceID)((CSTAp2V3.CSTA_switching_function_objects.CSTAObject)msP2.MonitorObject).Device).DialingNumber = ((CSTAp3XMLEd3.Ed3.DeviceID)((CSTAp3XMLEd3.Ed3.MonitorObject)msP3.MonitorObject).Choice.DeviceObject).Number;
			return msP2;
		}

		/// <summary>
		/// Map CSTAp2 MonitorStartResult  to CSTAp3XML MonitorStartResponse
		/// </summary>
		/// <param name="msrP2"> CSTAp2 MonitorStartResult to be mapped to CSTAp3XML MonitorStartResponse</param> 
		/// <returns > CSTAp3XML MonitorStartResponse </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static CSTAp3XMLEd3.Ed3.MonitorStartResponse MapCSTAp2MonitorStartResult2CSTAp3XML(CSTAp2V3.CSTA_monitor_start.MonitorStartResult msrP2)
		{
			// The monitor-start result supplies the cross-reference ID that later events and
			// MonitorStop use.
			CSTAp3XMLEd3.Ed3.MonitorStartResponse msrP3 = new CSTAp3XMLEd3.Ed3.MonitorStartResponse();
			// The CSTAp2 identifier is a byte array and is rendered as a hex string with
			// ByteArrayToHexString. Event mapping renders event cross-references the same way, so
			// the XML client sees matching IDs.
			msrP3.MonitorCrossRefID = ByteArray.ByteArrayToHexString(msrP2.CrossRefIdentifier, "", -1);
			return msrP3;
		}

		/// <summary>
		/// Map CSTAp3XML MonitorStop to CSTAp2 MonitorStopArgument
		/// </summary>
		/// <param name="msP3"> CSTAp3XML MonitorStop to be mapped to CSTAp2 MonitorStopArgument </param>
		/// <returns> CSTAp2 MonitorStopArgument </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static CSTAp2V3.CSTA_monitor_stop.MonitorStopArgument MapCSTAp3XMLMonitorStop2CSTAp2(CSTAp3XMLEd3.Ed3.MonitorStop msP3)
		{
			// Monitor stop reverses the monitor-start conversion.
			CSTAp2V3.CSTA_monitor_stop.MonitorStopArgument msP2 = new CSTAp2V3.CSTA_monitor_stop.MonitorStopArgument();
			// The XML MonitorCrossRefID is turned back into bytes with HexStringToByteArray, the
			// counterpart helper to the one used when the monitor started.
			msP2.CrossRefIdentifier = ByteArray.HexStringToByteArray(msP3.MonitorCrossRefID);
			return msP2;
		}

		/// <summary>
		/// Map CSTAp2 MonitorStopResult  to CSTAp3XML MonitorStopResponse
		/// </summary>
		/// <param name="msrP2"> CSTAp2 MonitorStopResult to be mapped to CSTAp3XML MonitorStopResponse</param> 
		/// <returns > CSTAp3XML MonitorStopResponse </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static CSTAp3XMLEd3.Ed3.MonitorStopResponse MapCSTAp2MonitorStopResult2CSTAp3XML(CSTAp2V3.CSTA_monitor_stop.MonitorStopResult msrP2)
		{
			// The reply is a fresh MonitorStopResponse, and the CSTAp2 result is not read.
			CSTAp3XMLEd3.Ed3.MonitorStopResponse msrP3 = new CSTAp3XMLEd3.Ed3.MonitorStopResponse();
			return msrP3;
		}

		/// <summary>
		/// Map CSTAp3XML ReconnectCall to CSTAp2 ReconnectCallArgument
		/// </summary>
		/// <param name="rcP3"> CSTAp3XML ReconnectCall to be mapped to CSTAp2 ReconnectCallArgument </param>
		/// <returns> CSTAp2 ReconnectCallArgument </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static CSTAp2V3.CSTA_reconnect_call.ReconnectCallArgument MapCSTAp3XMLReconnectCall2CSTAp2(CSTAp3XMLEd3.Ed3.ReconnectCall rcP3)
		{
			// Reconnect uses the same held-call and active-call pair as alternate and conference.
			// Here the pair goes into the BothCalls branch of ReconnectInfo.
			CSTAp2V3.CSTA_reconnect_call.ReconnectCallArgument rcP2 = new CSTAp2V3.CSTA_reconnect_call.ReconnectCallArgument();
			// The held call is written first. A null XML connection throws ArgumentException.
			MapCSTAp3XMLConnectionId2CSTAp2ConnId(((CSTAp2V3.CSTA_device_feature_types.ConnectionDetails)rcP2.ReconnectInfo).BothCalls.HeldCall, rcP3.HeldCall);
			// The active call fills the other slot of the same BothCalls object.
			MapCSTAp3XMLConnectionId2CSTAp2ConnId(((CSTAp2V3.CSTA_device_feature_types.ConnectionDetails)rcP2.ReconnectInfo).BothCalls.ActiveCall, rcP3.ActiveCall);
			return rcP2;
		}

		/// <summary>
		/// Map CSTAp2 ReconnectCallResult  to CSTAp3XML ReconnectCallResponse
		/// </summary>
		/// <param name="rcrP2"> CSTAp2 ReconnectCallResult to be mapped to CSTAp3XML ReconnectCallResponse</param> 
		/// <returns > CSTAp3XML ReconnectCallResponse </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static CSTAp3XMLEd3.Ed3.ReconnectCallResponse MapCSTAp2ReconnectCallResult2CSTAp3XML(CSTAp2V3.CSTA_reconnect_call.ReconnectCallResult rcrP2)
		{
			// The reply is a fresh ReconnectCallResponse with nothing copied from CSTAp2.
			CSTAp3XMLEd3.Ed3.ReconnectCallResponse rcrP3 = new CSTAp3XMLEd3.Ed3.ReconnectCallResponse();
			return rcrP3;
		}

		/// <summary>
		/// Map CSTAp3XML RetrieveCall to CSTAp2 RetrieveCallArgument
		/// </summary>
		/// <param name="rcP3"> CSTAp3XML RetrieveCall to be mapped to CSTAp2 RetrieveCallArgument </param>
		/// <returns> CSTAp2 RetrieveCallArgument </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static CSTAp2V3.CSTA_retrieve_call.RetrieveCallArgument MapCSTAp3XMLRetrieveCall2CSTAp2(CSTAp3XMLEd3.Ed3.RetrieveCall rcP3)
		{
			// A retrieve request names only the held connection to take back.
			CSTAp2V3.CSTA_retrieve_call.RetrieveCallArgument rcP2 = new CSTAp2V3.CSTA_retrieve_call.RetrieveCallArgument();
			// The connection is filled in place. The call ID comes from hex, and the device form
			// is chosen by TypeOfNumber 0, 1 or 2.
			MapCSTAp3XMLConnectionId2CSTAp2ConnId(rcP2.CallToBeRetrieved, rcP3.CallToBeRetrieved);
		    return rcP2;
		}

		/// <summary>
		/// Map CSTAp2 RetrieveCallResult  to CSTAp3XML RetrieveCallResponse
		/// </summary>
		/// <param name="rcrP2"> CSTAp2 RetrieveCallResult to be mapped to CSTAp3XML RetrieveCallResponse</param> 
		/// <returns > CSTAp3XML RetrieveCallResponse </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static CSTAp3XMLEd3.Ed3.RetrieveCallResponse MapCSTAp2RetrieveCallResult2CSTAp3XML(CSTAp2V3.CSTA_retrieve_call.RetrieveCallResult rcrP2)
		{
			// The reply is a fresh RetrieveCallResponse, and the CSTAp2 result is ignored.
			CSTAp3XMLEd3.Ed3.RetrieveCallResponse rcrP3 = new CSTAp3XMLEd3.Ed3.RetrieveCallResponse();
			return rcrP3;
		}

		/// <summary>
		/// Map CSTAp3XML SetForwarding to CSTAp2 SetFeatureArgument
		/// </summary>
		/// <param name="sfP3"> CSTAp3XML SetForwarding to be mapped to CSTAp2 SetFeatureArgument </param>
		/// <returns> CSTAp2 SetFeatureArgument </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static CSTAp2V3.CSTA_set_feature.SetFeatureArgument MapCSTAp3XMLSetForwarding2CSTAp2(CSTAp3XMLEd3.Ed3.SetForwarding sfP3)
		{
			// XML SetForwarding becomes a CSTAp2 set-feature argument. Depending on the XML
			// forwarding type, either the do-not-disturb flag or a forward parameter is set.
			CSTAp2V3.CSTA_set_feature.SetFeatureArgument sfP2 = new CSTAp2V3.CSTA_set_feature.SetFeatureArgument();
			// The device uses the narrow mapper, so only TypeOfNumber 0 or 1 reaches the CSTAp2
			// DeviceID.
			MapCSTAp3XMLDeviceId2CSTAp2DevId(sfP2.Device, sfP3.Device);
			// XML forwarding types 3, 4 and 5 are all carried as the do-not-disturb flag, taken
			// from ActivateForward. Each other listed type maps to a pair of CSTAp2 ForwardingType
			// codes: the first when activating and the second when deactivating. The pairs here
			// are the exact inverse of MapCSTAp2ForwardingEvent2CSTAp3XML, so both tables must be
			// changed together. Types not listed set no feature.
			if (sfP3.ForwardingType == 3 || sfP3.ForwardingType == 4 || sfP3.ForwardingType == 5)
			{
				((CSTAp2V3.CSTA_device_feature_types.SetDeviceFeature)sfP2.Feature).DoNotDisturbOn = sfP3.ActivateForward;
			}
			else if (sfP3.ForwardingType == 0)
			{
				// XML type 0 gives CSTAp2 code 2 when ActivateForward is true and 3 when it is
				// false. The forwarding event maps 2 back to type 0 with ForwardStatus true.
				if (sfP3.ActivateForward)
					((CSTAp2V3.CSTA_device_feature_types.ForwardParameter)((CSTAp2V3.CSTA_device_feature_types.SetDeviceFeature)sfP2.Feature).Forward).ForwardingType = 2;
				else
					((CSTAp2V3.CSTA_device_feature_types.ForwardParameter)((CSTAp2V3.CSTA_device_feature_types.SetDeviceFeature)sfP2.Feature).Forward).ForwardingType = 3;
			}
			else if (sfP3.ForwardingType == 1)
			{
				// XML type 1 gives code 8 to activate or 9 to deactivate. The event mapper turns 8
				// back into type 1, status true, and 9 into type 1, status false.
				if (sfP3.ActivateForward)
					((CSTAp2V3.CSTA_device_feature_types.ForwardParameter)((CSTAp2V3.CSTA_device_feature_types.SetDeviceFeature)sfP2.Feature).Forward).ForwardingType = 8;
				else
					((CSTAp2V3.CSTA_device_feature_types.ForwardParameter)((CSTAp2V3.CSTA_device_feature_types.SetDeviceFeature)sfP2.Feature).Forward).ForwardingType = 9;
			}
			else if (sfP3.ForwardingType == 2)
			{
				// XML type 2 gives code 6 to activate or 7 to deactivate, matching the event
				// mapper's 6 and 7 branches.
				if (sfP3.ActivateForward)
					((CSTAp2V3.CSTA_device_feature_types.ForwardParameter)((CSTAp2V3.CSTA_device_feature_types.SetDeviceFeature)sfP2.Feature).Forward).ForwardingType = 6;
				else
					((CSTAp2V3.CSTA_device_feature_types.ForwardParameter)((CSTAp2V3.CSTA_device_feature_types.SetDeviceFeature)sfP2.Feature).Forward).ForwardingType = 7;
			}
			else if (sfP3.ForwardingType == 8)
			{
				// XML type 8 gives the lowest pair, 0 to activate and 1 to deactivate. The event
				// mapper reads 0 and 1 back as type 8.
				if (sfP3.ActivateForward)
					((CSTAp2V3.CSTA_device_feature_types.ForwardParameter)((CSTAp2V3.CSTA_device_feature_types.SetDeviceFeature)sfP2.Feature).Forward).ForwardingType = 0;
				else
					((CSTAp2V3.CSTA_device_feature_types.ForwardParameter)((CSTAp2V3.CSTA_device_feature_types.SetDeviceFeature)sfP2.Feature).Forward).ForwardingType = 1;
			}
			else if (sfP3.ForwardingType == 6)
			{
				// XML type 6 gives 16 to activate or 17 to deactivate.
				if (sfP3.ActivateForward)
					((CSTAp2V3.CSTA_device_feature_types.ForwardParameter)((CSTAp2V3.CSTA_device_feature_types.SetDeviceFeature)sfP2.Feature).Forward).ForwardingType = 16;
				else
					((CSTAp2V3.CSTA_device_feature_types.ForwardParameter)((CSTAp2V3.CSTA_device_feature_types.SetDeviceFeature)sfP2.Feature).Forward).ForwardingType = 17;
			}
			else if (sfP3.ForwardingType == 7)
			{
				// XML type 7 gives 14 to activate or 15 to deactivate.
				if (sfP3.ActivateForward)
					((CSTAp2V3.CSTA_device_feature_types.ForwardParameter)((CSTAp2V3.CSTA_device_feature_types.SetDeviceFeature)sfP2.Feature).Forward).ForwardingType = 14;
				else
					((CSTAp2V3.CSTA_device_feature_types.ForwardParameter)((CSTAp2V3.CSTA_device_feature_types.SetDeviceFeature)sfP2.Feature).Forward).ForwardingType = 15;
			}
			else if (sfP3.ForwardingType == 9)
			{
				// XML type 9 gives 4 to activate or 5 to deactivate.
				if (sfP3.ActivateForward)
					((CSTAp2V3.CSTA_device_feature_types.ForwardParameter)((CSTAp2V3.CSTA_device_feature_types.SetDeviceFeature)sfP2.Feature).Forward).ForwardingType = 4;
				else
					((CSTAp2V3.CSTA_device_feature_types.ForwardParameter)((CSTAp2V3.CSTA_device_feature_types.SetDeviceFeature)sfP2.Feature).Forward).ForwardingType = 5;
			}
			else if (sfP3.ForwardingType == 10)
			{
				// XML type 10 gives 12 to activate or 13 to deactivate.
				if (sfP3.ActivateForward)
					((CSTAp2V3.CSTA_device_feature_types.ForwardParameter)((CSTAp2V3.CSTA_device_feature_types.SetDeviceFeature)sfP2.Feature).Forward).ForwardingType = 12;
				else
					((CSTAp2V3.CSTA_device_feature_types.ForwardParameter)((CSTAp2V3.CSTA_device_feature_types.SetDeviceFeature)sfP2.Feature).Forward).ForwardingType = 13;
			}
			else if (sfP3.ForwardingType == 11)
			{
				// XML type 11 gives 10 to activate or 11 to deactivate. For example, type 11 with
				// ActivateForward false yields 11, which the event mapper reads back as type 11,
				// status false.
				if (sfP3.ActivateForward)
					((CSTAp2V3.CSTA_device_feature_types.ForwardParameter)((CSTAp2V3.CSTA_device_feature_types.SetDeviceFeature)sfP2.Feature).Forward).ForwardingType = 10;
				else
					((CSTAp2V3.CSTA_device_feature_types.ForwardParameter)((CSTAp2V3.CSTA_device_feature_types.SetDeviceFeature)sfP2.Feature).Forward).ForwardingType = 11;
			}
			// ForwardDN is copied whenever the XML request carries one, whichever type branch ran
			// above. MapCSTAp3XMLDeviceId2String returns the Number for TypeOfNumber 0 to 17 and
			// an empty string for any other code.
			if (sfP3.HasForwardDN())
				((CSTAp2V3.CSTA_device_feature_types.ForwardParameter)((CSTAp2V3.CSTA_device_feature_types.SetDeviceFeature)sfP2.Feature).Forward).ForwardDN = MapCSTAp3XMLDeviceId2String(sfP3.ForwardDN);
		    // The argument is returned with Feature holding whichever alternative the branches
		    // above wrote.
		    return sfP2;
		}

	    /// <summary>
        /// Map CSTAp2 SetFeatureResult  to CSTAp3XML SetForwardingResponse
        /// </summary>
        /// <param name="sfrP2"> CSTAp2 SetFeatureResult to be mapped to CSTAp3XML SetForwardingResponse</param> 
        /// <returns > CSTAp3XML SetForwardingResponse </returns>
	    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	    public static CSTAp3XMLEd3.Ed3.SetForwardingResponse MapCSTAp2SetFeatureForwardResult2CSTAp3XML(CSTAp2V3.CSTA_set_feature.SetFeatureResult sfrP2)
		{
			// The reply is a fresh SetForwardingResponse, and the CSTAp2 result is not read.
			CSTAp3XMLEd3.Ed3.SetForwardingResponse sfrP3 = new CSTAp3XMLEd3.Ed3.SetForwardingResponse();
			return sfrP3;
		}

		/// <summary>
		/// Map CSTAp3XML TransferCall to CSTAp2 TransferCallArgument
		/// </summary>
		/// <param name="tcP3"> CSTAp3XML TransferCall to be mapped to CSTAp2 TransferCallArgument </param>
		/// <returns> CSTAp2 TransferCallArgument </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static CSTAp2V3.CSTA_transfer_call.TransferCallArgument MapCSTAp3XMLTransferCall2CSTAp2(CSTAp3XMLEd3.Ed3.TransferCall tcP3)
		{
			// A transfer request carries a held call and an active call. Both go into the
			// BothCalls branch of TransferInfo.
			CSTAp2V3.CSTA_transfer_call.TransferCallArgument tcP2 = new CSTAp2V3.CSTA_transfer_call.TransferCallArgument();
			// The held call is written first. A null XML connection throws ArgumentException.
			MapCSTAp3XMLConnectionId2CSTAp2ConnId(((CSTAp2V3.CSTA_device_feature_types.ConnectionDetails)tcP2.TransferInfo).BothCalls.HeldCall, tcP3.HeldCall);
			// The active call fills the second slot of the same BothCalls object.
			MapCSTAp3XMLConnectionId2CSTAp2ConnId(((CSTAp2V3.CSTA_device_feature_types.ConnectionDetails)tcP2.TransferInfo).BothCalls.ActiveCall, tcP3.ActiveCall);
			return tcP2;
		}

		/// <summary>
		/// Map CSTAp2 TransferCallResult  to CSTAp3XML TransferCallResponse
		/// </summary>
		/// <param name="tcrP2"> CSTAp2 TransferCallResult to be mapped to CSTAp3XML TransferCallResponse</param> 
		/// <returns > CSTAp3XML TransferCallResponse </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static CSTAp3XMLEd3.Ed3.TransferCallResponse MapCSTAp2TransferCallResult2CSTAp3XML(CSTAp2V3.CSTA_transfer_call.TransferCallResult tcrP2)
		{
			// The transfer result returns the resulting call and the connections that took part.
			CSTAp3XMLEd3.Ed3.TransferCallResponse tcrP3 = new CSTAp3XMLEd3.Ed3.TransferCallResponse();
			// A null CSTAp2 TransferredCall still produces an XML ConnectionID, with an empty
			// CallID.
			MapCSTAp2ConnId2CSTAp3XMLConnId(tcrP3.TransferredCall, tcrP2.TransferredCall);
			// Connection list items are appended in CSTAp2 order. A null list leaves the XML list
			// as it was.
			MapCSTAp2ConnList2CSTAp3XMLConnList(tcrP3.Connections, tcrP2.Connections);
			return tcrP3;
		}

		/// <summary>
		/// Map CSTAp3XML TransferCall to CSTAp2 SingleStepTransArgument
		/// </summary>
		/// <param name="sstcP3"> CSTAp3XML TransferCall to be mapped to CSTAp2 SingleStepTransArgument </param>
		/// <returns> CSTAp2 SingleStepTransArgument </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static CSTAp2V3.CSTA_single_step_transfer.SingleStepTransArgument MapCSTAp3XMLSingleStepTransferCall2CSTAp2(CSTAp3XMLEd3.Ed3.SingleStepTransferCall sstcP3)
		{
			// A single-step transfer sends the active call straight to a new device, with optional
			// account, auth and correlator fields.
			CSTAp2V3.CSTA_single_step_transfer.SingleStepTransArgument sstP2 = new CSTAp2V3.CSTA_single_step_transfer.SingleStepTransArgument();
			
			// The active connection is mapped in place. A null XML connection throws
			// ArgumentException.
			MapCSTAp3XMLConnectionId2CSTAp2ConnId(sstP2.ActiveCall, sstcP3.ActiveCall);
			// The XML TransferredTo becomes DeviceToTransferTo through the narrow mapper, so only
			// TypeOfNumber 0 or 1 is carried.
			MapCSTAp3XMLDeviceId2CSTAp2DevId(sstP2.DeviceToTransferTo, sstcP3.TransferredTo);
			// Optional codes are copied only when present in the XML request.
			if (sstcP3.HasAccountCode()) sstP2.AccountCode = sstcP3.AccountCode;
			if (sstcP3.HasAuthCode()) sstP2.AuthCode = sstcP3.AuthCode;
			// Correlator data is taken from the String alternative of CorrelatorData_1 when
			// present.
			if (sstcP3.HasCorrelatorData()) sstP2.CorrelatorData = ((CSTAp3XMLEd3.Ed3.CorrelatorData_1)sstcP3.CorrelatorData).Choice.String;
			return sstP2;
		}

	    /// <summary>
        /// Map CSTAp2 SingleStepTransResult  to CSTAp3XML SingleStepTransferCallResponse
        /// </summary>
        /// <param name="sstcrP2"> CSTAp2 SingleStepTransResult to be mapped to CSTAp3XML SingleStepTransferCallResponse</param> 
        /// <returns > CSTAp3XML SingleStepTransferCallResponse </returns>
	    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	    public static CSTAp3XMLEd3.Ed3.SingleStepTransferCallResponse MapCSTAp2SingleStepTransferResult2CSTAp3XML(CSTAp2V3.CSTA_single_step_transfer.SingleStepTransResult sstcrP2)
		{
			// The single-step transfer result carries the transferred call and the resulting
			// connections back to XML.
			CSTAp3XMLEd3.Ed3.SingleStepTransferCallResponse sstcrP3 = new CSTAp3XMLEd3.Ed3.SingleStepTransferCallResponse();
			// The CSTAp2 source member is read as TransferedCall. A null value gives an XML
			// connection with an empty CallID.
			MapCSTAp2ConnId2CSTAp3XMLConnId(sstcrP3.TransferredCall, sstcrP2.TransferedCall);
			// The connection list is appended item by item, and a null list is skipped.
			MapCSTAp2ConnList2CSTAp3XMLConnList(sstcrP3.Connections, sstcrP2.Connections);
			return sstcrP3;
		}


		/// <summary>
		/// Map CSTAp3XML SingleStepConferenceCall call to CSTAp2 SingleStepConfArgument
		/// </summary>
		/// <param name="ssccP3"> CSTAp3XML SingleStepConferenceCall call to be mapped to CSTAp2 SingleStepConfArgument </param>
		/// <returns> CSTAp2 SingleStepConfArgument </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static CSTAp2V3.CSTA_single_step_conference.SingleStepConfArgument MapCSTAp3XMLSingleStepConferenceCall2CSTAp2(CSTAp3XMLEd3.Ed3.SingleStepConferenceCall ssccP3)
		{
			// A single-step conference carries the active call, the device to join, a
			// participation type and optional fields.
			CSTAp2V3.CSTA_single_step_conference.SingleStepConfArgument ssccP2 = new CSTAp2V3.CSTA_single_step_conference.SingleStepConfArgument();
			// The active call is mapped in place. A null XML connection throws ArgumentException.
			MapCSTAp3XMLConnectionId2CSTAp2ConnId(ssccP2.ActiveCall, ssccP3.ActiveCall);
			// The joining device goes through the narrow mapper, so only TypeOfNumber 0 or 1
			// reaches the CSTAp2 DeviceID.
			MapCSTAp3XMLDeviceId2CSTAp2DevId(ssccP2.DeviceToJoin, ssccP3.DeviceToJoin);
			// The participation type is translated by a small table: XML 2 becomes 0, and XML 0 or
			// any other value becomes 1.
			ssccP2.ParticipationType = MapDMCCConferenceType2CSTAp2ParticipationType(ssccP3.ParticipationType);
			// Account and auth codes are copied only when the XML request has them.
			if (ssccP3.HasAccountCode()) ssccP2.AccountCode = ssccP3.AccountCode;
			if (ssccP3.HasAuthCode()) ssccP2.AuthCode = ssccP3.AuthCode;
			// Correlator data is copied from the String alternative when present.
			if (ssccP3.HasCorrelatorData()) ssccP2.CorrelatorData = ((CSTAp3XMLEd3.Ed3.CorrelatorData_1)ssccP3.CorrelatorData).Choice.String;
			return ssccP2;
		}

		/// <summary>
		/// Map CSTAp2 SingleStepConfResult  to CSTAp3XML SingleStepConferenceCallResponse
		/// </summary>
		/// <param name="ssccrP2"> CSTAp2 SingleStepConfResult to be mapped to CSTAp3XML SingleStepConferenceCallResponse</param> 
		/// <returns > CSTAp3XML SingleStepConferenceCallResponse </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static CSTAp3XMLEd3.Ed3.SingleStepConferenceCallResponse MapCSTAp2SingleStepConferenceResult2CSTAp3XML(CSTAp2V3.CSTA_single_step_conference.SingleStepConfResult ssccrP2)
		{
			// The single-step conference result returns only the conferenced call.
			CSTAp3XMLEd3.Ed3.SingleStepConferenceCallResponse ssccrP3 = new CSTAp3XMLEd3.Ed3.SingleStepConferenceCallResponse();
			// A null CSTAp2 ConferencedCall still yields a ConnectionID, with an empty CallID.
			MapCSTAp2ConnId2CSTAp3XMLConnId(ssccrP3.ConferencedCall, ssccrP2.ConferencedCall);
			return ssccrP3;
		}

		/// <summary>
		/// Map CSTAp3XML GenereteDigits to CSTAp2 SendDTMFTonesArgument
		/// </summary>
		/// <param name="gdP3"> CSTAp3XML GenereteDigits to be mapped to CSTAp2 SendDTMFTonesArgument </param>
		/// <returns> CSTAp2 SendDTMFTonesArgument </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static CSTAp2V3.CSTA_send_DTMF_tones.SendDTMFTonesArgument MapCSTAp3XMLGenerateDigits2CSTAp2(CSTAp3XMLEd3.Ed3.GenerateDigits gdP3)
		{
			// XML GenerateDigits is expressed in CSTAp2 as a send-DTMF-tones argument.
			CSTAp2V3.CSTA_send_DTMF_tones.SendDTMFTonesArgument sdtP2 = new CSTAp2V3.CSTA_send_DTMF_tones.SendDTMFTonesArgument();
			// ConnectionToSendDigits becomes ConnectionToSendTones. A null XML connection throws
			// ArgumentException.
			MapCSTAp3XMLConnectionId2CSTAp2ConnId(sdtP2.ConnectionToSendTones, gdP3.ConnectionToSendDigits);
			// The digit string is copied unchanged, with no filtering of characters.
			sdtP2.CharactersToSend = gdP3.CharactersToSend;
			// Tone and pause durations are optional and copied only when the XML request has them,
			// so the CSTAp2 defaults stay otherwise.
			if (gdP3.HasToneDuration()) sdtP2.ToneDuration = gdP3.ToneDuration;
			if (gdP3.HasPauseDuration()) sdtP2.PauseDuration = gdP3.PauseDuration;
			return sdtP2;
		}

		/// <summary>
		/// Map CSTAp2 SendDTMFTonesResult  to CSTAp3XML GenerateDigitsResponse
		/// </summary>
		/// <param name="sdtrP2"> CSTAp2 SendDTMFTonesResult to be mapped to CSTAp3XML GenerateDigitsResponse</param> 
		/// <returns > CSTAp3XML GenerateDigitsResponse </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static CSTAp3XMLEd3.Ed3.GenerateDigitsResponse MapCSTAp2SendDTMFTonesResult2CSTAp3XML(CSTAp2V3.CSTA_send_DTMF_tones.SendDTMFTonesResult sdtrP2)
		{
			// The reply is a fresh GenerateDigitsResponse, and the CSTAp2 result is not read.
			CSTAp3XMLEd3.Ed3.GenerateDigitsResponse gdrP3 = new CSTAp3XMLEd3.Ed3.GenerateDigitsResponse();
			return gdrP3;
		}

		/// <summary>
		/// Map CSTAp2 CSTAEventReportArgument  to CSTAp3XML EventPDU
		/// NOTE: All the private extensions to CSTAp2 are ignored
		/// </summary>
		/// <param name="evtP2"> CSTAp2 EventReportArgument to be mapped to CSTAp3XML EventPDU</param> 
		/// <param name="dialingNumber">Only passed when there is Transfer event. Null in other case.</param>
		/// <returns > CSTAp3XML EventPDU </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static CSTAp3XMLEd3.PDUS.EventPDU MapCSTAp2CSTAEventReportArgument2CSTAp3XML(CSTAp2V3.CSTA_event_report_definitions.CSTAEventReportArgument evtP2, string dialingNumber)
		{
			// The returned EventPDU starts empty. At most one of its sub-events is filled below,
			// chosen by the CSTAp2 event kind.
			CSTAp3XMLEd3.PDUS.EventPDU evtP3 = new CSTAp3XMLEd3.PDUS.EventPDU();
			// The cross-reference ID is converted to hex once and stamped on whichever XML
			// sub-event is chosen, in the same form MonitorStartResponse used.
			string crossRefID = ByteArray.ByteArrayToHexString(evtP2.CrossRefIdentifier, "", -1);
			// Event kinds are tested in a fixed order: agent state, call, feature, maintenance,
			// private and voice unit. Call and feature events are handed to the per-event mappers
			// below.
			if (((CSTAp2V3.CSTA_event_report_definitions.EventSpecificInfo)evtP2.EventSpecificInfo).IsAgentStateEvent())
			{
			}
			else if (((CSTAp2V3.CSTA_event_report_definitions.EventSpecificInfo)evtP2.EventSpecificInfo).IsCallEvent())
			{
				// Within call events, the chain tests cleared, service initiated, originated,
				// delivered, network reached, queued, failed, diverted, held, retrieved,
				// established, connection cleared, conferenced and transferred, and the first
				// match wins. Each branch sets MonitorCrossRefID before calling its mapper.
				if (((CSTAp2V3.CSTA_event_report_definitions.CallEvent)((CSTAp2V3.CSTA_event_report_definitions.EventSpecificInfo)evtP2.EventSpecificInfo).CallEvent).IsCallClearedEvent())
				{
					((CSTAp3XMLEd3.Ed3.CallClearedEvent)evtP3.CallClearedEvent).MonitorCrossRefID = crossRefID;
					// The call-cleared mapper fills the cleared call, any correlator data and the
					// cause.
					MapCSTAp2CallClearedEvent2CSTAp3XML(((CSTAp2V3.CSTA_event_report_definitions.CallEvent)((CSTAp2V3.CSTA_event_report_definitions.EventSpecificInfo)evtP2.EventSpecificInfo).CallEvent).CallClearedEvent, evtP3.CallClearedEvent);
				}
				else if (((CSTAp2V3.CSTA_event_report_definitions.CallEvent)((CSTAp2V3.CSTA_event_report_definitions.EventSpecificInfo)evtP2.EventSpecificInfo).CallEvent).IsServiceInitiatedEvent())
				{
					((CSTAp3XMLEd3.Ed3.ServiceInitiatedEvent)evtP3.ServiceInitiatedEvent).MonitorCrossRefID = crossRefID;
					// The service-initiated mapper fills the initiated connection and forces the
					// initiating device to NotKnown.
					MapCSTAp2ServiceInitiatedEvent2CSTAp3XML(((CSTAp2V3.CSTA_event_report_definitions.CallEvent)((CSTAp2V3.CSTA_event_report_definitions.EventSpecificInfo)evtP2.EventSpecificInfo).CallEvent).ServiceInitiatedEvent, evtP3.ServiceInitiatedEvent);
				}
				else if (((CSTAp2V3.CSTA_event_report_definitions.CallEvent)((CSTAp2V3.CSTA_event_report_definitions.EventSpecificInfo)evtP2.EventSpecificInfo).CallEvent).IsOriginatedEvent())
				{
					((CSTAp3XMLEd3.Ed3.OriginatedEvent)evtP3.OriginatedEvent).MonitorCrossRefID = crossRefID;
					// The originated mapper copies the connection and the calling and called
					// devices, and the originating device when one is present.
					MapCSTAp2OriginatedEvent2CSTAp3XML(((CSTAp2V3.CSTA_event_report_definitions.CallEvent)((CSTAp2V3.CSTA_event_report_definitions.EventSpecificInfo)evtP2.EventSpecificInfo).CallEvent).OriginatedEvent, evtP3.OriginatedEvent);
				}
				else if (((CSTAp2V3.CSTA_event_report_definitions.CallEvent)((CSTAp2V3.CSTA_event_report_definitions.EventSpecificInfo)evtP2.EventSpecificInfo).CallEvent).IsDeliveredEvent())
				{
					((CSTAp3XMLEd3.Ed3.DeliveredEvent)evtP3.DeliveredEvent).MonitorCrossRefID = crossRefID;
					// The delivered mapper copies the connection, the alerting, calling and called
					// devices, and the last redirection device.
					MapCSTAp2DeliveredEvent2CSTAp3XML(((CSTAp2V3.CSTA_event_report_definitions.CallEvent)((CSTAp2V3.CSTA_event_report_definitions.EventSpecificInfo)evtP2.EventSpecificInfo).CallEvent).DeliveredEvent, evtP3.DeliveredEvent);
				}
				else if (((CSTAp2V3.CSTA_event_report_definitions.CallEvent)((CSTAp2V3.CSTA_event_report_definitions.EventSpecificInfo)evtP2.EventSpecificInfo).CallEvent).IsNetworkReachedEvent())
				{
					((CSTAp3XMLEd3.Ed3.NetworkReachedEvent)evtP3.NetworkReachedEvent).MonitorCrossRefID = crossRefID;
					// The network-reached mapper puts the CSTAp2 TrunkUsed into the XML
					// NetworkInterfaceUsed.
					MapCSTAp2NetworkReachedEvent2CSTAp3XML(((CSTAp2V3.CSTA_event_report_definitions.CallEvent)((CSTAp2V3.CSTA_event_report_definitions.EventSpecificInfo)evtP2.EventSpecificInfo).CallEvent).NetworkReachedEvent, evtP3.NetworkReachedEvent);
				}
				else if (((CSTAp2V3.CSTA_event_report_definitions.CallEvent)((CSTAp2V3.CSTA_event_report_definitions.EventSpecificInfo)evtP2.EventSpecificInfo).CallEvent).IsQueuedEvent())
				{
					((CSTAp3XMLEd3.Ed3.QueuedEvent)evtP3.QueuedEvent).MonitorCrossRefID = crossRefID;
					// The queued mapper also copies the queue counters when present.
					MapCSTAp2QueuedEvent2CSTAp3XML(((CSTAp2V3.CSTA_event_report_definitions.CallEvent)((CSTAp2V3.CSTA_event_report_definitions.EventSpecificInfo)evtP2.EventSpecificInfo).CallEvent).QueuedEvent, evtP3.QueuedEvent);
				}
				else if (((CSTAp2V3.CSTA_event_report_definitions.CallEvent)((CSTAp2V3.CSTA_event_report_definitions.EventSpecificInfo)evtP2.EventSpecificInfo).CallEvent).IsFailedEvent())
				{
					((CSTAp3XMLEd3.Ed3.FailedEvent)evtP3.FailedEvent).MonitorCrossRefID = crossRefID;
					// The failed mapper forces the XML calling device and last redirection device
					// to NotKnown.
					MapCSTAp2FailedEvent2CSTAp3XML(((CSTAp2V3.CSTA_event_report_definitions.CallEvent)((CSTAp2V3.CSTA_event_report_definitions.EventSpecificInfo)evtP2.EventSpecificInfo).CallEvent).FailedEvent, evtP3.FailedEvent);
				}
				else if (((CSTAp2V3.CSTA_event_report_definitions.CallEvent)((CSTAp2V3.CSTA_event_report_definitions.EventSpecificInfo)evtP2.EventSpecificInfo).CallEvent).IsDivertedEvent())
				{
					((CSTAp3XMLEd3.Ed3.DivertedEvent)evtP3.DivertedEvent).MonitorCrossRefID = crossRefID;
					MapCSTAp2DivertedEvent2CSTAp3XML(((CSTAp2V3.CSTA_event_report_definitions.CallEvent)((CSTAp2V3.CSTA_event_report_definitions.EventSpecificInfo)evtP2.EventSpecificInfo).CallEvent).DivertedEvent, evtP3.DivertedEvent);
				}
				else if (((CSTAp2V3.CSTA_event_report_definitions.CallEvent)((CSTAp2V3.CSTA_event_report_definitions.EventSpecificInfo)evtP2.EventSpecificInfo).CallEvent).IsHeldEvent())
				{
					((CSTAp3XMLEd3.Ed3.HeldEvent)evtP3.HeldEvent).MonitorCrossRefID = crossRefID;
					// The held mapper copies the held connection and the holding device.
					MapCSTAp2HeldEvent2CSTAp3XML(((CSTAp2V3.CSTA_event_report_definitions.CallEvent)((CSTAp2V3.CSTA_event_report_definitions.EventSpecificInfo)evtP2.EventSpecificInfo).CallEvent).HeldEvent, evtP3.HeldEvent);
				}
				else if (((CSTAp2V3.CSTA_event_report_definitions.CallEvent)((CSTAp2V3.CSTA_event_report_definitions.EventSpecificInfo)evtP2.EventSpecificInfo).CallEvent).IsRetrievedEvent())
				{
					((CSTAp3XMLEd3.Ed3.RetrievedEvent)evtP3.RetrievedEvent).MonitorCrossRefID = crossRefID;
					// The retrieved mapper copies the retrieved connection and the retrieving
					// device.
					MapCSTAp2RetrievedEvent2CSTAp3XML(((CSTAp2V3.CSTA_event_report_definitions.CallEvent)((CSTAp2V3.CSTA_event_report_definitions.EventSpecificInfo)evtP2.EventSpecificInfo).CallEvent).RetrievedEvent, evtP3.RetrievedEvent);
				}
				else if (((CSTAp2V3.CSTA_event_report_definitions.CallEvent)((CSTAp2V3.CSTA_event_report_definitions.EventSpecificInfo)evtP2.EventSpecificInfo).CallEvent).IsEstablishedEvent())
				{
					((CSTAp3XMLEd3.Ed3.EstablishedEvent)evtP3.EstablishedEvent).MonitorCrossRefID = crossRefID;
					// The established mapper copies the same device set as the delivered mapper,
					// with the answering device in place of the alerting one.
					MapCSTAp2EstablishedEvent2CSTAp3XML(((CSTAp2V3.CSTA_event_report_definitions.CallEvent)((CSTAp2V3.CSTA_event_report_definitions.EventSpecificInfo)evtP2.EventSpecificInfo).CallEvent).EstablishedEvent, evtP3.EstablishedEvent);
				}
				else if (((CSTAp2V3.CSTA_event_report_definitions.CallEvent)((CSTAp2V3.CSTA_event_report_definitions.EventSpecificInfo)evtP2.EventSpecificInfo).CallEvent).IsConnectionClearedEvent())
				{
					((CSTAp3XMLEd3.Ed3.ConnectionClearedEvent)evtP3.ConnectionClearedEvent).MonitorCrossRefID = crossRefID;
					// The connection-cleared mapper copies the dropped connection and the
					// releasing device.
					MapCSTAp2ConnectionClearedEvent2CSTAp3XML(((CSTAp2V3.CSTA_event_report_definitions.CallEvent)((CSTAp2V3.CSTA_event_report_definitions.EventSpecificInfo)evtP2.EventSpecificInfo).CallEvent).ConnectionClearedEvent, evtP3.ConnectionClearedEvent);
				}
				else if (((CSTAp2V3.CSTA_event_report_definitions.CallEvent)((CSTAp2V3.CSTA_event_report_definitions.EventSpecificInfo)evtP2.EventSpecificInfo).CallEvent).IsConferencedEvent())
				{
					((CSTAp3XMLEd3.Ed3.ConferencedEvent)evtP3.ConferencedEvent).MonitorCrossRefID = crossRefID;
					// Conferenced and transferred events also receive dialingNumber, which picks
					// the reported party from the connection list instead of taking the raw CSTAp2
					// value.
					MapCSTAp2ConferencedEvent2CSTAp3XML(((CSTAp2V3.CSTA_event_report_definitions.CallEvent)((CSTAp2V3.CSTA_event_report_definitions.EventSpecificInfo)evtP2.EventSpecificInfo).CallEvent).ConferencedEvent, evtP3.ConferencedEvent, dialingNumber);
				}
				else if (((CSTAp2V3.CSTA_event_report_definitions.CallEvent)((CSTAp2V3.CSTA_event_report_definitions.EventSpecificInfo)evtP2.EventSpecificInfo).CallEvent).IsTransferedEvent())
				{
					((CSTAp3XMLEd3.Ed3.TransferedEvent)evtP3.TransferedEvent).MonitorCrossRefID = crossRefID;
					// For transfers, dialingNumber is skipped when searching for the transfer
					// target. See the transferred mapper for when it may be null.
					MapCSTAp2TransferedEvent2CSTAp3XML(((CSTAp2V3.CSTA_event_report_definitions.CallEvent)((CSTAp2V3.CSTA_event_report_definitions.EventSpecificInfo)evtP2.EventSpecificInfo).CallEvent).TransferedEvent, evtP3.TransferedEvent, dialingNumber);
				}
			}
			else if (((CSTAp2V3.CSTA_event_report_definitions.EventSpecificInfo)evtP2.EventSpecificInfo).IsFeatureEvent())
			{
				// The feature kind is tested through featureEvent() and its data is read through
				// FeatureEvent. Do-not-disturb and forwarding are the feature events mapped here.
				if (((CSTAp2V3.CSTA_event_report_definitions.FeatureEvent)((CSTAp2V3.CSTA_event_report_definitions.EventSpecificInfo)evtP2.EventSpecificInfo).featureEvent()).IsDoNotDisturbEvent())
				{
					((CSTAp3XMLEd3.Ed3.DoNotDisturbEvent)evtP3.DoNotDisturbEvent).MonitorCrossRefID = crossRefID;
					// The do-not-disturb mapper copies the device and the on or off flag.
					MapCSTAp2DoNotDisturbEvent2CSTAp3XML(((CSTAp2V3.CSTA_event_report_definitions.FeatureEvent)((CSTAp2V3.CSTA_event_report_definitions.EventSpecificInfo)evtP2.EventSpecificInfo).FeatureEvent).DoNotDisturbEvent, evtP3.DoNotDisturbEvent);
				}
				else if (((CSTAp2V3.CSTA_event_report_definitions.FeatureEvent)((CSTAp2V3.CSTA_event_report_definitions.EventSpecificInfo)evtP2.EventSpecificInfo).featureEvent()).IsForwardingEvent())
				{
					((CSTAp3XMLEd3.Ed3.ForwardingEvent)evtP3.ForwardingEvent).MonitorCrossRefID = crossRefID;
					// The forwarding mapper turns the CSTAp2 ForwardingType code back into the XML
					// type and status pair.
					MapCSTAp2ForwardingEvent2CSTAp3XML(((CSTAp2V3.CSTA_event_report_definitions.FeatureEvent)((CSTAp2V3.CSTA_event_report_definitions.EventSpecificInfo)evtP2.EventSpecificInfo).FeatureEvent).ForwardingEvent, evtP3.ForwardingEvent);
				}
			}
			else if (((CSTAp2V3.CSTA_event_report_definitions.EventSpecificInfo)evtP2.EventSpecificInfo).IsMaintenanceEvent())
			{
			}
			else if (((CSTAp2V3.CSTA_event_report_definitions.EventSpecificInfo)evtP2.EventSpecificInfo).IsPrivateEvent())
			{
			}
			else if (((CSTAp2V3.CSTA_event_report_definitions.EventSpecificInfo)evtP2.EventSpecificInfo).IsVoiceUnitEvent())
			{
			}

			if (evtP2.HasExtensions())
			{
			}

			// The PDU is returned even when no branch matched. In that case no sub-event was
			// written.
			return evtP3;
		}

		#region CSTAp2 evt to CSTAp3XML EVENT mapping methods
		/// <summary>
		/// Fills an XML call-cleared event. When CSTAp2 gives no cause, 18 is used, the same value
		/// MapCSTAp2CauseEvent2CSTAp3XMLCauseEvent returns for CSTAp2 cause 5.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAp2CallClearedEvent2CSTAp3XML(CSTAp2V3.CSTA_call_cleared_event.CallClearedEvent eventP2, CSTAp3XMLEd3.Ed3.CallClearedEvent eventP3)
		{
			// A null CSTAp2 ClearedCall gives an XML connection with an empty CallID rather than
			// an exception.
			MapCSTAp2ConnId2CSTAp3XMLConnId(eventP3.ClearedCall, eventP2.ClearedCall);
			// Correlator bytes are copied only when present, into the String alternative of the
			// XML correlator data.
			if (eventP2.HasCorrelatorData()) MapCSTAp2UserInfo2CSTAp3XMLUserInfo(eventP3.CorrelatorData, eventP2.CorrelatorData);
			// A present cause goes through the shared cause table, and unknown codes become 98.
			if (eventP2.HasCause()) eventP3.Cause = MapCSTAp2CauseEvent2CSTAp3XMLCauseEvent(eventP2.Cause);
			else eventP3.Cause = 18;
		}

		/// <summary>
		/// Maps a conferenced event. When AddedParty is a dialing number, it is replaced with a
		/// number taken from the conference connection list, as seen from the party identified by
		/// dialingNumber. dialingNumber may be null, in which case no party is left out.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAp2ConferencedEvent2CSTAp3XML(CSTAp2V3.CSTA_conferenced_event.ConferencedEvent eventP2, CSTAp3XMLEd3.Ed3.ConferencedEvent eventP3, string dialingNumber)
		{
			// The primary old call is always mapped. A null value becomes a ConnectionID with an
			// empty CallID.
			MapCSTAp2ConnId2CSTAp3XMLConnId(eventP3.PrimaryOldCall, eventP2.PrimaryOldCall);
			// The secondary old call is optional in CSTAp2 and is copied only when present.
			if (eventP2.HasSecondaryOldCall()) MapCSTAp2ConnId2CSTAp3XMLConnId(eventP3.SecondaryOldCall, eventP2.SecondaryOldCall);

			// The conferencing device comes from ConfController. The overload that runs is picked
			// by the declared type of the XML member, and the DeviceID-target overload writes only
			// when the controller is a device identifier.
			MapCSTAp2DevId2CSTAp3XMLDevId(eventP3.ConferencingDevice, eventP2.ConfController);

			#region Dirty Lucent Workaround: Put the correct conference number instead of 100

			// realConfNumber holds the number finally reported as the added party, or null when
			// none is found.
			string realConfNumber = null;
			// The replacement logic runs only when AddedParty is a device identifier whose inner
			// identifier is a dialing number. Every other form is mapped directly in the else
			// branch.
			if (eventP2.AddedParty.IsDeviceIdentifier() && eventP2.AddedParty.DeviceIdentifier.IsDeviceIdentifier() && eventP2.AddedParty.DeviceIdentifier.DeviceIdentifier.IsDialingNumber())
			{
				// The reported dialing number is kept as the first candidate.
				realConfNumber = eventP2.AddedParty.DeviceIdentifier.DeviceIdentifier.DialingNumber;

				// These are the dialing numbers of the other conference parties, taken from the
				// connection list without dialingNumber. With a null dialingNumber, no party is
				// left out.
				System.Collections.IList otherParties = GetConnectionListParticipants(dialingNumber, eventP2.ConferenceConnections);
				// When the list yields nobody, the reported number is used as the only candidate,
				// unless it equals dialingNumber. string.Equals treats a null dialingNumber as
				// different from any number, so the fallback is then always added.
				if (otherParties.Count == 0 && !string.Equals(dialingNumber, realConfNumber))
				{
					otherParties.Add(realConfNumber);
				}

				// The chosen number is the first candidate that is not the conference controller.
				// For example, with dialingNumber "A", connections A, B and C, and controller C,
				// the candidates are B and C, and B is reported.
				if (otherParties.Count > 0)
				{
					// The candidate is cleared before the search, so if every candidate equals the
					// controller, nothing is chosen and AddedParty becomes NotKnown.
					realConfNumber = null;

					//NOTE: ConfController can be device identifer or unknown!
					string confController = null;
					// confController stays null unless the controller is a dialing-number device
					// identifier. The Equals test below never matches null, so no candidate is
					// then skipped.
					if (eventP2.ConfController.IsDeviceIdentifier() && eventP2.ConfController.DeviceIdentifier.IsDeviceIdentifier() && eventP2.ConfController.DeviceIdentifier.DeviceIdentifier.IsDialingNumber())
					{
						confController = eventP2.ConfController.DeviceIdentifier.DeviceIdentifier.DialingNumber;
					}
					for (int i = 0; i < otherParties.Count; i++)
					{
						// otherParties holds strings, so this is a string comparison against the
						// controller's dialing number.
						if (!otherParties[i].Equals(confController))
						{
							realConfNumber = (string)otherParties[i];
							break;
						}
					}
				}

				// On this path only Number is written. The XML TypeOfNumber is left as the target
				// object holds it.
				if (realConfNumber != null) eventP3.AddedParty.Choice.DeviceIdentifier.Number = realConfNumber;
				else eventP3.AddedParty.Choice.NotKnown.Empty = null;
			}
			else
			{
				// Non-dialing forms, such as device numbers, public or private numbers and
				// unknown, take the general subject-device mapping.
				MapCSTAp2DevId2CSTAp3XMLDevId(eventP3.AddedParty, eventP2.AddedParty);
			}
			#endregion
			// The conference connection list is copied in full, including the entry for
			// dialingNumber.
			MapCSTAp2ConnList2CSTAp3XMLConnList(eventP3.ConferenceConnections, eventP2.ConferenceConnections);
			// Correlator bytes are copied only when present.
			if (eventP2.HasCorrelatorData()) MapCSTAp2UserInfo2CSTAp3XMLUserInfo(eventP3.CorrelatorData, eventP2.CorrelatorData);
			// Local connection state goes through the 0 to 6 state table, and unknown values
			// become -1.
			if (eventP2.HasLocalConnectionInfo()) eventP3.LocalConnectionInfo = MapCSTAp2LocalConnStateEvent2CSTAp3XMLLocalConnStateEvent(eventP2.LocalConnectionInfo);
			// A missing cause gives 29. No CSTAp2 code maps to 29 in the cause table, so a
			// maintainer cannot get this value from a present cause.
			if (eventP2.HasCause()) eventP3.Cause = MapCSTAp2CauseEvent2CSTAp3XMLCauseEvent(eventP2.Cause);
			else eventP3.Cause = 29;
		}

		/// <summary>
		/// Fills an XML connection-cleared event. The default cause is 78, the value the cause
		/// table gives for CSTAp2 cause 48.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAp2ConnectionClearedEvent2CSTAp3XML(CSTAp2V3.CSTA_connection_cleared_event.ConnectionClearedEvent eventP2, CSTAp3XMLEd3.Ed3.ConnectionClearedEvent eventP3)
		{
			// A null dropped connection gives a ConnectionID with an empty CallID.
			MapCSTAp2ConnId2CSTAp3XMLConnId(eventP3.DroppedConnection, eventP2.DroppedConnection);
			// The releasing device must not be null, or the device mapper throws
			// ArgumentException.
			MapCSTAp2DevId2CSTAp3XMLDevId(eventP3.ReleasingDevice, eventP2.ReleasingDevice);
			if (eventP2.HasCorrelatorData()) MapCSTAp2UserInfo2CSTAp3XMLUserInfo(eventP3.CorrelatorData, eventP2.CorrelatorData);
			if (eventP2.HasLocalConnectionInfo()) eventP3.LocalConnectionInfo = MapCSTAp2LocalConnStateEvent2CSTAp3XMLLocalConnStateEvent(eventP2.LocalConnectionInfo);
			// A present cause is translated, and an absent one takes the fixed default below.
			if (eventP2.HasCause()) eventP3.Cause = MapCSTAp2CauseEvent2CSTAp3XMLCauseEvent(eventP2.Cause);
			else eventP3.Cause = 78;
		}

		/// <summary>
		/// Fills an XML delivered event. The default cause is 70, the value the cause table gives
		/// for CSTAp2 cause 22.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAp2DeliveredEvent2CSTAp3XML(CSTAp2V3.CSTA_delivered_event.DeliveredEvent eventP2, CSTAp3XMLEd3.Ed3.DeliveredEvent eventP3)
		{
			// The connection is mapped first. A null CSTAp2 connection gives an empty CallID.
			MapCSTAp2ConnId2CSTAp3XMLConnId(eventP3.Connection, eventP2.Connection);
			// The alerting device is required, and a null value throws ArgumentException.
			MapCSTAp2DevId2CSTAp3XMLDevId(eventP3.AlertingDevice, eventP2.AlertingDevice);
			// Calling and called devices are mapped alternative by alternative. A CSTAp2
			// NotRequired device becomes the XML Restricted alternative.
			MapCSTAp2SubDevId2CSTAp3XMLCallingDevId(eventP3.CallingDevice, eventP2.CallingDevice);
			MapCSTAp2SubDevId2CSTAp3XMLCalledDevId(eventP3.CalledDevice, eventP2.CalledDevice);
			// The last redirection device uses its own mapper, which keeps NotRequired as
			// NotRequired and takes the identifier from Numberdialed.
			MapCSTAp2RedirDevId2CSTAp3XMLRedirDevId(eventP3.LastRedirectionDevice, eventP2.LastRedirectionDevice);
			// The optional CSTAp2 originating connection fills the XML OriginatingNIDConnection
			// only when present.
			if (eventP2.HasOriginatingConnection()) MapCSTAp2ConnId2CSTAp3XMLConnId(eventP3.OriginatingNIDConnection, eventP2.OriginatingConnection);
			if (eventP2.HasLocalConnectionInfo()) eventP3.LocalConnectionInfo = MapCSTAp2LocalConnStateEvent2CSTAp3XMLLocalConnStateEvent(eventP2.LocalConnectionInfo);
			if (eventP2.HasCorrelatorData()) MapCSTAp2UserInfo2CSTAp3XMLUserInfo(eventP3.CorrelatorData, eventP2.CorrelatorData);
			// A present cause is translated through the table, and otherwise 70 is used.
			if (eventP2.HasCause()) eventP3.Cause = MapCSTAp2CauseEvent2CSTAp3XMLCauseEvent(eventP2.Cause);
			else eventP3.Cause = 70;
		}

		/// <summary>
		/// Fills an XML diverted event. The default cause is 77, a value that no CSTAp2 code
		/// produces through the cause table.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAp2DivertedEvent2CSTAp3XML(CSTAp2V3.CSTA_diverted_event.DivertedEvent eventP2, CSTAp3XMLEd3.Ed3.DivertedEvent eventP3)
		{
			// A null CSTAp2 connection gives a ConnectionID with an empty CallID.
			MapCSTAp2ConnId2CSTAp3XMLConnId(eventP3.Connection, eventP2.Connection);
			// Both the diverting device and the new destination are required, and each throws
			// ArgumentException when null.
			MapCSTAp2DevId2CSTAp3XMLDevId(eventP3.DivertingDevice, eventP2.DivertingDevice);
			MapCSTAp2DevId2CSTAp3XMLDevId(eventP3.NewDestination, eventP2.NewDestination);
			if (eventP2.HasCorrelatorData()) MapCSTAp2UserInfo2CSTAp3XMLUserInfo(eventP3.CorrelatorData, eventP2.CorrelatorData);
			if (eventP2.HasLocalConnectionInfo()) eventP3.LocalConnectionInfo = MapCSTAp2LocalConnStateEvent2CSTAp3XMLLocalConnStateEvent(eventP2.LocalConnectionInfo);
			// An absent cause falls back to 77.
			if (eventP2.HasCause()) eventP3.Cause = MapCSTAp2CauseEvent2CSTAp3XMLCauseEvent(eventP2.Cause);
			else eventP3.Cause = 77;
		}

		/// <summary>
		/// Fills an XML established event. The default cause is 77, and the device set matches the
		/// delivered event with the answering device in place of the alerting one.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAp2EstablishedEvent2CSTAp3XML(CSTAp2V3.CSTA_established_event.EstablishedEvent eventP2, CSTAp3XMLEd3.Ed3.EstablishedEvent eventP3)
		{
			// A null established connection gives an empty CallID.
			MapCSTAp2ConnId2CSTAp3XMLConnId(eventP3.EstablishedConnection, eventP2.EstablishedConnection);
			MapCSTAp2DevId2CSTAp3XMLDevId(eventP3.AnsweringDevice, eventP2.AnsweringDevice);
			// Calling and called devices use the alternative-preserving mappers. CSTAp2
			// NotRequired appears as XML Restricted.
			MapCSTAp2SubDevId2CSTAp3XMLCallingDevId(eventP3.CallingDevice, eventP2.CallingDevice);
			MapCSTAp2SubDevId2CSTAp3XMLCalledDevId(eventP3.CalledDevice, eventP2.CalledDevice);
			MapCSTAp2RedirDevId2CSTAp3XMLRedirDevId(eventP3.LastRedirectionDevice, eventP2.LastRedirectionDevice);
			// The optional originating connection is copied into the XML member named
			// OriginatinNIDConnection.
			if (eventP2.HasOriginatingConnection()) MapCSTAp2ConnId2CSTAp3XMLConnId(eventP3.OriginatinNIDConnection, eventP2.OriginatingConnection);
			if (eventP2.HasCorrelatorData()) MapCSTAp2UserInfo2CSTAp3XMLUserInfo(eventP3.CorrelatorData, eventP2.CorrelatorData);
			if (eventP2.HasLocalConnectionInfo()) eventP3.LocalConnectionInfo = MapCSTAp2LocalConnStateEvent2CSTAp3XMLLocalConnStateEvent(eventP2.LocalConnectionInfo);
			// An absent cause falls back to 77.
			if (eventP2.HasCause()) eventP3.Cause = MapCSTAp2CauseEvent2CSTAp3XMLCauseEvent(eventP2.Cause);
			else eventP3.Cause = 77;
		}

		/// <summary>
		/// Fills an XML failed event. The XML calling device and last redirection device are always
		/// set to NotKnown, whatever CSTAp2 holds, and only the called device is mapped.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAp2FailedEvent2CSTAp3XML(CSTAp2V3.CSTA_failed_event.FailedEvent eventP2, CSTAp3XMLEd3.Ed3.FailedEvent eventP3)
		{
			// A null failed connection gives an empty CallID.
			MapCSTAp2ConnId2CSTAp3XMLConnId(eventP3.FailedConnection, eventP2.FailedConnection);
			MapCSTAp2DevId2CSTAp3XMLDevId(eventP3.FailingDevice, eventP2.FailingDevice);
			// NotKnown is selected by writing null to its Empty member, the same pattern used for
			// every empty alternative in this class.
			eventP3.CallingDevice.Choice.NotKnown.Empty = null;
			MapCSTAp2SubDevId2CSTAp3XMLCalledDevId(eventP3.CalledDevice, eventP2.CalledDevice);
			eventP3.LastRedirectionDevice.Choice.NotKnown.Empty = null;
			if (eventP2.HasCorrelatorData()) MapCSTAp2UserInfo2CSTAp3XMLUserInfo(eventP3.CorrelatorData, eventP2.CorrelatorData);
			if (eventP2.HasLocalConnectionInfo()) eventP3.LocalConnectionInfo = MapCSTAp2LocalConnStateEvent2CSTAp3XMLLocalConnStateEvent(eventP2.LocalConnectionInfo);
			// The default cause is 77 when CSTAp2 gives none.
			if (eventP2.HasCause()) eventP3.Cause = MapCSTAp2CauseEvent2CSTAp3XMLCauseEvent(eventP2.Cause);
			else eventP3.Cause = 77;
		}

		/// <summary>
		/// Fills an XML held event with the held connection, holding device, optional correlator,
		/// local state and cause. The default cause is 77.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAp2HeldEvent2CSTAp3XML(CSTAp2V3.CSTA_held_event.HeldEvent eventP2, CSTAp3XMLEd3.Ed3.HeldEvent eventP3)
		{
			// A null held connection gives an ConnectionID with an empty CallID.
			MapCSTAp2ConnId2CSTAp3XMLConnId(eventP3.HeldConnection, eventP2.HeldConnection);
			MapCSTAp2DevId2CSTAp3XMLDevId(eventP3.HoldingDevice, eventP2.HoldingDevice);
			if (eventP2.HasCorrelatorData()) MapCSTAp2UserInfo2CSTAp3XMLUserInfo(eventP3.CorrelatorData, eventP2.CorrelatorData);
			if (eventP2.HasLocalConnectionInfo()) eventP3.LocalConnectionInfo = MapCSTAp2LocalConnStateEvent2CSTAp3XMLLocalConnStateEvent(eventP2.LocalConnectionInfo);
			// An absent cause falls back to 77.
			if (eventP2.HasCause()) eventP3.Cause = MapCSTAp2CauseEvent2CSTAp3XMLCauseEvent(eventP2.Cause);
			else eventP3.Cause = 77;
		}

		/// <summary>
		/// Fills an XML network-reached event. The CSTAp2 TrunkUsed is reported as
		/// NetworkInterfaceUsed, and the calling device and last redirection device are forced to
		/// NotKnown.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAp2NetworkReachedEvent2CSTAp3XML(CSTAp2V3.CSTA_network_reached_event.NetworkReachedEvent eventP2, CSTAp3XMLEd3.Ed3.NetworkReachedEvent eventP3)
		{
			MapCSTAp2ConnId2CSTAp3XMLConnId(eventP3.OutboundConnection, eventP2.OutboundConnection);
			// TrunkUsed must not be null, or the device mapper throws ArgumentException.
			MapCSTAp2DevId2CSTAp3XMLDevId(eventP3.NetworkInterfaceUsed, eventP2.TrunkUsed);
			eventP3.CallingDevice.Choice.NotKnown.Empty = null;
			// The called device is mapped with its alternative kept, unlike the calling and
			// redirection devices around it.
			MapCSTAp2SubDevId2CSTAp3XMLCalledDevId(eventP3.CalledDevice, eventP2.CalledDevice);
			eventP3.LastRedirectionDevice.Choice.NotKnown.Empty = null;
			if (eventP2.HasLocalConnectionInfo()) eventP3.LocalConnectionInfo = MapCSTAp2LocalConnStateEvent2CSTAp3XMLLocalConnStateEvent(eventP2.LocalConnectionInfo);
			if (eventP2.HasCorrelatorData()) MapCSTAp2UserInfo2CSTAp3XMLUserInfo(eventP3.CorrelatorData, eventP2.CorrelatorData);
			// The default cause is 70, the value the table gives for CSTAp2 cause 22.
			if (eventP2.HasCause()) eventP3.Cause = MapCSTAp2CauseEvent2CSTAp3XMLCauseEvent(eventP2.Cause);
			else eventP3.Cause = 70;
		}

		/// <summary>
		/// Fills an XML originated event. The calling device uses the ...CallingDevId2 variant
		/// because the XML target here is a SubjectDeviceID rather than a CallingDeviceID.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAp2OriginatedEvent2CSTAp3XML(CSTAp2V3.CSTA_originated_event.OriginatedEvent eventP2, CSTAp3XMLEd3.Ed3.OriginatedEvent eventP3)
		{
			// A null originated connection gives an empty CallID.
			MapCSTAp2ConnId2CSTAp3XMLConnId(eventP3.OriginatedConnection, eventP2.OriginatedConnection);
			MapCSTAp2SubDevId2CSTAp3XMLCallingDevId2(eventP3.CallingDevice, eventP2.CallingDevice);
			MapCSTAp2SubDevId2CSTAp3XMLCalledDevId(eventP3.CalledDevice, eventP2.CalledDevice);
			// The originating device is copied only when it is present and a device identifier.
			// NotKnown or NotRequired originating devices leave the XML member untouched.
			if (eventP2.HasOriginatingDevice() && eventP2.OriginatingDevice.IsDeviceIdentifier())
			{
				MapCSTAp2DevId2CSTAp3XMLDevId(eventP3.OriginatingDevice, eventP2.OriginatingDevice);
			}
			if (eventP2.HasLocalConnectionInfo()) eventP3.LocalConnectionInfo = MapCSTAp2LocalConnStateEvent2CSTAp3XMLLocalConnStateEvent(eventP2.LocalConnectionInfo);
			if (eventP2.HasCorrelatorData()) MapCSTAp2UserInfo2CSTAp3XMLUserInfo(eventP3.CorrelatorData, eventP2.CorrelatorData);
			// An absent cause falls back to 70.
			if (eventP2.HasCause()) eventP3.Cause = MapCSTAp2CauseEvent2CSTAp3XMLCauseEvent(eventP2.Cause);
			else eventP3.Cause = 70;
		}

		/// <summary>
		/// Fills an XML queued event, including the optional queue counters. The default cause is
		/// 70.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAp2QueuedEvent2CSTAp3XML(CSTAp2V3.CSTA_queued_event.QueuedEvent eventP2, CSTAp3XMLEd3.Ed3.QueuedEvent eventP3)
		{
			// A null queued connection gives an empty CallID.
			MapCSTAp2ConnId2CSTAp3XMLConnId(eventP3.QueuedConnection, eventP2.QueuedConnection);
			// The queue is a required device, and null throws ArgumentException.
			MapCSTAp2DevId2CSTAp3XMLDevId(eventP3.Queue, eventP2.Queue);
			MapCSTAp2SubDevId2CSTAp3XMLCallingDevId(eventP3.CallingDevice, eventP2.CallingDevice);
			MapCSTAp2SubDevId2CSTAp3XMLCalledDevId(eventP3.CalledDevice, eventP2.CalledDevice);
			MapCSTAp2RedirDevId2CSTAp3XMLRedirDevId(eventP3.LastRedirectionDevice, eventP2.LastRedirectionDevice);
			// NumberQueued and CallsInFront are copied only when CSTAp2 has them, so the XML
			// defaults stay otherwise.
			if (eventP2.HasNumberQueued()) eventP3.NumberQueued = eventP2.NumberQueued;
			if (eventP2.HasCallsInFront()) eventP3.CallsInFront = eventP2.CallsInFront;
			if (eventP2.HasLocalConnectionInfo()) eventP3.LocalConnectionInfo = MapCSTAp2LocalConnStateEvent2CSTAp3XMLLocalConnStateEvent(eventP2.LocalConnectionInfo);
			if (eventP2.HasCorrelatorData()) MapCSTAp2UserInfo2CSTAp3XMLUserInfo(eventP3.CorrelatorData, eventP2.CorrelatorData);
			// An absent cause falls back to 70.
			if (eventP2.HasCause()) eventP3.Cause = MapCSTAp2CauseEvent2CSTAp3XMLCauseEvent(eventP2.Cause);
			else eventP3.Cause = 70;
		}

		/// <summary>
		/// Fills an XML retrieved event with the retrieved connection, retrieving device, optional
		/// correlator, local state and cause. The default cause is 77.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAp2RetrievedEvent2CSTAp3XML(CSTAp2V3.CSTA_retrieved_event.RetrievedEvent eventP2, CSTAp3XMLEd3.Ed3.RetrievedEvent eventP3)
		{
			// A null retrieved connection gives an empty CallID.
			MapCSTAp2ConnId2CSTAp3XMLConnId(eventP3.RetrievedConnection, eventP2.RetrievedConnection);
			MapCSTAp2DevId2CSTAp3XMLDevId(eventP3.RetrievingDevice, eventP2.RetrievingDevice);
			if (eventP2.HasCorrelatorData()) MapCSTAp2UserInfo2CSTAp3XMLUserInfo(eventP3.CorrelatorData, eventP2.CorrelatorData);
			if (eventP2.HasLocalConnectionInfo()) eventP3.LocalConnectionInfo = MapCSTAp2LocalConnStateEvent2CSTAp3XMLLocalConnStateEvent(eventP2.LocalConnectionInfo);
			// An absent cause falls back to 77.
			if (eventP2.HasCause()) eventP3.Cause = MapCSTAp2CauseEvent2CSTAp3XMLCauseEvent(eventP2.Cause);
			else eventP3.Cause = 77;
		}

		/// <summary>
		/// Fills an XML service-initiated event. The initiating device is always NotKnown, and no
		/// correlator data is copied for this event.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAp2ServiceInitiatedEvent2CSTAp3XML(CSTAp2V3.CSTA_service_initiated_event.ServiceInitiatedEvent eventP2, CSTAp3XMLEd3.Ed3.ServiceInitiatedEvent eventP3)
		{
			// A null initiated connection gives an empty CallID.
			MapCSTAp2ConnId2CSTAp3XMLConnId(eventP3.InitiatedConnection, eventP2.InitiatedConnection);
			eventP3.InitiatingDevice.Choice.NotKnown.Empty = null;
			if (eventP2.HasLocalConnectionInfo()) eventP3.LocalConnectionInfo = MapCSTAp2LocalConnStateEvent2CSTAp3XMLLocalConnStateEvent(eventP2.LocalConnectionInfo);
			// The default cause is 70.
			if (eventP2.HasCause()) eventP3.Cause = MapCSTAp2CauseEvent2CSTAp3XMLCauseEvent(eventP2.Cause);
			else eventP3.Cause = 70;
		}

		/// <summary>
		/// Fills an XML transferred event. As in the conferenced mapper, a dialing-number target is
		/// replaced with a party taken from the transferred-connections list, skipping
		/// dialingNumber.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAp2TransferedEvent2CSTAp3XML(CSTAp2V3.CSTA_transferred_event.TransferedEvent eventP2, CSTAp3XMLEd3.Ed3.TransferedEvent eventP3, string dialingNumber)
		{
			// The primary old call is required. A null value becomes a ConnectionID with an empty
			// CallID.
			MapCSTAp2ConnId2CSTAp3XMLConnId(eventP3.PrimaryOldCall, eventP2.PrimaryOldCall);
			// The secondary old call is copied only when present.
			if (eventP2.HasSecondaryOldCall()) MapCSTAp2ConnId2CSTAp3XMLConnId(eventP3.SecondaryOldCall, eventP2.SecondaryOldCall);
			// The transferring device goes through the subject-device mapping.
			MapCSTAp2DevId2CSTAp3XMLDevId(eventP3.TransferringDevice, eventP2.TransferringDevice);

			#region Dirty Lucent Workaround: Put the correct target device number instead of 100

			// realTargetNumber holds the reported dialing number until the participant list is
			// consulted.
			string realTargetNumber = null;
			// The replacement runs only for a dialing-number device identifier. Other target forms
			// are mapped directly.
			if (eventP2.TransferredDevice.IsDeviceIdentifier() && eventP2.TransferredDevice.DeviceIdentifier.IsDeviceIdentifier() && eventP2.TransferredDevice.DeviceIdentifier.DeviceIdentifier.IsDialingNumber())
			{
				realTargetNumber = eventP2.TransferredDevice.DeviceIdentifier.DeviceIdentifier.DialingNumber;

				// The transferred-connections list gives the dialing numbers of the parties other
				// than dialingNumber, in list order.
				System.Collections.IList otherParties = GetConnectionListParticipants(dialingNumber, eventP2.TransferredConnections);
				// When the list yields nobody, the reported number is used unless it equals
				// dialingNumber. Because Equals is called on dialingNumber itself, dialingNumber
				// must be non-null whenever this test runs.
				if (otherParties.Count == 0 && !dialingNumber.Equals(realTargetNumber))
				{
					otherParties.Add(realTargetNumber);
				}

				// An empty candidate list makes the target NotKnown.
				if (otherParties.Count == 0)
				{
					eventP3.TransferredToDevice.Choice.NotKnown.Empty = null;
				}
				else
				{
					// The first candidate is taken, without skipping the transferring device. For
					// example, with dialingNumber "A" and connections A and B, the target becomes
					// "B". Only Number is written, not TypeOfNumber.
					eventP3.TransferredToDevice.Choice.DeviceIdentifier.Number = (string)otherParties[0];
				}
			}
			else
			{
				// Other target forms go through the subject-device mapping.
				MapCSTAp2DevId2CSTAp3XMLDevId(eventP3.TransferredToDevice, eventP2.TransferredDevice);
			}
			#endregion
			// The full transferred-connections list is copied, including the entry skipped above.
			MapCSTAp2ConnList2CSTAp3XMLConnList(eventP3.TransferredConnections, eventP2.TransferredConnections);
			if (eventP2.HasCorrelatorData()) MapCSTAp2UserInfo2CSTAp3XMLUserInfo(eventP3.CorrelatorData, eventP2.CorrelatorData);
			if (eventP2.HasLocalConnectionInfo()) eventP3.LocalConnectionInfo = MapCSTAp2LocalConnStateEvent2CSTAp3XMLLocalConnStateEvent(eventP2.LocalConnectionInfo);
			// The default cause is 109, the value the cause table gives for CSTAp2 cause 32.
			if (eventP2.HasCause()) eventP3.Cause = MapCSTAp2CauseEvent2CSTAp3XMLCauseEvent(eventP2.Cause);
			else eventP3.Cause = 109;
		}

		#endregion

		#region CSTAp2 evt to CSTAp3XML FEATURE_EVENT mapping methods
		/// <summary>
		/// Copies the device and the do-not-disturb flag. A null device throws ArgumentException.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAp2DoNotDisturbEvent2CSTAp3XML(CSTAp2V3.CSTA_do_not_disturb_event.DoNotDisturbEvent eventP2, CSTAp3XMLEd3.Ed3.DoNotDisturbEvent eventP3)
		{
			MapCSTAp2DevId2CSTAp3XMLDevId(eventP3.Device, eventP2.Device);
			eventP3.DoNotDisturbOn = eventP2.DoNotDisturbOn;
		}

		/// <summary>
		/// Turns a CSTAp2 forwarding event into the XML type and status pair. Each CSTAp2
		/// ForwardingType code maps to one XML type, with even codes as status true and odd codes
		/// as status false. This is the inverse of the table in MapCSTAp3XMLSetForwarding2CSTAp2.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAp2ForwardingEvent2CSTAp3XML(CSTAp2V3.CSTA_forwarding_event.ForwardingEvent eventP2, CSTAp3XMLEd3.Ed3.ForwardingEvent eventP3)
		{
			// The device is mapped first. A null device throws ArgumentException.
			MapCSTAp2DevId2CSTAp3XMLDevId(eventP3.Device, eventP2.Device);
			// Codes 3 and 2 give XML type 0, with status false for 3 and true for 2. Codes outside
			// 0 to 17 match no branch and leave ForwardingType and ForwardStatus at their
			// defaults.
			if (((CSTAp2V3.CSTA_device_feature_types.ForwardParameter)eventP2.ForwardingInformation).ForwardingType == 3)
			{
				eventP3.ForwardingType = 0;
				eventP3.ForwardStatus = false;
			}
			else if (((CSTAp2V3.CSTA_device_feature_types.ForwardParameter)eventP2.ForwardingInformation).ForwardingType == 2)
			{
				eventP3.ForwardingType = 0;
				eventP3.ForwardStatus = true;
			}
			else if (((CSTAp2V3.CSTA_device_feature_types.ForwardParameter)eventP2.ForwardingInformation).ForwardingType == 9)
			{
				// Codes 9 and 8 give XML type 1.
				eventP3.ForwardingType = 1;
				eventP3.ForwardStatus = false;
			}
			else if (((CSTAp2V3.CSTA_device_feature_types.ForwardParameter)eventP2.ForwardingInformation).ForwardingType == 8)
			{
				eventP3.ForwardingType = 1;
				eventP3.ForwardStatus = true;
			}
			else if (((CSTAp2V3.CSTA_device_feature_types.ForwardParameter)eventP2.ForwardingInformation).ForwardingType == 7)
			{
				// Codes 7 and 6 give XML type 2.
				eventP3.ForwardingType = 2;
				eventP3.ForwardStatus = false;
			}
			else if (((CSTAp2V3.CSTA_device_feature_types.ForwardParameter)eventP2.ForwardingInformation).ForwardingType == 6)
			{
				eventP3.ForwardingType = 2;
				eventP3.ForwardStatus = true;
			}
			else if (((CSTAp2V3.CSTA_device_feature_types.ForwardParameter)eventP2.ForwardingInformation).ForwardingType == 1)
			{
				// Codes 1 and 0 give XML type 8, with status false for 1 and true for 0.
				eventP3.ForwardingType = 8;
				eventP3.ForwardStatus = false;
			}
			else if (((CSTAp2V3.CSTA_device_feature_types.ForwardParameter)eventP2.ForwardingInformation).ForwardingType == 0)
			{
				eventP3.ForwardingType = 8;
				eventP3.ForwardStatus = true;
			}
			else if (((CSTAp2V3.CSTA_device_feature_types.ForwardParameter)eventP2.ForwardingInformation).ForwardingType == 17)
			{
				// Codes 17 and 16 give XML type 6.
				eventP3.ForwardingType = 6;
				eventP3.ForwardStatus = false;
			}
			else if (((CSTAp2V3.CSTA_device_feature_types.ForwardParameter)eventP2.ForwardingInformation).ForwardingType == 16)
			{
				eventP3.ForwardingType = 6;
				eventP3.ForwardStatus = true;
			}
			else if (((CSTAp2V3.CSTA_device_feature_types.ForwardParameter)eventP2.ForwardingInformation).ForwardingType == 15)
			{
				// Codes 15 and 14 give XML type 7.
				eventP3.ForwardingType = 7;
				eventP3.ForwardStatus = false;
			}
			else if (((CSTAp2V3.CSTA_device_feature_types.ForwardParameter)eventP2.ForwardingInformation).ForwardingType == 14)
			{
				eventP3.ForwardingType = 7;
				eventP3.ForwardStatus = true;
			}
			else if (((CSTAp2V3.CSTA_device_feature_types.ForwardParameter)eventP2.ForwardingInformation).ForwardingType == 5)
			{
				// Codes 5 and 4 give XML type 9.
				eventP3.ForwardingType = 9;
				eventP3.ForwardStatus = false;
			}
			else if (((CSTAp2V3.CSTA_device_feature_types.ForwardParameter)eventP2.ForwardingInformation).ForwardingType == 4)
			{
				eventP3.ForwardingType = 9;
				eventP3.ForwardStatus = true;
			}
			else if (((CSTAp2V3.CSTA_device_feature_types.ForwardParameter)eventP2.ForwardingInformation).ForwardingType == 13)
			{
				// Codes 13 and 12 give XML type 10.
				eventP3.ForwardingType = 10;
				eventP3.ForwardStatus = false;
			}
			else if (((CSTAp2V3.CSTA_device_feature_types.ForwardParameter)eventP2.ForwardingInformation).ForwardingType == 12)
			{
				eventP3.ForwardingType = 10;
				eventP3.ForwardStatus = true;
			}
			else if (((CSTAp2V3.CSTA_device_feature_types.ForwardParameter)eventP2.ForwardingInformation).ForwardingType == 11)
			{
				// Codes 11 and 10 give XML type 11. For example, CSTAp2 code 10 yields type 11
				// with ForwardStatus true.
				eventP3.ForwardingType = 11;
				eventP3.ForwardStatus = false;
			}
			else if (((CSTAp2V3.CSTA_device_feature_types.ForwardParameter)eventP2.ForwardingInformation).ForwardingType == 10)
			{
				eventP3.ForwardingType = 11;
				eventP3.ForwardStatus = true;
			}
			// A ForwardDN inside the forward parameter takes priority and fills only
			// ForwardTo.Number. The event-level ForwardedTo is used only when there is no
			// ForwardDN.
			if (((CSTAp2V3.CSTA_device_feature_types.ForwardParameter)eventP2.ForwardingInformation).HasForwardDN())  eventP3.ForwardTo.Number = ((CSTAp2V3.CSTA_device_feature_types.ForwardParameter)eventP2.ForwardingInformation).ForwardDN;
			else if (eventP2.HasForwardedTo()) MapCSTAp2DevId2CSTAp3XMLDevId(eventP3.ForwardTo, eventP2.ForwardedTo);
		}
		#endregion

		#region CSTAp2 structures to CSTAp3XML structures

		/// <summary>
		/// Turns a CSTAp2 connection list into XML items. Each CSTAp2 element is one of seven
		/// alternatives, and each alternative fills the matching new connection, old connection and
		/// endpoint members.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAp2ConnList2CSTAp3XMLConnList(CSTAp3XMLEd3.Ed3.ConnectionList eventP3, CSTAp2V3.CSTA_connection_states.ConnectionList connList)
		{
			// A null list is not an error and simply adds nothing to the XML list.
			if (connList == null) return;
			for (int i = 0; i < connList.Count; i++)
			{
				// Elements are processed in order, so the XML list keeps the CSTAp2 order.
				CSTAp2V3.CSTA_connection_states.ConnectionList._element_ conn = connList[i];
				// Each item is created from the XML list but is not in the list until the Add at
				// the end of the loop. An element matching no alternative is still added, as an
				// empty item.
				CSTAp3XMLEd3.Ed3.ConnectionList._connectionListItem_list._connectionListItem item = eventP3.ConnectionListItem_list.NewElement();
				if (conn.IsAllInformation())
				{
					MapCSTAp2ConnId2CSTAp3XMLConnId(item.NewConnection, conn.AllInformation.NewConnection);
					MapCSTAp2ConnId2CSTAp3XMLConnId(item.OldConnection, conn.AllInformation.OldConnection);
					// The endpoint device comes from MapCSTAp2DevId2CSTAp3DevId, which writes only
					// device numbers, as type 0, and dialing numbers, as type 1.
					MapCSTAp2DevId2CSTAp3DevId(item.Endpoint.Choice.DeviceID, conn.AllInformation.DeviceID);
				}
				else if (conn.IsDeviceIDAndOldConnection())
				{
					// Old connection and device: no new connection is set for this element.
					MapCSTAp2ConnId2CSTAp3XMLConnId(item.OldConnection, conn.DeviceIDAndOldConnection.OldConnection);
					MapCSTAp2DevId2CSTAp3DevId(item.Endpoint.Choice.DeviceID, conn.DeviceIDAndOldConnection.DeviceID);
				}
				else if (conn.IsDeviceIDOnly())
				{
					// Device only: the item carries just the endpoint, with no connections.
					MapCSTAp2DevId2CSTAp3DevId(item.Endpoint.Choice.DeviceID, conn.DeviceIDOnly);
				}
				else if (conn.IsNewAndOldConnections())
				{
					// New and old connections: the endpoint is left unset here, although
					// GetConnectionListParticipants reads the new connection's device for this
					// alternative.
					MapCSTAp2ConnId2CSTAp3XMLConnId(item.NewConnection, conn.NewAndOldConnections.NewConnection);
					MapCSTAp2ConnId2CSTAp3XMLConnId(item.OldConnection, conn.NewAndOldConnections.OldConnection);
				}
				else if (conn.IsNewConnectionAndDeviceID())
				{
					// New connection and device: the endpoint device is explicit in the element.
					MapCSTAp2ConnId2CSTAp3XMLConnId(item.NewConnection, conn.NewConnectionAndDeviceID.NewConnection);
					MapCSTAp2DevId2CSTAp3DevId(item.Endpoint.Choice.DeviceID, conn.NewConnectionAndDeviceID.DeviceID);
				}
				else if (conn.IsNewConnectionOnly())
				{
					// New connection only: the connection is mapped and the endpoint number is
					// taken from its device when that device is a static dialing number.
					MapCSTAp2ConnId2CSTAp3XMLConnId(item.NewConnection, conn.NewConnectionOnly);
					string realNumber = null;
					if (conn.NewConnectionOnly.HasDevice() && conn.NewConnectionOnly.Device.IsStaticID() && conn.NewConnectionOnly.Device.StaticID.IsDialingNumber())
					{
						realNumber = conn.NewConnectionOnly.Device.StaticID.DialingNumber;
					}
					// Only Number is set on the endpoint. Device numbers and dynamic IDs leave the
					// endpoint empty.
					if (realNumber != null) item.Endpoint.Choice.DeviceID.Number = realNumber;
				}
				else if (conn.IsOldConnectionOnly())
				{
					// Old connection only: the same endpoint rule as above, applied to the old
					// connection's device.
					MapCSTAp2ConnId2CSTAp3XMLConnId(item.OldConnection, conn.OldConnectionOnly);
					string realNumber = null;
					if (conn.OldConnectionOnly.HasDevice() && conn.OldConnectionOnly.Device.IsStaticID() && conn.OldConnectionOnly.Device.StaticID.IsDialingNumber())
					{
						realNumber = conn.OldConnectionOnly.Device.StaticID.DialingNumber;
					}
					if (realNumber != null) item.Endpoint.Choice.DeviceID.Number = realNumber;
				}
				// The filled item is appended to the XML list.
				eventP3.ConnectionListItem_list.Add(item);
			}
		}

		/// <summary>
		/// Maps a CSTAp2 subject device into an XML SubjectDeviceID, one alternative at a time. A
		/// null device throws ArgumentException, and CSTAp2 NotRequired becomes the XML Restricted
		/// alternative.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAp2DevId2CSTAp3XMLDevId(CSTAp3XMLEd3.Ed3.SubjectDeviceID eventP3, CSTAp2V3.CSTA_device_identifiers.SubjectDeviceID devId)
		{
			if (devId == null) throw new System.ArgumentException("Invalid value!");
			// A device identifier goes through the extended mapper, which sets both Number and
			// TypeOfNumber.
			if (devId.IsDeviceIdentifier()) MapCSTAp2ExtDevId2CSTAp3XMLDevId(eventP3.Choice.DeviceIdentifier, devId.DeviceIdentifier);
			else if (devId.IsNotKnown()) eventP3.Choice.NotKnown.Empty = null;
			else if (devId.IsNotRequired()) eventP3.Choice.Restricted.Empty = null;
		}

		/// <summary>
		/// The overload for a bare XML DeviceID target. Only the device-identifier alternative is
		/// copied. NotKnown and NotRequired leave the target untouched, because a DeviceID has no
		/// alternative for them.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAp2DevId2CSTAp3XMLDevId(CSTAp3XMLEd3.Ed3.DeviceID eventP3, CSTAp2V3.CSTA_device_identifiers.SubjectDeviceID devId)
		{
			if (devId == null) throw new System.ArgumentException("Invalid value!");
			if (devId.IsDeviceIdentifier()) MapCSTAp2ExtDevId2CSTAp3XMLDevId(eventP3, devId.DeviceIdentifier);
		}

		/// <summary>
		/// Calling device to XML CallingDeviceID. A null device throws ArgumentException, NotKnown
		/// stays NotKnown, and NotRequired becomes Restricted.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAp2SubDevId2CSTAp3XMLCallingDevId(CSTAp3XMLEd3.Ed3.CallingDeviceID eventP3, CSTAp2V3.CSTA_device_identifiers.CallingDeviceID devId)
		{
			if (devId == null) throw new System.ArgumentException("Invalid value!");
			if (devId.IsDeviceIdentifier()) MapCSTAp2ExtDevId2CSTAp3XMLDevId(eventP3.Choice.DeviceIdentifier, devId.DeviceIdentifier);
			else if (devId.IsNotKnown()) eventP3.Choice.NotKnown.Empty = null;
			else if (devId.IsNotRequired()) eventP3.Choice.Restricted.Empty = null;
		}

		/// <summary>
		/// The same calling-device mapping, for XML targets typed as SubjectDeviceID, as in the
		/// originated event.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAp2SubDevId2CSTAp3XMLCallingDevId2(CSTAp3XMLEd3.Ed3.SubjectDeviceID eventP3, CSTAp2V3.CSTA_device_identifiers.CallingDeviceID devId)
		{
			if (devId == null) throw new System.ArgumentException("Invalid value!");
			if (devId.IsDeviceIdentifier()) MapCSTAp2ExtDevId2CSTAp3XMLDevId(eventP3.Choice.DeviceIdentifier, devId.DeviceIdentifier);
			else if (devId.IsNotKnown()) eventP3.Choice.NotKnown.Empty = null;
			else if (devId.IsNotRequired()) eventP3.Choice.Restricted.Empty = null;
		}

		/// <summary>
		/// Called device to XML CalledDeviceID, with the same rules: null throws, NotKnown stays
		/// NotKnown, and NotRequired becomes Restricted.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAp2SubDevId2CSTAp3XMLCalledDevId(CSTAp3XMLEd3.Ed3.CalledDeviceID eventP3, CSTAp2V3.CSTA_device_identifiers.CalledDeviceID devId)
		{
			if (devId == null) throw new System.ArgumentException("Invalid value!");
			if (devId.IsDeviceIdentifier()) MapCSTAp2ExtDevId2CSTAp3XMLDevId(eventP3.Choice.DeviceIdentifier, devId.DeviceIdentifier);
			else if (devId.IsNotKnown()) eventP3.Choice.NotKnown.Empty = null;
			else if (devId.IsNotRequired()) eventP3.Choice.Restricted.Empty = null;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAp2CalledDevId2CSTAp3XMLSubDevId2(CSTAp3XMLEd3.Ed3.SubjectDeviceID eventP3, CSTAp2V3.CSTA_device_identifiers.CalledDeviceID devId)
		{
			if (devId == null) throw new System.ArgumentException("Invalid value!");
			if (devId.IsDeviceIdentifier()) MapCSTAp2ExtDevId2CSTAp3XMLDevId(eventP3.Choice.DeviceIdentifier, devId.DeviceIdentifier);
			else if (devId.IsNotKnown()) eventP3.Choice.NotKnown.Empty = null;
			else if (devId.IsNotRequired()) eventP3.Choice.Restricted.Empty = null;
		}

		/// <summary>
		/// Last redirection device. The identifier is read from the CSTAp2 Numberdialed
		/// alternative, and NotRequired is kept as XML NotRequired rather than being turned into
		/// Restricted.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAp2RedirDevId2CSTAp3XMLRedirDevId(CSTAp3XMLEd3.Ed3.RedirectionDeviceID eventP3, CSTAp2V3.CSTA_device_identifiers.RedirectionDeviceID devId)
		{
			if (devId == null) throw new System.ArgumentException("Invalid value!");
			if (devId.IsNumberdialed()) MapCSTAp2ExtDevId2CSTAp3XMLDevId(eventP3.Choice.NumberDialed, devId.Numberdialed);
			else if (devId.IsNotKnown()) eventP3.Choice.NotKnown.Empty = null;
			else if (devId.IsNotRequired()) eventP3.Choice.NotRequired.Empty = null;
		}

		/// <summary>
		/// Sets the XML Number and TypeOfNumber from a CSTAp2 extended device ID. The codes are 0
		/// and 1 for device and dialing numbers, 2 to 8 for explicit private forms, 9 to 14 for
		/// explicit public forms, 15 and 16 for implicit private and public, and 17 for other.
		/// MapCSTAp3XMLDeviceId2CSTAp2CalledDevId reads the same codes back.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAp2ExtDevId2CSTAp3XMLDevId(CSTAp3XMLEd3.Ed3.DeviceID eventP3, CSTAp2V3.CSTA_device_identifiers.ExtendedDeviceID extDevId)
		{
			if (extDevId == null) throw new System.ArgumentException("Invalid value!");
			if (extDevId.IsDeviceIdentifier())
			{
				// A device number is a 64-bit value formatted with ToString, and the reverse
				// mappers read it back with Int64.Parse.
				if (extDevId.DeviceIdentifier.IsDeviceNumber())
				{
					eventP3.Number = extDevId.DeviceIdentifier.DeviceNumber.ToString();
					eventP3.TypeOfNumber = 0;
				}
				else if (extDevId.DeviceIdentifier.IsDialingNumber())
				{
					eventP3.Number = extDevId.DeviceIdentifier.DialingNumber;
					eventP3.TypeOfNumber = 1;
				}
			}
			else if (extDevId.IsImplicitPublic())
			{
				// Implicit public numbers are type 16.
				eventP3.Number = extDevId.ImplicitPublic;
				eventP3.TypeOfNumber = 16;
			}
			else if (extDevId.IsExplicitPublic())
			{
				// Explicit public numbers use types 9 to 14, one for each public numbering kind.
				// For example, a National number becomes type 11.
				if (extDevId.ExplicitPublic.IsUnknown())
				{
					eventP3.Number = extDevId.ExplicitPublic.Unknown;
					eventP3.TypeOfNumber = 14;
				}
				else if (extDevId.ExplicitPublic.IsInternational())
				{
					eventP3.Number = extDevId.ExplicitPublic.International;
					eventP3.TypeOfNumber = 10;
				}
				else if (extDevId.ExplicitPublic.IsNational())
				{
					eventP3.Number = extDevId.ExplicitPublic.National;
					eventP3.TypeOfNumber = 11;
				}
				else if (extDevId.ExplicitPublic.IsNetworkspecific())
				{
					eventP3.Number = extDevId.ExplicitPublic.Networkspecific;
					eventP3.TypeOfNumber = 12;
				}
				else if (extDevId.ExplicitPublic.IsSubscriber())
				{
					eventP3.Number = extDevId.ExplicitPublic.Subscriber;
					eventP3.TypeOfNumber = 13;
				}
				else if (extDevId.ExplicitPublic.IsAbbreviated())
				{
					eventP3.Number = extDevId.ExplicitPublic.Abbreviated;
					eventP3.TypeOfNumber = 9;
				}
			}
			else if (extDevId.IsImplicitPrivate())
			{
				// Implicit private numbers are type 15.
				eventP3.Number = extDevId.ImplicitPrivate;
				eventP3.TypeOfNumber = 15;
			}
			else if (extDevId.IsExplicitPrivate())
			{
				// Explicit private numbers use types 2 to 8. For example, a Level1RegionalNumber
				// becomes type 3 and a LocalNumber becomes type 6.
				if (extDevId.ExplicitPrivate.IsUnknown())
				{
					eventP3.Number = extDevId.ExplicitPrivate.Unknown;
					eventP3.TypeOfNumber = 8;
				}
				else if (extDevId.ExplicitPrivate.IsLevel3RegionalNumber())
				{
					eventP3.Number = extDevId.ExplicitPrivate.Level3RegionalNumber;
					eventP3.TypeOfNumber = 5;
				}
				else if (extDevId.ExplicitPrivate.IsLevel2RegionalNumber())
				{
					eventP3.Number = extDevId.ExplicitPrivate.Level2RegionalNumber;
					eventP3.TypeOfNumber = 4;
				}
				else if (extDevId.ExplicitPrivate.IsLevel1RegionalNumber())
				{
					eventP3.Number = extDevId.ExplicitPrivate.Level1RegionalNumber;
					eventP3.TypeOfNumber = 3;
				}
				else if (extDevId.ExplicitPrivate.IsPTNSpecificNumber())
				{
					eventP3.Number = extDevId.ExplicitPrivate.PTNSpecificNumber;
					eventP3.TypeOfNumber = 7;
				}
				else if (extDevId.ExplicitPrivate.IsLocalNumber())
				{
					eventP3.Number = extDevId.ExplicitPrivate.LocalNumber;
					eventP3.TypeOfNumber = 6;
				}
				else if (extDevId.ExplicitPrivate.IsAbbreviated())
				{
					eventP3.Number = extDevId.ExplicitPrivate.Abbreviated;
					eventP3.TypeOfNumber = 2;
				}
			}
			else if (extDevId.IsOther())
			{
				// The other alternative is a byte array, so it is rendered as hex and tagged as
				// type 17. The reverse mapper decodes type 17 with HexStringToByteArray.
				eventP3.Number = ByteArray.ByteArrayToHexString(extDevId.Other, null, -1);
				eventP3.TypeOfNumber = 17;
			}
		}

		/// <summary>
		/// Copies a CSTAp2 connection ID into the XML form. The XML form takes the call/device pair
		/// whenever a call is present, and the bare device otherwise.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAp2ConnId2CSTAp3XMLConnId(CSTAp3XMLEd3.Ed3.ConnectionID connIdP3, CSTAp2V3.CSTA_call_connection_identifiers.ConnectionID connIdP2)
		{
			// A null CSTAp2 connection is replaced by a new XML ConnectionID with an empty CallID,
			// so callers can pass optional fields without checking them.
			if (connIdP2 == null)
			{
				connIdP3.SetValue(NewConnectionID());
				return;
			}
			// deviceP3 points at the XML device slot to fill. It stays null when CSTAp2 has no
			// device.
			CSTAp3XMLEd3.Ed3.LocalDeviceID deviceP3 = null;

			// When a call is present, the XML Sequence alternative is used. The call bytes become
			// a hex CallID, and the device, if any, goes into Sequence.DeviceID.
			if (connIdP2.HasCall())
			{
				connIdP3.Choice.Sequence.CallID = ByteArray.ByteArrayToHexString(connIdP2.Call, "", -1);
				if (connIdP2.HasDevice())
					deviceP3 = connIdP3.Choice.Sequence.DeviceID;
			}
			else if (connIdP2.HasDevice())
			{
				// When there is no call, the device goes into the bare DeviceID alternative.
				deviceP3 = connIdP3.Choice.DeviceID;
			}

			// A call with no device, or a connection with neither, ends here with only CallID
			// written, or nothing at all.
			if (deviceP3 == null)
				return;

			// Static device numbers are type 0 and static dialing numbers are type 1.
			// MapCSTAp3XMLConnectionId2CSTAp2ConnId reads these same codes back.
			if (connIdP2.Device.IsStaticID())
			{
				if (connIdP2.Device.StaticID.IsDeviceNumber())
				{
					deviceP3.Number = connIdP2.Device.StaticID.DeviceNumber.ToString();
					deviceP3.TypeOfNumber = 0;
				}
				else if (connIdP2.Device.StaticID.IsDialingNumber())
				{
					deviceP3.Number = connIdP2.Device.StaticID.DialingNumber;
					deviceP3.TypeOfNumber = 1;
				}
			}
			else if (connIdP2.Device.IsDynamicID())
			{
				// Dynamic IDs are byte arrays, rendered as hex and tagged with type 2. This code
				// applies only to connection devices. In a full device ID, 2 means an explicit
				// private abbreviated number.
				deviceP3.Number = ByteArray.ByteArrayToHexString(connIdP2.Device.DynamicID, "", -1);
				deviceP3.TypeOfNumber = 2;
			}
		}		

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static CSTAp3XMLEd3.Ed3.ConnectionID NewConnectionID()
		{
			CSTAp3XMLEd3.Ed3.ConnectionID connIdP3 = new CSTAp3XMLEd3.Ed3.ConnectionID();
			connIdP3.Choice.Sequence.CallID = "";
			return connIdP3;
		}

		/// <summary>
		/// Fills a CSTAp2 connection from its XML form, in place. It is the inverse of
		/// MapCSTAp2ConnId2CSTAp3XMLConnId for device types 0, 1 and 2.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAp3XMLConnectionId2CSTAp2ConnId(CSTAp2V3.CSTA_call_connection_identifiers.ConnectionID connIdP2, CSTAp3XMLEd3.Ed3.ConnectionID connIdP3)
		{
			// A null XML connection throws ArgumentException, which every request mapper above
			// passes on to its caller.
			if (connIdP3 == null) throw new System.ArgumentException("Invalid value!");
			CSTAp3XMLEd3.Ed3.LocalDeviceID deviceP3;
			// The Sequence alternative carries a hex CallID, decoded into CSTAp2 Call bytes,
			// together with a device. Otherwise only the bare device is read.
			if (connIdP3.Choice.IsSequence())
			{
				connIdP2.Call = ByteArray.HexStringToByteArray(connIdP3.Choice.Sequence.CallID);
				deviceP3 = connIdP3.Choice.Sequence.DeviceID;
			}
			else
			{
				deviceP3 = connIdP3.Choice.DeviceID;
			}
			
			// TypeOfNumber 2 means a dynamic ID given as hex, 0 a static device number and 1 a
			// static dialing number. Any other code leaves the CSTAp2 device unset.
			if (deviceP3.TypeOfNumber == 2)
			{
				connIdP2.Device.DynamicID = ByteArray.HexStringToByteArray(deviceP3.Number);
			}
			else if (deviceP3.TypeOfNumber == 0)
			{
				// Int64.Parse throws FormatException for a non-numeric Number and
				// OverflowException for a value outside the 64-bit range. The request mapping then
				// fails at this point.
				connIdP2.Device.StaticID.DeviceNumber = System.Int64.Parse(deviceP3.Number);
			}
			else if (deviceP3.TypeOfNumber == 1)
			{
				connIdP2.Device.StaticID.DialingNumber = deviceP3.Number;
			}
		}

		/// <summary>
		/// Copies a plain CSTAp2 DeviceID into XML. A device number becomes type 0 and a dialing
		/// number becomes type 1. A null device throws ArgumentException.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAp2DevId2CSTAp3DevId(CSTAp3XMLEd3.Ed3.DeviceID devIdP3, CSTAp2V3.CSTA_device_identifiers.DeviceID devId)
		{
			if (devId == null) throw new System.ArgumentException("Invalid value!");
			if (devId.IsDeviceNumber())
			{
				devIdP3.Number = devId.DeviceNumber.ToString();
				devIdP3.TypeOfNumber = 0;
			}
			else if (devId.IsDialingNumber())
			{
				devIdP3.Number = devId.DialingNumber;
				devIdP3.TypeOfNumber = 1;
			}
		}

		/// <summary>
		/// The narrow reverse mapper. XML type 0 is parsed into DeviceNumber and type 1 is copied
		/// into DialingNumber. Codes 2 to 17 leave the CSTAp2 DeviceID unset, so such numbers are
		/// lost for calling devices, forwarding devices and transfer targets.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAp3XMLDeviceId2CSTAp2DevId(CSTAp2V3.CSTA_device_identifiers.DeviceID devId, CSTAp3XMLEd3.Ed3.DeviceID devIdP3)
		{
			if (devIdP3 == null) throw new System.ArgumentException("Invalid value!");
			if (devIdP3.TypeOfNumber == 0)
			{
				// Int64.Parse throws on non-numeric text or values beyond the 64-bit range.
				devId.DeviceNumber = System.Int64.Parse(devIdP3.Number);
			}
			else if (devIdP3.TypeOfNumber == 1)
			{
				devId.DialingNumber = devIdP3.Number;
			}
		}

		/// <summary>
		/// The wide reverse mapper. Each XML TypeOfNumber from 0 to 17 selects one CSTAp2
		/// identifier alternative, mirroring the codes written by MapCSTAp2ExtDevId2CSTAp3XMLDevId.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAp3XMLDeviceId2CSTAp2CalledDevId(CSTAp2V3.CSTA_device_identifiers.CalledDeviceID devIdP2, CSTAp3XMLEd3.Ed3.DeviceID devIdP3)
		{
			if (devIdP3 == null) throw new System.ArgumentException("Invalid value!");
			// Types 0 and 1 go into the nested DeviceIdentifier.DeviceIdentifier. Type 0 is parsed
			// as a 64-bit number and throws on bad text.
			if (devIdP3.TypeOfNumber == 0)
			{
				devIdP2.DeviceIdentifier.DeviceIdentifier.DeviceNumber = System.Int64.Parse(devIdP3.Number);
			}
			else if (devIdP3.TypeOfNumber == 1)
			{
				devIdP2.DeviceIdentifier.DeviceIdentifier.DialingNumber = devIdP3.Number;
			}
			else if (devIdP3.TypeOfNumber == 2)
			{
				// Types 2 to 8 are explicit private numbers. For example, type 5 sets
				// Level3RegionalNumber and type 8 sets the private Unknown.
				devIdP2.DeviceIdentifier.ExplicitPrivate.Abbreviated = devIdP3.Number;
			}
			else if (devIdP3.TypeOfNumber == 3)
			{
				devIdP2.DeviceIdentifier.ExplicitPrivate.Level1RegionalNumber = devIdP3.Number;
			}
			else if (devIdP3.TypeOfNumber == 4)
			{
				devIdP2.DeviceIdentifier.ExplicitPrivate.Level2RegionalNumber = devIdP3.Number;
			}
			else if (devIdP3.TypeOfNumber == 5)
			{
				devIdP2.DeviceIdentifier.ExplicitPrivate.Level3RegionalNumber = devIdP3.Number;
			}
			else if (devIdP3.TypeOfNumber == 6)
			{
				devIdP2.DeviceIdentifier.ExplicitPrivate.LocalNumber = devIdP3.Number;
			}
			else if (devIdP3.TypeOfNumber == 7)
			{
				devIdP2.DeviceIdentifier.ExplicitPrivate.PTNSpecificNumber = devIdP3.Number;
			}
			else if (devIdP3.TypeOfNumber == 8)
			{
				devIdP2.DeviceIdentifier.ExplicitPrivate.Unknown = devIdP3.Number;
			}
			else if (devIdP3.TypeOfNumber == 9)
			{
				// Types 9 to 14 are explicit public numbers. For example, type 10 sets
				// International and type 14 sets the public Unknown.
				devIdP2.DeviceIdentifier.ExplicitPublic.Abbreviated = devIdP3.Number;
			}
			else if (devIdP3.TypeOfNumber == 10)
			{
				devIdP2.DeviceIdentifier.ExplicitPublic.International = devIdP3.Number;
			}
			else if (devIdP3.TypeOfNumber == 11)
			{
				devIdP2.DeviceIdentifier.ExplicitPublic.National = devIdP3.Number;
			}
			else if (devIdP3.TypeOfNumber == 12)
			{
				devIdP2.DeviceIdentifier.ExplicitPublic.Networkspecific = devIdP3.Number;
			}
			else if (devIdP3.TypeOfNumber == 13)
			{
				devIdP2.DeviceIdentifier.ExplicitPublic.Subscriber = devIdP3.Number;
			}
			else if (devIdP3.TypeOfNumber == 14)
			{
				devIdP2.DeviceIdentifier.ExplicitPublic.Unknown = devIdP3.Number;
			}
			else if (devIdP3.TypeOfNumber == 15)
			{
				// Types 15 and 16 are implicit private and implicit public numbers.
				devIdP2.DeviceIdentifier.ImplicitPrivate = devIdP3.Number;
			}
			else if (devIdP3.TypeOfNumber == 16)
			{
				devIdP2.DeviceIdentifier.ImplicitPublic = devIdP3.Number;
			}
			else if (devIdP3.TypeOfNumber == 17)
			{
				// Type 17 carries hex text, decoded into the byte array of the Other alternative.
				devIdP2.DeviceIdentifier.Other = ByteArray.HexStringToByteArray(devIdP3.Number);
			}
		}

		/// <summary>
		/// Returns the XML Number as a string for any TypeOfNumber from 0 to 17, and an empty
		/// string for any other code. A null argument throws ArgumentException.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static string MapCSTAp3XMLDeviceId2String(CSTAp3XMLEd3.Ed3.DeviceID devIdP3)
		{
			if (devIdP3 == null) throw new System.ArgumentException("Invalid value!");
			if (devIdP3.TypeOfNumber == 0)
			{
				return devIdP3.Number;
			}
			else if (devIdP3.TypeOfNumber == 1)
			{
				return devIdP3.Number;
			}
			else if (devIdP3.TypeOfNumber == 2)
			{
				return devIdP3.Number;
			}
			else if (devIdP3.TypeOfNumber == 3)
			{
				return devIdP3.Number;
			}
			else if (devIdP3.TypeOfNumber == 4)
			{
				return devIdP3.Number;
			}
			else if (devIdP3.TypeOfNumber == 5)
			{
				return devIdP3.Number;
			}
			else if (devIdP3.TypeOfNumber == 6)
			{
				return devIdP3.Number;
			}
			else if (devIdP3.TypeOfNumber == 7)
			{
				return devIdP3.Number;
			}
			else if (devIdP3.TypeOfNumber == 8)
			{
				return devIdP3.Number;
			}
			else if (devIdP3.TypeOfNumber == 9)
			{
				return devIdP3.Number;
			}
			else if (devIdP3.TypeOfNumber == 10)
			{
				return devIdP3.Number;
			}
			else if (devIdP3.TypeOfNumber == 11)
			{
				return devIdP3.Number;
			}
			else if (devIdP3.TypeOfNumber == 12)
			{
				return devIdP3.Number;
			}
			else if (devIdP3.TypeOfNumber == 13)
			{
				return devIdP3.Number;
			}
			else if (devIdP3.TypeOfNumber == 14)
			{
				return devIdP3.Number;
			}
			else if (devIdP3.TypeOfNumber == 15)
			{
				return devIdP3.Number;
			}
			else if (devIdP3.TypeOfNumber == 16)
			{
				return devIdP3.Number;
			}
			else if (devIdP3.TypeOfNumber == 17)
			{
				return devIdP3.Number;
			}
			return "";
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAp2Extensions2CSTAp3Extension(CSTAp3XMLEd3.Ed3.CSTACommonArguments extensionsP3, CSTAp2V3.CSTA_extension_types.CSTACommonArguments extensionsP2)
		{
		}

		/// <summary>
		/// Translates a CSTAp2 local connection state into the XML code. The table is one to one
		/// over 0 to 6: 2 becomes 0, 3 becomes 1, 6 becomes 2, 4 becomes 3, 1 becomes 4, 0 becomes
		/// 5 and 5 becomes 6. Any other input returns -1, which callers store as given.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static int MapCSTAp2LocalConnStateEvent2CSTAp3XMLLocalConnStateEvent(int csta2Value)
		{
			switch (csta2Value)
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

				default:
					return -1;
			}
		}

		/// <summary>
		/// Translates a CSTAp2 event cause into the XML cause code. Several event mappers use fixed
		/// defaults from this table's outputs: 18 (from CSTAp2 5), 70 (from 22), 78 (from 48) and
		/// 109 (from 32). Both CSTAp2 cause 34 and any unlisted value give 98.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static int MapCSTAp2CauseEvent2CSTAp3XMLCauseEvent(int csta2Value)
		{
			switch (csta2Value)
			{
				// Inputs are grouped loosely rather than sorted. For example, 35 to 56 are spread
				// among the lower codes, so a lookup must follow the case labels and not assume
				// any order.
				case 1:
					return 4;

				case 2:
					return 6;

				case 35:
					return 13;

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

				case 36:
					return 28;

				case 37:
					return 30;

				case 13:
					return 33;

				case 38:
					return 35;

				case 14:
					return 37;

				case 39:
					return 31;

				case 40:
					return 39;

				case 41:
					return 42;

				case 42:
					return 43;

				case 43:
					return 44;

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

				case 44:
					return 58;

				case 45:
					return 62;

				case 20:
					return 65;

				case 21:
					return 67;

				case 46:
					return 69;

				case 22:
					return 70;

				case 47:
					return 71;

				case 23:
					return 73;

				case 48:
					return 78;

				case 49:
					return 76;

				case 50:
					return 81;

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

				case 51:
					return 102;

				case 52:
					return 103;

				case 53:
					return 104;

				case 54:
					return 106;

				case 55:
					return 107;

				case 56:
					return 108;

				case 32:
					return 109;

				case 33:
					return 110;

				// CSTAp2 34 gives the same 98 as the default branch, so an unknown cause cannot be
				// told apart from cause 34 after mapping.
				case 34:
					return 98;

				default:
					return 98;
			}
		}

		#endregion

		#region CSTAp2Error to CSTAp3XMLError methods

		/// <summary>
		/// Maps a CSTAp2 universal failure into an XML error code. Each CSTAp2 error category
		/// chooses one alternative of UniversalFailure.Choice and translates its code through its
		/// own table.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static CSTAp3XMLEd3.Ed3.CSTAErrorCode MapCSTAp2UniversalFailure2CSTAp3XML(CSTAp2V3.CSTA_error_definition.UniversalFailure ufP2)
		{
			// The error code is built empty, and one alternative of its UniversalFailure choice is
			// written below.
			CSTAp3XMLEd3.Ed3.CSTAErrorCode errorCodeP3 = new CSTAp3XMLEd3.Ed3.CSTAErrorCode();
			// A null failure is reported as operation error 135, the same value that CSTAp2
			// operational error 4 produces.
			if (ufP2 == null)
			{
				errorCodeP3.UniversalFailure.Choice.Operation = 135;
			}
			else if (ufP2.IsOperationalErrors())
			{
				// Operational errors 1 to 27 each map to one XML operation code. Unlisted values
				// fall back to 41, the same code as error 1.
				switch (ufP2.OperationalErrors)
				{
					case 1:
						errorCodeP3.UniversalFailure.Choice.Operation = 41;
						break;

					case 2:
						errorCodeP3.UniversalFailure.Choice.Operation = 168;
						break;

					case 3:
						errorCodeP3.UniversalFailure.Choice.Operation = 192;
						break;

					case 4:
						errorCodeP3.UniversalFailure.Choice.Operation = 135;
						break;

					case 5:
						errorCodeP3.UniversalFailure.Choice.Operation = 67;
						break;

					case 6:
						errorCodeP3.UniversalFailure.Choice.Operation = 65;
						break;

					case 7:
						errorCodeP3.UniversalFailure.Choice.Operation = 86;
						break;

					case 8:
						errorCodeP3.UniversalFailure.Choice.Operation = 150;
						break;

					case 9:
						errorCodeP3.UniversalFailure.Choice.Operation = 143;
						break;

					case 10:
						errorCodeP3.UniversalFailure.Choice.Operation = 144;
						break;

					case 11:
						errorCodeP3.UniversalFailure.Choice.Operation = 59;
						break;

					case 12:
						errorCodeP3.UniversalFailure.Choice.Operation = 79;
						break;

					case 13:
						errorCodeP3.UniversalFailure.Choice.Operation = 69;
						break;

					case 14:
						errorCodeP3.UniversalFailure.Choice.Operation = 75;
						break;

					case 15:
						errorCodeP3.UniversalFailure.Choice.Operation = 83;
						break;

					case 16:
						errorCodeP3.UniversalFailure.Choice.Operation = 54;
						break;

					case 17:
						errorCodeP3.UniversalFailure.Choice.Operation = 73;
						break;

					case 18:
						errorCodeP3.UniversalFailure.Choice.Operation = 107;
						break;

					case 19:
						errorCodeP3.UniversalFailure.Choice.Operation = 180;
						break;

					case 20:
						errorCodeP3.UniversalFailure.Choice.Operation = 72;
						break;

					case 21:
						errorCodeP3.UniversalFailure.Choice.Operation = 44;
						break;

					case 22:
						errorCodeP3.UniversalFailure.Choice.Operation = 55;
						break;

					case 23:
						errorCodeP3.UniversalFailure.Choice.Operation = 160;
						break;

					case 24:
						errorCodeP3.UniversalFailure.Choice.Operation = 159;
						break;

					case 25:
						errorCodeP3.UniversalFailure.Choice.Operation = 105;
						break;

					case 26:
						errorCodeP3.UniversalFailure.Choice.Operation = 125;
						break;

					case 27:
						errorCodeP3.UniversalFailure.Choice.Operation = 167;
						break;

					default:
						errorCodeP3.UniversalFailure.Choice.Operation = 41;
						break;
				}
			}
			else if (ufP2.IsStateErrors())
			{
				// State errors 1 to 14 map to XML state-incompatibility codes. Unlisted values
				// fall back to 3, as for state error 1.
				switch (ufP2.StateErrors)
				{
					case 1:
						errorCodeP3.UniversalFailure.Choice.StateIncompatibility = 3;
						break;

					case 2:
						errorCodeP3.UniversalFailure.Choice.StateIncompatibility = 17;
						break;

					case 3:
						errorCodeP3.UniversalFailure.Choice.StateIncompatibility = 10;
						break;

					case 4:
						errorCodeP3.UniversalFailure.Choice.StateIncompatibility = 20;
						break;

					case 5:
						errorCodeP3.UniversalFailure.Choice.StateIncompatibility = 25;
						break;

					case 6:
						errorCodeP3.UniversalFailure.Choice.StateIncompatibility = 22;
						break;

					case 7:
						errorCodeP3.UniversalFailure.Choice.StateIncompatibility = 24;
						break;

					case 8:
						errorCodeP3.UniversalFailure.Choice.StateIncompatibility = 21;
						break;

					case 9:
						errorCodeP3.UniversalFailure.Choice.StateIncompatibility = 23;
						break;

					case 10:
						errorCodeP3.UniversalFailure.Choice.StateIncompatibility = 26;
						break;

					case 11:
						errorCodeP3.UniversalFailure.Choice.StateIncompatibility = 27;
						break;

					case 12:
						errorCodeP3.UniversalFailure.Choice.StateIncompatibility = 2;
						break;

					case 13:
						errorCodeP3.UniversalFailure.Choice.StateIncompatibility = 0;
						break;

					case 14:
						errorCodeP3.UniversalFailure.Choice.StateIncompatibility = 19;
						break;

					default:
						errorCodeP3.UniversalFailure.Choice.StateIncompatibility = 3;
						break;
				}
			}
			else if (ufP2.IsSystemResourceErrors())
			{
				// System resource errors 1 to 8 map to XML system-resource codes. Unlisted values
				// give 11, the same as error 1.
				switch (ufP2.SystemResourceErrors)
				{
					case 1:
						errorCodeP3.UniversalFailure.Choice.SystemResourceAvailibility = 11;
						break;

					case 2:
						errorCodeP3.UniversalFailure.Choice.SystemResourceAvailibility = 13;
						break;

					case 3:
						errorCodeP3.UniversalFailure.Choice.SystemResourceAvailibility = 22;
						break;

					case 4:
						errorCodeP3.UniversalFailure.Choice.SystemResourceAvailibility = 24;
						break;

					case 5:
						errorCodeP3.UniversalFailure.Choice.SystemResourceAvailibility = 14;
						break;

					case 6:
						errorCodeP3.UniversalFailure.Choice.SystemResourceAvailibility = 15;
						break;

					case 7:
						errorCodeP3.UniversalFailure.Choice.SystemResourceAvailibility = 18;
						break;

					case 8:
						errorCodeP3.UniversalFailure.Choice.SystemResourceAvailibility = 7;
						break;

					default:
						errorCodeP3.UniversalFailure.Choice.SystemResourceAvailibility = 11;
						break;
				}
			}
			else if (ufP2.IsSubscribedResourceAvailabilityErrors())
			{
				// Subscribed resource errors 1 to 4 map to XML codes 0, 1, 4 and 3. Unlisted
				// values give 0.
				switch (ufP2.SubscribedResourceAvailabilityErrors)
				{
					case 1:
						errorCodeP3.UniversalFailure.Choice.SubscribedResourceAvailability = 0;
						break;

					case 2:
						errorCodeP3.UniversalFailure.Choice.SubscribedResourceAvailability = 1;
						break;

					case 3:
						errorCodeP3.UniversalFailure.Choice.SubscribedResourceAvailability = 4;
						break;

					case 4:
						errorCodeP3.UniversalFailure.Choice.SubscribedResourceAvailability = 3;
						break;

					default:
						errorCodeP3.UniversalFailure.Choice.SubscribedResourceAvailability = 0;
						break;
				}
			}
			else if (ufP2.IsPerformanceErrors())
			{
				// Performance errors 1 and 2 map to 0 and 1. Anything else gives 0.
				switch (ufP2.PerformanceErrors)
				{
					case 1:
						errorCodeP3.UniversalFailure.Choice.PerformanceManagement = 0;
						break;

					case 2:
						errorCodeP3.UniversalFailure.Choice.PerformanceManagement = 1;
						break;

					default:
						errorCodeP3.UniversalFailure.Choice.PerformanceManagement = 0;
						break;
				}
			}
			else if (ufP2.IsSecurityErrors())
			{
				// Security errors start at 0. Codes 3 and 4 both give XML 1, so they cannot be
				// told apart after mapping, and unlisted values give 0.
				switch (ufP2.SecurityErrors)
				{
					case 0:
						errorCodeP3.UniversalFailure.Choice.Security = 0;
						break;

					case 1:
						errorCodeP3.UniversalFailure.Choice.Security = 2;
						break;

					case 2:
						errorCodeP3.UniversalFailure.Choice.Security = 3;
						break;

					case 3:
						errorCodeP3.UniversalFailure.Choice.Security = 1;
						break;

					case 4:
						errorCodeP3.UniversalFailure.Choice.Security = 1;
						break;

					default:
						errorCodeP3.UniversalFailure.Choice.Security = 0;
						break;
				}
			}
			else if (ufP2.IsUnspecifiedErrors())
			{
				// An unspecified error is signalled by selecting the empty Unspecified
				// alternative.
				errorCodeP3.UniversalFailure.Choice.Unspecified.Empty = null;
			}
			else if (ufP2.IsNonStandardErrors())
			{
				// A non-standard error becomes the private error text "User specific error: "
				// followed by the CSTAp2 value formatted with ToString.
				errorCodeP3.UniversalFailure.Choice.PrivateErrorCode = "User specific error: " + ufP2.NonStandardErrors.ToString();
			}
			// If the failure matched no category, the error code is returned without any
			// alternative set.
			return errorCodeP3;
		}

		#endregion

		/// <summary>
		/// Translates the XML participation type to CSTAp2: 2 becomes 0, and 0 or any other value
		/// becomes 1.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static int MapDMCCConferenceType2CSTAp2ParticipationType(int csta3Value)
		{
			switch (csta3Value)
			{
				case 0:
					return 1;

				case 2:
					return 0;
				default:
					return 1;
			}
		}

		/// <summary>
		/// Stores CSTAp2 correlator bytes as the String alternative of the cast CorrelatorData_1.
		/// The request mappers read that same alternative when sending correlator data to CSTAp2.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAp2UserInfo2CSTAp3XMLUserInfo(CSTAp3XMLEd3.Ed3.CorrelatorData eventP3, byte[] bs)
		{
			((CSTAp3XMLEd3.Ed3.CorrelatorData_1)eventP3).Choice.String = bs;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MapCSTAp3XMLUserInfo2CSTAp2UserInfo(CSTAp2V3.CSTA_device_feature_types.CorrelatorData eventP2, CSTAp3XMLEd3.Ed3.CorrelatorData eventP3)
		{
			if (((CSTAp3XMLEd3.Ed3.CorrelatorData_1)eventP3).Choice.IsString()) ((Asn1OctetStringType)eventP2).SetValue(((CSTAp3XMLEd3.Ed3.CorrelatorData_1)eventP3).Choice.String);
		}

		/// <summary>
		/// Returns, in list order, the dialing numbers of the parties named in connList, leaving
		/// out skippedNumber. A null or empty list gives an empty result. A null skippedNumber
		/// leaves out nothing. Duplicates are kept.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static System.Collections.IList GetConnectionListParticipants(string skippedNumber, CSTAp2V3.CSTA_connection_states.ConnectionList connList)
		{
			// A fresh list is returned on every call, so callers may add to it, as both event
			// mappers do when falling back to the reported number.
			System.Collections.IList participants = new System.Collections.ArrayList();

			if (connList != null && connList.Count >= 0)
			{
				// Each element is checked against the alternatives in a fixed order.
				// Old-connection-only elements match none of them and never contribute a party.
				for (int i = 0; i < connList.Count; i++)
				{
					CSTAp2V3.CSTA_connection_states.ConnectionList._element_ conn = connList[i];
					CSTAp2V3.CSTA_device_identifiers.DeviceID realParty = null;
					// For new-connection-only elements, the party is the connection's device, used
					// only when the connection has a device that is a static ID.
					if (conn.IsNewConnectionOnly() && conn.NewConnectionOnly.HasDevice() && conn.NewConnectionOnly.Device.IsStaticID())
					{
						realParty = conn.NewConnectionOnly.Device.StaticID;
					}
					else if (conn.IsDeviceIDOnly())
					{
						// Elements that hold a device ID directly contribute it without further
						// checks.
						realParty = conn.DeviceIDOnly;
					}
					else if (conn.IsNewConnectionAndDeviceID())
					{
						realParty = conn.NewConnectionAndDeviceID.DeviceID;
					}
					else if (conn.IsNewAndOldConnections() && conn.NewAndOldConnections.NewConnection.HasDevice() && conn.NewAndOldConnections.NewConnection.Device.IsStaticID())
					{
						// For new-and-old elements, only the new connection's static device
						// counts, and the old connection is ignored.
						realParty = conn.NewAndOldConnections.NewConnection.Device.StaticID;
					}
					else if (conn.IsDeviceIDAndOldConnection())
					{
						realParty = conn.DeviceIDAndOldConnection.DeviceID;
					}
					else if (conn.IsAllInformation())
					{
						realParty = conn.AllInformation.DeviceID;
					}

					// Only dialing-number parties are collected, so device-number IDs are skipped.
					// string.Equals lets a null skippedNumber match nothing. For example, with
					// skippedNumber "A" and parties A, B and B, the result is B, B.
					if (realParty != null && realParty.IsDialingNumber() && !string.Equals(skippedNumber, realParty.DialingNumber))
					{
						participants.Add(realParty.DialingNumber);
					}
				}
			}
			// The result keeps the order in which the parties appear in the CSTAp2 list.
			return participants;
		}
		#endregion
	}
}
