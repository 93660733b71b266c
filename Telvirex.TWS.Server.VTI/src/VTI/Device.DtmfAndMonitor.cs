/*
 * Builds and sends this device's telephony requests over one shared protocol data unit: DTMF
 * digits for a call, and the service connection that starts monitoring with a voice address, ports
 * and a codec list. DTMF strings become one byte per character through StringToDTMF. That byte
 * array replaces the call's action list for a single send, and the earlier list is put back
 * afterwards. Each send fills the opcode and argument of m_pdu while holding a lock on it, then
 * hands it to m_provider, so sends running at the same time cannot mix their contents.
 * StartMonitor picks the phone or CTI service connection by device type, while StopMonitor,
 * ChangeProviderMonitor and ResetMonitor pass the work to other helpers.
 */
namespace Telvirex.TWS.Server.VTI
{
    using Telvirex.TWS.GenericClass;
    using System;
    using TWS_Database;
    using SelleNia;
    using System.Linq;
    using TWS_Database;

    /// <summary>
    /// Represents a VTi device.
    /// </summary>
    public partial class Device : CGenericDevice, IDevice, IGenericDevice
    {

        #region User methods

        #region Public methods
        /// <summary>
        /// Checks whether factel action has good number of telephone components.
        /// </summary>
        /// <param name="pCom">Command sent.</param>
        /// <param name="action">Action sent.</param>
        /// <returns>Result sent.</returns>
        public bool isFactelActionOk(ref PopcV3.MODULEPOPC.TelComArgument pCom, int action)
        {
            // Starts false and is only set true on a match, so a call with no FacTel action list,
            // or with an empty one, returns false.
            bool bOk = false;


            // The action list is fetched again through the com1, comCall and actionCallList chain
            // on each use; it is searched only when a FacTel choice is present.
            if (((PopcV3.MODULEPOPC.ActionCallList)pCom.com1().comCall().actionCallList()).HasAction_FacTel() == true)
            {
                // Scans every entry without stopping at the first hit; for example, entries 3, 7,
                // 7 give true for action 7 and false for action 5.
                for (int i = 0; i < ((PopcV3.MODULEPOPC.ActionChoiceSeqOf32)((PopcV3.MODULEPOPC.ActionCallList)pCom.com1().comCall().actionCallList()).action_FacTel()).Count; i++)
                {
                    if (action == ((PopcV3.MODULEPOPC.ActionChoiceSeqOf32)((PopcV3.MODULEPOPC.ActionCallList)pCom.com1().comCall().actionCallList()).action_FacTel()).Get(i).IntValue)
                    {
                        bOk = true;
                    }
                }
            }

            return bOk;
        }

        /// <summary>
        /// Checks whether special keys action has good number of telephone components.
        /// </summary>
        /// <param name="pCom">Command sent.</param>
        /// <param name="action">Action sent.</param>
        /// <returns>Result sent.</returns>
        public bool isSpecialKeysActionOk(ref PopcV3.MODULEPOPC.TelComArgument pCom, int action)
        {
            // Stays false unless a SpecialKeys entry equals action, so an absent or empty list
            // returns false.
            bool bOk = false;


            if (((PopcV3.MODULEPOPC.ActionCallList)pCom.com1().comCall().actionCallList()).HasAction_SpecialKeys() == true)
            {
                // Same linear scan as the FacTel check, run over the SpecialKeys sequence instead.
                for (int i = 0; i < ((PopcV3.MODULEPOPC.ActionChoiceSeqOf3)((PopcV3.MODULEPOPC.ActionCallList)pCom.com1().comCall().actionCallList()).action_SpecialKeys()).Count; i++)
                {
                    if (action == ((PopcV3.MODULEPOPC.ActionChoiceSeqOf3)((PopcV3.MODULEPOPC.ActionCallList)pCom.com1().comCall().actionCallList()).action_SpecialKeys()).Get(i).IntValue)
                    {
                        bOk = true;
                    }
                }
            }

            return bOk;
        }

