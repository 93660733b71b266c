/*
 * Holds the per-device call state of a voice terminal and turns incoming call messages into stored
 * state, XML events and call-log entries. The auto-answer and autoclear flags are serialized,
 * while telecom arguments, voice orders and voice settings live only in memory. PreTelCom and
 * TelCom messages are handled under a lock on the instance. Offering types go to onDeviceTelCom,
 * and super-call activation or deactivation goes to onSupervisionTelCom. Two builders join VSTR
 * fragments with device fields into voice-order XML strings. setSpeakerCallLogForStats picks which
 * party numbers a connection records, based on its state and direction.
 */
using System;
using System.Net.Sockets;
using System.Collections;
using System.IO.Ports;
using System.Runtime.CompilerServices;
using Telvirex.TWS.GenericClass;
using PopcV3;
using PopcV3.MODULEPOPC;
using PopcV3.Remote_Operations_Generic_ROS_PDUs;
using TWS_Constants;
using TWS_Logger;
using Prironor.Trace;
using SelleNia;
using TWS_Database;

namespace Telvirex.TWS.Server.VTI
{
	[Serializable]
	public partial class Device  : CGenericDevice, IDevice
	{
		//Serialized Variables
		public bool m_preOfferingAutoAnswer = true;
		/// <summary>
		/// Both flags are serialized, so a deserialized device keeps the stored values. The
		/// constructor sets the same defaults for new instances.
		/// </summary>
		public bool m_disconnectAutoclear = false;

		//Not serialized variables
		[NonSerialized]
		public int m_Site;
		[NonSerialized]
		public int m_Cluster;


        [NonSerialized]
		public PopcV3.MODULEPOPC.PreTelComArgument m_pretelCom;

        [NonSerialized]
		private Hashtable p_telComs = null;

        /// <summary>
        /// Handed out by getActiveTelCom, kept apart from the offering call returned by
        /// getOfferingTelCom.
        /// </summary>
        [NonSerialized]
		private PopcV3.MODULEPOPC.TelComArgument p_activeTelCom;
        [NonSerialized]
		private PopcV3.MODULEPOPC.TelComArgument p_offeringTelCom;

        [NonSerialized]
		public PopcV3.MODULEPOPC.VoiceOrdersArgument m_voiceOrders = null;

        [NonSerialized]
		public string m_fakeNumberIn = null;

        [NonSerialized]
		public string m_fakeNumberOut = null;

		//general
		public string m_szIpVoice;

		public int m_iPortVoice;

		public string m_szCodec;

        public int m_frameRate;

        /// <summary>
        /// Created in the constructor but NonSerialized, so it is null on a deserialized device.
        /// </summary>
        [NonSerialized]
		public ROS m_pdu = null;

        [NonSerialized]
		public Hashtable m_intercomUsers = null;

        /// <summary>
        /// Static, so a single value is shared by every Device. Null is a third state distinct from
        /// true and false.
        /// </summary>
        public static Nullable<bool> m_VTIXMLCallSupervisionOfIntercomOnly;

        private static int disabledDoubleClickTime;

		//Adds functions
		//TelCom
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public TelComArgument getTelcom(string szCall)
		{
			// Dots are removed before the key is cut out. For example "AB.12.3" becomes "AB123",
			// and the key is "123".
			if (szCall.IndexOf(".") >= 0)
			{
				szCall = szCall.Replace(".", "");
			}
			// Drops the first two characters. A call string shorter than two characters after dot
			// removal makes Substring throw.
			string szCoID = szCall.Substring(2, szCall.Length - 2);

			// The Hashtable indexer yields null for an unknown key, and casting null gives null,
			// so callers get null rather than an exception.
			return (TelComArgument)this.p_telComs[szCoID];
		}

		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public TelComArgument getTelcomByCCoId(string telcomId)
		{
			// Unlike getTelcom, the id is used as the key unchanged, with no dot stripping or
			// prefix removal.
			return (TelComArgument)this.p_telComs[telcomId];
		}

		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public TelComArgument getActiveTelCom()
		{
			return p_activeTelCom;
		}

		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public TelComArgument getOfferingTelCom()
		{
			return p_offeringTelCom;
		}



		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public Device()
		{
			// A fresh voice-order argument and ROS PDU are created so a new device never starts
			// with these two fields null.
			m_voiceOrders = new VoiceOrdersArgument();
			m_preOfferingAutoAnswer = true;
			m_disconnectAutoclear = false;
			m_pdu = new ROS();
		}

