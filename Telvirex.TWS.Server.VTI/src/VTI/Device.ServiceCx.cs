/*
 * Builds and sends the remote operations that attach and detach this device on a PBX provider
 * link, and reads fields out of the last received voice order in m_voiceOrders. SendServiceCxCTI
 * and SendServiceCxOtherCTI fill a ServiceCxArgument whose layout depends on m_PbxVersion. At
 * pbID1280 or later it carries the version, supervision and RTP DTMF settings and one media entry.
 * Below that it carries only version 0, the password and a directory number. All three senders
 * reuse the shared m_pdu: under a lock on it they set its opcode and argument, send it through a
 * provider and print it. The properties decode m_voiceOrders, choosing between the NewMediaIP and
 * MediaIP structures by the same pbID1280 threshold.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

using TWS_Constants;
using SelleNia;
using TWS_Database;
using Telvirex.TWS.GenericClass;
using TWS_Interfaces;
using TWS_Logger;
using Prironor.Trace;

using Unigone.Asn1RT.Type;

using PopcV3.MODULEPOPC;
using PopcV3.Remote_Operations_Generic_ROS_PDUs;
using PopcV3.Remote_Operations_Information_Objects;

namespace Telvirex.TWS.Server.VTI
{
    public partial class Device : CGenericDevice, IDevice
    {
        /// <summary>
        /// Sends the service-connect request for this device's own number through m_provider. Every
        /// exception is caught, traced and logged, so the caller never sees a failure.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SendServiceCxCTI(bool allwaysSend)
        {
            try
            {
                // The password is fetched before the status check. The trace just below records
                // asterisks in place of it.
                String p_password = getMyPassword();

                ClTrace.WriteLine("7853", new Object[] { m_Device, "****" });

                // When the provider is not eProvOpen, nothing is sent unless allwaysSend is true.
                // For example, allwaysSend false with a provider in any other state returns here
                // after the first trace only.
                if ((m_provider.m_Status != EProviderStatus.eProvOpen) && (allwaysSend == false))
                    return;

                ClTrace.WriteLine("7958", new Object[] { m_cpNumber, m_Device });

                Byte[] t_octetStringArray;

                ServiceCxArgument t_serviceCx;

                t_serviceCx = new ServiceCxArgument();
				
                // Newer PBX layout. The enum value of m_PbxVersion itself is cast to Int64 and
                // sent as the version number, so the comparison and the payload rely on the same
                // ordering of PopcPbxVersion.
                if (m_PbxVersion >= PopcPbxVersion.pbID1280)
                {
                    ((Asn1IntegerType)t_serviceCx.versionNumber()).SetValue((Int64)m_PbxVersion);

                    // The buffer is sized to the character count of m_Device and filled in place
                    // by StringToByte. The same pattern is used for every octet string in this
                    // file.
                    t_octetStringArray = new Byte[m_Device.Length];
                    ToolsBox.StringToByte(m_Device, ref t_octetStringArray);
                    ((Asn1OctetStringType)((DirectoryNumber)t_serviceCx.directoryNumber()).internalNumber()).SetValue(t_octetStringArray);

                    t_octetStringArray = new Byte[p_password.Length];
                    ToolsBox.StringToByte(p_password, ref t_octetStringArray);
                    ((Asn1OctetStringType)t_serviceCx.password()).SetValue(t_octetStringArray);

                    ((SupervisionParams)((VariousParameters)t_serviceCx.variousParameters()).SupervisionParams).Mode = (Int32)PopcSupervisionParamsMode.supervisionModeNonDefault;
                    ((RtpPayload)((VariousParameters)t_serviceCx.variousParameters()).RtpPayloadDTMF).RtpPayloadHandling = (Int32)PopcRtpPayloadHandling.payloadHandlingTransmission;

                    NewMediaIPData t_newMediaIPData;

                    // A new sequence element is created, appended to newMediaIP, and then filled
                    // through the t_newMediaIPData reference. Exactly one media entry is built.
                    t_newMediaIPData = ((NewMediaIPDataSeqOf4)t_serviceCx.newMediaIP()).NewElement();
                    ((NewMediaIPDataSeqOf4)t_serviceCx.newMediaIP()).Add(t_newMediaIPData);

                    // The distant network is a 4-byte buffer filled from the text 0.0.0.0. Both
                    // distant TSAP ids below are also set to 0.
                    t_octetStringArray = new Byte[4];
                    ToolsBox.IpToByte("0.0.0.0", ref t_octetStringArray);
                    ((Asn1OctetStringType)t_newMediaIPData.distantNetwork()).SetValue(t_octetStringArray);

                    ((Asn1IntegerType)t_newMediaIPData.distantRTPTsapId()).SetValue(0);
                    ((Asn1IntegerType)t_newMediaIPData.distantRTCPTsapId()).SetValue(0);

                    EncodingParamsData t_encodingParamsData;
                    EncodingSubLawData t_encodingSubLawData;
                    FrameRateData t_frameRateData;

                    // One encoding entry is built: PCM type, normal mode, A-law, a single g711
                    // sub-law and a flags bit string of 0.
                    t_encodingParamsData = ((EncodingParamsDataSeqOf4)t_newMediaIPData.encodingParams()).NewElement();
                    ((EncodingParamsDataSeqOf4)t_newMediaIPData.encodingParams()).Add(t_encodingParamsData);

                    ((Asn1EnumeratedType)t_encodingParamsData.encodingLawType()).SetValue((Int32)PopcCodingType.typePCM);
                    ((Asn1EnumeratedType)t_encodingParamsData.encodingLawMode()).SetValue((Int32)PopcCodingMode.modeNormal);
                    ((Asn1EnumeratedType)t_encodingParamsData.encodingLaw()).SetValue((Int32)PopcDistantEncodingLaw.aLaw);
                    t_encodingSubLawData = ((EncodingSubLawDataSeqOf4)t_encodingParamsData.encodingSubLaw()).NewElement();
                    ((EncodingSubLawDataSeqOf4)t_encodingParamsData.encodingSubLaw()).Add(t_encodingSubLawData);
                    ((Asn1EnumeratedType)t_encodingSubLawData).SetValue((Int32)PopcDistantEncodingLaw.g711);
                    ((Asn1BitStringType)t_encodingParamsData.flags()).SetValue(0);
                    // Two frame-rate elements are appended in the order 1 then 2. Each one needs
                    // its own NewElement call before Add and SetValue.
                    t_frameRateData = ((FrameRateDataSeqOf4)t_encodingParamsData.frameRate()).NewElement();
                    ((FrameRateDataSeqOf4)t_encodingParamsData.frameRate()).Add(t_frameRateData);
                    ((Asn1IntegerType)t_frameRateData).SetValue(1);
                    t_frameRateData = ((FrameRateDataSeqOf4)t_encodingParamsData.frameRate()).NewElement();
                    ((FrameRateDataSeqOf4)t_encodingParamsData.frameRate()).Add(t_frameRateData);
                    ((Asn1IntegerType)t_frameRateData).SetValue(2);
                }
                else
                {
                    ((Asn1IntegerType)t_serviceCx.versionNumber()).SetValue(0);

                    // Older PBX layout: version 0, the password, then the directory number from
                    // m_Device. No supervision, RTP or media parameters are added.
                    t_octetStringArray = new Byte[p_password.Length];
                    ToolsBox.StringToByte(p_password, ref t_octetStringArray);
                    ((Asn1OctetStringType)t_serviceCx.password()).SetValue(t_octetStringArray);

                    t_octetStringArray = new Byte[m_Device.Length];
                    ToolsBox.StringToByte(m_Device, ref t_octetStringArray);
                    ((Asn1OctetStringType)((DirectoryNumber)t_serviceCx.directoryNumber()).internalNumber()).SetValue(t_octetStringArray);
                }

                // m_pdu is one object shared by every sender in this class. Holding its lock
                // across setting the opcode, setting the argument and SendPDU keeps another thread
                // from swapping either field before this PDU goes out.
                lock (m_pdu)
                {
                    ((Code)m_pdu.Invoke.opcode()).SetValue(serviceCxValue_object.operationCode);
                    ((Asn1OpenType)m_pdu.Invoke.argument()).SetValue(t_serviceCx);

                    // The result is only compared with eBadRosId. The PDU is printed with one
                    // trace code after every send and again with a second code on that error. No
                    // retry or exception follows, so the method returns normally either way.
                    Int64 v = m_provider.SendPDU(m_pdu);

                    DevicePrintPdu(m_pdu, "1621");

                    if (v == (Int64)EProviderErrorCode.eBadRosId)
                    {
                        DevicePrintPdu(m_pdu, "1652");
                    }
                }
            }
            catch (Exception e)
            {
                // The device number and exception message are traced, then the exception is handed
                // to CLogger.Error. It is not rethrown.
                ClTrace.WriteLine("7929", new Object[] { m_Device, e.Message });
                CLogger.Error(e, true);
            }
        }

        /// <summary>
        /// Same request as SendServiceCxCTI, with two differences: there is no provider-status
        /// guard, so it always attempts the send, and in the pbID1280-or-later branch the directory
        /// number comes from secondary. In the older branch it is still m_Device. A null secondary
        /// fails on secondary.Length, which is caught and logged before anything is sent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SendServiceCxOtherCTI(String secondary)
        {
            try
            {
                String p_password = getMyPassword();

                ClTrace.WriteLine("7853", new Object[] { m_Device, "****" });
                ClTrace.WriteLine("8008", new Object[] { m_cpNumber, m_Device, secondary });

                Byte[] t_octetStringArray;
                Byte[] t_octetStringArray2;
                Byte[] t_octetStringArray3;

                ServiceCxArgument t_serviceCx;

                t_serviceCx = new ServiceCxArgument();
				
                if (m_PbxVersion >= PopcPbxVersion.pbID1280)
                {
                    ((Asn1IntegerType)t_serviceCx.versionNumber()).SetValue((Int64)m_PbxVersion);

                    t_octetStringArray = new Byte[m_Device.Length];
                    ToolsBox.StringToByte(m_Device, ref t_octetStringArray);
                    // secondary is written through the DirectoryNumber property setter as a raw
                    // byte array, not through the internalNumber() octet-string accessor used
                    // elsewhere.
                    t_octetStringArray2 = new Byte[secondary.Length];
                    ToolsBox.StringToByte(secondary, ref t_octetStringArray2);
                    ((DirectoryNumber)t_serviceCx.DirectoryNumber).InternalNumber = t_octetStringArray2;

                    // t_octetStringArray3 is reused as a scratch variable. Each use assigns a
                    // fresh array before filling it, so the password bytes already passed to
                    // SetValue are not overwritten by the IP buffer later.
                    t_octetStringArray3 = new Byte[p_password.Length];
                    ToolsBox.StringToByte(p_password, ref t_octetStringArray3);
                    ((Asn1OctetStringType)t_serviceCx.password()).SetValue(t_octetStringArray3);

                    ((SupervisionParams)((VariousParameters)t_serviceCx.variousParameters()).SupervisionParams).Mode = (Int32)PopcSupervisionParamsMode.supervisionModeNonDefault;
                    ((RtpPayload)((VariousParameters)t_serviceCx.variousParameters()).RtpPayloadDTMF).RtpPayloadHandling = (Int32)PopcRtpPayloadHandling.payloadHandlingTransmission;

                    NewMediaIPData t_newMediaIPData;

                    t_newMediaIPData = ((NewMediaIPDataSeqOf4)t_serviceCx.newMediaIP()).NewElement();
                    ((NewMediaIPDataSeqOf4)t_serviceCx.newMediaIP()).Add(t_newMediaIPData);

                    t_octetStringArray3 = new Byte[4];
                    ToolsBox.IpToByte("0.0.0.0", ref t_octetStringArray3);
                    ((Asn1OctetStringType)t_newMediaIPData.distantNetwork()).SetValue(t_octetStringArray3);

                    ((Asn1IntegerType)t_newMediaIPData.distantRTPTsapId()).SetValue(0);
                    ((Asn1IntegerType)t_newMediaIPData.distantRTCPTsapId()).SetValue(0);

                    EncodingParamsData t_encodingParamsData;
                    EncodingSubLawData t_encodingSubLawData;
                    FrameRateData t_frameRateData;

                    // The encoding and frame-rate values match SendServiceCxCTI exactly: PCM,
                    // normal, A-law, g711, flags 0, and frame rates 1 then 2.
                    t_encodingParamsData = ((EncodingParamsDataSeqOf4)t_newMediaIPData.encodingParams()).NewElement();
                    ((EncodingParamsDataSeqOf4)t_newMediaIPData.encodingParams()).Add(t_encodingParamsData);

                    ((Asn1EnumeratedType)t_encodingParamsData.encodingLawType()).SetValue((Int32)PopcCodingType.typePCM);
                    ((Asn1EnumeratedType)t_encodingParamsData.encodingLawMode()).SetValue((Int32)PopcCodingMode.modeNormal);
                    ((Asn1EnumeratedType)t_encodingParamsData.encodingLaw()).SetValue((Int32)PopcDistantEncodingLaw.aLaw);
                    t_encodingSubLawData = ((EncodingSubLawDataSeqOf4)t_encodingParamsData.encodingSubLaw()).NewElement();
                    ((EncodingSubLawDataSeqOf4)t_encodingParamsData.encodingSubLaw()).Add(t_encodingSubLawData);
                    ((Asn1EnumeratedType)t_encodingSubLawData).SetValue((Int32)PopcDistantEncodingLaw.g711);
                    ((Asn1BitStringType)t_encodingParamsData.flags()).SetValue(0);
                    t_frameRateData = ((FrameRateDataSeqOf4)t_encodingParamsData.frameRate()).NewElement();
                    ((FrameRateDataSeqOf4)t_encodingParamsData.frameRate()).Add(t_frameRateData);
                    ((Asn1IntegerType)t_frameRateData).SetValue(1);
                    t_frameRateData = ((FrameRateDataSeqOf4)t_encodingParamsData.frameRate()).NewElement();
                    ((FrameRateDataSeqOf4)t_encodingParamsData.frameRate()).Add(t_frameRateData);
                    ((Asn1IntegerType)t_frameRateData).SetValue(2);
                }
                else
                {
                    ((Asn1IntegerType)t_serviceCx.versionNumber()).SetValue(0);

                    t_octetStringArray3 = new Byte[p_password.Length];
                    ToolsBox.StringToByte(p_password, ref t_octetStringArray3);
                    ((Asn1OctetStringType)t_serviceCx.password()).SetValue(t_octetStringArray3);

                    t_octetStringArray3 = new Byte[m_Device.Length];
                    ToolsBox.StringToByte(m_Device, ref t_octetStringArray3);
                    ((Asn1OctetStringType)((DirectoryNumber)t_serviceCx.directoryNumber()).internalNumber()).SetValue(t_octetStringArray3);
                }

                // The same locked opcode, argument, send and print sequence as in
                // SendServiceCxCTI, on the same shared m_pdu.
                lock (m_pdu)
                {
                    ((Code)m_pdu.Invoke.opcode()).SetValue(serviceCxValue_object.operationCode);
                    ((Asn1OpenType)m_pdu.Invoke.argument()).SetValue(t_serviceCx);

                    Int64 v = m_provider.SendPDU(m_pdu);

                    DevicePrintPdu(m_pdu, "1621");

                    if (v == (Int64)EProviderErrorCode.eBadRosId)
                    {
                        DevicePrintPdu(m_pdu, "1652");
                    }
                }
            }
            catch (Exception e)
            {
                ClTrace.WriteLine("7929", new Object[] { m_Device, e.Message });
                CLogger.Error(e, true);
            }
        }

        /// <summary>
        /// Sends the service-release request with status slibIdleGranted, then removes this device
        /// from the provider it was sent on. Exceptions are only logged, with no trace line.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SendServiceLib()
        {
            try
            {
                ClTrace.WriteLine("8076", new Object[] { m_Device });

                Byte[] t_octetStringArray;

                ServiceLibArgument t_serviceLib;

                t_serviceLib = new ServiceLibArgument();

                // A single byte array built from m_Device is given to both mainDirectoryNumber and
                // directoryNumber.
                t_octetStringArray = new Byte[m_Device.Length];
                ToolsBox.StringToByte(m_Device, ref t_octetStringArray);
                ((Asn1OctetStringType)((DirectoryNumber)t_serviceLib.mainDirectoryNumber()).internalNumber()).SetValue(t_octetStringArray);
                ((Asn1OctetStringType)((DirectoryNumber)t_serviceLib.directoryNumber()).internalNumber()).SetValue(t_octetStringArray);
                ((Asn1EnumeratedType)t_serviceLib.serviceLibStatus()).SetValue((Int32)PopcSlibStatus.slibIdleGranted);
                
                // During handset deregistration the release goes to m_oldProvider. Otherwise it
                // goes to m_provider. In both cases the device is removed from the same provider
                // the PDU was sent through.
                if(m_currentAction == EDeviceAction.eVTI_DeregisterHandset)
                {
                    lock (m_pdu)
                    {
                        ((Code)m_pdu.Invoke.opcode()).SetValue(serviceLibValue_object.operationCode);
                        ((Asn1OpenType)m_pdu.Invoke.argument()).SetValue(t_serviceLib);

                        Int64 v = m_oldProvider.SendPDU(m_pdu);

                        DevicePrintPdu(m_pdu, "1621");

                        if (v == (Int64)EProviderErrorCode.eBadRosId)
                        {
                            DevicePrintPdu(m_pdu, "1652");
                        }

                        // Removal runs after the send even when the result is eBadRosId. If
                        // SendPDU throws, control jumps to the catch and the device stays
                        // registered on that provider.
                        m_oldProvider.RemoveDevice(this.m_Device);
                    }
                }
                else
                {
                    lock (m_pdu)
                    {
                        ((Code)m_pdu.Invoke.opcode()).SetValue(serviceLibValue_object.operationCode);
                        ((Asn1OpenType)m_pdu.Invoke.argument()).SetValue(t_serviceLib);

                        Int64 v = m_provider.SendPDU(m_pdu);

                        DevicePrintPdu(m_pdu, "1621");

                        if (v == (Int64)EProviderErrorCode.eBadRosId)
                        {
                            DevicePrintPdu(m_pdu, "1652");
                        }

                        m_provider.RemoveDevice(this.m_Device);
                    }
                }
            }
            catch (Exception e)
            {
               CLogger.Error(e, true);
            }
        }

        #region Properties
        /// <summary>
        /// Loaded lazily from the parameter with key 8064, defaulting to false, and cached in the
        /// nullable field on the first read. Later reads return the cached value even if the
        /// parameter changes. There is no lock, so simultaneous first reads may each load it.
        /// </summary>
        public static Boolean VTIXMLCallSupervisionOfIntercomOnly
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (m_VTIXMLCallSupervisionOfIntercomOnly.HasValue == false)
                    m_VTIXMLCallSupervisionOfIntercomOnly = CContext.Controllers.Parameters.GetValue<bool>("8064", false);

                return m_VTIXMLCallSupervisionOfIntercomOnly.Value;
            }
        }

        /// <summary>
        /// Integer value of the vOCommand enumeration inside the operationType of the current voice
        /// order.
        /// </summary>
        public Int32 m_voCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ((Asn1EnumeratedType)m_voiceOrders.operationType().vOCommand()).IntValue;
            }
        }

        /// <summary>
        /// Converts the VODTMFtoPlay bytes to text when that choice is present, and returns an
        /// empty string otherwise. Bytes 0 to 9 become their decimal digit. 10 becomes #, 11 B, 12
        /// C, 13 D, 14 * and 15 A. For example, {1,10,14,15} gives "1#*A".
        /// </summary>
        public String m_voDTMFToPlay
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                OperationType t_operationType;

                t_operationType = m_voiceOrders.operationType();

                if (t_operationType.IsVODTMFtoPlay())
                {
                    Byte[] t_voDTMFToPlays;
                    String digits = string.Empty;

                    t_voDTMFToPlays = t_operationType.VODTMFtoPlay;

                    // Bytes above 15 match no case and add nothing. For example, {2,20,3} gives
                    // "23". An empty array gives an empty string.
                    for (Int32 i = 0; i < t_voDTMFToPlays.Length; i++)
                    {
                        switch (t_voDTMFToPlays[i])
                        {
                            case 0:
                                digits += t_voDTMFToPlays[i].ToString();
                                break;
                            case 1:
                                digits += t_voDTMFToPlays[i].ToString();
                                break;
                            case 2:
                                digits += t_voDTMFToPlays[i].ToString();
                                break;
                            case 3:
                                digits += t_voDTMFToPlays[i].ToString();
                                break;
                            case 4:
                                digits += t_voDTMFToPlays[i].ToString(); ;
                                break;
                            case 5:
                                digits += t_voDTMFToPlays[i].ToString();
                                break;
                            case 6:
                                digits += t_voDTMFToPlays[i].ToString();
                                break;
                            case 7:
                                digits += t_voDTMFToPlays[i].ToString();
                                break;
                            case 8:
                                digits += t_voDTMFToPlays[i].ToString();
                                break;
                            case 9:
                                digits += t_voDTMFToPlays[i].ToString();
                                break;
                            case 10:
                                digits += "#";
                                break;
                            case 11:
                                digits += "B";
                                break;
                            case 12:
                                digits += "C";
                                break;
                            case 13:
                                digits += "D";
                                break;
                            case 14:
                                digits += "*";
                                break;
                            case 15:
                                digits += "A";
                                break;
                        }
                    }
                    return digits;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// The same byte-to-character mapping as m_voDTMFToPlay, applied to VOEventDTMF. For
        /// example, {9,0,11} gives "90B". Returns an empty string when that choice is absent.
        /// </summary>
        public String m_voDTMFEvent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                OperationType t_operationType;

                t_operationType = m_voiceOrders.operationType();
                if (t_operationType.IsVOEventDTMF())
                {
                    Byte[] t_voDTMFEvents;
                    String digits = string.Empty;

                    t_voDTMFEvents = t_operationType.VOEventDTMF;

                    for (Int32 i = 0; i < t_voDTMFEvents.Length; i++)
                    {
                        switch (t_voDTMFEvents[i])
                        {
                            case 0:
                                digits += t_voDTMFEvents[i].ToString();
                                break;
                            case 1:
                                digits += t_voDTMFEvents[i].ToString();
                                break;
                            case 2:
                                digits += t_voDTMFEvents[i].ToString();
                                break;
                            case 3:
                                digits += t_voDTMFEvents[i].ToString();
                                break;
                            case 4:
                                digits += t_voDTMFEvents[i].ToString();
                                break;
                            case 5:
                                digits += t_voDTMFEvents[i].ToString();
                                break;
                            case 6:
                                digits += t_voDTMFEvents[i].ToString();
                                break;
                            case 7:
                                digits += t_voDTMFEvents[i].ToString();
                                break;
                            case 8:
                                digits += t_voDTMFEvents[i].ToString();
                                break;
                            case 9:
                                digits += t_voDTMFEvents[i].ToString();
                                break;
                            case 10:
                                digits += "#";
                                break;
                            case 11:
                                digits += "B";
                                break;
                            case 12:
                                digits += "C";
                                break;
                            case 13:
                                digits += "D";
                                break;
                            case 14:
                                digits += "*";
                                break;
                            case 15:
                                digits += "A";
                                break;
                        }
                    }
                    return digits;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Frame count of the distant emission media. At pbID1280 or later it is the first
        /// frame-rate value of the first encoding entry, or 0 when the new media structure is
        /// missing. There is no try block, so exceptions from the accessors reach the caller.
        /// </summary>
        public Int32 m_distantframesNumber
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (m_PbxVersion >= PopcPbxVersion.pbID1280)
                {
                    // The && chain short-circuits, so each later cast runs only after the media
                    // link exists, is the NewMediaIP choice and has non-null EmissionMedia.
                    if (m_voiceOrders.HasMediaLinkType() && ((MediaLinkType)m_voiceOrders.mediaLinkType()).IsNewMediaIP() && ((NewMediaIP)((MediaLinkType)m_voiceOrders.mediaLinkType()).newMediaIP()).EmissionMedia != null)
                        return ((Asn1IntegerType)((FrameRateDataSeqOf4)((EncodingParamsData)((EncodingParamsDataSeqOf4)((NewMediaIPData)((NewMediaIP)((MediaLinkType)m_voiceOrders.mediaLinkType()).newMediaIP()).emissionMedia()).encodingParams()).Get(0)).frameRate()).Get(0)).IntValue;
                }
                else
                {
                    // For older PBX versions, framesNumber is read directly from the MediaIP
                    // choice's emission media, with no presence test before the casts.
                    return ((Asn1IntegerType)((MediaIPData)((MediaIP)((MediaLinkType)m_voiceOrders.mediaLinkType()).mediaIP()).emissionMedia()).framesNumber()).IntValue;
                }
                return 0;
            }
        }

        /// <summary>
        /// Codec of the distant emission media. At pbID1280 or later it is encodingLaw of the first
        /// encoding entry, or 0 when absent. Older versions read codageType from the MediaIP
        /// emission media.
        /// </summary>
        public Int32 m_distantcodageType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (m_PbxVersion >= PopcPbxVersion.pbID1280)
                {
                    if (m_voiceOrders.HasMediaLinkType() && ((MediaLinkType)m_voiceOrders.mediaLinkType()).IsNewMediaIP() && ((NewMediaIP)((MediaLinkType)m_voiceOrders.mediaLinkType()).newMediaIP()).EmissionMedia != null)
                        return ((Asn1EnumeratedType)((EncodingParamsData)((EncodingParamsDataSeqOf4)((NewMediaIPData)((NewMediaIP)((MediaLinkType)m_voiceOrders.mediaLinkType()).newMediaIP()).emissionMedia()).encodingParams()).Get(0)).encodingLaw()).IntValue;
                }
                else
                {
                    return ((Asn1EnumeratedType)((MediaIPData)((MediaIP)((MediaLinkType)m_voiceOrders.mediaLinkType()).mediaIP()).emissionMedia()).codageType()).IntValue;
                }
                return 0;
            }
        }

        /// <summary>
        /// Sub-law of the distant media. At pbID1280 or later it is the first encodingSubLaw
        /// element of the first encoding entry. For older PBX versions it is always 0, since that
        /// layout has no sub-law field here.
        /// </summary>
        public Int32 m_distantcodageSubType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (m_PbxVersion >= PopcPbxVersion.pbID1280)
                {
                    if (m_voiceOrders.HasMediaLinkType() && ((MediaLinkType)m_voiceOrders.mediaLinkType()).IsNewMediaIP() && ((NewMediaIP)((MediaLinkType)m_voiceOrders.mediaLinkType()).newMediaIP()).EmissionMedia != null)
                        return ((Asn1EnumeratedType)((EncodingSubLawDataSeqOf4)((EncodingParamsData)((EncodingParamsDataSeqOf4)((NewMediaIPData)((NewMediaIP)((MediaLinkType)m_voiceOrders.mediaLinkType()).newMediaIP()).emissionMedia()).encodingParams()).Get(0)).encodingSubLaw()).Get(0)).IntValue;
                }
                else
                {
                    return 0;
                }
                return 0;
            }
        }

        /// <summary>
        /// Distant address as text, converted from the octet string by ToolsBox.IpToString. Returns
        /// an empty string when the matching media structure for the PBX version is absent, or when
        /// any step throws.
        /// </summary>
        public String m_distantNetwork
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                try
                {
                    Byte[] m_distantNetwork;
                    if (m_PbxVersion >= PopcPbxVersion.pbID1280)
                    {
                        if (m_voiceOrders.HasMediaLinkType() && ((MediaLinkType)m_voiceOrders.mediaLinkType()).IsNewMediaIP() && ((NewMediaIP)((MediaLinkType)m_voiceOrders.mediaLinkType()).newMediaIP()).EmissionMedia != null)
                        {
                            m_distantNetwork = ((Asn1OctetStringType)((NewMediaIPData)((NewMediaIP)((MediaLinkType)m_voiceOrders.mediaLinkType()).newMediaIP()).emissionMedia()).distantNetwork()).ByteArrayValue;
                            return ToolsBox.IpToString(ref m_distantNetwork);
                        }
                    }
                    else
                    {
                        if (m_voiceOrders.HasMediaLinkType() && ((MediaLinkType)m_voiceOrders.mediaLinkType()).IsMediaIP() && ((MediaIP)((MediaLinkType)m_voiceOrders.mediaLinkType()).mediaIP()).EmissionMedia != null)
                        {
                            m_distantNetwork = ((Asn1OctetStringType)((MediaIPData)((MediaIP)((MediaLinkType)m_voiceOrders.mediaLinkType()).mediaIP()).emissionMedia()).distantNetwork()).ByteArrayValue;
                            return ToolsBox.IpToString(ref m_distantNetwork);
                        }
                    }
			}
			catch (Exception e)
			{
				// On failure the message is traced, and an Error event is written with the
				// message, source and stack trace. The property then falls through to the
				// empty-string return instead of throwing.
				ClTrace.WriteLine("8151", new Object[] { m_Device,
				                          e.Message
					});
				ClTraceEvt.WriteEvt("8164",
				                    EventLogEntryType.Error,
				                    new Object[] { m_Device,
				                          e.Message,
				                          e.Source,
				                          e.StackTrace
					});
			}
			return string.Empty;
		}
	}

	/// <summary>
	/// Distant RTP TSAP id from the version-appropriate media structure. Both branches test
	/// presence first and return 0 when it is absent. There is no try block here.
	/// </summary>
	public Int32 m_distantRTPTsapId
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			if (m_PbxVersion  >= PopcPbxVersion.pbID1280)
			{
			if (m_voiceOrders.HasMediaLinkType() && ((MediaLinkType)m_voiceOrders.mediaLinkType()).IsNewMediaIP() && ((NewMediaIP)((MediaLinkType)m_voiceOrders.mediaLinkType()).newMediaIP()).EmissionMedia != null)
				return ((Asn1IntegerType)((NewMediaIPData)((NewMediaIP)((MediaLinkType)m_voiceOrders.mediaLinkType()).newMediaIP()).emissionMedia()).distantRTPTsapId()).IntValue;
			}
			else
			{
				if (m_voiceOrders.HasMediaLinkType() && ((MediaLinkType)m_voiceOrders.mediaLinkType()).IsMediaIP() && ((MediaIP)((MediaLinkType)m_voiceOrders.mediaLinkType()).mediaIP()).EmissionMedia != null)
					return ((Asn1IntegerType)((MediaIPData)((MediaIP)((MediaLinkType)m_voiceOrders.mediaLinkType()).mediaIP()).emissionMedia()).distantRTPTsapId()).IntValue;
			}
			return 0;
		}
	}

	#endregion // Properties
}
}