        /// <summary>
        /// Transforms string to byte.
        /// </summary>
        /// <param name="szString">String to transform.</param>
        /// <param name="sByte">Byte resulted from transform.</param>
        public void StringToDTMF(string szString, ref byte[] sByte)
        {
            // Writes at most one byte per input position, using the same index i, so sByte must be
            // at least as long as szString; the output is not compacted.
            for (int i = 0; i < szString.Length; i++)
            {
                switch (szString[i])
                {
                    // Separator characters are skipped and sByte[i] keeps whatever the caller put
                    // there, which is 0 for a new array; for example, "12-3" gives 1, 2, 0, 3.
                    case '$':
                        continue;
                    case '%':
                        continue;
                    case '&':
                        continue;
                    case '\'':
                        continue;
                    case '(':
                        continue;
                    case ')':
                        continue;
                    case '+':
                        continue;
                    case ',':
                        continue;
                    case '-':
                        continue;
                    case '.':
                        continue;
                    case '/':
                        continue;
                    case '0':
                    case '1':
                    case '2':
                    case '3':
                    case '4':
                    case '5':
                    case '6':
                    case '7':
                    case '8':
                    case '9':
                        // Digits map to their own value, so '7' becomes 7.
                        sByte[i] = (byte)short.Parse(szString[i].ToString());
                        break;
                    // Only uppercase A to D are matched; lowercase letters and any character not
                    // listed match no case and leave their byte untouched, like the skipped
                    // separators.
                    case 'A':
                        sByte[i] = 10;
                        break;
                    case 'B':
                        sByte[i] = 11;
                        break;
                    case 'C':
                        sByte[i] = 12;
                        break;
                    case 'D':
                        sByte[i] = 13;
                        break;
                    // '#' and '*' follow the letters as 14 and 15, so every mapped symbol fits in
                    // 0 to 15.
                    case '#':
                        sByte[i] = 14;
                        break;
                    case '*':
                        sByte[i] = 15;
                        break;
                }
            }
        }
        /// <summary>
        /// Sends DTMF.
        /// </summary>
        /// <param name="telCom">Telephone component.</param>
        /// <param name="szDTMF">DTMF to send.</param>
        /// <returns>Result returned by function.</returns>
        public TWS_Constants.EError ActionSendDTMF(ref PopcV3.MODULEPOPC.TelComArgument telCom, string szDTMF)
        {
            Prironor.Trace.ClTrace.WriteLine(1, "CDevice::ActionSendDTMF - telCom:{0} - szDTMF - {1}", m_Device, szDTMF);
            // A null telCom is not treated as an error here: nothing is sent and eSuccess is still
            // returned.
            if (telCom != null)
            {
                // One byte per character, matching the positions StringToDTMF writes to.
                byte[] sByte = new byte[szDTMF.Length];
                StringToDTMF(szDTMF, ref sByte);

                // Copies the call's current action list before it is replaced, so it can be put
                // back once the DTMF request has been sent.
                PopcV3.MODULEPOPC.ActionCallList action = new PopcV3.MODULEPOPC.ActionCallList();
                action.SetValue((PopcV3.MODULEPOPC.ActionCallList)telCom.Com1.ComCall.ActionCallList);
                // Clears the existing action choice so that the SendDTMF choice, holding the
                // converted digits, becomes the list's content for this send.
                telCom.Com1.ComCall.ActionCallList.ResetType();
                ((PopcV3.MODULEPOPC.ActionCallList)telCom.Com1.ComCall.ActionCallList).action_SendDTMF().SetValue(sByte);

                // m_pdu is shared by every send in this class, so setting the opcode, setting the
                // argument and sending must all happen under its lock.
                lock (m_pdu)
                {
                    // The telCom operation code goes with the whole call argument, which now
                    // carries the SendDTMF action.
                    m_pdu.Invoke.opcode().SetValue(PopcV3.MODULEPOPC.telComValue_object.operationCode);
                    m_pdu.Invoke.argument().SetValue(telCom);

                    // SendPDU returning -1 means the PDU was not sent; this only changes the
                    // trace, and the action list is restored either way.
                    long lInvokeId = m_provider.SendPDU(m_pdu);
                    this.DevicePrintPdu(m_pdu, "PDU SEND");
                    if (lInvokeId == -1) //SendPDU return -1 if it was impossible to send PDU
                    {
                        this.DevicePrintPdu(m_pdu, "PDU IMPOSSIBLE TO SEND");
                    }

                    ((PopcV3.MODULEPOPC.ActionCallList)telCom.Com1.ComCall.ActionCallList).SetValue(action);
                }
            }
            // Returned on every path, including a failed send or a null telCom.
            return TWS_Constants.EError.eSuccess;
        }
        /// <summary>
        /// Sends DTMF.
        /// </summary>
        /// <param name="szCall">UniqueId of VtiCall.</param>
        /// <param name="szDTMF">DTMF to send.</param>
        /// <returns>Result returned by function.</returns>
        public TWS_Constants.EError ActionSendDTMF(string szCall, string szDTMF)
        {
            Prironor.Trace.ClTrace.WriteLine(1, "CDevice::ActionSendDTMF - szCall:{0} - Device:{1} - szDTMF:{2}", szCall, m_Device, szDTMF);
            // Looks up the call by its id; with no match the request ends with eNoDevice before
            // anything is built or sent.
            PopcV3.MODULEPOPC.TelComArgument telCom = getTelcom(szCall);
            if (telCom != null)
            {
                return ActionSendDTMF(ref telCom, szDTMF);
            }
            return TWS_Constants.EError.eNoDevice;
        }
        /// <summary>
        /// Sends DTMF.
        /// </summary>
        /// <param name="szDTMF">DTMF to send.</param>
        /// <returns>Result returned by function.</returns>
        public override TWS_Constants.EError ActionSendDTMFCallActive(string szDTMF)
        {
            Prironor.Trace.ClTrace.WriteLine(1, "CDevice::ActionSendDTMFCallActive - Device:{0}", m_Device);
            // Uses whichever call getActiveTelCom reports; if there is none, eNoDevice is returned
            // and nothing is sent.
            PopcV3.MODULEPOPC.TelComArgument telCom = getActiveTelCom();
            if (telCom != null)
            {
                return ActionSendDTMF(ref telCom, szDTMF);
            }
            return TWS_Constants.EError.eNoDevice;
        }
        /// <summary>
        /// Starts monitor.
        /// </summary>
        /// <param name="allwaysSend">
        /// True to send; false otherwise.
        /// </param>
        public override void StartMonitor(bool allwaysSend)
        {
            Prironor.Trace.ClTrace.WriteLine(1, "CDevice::StartMonitor - Device:{0}", m_Device);

            // A typeCti device gets the phone service connection built from the stored voice
            // address, port and codec; any other type goes to SendServiceCxCTI, the only path that
            // receives allwaysSend.
            if (this.m_DeviceType == TWS_Constants.EServiceDeviceType.typeCti)
            {
                SendServiceCxPhone();
            }
            else
            {
                SendServiceCxCTI(allwaysSend);
            }

        }
        /// <summary>
        /// Stops monitor.
        /// </summary>
        public override void StopMonitor()
        {
            Prironor.Trace.ClTrace.WriteLine(1, "CDevice::StopMonitor - Device:{0}", m_Device);
            // Only traces and delegates: monitoring is ended through SendServiceLib.
            SendServiceLib();
        }

