using System;

using Unigone.Asn1RT.Type;
using Unigone.Asn1RT.Util;

using CSTAp3XMLEd3.PDUS;
using CSTAp3XMLEd3.Ed3;

namespace SipCSTA
{
	/// <summary>
	/// <b>SipCSTA high level</b><p>
	/// A <code>DeviceContext</code> is created for each local extension to unify the
	/// management of all the TSAPI/SIP interactions.
	/// </summary>
	public class DeviceContext
	{
		/// <summary>
		/// The SipCSTA Proxy used by this DeviceContext.
		/// </summary>
		private SipCSTAProxy proxy;
		
		/// <summary>
		/// A reference to the number normalizer (a.k.a. dial plan) interface.
		/// Is used to normalize phone numbers when composing the CSTA request.
		/// </summary>
		private ISipCSTANumberNormalizer twsNormalizer;
		
		/// <summary>
		/// This device's own address, written into incoming events and connection lists wherever a
		/// number equals the local dialing number. Outgoing requests do not use it; they take the
		/// dialing number from phoneContext instead.
		/// </summary>
		private string telURI;
		/// <summary>
		/// Supplies DialingNumber, which every local-device comparison uses, and is passed to both
		/// dial-plan calls. Both it and its DialingNumber must be non-null once mapping starts,
		/// because Equals is called directly on DialingNumber.
		/// </summary>
		private TWSCSTAPhoneContext phoneContext;
		/// <summary>
		/// Within this class it is read only by the SipURI property and ToString.
		/// </summary>
		private string sipURI;
		private string callID;
		/// <summary>
		/// Raw bytes set from outside through CrossRefID; GetCrossRefIDToString renders them as hex
		/// for ToString.
		/// </summary>
		private byte[] crossRefID;
		/// <summary>
		/// Type-of-number value shared between the two directions. setCrossRefID overwrites it from
		/// each incoming connection device it finds, and setCallIDs(ConnectionID) copies it onto
		/// outgoing connection devices. It keeps only the last value seen, so a request carries the
		/// plan of the most recently processed result or event, which need not be the call that
		/// request addresses.
		/// </summary>
		private int moduleNumberingPlanIdentification;
		
		/// <summary>
		/// Constructs a new DeviceContext with the specified SipCSTAProxy, telURI, 
		/// phoneContext and sipURI.
		/// @param proxy   A sipCSTA proxy that associated to this context
		/// @param telURI  The device's global telURI
		/// @param phoneContext The TWS Phone Context of this device
		/// @param sipURI  The SIP URI of this device
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public DeviceContext(SipCSTAProxy proxy, string telURI, TWSCSTAPhoneContext phoneContext, string sipURI)
		{
			// Arguments are stored without validation. The proxy is dereferenced just below, so a
			// null proxy fails at construction, while a null phoneContext fails only at the first
			// mapping that reads DialingNumber.
			this.proxy = proxy;
			this.telURI = telURI;
			this.phoneContext = phoneContext;
			this.sipURI = sipURI;

			// Value stamped on outgoing connection devices until the first incoming connection ID
			// records a real one through setCrossRefID.
			this.moduleNumberingPlanIdentification = 1;

			// The proxy's TWSProxy serves as the dial plan in both directions:
			// GetSipCSTANormalizedNumber for outgoing numbers and GetTWSCSTANormalizedNumber for
			// incoming ones. The reference is read once here, so a later change to the proxy's
			// TWSProxy does not reach this context.
			twsNormalizer = proxy.TWSProxy;
		}
		