		/// <summary>
		/// A static list, shared by every Device instance rather than held per device.
		/// </summary>
		public static CDeviceList DevicesList = new CDeviceList();

		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public override void writeException(Exception ex, string source)
		{
			// The same message goes to the trace and, with the source, stack trace and Error entry
			// type, to the event log.
			ClTrace.WriteLine(VSTR.TRACE_DEVICE_AN_EXCEPTION_OCCURS_IN + source + "): {0}", this.m_Device, ex.Message);
			ClTraceEvt.WriteEvt( VSTR.TRACE_DEVICE_AN_EXCEPTION_OCCURS_IN + source + "): {0}", System.Diagnostics.EventLogEntryType.Error, this.m_Device, ex.Message, ex.Source, ex.StackTrace);
		}

		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public override string getXMLVoiceOrderEvent(string App)
		{
            // The string is built in steps, so if any step throws, the catch logs it and the
            // method returns the part built so far.
            string xmlvoEvent = null;
			try
			{
				xmlvoEvent = VSTR.XML_INDENTATION_VOICE_ORDER_EVENT;
				// The application name comes first, followed by two end-of-line fragments before
				// the user block.
				xmlvoEvent = xmlvoEvent + VSTR.XML_COUPLE_APPLICATION_NAME + App + VSTR.XML_COUPLE_APPLICATION_ENDLINE;
				xmlvoEvent = xmlvoEvent + VSTR.XML_INDENTATION_ENDLINE;
				xmlvoEvent = xmlvoEvent + VSTR.XML_INDENTATION_ENDLINE;
				// The device number is written twice, once under the user fragment and once under
				// the voice-order user type.
				xmlvoEvent = xmlvoEvent + VSTR.XML_INDENTATION_DOUBLE + VSTR.XML_INDENTATION_USER + VSTR.XML_COUPLE_USER_NUMBER + this.m_Device + VSTR.XML_COUPLE_USER_NUMBER_ENDLINE;
				xmlvoEvent = xmlvoEvent + VSTR.XML_INDENTATION_VOICE_ORDER_USER_TYPE + VSTR.XML_COUPLE_USER_NUMBER + this.m_Device + VSTR.XML_COUPLE_USER_NUMBER_ENDLINE;
                // Each attribute is written as tag="value". Concatenating a null field yields an
                // empty value, not an exception.
                xmlvoEvent = xmlvoEvent + VSTR.XML_INDENTATION_DOUBLE + VSTR.HELPER_VTI_XML_TAGNAME_VO_COMMAND + "=\"" + this.m_voCommand + "\"" + VSTR.XML_INDENTATION_ENDLINE; // VO_COMMAND
                xmlvoEvent = xmlvoEvent + VSTR.XML_INDENTATION_DOUBLE + VSTR.HELPER_VTI_XML_TAGNAME_FAR_REALM + "=\"" + this.m_distantNetwork + "\"" + VSTR.XML_INDENTATION_ENDLINE;       // Network type
                xmlvoEvent = xmlvoEvent + VSTR.XML_INDENTATION_DOUBLE + VSTR.HELPER_VTI_XML_TAGNAME_RTP_TSAP_ID + "=\"" + this.m_distantRTPTsapId + "\"" + VSTR.XML_INDENTATION_ENDLINE; // RTP TSAP ID
                xmlvoEvent = xmlvoEvent + VSTR.XML_INDENTATION_DOUBLE + VSTR.HELPER_VTI_XML_TAGNAME_RTCP_TSAP_ID + "=\"" + this.m_distantRTCPTsapId + "\"" + VSTR.XML_INDENTATION_ENDLINE; // RTCP TSAP ID
                xmlvoEvent = xmlvoEvent + VSTR.XML_INDENTATION_DOUBLE + VSTR.HELPER_VTI_XML_TAGNAME_CODECH323_TYPE + "=\"" + this.m_distantcodageType + "\"" + VSTR.XML_INDENTATION_ENDLINE; // CODAGE TYPE
                xmlvoEvent = xmlvoEvent + VSTR.XML_INDENTATION_DOUBLE + VSTR.HELPER_VTI_XML_TAGNAME_CODECH323_SUBTYPE + "=\"" + this.m_distantcodageSubType + "\"" + VSTR.XML_INDENTATION_ENDLINE; // CODAGE SUB TYPE
                xmlvoEvent = xmlvoEvent + VSTR.XML_INDENTATION_DOUBLE + VSTR.HELPER_VTI_XML_TAGNAME_FRAMES_NUMBER + "=\"" + this.m_distantframesNumber + "\"" + VSTR.XML_INDENTATION_ENDLINE; // FRAMES NUMBER
				// The closing voice-order fragment ends the event, matching the opening fragment
				// written first.
				xmlvoEvent = xmlvoEvent + VSTR.XML_INDENTATION_VOICE_ORDER;
			}


			catch (Exception e)
			{
				this.writeException(e, VSTR.FUNC_GET_XML_VOICE_ORDER_EVENT);
			}

			return xmlvoEvent;
		}

		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public override string getXMLVoiceOrderDTMFEvent(string App)
		{
			// A single concatenation with no try/catch. The VO_COMMAND value is the DTMF command
			// prefix followed by the DTMF event.
			return VSTR.XML_INDENTATION_VOICE_ORDER_EVENT +
			   VSTR.XML_COUPLE_APPLICATION_NAME + App + VSTR.XML_COUPLE_APPLICATION_ENDLINE +
			   VSTR.XML_INDENTATION_ENDLINE + VSTR.XML_INDENTATION_ENDLINE +
			   VSTR.XML_INDENTATION_DOUBLE + VSTR.XML_INDENTATION_USER + VSTR.XML_COUPLE_USER_NUMBER + this.m_Device + VSTR.XML_COUPLE_USER_NUMBER_ENDLINE +
               VSTR.XML_INDENTATION_VOICE_ORDER_USER_TYPE + VSTR.XML_COUPLE_USER_NUMBER + this.m_Device + VSTR.XML_COUPLE_USER_NUMBER_ENDLINE +
               VSTR.XML_INDENTATION_DOUBLE + VSTR.HELPER_VTI_XML_TAGNAME_VO_COMMAND + "=\"" + VSTR.VST_VO_COMMAND_DTMF + this.m_voDTMFEvent + "\"" + VSTR.XML_INDENTATION_ENDLINE +	// VO_COMMAND
               VSTR.XML_INDENTATION_VOICE_ORDER;
		}

		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public void onPretelCom(PopcV3.MODULEPOPC.PreTelComArgument pretelCom)
		{

			// Traced before taking the lock, so the arrival time is logged even while another
			// thread holds the device.
			ClTrace.WriteLine(VSTR.TRACE_DEVICE_PRE_TELCOM_RECEIVED, this.m_Device, System.DateTime.Now.ToString());

			lock (this)
			{
				ClTrace.WriteLine(VSTR.TRACE_DEVICE_PRE_TELCOM_RECEIVED_DURING, this.m_Device, ((Unigone.Asn1RT.Type.Asn1EnumeratedType)pretelCom.telComType()).IntValue, System.DateTime.Now.ToString());
				//set preTelcom state for this device
				this.m_pretelCom = new PopcV3.MODULEPOPC.PreTelComArgument();
				this.m_pretelCom.SetValue(pretelCom);
                
			}
		}


		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public void onTelCom(PopcV3.MODULEPOPC.TelComArgument telCom, EServiceDeviceType deviceType)
		{


			ClTrace.WriteLine(VSTR.TRACE_DEVICE_TELCOM_RECEIVED_DURING, this.m_Device, ((Unigone.Asn1RT.Type.Asn1EnumeratedType)telCom.telComType()).IntValue, System.DateTime.Now.ToString());
			
			// A pending server error is cleared by sending a NO_ERROR event before the message is
			// processed. This is done outside the lock.
			if (this.m_LastError != EServerError.NO_ERROR)
			{
                WebClientSendServerErrorEvent(EServerError.NO_ERROR);
			}

			lock (this)
			{
				ClTrace.WriteLine(VSTR.TRACE_DEVICE_TELCOM_RECEIVED, this.m_Device, ((Unigone.Asn1RT.Type.Asn1EnumeratedType)telCom.telComType()).IntValue, System.DateTime.Now.ToString());
				try
				{
                    // Telecom types not listed here fall through with no default branch and are
                    // ignored, apart from the traces.
                    switch (((Unigone.Asn1RT.Type.Asn1EnumeratedType)telCom.telComType()).IntValue)
					{
						// The four offering variants (console, hands-free, handset, DTMF) all
						// share one handler.
						case (int)PopcV3.MODULEPOPC.TypeOfTelCom._OFFERINGConsole:
						case (int)PopcV3.MODULEPOPC.TypeOfTelCom._OFFERINGHandsfree:
						case (int)PopcV3.MODULEPOPC.TypeOfTelCom._OFFERINGHandSet:
						case (int)PopcV3.MODULEPOPC.TypeOfTelCom._OFFERINGDTMF:
							this.onDeviceTelCom(telCom, deviceType);
							break;
						case (int)PopcV3.MODULEPOPC.TypeOfTelCom._ACTIVATESuperAppel:
						case (int)PopcV3.MODULEPOPC.TypeOfTelCom._DESACTIVATESuperAppel:
							this.onSupervisionTelCom(telCom);
							break;
					}
				}
				catch (Exception e)
				{
					// An exception is logged and swallowed, so the processed trace below still
					// runs and the lock is released normally.
					this.writeException(e, VSTR.FUNC_ON_TEL_COM);
				}

                ClTrace.WriteLine(VSTR.TRACE_DEVICE_TELCOM_PROCESSED, this.m_Device, ((Unigone.Asn1RT.Type.Asn1EnumeratedType)telCom.telComType()).IntValue, System.DateTime.Now.ToString());
			}

		}

		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		public void updateConnectionCallAction(CGenericConnection connection, TelComArgument telCom)
		{
	   }