        /// <summary>
        /// Changes provider monitor.
        /// </summary>
        public override void ChangeProviderMonitor()
        {
            // Locks the device object itself, the same lock ResetMonitor takes, so a provider
            // change and a monitor reset never run at the same time.
            lock (this)
            {
                try
                {
                    Prironor.Trace.ClTrace.WriteLine(1, "CDevice::ChangeProviderMonitor - Device:{0}", m_Device);
                    // The helper is given this device and its StopMonitor runs at once; any
                    // exception is logged through writeException and not rethrown.
                    CResetProvider resetprovider = new CResetProvider(this);
                    resetprovider.StopMonitor();
                }
                catch (Exception ex)
                {
                    this.writeException(ex, "CDevice::ChangeProviderMonitor");
                }
            }
        }
        /// <summary>
        /// Resets monitor.
        /// </summary>
        public override void ResetMonitor()
        {
            // Takes the same device lock as ChangeProviderMonitor so the two operations stay
            // serialized.
            lock (this)
            {
                try
                {
                    Prironor.Trace.ClTrace.WriteLine(1, "CDevice::ResetMonitor - Device:{0}", m_Device);
                    // Same pattern as ChangeProviderMonitor, but with CResetMonitor; its
                    // exceptions are also logged and swallowed.
                    CResetMonitor resetmonitor = new CResetMonitor(this);
                    resetmonitor.StopMonitor();
                }
                catch (Exception ex)
                {
                    this.writeException(ex, "CDevice::ResetMonitor");
                }
            }
        }