		/// <summary>
		/// Gets or sets the sip URI of the subscriber (e.g. "sip:devicename@sip_domain").
		/// </summary>
		public string SipURI
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return sipURI;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				sipURI = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the Call-ID of the connection. Used for handling multiple
		/// simultaneous SIP dialogs.
		/// </summary>
		public string CallID
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return callID;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				callID = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the telURI of this subscriber in RFC2806 format.
		/// </summary>
		public string TelURI
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return telURI;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				telURI = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the TWS phone context (national) in which device is registered.
		/// </summary>
		public TWSCSTAPhoneContext PhoneContext
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return phoneContext;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				phoneContext = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the CrossRefID of a call.
		/// </summary>
		public byte[] CrossRefID
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return crossRefID;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				crossRefID = value;
			}
		}
		
		/// <summary>
		/// Formats the stored cross-reference bytes as hexadecimal text through the ASN.1 runtime's
		/// ByteArray helper; ToString uses it to show the call reference.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public string GetCrossRefIDToString()
		{
			return ByteArray.ByteArrayToHexString(crossRefID, (string)null, - 1);
		}

		/// <summary>
		/// Maps a SipCSTA request PDU to a CSTA Phase 1 request PDU.
		/// </summary>
		/// <param name="pdu">The SipCSTA PDU to convert.</param>
		/// <param name="invokeID">The invoke identifier for CSTA.</param>
		/// <returns>A CSTA request PDU.</returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal CSTAp1V3.Remote_Operations_Generic_ROS_PDUs.ROS MapCSTAp3XMLService2CSTAp1(TelServicePDU pdu, long invokeID)
		{
			// Tests the service kinds in a fixed order and maps the first one the PDU reports.
			// Each branch runs the matching Map3to1 method, which rewrites numbers before the
			// generic mapper sees them, then wraps the argument in a ROS envelope carrying
			// invokeID. The integer given to BuildROSp1Argument differs per service and equals the
			// value the phase 2 path passes for the same service; for example, make call uses 10
			// in both.
			if (pdu.IsMakeCall())
			{
				CSTAp1V3.CSTA_make_call.MakeCallArgument makeCallp1 = Map3to1MakeCall((MakeCall)pdu.MakeCall);

                CSTAp1V3.Remote_Operations_Generic_ROS_PDUs.ROS request_service_data_element = CSTAp1p3XMLMapper.BuildROSp1Argument(10, makeCallp1, invokeID);
				
				return request_service_data_element;
			}
			else if (pdu.IsAnswerCall())
			{
				CSTAp1V3.CSTA_answer_call.AnswerCallArgument answerp1 = Map3to1AnswerCall((AnswerCall)pdu.AnswerCall);
				
                CSTAp1V3.Remote_Operations_Generic_ROS_PDUs.ROS request_service_data_element = CSTAp1p3XMLMapper.BuildROSp1Argument(2, answerp1, invokeID);
				
				return request_service_data_element;
			}
			else if (pdu.IsClearConnection())
			{
				CSTAp1V3.CSTA_clear_connection.ClearConnectionArgument clearConnectionp1 = Map3to1ClearConnection((ClearConnection)pdu.ClearConnection);
				
                CSTAp1V3.Remote_Operations_Generic_ROS_PDUs.ROS request_service_data_element = CSTAp1p3XMLMapper.BuildROSp1Argument(5, clearConnectionp1, invokeID);
				
				return request_service_data_element;
			}
			else if (pdu.IsSetForwarding())
			{
				// A forwarding request becomes a phase 1 SetFeatureArgument, so its reply arrives
				// as a SetFeatureResult, which MapCSTAp1ReturnResult2CSTAp3XML turns back into a
				// SetForwardingResponse.
				CSTAp1V3.CSTA_set_feature.SetFeatureArgument setfeatureArgp1 = Map3to1SetForwarding((SetForwarding)pdu.SetForwarding);
				
                CSTAp1V3.Remote_Operations_Generic_ROS_PDUs.ROS request_service_data_element = CSTAp1p3XMLMapper.BuildROSp1Argument(15, setfeatureArgp1, invokeID);
				
				return request_service_data_element;
			}
			else if (pdu.IsHoldCall())
			{
				CSTAp1V3.CSTA_hold_call.HoldCallArgument holdCallArgp1 = Map3to1HoldCall((HoldCall)pdu.HoldCall);
				
                CSTAp1V3.Remote_Operations_Generic_ROS_PDUs.ROS request_service_data_element = CSTAp1p3XMLMapper.BuildROSp1Argument(9, holdCallArgp1, invokeID);
				
				return request_service_data_element;
			}
			else if (pdu.IsRetrieveCall())
			{
				CSTAp1V3.CSTA_retrieve_call.RetrieveCallArgument retrieveArgp1 = Map3to1RetrieveCall((RetrieveCall)pdu.RetrieveCall);
				
                CSTAp1V3.Remote_Operations_Generic_ROS_PDUs.ROS request_service_data_element = CSTAp1p3XMLMapper.BuildROSp1Argument(14, retrieveArgp1, invokeID);
				
				return request_service_data_element;
			}
			else if (pdu.IsDeflectCall())
			{
				// A deflect request is sent as a divert-call argument; the reply comes back as a
				// DivertCallResult and is mapped to a DeflectCallResponse.
				CSTAp1V3.CSTA_divert_call.DivertCallArgument divertCallArgp1 = Map3to1DeflectCall((DeflectCall)pdu.DeflectCall);
				
                CSTAp1V3.Remote_Operations_Generic_ROS_PDUs.ROS request_service_data_element = CSTAp1p3XMLMapper.BuildROSp1Argument(8, divertCallArgp1, invokeID);
				
				return request_service_data_element;
			}
			else if (pdu.IsTransferCall())
			{
				CSTAp1V3.CSTA_transfer_call.TransferCallArgument transferCallArgp1 = Map3to1TransferCall((TransferCall)pdu.TransferCall);
				
                CSTAp1V3.Remote_Operations_Generic_ROS_PDUs.ROS request_service_data_element = CSTAp1p3XMLMapper.BuildROSp1Argument(16, transferCallArgp1, invokeID);
				
				return request_service_data_element;
			}
			else if (pdu.IsAlternateCall())
			{
				CSTAp1V3.CSTA_alternate_call.AlternateCallArgument alternateCallArgp1 = Map3to1AlternateCall((AlternateCall)pdu.AlternateCall);
				
                CSTAp1V3.Remote_Operations_Generic_ROS_PDUs.ROS request_service_data_element = CSTAp1p3XMLMapper.BuildROSp1Argument(1, alternateCallArgp1, invokeID);
				
				return request_service_data_element;
			}
			else if (pdu.IsReconnectCall())
			{
				CSTAp1V3.CSTA_reconnect_call.ReconnectCallArgument reconnectCallArgp1 = Map3to1ReconnectCall((ReconnectCall)pdu.ReconnectCall);
				
                CSTAp1V3.Remote_Operations_Generic_ROS_PDUs.ROS request_service_data_element = CSTAp1p3XMLMapper.BuildROSp1Argument(13, reconnectCallArgp1, invokeID);
				
				return request_service_data_element;
			}
			else if (pdu.IsConsultationCall())
			{
				CSTAp1V3.CSTA_consultation_call.ConsultationCallArgument consultationCallArgp1 = Map3to1ConsultationCall((ConsultationCall)pdu.ConsultationCall);
				
                CSTAp1V3.Remote_Operations_Generic_ROS_PDUs.ROS request_service_data_element = CSTAp1p3XMLMapper.BuildROSp1Argument(7, consultationCallArgp1, invokeID);
				
				return request_service_data_element;
			}
			else if (pdu.IsConferenceCall())
			{
				CSTAp1V3.CSTA_conference_call.ConferenceCallArgument conferenceCallArgp1 = Map3to1ConferenceCall((ConferenceCall)pdu.ConferenceCall);
				
                CSTAp1V3.Remote_Operations_Generic_ROS_PDUs.ROS request_service_data_element = CSTAp1p3XMLMapper.BuildROSp1Argument(6, conferenceCallArgp1, invokeID);
				
				return request_service_data_element;
			}
			// Reached for any kind not tested above, including single-step transfer, single-step
			// conference and generate digits, which only the phase 2 path maps. The caller then
			// gets null rather than an exception.
			return null;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal Asn1Type MapCSTAp1ReturnResult2CSTAp3XML(Asn1Type rrP1)
		{
			// Chooses the mapper by the runtime type of the decoded result, one type per request
			// kind sent by MapCSTAp3XMLService2CSTAp1. The make call, consultation, transfer and
			// conference results carry connection IDs, so their mappers also call setCrossRefID,
			// which adds tel: prefixes and updates the shared numbering plan.
			if (rrP1 is CSTAp1V3.CSTA_make_call.MakeCallResult)
			{
				return Map1to3MakeCallResult((CSTAp1V3.CSTA_make_call.MakeCallResult) rrP1);
			}
			else if (rrP1 is CSTAp1V3.CSTA_answer_call.AnswerCallResult)
			{
				return Map1to3AnswerCallResult((CSTAp1V3.CSTA_answer_call.AnswerCallResult) rrP1);
			}
			else if (rrP1 is CSTAp1V3.CSTA_clear_connection.ClearConnectionResult)
			{
				return Map1to3ClearConnectionResult((CSTAp1V3.CSTA_clear_connection.ClearConnectionResult) rrP1);
			}
			else if (rrP1 is CSTAp1V3.CSTA_set_feature.SetFeatureResult)
			{
				return Map1to3SetFeatureForwardResult((CSTAp1V3.CSTA_set_feature.SetFeatureResult) rrP1);
			}
			else if (rrP1 is CSTAp1V3.CSTA_hold_call.HoldCallResult)
			{
				return Map1to3HoldCallResult((CSTAp1V3.CSTA_hold_call.HoldCallResult) rrP1);
			}
			else if (rrP1 is CSTAp1V3.CSTA_retrieve_call.RetrieveCallResult)
			{
				return Map1to3RetrieveCallResult((CSTAp1V3.CSTA_retrieve_call.RetrieveCallResult) rrP1);
			}
			else if (rrP1 is CSTAp1V3.CSTA_divert_call.DivertCallResult)
			{
				return Map1to3DivertCallResult((CSTAp1V3.CSTA_divert_call.DivertCallResult) rrP1);
			}
			else if (rrP1 is CSTAp1V3.CSTA_transfer_call.TransferCallResult)
			{
				return Map1to3TransferCallResult((CSTAp1V3.CSTA_transfer_call.TransferCallResult) rrP1);
			}
			else if (rrP1 is CSTAp1V3.CSTA_alternate_call.AlternateCallResult)
			{
				return Map1to3AlternateCallResult((CSTAp1V3.CSTA_alternate_call.AlternateCallResult) rrP1);
			}
			else if (rrP1 is CSTAp1V3.CSTA_reconnect_call.ReconnectCallResult)
			{
				return Map1to3ReconnectCallResult((CSTAp1V3.CSTA_reconnect_call.ReconnectCallResult) rrP1);
			}
			else if (rrP1 is CSTAp1V3.CSTA_consultation_call.ConsultationCallResult)
			{
				return Map1to3ConsultationCallResult((CSTAp1V3.CSTA_consultation_call.ConsultationCallResult) rrP1);
			}
			else if (rrP1 is CSTAp1V3.CSTA_conference_call.ConferenceCallResult)
			{
				return Map1to3ConferenceCallResult((CSTAp1V3.CSTA_conference_call.ConferenceCallResult) rrP1);
			}
			// Any other result type maps to null, and so does a null argument, because an is test
			// on null is false.
			return null;
		}
		
		/// <summary>
		/// Maps a SipCSTA make call request to a CSTA Phase 1 make call argument.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private CSTAp1V3.CSTA_make_call.MakeCallArgument Map3to1MakeCall(MakeCall makeCallp3)
		{
			// The calling device is always overwritten with the local dialing number, whatever the
			// client sent, so the call is placed from this context's extension.
			makeCallp3.CallingDevice.Number = phoneContext.DialingNumber;
			// The called number loses any tel: or sip: prefix, its whitespace and its
			// ;-parameters, then goes through the dial plan. For example, 'tel:+44 20
			// 1234;phone-context=x' reaches the normalizer as '+44201234'.
			makeCallp3.CalledDirectoryNumber.Number = NormalizeTelURIToTWSFormat(makeCallp3.CalledDirectoryNumber.Number);
			
 			// Runs after both rewrites, so the phase 1 argument is built from the adjusted
 			// numbers.
 			CSTAp1V3.CSTA_make_call.MakeCallArgument makeCallp1 = CSTAp1p3XMLMapper.MapCSTAp3XMLMakeCall2CSTAp1(makeCallp3);
			
			return makeCallp1;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private MakeCallResponse Map1to3MakeCallResult(CSTAp1V3.CSTA_make_call.MakeCallResult makeCallRes1)
		{
            MakeCallResponse makeCallRES3 = CSTAp1p3XMLMapper.MapCSTAp1MakeCallResult2CSTAp3XML(makeCallRes1);
			
			// The calling connection ID in the response gets a tel: prefix on its device number,
			// and its type of number becomes the plan stamped on later requests.
			setCrossRefID(makeCallRES3.CallingDevice);
			
			return makeCallRES3;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private CSTAp1V3.CSTA_answer_call.AnswerCallArgument Map3to1AnswerCall(AnswerCall answerCallp3)
		{
			// The connection's device number loses one tel: prefix and takes the recorded
			// numbering plan, the reverse of what setCrossRefID does to incoming connection IDs.
			// For example, 'tel:2001' goes back to '2001'.
			setCallIDs(answerCallp3.CallToBeAnswered);

			CSTAp1V3.CSTA_answer_call.AnswerCallArgument answerCallp1 = CSTAp1p3XMLMapper.MapCSTAp3XMLAnswerCall2CSTAp1(answerCallp3);
			
			return answerCallp1;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private AnswerCallResponse Map1to3AnswerCallResult(CSTAp1V3.CSTA_answer_call.AnswerCallResult answerCallRes1)
		{
            // Mapped without any number rewriting and without updating the recorded numbering
            // plan.
            AnswerCallResponse answerCallRES3 = CSTAp1p3XMLMapper.MapCSTAp1AnswerCallResult2CSTAp3XML(answerCallRes1);
			
			return answerCallRES3;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private CSTAp1V3.CSTA_clear_connection.ClearConnectionArgument Map3to1ClearConnection(ClearConnection clearConnp3)
		{
			// Same outgoing connection treatment as answer: strip one tel: prefix and stamp the
			// recorded plan.
			setCallIDs(clearConnp3.ConnectionToBeCleared);

            CSTAp1V3.CSTA_clear_connection.ClearConnectionArgument clearConnp1 = CSTAp1p3XMLMapper.MapCSTAp3XMLClearConnection2CSTAp1(clearConnp3);
			
			return clearConnp1;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private ClearConnectionResponse Map1to3ClearConnectionResult(CSTAp1V3.CSTA_clear_connection.ClearConnectionResult clearConnRes1)
		{
            // Like the answer result, passed straight through the generic mapper.
            ClearConnectionResponse clearConnRES3 = CSTAp1p3XMLMapper.MapCSTAp1ClearConnectionResult2CSTAp3XML(clearConnRes1);
			
			return clearConnRES3;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private CSTAp1V3.CSTA_hold_call.HoldCallArgument Map3to1HoldCall(HoldCall holdCallp3)
		{
			// The held call's connection device is prepared for the server the same way before
			// mapping.
			setCallIDs(holdCallp3.CallToBeHeld);

            CSTAp1V3.CSTA_hold_call.HoldCallArgument holdCallp1 = CSTAp1p3XMLMapper.MapCSTAp3XMLHoldCall2CSTAp1(holdCallp3);
			
			return holdCallp1;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private HoldCallResponse Map1to3HoldCallResult(CSTAp1V3.CSTA_hold_call.HoldCallResult holdCallRes1)
		{
			HoldCallResponse holdCallRES3 = CSTAp1p3XMLMapper.MapCSTAp1HoldCallResult2CSTAp3XML(holdCallRes1);
			
			return holdCallRES3;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private CSTAp1V3.CSTA_retrieve_call.RetrieveCallArgument Map3to1RetrieveCall(RetrieveCall retrieveCallp3)
		{
			// The retrieved call's connection device is prepared for the server the same way
			// before mapping.
			setCallIDs(retrieveCallp3.CallToBeRetrieved);

			CSTAp1V3.CSTA_retrieve_call.RetrieveCallArgument retrieveCallp1 = CSTAp1p3XMLMapper.MapCSTAp3XMLRetrieveCall2CSTAp1(retrieveCallp3);
			
			return retrieveCallp1;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private RetrieveCallResponse Map1to3RetrieveCallResult(CSTAp1V3.CSTA_retrieve_call.RetrieveCallResult retrieveCallRes1)
		{
			RetrieveCallResponse retrieveCallRES3 = CSTAp1p3XMLMapper.MapCSTAp1RetrieveCallResult2CSTAp3XML(retrieveCallRes1);
			
			return retrieveCallRES3;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private CSTAp1V3.CSTA_divert_call.DivertCallArgument Map3to1DeflectCall(DeflectCall deflectCallp3)
		{
			// The diverted connection gets the outgoing connection treatment. The new destination
			// is a plain number, so it goes through prefix stripping and the dial plan, like a
			// make-call target.
			setCallIDs(deflectCallp3.CallToBeDiverted);
			deflectCallp3.NewDestination.Number = NormalizeTelURIToTWSFormat(deflectCallp3.NewDestination.Number);
			
			CSTAp1V3.CSTA_divert_call.DivertCallArgument deflectCallp1 = CSTAp1p3XMLMapper.MapCSTAp3XMLDeflectCall2CSTAp1(deflectCallp3);
			
			return deflectCallp1;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private DeflectCallResponse Map1to3DivertCallResult(CSTAp1V3.CSTA_divert_call.DivertCallResult deflectCallRes1)
		{
			DeflectCallResponse deflectCallRES3 = CSTAp1p3XMLMapper.MapCSTAp1DivertCallResult2CSTAp3XML(deflectCallRes1);
			
			return deflectCallRES3;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private CSTAp1V3.CSTA_alternate_call.AlternateCallArgument Map3to1AlternateCall(AlternateCall alternateCallp3)
		{
			// Both connections are prepared and receive the same recorded plan, because setCallIDs
			// reads moduleNumberingPlanIdentification but never changes it.
			setCallIDs(alternateCallp3.HeldCall);
			setCallIDs(alternateCallp3.ActiveCall);

            CSTAp1V3.CSTA_alternate_call.AlternateCallArgument alternateCallp1 = CSTAp1p3XMLMapper.MapCSTAp3XMLAlternateCall2CSTAp1(alternateCallp3);
			
			return alternateCallp1;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private AlternateCallResponse Map1to3AlternateCallResult(CSTAp1V3.CSTA_alternate_call.AlternateCallResult alternateCallRes1)
		{
			AlternateCallResponse alternateCallRES3 = CSTAp1p3XMLMapper.MapCSTAp1AlternateCallResult2CSTAp3XML(alternateCallRes1);
			
			return alternateCallRES3;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private CSTAp1V3.CSTA_reconnect_call.ReconnectCallArgument Map3to1ReconnectCall(ReconnectCall reconnectCallp3)
		{
			// Held and active connections are prepared the same way as for alternate call.
			setCallIDs(reconnectCallp3.HeldCall);
			setCallIDs(reconnectCallp3.ActiveCall);

			CSTAp1V3.CSTA_reconnect_call.ReconnectCallArgument reconnectCallp1 = CSTAp1p3XMLMapper.MapCSTAp3XMLReconnectCall2CSTAp1(reconnectCallp3);
			
			return reconnectCallp1;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private ReconnectCallResponse Map1to3ReconnectCallResult(CSTAp1V3.CSTA_reconnect_call.ReconnectCallResult reconnectCallRes1)
		{
			ReconnectCallResponse reconnectCallRES3 = CSTAp1p3XMLMapper.MapCSTAp1ReconnectCallResult2CSTAp3XML(reconnectCallRes1);
			
			return reconnectCallRES3;
		}

			
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private CSTAp1V3.CSTA_consultation_call.ConsultationCallArgument Map3to1ConsultationCall(ConsultationCall consultationCallp3)
		{
			// Only the existing call is a connection ID. The consulted device is a destination
			// number and goes through the dial plan instead.
			setCallIDs(consultationCallp3.ExistingCall);
			consultationCallp3.ConsultedDevice.Number = NormalizeTelURIToTWSFormat(consultationCallp3.ConsultedDevice.Number);

            CSTAp1V3.CSTA_consultation_call.ConsultationCallArgument consultationCallp1 = CSTAp1p3XMLMapper.MapCSTAp3XMLConsultationCall2CSTAp1(consultationCallp3);
			
			return consultationCallp1;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private ConsultationCallResponse Map1to3ConsultationCallResult(CSTAp1V3.CSTA_consultation_call.ConsultationCallResult consultationCallRes1)
		{
            ConsultationCallResponse consultationCallRES3 = CSTAp1p3XMLMapper.MapCSTAp1ConsultationCallResult2CSTAp3XML(consultationCallRes1);
            // The new consultation connection is recorded, so the next request carries its type of
            // number.
            setCrossRefID(consultationCallRES3.InitiatedCall);

			return consultationCallRES3;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private CSTAp1V3.CSTA_transfer_call.TransferCallArgument Map3to1TransferCall(TransferCall transferCallp3)
		{
			// Both calls to be joined by the transfer are prepared with the current recorded plan.
			setCallIDs(transferCallp3.HeldCall);
			setCallIDs(transferCallp3.ActiveCall);

			CSTAp1V3.CSTA_transfer_call.TransferCallArgument transferCallp1 = CSTAp1p3XMLMapper.MapCSTAp3XMLTransferCall2CSTAp1(transferCallp3);
			
			return transferCallp1;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private TransferCallResponse Map1to3TransferCallResult(CSTAp1V3.CSTA_transfer_call.TransferCallResult transferCallRes1)
		{
			TransferCallResponse transferCallRES3 = CSTAp1p3XMLMapper.MapCSTAp1TransferCallResult2CSTAp3XML(transferCallRes1);
			
			// TransferredCall records its plan first, then each connection list item is rewritten.
			// The plan left behind comes from the last item that holds any connection (its old
			// connection if present, otherwise its new one). With an empty list, the plan stays as
			// set by TransferredCall.
			setCrossRefID(transferCallRES3.TransferredCall);
			setCallIDs(transferCallRES3.Connections);

			return transferCallRES3;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private CSTAp1V3.CSTA_conference_call.ConferenceCallArgument Map3to1ConferenceCall(ConferenceCall conferenceCallp3)
		{
			// Held and active calls are prepared exactly as for transfer.
			setCallIDs(conferenceCallp3.HeldCall);
			setCallIDs(conferenceCallp3.ActiveCall);
			
			CSTAp1V3.CSTA_conference_call.ConferenceCallArgument conferenceCallp1 = CSTAp1p3XMLMapper.MapCSTAp3XMLConferenceCall2CSTAp1(conferenceCallp3);
			
			return conferenceCallp1;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private ConferenceCallResponse Map1to3ConferenceCallResult(CSTAp1V3.CSTA_conference_call.ConferenceCallResult conferenceCallRes1)
		{
			ConferenceCallResponse conferenceCallRES3 = CSTAp1p3XMLMapper.MapCSTAp1ConferenceCallResult2CSTAp3XML(conferenceCallRes1);
			
			// Same recording order as a transfer result: the conference call first, then every
			// connection list item.
			setCrossRefID(conferenceCallRES3.ConferenceCall);
			setCallIDs(conferenceCallRES3.Connections);

			return conferenceCallRES3;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private CSTAp1V3.CSTA_set_feature.SetFeatureArgument Map3to1SetForwarding(SetForwarding setForwardingp3)
		{
			// ForwardDN is rewritten only when it is present and non-empty. An absent or empty
			// destination is passed on unchanged rather than run through the dial plan.
			if (setForwardingp3.HasForwardDN() && setForwardingp3.ForwardDN.Number != null && setForwardingp3.ForwardDN.Number.Length > 0)
			{
				setForwardingp3.ForwardDN.Number = NormalizeTelURIToTWSFormat(setForwardingp3.ForwardDN.Number);
			}
			
			// The forwarded device is always this extension's dialing number, regardless of the
			// device the client named.
			setForwardingp3.Device.Number = phoneContext.DialingNumber;
			
			CSTAp1V3.CSTA_set_feature.SetFeatureArgument setForwardingp1 = CSTAp1p3XMLMapper.MapCSTAp3XMLSetForwarding2CSTAp1(setForwardingp3);
			
			return setForwardingp1;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private SetForwardingResponse Map1to3SetFeatureForwardResult(CSTAp1V3.CSTA_set_feature.SetFeatureResult setFeatureForwardingRes1)
		{
			// Forwarding results are mapped without number rewriting.
			SetForwardingResponse setForwardingRES3 = CSTAp1p3XMLMapper.MapCSTAp1SetFeatureForwardResult2CSTAp3XML(setFeatureForwardingRes1);
			
			return setForwardingRES3;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal EventPDU MapCSTAp1EventReportArgument2CSTAp3XML(CSTAp1V3.CSTA_event_report_definitions.CSTAEventReportArgument evtP1)
		{
            // The generic mapper receives the local dialing number. Afterwards,
            // setCallIDs(EventPDU) turns local numbers into telURI, turns other numbers into
            // normalized tel: URIs, and records connection plans. A null mapper result comes back
            // as null, because setCallIDs returns early on null.
            EventPDU evtp3 = CSTAp1p3XMLMapper.MapCSTAp1CSTAEventReportArgument2CSTAp3XML(evtP1, phoneContext.DialingNumber);
			
			setCallIDs(evtp3);
			return evtp3;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.ROS MapCSTAp3XMLService2CSTAp2(TelServicePDU pdu, long invokeID)
		{
			// Mirrors the phase 1 dispatch, passing the same integers for the shared services. It
			// adds three phase 2 kinds: single-step transfer, single-step conference and generate
			// digits.
			if (pdu.IsMakeCall())
			{
				CSTAp2V3.CSTA_make_call.MakeCallArgument makeCallp2 = Map3to2MakeCall((MakeCall)pdu.MakeCall);

				CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.ROS request_service_data_element = CSTAp2p3XMLMapper.BuildROSp2Argument(
					10, makeCallp2, invokeID);

				return request_service_data_element;
			}
			
			else if (pdu.IsAnswerCall())
			{
				CSTAp2V3.CSTA_answer_call.AnswerCallArgument acArgp2 = Map3to2AnswerCall((AnswerCall)pdu.AnswerCall);
				
				CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.ROS request_service_data_element = CSTAp2p3XMLMapper.BuildROSp2Argument(
					2, acArgp2, invokeID);
				
				return request_service_data_element;
			}
			
			else if (pdu.IsClearConnection())
			{
				CSTAp2V3.CSTA_clear_connection.ClearConnectionArgument clearconnp2 = Map3to2ClearConnection((ClearConnection)pdu.ClearConnection);
				
				CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.ROS request_service_data_element = CSTAp2p3XMLMapper.BuildROSp2Argument(
					5, clearconnp2, invokeID);
				
				return request_service_data_element;
			}
			
			else if (pdu.IsSetForwarding())
			{
				CSTAp2V3.CSTA_set_feature.SetFeatureArgument setFeatureArgp2 = Map3to2SetForwarding((SetForwarding)pdu.SetForwarding);
				
				CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.ROS request_service_data_element = CSTAp2p3XMLMapper.BuildROSp2Argument(
					15, setFeatureArgp2, invokeID);
				
				return request_service_data_element;
			}
			
			else if (pdu.IsHoldCall())
			{
				CSTAp2V3.CSTA_hold_call.HoldCallArgument holdcallp2 = Map3to2HoldCall((HoldCall)pdu.HoldCall);
				
				CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.ROS request_service_data_element = CSTAp2p3XMLMapper.BuildROSp2Argument(
					9, holdcallp2, invokeID);
				
				return request_service_data_element;
			}
			
			else if (pdu.IsRetrieveCall())
			{
				CSTAp2V3.CSTA_retrieve_call.RetrieveCallArgument retrieveArgp2 = Map3to2RetrieveCall((RetrieveCall)pdu.RetrieveCall);
				
				CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.ROS request_service_data_element = CSTAp2p3XMLMapper.BuildROSp2Argument(
					14, retrieveArgp2, invokeID);
				
				return request_service_data_element;
			}
			
			else if (pdu.IsDeflectCall())
			{
				CSTAp2V3.CSTA_divert_call.DivertCallArgument divertCallArgp2 = Map3to2DeflectCall((DeflectCall)pdu.DeflectCall);
				
				CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.ROS request_service_data_element = CSTAp2p3XMLMapper.BuildROSp2Argument(
					8, divertCallArgp2, invokeID);
				
				return request_service_data_element;
			}
			
			else if (pdu.IsTransferCall())
			{
				CSTAp2V3.CSTA_transfer_call.TransferCallArgument bXferArgp2 = Map3to2TransferCall((TransferCall)pdu.TransferCall);
				
				CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.ROS request_service_data_element = CSTAp2p3XMLMapper.BuildROSp2Argument(
					16, bXferArgp2, invokeID);
				
				return request_service_data_element;
			}
			
			else if (pdu.IsAlternateCall())
			{
				CSTAp2V3.CSTA_alternate_call.AlternateCallArgument alterArgp2 = Map3to2AlternateCall((AlternateCall)pdu.AlternateCall);
				
				CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.ROS request_service_data_element = CSTAp2p3XMLMapper.BuildROSp2Argument(
					1, alterArgp2, invokeID);

				return request_service_data_element;
			}
			
			else if (pdu.IsReconnectCall())
			{
				CSTAp2V3.CSTA_reconnect_call.ReconnectCallArgument reconnectCallArgp2 = Map3to2ReconnectCall((ReconnectCall)pdu.ReconnectCall);
				
				CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.ROS request_service_data_element = CSTAp2p3XMLMapper.BuildROSp2Argument(
					13, reconnectCallArgp2, invokeID);
				
				return request_service_data_element;
			}
			
			else if (pdu.IsConsultationCall())
			{
				CSTAp2V3.CSTA_consultation_call.ConsultationCallArgument consultationArgp2 = Map3to2ConsultationCall((ConsultationCall)pdu.ConsultationCall);
				
				CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.ROS request_service_data_element = CSTAp2p3XMLMapper.BuildROSp2Argument(
					7, consultationArgp2, invokeID);
				
				return request_service_data_element;
			}
			else if (pdu.IsSingleStepTransferCall())
			{
				// Single-step transfer exists only on this path; its result comes back as
				// SingleStepTransResult.
				CSTAp2V3.CSTA_single_step_transfer.SingleStepTransArgument stepXferArgp2 = 
					Map3to2SingleStepTransferCall((SingleStepTransferCall)pdu.SingleStepTransferCall);

				CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.ROS request_service_data_element = CSTAp2p3XMLMapper.BuildROSp2Argument(
                    50, stepXferArgp2, invokeID);
				
				return request_service_data_element;
			}
			else if (pdu.IsSingleStepConferenceCall())
			{
                // Single-step conference also exists only on this path and is mapped back from
                // SingleStepConfResult.
                CSTAp2V3.CSTA_single_step_conference.SingleStepConfArgument stepConfArgp2 =
					Map3to2SingleStepConferenceCall((SingleStepConferenceCall)pdu.SingleStepConferenceCall);

				CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.ROS request_service_data_element = CSTAp2p3XMLMapper.BuildROSp2Argument(
                    20, stepConfArgp2, invokeID);
				
				return request_service_data_element;
			}
			
			else if (pdu.IsConferenceCall())
			{
				CSTAp2V3.CSTA_conference_call.ConferenceCallArgument conferenceArgp2 = Map3to2ConferenceCall((ConferenceCall)pdu.ConferenceCall);
				
				CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.ROS request_service_data_element = CSTAp2p3XMLMapper.BuildROSp2Argument(
					6, conferenceArgp2, invokeID);
				
				return request_service_data_element;

			}
			
			else if (pdu.IsGenerateDigits())
			{
				// A generate-digits request is sent as a phase 2 send-DTMF-tones argument, and its
				// SendDTMFTonesResult comes back as a GenerateDigitsResponse.
				CSTAp2V3.CSTA_send_DTMF_tones.SendDTMFTonesArgument sendDTMFTonesArgp2 = Map3to2GenerateDigits((GenerateDigits)pdu.GenerateDigits);

                CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.ROS request_service_data_element = CSTAp2p3XMLMapper.BuildROSp2Argument(
                    19, sendDTMFTonesArgp2, invokeID);
				
				return request_service_data_element;
			}
			// Unmatched kinds give null, as on the phase 1 path.
			return null;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal Asn1Type MapCSTAp2ReturnResult2CSTAp3XML(Asn1Type rrp2)
		{
			// Same runtime-type dispatch as the phase 1 version, extended with the single-step
			// transfer, single-step conference and send-DTMF-tones results.
			if (rrp2 is CSTAp2V3.CSTA_make_call.MakeCallResult)
			{
				return Map2to3MakeCallResult((CSTAp2V3.CSTA_make_call.MakeCallResult) rrp2);
			}
			
			else if (rrp2 is CSTAp2V3.CSTA_answer_call.AnswerCallResult)
			{
				return Map2to3AnswerCallResult((CSTAp2V3.CSTA_answer_call.AnswerCallResult) rrp2);
			}
			
			else if (rrp2 is CSTAp2V3.CSTA_clear_connection.ClearConnectionResult)
			{
				return Map2to3ClearConnectionResult((CSTAp2V3.CSTA_clear_connection.ClearConnectionResult) rrp2);
			}
			
			else if (rrp2 is CSTAp2V3.CSTA_set_feature.SetFeatureResult)
			{
				return Map2to3SetFeatureForwardResult((CSTAp2V3.CSTA_set_feature.SetFeatureResult) rrp2);
			}
			
			else if (rrp2 is CSTAp2V3.CSTA_hold_call.HoldCallResult)
			{
				return Map2to3HoldCallResult((CSTAp2V3.CSTA_hold_call.HoldCallResult) rrp2);
			}
			
			else if (rrp2 is CSTAp2V3.CSTA_retrieve_call.RetrieveCallResult)
			{
				return Map2to3RetrieveCallResult((CSTAp2V3.CSTA_retrieve_call.RetrieveCallResult) rrp2);
			}
			
			else if (rrp2 is CSTAp2V3.CSTA_divert_call.DivertCallResult)
			{
				return Map2to3DivertCallResult((CSTAp2V3.CSTA_divert_call.DivertCallResult) rrp2);
			}
			
			else if (rrp2 is CSTAp2V3.CSTA_transfer_call.TransferCallResult)
			{
				return Map2to3TransferCallResult((CSTAp2V3.CSTA_transfer_call.TransferCallResult) rrp2);
			}
			
			else if (rrp2 is CSTAp2V3.CSTA_alternate_call.AlternateCallResult)
			{
				return Map2to3AlternateCallResult((CSTAp2V3.CSTA_alternate_call.AlternateCallResult) rrp2);
			}
			
			else if (rrp2 is CSTAp2V3.CSTA_reconnect_call.ReconnectCallResult)
			{
				return Map2to3ReconnectCallResult((CSTAp2V3.CSTA_reconnect_call.ReconnectCallResult) rrp2);
			}
			
			else if (rrp2 is CSTAp2V3.CSTA_consultation_call.ConsultationCallResult)
			{
				return Map2to3ConsultationCallResult((CSTAp2V3.CSTA_consultation_call.ConsultationCallResult) rrp2);
			}
			
			else if (rrp2 is CSTAp2V3.CSTA_conference_call.ConferenceCallResult)
			{
				return Map2to3ConferenceCallResult((CSTAp2V3.CSTA_conference_call.ConferenceCallResult) rrp2);
			}
			
			else if (rrp2 is CSTAp2V3.CSTA_single_step_transfer.SingleStepTransResult)
			{
				return Map2to3SingleStepTransferResult((CSTAp2V3.CSTA_single_step_transfer.SingleStepTransResult) rrp2);
			}
			else if (rrp2 is CSTAp2V3.CSTA_single_step_conference.SingleStepConfResult)
			{
				return Map2to3SingleStepConferenceResult((CSTAp2V3.CSTA_single_step_conference.SingleStepConfResult) rrp2);
			}
			else if (rrp2 is CSTAp2V3.CSTA_send_DTMF_tones.SendDTMFTonesResult)
			{
				return Map2to3SendDTMFTonesResult((CSTAp2V3.CSTA_send_DTMF_tones.SendDTMFTonesResult) rrp2);
			}
			
			// Results of unlisted types give null.
			return null;		
		}
		
		
		
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private CSTAp2V3.CSTA_make_call.MakeCallArgument Map3to2MakeCall(MakeCall makeCallp3)
		{
			// Same rewriting as Map3to1MakeCall: the local dialing number as caller, and the
			// dial-plan form of the prefix-stripped called number.
			makeCallp3.CallingDevice.Number = phoneContext.DialingNumber;
			makeCallp3.CalledDirectoryNumber.Number = NormalizeTelURIToTWSFormat(makeCallp3.CalledDirectoryNumber.Number);
			
			CSTAp2V3.CSTA_make_call.MakeCallArgument makeCallp2 = CSTAp2p3XMLMapper.MapCSTAp3XMLMakeCall2CSTAp2(makeCallp3);
			
			return makeCallp2;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private MakeCallResponse Map2to3MakeCallResult(CSTAp2V3.CSTA_make_call.MakeCallResult makeCallRes2)
		{
			MakeCallResponse makeCallRES3 = CSTAp2p3XMLMapper.MapCSTAp2MakeCallResult2CSTAp3XML(makeCallRes2);
			
			// Records the calling connection's plan and adds the tel: prefix, as the phase 1
			// version does.
			setCrossRefID(makeCallRES3.CallingDevice);
			
			return makeCallRES3;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private CSTAp2V3.CSTA_answer_call.AnswerCallArgument Map3to2AnswerCall(AnswerCall answerCallp3)
		{
			// The connection to be answered loses one tel: prefix and takes the recorded plan.
			setCallIDs(answerCallp3.CallToBeAnswered);

			CSTAp2V3.CSTA_answer_call.AnswerCallArgument answerCallp2 = CSTAp2p3XMLMapper.MapCSTAp3XMLAnswerCall2CSTAp2(answerCallp3);
			
			return answerCallp2;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private AnswerCallResponse Map2to3AnswerCallResult(CSTAp2V3.CSTA_answer_call.AnswerCallResult answerCallRes2)
		{
			AnswerCallResponse answerCallRES3 = CSTAp2p3XMLMapper.MapCSTAp2AnswerCallResult2CSTAp3XML(answerCallRes2);
			
			return answerCallRES3;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private CSTAp2V3.CSTA_clear_connection.ClearConnectionArgument Map3to2ClearConnection(ClearConnection clearConnp3)
		{
			// The connection to be cleared is prepared the same way.
			setCallIDs(clearConnp3.ConnectionToBeCleared);

			CSTAp2V3.CSTA_clear_connection.ClearConnectionArgument clearConnp2 = CSTAp2p3XMLMapper.MapCSTAp3XMLClearConnection2CSTAp2(clearConnp3);
			
			return clearConnp2;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private ClearConnectionResponse Map2to3ClearConnectionResult(CSTAp2V3.CSTA_clear_connection.ClearConnectionResult clearConnRes2)
		{
			ClearConnectionResponse clearConnRES3 = CSTAp2p3XMLMapper.MapCSTAp2ClearConnectionResult2CSTAp3XML(clearConnRes2);
			
			return clearConnRES3;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private CSTAp2V3.CSTA_hold_call.HoldCallArgument Map3to2HoldCall(HoldCall holdCallp3)
		{
			// The held connection is prepared the same way.
			setCallIDs(holdCallp3.CallToBeHeld);

			CSTAp2V3.CSTA_hold_call.HoldCallArgument holdCallp2 = CSTAp2p3XMLMapper.MapCSTAp3XMLHoldCall2CSTAp2(holdCallp3);
			
			return holdCallp2;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private HoldCallResponse Map2to3HoldCallResult(CSTAp2V3.CSTA_hold_call.HoldCallResult holdCallRes2)
		{
			HoldCallResponse holdCallRES3 = CSTAp2p3XMLMapper.MapCSTAp2HoldCallResult2CSTAp3XML(holdCallRes2);
			
			return holdCallRES3;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private CSTAp2V3.CSTA_retrieve_call.RetrieveCallArgument Map3to2RetrieveCall(RetrieveCall retrieveCallp3)
		{
			// The retrieved connection is prepared the same way.
			setCallIDs(retrieveCallp3.CallToBeRetrieved);

			CSTAp2V3.CSTA_retrieve_call.RetrieveCallArgument retrieveCallp2 = CSTAp2p3XMLMapper.MapCSTAp3XMLRetrieveCall2CSTAp2(retrieveCallp3);
			
			return retrieveCallp2;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private RetrieveCallResponse Map2to3RetrieveCallResult(CSTAp2V3.CSTA_retrieve_call.RetrieveCallResult retrieveCallRes2)
		{
			RetrieveCallResponse retrieveCallRES3 = CSTAp2p3XMLMapper.MapCSTAp2RetrieveCallResult2CSTAp3XML(retrieveCallRes2);
			
			return retrieveCallRES3;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private CSTAp2V3.CSTA_divert_call.DivertCallArgument Map3to2DeflectCall(DeflectCall deflectCallp3)
		{
			// The diverted connection is prepared for the server, and the new destination is
			// normalized like a make-call target.
			setCallIDs(deflectCallp3.CallToBeDiverted);
			deflectCallp3.NewDestination.Number = NormalizeTelURIToTWSFormat(deflectCallp3.NewDestination.Number);
			
			CSTAp2V3.CSTA_divert_call.DivertCallArgument deflectCallp2 = CSTAp2p3XMLMapper.MapCSTAp3XMLDeflectCall2CSTAp2(deflectCallp3);
			
			return deflectCallp2;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private DeflectCallResponse Map2to3DivertCallResult(CSTAp2V3.CSTA_divert_call.DivertCallResult divertCallRes2)
		{
			DeflectCallResponse deflectCallRES3 = CSTAp2p3XMLMapper.MapCSTAp2DivertCallResult2CSTAp3XML(divertCallRes2);
			
			return deflectCallRES3;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private CSTAp2V3.CSTA_alternate_call.AlternateCallArgument Map3to2AlternateCall(AlternateCall alternateCallp3)
		{
			// Both connections get the same recorded plan.
			setCallIDs(alternateCallp3.HeldCall);
			setCallIDs(alternateCallp3.ActiveCall);

            CSTAp2V3.CSTA_alternate_call.AlternateCallArgument alternateCallp2 = CSTAp2p3XMLMapper.MapCSTAp3XMLAlternateCall2CSTAp2(alternateCallp3);
			
			return alternateCallp2;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private AlternateCallResponse Map2to3AlternateCallResult(CSTAp2V3.CSTA_alternate_call.AlternateCallResult alternateCallRes2)
		{
			AlternateCallResponse alternateCallRES3 = CSTAp2p3XMLMapper.MapCSTAp2AlternateCallResult2CSTAp3XML(alternateCallRes2);
			
			return alternateCallRES3;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private CSTAp2V3.CSTA_reconnect_call.ReconnectCallArgument Map3to2ReconnectCall(ReconnectCall reconnectCallp3)
		{
			// Both connections get the same recorded plan.
			setCallIDs(reconnectCallp3.HeldCall);
			setCallIDs(reconnectCallp3.ActiveCall);

			CSTAp2V3.CSTA_reconnect_call.ReconnectCallArgument reconnectCallp2 = CSTAp2p3XMLMapper.MapCSTAp3XMLReconnectCall2CSTAp2(reconnectCallp3);
			
			return reconnectCallp2;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private ReconnectCallResponse Map2to3ReconnectCallResult(CSTAp2V3.CSTA_reconnect_call.ReconnectCallResult reconnectCallRes2)
		{
			ReconnectCallResponse reconnectCallRES3 = CSTAp2p3XMLMapper.MapCSTAp2ReconnectCallResult2CSTAp3XML(reconnectCallRes2);
			
			return reconnectCallRES3;
		}
		
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private CSTAp2V3.CSTA_consultation_call.ConsultationCallArgument Map3to2ConsultationCall(ConsultationCall consultationCallp3)
		{
			// The existing call is prepared as a connection ID, and the consulted device is
			// normalized as a destination number.
			setCallIDs(consultationCallp3.ExistingCall);
			consultationCallp3.ConsultedDevice.Number = NormalizeTelURIToTWSFormat(consultationCallp3.ConsultedDevice.Number);

			CSTAp2V3.CSTA_consultation_call.ConsultationCallArgument consultationCallp2 = CSTAp2p3XMLMapper.MapCSTAp3XMLConsultationCall2CSTAp2(consultationCallp3);
			
			return consultationCallp2;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private ConsultationCallResponse Map2to3ConsultationCallResult(CSTAp2V3.CSTA_consultation_call.ConsultationCallResult consultationCallRes2)
		{
			ConsultationCallResponse consultationCallRES3 = CSTAp2p3XMLMapper.MapCSTAp2ConsultationCallResult2CSTAp3XML(consultationCallRes2);

			// The consultation connection's plan becomes the one used by later requests.
			setCrossRefID(consultationCallRES3.InitiatedCall);

			return consultationCallRES3;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private CSTAp2V3.CSTA_transfer_call.TransferCallArgument Map3to2TransferCall(TransferCall transferCallp3)
		{
			// Both calls to be joined are prepared with the current recorded plan.
			setCallIDs(transferCallp3.HeldCall);
			setCallIDs(transferCallp3.ActiveCall);

			CSTAp2V3.CSTA_transfer_call.TransferCallArgument transferCallp2 = CSTAp2p3XMLMapper.MapCSTAp3XMLTransferCall2CSTAp2(transferCallp3);
			
			return transferCallp2;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private TransferCallResponse Map2to3TransferCallResult(CSTAp2V3.CSTA_transfer_call.TransferCallResult transferCallRes2)
		{
			TransferCallResponse transferCallRES3 = CSTAp2p3XMLMapper.MapCSTAp2TransferCallResult2CSTAp3XML(transferCallRes2);

			// TransferredCall is recorded first, then the connection list, so the final plan comes
			// from the list whenever it holds a connection.
			setCrossRefID(transferCallRES3.TransferredCall);
			setCallIDs(transferCallRES3.Connections);
			
			return transferCallRES3;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private CSTAp2V3.CSTA_single_step_transfer.SingleStepTransArgument Map3to2SingleStepTransferCall(SingleStepTransferCall singleStepXferCallp3)
		{
			// Only the active call is a connection ID. TransferredTo is a destination number and
			// is normalized like a make-call target.
			setCallIDs(singleStepXferCallp3.ActiveCall);
			singleStepXferCallp3.TransferredTo.Number = NormalizeTelURIToTWSFormat(singleStepXferCallp3.TransferredTo.Number);
			
			CSTAp2V3.CSTA_single_step_transfer.SingleStepTransArgument stepXferCallp2 = CSTAp2p3XMLMapper.MapCSTAp3XMLSingleStepTransferCall2CSTAp2(singleStepXferCallp3);
			
			return stepXferCallp2;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private SingleStepTransferCallResponse Map2to3SingleStepTransferResult(CSTAp2V3.CSTA_single_step_transfer.SingleStepTransResult singleStepXferCallRes2)
		{
			SingleStepTransferCallResponse singleStepXferCallRes = 
								CSTAp2p3XMLMapper.MapCSTAp2SingleStepTransferResult2CSTAp3XML(singleStepXferCallRes2);

			// Same recording order as a transfer result: TransferredCall first, then each
			// connection list item.
			setCrossRefID(singleStepXferCallRes.TransferredCall);
			setCallIDs(singleStepXferCallRes.Connections);

			return singleStepXferCallRes;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private CSTAp2V3.CSTA_single_step_conference.SingleStepConfArgument Map3to2SingleStepConferenceCall(SingleStepConferenceCall singleStepConfCallp3)
		{
			setCallIDs(singleStepConfCallp3.ActiveCall);
			// The device to join is a destination number and goes through prefix stripping and the
			// dial plan.
			singleStepConfCallp3.DeviceToJoin.Number = NormalizeTelURIToTWSFormat(singleStepConfCallp3.DeviceToJoin.Number);
			
            CSTAp2V3.CSTA_single_step_conference.SingleStepConfArgument singleStepConfCallp2 = CSTAp2p3XMLMapper.MapCSTAp3XMLSingleStepConferenceCall2CSTAp2(singleStepConfCallp3);
			
			return singleStepConfCallp2;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private SingleStepConferenceCallResponse Map2to3SingleStepConferenceResult(CSTAp2V3.CSTA_single_step_conference.SingleStepConfResult singleStepConfCallRes2)
		{
			SingleStepConferenceCallResponse singleStepConfCallRes = 
								CSTAp2p3XMLMapper.MapCSTAp2SingleStepConferenceResult2CSTAp3XML(singleStepConfCallRes2);

			// Only the conferenced call is recorded. Unlike the conference-call result, no
			// connection list is rewritten here.
			setCrossRefID(singleStepConfCallRes.ConferencedCall);
			
			return singleStepConfCallRes;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private CSTAp2V3.CSTA_conference_call.ConferenceCallArgument Map3to2ConferenceCall(ConferenceCall conferenceCallp3)
		{
			// Held and active calls are prepared as for transfer.
			setCallIDs(conferenceCallp3.HeldCall);
			setCallIDs(conferenceCallp3.ActiveCall);

			CSTAp2V3.CSTA_conference_call.ConferenceCallArgument conferenceCallp2 = CSTAp2p3XMLMapper.MapCSTAp3XMLConferenceCall2CSTAp2(conferenceCallp3);
			
			return conferenceCallp2;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private ConferenceCallResponse Map2to3ConferenceCallResult(CSTAp2V3.CSTA_conference_call.ConferenceCallResult conferenceCallRes2)
		{
			ConferenceCallResponse conferenceCallRES3 = CSTAp2p3XMLMapper.MapCSTAp2ConferenceCallResult2CSTAp3XML(conferenceCallRes2);
			
			// The conference call is recorded first, then each connection list item, so the last
			// connection touched decides the plan.
			setCrossRefID(conferenceCallRES3.ConferenceCall);
			setCallIDs(conferenceCallRES3.Connections);
			
			return conferenceCallRES3;
		}
		
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private CSTAp2V3.CSTA_set_feature.SetFeatureArgument Map3to2SetForwarding(SetForwarding setForwardingp3)
		{
			// As on the phase 1 path, ForwardDN is normalized only when it is present and
			// non-empty.
			if (setForwardingp3.HasForwardDN() && setForwardingp3.ForwardDN.Number != null && setForwardingp3.ForwardDN.Number.Length > 0)
			{
				setForwardingp3.ForwardDN.Number = NormalizeTelURIToTWSFormat(setForwardingp3.ForwardDN.Number);
			}
			
			// The device whose forwarding is set is always this extension's dialing number.
			setForwardingp3.Device.Number = phoneContext.DialingNumber;
			
			CSTAp2V3.CSTA_set_feature.SetFeatureArgument setForwardingp2 = CSTAp2p3XMLMapper.MapCSTAp3XMLSetForwarding2CSTAp2(setForwardingp3);
			
			return setForwardingp2;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private SetForwardingResponse Map2to3SetFeatureForwardResult(CSTAp2V3.CSTA_set_feature.SetFeatureResult setFeatureForwardingRes2)
		{
			SetForwardingResponse setForwardingRES3 = CSTAp2p3XMLMapper.MapCSTAp2SetFeatureForwardResult2CSTAp3XML(setFeatureForwardingRes2);
			
			return setForwardingRES3;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private CSTAp2V3.CSTA_send_DTMF_tones.SendDTMFTonesArgument Map3to2GenerateDigits(GenerateDigits generateDigitsp3)
		{
			// The connection that sends the digits is prepared for the server. The digits
			// themselves are passed to the mapper untouched.
			setCallIDs(generateDigitsp3.ConnectionToSendDigits);

			CSTAp2V3.CSTA_send_DTMF_tones.SendDTMFTonesArgument sendDTMFTonesArgp2 = CSTAp2p3XMLMapper.MapCSTAp3XMLGenerateDigits2CSTAp2(generateDigitsp3);
			
			return sendDTMFTonesArgp2;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private GenerateDigitsResponse Map2to3SendDTMFTonesResult(CSTAp2V3.CSTA_send_DTMF_tones.SendDTMFTonesResult sendDTMFTonesResultp2)
		{
			GenerateDigitsResponse generateDigitsResult1 = CSTAp2p3XMLMapper.MapCSTAp2SendDTMFTonesResult2CSTAp3XML(sendDTMFTonesResultp2);

			return generateDigitsResult1;
		}
		
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal EventPDU MapCSTAp2EventReportArgument2CSTAp3XML(CSTAp2V3.CSTA_event_report_definitions.CSTAEventReportArgument evtp2)
		{
            // The phase 2 event path is identical to the phase 1 one: mapped with the local
            // dialing number, then rewritten by setCallIDs.
            EventPDU evtp3 = CSTAp2p3XMLMapper.MapCSTAp2CSTAEventReportArgument2CSTAp3XML(evtp2, phoneContext.DialingNumber);

			setCallIDs(evtp3);
			return evtp3;
		}

		
		
		
		
		
		
		// *************************************************************************
		// UTIL METHODS
		
		/// <summary>
		/// Configures the telephone numbers and phone context identifiers in this
		/// <code>EventPDU</code>. 
		/// Devices that match the local dialing number are replaced by the telURI of
		/// this subscriber; other device numbers are normalized through the dial plan
		/// and returned as telURIs.
		/// @param pdu an <code>EventPDU</code> object.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void setCallIDs(EventPDU pdu)
		{
			// Null events are ignored, which lets the event mapping methods return a null mapper
			// result unchanged.
			if (pdu == null)
			{
				return;
			}
			
			// Each event kind is handled in one branch, and kinds that match none of the tests
			// leave the PDU unchanged. Wherever a branch calls setCrossRefID, the event's
			// connection ID gains a tel: prefix and its type of number becomes the plan for later
			// requests.
			if (pdu.IsServiceInitiatedEvent())
			{
				// The connection is recorded, and the initiating device is set to telURI without
				// comparing it to the dialing number, so every service-initiated event is treated
				// as belonging to this device.
				setCrossRefID(((ServiceInitiatedEvent)pdu.ServiceInitiatedEvent).InitiatedConnection);
				((DeviceID)((SubjectDeviceID)((ServiceInitiatedEvent)pdu.ServiceInitiatedEvent).InitiatingDevice).Choice.DeviceIdentifier).Number = telURI;

			}
			
			else if (pdu.IsOriginatedEvent())
			{
				// The calling device becomes telURI unconditionally. The called device is
				// normalized only when its choice is a device identifier, since that is the only
				// choice this branch reads.
				setCrossRefID(((OriginatedEvent)pdu.OriginatedEvent).OriginatedConnection);
				((DeviceID)((SubjectDeviceID)((OriginatedEvent)pdu.OriginatedEvent).CallingDevice).Choice.DeviceIdentifier).Number = telURI;
				
				if (((CalledDeviceID)((OriginatedEvent)pdu.OriginatedEvent).CalledDevice).Choice.IsDeviceIdentifier())
				{
					((DeviceID)((CalledDeviceID)((OriginatedEvent)pdu.OriginatedEvent).CalledDevice).Choice.DeviceIdentifier).Number = 
						NormalizeTWSNumber(((DeviceID)((CalledDeviceID)((OriginatedEvent)pdu.OriginatedEvent).CalledDevice).Choice.DeviceIdentifier).Number);
				}
				
				// The originating device is optional; when present it is also set to telURI.
				if (((OriginatedEvent)pdu.OriginatedEvent).HasOriginatingDevice())
				{
					((DeviceID)((OriginatedEvent)pdu.OriginatedEvent).OriginatingDevice).Number = telURI;
				}
			}
			else if (pdu.IsDeliveredEvent())
			{
				// The alerting number is read before any rewriting, so the comparison and the
				// later normalization in the else branch both work on the server's original value.
				string alertingNumber = ((DeviceID)((SubjectDeviceID)((DeliveredEvent)pdu.DeliveredEvent).AlertingDevice).Choice.DeviceIdentifier).Number;
				// Local branch, where this device is the one alerted: the alerting device becomes
				// telURI, the calling device is normalized, and the called device becomes telURI
				// only if it also equals the dialing number. For example, with dialing number
				// '2001', alerting '2001' and calling '5550', alerting becomes telURI and calling
				// becomes NormalizeTWSNumber('5550').
				if (phoneContext.DialingNumber.Equals(alertingNumber))
				{
					setCrossRefID(((DeliveredEvent)pdu.DeliveredEvent).Connection);
					
					((DeviceID)((SubjectDeviceID)((DeliveredEvent)pdu.DeliveredEvent).AlertingDevice).Choice.DeviceIdentifier).Number = telURI;
					
					if (((CallingDeviceID)((DeliveredEvent)pdu.DeliveredEvent).CallingDevice).Choice.IsDeviceIdentifier())
					{
						((DeviceID)((CallingDeviceID)((DeliveredEvent)pdu.DeliveredEvent).CallingDevice).Choice.DeviceIdentifier).Number = 
							NormalizeTWSNumber(((DeviceID)((CallingDeviceID)((DeliveredEvent)pdu.DeliveredEvent).CallingDevice).Choice.DeviceIdentifier).Number);
					}
					
					if (((CalledDeviceID)((DeliveredEvent)pdu.DeliveredEvent).CalledDevice).Choice.IsDeviceIdentifier())
					{
						if (phoneContext.DialingNumber.Equals(
									((DeviceID)((CalledDeviceID)((DeliveredEvent)pdu.DeliveredEvent).CalledDevice).Choice.DeviceIdentifier).Number))
						{
							((DeviceID)((CalledDeviceID)((DeliveredEvent)pdu.DeliveredEvent).CalledDevice).Choice.DeviceIdentifier).Number = telURI;
						}
						else
						{
							((DeviceID)((CalledDeviceID)((DeliveredEvent)pdu.DeliveredEvent).CalledDevice).Choice.DeviceIdentifier).Number = 
								NormalizeTWSNumber(((DeviceID)((CalledDeviceID)((DeliveredEvent)pdu.DeliveredEvent).CalledDevice).Choice.DeviceIdentifier).Number);
						}
					}
				}
				else
				{
					((DeviceID)((CallingDeviceID)((DeliveredEvent)pdu.DeliveredEvent).CallingDevice).Choice.DeviceIdentifier).Number = telURI;
					// This device is not the one alerted, so it is treated as the caller: the
					// calling device becomes telURI, the connection is recorded, and the alerting
					// and called devices go through the dial plan.
					setCrossRefID(((DeliveredEvent)pdu.DeliveredEvent).Connection);
					if (((SubjectDeviceID)((DeliveredEvent)pdu.DeliveredEvent).AlertingDevice).Choice.IsDeviceIdentifier())
					{
						((DeviceID)((SubjectDeviceID)((DeliveredEvent)pdu.DeliveredEvent).AlertingDevice).Choice.DeviceIdentifier).Number = 
							NormalizeTWSNumber(alertingNumber);
					}
					if (((CalledDeviceID)((DeliveredEvent)pdu.DeliveredEvent).CalledDevice).Choice.IsDeviceIdentifier())
					{
						((DeviceID)((CalledDeviceID)((DeliveredEvent)pdu.DeliveredEvent).CalledDevice).Choice.DeviceIdentifier).Number = 
							NormalizeTWSNumber(((DeviceID)((CalledDeviceID)((DeliveredEvent)pdu.DeliveredEvent).CalledDevice).Choice.DeviceIdentifier).Number);

					}
				}
				// In both branches, LastRedirectionDevice is normalized when it holds a dialed
				// number.
				if (((RedirectionDeviceID)((DeliveredEvent)pdu.DeliveredEvent).LastRedirectionDevice).Choice.IsNumberDialed())
				{
					((DeviceID) ((RedirectionDeviceID)((DeliveredEvent)pdu.DeliveredEvent).LastRedirectionDevice).Choice.NumberDialed).Number = 
						NormalizeTWSNumber(((DeviceID) ((RedirectionDeviceID)((DeliveredEvent)pdu.DeliveredEvent).LastRedirectionDevice).Choice.NumberDialed).Number);
				}
			}
			else if (pdu.IsNetworkReachedEvent())
			{
				// Only a LocalConnectionInfo equal to 1 is handled. With any other value, the
				// event passes through with the server's numbers and no plan is recorded.
				if (((NetworkReachedEvent)pdu.NetworkReachedEvent).LocalConnectionInfo == 1)
				{
					setCrossRefID(((NetworkReachedEvent)pdu.NetworkReachedEvent).OutboundConnection);
					((DeviceID)((CallingDeviceID)((NetworkReachedEvent)pdu.NetworkReachedEvent).CallingDevice).Choice.DeviceIdentifier).Number = telURI;
					
					if (((CalledDeviceID)((NetworkReachedEvent)pdu.NetworkReachedEvent).CalledDevice).Choice.IsDeviceIdentifier())
					{
						((DeviceID)((CalledDeviceID)((NetworkReachedEvent)pdu.NetworkReachedEvent).CalledDevice).Choice.DeviceIdentifier).Number
							= NormalizeTWSNumber(((DeviceID)((CalledDeviceID)((NetworkReachedEvent)pdu.NetworkReachedEvent).CalledDevice).Choice.DeviceIdentifier).Number);
					}
					// A dialed redirection number is normalized like the called device.
					if (((RedirectionDeviceID)((NetworkReachedEvent)pdu.NetworkReachedEvent).LastRedirectionDevice).Choice.IsNumberDialed())
					{
						((DeviceID) ((RedirectionDeviceID)((NetworkReachedEvent)pdu.NetworkReachedEvent).LastRedirectionDevice).Choice.NumberDialed).Number = 
							NormalizeTWSNumber(((DeviceID) ((RedirectionDeviceID)((NetworkReachedEvent)pdu.NetworkReachedEvent).LastRedirectionDevice).Choice.NumberDialed).Number);
					
					}
				}
			}

			else if (pdu.IsQueuedEvent())
			{
				// Queued events follow the delivered pattern, with the queue device as the subject
				// compared against the dialing number.
				string queueNumber = ((DeviceID)((SubjectDeviceID)((QueuedEvent)pdu.QueuedEvent).Queue).Choice.DeviceIdentifier).Number;
				if (phoneContext.DialingNumber.Equals(queueNumber))
				{
					setCrossRefID(((QueuedEvent)pdu.QueuedEvent).QueuedConnection);
					
					((DeviceID)((SubjectDeviceID)((QueuedEvent)pdu.QueuedEvent).Queue).Choice.DeviceIdentifier).Number = telURI;
					
					if (((CallingDeviceID)((QueuedEvent)pdu.QueuedEvent).CallingDevice).Choice.IsDeviceIdentifier())
					{
						((DeviceID)((CallingDeviceID)((QueuedEvent)pdu.QueuedEvent).CallingDevice).Choice.DeviceIdentifier).Number = 
							NormalizeTWSNumber(((DeviceID)((CallingDeviceID)((QueuedEvent)pdu.QueuedEvent).CallingDevice).Choice.DeviceIdentifier).Number);
					}
					
					if (((CalledDeviceID)((QueuedEvent)pdu.QueuedEvent).CalledDevice).Choice.IsDeviceIdentifier())
					{
						if (phoneContext.DialingNumber.Equals(
							((DeviceID)((CalledDeviceID)((QueuedEvent)pdu.QueuedEvent).CalledDevice).Choice.DeviceIdentifier).Number))
						{
							((DeviceID) ((CalledDeviceID)((QueuedEvent)pdu.QueuedEvent).CalledDevice).Choice.DeviceIdentifier).Number = telURI;
						}
						else
						{
							((DeviceID)((CalledDeviceID)((QueuedEvent)pdu.QueuedEvent).CalledDevice).Choice.DeviceIdentifier).Number = 
								NormalizeTWSNumber( ((DeviceID)((CalledDeviceID)((QueuedEvent)pdu.QueuedEvent).CalledDevice).Choice.DeviceIdentifier).Number);
						}
					}
				}
				else
				{
					((DeviceID)((CallingDeviceID)((QueuedEvent)pdu.QueuedEvent).CallingDevice).Choice.DeviceIdentifier).Number = telURI;
					// Another device is queued, so this device is taken as the caller and the
					// queue and called devices are normalized.
					setCrossRefID(((QueuedEvent)pdu.QueuedEvent).QueuedConnection);
					if (((SubjectDeviceID)((QueuedEvent)pdu.QueuedEvent).Queue).Choice.IsDeviceIdentifier())
					{
						((DeviceID)((SubjectDeviceID)((QueuedEvent)pdu.QueuedEvent).Queue).Choice.DeviceIdentifier).Number = 
							NormalizeTWSNumber(queueNumber);
					}
					
					if (((CalledDeviceID)((QueuedEvent)pdu.QueuedEvent).CalledDevice).Choice.IsDeviceIdentifier())
					{
						((DeviceID)((CalledDeviceID)((QueuedEvent)pdu.QueuedEvent).CalledDevice).Choice.DeviceIdentifier).Number = 
							NormalizeTWSNumber(((DeviceID)((CalledDeviceID)((QueuedEvent)pdu.QueuedEvent).CalledDevice).Choice.DeviceIdentifier).Number);
					}
				}
				
				// The redirection device is normalized in both branches when it holds a dialed
				// number.
				if (((RedirectionDeviceID)((QueuedEvent)pdu.QueuedEvent).lastRedirectionDevice()).Choice.IsNumberDialed())
				{
					((DeviceID)((RedirectionDeviceID)((QueuedEvent)pdu.QueuedEvent).LastRedirectionDevice).Choice.NumberDialed).Number = 
						NormalizeTWSNumber(((DeviceID)((RedirectionDeviceID)((QueuedEvent)pdu.QueuedEvent).LastRedirectionDevice).Choice.NumberDialed).Number);
				}
			}
			else if (pdu.IsFailedEvent())
			{
				string failingNumber = ((DeviceID)((SubjectDeviceID)((FailedEvent)pdu.FailedEvent).FailingDevice).Choice.DeviceIdentifier).Number;
				// For a failure at this extension, the called device follows the delivered and
				// established events: it becomes this telURI only when it is the local dialing
				// number, and is normalized otherwise.
				if (phoneContext.DialingNumber.Equals(failingNumber))
				{
					setCrossRefID(((FailedEvent)pdu.FailedEvent).failedConnection());
					
					((DeviceID)((SubjectDeviceID)((FailedEvent)pdu.FailedEvent).FailingDevice).Choice.DeviceIdentifier).Number = telURI;
					
					if (((CalledDeviceID)((FailedEvent)pdu.FailedEvent).CalledDevice).Choice.IsDeviceIdentifier())
					{
						if (phoneContext.DialingNumber.Equals(
									((DeviceID)((CalledDeviceID)((FailedEvent)pdu.FailedEvent).CalledDevice).Choice.DeviceIdentifier).Number))
						{
							((DeviceID)((CalledDeviceID)((FailedEvent)pdu.FailedEvent).CalledDevice).Choice.DeviceIdentifier).Number 
								= telURI;
						}
						else
						{
							((DeviceID)((CalledDeviceID)((FailedEvent)pdu.FailedEvent).CalledDevice).Choice.DeviceIdentifier).Number = 
								NormalizeTWSNumber(((DeviceID)((CalledDeviceID)((FailedEvent)pdu.FailedEvent).CalledDevice).Choice.DeviceIdentifier).Number);
						}
					}
				}
				else
				{
					// Failure at another device: the failing and called devices are normalized.
					// Unlike delivered and queued events, no device is set to telURI here.
					setCrossRefID(((FailedEvent)pdu.FailedEvent).failedConnection());
					if (((SubjectDeviceID)((FailedEvent)pdu.FailedEvent).FailingDevice).Choice.IsDeviceIdentifier())
					{
						((DeviceID)((SubjectDeviceID)((FailedEvent)pdu.FailedEvent).FailingDevice).Choice.DeviceIdentifier).Number = NormalizeTWSNumber(failingNumber);
					}
					if (((CalledDeviceID)((FailedEvent)pdu.FailedEvent).CalledDevice).Choice.IsDeviceIdentifier())
					{
						((DeviceID)((CalledDeviceID)((FailedEvent)pdu.FailedEvent).CalledDevice).Choice.DeviceIdentifier).Number = NormalizeTWSNumber(((DeviceID)((CalledDeviceID)((FailedEvent)pdu.FailedEvent).CalledDevice).Choice.DeviceIdentifier).Number);
					}
				}
			}
			else if (pdu.IsDivertedEvent())
			{
				// Treated as a diversion away from this device: the connection is recorded, the
				// diverting device becomes telURI, the new destination is normalized, and
				// LastRedirectionDevice's dialed number is set to telURI.
				setCrossRefID(((DivertedEvent)pdu.divertedEvent()).connection());
				((DeviceID) ((SubjectDeviceID)((DivertedEvent)pdu.divertedEvent()).divertingDevice()).Choice.DeviceIdentifier).Number = telURI;
				
				if (((SubjectDeviceID)((DivertedEvent)pdu.divertedEvent()).newDestination()).Choice.IsDeviceIdentifier())
				{
					((DeviceID)((SubjectDeviceID)((DivertedEvent)pdu.divertedEvent()).newDestination()).Choice.DeviceIdentifier).Number = 
						NormalizeTWSNumber(((DeviceID)((SubjectDeviceID)((DivertedEvent)pdu.divertedEvent()).newDestination()).Choice.DeviceIdentifier).Number);
				}
				((DeviceID) ((RedirectionDeviceID)((DivertedEvent)pdu.divertedEvent()).LastRedirectionDevice).Choice.NumberDialed).Number = telURI;
			}
			else if (pdu.IsHeldEvent())
			{
				// Only the holding device is rewritten; the other devices in a held event keep the
				// server's numbers.
				string holdingNumber = ((DeviceID) ((SubjectDeviceID)((HeldEvent)pdu.HeldEvent).HoldingDevice).Choice.DeviceIdentifier).Number;
				if (phoneContext.DialingNumber.Equals(holdingNumber))
				{
					setCrossRefID(((HeldEvent)pdu.HeldEvent).HeldConnection);
					((DeviceID) ((SubjectDeviceID)((HeldEvent)pdu.HeldEvent).HoldingDevice).Choice.DeviceIdentifier).Number = telURI;
				}
				else
				{
					setCrossRefID(((HeldEvent)pdu.heldEvent()).heldConnection());
					if (((SubjectDeviceID)((HeldEvent)pdu.HeldEvent).HoldingDevice).Choice.IsDeviceIdentifier())
					{
							((DeviceID) ((SubjectDeviceID)((HeldEvent)pdu.HeldEvent).HoldingDevice).Choice.DeviceIdentifier).Number = 
								NormalizeTWSNumber(holdingNumber);
					}
				}
			}
			else if (pdu.IsRetrievedEvent())
			{
				// Same pattern as held: the connection is always recorded, and the retrieving
				// device becomes telURI if local, otherwise it is normalized.
				string retrievingNumber = ((DeviceID)((SubjectDeviceID)((RetrievedEvent)pdu.RetrievedEvent).RetrievingDevice).Choice.DeviceIdentifier).Number;
				if (phoneContext.DialingNumber.Equals(retrievingNumber))
				{
					setCrossRefID(((RetrievedEvent)pdu.RetrievedEvent).RetrievedConnection);
					((DeviceID)((SubjectDeviceID)((RetrievedEvent)pdu.RetrievedEvent).RetrievingDevice).Choice.DeviceIdentifier).Number = telURI;
				}
				else
				{
					setCrossRefID(((RetrievedEvent)pdu.RetrievedEvent).RetrievedConnection);
					if (((SubjectDeviceID)((RetrievedEvent)pdu.RetrievedEvent).RetrievingDevice).Choice.IsDeviceIdentifier())
					{
						((DeviceID) ((SubjectDeviceID)((RetrievedEvent)pdu.RetrievedEvent).RetrievingDevice).Choice.DeviceIdentifier).Number = 
							NormalizeTWSNumber(retrievingNumber);
					}
				}
			}
			else if (pdu.IsEstablishedEvent())
			{
				// Established events follow the delivered pattern, with the answering device as
				// the subject.
				string answeringNumber = ((DeviceID)((SubjectDeviceID)((EstablishedEvent)pdu.EstablishedEvent).AnsweringDevice).Choice.DeviceIdentifier).Number;
				if (phoneContext.DialingNumber.Equals(answeringNumber))
				{
					setCrossRefID(((EstablishedEvent)pdu.EstablishedEvent).EstablishedConnection);
					((DeviceID)((SubjectDeviceID)((EstablishedEvent)pdu.EstablishedEvent).AnsweringDevice).Choice.DeviceIdentifier).Number = telURI;
					
					if (((CallingDeviceID)((EstablishedEvent)pdu.EstablishedEvent).CallingDevice).Choice.IsDeviceIdentifier())
					{
						((DeviceID)((CallingDeviceID)((EstablishedEvent)pdu.EstablishedEvent).CallingDevice).Choice.DeviceIdentifier).Number = 
							NormalizeTWSNumber(((DeviceID)((CallingDeviceID)((EstablishedEvent)pdu.EstablishedEvent).CallingDevice).Choice.DeviceIdentifier).Number);
					}
					
					if (((CalledDeviceID)((EstablishedEvent)pdu.EstablishedEvent).CalledDevice).Choice.IsDeviceIdentifier())
					{
						if (phoneContext.DialingNumber.Equals(
									((DeviceID)((CalledDeviceID)((EstablishedEvent)pdu.EstablishedEvent).CalledDevice).Choice.DeviceIdentifier).Number))
						{
							((DeviceID)((CalledDeviceID)((EstablishedEvent)pdu.EstablishedEvent).CalledDevice).Choice.DeviceIdentifier).Number = telURI;
						}
						else
						{
							((DeviceID)((CalledDeviceID)((EstablishedEvent)pdu.EstablishedEvent).CalledDevice).Choice.DeviceIdentifier).Number = 
								NormalizeTWSNumber(((DeviceID)((CalledDeviceID)((EstablishedEvent)pdu.EstablishedEvent).CalledDevice).Choice.DeviceIdentifier).Number);
						}
					}
				}
				else
				{
					// Another device answered, so this device is taken as the caller: the calling
					// device becomes telURI, and the answering and called devices are normalized.
					setCrossRefID(((EstablishedEvent)pdu.EstablishedEvent).EstablishedConnection);
					((DeviceID)((CallingDeviceID)((EstablishedEvent)pdu.EstablishedEvent).CallingDevice).Choice.DeviceIdentifier).Number = telURI;
					if (((SubjectDeviceID)((EstablishedEvent)pdu.EstablishedEvent).AnsweringDevice).Choice.IsDeviceIdentifier())
					{
						((DeviceID)((SubjectDeviceID)((EstablishedEvent)pdu.EstablishedEvent).AnsweringDevice).Choice.DeviceIdentifier).Number = NormalizeTWSNumber(answeringNumber);
					}
					if (((CalledDeviceID)((EstablishedEvent)pdu.EstablishedEvent).CalledDevice).Choice.IsDeviceIdentifier())
					{
						((DeviceID)((CalledDeviceID)((EstablishedEvent)pdu.EstablishedEvent).CalledDevice).Choice.DeviceIdentifier).Number =
							NormalizeTWSNumber(((DeviceID)((CalledDeviceID)((EstablishedEvent)pdu.EstablishedEvent).CalledDevice).Choice.DeviceIdentifier).Number);
					}
				}
				// The redirection device is normalized in both branches when it holds a dialed
				// number.
				if (((RedirectionDeviceID)((EstablishedEvent)pdu.EstablishedEvent).LastRedirectionDevice).Choice.IsNumberDialed())
				{
					((DeviceID) ((RedirectionDeviceID)((EstablishedEvent)pdu.EstablishedEvent).LastRedirectionDevice).Choice.NumberDialed).Number = 
						NormalizeTWSNumber(((DeviceID) ((RedirectionDeviceID)((EstablishedEvent)pdu.EstablishedEvent).LastRedirectionDevice).Choice.NumberDialed).Number);
				}
			}
			else if (pdu.IsConnectionClearedEvent())
			{
				// Only the releasing device is rewritten; the dropped connection is recorded
				// either way.
				string releaseNumber = ((DeviceID)((SubjectDeviceID)((ConnectionClearedEvent)pdu.ConnectionClearedEvent).ReleasingDevice).Choice.DeviceIdentifier).Number;
				if (phoneContext.DialingNumber.Equals(releaseNumber))
				{
					setCrossRefID(((ConnectionClearedEvent)pdu.ConnectionClearedEvent).DroppedConnection);
					((DeviceID)((SubjectDeviceID)((ConnectionClearedEvent)pdu.ConnectionClearedEvent).ReleasingDevice).Choice.DeviceIdentifier).Number = telURI;
				}
				else
				{
					setCrossRefID(((ConnectionClearedEvent)pdu.ConnectionClearedEvent).DroppedConnection);
					if (((SubjectDeviceID)((ConnectionClearedEvent)pdu.ConnectionClearedEvent).ReleasingDevice).Choice.IsDeviceIdentifier())
					{
						((DeviceID)((SubjectDeviceID)((ConnectionClearedEvent)pdu.ConnectionClearedEvent).ReleasingDevice).Choice.DeviceIdentifier).Number = NormalizeTWSNumber(releaseNumber);
					}
				}
			}
			else if (pdu.IsConferencedEvent())
			{
				// The primary and then the secondary old call are recorded, followed at the end by
				// the conference connection list. When that list holds connections, the plan left
				// for requests comes from it.
				setCrossRefID(((ConferencedEvent)pdu.ConferencedEvent).PrimaryOldCall);
				if (((ConferencedEvent)pdu.ConferencedEvent).HasSecondaryOldCall())
				{
					setCrossRefID(((ConferencedEvent)pdu.ConferencedEvent).SecondaryOldCall);
				}
				// The conferencing device becomes telURI if it is local, otherwise it is
				// normalized when it is a device identifier.
				string confNumber = ((DeviceID)((SubjectDeviceID)((ConferencedEvent)pdu.ConferencedEvent).ConferencingDevice).Choice.DeviceIdentifier).Number;
				if (phoneContext.DialingNumber.Equals(confNumber))
				{
					((DeviceID)((SubjectDeviceID)((ConferencedEvent)pdu.ConferencedEvent).ConferencingDevice).Choice.DeviceIdentifier).Number = telURI;
				}
				else if (((SubjectDeviceID)((ConferencedEvent)pdu.ConferencedEvent).ConferencingDevice).Choice.IsDeviceIdentifier())
				{
					((DeviceID)((SubjectDeviceID)((ConferencedEvent)pdu.ConferencedEvent).ConferencingDevice).Choice.DeviceIdentifier).Number = NormalizeTWSNumber(((DeviceID)((SubjectDeviceID)((ConferencedEvent)pdu.ConferencedEvent).ConferencingDevice).Choice.DeviceIdentifier).Number);
				}
				// The added party gets the same local-or-normalized treatment as the conferencing
				// device.
				string addedNumber = ((DeviceID)((SubjectDeviceID)((ConferencedEvent)pdu.ConferencedEvent).AddedParty).Choice.DeviceIdentifier).Number;
				if(phoneContext.DialingNumber.Equals(addedNumber))
				{
					((DeviceID)((SubjectDeviceID)((ConferencedEvent)pdu.ConferencedEvent).AddedParty).Choice.DeviceIdentifier).Number = telURI;
				}
				else if (((SubjectDeviceID)((ConferencedEvent)pdu.ConferencedEvent).AddedParty).Choice.IsDeviceIdentifier())
				{
					((DeviceID) ((SubjectDeviceID)((ConferencedEvent)pdu.ConferencedEvent).AddedParty).Choice.DeviceIdentifier).Number = NormalizeTWSNumber(((DeviceID) ((SubjectDeviceID)((ConferencedEvent)pdu.ConferencedEvent).AddedParty).Choice.DeviceIdentifier).Number);
				}
				// List endpoints receive telURI or just a tel: prefix, not the dial plan used for
				// the devices above.
				setCallIDs(((ConferencedEvent)pdu.ConferencedEvent).ConferenceConnections);
			}

			else if (pdu.IsTransferedEvent())
			{
				// Same structure as the conferenced branch: old calls are recorded first, and the
				// transferred connection list comes last.
				setCrossRefID(((TransferedEvent)pdu.TransferedEvent).PrimaryOldCall);
				if (((TransferedEvent)pdu.TransferedEvent).HasSecondaryOldCall())
				{
					setCrossRefID(((TransferedEvent)pdu.TransferedEvent).SecondaryOldCall);
				}
				
				string transferingNumber = ((DeviceID)((SubjectDeviceID)((TransferedEvent)pdu.TransferedEvent).TransferringDevice).Choice.DeviceIdentifier).Number;
				if (phoneContext.DialingNumber.Equals(transferingNumber))
				{
					((DeviceID)((SubjectDeviceID)((TransferedEvent)pdu.TransferedEvent).TransferringDevice).Choice.DeviceIdentifier).Number = telURI;
				}
				else if (((SubjectDeviceID)((TransferedEvent)pdu.TransferedEvent).transferringDevice()).Choice.IsDeviceIdentifier())
				{
					((DeviceID)((SubjectDeviceID)((TransferedEvent)pdu.TransferedEvent).TransferringDevice).Choice.DeviceIdentifier).Number = NormalizeTWSNumber(((DeviceID)((SubjectDeviceID)((TransferedEvent)pdu.TransferedEvent).TransferringDevice).Choice.DeviceIdentifier).Number);
				}
				
				// The transferred-to device is compared and rewritten like the transferring
				// device.
				string transferedToNumber = ((DeviceID)((SubjectDeviceID)((TransferedEvent)pdu.TransferedEvent).transferredToDevice()).Choice.DeviceIdentifier).Number;
				if (phoneContext.DialingNumber.Equals(transferedToNumber))
				{
					((DeviceID)((SubjectDeviceID)((TransferedEvent)pdu.TransferedEvent).TransferredToDevice).Choice.DeviceIdentifier).Number = telURI;
				}
				else if (((SubjectDeviceID)((TransferedEvent)pdu.TransferedEvent).TransferredToDevice).Choice.IsDeviceIdentifier())
				{
					((DeviceID)((SubjectDeviceID)((TransferedEvent)pdu.TransferedEvent).TransferredToDevice).Choice.DeviceIdentifier).Number = NormalizeTWSNumber(((DeviceID)((SubjectDeviceID)((TransferedEvent)pdu.TransferedEvent).TransferredToDevice).Choice.DeviceIdentifier).Number);
				}
				setCallIDs(((TransferedEvent)pdu.TransferedEvent).TransferredConnections);
			}

			else if (pdu.IsForwardingEvent())
			{
				((DeviceID)((SubjectDeviceID)((ForwardingEvent)pdu.ForwardingEvent).Device).Choice.DeviceIdentifier).Number = telURI;
				// The device always becomes telURI. ForwardTo is a plain DeviceID rather than a
				// choice and is normalized only when present. Do-not-disturb events likewise set
				// their device to telURI.
				if (((ForwardingEvent)pdu.ForwardingEvent).HasForwardTo())
				{
					((DeviceID)((ForwardingEvent)pdu.ForwardingEvent).ForwardTo).Number = NormalizeTWSNumber(((DeviceID)((ForwardingEvent)pdu.ForwardingEvent).ForwardTo).Number);
				}
			}
			
			else if (pdu.IsDoNotDisturbEvent())
			{
				((DeviceID)((SubjectDeviceID)((DoNotDisturbEvent)pdu.DoNotDisturbEvent).Device).Choice.DeviceIdentifier).Number = telURI;
			}
			
		}

		/// <summary>
		/// Gets the telephone number inside a tel or sip URI, without the URI prefix,
		/// white space or any phone context.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string ExtractNumberFromTelURI(string telURI)
		{
			// Null and empty input both give an empty string, so NormalizeTelURIToTWSFormat hands
			// the dial plan an empty number rather than null.
			if (telURI == null || telURI.Length == 0)
			{
				return "";
			}

			string numTURI = telURI;
			// At most one prefix is removed, and the match is case-sensitive, so 'TEL:123' keeps
			// its prefix and comes out as 'TEL:123'.
			if (numTURI.StartsWith("tel:"))
			{
				numTURI = numTURI.Substring(4);
			}
			else if (numTURI.StartsWith("sip:"))
			{
				numTURI = numTURI.Substring(4);
			}
			
			char[] strArray = numTURI.ToCharArray();
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// Copies characters up to the first semicolon, dropping whitespace anywhere before it.
			// For example, 'sip:2001@host;user=phone' yields '2001@host', because only ';' ends
			// the scan and '@' is kept.
			for (int i = 0; i < strArray.Length; i++)
			{
				// stop when we hit 'semicolon' character - because this indicates the phone context
				char c = strArray[i];
				if (c == ';')
				{
					break;
				}
				else if (Char.IsWhiteSpace(c))
				{
					// Skip any white space
					continue;
				}
				sb.Append(c);
			}

			return sb.ToString();
		}

		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private string NormalizeTWSNumber(string number)
		{
			// Incoming direction: the server's number goes through the TWS side of the dial plan
			// and is then wrapped as 'tel:...'. An empty or null normalized result becomes ''
			// instead of a bare 'tel:'.
			return BuildTelURIFromNumber(twsNormalizer.GetTWSCSTANormalizedNumber(phoneContext, number));
		}

		/// <summary>
		/// Converts a telURI to the number format expected by the CSTA server.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private string NormalizeTelURIToTWSFormat(string number)
		{
			// Outgoing direction: the URI is reduced to its bare number first, so the dial plan
			// sees no tel: or sip: prefix, whitespace or phone-context parameter.
			return twsNormalizer.GetSipCSTANormalizedNumber(phoneContext, ExtractNumberFromTelURI(number));
		}
		
		/// <summary>
		/// Builds a telURI given a number.
		/// @param number phone number
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string BuildTelURIFromNumber(string number)
		{
			// The prefix is added without checking for an existing one, so 'tel:2001' would become
			// 'tel:tel:2001'.
			if (number == null || number.Length == 0)
			{
				return "";
			}
			
			return "tel:" + number;
		}

		/// <summary>
		/// Builds a telURI constructed with the tel: prefix
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static string BuildTelURIFromNumberAddTelPrefix(string number)
		{
			// Same behaviour as BuildTelURIFromNumber; this private copy is the one setCrossRefID
			// uses.
			if (number == null || number.Length == 0)
			{
				return "";
			}

			return "tel:" + number;
		}

		/// <summary>
		/// Strips Tel URI Prefix from number to yield raw number.
		/// @param Number  phone number in Tel URI format
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static string ExtractNumberFromTelURIRemoveTelPrefix(string number)
		{
			// Unlike ExtractNumberFromTelURI, this removes only a leading 'tel:' and keeps
			// whitespace, a 'sip:' prefix and ;-parameters. For example, 'tel:2001;ext=1' gives
			// '2001;ext=1'.
			if (number == null || number.Length == 0)
			{
				return "";
			}
			string telURI = number;
			if (telURI.StartsWith("tel:"))
			{
				telURI = telURI.Substring(4);
			}
			return telURI;
		}

		/// <summary>
		/// Gets the extension part of a telURI.
		/// @param telURI a telURI
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string ExtractExtensionFromTelURI(string telURI)
		{
			string extension;

			// telURI must not be null, because IndexOf is called before any check. When '+1'
			// occurs, everything after its first occurrence is cleaned; for example,
			// 'tel:+12125550' gives '2125550'.
			int pos = telURI.IndexOf("+1");
			if (pos != -1)
			{
				extension = ExtractNumberFromTelURI(telURI.Substring(pos + "+1".Length));
			}
			else if (telURI.IndexOf("+") != -1)
			{
				// A '+' is present without '+1'. The cleaned number keeps its '+', so a leading
				// '9' is removed only when something precedes the '+': 'tel:9+44123' gives
				// '+44123', while 'tel:+44123' stays '+44123'.
				extension = ExtractNumberFromTelURI(telURI);
				if (extension.StartsWith("9"))
				{
					extension = extension.Substring(1);
				}
			}
			else
			{
				// With no '+', the result is just the cleaned number; for example,
				// 'tel:2001;phone-context=x' gives '2001'.
				extension = ExtractNumberFromTelURI(telURI);
			}
			return extension;
		}

		/// <summary>
		/// Applies the recorded numbering plan to the device of a connection and
		/// strips the tel: prefix from its number.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void setCallIDs(ConnectionID pdu)
		{
			// Outgoing connection IDs hold their device either directly in the choice or inside
			// its sequence. Either way, TypeOfNumber is overwritten with the recorded plan and one
			// leading 'tel:' is removed. If neither place holds a device, the connection ID passes
			// unchanged.
			if (pdu.Choice.IsDeviceID())
			{
				((LocalDeviceID)pdu.Choice.DeviceID).TypeOfNumber = moduleNumberingPlanIdentification;
				((LocalDeviceID)pdu.Choice.DeviceID).Number = 
					ExtractNumberFromTelURIRemoveTelPrefix(((LocalDeviceID)pdu.Choice.DeviceID).Number);
			}
			else if (pdu.Choice.Sequence.HasDeviceID())
			{
				((LocalDeviceID)pdu.Choice.Sequence.DeviceID).TypeOfNumber = moduleNumberingPlanIdentification;
				((LocalDeviceID)pdu.Choice.Sequence.DeviceID).Number =
					ExtractNumberFromTelURIRemoveTelPrefix(((LocalDeviceID)pdu.Choice.Sequence.deviceID()).Number);
			}
		}
		
		/// <summary>
		/// Records the numbering plan of the device returned by the CSTA server and
		/// adds the tel: prefix to its number.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void setCrossRefID(ConnectionID pdu)
		{
			LocalDeviceID localDevice = null;
			// Finds the device in the same two places as setCallIDs(ConnectionID). A connection ID
			// without a device returns before the recorded plan is touched.
			if (pdu.Choice.IsDeviceID())
			{
				localDevice = pdu.Choice.DeviceID;
			}
			else if (pdu.Choice.Sequence.HasDeviceID())
			{
				localDevice = pdu.Choice.Sequence.DeviceID;
			}
			else
			{
				return ;
			}
			
			// The plan the server sent becomes the value stamped onto later outgoing connections
			// until another incoming connection replaces it. Each call adds one prefix, so it must
			// run once per connection ID.
			moduleNumberingPlanIdentification = localDevice.TypeOfNumber;
			localDevice.Number = BuildTelURIFromNumberAddTelPrefix(localDevice.Number);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void setCallIDs(ConnectionList pdu)
		{
			// Walks every item in order; an empty list changes nothing, including the recorded
			// plan.
			for (int i = 0; i < ((Asn1ConstructedOfType)pdu.ConnectionListItem_list).Count; i++) 
			{
				ConnectionListItem item = (ConnectionListItem)pdu.ConnectionListItem_list[i];
				// Endpoints get only a tel: prefix, not the dial plan, and the local dialing
				// number becomes telURI instead. For example, with dialing number '2001',
				// endpoints '2001' and '3005' become telURI and 'tel:3005'.
				if(item.HasEndpoint() && item.Endpoint.Choice.IsDeviceID()){
					string addedNumber = ((DeviceID)item.Endpoint.Choice.DeviceID).Number;
					if(phoneContext.DialingNumber.Equals(addedNumber)){
						((DeviceID)item.Endpoint.Choice.DeviceID).Number = telURI;
					}else{
						((DeviceID)item.Endpoint.Choice.DeviceID).Number = BuildTelURIFromNumber(((DeviceID)item.Endpoint.Choice.DeviceID).Number);
					}
				}
				// The new connection is recorded before the old one, so within an item the old
				// connection's type of number is the one left for later requests.
				if(item.HasNewConnection()){
					setCrossRefID(item.NewConnection);
				}
				if(item.HasOldConnection()){
					setCrossRefID(item.OldConnection);
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			// Under the telURI label this prints phoneContext.DialingNumber, not the telURI field,
			// so it needs a non-null phoneContext.
			System.Text.StringBuilder buff = new System.Text.StringBuilder();
			buff.Append("{telURI = ");
			buff.Append(phoneContext.DialingNumber);
			buff.Append(", ");
			buff.Append("crossRefID = ");
			buff.Append(GetCrossRefIDToString());
			buff.Append(", ");
			buff.Append("sipURI = ");
			buff.Append(sipURI);
			return buff.ToString();
		}
	}
}