		/// <summary>
		/// The connection is passed by ref but never reassigned; only its call-log setters are
		/// invoked.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
	    public void setSpeakerCallLogForStats(ref CGenericConnection connection)
			{

				// In CALL_STATE the alerting party is recorded. For an outgoing call that is this
				// device; for an incoming call it is the first user, when there is one.
				if (connection.m_currentState == EConnectionState.CALL_STATE)
				{

					if (connection.m_connectionDirection == EConnectionDirection.OUT_CALL)
					{
						connection.setAltertingSpeakerCallLog(m_domainGuid, connection.m_connectionDirection, this.m_Device);

					}
					else if (connection.m_connectionDirection == EConnectionDirection.IN_CALL)
					{
                        // Guards against a null or empty user array and a null first entry;
                        // otherwise no entry is written.
                        if (connection.m_Users != null && connection.m_Users.Length > 0 && connection.m_Users[0] != null)
                        {
                            connection.setAltertingSpeakerCallLog(m_domainGuid, connection.m_connectionDirection, connection.m_Users[0].m_publicUserNumber);
			}
		}
				}

				//Connected
				if (connection.m_currentState == EConnectionState.COMMUNICATION_STATE)
				{
					if (connection.m_connectionDirection == EConnectionDirection.OUT_CALL)
					{
						connection.setAnsweringSpeakerCallLog(m_domainGuid, connection.m_connectionDirection, this.m_Device);
			}
					else if (connection.m_connectionDirection == EConnectionDirection.IN_CALL)
					{
                        if (connection.m_Users != null && connection.m_Users.Length > 0 && connection.m_Users[0] != null)
                        {
						connection.setAnsweringSpeakerCallLog(m_domainGuid, connection.m_connectionDirection, connection.m_Users[0].m_publicUserNumber);
				}
		}
				}

				// Called and calling parties are recorded in both states, so each step of a call
				// refreshes them.
				if (connection.m_currentState == EConnectionState.CALL_STATE ||
						connection.m_currentState == EConnectionState.COMMUNICATION_STATE)
				{


					if (connection.m_connectionDirection == EConnectionDirection.OUT_CALL)
					{
                        // For an outgoing call, the called number is the last redirected user if
                        // there is one, otherwise this device. The calling number is the first
                        // user.
                        CGenericUser lastRedirectedUser = connection.genericLastRedirectedUser;
                        if (lastRedirectedUser != null)
                        {
							connection.setLastRedirectedSpeakerCallLog(m_domainGuid, connection.m_connectionDirection, lastRedirectedUser.m_publicUserNumber);
							connection.setCalledSpeakerCallLog(m_domainGuid, connection.m_connectionDirection, lastRedirectedUser.m_publicUserNumber);
						}
						else
						{
							connection.setCalledSpeakerCallLog(m_domainGuid, connection.m_connectionDirection, this.m_Device);
						}

                        // With no usable first user, no calling entry is written for the outgoing
                        // call.
                        if (connection.m_Users != null && connection.m_Users.Length > 0 && connection.m_Users[0] != null)
                        {
						connection.setCallingSpeakerCallLog(m_domainGuid, connection.m_connectionDirection, connection.m_Users[0].m_publicUserNumber);
					}
					}
					else if (connection.m_connectionDirection == EConnectionDirection.IN_CALL)
					{
                        // For an incoming call, the called number is the last redirected user,
                        // else the first user, else nothing. The calling number is always this
                        // device.
                        CGenericUser lastRedirectedUser = connection.genericLastRedirectedUser;
                        if (lastRedirectedUser != null)
						{
							connection.setLastRedirectedSpeakerCallLog(m_domainGuid, connection.m_connectionDirection, lastRedirectedUser.m_publicUserNumber);
							connection.setCalledSpeakerCallLog(m_domainGuid, connection.m_connectionDirection, lastRedirectedUser.m_publicUserNumber);
						}
                        else if (connection.m_Users != null && connection.m_Users.Length > 0 && connection.m_Users[0] != null)
						{
							connection.setCalledSpeakerCallLog(m_domainGuid, connection.m_connectionDirection, connection.m_Users[0].m_publicUserNumber);
						}
						connection.setCallingSpeakerCallLog(m_domainGuid, connection.m_connectionDirection, this.m_Device);
					}
				}



			}

	}

}