        /// <summary>
        /// Sends service CX.
        /// </summary>
        /// <param name="szIpDev">Device IP.</param>
        /// <param name="szIpRTP">Device IP RTP.</param>
        /// <param name="RTPPORT">RTP Port number.</param>
        /// <param name="RTCPPORT">RTCP Port number.</param>
        /// <param name="FramesNumber">Numbers of frames.</param>
        /// <param name="EncType">Type of encoding.</param>
        public void SendServiceCx(string szIpDev, string szIpRTP, int RTPPORT, int RTCPPORT, int FramesNumber, int EncType)
        {
            try
            {
                // The password is packed into a fixed 4-byte buffer in both branches below.
                string szPass = this.getMyPassword();
                Prironor.Trace.ClTrace.WriteLine(1, "CDevice::SendServiceCx Device:{0} szIpDev:{1} szIpRTP:{2} RtpPort:{3} RtcpPort:{4} FramesNumber:{5} EncType:{6}",
                                 m_Device, szIpDev, szIpRTP, RTPPORT, RTCPPORT, FramesNumber, EncType);

                byte[] sByte;
                PopcV3.MODULEPOPC.ServiceCxArgument serviceCx = new PopcV3.MODULEPOPC.ServiceCxArgument();


                // The PBX version selects the message layout: above 1280 the newMediaIP form with
                // encoding parameters is built; otherwise the older mediaIP form is sent with
                // version 0.
                if (m_PbxVersion > 1280)
                {
                    serviceCx.versionNumber().SetValue(m_PbxVersion);
                    // The directory number buffer is sized to the device number, one byte per
                    // character.
                    sByte = new byte[m_Device.Length];
                    ToolsBox.StringToByte(m_Device, ref sByte);
                    serviceCx.directoryNumber().internalNumber().SetValue(sByte);

                    sByte = new byte[4];
                    ToolsBox.StringToByte(szPass, ref sByte);
                    serviceCx.password().SetValue(sByte);

                    // This path sets supervision mode and RTP DTMF handling to 0, while
                    // SendServiceCxPhone sets both to 1.
                    serviceCx.variousParameters().SupervisionParams.Mode = 0;
                    serviceCx.variousParameters().RtpPayloadDTMF.RtpPayloadHandling = 0;

                    // NewElement creates the media entry and Add places it in the newMediaIP
                    // sequence; its fields are filled afterwards.
                    PopcV3.MODULEPOPC.NewMediaIPData newmedia = serviceCx.newMediaIP().NewElement();
                    serviceCx.newMediaIP().Add(newmedia);

                    sByte = new byte[4];
                    // The RTP address is packed into a 4-byte buffer before it is stored as the
                    // distant network.
                    ToolsBox.IpToByte(szIpRTP, ref sByte);
                    newmedia.distantNetwork().SetValue(sByte);

                    // RTP and RTCP ports are taken exactly as the caller passed them, with no
                    // derivation between them.
                    newmedia.distantRTPTsapId().SetValue(RTPPORT);
                    newmedia.distantRTCPTsapId().SetValue(RTCPPORT);

                    PopcV3.MODULEPOPC.EncodingParamsData encoding = newmedia.encodingParams().NewElement();
                    newmedia.encodingParams().Add(encoding);

                    encoding.encodingLawType().SetValue(0); // typeNONE
                    encoding.encodingLawMode().SetValue(0); // modeProvider

                    // Only one encoding entry is offered on this path, with sub-law 33 and frame
                    // rates 1 and 2; encodeMediaIP builds the longer list used by the phone path.
                    encoding.encodingLaw().SetValue(1);

                    PopcV3.MODULEPOPC.EncodingSubLawData EncodingSubLaw = encoding.encodingSubLaw().NewElement();
                    encoding.encodingSubLaw().Add(EncodingSubLaw);
                    EncodingSubLaw.SetValue(33);
                    encoding.flags().SetValue(0); // silenceSuppression = 0

                    PopcV3.MODULEPOPC.FrameRateData FrameRate = encoding.frameRate().NewElement();
                    encoding.frameRate().Add(FrameRate);
                    FrameRate.SetValue(1);

                    PopcV3.MODULEPOPC.FrameRateData FrameRate1 = encoding.frameRate().NewElement();
                    encoding.frameRate().Add(FrameRate1);
                    FrameRate1.SetValue(2);
                }
                else
                {
                    // Older PBXs get version 0, and the caller's EncType and FramesNumber are
                    // placed in a single mediaIP entry.
                    serviceCx.versionNumber().SetValue(0);

                    sByte = new byte[4];
                    ToolsBox.StringToByte(szPass, ref sByte);
                    serviceCx.password().SetValue(sByte);

                    sByte = new byte[m_Device.Length];
                    ToolsBox.StringToByte(m_Device, ref sByte);
                    serviceCx.directoryNumber().internalNumber().SetValue(sByte);

                    // In this branch the entry is filled first and only added to the mediaIP
                    // sequence after all its fields are set.
                    PopcV3.MODULEPOPC.MediaIPData MediaIP = serviceCx.mediaIP().NewElement();
                    MediaIP.codageType().SetValue(EncType);
                    MediaIP.framesNumber().SetValue(FramesNumber);


                    sByte = new byte[4];
                    ToolsBox.IpToByte(szIpRTP, ref sByte);
                    MediaIP.distantNetwork().SetValue(sByte);

                    MediaIP.distantRTPTsapId().SetValue(RTPPORT);

                    MediaIP.distantRTCPTsapId().SetValue(RTCPPORT);
                    serviceCx.mediaIP().Add(MediaIP);
                }

                // Send request
                lock (m_pdu)
                {
                    // Uses the same shared PDU lock as the DTMF path, but sends through
                    // SendAdminPDU.
                    m_pdu.Invoke.opcode().SetValue(PopcV3.MODULEPOPC.serviceCxValue_object.operationCode);
                    m_pdu.Invoke.argument().SetValue(serviceCx);
                    this.m_provider.SendAdminPDU(m_pdu);
                }
            }
            catch (Exception ex)
            {
                // Any failure while building or sending is logged and swallowed; the method has no
                // return value to report it.
                TWS_Logger.CLogger.Error(ex, true);
            }
        }

