/*
 * Turns call-control requests on this device (answer, hold, alternate, conference, consultation,
 * divert, intrude, clear, intercept) into POPC action messages. String, "Active", "Queued" and
 * "Offering" entry points each resolve a TelComArgument through getTelcom, getActiveTelCom,
 * getOfferingTelCom or the queue-delivered connection. They then call the matching ref overload.
 * That overload usually applies the repeat-action throttle, checks that the TelCom advertises the
 * action, builds the ASN.1 action and hands it to a SendAction_* method. The throttle shares
 * m_lastDeviceAction and m_lastActionDate with every caller, and two getters read media data from
 * m_voiceOrders according to m_PbxVersion.
 */
using System;
using System.Runtime.CompilerServices;
using Telvirex.TWS.GenericClass;
using TWS_Logger;
using Prironor.Trace;
using Unigone.Asn1RT.Type;
using TWS_Constants;
using System.ServiceModel;
using SelleNia;

namespace Telvirex.TWS.Server.VTI
{
    public partial class Device : CGenericDevice, IDevice, IGenericDevice
    {
        #region Properties

        /// <summary>
        /// Reads distantRTCPTsapId from the emission media of the voice orders' media link. At
        /// m_PbxVersion 1280 or above it uses the newMediaIP branch and returns 0 when the link
        /// type, NewMediaIP or EmissionMedia is absent. Below 1280, for example 1279, it goes
        /// straight to the mediaIP branch with no presence checks.
        /// </summary>
        public int m_distantRTCPTsapId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (m_PbxVersion >= 1280)
                {
                    // The && chain short-circuits left to right, so each later cast and accessor
                    // only runs once the part before it is known to exist.
                    if ((m_voiceOrders.HasMediaLinkType() == true) && (((PopcV3.MODULEPOPC.MediaLinkType)m_voiceOrders.mediaLinkType()).NewMediaIP != null) && (((PopcV3.MODULEPOPC.NewMediaIP)((PopcV3.MODULEPOPC.MediaLinkType)m_voiceOrders.mediaLinkType()).newMediaIP()).EmissionMedia != null))
                    {
                        return (int)(((Unigone.Asn1RT.Type.Asn1IntegerType)
                                      ((PopcV3.MODULEPOPC.NewMediaIPData)((PopcV3.MODULEPOPC.NewMediaIP)((PopcV3.MODULEPOPC.MediaLinkType)m_voiceOrders.mediaLinkType()).newMediaIP()).emissionMedia()).distantRTCPTsapId()).IntValue);
                    }
                    else
                        return 0;
                }
                else
                    return (int)(((Unigone.Asn1RT.Type.Asn1IntegerType)
                                    ((PopcV3.MODULEPOPC.MediaIPData)((PopcV3.MODULEPOPC.MediaIP)((PopcV3.MODULEPOPC.MediaLinkType)m_voiceOrders.mediaLinkType()).mediaIP()).emissionMedia()).distantRTCPTsapId()).IntValue);
            }
        }

        /// <summary>
        /// Returns the emission RTP payload type only when m_PbxVersion is at least 1280 and the
        /// voice orders carry RtpPayloadTypes. Below 1280 the result is 0 whatever the orders
        /// contain.
        /// </summary>
        public int m_rtpPayloadType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (m_PbxVersion >= 1280)
                {
                    if (m_voiceOrders.HasRtpPayloadTypes())
                    {
                        return (int)(((PopcV3.MODULEPOPC.RtpPayloadTypes)m_voiceOrders.RtpPayloadTypes).EmiRtpPayloadType);
                    }
                }

                return 0;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Stores the voice IP, port, codec and frame rate in fields as given, with no checks and
        /// no message sent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetMediaConfig(string szIpVoice, int iPortVoice, string szCodec, int frameRate)
        {
            m_szIpVoice = szIpVoice;
            m_iPortVoice = iPortVoice;
            m_szCodec = szCodec;
            m_frameRate = frameRate;
        }

        /// <summary>
        /// Returns true when deviceAction equals m_lastDeviceAction and less than
        /// disabledDoubleClickTime seconds have passed since m_lastActionDate. This method never
        /// writes m_lastDeviceAction; each caller sets it itself. With a window of 1 s, HOLDCALL at
        /// 0 s followed by HOLDCALL at 0.4 s is blocked, while a third request at 1.2 s passes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool isLastActionTimeToShort(EDeviceAction deviceAction)
        {
            // -1 marks the window as not yet loaded, so the parameter lookup happens once per
            // device. Setting m_lastActionDate to now here means the first check finds an elapsed
            // time near zero and blocks if the action already matches m_lastDeviceAction.
            if (disabledDoubleClickTime == -1)
            {
                // Se obtiene el parámetro general
                disabledDoubleClickTime = CContext.Controllers.Parameters.GetValue<int>("DisabledDoubleClickTime", 1, null, null);
                this.m_lastActionDate = DateTime.Now;
            }

            // TimeSpan(0, 0, n) is n seconds, compared in ticks. Both conditions must hold, so a
            // different action is never blocked however soon it follows.
            if (((DateTime.Now - m_lastActionDate).Ticks < new TimeSpan(0, 0, disabledDoubleClickTime).Ticks) &&
                (deviceAction == this.m_lastDeviceAction))
            {
                // No se ejecuta la operación
                ClTrace.WriteLine("VTIDevice::isLastActionTimeToShort({0}) = {1}", m_Device, true);
                // A blocked request leaves m_lastActionDate untouched, so repeated clicks do not
                // push the window forward.
                return true;
            }

            // The timestamp only moves on the pass path, so the window always counts from the last
            // request that was let through.
            m_lastActionDate = DateTime.Now;

            return false;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Checks facility 2 on the TelCom, then sends an ActionCallList whose action_FacTel
        /// sequence holds one enumerated element set to 2. A null telCom gives INVALID_ARGUMENT,
        /// where most sibling methods return INVALID_OBJECT. This method does not assign
        /// m_lastDeviceAction, so its throttle only fires when that field already holds
        /// ALTERNATECALL.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError AlternateCall(ref PopcV3.MODULEPOPC.TelComArgument telCom)
        {
            ClTrace.WriteLine("VTIDevice.AlternateCall({0})", m_Device);

            if (this.isLastActionTimeToShort(EDeviceAction.ALTERNATECALL))
                return EError.DEVICE_SPAMMING;

            if (telCom != null)
            {
                if (isFactelActionOk(ref telCom, 2))
                {
                    PopcV3.MODULEPOPC.ActionCallList actionCallList = new PopcV3.MODULEPOPC.ActionCallList();
                    // NewElement creates the element from the sequence. Its value is then set to 2
                    // and it is appended with Add, going through object for the cast to the
                    // element type.
                    PopcV3.MODULEPOPC.ActionChoice actionCallListValue = ((PopcV3.MODULEPOPC.ActionChoiceSeqOf32)actionCallList.action_FacTel()).NewElement();
                    ((Unigone.Asn1RT.Type.Asn1EnumeratedType)actionCallListValue).SetValue(2L);
                    ((PopcV3.MODULEPOPC.ActionChoiceSeqOf32)actionCallList.action_FacTel()).Add((PopcV3.MODULEPOPC.ActionChoiceSeqOf32._element_)(object)actionCallListValue);

                    // 2 is passed as the second SendAction_CallList argument, the same value
                    // ConferenceCall passes.
                    return SendAction_CallList(ref telCom, 2, actionCallList);
                }
                else
                {
                    ClTrace.WriteLine("VTIDevice::AlternateCall - los exntensions no tiene habilitado consultation", m_Device);
                    return EError.DEVICE_UNSUPPORTED_ACTION;
                }
            }
            else
                return EError.INVALID_ARGUMENT;

        }

        #endregion

        #region Methods

        /// <summary>
        /// Resolves the TelCom from the active call id. A lookup that returns null ends as
        /// INVALID_ARGUMENT in the ref overload.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override EError AlternateCall(string szActiveCall, string szHeldCall)
        {
            ClTrace.WriteLine("VTIDevice.AlternateCall[szActivecall:{0}]", szActiveCall, m_Device);

            PopcV3.MODULEPOPC.TelComArgument telCom = getTelcom(szActiveCall);

            return this.AlternateCall(ref telCom);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Uses whatever getActiveTelCom returns, so a device with no active call reaches the null
        /// branch of the ref overload.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override EError AlternateCallActive()
        {
            ClTrace.WriteLine("VTIDevice.AlternateCallActive({0})", m_Device);

            PopcV3.MODULEPOPC.TelComArgument telCom = this.getActiveTelCom();

            return this.AlternateCall(ref telCom);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Tries special key 38 first and falls back to facility 41 only when the key is not
        /// offered. When both are allowed, the special-key path always wins. Like AlternateCall, it
        /// throttles on ANSWERCALL without assigning m_lastDeviceAction.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError AnswerCall(ref PopcV3.MODULEPOPC.TelComArgument telCom)
        {
            ClTrace.WriteLine("VTIDevice.AnswerCall({0})", m_Device);

            if (this.isLastActionTimeToShort(EDeviceAction.ANSWERCALL))
                return EError.DEVICE_SPAMMING;

            if (telCom != null)
            {
                // The special-key form is sent through SendAction_SpecialKeys and the facility
                // form through SendAction_Factel, each with 1 as the second argument.
                if (isSpecialKeysActionOk(ref telCom, 38))
                    return this.SendAction_SpecialKeys(ref telCom, 1, 38L);
                else
                    if (isFactelActionOk(ref telCom, 41))
                        return this.SendAction_Factel(ref telCom, 1, 41L);
                else
                {
                        ClTrace.WriteLine("VTIDevice.AnswerCall - las extensiones no tienen habilitado consultation", m_Device);
                        return EError.DEVICE_UNSUPPORTED_ACTION;
                }
            }
            else
                return EError.INVALID_OBJECT;
        }
        #endregion

        #region Methods

        /// <summary>
        /// A null call id returns INVALID_OBJECT before any lookup. Otherwise the id is resolved
        /// and passed to the ref overload, which applies the throttle.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override EError AnswerCall(string szCall)
        {
            ClTrace.WriteLine("VTIDevice.AnswerCall({0})[szCall:{1}]", m_Device, szCall);

            if (szCall != null)
            {
                PopcV3.MODULEPOPC.TelComArgument telCom = this.getTelcom(szCall);
                return this.AnswerCall(ref telCom);
            }
            else
                return EError.INVALID_OBJECT;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Takes the connection the base class reports as delivered from a queue and answers it by
        /// its connection id through the string overload. When no such connection exists the result
        /// is INVALID_OBJECT.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override EError AnswerCallQueued()
        {
            CGenericConnection cnx = base.getQueueDeliveredConnection();

            if (cnx != null)
            {
                ClTrace.WriteLine("VTIDevice.AnswerCallQueued({0})[ConnectionId:{1}]", m_Device, cnx.m_connectionId);

                return this.AnswerCall(cnx.m_connectionId);
            }
            else
                return EError.INVALID_OBJECT;
        }

                #endregion

        #region Methods

        /// <summary>
        /// Only records the caller to auto-answer from. Nothing is sent, and the result is always
        /// OK.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override EError AutoAnswerCallFrom(string szFrom)
        {
            ClTrace.WriteLine("VTIDevice.AutoAnswerCallFrom({0})[From:{1}]", m_Device, szFrom);

            m_autoAnswerFrom = szFrom;

            return EError.OK;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Sends special key 100 when the TelCom offers it. m_lastDeviceAction is set before the
        /// null and capability checks, so even a rejected attempt becomes the last action the
        /// throttle compares against.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError ClearConnection(ref PopcV3.MODULEPOPC.TelComArgument telCom)
        {
            ClTrace.WriteLine("VTIDevice.ClearConnection({0})", m_Device);

            if (this.isLastActionTimeToShort(EDeviceAction.CLEARCONNECTION))
                return EError.DEVICE_SPAMMING;

            m_lastDeviceAction = EDeviceAction.CLEARCONNECTION;
            if (telCom != null)
            {
                if (isSpecialKeysActionOk(ref telCom, 100))
                    return this.SendAction_SpecialKeys(ref telCom, 1, 100L);
                else
                {
                    ClTrace.WriteLine(@"VTIDevice.ClearConnection - la extensión no tiene OffHook", m_Device);
                    return EError.DEVICE_UNSUPPORTED_ACTION;
                }
            }
            else
                return EError.INVALID_OBJECT;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Clears the active call, or returns INVALID_OBJECT through the ref overload when there is
        /// none.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override EError ClearConnectionActive()
        {
            ClTrace.WriteLine("VTIDevice.ClearConnectionActive({0})", m_Device);

            PopcV3.MODULEPOPC.TelComArgument telCom = this.getActiveTelCom();

            return this.ClearConnection(ref telCom);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Resolves the TelCom by call id and delegates. A failed lookup returns INVALID_OBJECT.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override EError ClearConnection(string szCall)
        {
            ClTrace.WriteLine("VTIDevice.ClearConnection[szCall:{0}]", szCall, m_Device);

            PopcV3.MODULEPOPC.TelComArgument telCom = this.getTelcom(szCall);

            return this.ClearConnection(ref telCom);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Same shape as AlternateCall, using facility 3 and an enumerated value of 3. It records
        /// CONFERENCECALL before the null check, so a null TelCom still counts for the throttle.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError ConferenceCall(ref PopcV3.MODULEPOPC.TelComArgument telCom)
        {
            ClTrace.WriteLine("VTIDevice.ConferenceCall({0})", m_Device);

            if (this.isLastActionTimeToShort(EDeviceAction.CONFERENCECALL))
                return EError.DEVICE_SPAMMING;

            m_lastDeviceAction = EDeviceAction.CONFERENCECALL;

            if (telCom != null)
            {
                if (isFactelActionOk(ref telCom, 3))
                {
                    PopcV3.MODULEPOPC.ActionCallList actionCallList = new PopcV3.MODULEPOPC.ActionCallList();
                    PopcV3.MODULEPOPC.ActionChoice actionCallListValue = ((PopcV3.MODULEPOPC.ActionChoiceSeqOf32)actionCallList.action_FacTel()).NewElement();
                    ((Unigone.Asn1RT.Type.Asn1EnumeratedType)actionCallListValue).SetValue(3L);
                    ((PopcV3.MODULEPOPC.ActionChoiceSeqOf32)actionCallList.action_FacTel()).Add((PopcV3.MODULEPOPC.ActionChoiceSeqOf32._element_)(object)actionCallListValue);

                    return this.SendAction_CallList(ref telCom, 2, actionCallList);
                }
                else
                {
                    ClTrace.WriteLine("VTIDevice.AnswerCall - las extensiones no tienen habilitado consultation", m_Device);
                    return EError.DEVICE_UNSUPPORTED_ACTION;
                }
            }
            else
                return EError.INVALID_OBJECT;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Drops the first two characters of both ids and compares the rest. For "ab1234" and
        /// "cd1234" both give "1234", so the conference is sent as one POPC action on szCall.
        /// Otherwise a CConferenceCall is started with both ids. Both ids must be non-null and at
        /// least two characters long, or Substring throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override EError ConferenceCall(string szCall, string szHeldCall)
        {
            ClTrace.WriteLine("VTIDevice.ConferenceCall({0})[szCall:{1}]", m_Device, szCall);

            string szExtension = szCall.Substring(2, szCall.Length - 2);
            string szHeldExtension = szHeldCall.Substring(2, szHeldCall.Length - 2);

            if (szHeldExtension == szExtension)
            {
                PopcV3.MODULEPOPC.TelComArgument telCom = this.getTelcom(szCall);
                return this.ConferenceCall(ref telCom);
            }
            else
            {
                CConferenceCall conferenceCall = new CConferenceCall(this, szCall, szHeldCall);
                return conferenceCall.Start();
            }
        }

        /// <summary>
        /// Conferences the active call through the ref overload, with the same throttle and
        /// facility-3 check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override EError ConferenceCallActive()
        {
            ClTrace.WriteLine("VTIDevice.ConferenceCallActive({0})", m_Device);

            PopcV3.MODULEPOPC.TelComArgument telCom = this.getActiveTelCom();
            return this.ConferenceCall(ref telCom);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Requires com2 to exist, to carry a ComNum and to list MakeConsultCall among its number
        /// actions. Each failed check returns DEVICE_UNSUPPORTED_ACTION and logs the same trace
        /// text. The destination is then written as an octet string with dialNormal set to 1 and
        /// sent through SendAction_NumList with 2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError ConsultationCall(ref PopcV3.MODULEPOPC.TelComArgument telCom, string szTo)
        {
            ClTrace.WriteLine(@"VTIDevice.ConsultationCall({0})[szTo:{1}]", m_Device, szTo);

            if (this.isLastActionTimeToShort(EDeviceAction.CONSULTATIONCALL))
                return EError.DEVICE_SPAMMING;

            m_lastDeviceAction = EDeviceAction.CONSULTATIONCALL;

            if (telCom != null)
            {
                // The checks run in this order so that each later cast only touches parts the
                // earlier checks confirmed.
                if (telCom.HasCom2() == false)
                {
                    ClTrace.WriteLine(@"VTIDevice.ConsultationCall - sin COM2", m_Device);
                    return EError.DEVICE_UNSUPPORTED_ACTION;
                }

                if (((PopcV3.MODULEPOPC.Com)telCom.com2()).ComNum == null)
                {
                    ClTrace.WriteLine(@"VTIDevice.ConsultationCall - sin COM2", m_Device);
                    return EError.DEVICE_UNSUPPORTED_ACTION;
                }

                if (((PopcV3.MODULEPOPC.ActionNumList)((PopcV3.MODULEPOPC.Num)((PopcV3.MODULEPOPC.Com)telCom.com2()).comNum()).actionNumList()).HasAction_MakeConsultCall() == false)
                {
                    ClTrace.WriteLine(@"VTIDevice.ConsultationCall - sin COM2", m_Device);
                    return EError.DEVICE_UNSUPPORTED_ACTION;
                }

                PopcV3.MODULEPOPC.ActionNumList actionNumList = new PopcV3.MODULEPOPC.ActionNumList();

                // The buffer holds one byte per character of szTo, and ToolsBox.StringToByte fills
                // it. A null szTo throws here.
                byte[] szOctetTo = new byte[szTo.Length];
                ToolsBox.StringToByte(szTo, ref szOctetTo);
                ((Unigone.Asn1RT.Type.Asn1OctetStringType)((PopcV3.MODULEPOPC.NumToolbox)actionNumList.action_MakeConsultCall()).returnValue()).SetValue(szOctetTo);
                ((Unigone.Asn1RT.Type.Asn1IntegerType)((PopcV3.MODULEPOPC.NumToolbox)actionNumList.action_MakeConsultCall()).dialNormal()).SetValue(1L);

                m_lastDeviceAction = EDeviceAction.CONSULTATIONCALL;

                return this.SendAction_NumList(ref telCom, 2, actionNumList);
            }
            else
                return EError.INVALID_OBJECT;

        }

        #endregion

        #region Methods

        /// <summary>
        /// Resolves the call by id and runs the consultation toward szTo through the ref overload.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override EError ConsultationCall(string szCall, string szTo, bool isTransfer = false)
        {
            ClTrace.WriteLine(@"VTIDevice.ConsultationCall({0})[szTo:{1}]", m_Device, szTo);

            PopcV3.MODULEPOPC.TelComArgument telCom = getTelcom(szCall);
            return this.ConsultationCall(ref telCom, szTo);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Starts a consultation from the active call toward szTo.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override EError ConsultationCallActive(string szTo)
        {
            ClTrace.WriteLine(@"VTIDevice.ConsultationCallActive({0})[szTo:{1}]", m_Device, szTo);

            PopcV3.MODULEPOPC.TelComArgument telCom = this.getActiveTelCom();
            return this.ConsultationCall(ref telCom, szTo);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Redirects the call to szTo using the Redirect number action on com2. The octet-string
        /// destination and dialNormal 1 are built the same way as in ConsultationCall. There is no
        /// throttle here; DIVERTCALL is recorded only after both checks pass, so rejected diverts
        /// leave m_lastDeviceAction alone.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError DivertCall(ref PopcV3.MODULEPOPC.TelComArgument telCom, string szTo)
        {
            ClTrace.WriteLine(@"VTIDevice.DivertCall({0})[szTo:{1}]", m_Device, szTo);

            if (telCom != null)
            {
                if (((PopcV3.MODULEPOPC.Com)telCom.com2()).ComNum == null)
                {
                    ClTrace.WriteLine(@"VTIDevice.DivertCall - sin COM2.NUM", m_Device);
                    return EError.DEVICE_UNSUPPORTED_ACTION;
                }

                if (((PopcV3.MODULEPOPC.ActionNumList)((PopcV3.MODULEPOPC.Num)((PopcV3.MODULEPOPC.Com)telCom.com2()).comNum()).actionNumList()).HasAction_Redirect() == false)
                {
                    ClTrace.WriteLine(@"VTIDevice.DivertCall - sin COM2.NUM", m_Device);
                    return EError.DEVICE_UNSUPPORTED_ACTION;

                }

                PopcV3.MODULEPOPC.ActionNumList actionNumList = new PopcV3.MODULEPOPC.ActionNumList();

                byte[] szOctetTo = new byte[szTo.Length];
                ToolsBox.StringToByte(szTo, ref szOctetTo);
                ((Unigone.Asn1RT.Type.Asn1OctetStringType)((PopcV3.MODULEPOPC.NumToolbox)actionNumList.action_Redirect()).returnValue()).SetValue(szOctetTo);
                ((Unigone.Asn1RT.Type.Asn1IntegerType)((PopcV3.MODULEPOPC.NumToolbox)actionNumList.action_Redirect()).dialNormal()).SetValue(1L);

                m_lastDeviceAction = EDeviceAction.DIVERTCALL;

                return this.SendAction_NumList(ref telCom, 2, actionNumList);
            }
            else
                return EError.INVALID_OBJECT;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Resolves the call by id and redirects it through the ref overload.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override EError DivertCall(string szCall, string szTo)
        {
            ClTrace.WriteLine(@"VTIDevice.DivertCall({0})[szTo:{1}]", m_Device, szTo);

            PopcV3.MODULEPOPC.TelComArgument telCom = getTelcom(szCall);
            return this.DivertCall(ref telCom, szTo);
        }

        #endregion

        #region Methods

        /// <summary>
        /// When m_BypassForwardCodeForQueues is non-empty, it is put in front of the destination:
        /// "P" with "2001" dials "P2001". Otherwise szTo is used unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override EError DivertCallFromQueue(string szCall, string szTo)
        {
            ClTrace.WriteLine(@"VTIDevice.DivertCallFromQueue({0})[szTo:{1}]", m_Device, szTo);

            PopcV3.MODULEPOPC.TelComArgument telCom = getTelcom(szCall);

            if (!string.IsNullOrEmpty(m_BypassForwardCodeForQueues))
            {
                ClTrace.WriteLine(@"VTIDevice.DivertCallFromQueue({0})[szTo:{1}]", m_Device, m_BypassForwardCodeForQueues + szTo);
                return this.DivertCall(ref telCom, m_BypassForwardCodeForQueues + szTo);
            }
            else
                return this.DivertCall(ref telCom, szTo);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Uses the offering TelCom, which can differ from the active one used by the other
        /// "Active" methods.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override EError DivertCallActive(string szTo)
        {
            ClTrace.WriteLine(@"VTIDevice.DivertCallActive({0})[szTo:{1}]", m_Device, szTo);

            PopcV3.MODULEPOPC.TelComArgument telCom = this.getOfferingTelCom();
            return this.DivertCall(ref telCom, szTo);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Applies the DIVERTCALL throttle here, since the DivertCall chain it calls has none. It
        /// then diverts the queue-delivered connection by its id, or returns INVALID_OBJECT when
        /// there is none.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override EError DivertCallQueued(string szTo)
        {
            ClTrace.WriteLine("VTIDevice.DivertCallQueued({0})", m_Device);

            if (this.isLastActionTimeToShort(EDeviceAction.DIVERTCALL))
                return EError.DEVICE_SPAMMING;

            CGenericConnection cnx = base.getQueueDeliveredConnection();

            if (cnx != null)
            {
                return this.DivertCall(cnx.m_connectionId, szTo);
            }
            else
                return EError.INVALID_OBJECT;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sends facility 11 through SendAction_Factel with 1. It neither throttles nor writes
        /// m_lastDeviceAction.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError IntrudeConnection(ref PopcV3.MODULEPOPC.TelComArgument telCom)
        {
            ClTrace.WriteLine("VTIDevice.IntrudeConnection({0})", m_Device);

            if (telCom != null)
            {
                if (isFactelActionOk(ref telCom, 11))
                    return this.SendAction_Factel(ref telCom, 1, 11L);
                else
                {
                    ClTrace.WriteLine("VTIDevice.AnswerCall - las extensiones no tienen habilitado consultation", m_Device);
                    return EError.DEVICE_UNSUPPORTED_ACTION;
                }

            }
            else
                return EError.INVALID_OBJECT;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Intrudes on the active call through the ref overload.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override EError IntrudeConnectionActive()
        {
            ClTrace.WriteLine("VTIDevice.IntrudeConnectionActive({0})", m_Device);
            PopcV3.MODULEPOPC.TelComArgument telCom = this.getActiveTelCom();
            return this.IntrudeConnection(ref telCom);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Resolves the call by id and intrudes through the ref overload.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override EError IntrudeConnection(string szCall)
        {
            ClTrace.WriteLine("VTIDevice.IntrudeConnection({0})[szCall:{1}]", m_Device, szCall);

            PopcV3.MODULEPOPC.TelComArgument telCom = this.getTelcom(szCall);

            return this.IntrudeConnection(ref telCom);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Sends the special hold key when the TelCom offers it. HOLDCALL is recorded before the
        /// null check, and a null TelCom returns INVALID_ARGUMENT.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError HoldCall(ref PopcV3.MODULEPOPC.TelComArgument telCom)
        {
            ClTrace.WriteLine("VTIDevice.HoldCall({0})", m_Device);

            if (this.isLastActionTimeToShort(EDeviceAction.HOLDCALL))
                return EError.DEVICE_SPAMMING;

            m_lastDeviceAction = EDeviceAction.HOLDCALL;
            if (telCom != null)
            {
                if (isSpecialKeysActionOk(ref telCom, (int)EPopcKeyboardSpecialAction.POPC_KEYBOARD_SPECIAL_HOLD))
                {
                    m_lastDeviceAction = EDeviceAction.HOLDCALL;
                    return this.SendAction_SpecialKeys(ref telCom, 1, (long)EPopcKeyboardSpecialAction.POPC_KEYBOARD_SPECIAL_HOLD);
                }
                else
                {
                    ClTrace.WriteLine("VTIDevice.HoldCall - las extensiones no tienen habilitado HoldCall", m_Device);
                    return EError.DEVICE_UNSUPPORTED_ACTION;
                }
            }
            else
                return EError.INVALID_ARGUMENT;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Resolves the call by id and holds it through the ref overload.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override EError HoldCall(string szCall)
        {
            ClTrace.WriteLine("VTIDevice.HoldCall({0})[szCall:{1}]", m_Device, szCall);

            PopcV3.MODULEPOPC.TelComArgument telCom = this.getTelcom(szCall);

            return this.HoldCall(ref telCom);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Holds the active call, or lets the ref overload reject a null TelCom.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override EError HoldCallActive()
        {
            ClTrace.WriteLine("VTIDevice.HoldCallActive({0})", m_Device);

            PopcV3.MODULEPOPC.TelComArgument telCom = this.getActiveTelCom();

            return this.HoldCall(ref telCom);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Delegates entirely to InterceptCallCTI and returns its result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override EError InterceptCall(string szTo)
        {
            return InterceptCallCTI(szTo);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Looks up the target device by number, and the direct cast throws if a different device
        /// type comes back. When the device exists and has a queue-delivered connection, that
        /// connection is diverted to this device's number and the divert result is returned. When
        /// the device exists with no queued connection, the result is DEVICE_NOT_FOUND. When no
        /// device is found, InterceptCallCTI is called, but DEVICE_NOT_FOUND is still returned
        /// rather than its result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EError InterceptCallSip(string szTo)
        {
            Device szDeviceTo = (Device)this.m_genericApplication.m_genericMonitor.getDeviceByNumber(szTo);

            if (szDeviceTo != null)
            {
                CGenericConnection sConnection = szDeviceTo.getQueueDeliveredConnection();
                if (sConnection != null)
                    return szDeviceTo.DivertCall(sConnection.m_connectionId, m_Device);
            }
            else
                InterceptCallCTI(szTo);

            return EError.DEVICE_NOT_FOUND;
        }

        #endregion
    }
}
