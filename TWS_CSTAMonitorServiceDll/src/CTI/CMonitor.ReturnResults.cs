/*
 * Decodes CSTA return-result PDUs from CSTAp2V3 and CSTAp3V3 connections and applies each result
 * to the device or provider it answers. It also offers a tel-URI helper and a CSTAp3XMLEd3
 * system-status responder. Each decoder matches a result to its pending request by invoke id,
 * through Devices.GetByInvIdProviderId or findDeviceRequest, and updates fields on that device:
 * monitor cross reference, consultation call reference, agent state and group, or forwarding
 * targets. It then calls removeDeviceRequest to drop the pending request. Monitor-start results
 * signal m_evtServiceCx, and a matching CSTAp3V3 escape reply signals m_evtProviderStarted. The
 * three Decode methods catch every exception and write it to the event trace.
 */
using System;
using System.Diagnostics;
using System.Text;
using Telvirex.TWS.GenericClass;
using TWS_Constants;
using TWS_Database;
using CSTAp2V3;
using CSTAp3V3;
using Telvirex.TWS.Server.Properties;

namespace Telvirex.TWS.Server.CTI
{
    public partial class CMonitor : CGenericMonitor, IMonitor
    {

        #region applicationLayerDecoding

        /// <summary>
        /// Handles a CSTAp2V3 ROS PDU and returns the device the result was applied to, or null.
        /// PDUs that are not ReturnResult return null and leave the request queue alone. Here
        /// device is assigned only in the monitor-start, monitor-stop, consultation-call and
        /// query-device branches. System-status, make-call and set-feature results therefore return
        /// null even when a device is waiting on that invoke id.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Device DecodeCSTAp2returnResult(String providerId, ref CSTAp2V3.Remote_Operations_Generic_ROS_PDUs.ROS m_pdu)
        {
            Device device;
            device = null;
            try
            {
                if (m_pdu.IsReturnResult())
                {
                    // The invoke id links this result to the request that produced it. It is the
                    // key for the device lookup, findDeviceRequest and removeDeviceRequest.
                    int InvokeId = (int)m_pdu.ReturnResult.InvokeId.Present;
                    if (m_pdu.ReturnResult.HasResult())
                    {
                        // System-status results are only counted further down. Every other result
                        // type is written to the trace with its runtime type name.
                        if (!(m_pdu.ReturnResult.Result.Result is CSTAp2V3.CSTA_system_status.SystemStatusResult))
                        {
                            Prironor.Trace.ClTrace.WriteLine(Resources.APP_RESULT_PDU, m_domain.Name, InvokeId.ToString(), (m_pdu.ReturnResult.Result.Result).GetType().ToString());
                        }

                        if (m_pdu.ReturnResult.Result.Result is CSTAp2V3.CSTA_monitor_start.MonitorStartResult)
                        {
                            CSTAp2V3.CSTA_monitor_start.MonitorStartResult monitorStartResult = (CSTAp2V3.CSTA_monitor_start.MonitorStartResult)m_pdu.ReturnResult.Result.Result;
                            // The lookup uses providerId as well as InvokeId, so the same invoke
                            // id coming from another provider matches a different device or none.
                            String crossId = (String)monitorStartResult.crossRefIdentifier().HexStringValue;

                            device = Devices.GetByInvIdProviderId(InvokeId, providerId) as Device;
                            if (device != null)
                            {
                                device.onCSTAp2MonitorStartResult(providerId, monitorStartResult);
                            }
                            // The event is set whether or not a device matched, so a monitor start
                            // with an unknown invoke id still releases anything waiting on
                            // m_evtServiceCx.
                            m_evtServiceCx.Set();
                        }
                        else if(m_pdu.ReturnResult.Result.Result is CSTAp2V3.CSTA_monitor_stop.MonitorStopResult)
                        {
                            CSTAp2V3.CSTA_monitor_stop.MonitorStopResult monitorStopResult = (CSTAp2V3.CSTA_monitor_stop.MonitorStopResult)m_pdu.ReturnResult.Result.Result;

                            device = Devices.GetByInvIdProviderId(InvokeId, providerId) as Device;
                            if (device != null)
                            {
                                // Clearing m_CrossId drops the monitor cross reference the device
                                // held from its monitor start.
                                device.m_CrossId = null;
                            }
                        }
                        else if (m_pdu.ReturnResult.Result.Result is CSTAp2V3.CSTA_system_status.SystemStatusResult)
                        {
                            // The reply is counted in the provider's m_RecvAudit. If the entry is
                            // not a CGenericProvider, the as-cast gives null and the increment
                            // throws into the catch below, which skips removeDeviceRequest.
                            CSTAp2V3.CSTA_system_status.SystemStatusResult systemSatusResult = (CSTAp2V3.CSTA_system_status.SystemStatusResult)m_pdu.ReturnResult.Result.Result;
                            (genericProvider[providerId] as CGenericProvider).m_RecvAudit++;
                        }
                        else if (m_pdu.ReturnResult.Result.Result is CSTAp2V3.CSTA_make_call.MakeCallResult)
                        {
                            CSTAp2V3.CSTA_make_call.MakeCallResult makeCallResult = (CSTAp2V3.CSTA_make_call.MakeCallResult)m_pdu.ReturnResult.Result.Result;
                        }
                        else if (m_pdu.ReturnResult.Result.Result is CSTAp2V3.CSTA_consultation_call.ConsultationCallResult)
                        {
                            CSTAp2V3.CSTA_consultation_call.ConsultationCallResult consultationCallResult = (CSTAp2V3.CSTA_consultation_call.ConsultationCallResult)m_pdu.ReturnResult.Result.Result;

                            device = Devices.GetByInvIdProviderId(InvokeId, providerId) as Device;
                            if (device != null)
                            {
                                // Stores the initiated consultation call's identifier in its
                                // hex-string form, replacing any earlier m_CCORef.
                                device.m_CCORef = (String)(consultationCallResult.InitiatedCall.call()).HexStringValue;
                            }
                        }
                        else if (m_pdu.ReturnResult.Result.Result is CSTAp2V3.CSTA_query_device.QueryDeviceResult)
                        {
                            CSTAp2V3.CSTA_query_device.QueryDeviceResult queryDeviceResult = (CSTAp2V3.CSTA_query_device.QueryDeviceResult)m_pdu.ReturnResult.Result.Result;
                            if (queryDeviceResult.DeviceInformation_ext.DeviceInformation.IsAgentState())
                            {
                                // findDeviceRequest returns null when nothing is pending for this
                                // invoke id. The state and group are then still computed but
                                // stored nowhere, and device stays null.
                                CRequestQueue request = findDeviceRequest(InvokeId);
                                EPresenceAgent agentState = EPresenceAgent.Disconnected;
                                String agentGroup = String.Empty;
                                // Maps the numeric agent state onto EPresenceAgent, for example 3
                                // to Ready and 0 to AfterCallWork. Any value not listed keeps the
                                // Disconnected default set above.
                                switch (queryDeviceResult.DeviceInformation_ext.DeviceInformation.AgentState)
                                {
                                    case 3:
                                        agentState = EPresenceAgent.Ready;
                                        break;
                                    case 0:
                                        agentState = EPresenceAgent.AfterCallWork;
                                        break;
                                    case 2:
                                        agentState = EPresenceAgent.NotReady;
                                        break;
                                    case 4:
                                        agentState = EPresenceAgent.LoggedOut;
                                        break;
                                    case 1:
                                        agentState = EPresenceAgent.Disconnected;
                                        break;
                                }
                                // The group name is read from private data only when a request
                                // exists and its device has the one PBX type tested here. For
                                // every other case agentGroup stays empty and overwrites the
                                // device's previous group below.
                                if ((queryDeviceResult.DeviceInformation_ext.Extensions).HasPrivateData() && request != null && request.device.m_pbxType == EPbxType.E_PABX_TYPE_OM650_7_3)
                                {
                                    byte[] ArrayPrivateData = ((CSTAp2V3.CSTA_extension_types.CSTAPrivateData)queryDeviceResult.DeviceInformation_ext.Extensions.PrivateData.Get(0)).Open.ByteArrayValue;
                                    // Byte 3 gives a length that decides where the description's
                                    // own length byte sits. If ArrayPrivateData[3] is 2, the
                                    // length byte is at index 9 and the text starts at index 10.
                                    // If index 9 holds 5, bytes 10 to 14 are copied.
                                    int LengthTotalExt = ArrayPrivateData[3];
                                    int Length = ArrayPrivateData[LengthTotalExt + 7];
                                    int IndicatorDescription = LengthTotalExt + 8;
                                    byte[] DescriptionArray = new byte[Length];
                                    // A private-data block too short for these offsets makes the
                                    // indexing or Array.Copy throw. The catch logs it, and the
                                    // pending request is then not removed.
                                    Array.Copy(ArrayPrivateData, IndicatorDescription, DescriptionArray, 0, Length);
                                    // Each byte is decoded as ASCII, so bytes above 127 become
                                    // replacement characters in the group name.
                                    agentGroup = Encoding.ASCII.GetString(DescriptionArray);
                                }

                                if (request != null)
                                {
                                    request.device.m_agentState = (int)agentState;
                                    request.device.m_agentGroup = agentGroup;
                                    device = (Device)request.device;
                                }
                            }

                            // This check reads DeviceInformation, not DeviceInformation_ext, and
                            // runs independently of the agent-state block. A reply carrying both
                            // can update one device twice, and the second block sets device last.
                            if (queryDeviceResult.DeviceInformation.IsForward())
                            {
                                int ir;
                                int count = queryDeviceResult.DeviceInformation.Forward.Count;
                                CForwardInfo forwardInfo = new CForwardInfo();
                                // Count holds the total number of forward entries, including types
                                // the switch below ignores.
                                forwardInfo.Count = queryDeviceResult.DeviceInformation.Forward.Count;

                                for (ir = 0; ir < count; ir++)
                                {
                                    // These forwarding-type codes are the CSTAp2V3 ones and differ
                                    // from the codes mapped in the CSTAp3V3 decoder. When a type
                                    // repeats, the later entry wins. Unlisted types are skipped.
                                    switch (queryDeviceResult.DeviceInformation.Forward[ir].ForwardingType)
                                    {
                                        case 4:
                                            forwardInfo.NoAns = queryDeviceResult.DeviceInformation.Forward[ir].ForwardDN;
                                            break;
                                        case 12:
                                            forwardInfo.NoAnsExt = queryDeviceResult.DeviceInformation.Forward[ir].ForwardDN;
                                            break;
                                        case 10:
                                            forwardInfo.NoAnsInt = queryDeviceResult.DeviceInformation.Forward[ir].ForwardDN;
                                            break;
                                        case 2:
                                            forwardInfo.Busy = queryDeviceResult.DeviceInformation.Forward[ir].ForwardDN;
                                            break;
                                        case 8:
                                            forwardInfo.BusyExt = queryDeviceResult.DeviceInformation.Forward[ir].ForwardDN;
                                            break;
                                        case 6:
                                            forwardInfo.BusyInt = queryDeviceResult.DeviceInformation.Forward[ir].ForwardDN;
                                            break;
                                        case 0:
                                            forwardInfo.Imm = queryDeviceResult.DeviceInformation.Forward[ir].ForwardDN;
                                            break;
                                        case 16:
                                            forwardInfo.ImmExt = queryDeviceResult.DeviceInformation.Forward[ir].ForwardDN;
                                            break;
                                        case 14:
                                            forwardInfo.ImmInt = queryDeviceResult.DeviceInformation.Forward[ir].ForwardDN;
                                            break;
                                    }
                                }
                                // The pending request is fetched again by the same invoke id. The
                                // decoder has not removed it yet, so both lookups see the same
                                // entry.
                                CRequestQueue request = findDeviceRequest(InvokeId);
                                if (request != null)
                                {
                                    EPbxType PbxType = request.device.m_pbxType;

                                    // The device's forwarding data is replaced by this new object.
                                    // Types missing from the reply keep CForwardInfo's defaults
                                    // rather than their old values.
                                    request.device.m_forwardInfo = forwardInfo;
                                    device = (Device)request.device;
                                }
                            }
                        }
                        else if (m_pdu.ReturnResult.Result.Result is CSTAp2V3.CSTA_set_feature.SetFeatureResult)
                        {
                            CSTAp2V3.CSTA_set_feature.SetFeatureResult setFeatureResult = (CSTAp2V3.CSTA_set_feature.SetFeatureResult)m_pdu.ReturnResult.Result.Result;
                        }
                    }


                    // Runs for every ReturnResult, with or without a result body, once the
                    // branches finish without throwing. An exception above skips it.
                    removeDeviceRequest(InvokeId);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged with the domain name and stack trace and not rethrown, so
                // the caller only sees whatever device was found before the failure.
                Prironor.Trace.ClTraceEvt.WriteEvt(Resources.APP_ERROR_DOMAIN_MESSAGE, EventLogEntryType.Error, m_domain.Name, ex.Message, ex.Source, ex.StackTrace);
            }
            return device;
        }

        /// <summary>
        /// Handles a CSTAp3V3 ROS PDU and returns the device the result was applied to, or null.
        /// Unlike the CSTAp2V3 decoder, it looks up the device before checking the result type.
        /// System-status, make-call and result-less replies therefore return the device registered
        /// for this invoke id and provider.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Device DecodeCSTAp3returnResult(String providerId, ref CSTAp3V3.Remote_Operations_Generic_ROS_PDUs.ROS m_pdu)
        {
            Device device;
            device = null;
            try
            {
                if (m_pdu.IsReturnResult())
                {
                    int InvokeId = (int)m_pdu.ReturnResult.InvokeId.Present;
                    // This early lookup supplies the return value for branches that do not assign
                    // device themselves.
                    device = Devices.GetByInvIdProviderId(InvokeId, providerId) as Device;

                    if (m_pdu.ReturnResult.HasResult())
                    {
                        if (!(m_pdu.ReturnResult.Result.Result is CSTAp3V3.CSTA_system_status.SystemStatusRes))
                        {
                            // The trace carries only the domain and invoke id, not the result
                            // type. System-status replies are left out, as in the CSTAp2V3
                            // decoder.
                            Prironor.Trace.ClTrace.WriteLine(Resources.APP_RESULT_PDU, m_domain.Name, InvokeId.ToString());
                        }

                        if (m_pdu.ReturnResult.Result.Result is CSTAp3V3.CSTA_monitor_start.MonitorStartResult)
                        {
                            CSTAp3V3.CSTA_monitor_start.MonitorStartResult monitorStartResult = (CSTAp3V3.CSTA_monitor_start.MonitorStartResult)m_pdu.ReturnResult.Result.Result;
                            String crossId = (String)monitorStartResult.crossRefIdentifier().HexStringValue;

                            device = Devices.GetByInvIdProviderId(InvokeId, providerId) as Device;
                            if (device != null)
                            {
                                device.onCSTAp3MonitorStartResult(providerId, monitorStartResult);
                            }
                            // Set even when no device matched, as in the CSTAp2V3 path.
                            m_evtServiceCx.Set();
                        }
                        else if (m_pdu.ReturnResult.Result.Result is CSTAp3V3.CSTA_monitor_stop.MonitorStopResult)
                        {
                            CSTAp3V3.CSTA_monitor_stop.MonitorStopResult monitorStopResult = (CSTAp3V3.CSTA_monitor_stop.MonitorStopResult)m_pdu.ReturnResult.Result.Result;

                            device = Devices.GetByInvIdProviderId(InvokeId, providerId) as Device;
                            if (device != null)
                            {
                                device.m_CrossId = null;
                            }
                        }
                        else if (m_pdu.ReturnResult.Result.Result is CSTAp3V3.CSTA_system_status.SystemStatusRes)
                        {
                            // Counts the reply on the provider. A provider entry that is not a
                            // CGenericProvider makes the increment throw into the catch.
                            CSTAp3V3.CSTA_system_status.SystemStatusRes systemSatusResult = (CSTAp3V3.CSTA_system_status.SystemStatusRes)m_pdu.ReturnResult.Result.Result;
                            (genericProvider[providerId] as CGenericProvider).m_RecvAudit++;
                        }
                        else if (m_pdu.ReturnResult.Result.Result is CSTAp3V3.CSTA_make_call.MakeCallResult)
                        {
                            CSTAp3V3.CSTA_make_call.MakeCallResult makeCallResult = (CSTAp3V3.CSTA_make_call.MakeCallResult)m_pdu.ReturnResult.Result.Result;
                        }
                        else if (m_pdu.ReturnResult.Result.Result is CSTAp3V3.CSTA_consultation_call.ConsultationCallResult)
                        {
                            CSTAp3V3.CSTA_consultation_call.ConsultationCallResult consultationCallResult = (CSTAp3V3.CSTA_consultation_call.ConsultationCallResult)m_pdu.ReturnResult.Result.Result;

                            device = Devices.GetByInvIdProviderId(InvokeId, providerId) as Device;
                            if (device != null)
                            {
                                // The initiated call may carry a call id alone or as part of Both.
                                // The call id is read from whichever is present. Any other choice
                                // leaves m_CCORef unchanged.
                                if (consultationCallResult.InitiatedCall.IsCallID())
                                {
                                    device.m_CCORef = (String)(consultationCallResult.InitiatedCall.callID()).HexStringValue;
                                }
                                else if (consultationCallResult.InitiatedCall.IsBoth())
                                {
                                    device.m_CCORef = (String)(consultationCallResult.InitiatedCall.Both.callID()).HexStringValue;
                                }
                            }
                        }
                        else if (m_pdu.ReturnResult.Result.Result is CSTAp3V3.CSTA_escape_service.EscapeResult)
                        {
                            CSTAp3V3.CSTA_escape_service.EscapeResult escapeResult = (CSTAp3V3.CSTA_escape_service.EscapeResult)m_pdu.ReturnResult.Result.Result;
                            // An escape result with a pending request is treated as a reply to
                            // that device's request. Without one, it is checked as a possible
                            // provider-start reply instead.
                            CRequestQueue request = findDeviceRequest(InvokeId);
                            if (request != null)
                            {
                                device = (Device)request.device;
                                // device becomes the request's device for any escape reply. Only a
                                // request whose action is CSTAp3QueryAgentState passes the result
                                // on to onCSTAp3EscapeResult.
                                if (request.action == EDeviceAction.CSTAp3QueryAgentState)
                                {
                                    if (device != null)
                                    {
                                        device.onCSTAp3EscapeResult(escapeResult);
                                    }
                                }
                            }
                            else if (escapeResult.Extensions.HasPrivateData())
                            {
                                // Only the first private-data element is examined, as raw bytes.
                                byte[] array = ((CSTAp3V3.CSTA_extension_types.CSTAPrivateData)escapeResult.Extensions.PrivateData.Get(0)).String;
                                byte[] StartMessage = { 0x30, 0x82, 0x00, 0x04, 0x25 };
                                // start OK
                                if (CTools.CompareByteArrays(array, StartMessage, 0, 5))
                                {
                                    byte[] result1 = new byte[3];
                                    // After the five-byte prefix matches, two bytes at offset 5
                                    // are compared with result1, a freshly allocated array. Only a
                                    // match there signals m_evtProviderStarted. Any other bytes
                                    // only leave a trace line.
                                    if (CTools.CompareByteArrays(array, result1, 5, 2))
                                    {
                                        Prironor.Trace.ClTrace.WriteLine("[Provider] Envover evt ProviderStarted");
                                        m_evtProviderStarted.Set();
                                    }
                                    else
                                    {
                                        Prironor.Trace.ClTrace.WriteLine("[Provider] No envoi evt ProviderStarted");
                                    }
                                }
                            }
                        }
                        else if (m_pdu.ReturnResult.Result.Result is CSTAp3V3.CSTA_get_forwarding.GetForwardingResult)
                        {
                            CSTAp3V3.CSTA_get_forwarding.GetForwardingResult getForwardingResult = (CSTAp3V3.CSTA_get_forwarding.GetForwardingResult)m_pdu.ReturnResult.Result.Result;
                            int ir;
                            // Count again holds every list entry, including inactive and unmapped
                            // ones.
                            int count = getForwardingResult.ForwardingList.Count;
                            CForwardInfo forwardInfo = new CForwardInfo();
                            forwardInfo.Count = getForwardingResult.ForwardingList.Count;

                            for (ir = 0; ir < count; ir++)
                            {
                                // Only entries with ForwardStatus true are mapped, so an inactive
                                // forwarding leaves its field at the CForwardInfo default.
                                if (getForwardingResult.ForwardingList[ir].ForwardStatus == true)
                                {
                                    // These are the CSTAp3V3 forwarding-type codes. Codes 0 and 9
                                    // both fill Imm, so whichever comes later in the list wins.
                                    // Each target is the DialingNumber of its ForwardDN.
                                    switch (getForwardingResult.ForwardingList[ir].ForwardingType)
                                    {
                                        case 2:
                                            forwardInfo.NoAns = getForwardingResult.ForwardingList[ir].ForwardDN.DeviceIdentifier.DialingNumber;
                                            break;
                                        case 6:
                                            forwardInfo.NoAnsExt = getForwardingResult.ForwardingList[ir].ForwardDN.DeviceIdentifier.DialingNumber;
                                            break;
                                        case 5:
                                            forwardInfo.NoAnsInt = getForwardingResult.ForwardingList[ir].ForwardDN.DeviceIdentifier.DialingNumber;
                                            break;
                                        case 1:
                                            forwardInfo.Busy = getForwardingResult.ForwardingList[ir].ForwardDN.DeviceIdentifier.DialingNumber;
                                            break;
                                        case 4:
                                            forwardInfo.BusyExt = getForwardingResult.ForwardingList[ir].ForwardDN.DeviceIdentifier.DialingNumber;
                                            break;
                                        case 3:
                                            forwardInfo.BusyInt = getForwardingResult.ForwardingList[ir].ForwardDN.DeviceIdentifier.DialingNumber;
                                            break;
                                        case 0:
                                        case 9:
                                            forwardInfo.Imm = getForwardingResult.ForwardingList[ir].ForwardDN.DeviceIdentifier.DialingNumber;
                                            break;
                                        case 8:
                                            forwardInfo.ImmExt = getForwardingResult.ForwardingList[ir].ForwardDN.DeviceIdentifier.DialingNumber;
                                            break;
                                        case 7:
                                            forwardInfo.ImmInt = getForwardingResult.ForwardingList[ir].ForwardDN.DeviceIdentifier.DialingNumber;
                                            break;
                                    }
                                }
                            }
                            // When a request is pending, the returned device is the request's
                            // device rather than the one found by the early lookup.
                            CRequestQueue request = findDeviceRequest(InvokeId);
                            if (request != null)
                            {
                                device = (Device)request.device;
                            }
                        }
                    }
                    // This overload also receives the PDU. It runs for every ReturnResult unless
                    // an exception was thrown above.
                    removeDeviceRequest(InvokeId, m_pdu);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed. The pending request then stays queued and
                // the caller gets the device found so far.
                Prironor.Trace.ClTraceEvt.WriteEvt(Resources.APP_ERROR_DOMAIN_MESSAGE, EventLogEntryType.Error, m_domain.Name, ex.Message, ex.Source, ex.StackTrace);
            }

            // Returns null for non-ReturnResult PDUs, or when neither the early lookup nor a
            // branch found a device.
            return device;
        }

        /// <summary>
        /// Pulls a device number out of a tel URI's phone-context or ext parameter. Null input
        /// returns null. Parameter names are matched case-insensitively, and values keep their
        /// case.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public String ExtractDeviceFromURITel(String telURI)
        {
            if (telURI == null)
            {
                return null;
            }

            // Splitting on ';' separates the number part from its parameters. A later parameter of
            // the same kind overwrites an earlier one.
            String[] URIparameter = telURI.Split(';');
            String[] URIparametersArrayDisplay;
            String tmpDevicePhoneExt = String.Empty;
            String tmpDevicePhoneContext = String.Empty;
            String result;
            // On récupère les paramètre phone-context et ext
            foreach (String URIParam in URIparameter)
            {
                // phone-context is tested first because "phone-context" also contains "ext".
                // Without the else-if, a phone-context parameter would be searched in the ext
                // branch as well.
                if (URIParam.ToLower().IndexOf("phone-context") >= 0)
                {
                    // Both "phone-context=value" and "phone-context:value" are accepted. The name
                    // before the separator must equal phone-context exactly, so a segment that
                    // only contains the text somewhere else is ignored.
                    URIparametersArrayDisplay = URIParam.Split('=');
                    // With a value that itself holds the separator, only the part before the next
                    // separator is kept. "phone-context=a=b" gives "a".
                    if ((URIparametersArrayDisplay.Length > 1) && (URIparametersArrayDisplay[0].ToLower() == "phone-context"))
                    {
                        tmpDevicePhoneContext = URIparametersArrayDisplay[1];
                    }
                    URIparametersArrayDisplay = URIParam.Split(':');
                    if ((URIparametersArrayDisplay.Length > 1) && (URIparametersArrayDisplay[0].ToLower() == "phone-context"))
                    {
                        tmpDevicePhoneContext = URIparametersArrayDisplay[1];
                    }
                }
                else if (URIParam.ToLower().IndexOf("ext") >= 0)
                {

                    // ':' is tried before '='. When both give a name of "ext", the '=' split is
                    // the one kept.
                    URIparametersArrayDisplay = URIParam.Split(':');
                    if ((URIparametersArrayDisplay.Length > 1) && (URIparametersArrayDisplay[0].ToLower() == "ext"))
                    {
                        tmpDevicePhoneExt = URIparametersArrayDisplay[1];
                    }

                    URIparametersArrayDisplay = URIParam.Split('=');
                    if ((URIparametersArrayDisplay.Length > 1) && (URIparametersArrayDisplay[0].ToLower() == "ext"))
                    {
                        tmpDevicePhoneExt = URIparametersArrayDisplay[1];
                    }
                }

            }
            result = String.Empty;
            // The phone-context value wins over the ext value. For example,
            // "tel:123;ext=45;phone-context=6000" gives "6000" and "tel:123;ext=45" gives "45". With
            // neither parameter the result is an empty string; null comes back only for null input.
            if (tmpDevicePhoneContext != String.Empty)
            {
                result = tmpDevicePhoneContext;
            }
            else
            {
                result = tmpDevicePhoneExt;
            }

            return result;
        }

        /// <summary>
        /// Answers a CSTAp3XMLEd3 service PDU. Only a system-status request is handled: the
        /// provider is marked with the CSTAp3MerlinDefinityGeneric subtype and sent a
        /// SystemStatusResponse under the same invokeID. Other service PDUs are ignored.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void DecodeCSTAp3Ed3XmlService(String providerId, long invokeID, ref CSTAp3XMLEd3.PDUS.ServicePDU m_pdu)
        {
            try
            {
                if (m_pdu.IsSystemStatus())
                {
                    // The received status value is cast here, but the reply below does not depend
                    // on it.
                    CSTAp3XMLEd3.GenEd3.Status_ systemStatus = (CSTAp3XMLEd3.GenEd3.Status_)m_pdu.SystemStatus.SystemStatus_;

                    // The response is sent with no fields set, so every status request gets the
                    // same answer.
                    CSTAp3XMLEd3.Ed3.SystemStatusResponse systemStatusResponse = new CSTAp3XMLEd3.Ed3.SystemStatusResponse();

                    // The direct cast throws if the provider entry is not a CProvider. The catch
                    // below logs that, and no response is sent.
                    CProvider provider = (CProvider)genericProvider[providerId];

                    // Locking the provider keeps the subtype change and the send together with
                    // respect to other code that locks the same provider object.
                    lock (provider)
                    {
                        provider.m_ProtocolSubType = EProcoleSubType.CSTAp3MerlinDefinityGeneric;
                        provider.SendRespXmlEd3PDU(invokeID, systemStatusResponse);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged with the domain name and stack trace and not rethrown, so
                // the caller gets no sign that no response went out.
                Prironor.Trace.ClTraceEvt.WriteEvt(Resources.APP_ERROR_DOMAIN_MESSAGE, EventLogEntryType.Error, m_domain.Name, ex.Message, ex.Source, ex.StackTrace);
            }
        }
        #endregion
    }

}