        /// <summary>
        /// Encodes MediaIP.
        /// </summary>
        /// <param name="MediaIP">Media to encode.</param>
        /// <param name="codec">Codec to use.</param>
        public void encodeMediaIP(ref PopcV3.MODULEPOPC.NewMediaIPData MediaIP, string codec)
        {
            // Appends three encoding entries to MediaIP in a fixed order, adding each new entry to
            // the sequence before its fields are set.
            PopcV3.MODULEPOPC.EncodingParamsData encoding = MediaIP.encodingParams().NewElement();
            MediaIP.encodingParams().Add(encoding);

            encoding.encodingLawType().SetValue(0); // typeNONE
            encoding.encodingLawMode().SetValue(0); // modeProvider

            encoding.encodingLaw().SetValue(0); // E_V_ENC_CODEC_G711

            PopcV3.MODULEPOPC.EncodingSubLawData EncodingSubLaw = encoding.encodingSubLaw().NewElement();
            encoding.encodingSubLaw().Add(EncodingSubLaw);
            // All three entries use the same law type, mode and flags; they differ in law, sub-law
            // and frame rates.
            EncodingSubLaw.SetValue(17); // PayloadAlaw
            encoding.flags().SetValue(0); // silenceSuppression = 0

            PopcV3.MODULEPOPC.FrameRateData FrameRate = encoding.frameRate().NewElement();
            encoding.frameRate().Add(FrameRate);
            // The first two entries offer frame rates 20 and 30; the G729 entry adds a third rate,
            // 40.
            FrameRate.SetValue(20);

            PopcV3.MODULEPOPC.FrameRateData FrameRate1 = encoding.frameRate().NewElement();
            encoding.frameRate().Add(FrameRate1);
            FrameRate1.SetValue(30);

            // G723_1_5_3

            encoding = MediaIP.encodingParams().NewElement();
            // The encoding and sub-law locals are reused from here on, so each now points at the
            // newest element.
            MediaIP.encodingParams().Add(encoding);

            encoding.encodingLawType().SetValue(0); // typeNONE
            encoding.encodingLawMode().SetValue(0); // modeProvider

            encoding.encodingLaw().SetValue(0); // E_V_ENC_CODEC_G711

            EncodingSubLaw = encoding.encodingSubLaw().NewElement();
            encoding.encodingSubLaw().Add(EncodingSubLaw);
            EncodingSubLaw.SetValue(2); // PayloadG723_1_5_3
            encoding.flags().SetValue(0); // silenceSuppression = 0

            FrameRate = encoding.frameRate().NewElement();
            encoding.frameRate().Add(FrameRate);
            FrameRate.SetValue(20);

            FrameRate1 = encoding.frameRate().NewElement();
            encoding.frameRate().Add(FrameRate1);
            FrameRate1.SetValue(30);


            // G729

            encoding = MediaIP.encodingParams().NewElement();
            // The third and last entry uses law 2, unlike the two before it.
            MediaIP.encodingParams().Add(encoding);

            encoding.encodingLawType().SetValue(0); // typeNONE
            encoding.encodingLawMode().SetValue(0); // modeProvider

            encoding.encodingLaw().SetValue(2); // E_V_ENC_CODEC_G729A

            EncodingSubLaw = encoding.encodingSubLaw().NewElement();
            encoding.encodingSubLaw().Add(EncodingSubLaw);
            EncodingSubLaw.SetValue(50); // PayloadG729
            encoding.flags().SetValue(0); // silenceSuppression = 0

            FrameRate = encoding.frameRate().NewElement();
            encoding.frameRate().Add(FrameRate);
            FrameRate.SetValue(20);

            FrameRate1 = encoding.frameRate().NewElement();
            encoding.frameRate().Add(FrameRate1);
            FrameRate1.SetValue(30);

            PopcV3.MODULEPOPC.FrameRateData FrameRate2 = encoding.frameRate().NewElement();
            encoding.frameRate().Add(FrameRate2);
            FrameRate2.SetValue(40);
        }


        /// <summary>
        /// Sends Phone service command.
        /// </summary>
        /// <returns>Returns result of command.</returns>
        public long SendServiceCxPhone()
        {
            // Stays 0 if an exception happens before the send, becomes -1 when the provider could
            // not send, and otherwise holds the provider's invoke id.
            long lInvokeId = 0;
            try
            {
                string szPass = this.getMyPassword();
                Prironor.Trace.ClTrace.WriteLine(1, "CDevice::SendServiceCx Device:{0}", this.m_Device);
                

               string szIpVoice;

                int iPortVoice;
                string szCodec;

                // The address, port and codec come from device fields, so they must be set before
                // StartMonitor picks this path.
                szIpVoice = this.m_szIpVoice;
                iPortVoice = this.m_iPortVoice;
                szCodec = this.m_szCodec;

                Prironor.Trace.ClTrace.WriteLine(1, "CDevice::SendServiceCx Device:{0} szIpVoice:{1} iPortVoice:{2} szCodec:{3}",
                                 m_Device, szIpVoice, iPortVoice, szCodec);

                byte[] sByte;
                PopcV3.MODULEPOPC.ServiceCxArgument serviceCx = new PopcV3.MODULEPOPC.ServiceCxArgument();

                // Unlike SendServiceCx there is no version check: the newMediaIP layout is always
                // used, with m_PbxVersion sent as is.
                serviceCx.versionNumber().SetValue(m_PbxVersion);
                sByte = new byte[m_Device.Length];
                ToolsBox.StringToByte(m_Device, ref sByte);
                serviceCx.directoryNumber().internalNumber().SetValue(sByte);

                sByte = new byte[4];
                ToolsBox.StringToByte(szPass, ref sByte);
                serviceCx.password().SetValue(sByte);

                // Both values are 1 here, against 0 in SendServiceCx.
                serviceCx.variousParameters().SupervisionParams.Mode = 1;
                serviceCx.variousParameters().RtpPayloadDTMF.RtpPayloadHandling = 1;

                PopcV3.MODULEPOPC.NewMediaIPData newmedia = serviceCx.newMediaIP().NewElement();
                serviceCx.newMediaIP().Add(newmedia);

                sByte = new byte[4];
                ToolsBox.IpToByte(szIpVoice, ref sByte);
                newmedia.distantNetwork().SetValue(sByte);

                newmedia.distantRTPTsapId().SetValue(iPortVoice);
                // RTCP uses the port right after RTP; for example, voice port 5000 gives RTCP port
                // 5001.
                newmedia.distantRTCPTsapId().SetValue(iPortVoice + 1);

                // A null m_szCodec makes ToUpper throw; the catch logs it, nothing is sent and the
                // result stays 0.
                encodeMediaIP(ref newmedia, szCodec.ToUpper());

                // Send request
                lock (m_pdu)
                {
                    // The opcode, argument and send happen under the m_pdu lock, like every other
                    // send in this class.
                    m_pdu.Invoke.opcode().SetValue(PopcV3.MODULEPOPC.serviceCxValue_object.operationCode);
                    m_pdu.Invoke.argument().SetValue(serviceCx);
                    lInvokeId = this.m_provider.SendAdminPDU(m_pdu);

                    this.DevicePrintPdu(m_pdu, "PDU SEND");

                    if (lInvokeId == -1) //SendPDU return -1 if it was impossible to send PDU
                    {
                        this.DevicePrintPdu(m_pdu, "PDU IMPOSSIBLE TO SEND");
                    }
                }
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex, true);
            }

            // Callers can tell a refused send (-1) from an exception before sending (0).
            return lInvokeId;
        }

        #endregion
        #endregion

    }
}
