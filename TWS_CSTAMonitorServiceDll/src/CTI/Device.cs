using System;
using System.Collections;
using System.Runtime.CompilerServices;

using TWS_Constants;
using TWS_Database;
using TWS_Logger;
using Prironor.Trace;
using Telvirex.TWS.GenericClass;
using Unigone.Asn1RT.Util;

using P2 = CSTAp2V3;

namespace Telvirex.TWS.Server.CTI
{
    /// <summary>
    /// A device of the CTI monitor: one extension of a CSTA link. It asks its provider for the
    /// monitor and the call control (phase II ROS invokes; CSTA-XML requests on XML links) and
    /// keeps the state of its calls from the event reports of the PBX, one CCo per call (key: the
    /// CSTA call id as hex text) holding the device's own connection, which it sends to the event
    /// server after each change.
    /// </summary>
    public partial class Device : CGenericDevice, IGenericDevice
    {
        /// <summary>Invoke id of the device's last monitor start request.</summary>
        public long m_InvId = -1;

        /// <summary>CSTA local connection states (LocalConnectionInfo) of phase II.</summary>
        public const int LciNull = 0, LciInitiated = 1, LciAlerting = 2, LciConnected = 3, LciHold = 4, LciQueued = 5, LciFail = 6;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Device(string szDevice, CDomain domain, EServiceDeviceType deviceType, ref CGenericApplication genericApplication)
            : base(szDevice, domain, deviceType, ref genericApplication)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Device(CContact user, CDevice device, CDomain domain, ref CGenericApplication genericApplication)
            : base(user, device, domain, ref genericApplication)
        {
        }

        private CProvider Provider
        {
            get { return m_provider as CProvider; }
        }

        private CMonitor Monitor
        {
            get { return m_genericApplication != null ? m_genericApplication.m_genericMonitor as CMonitor : null; }
        }

        #region call-state rules

        /// <summary>
        /// State of the device's own connection after a call event. The event's local connection
        /// state decides when the PBX sent one; otherwise the event does: originated gives
        /// initiating; delivered gives ringing (inbound when the device is the alerting one);
        /// established and retrieved give established; held gives hold for the holding device and
        /// leaves the others as they were; connection cleared and call cleared give disconnected;
        /// failed gives disconnected.
        /// </summary>
        public static EConnectionState NextState(string eventName, bool deviceIsSubject, int? localConnectionInfo, EConnectionState current)
        {
            if (localConnectionInfo.HasValue)
            {
                switch (localConnectionInfo.Value)
                {
                    case LciNull: return EConnectionState.CONN_DISCONNECTED;
                    case LciInitiated: return EConnectionState.CONN_INITIATING;
                    case LciAlerting: return EConnectionState.CONN_RINGING;
                    case LciConnected: return EConnectionState.CONN_ESTABLISHED;
                    case LciHold: return EConnectionState.CONN_HOLD;
                    case LciQueued: return EConnectionState.CONN_RINGING;
                    case LciFail: return EConnectionState.CONN_DISCONNECTED;
                }
            }
            switch (eventName)
            {
                case "Originated": return EConnectionState.CONN_INITIATING;
                case "Delivered": return EConnectionState.CONN_RINGING;
                case "Established":
                case "Retrieved": return EConnectionState.CONN_ESTABLISHED;
                case "Held": return deviceIsSubject ? EConnectionState.CONN_HOLD : current;
                case "ConnectionCleared":
                case "CallCleared":
                case "Failed": return EConnectionState.CONN_DISCONNECTED;
            }
            return current;
        }

        /// <summary>State of the call (CCo) from the state of the device's connection.</summary>
        public static ECCoState CCoStateOf(EConnectionState state)
        {
            switch (state)
            {
                case EConnectionState.CONN_INITIATING:
                case EConnectionState.CONN_RINGING: return ECCoState.EState_Initiated;
                case EConnectionState.CONN_ESTABLISHED: return ECCoState.EState_Established;
                case EConnectionState.CONN_HOLD: return ECCoState.EState_Held;
                default: return ECCoState.EState_Idle;
            }
        }

        /// <summary>
        /// Direction of a new connection: inbound when the device is the one alerted (the called
        /// device of a delivered event), outbound otherwise.
        /// </summary>
        public static EConnectionDirection DirectionOf(string eventName, bool deviceIsSubject)
        {
            return eventName == "Delivered" && deviceIsSubject ? EConnectionDirection.CONNECTION_DIRECTION_INBOUND : EConnectionDirection.ECONN_DIRECTION_OUTGOING;
        }

        /// <summary>
        /// Applies one call event to the call of the device and sends the calls to the event
        /// server. A call whose connection becomes disconnected is sent once more in that state
        /// and then forgotten.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CGenericConnection onCallEvent(string eventName, string callId, bool deviceIsSubject, int? localConnectionInfo, string calling, string called)
        {
            if (string.IsNullOrEmpty(callId))
                return null;
            CGenericConnection connection;
            lock (this)
            {
                if (p_genericConnections == null) p_genericConnections = new Hashtable();
                if (p_genericCCos == null) p_genericCCos = new Hashtable();
                connection = (CGenericConnection)p_genericConnections[callId];
                CGenericCCo cco = (CGenericCCo)p_genericCCos[callId];
                if (connection == null)
                {
                    EConnectionState first = NextState(eventName, deviceIsSubject, localConnectionInfo, EConnectionState.UNKNOWN);
                    if (first == EConnectionState.CONN_DISCONNECTED || first == EConnectionState.UNKNOWN)
                        return null;
                    connection = new CGenericConnection(m_domainGuid, m_UserGuid, callId);
                    connection.m_connectionId = callId;
                    connection.m_cstaId = callId;
                    connection.m_ccoId = callId;
                    connection.m_deviceNumber = m_Device;
                    connection.m_domainName = m_domainName;
                    connection.m_connectionDirection = DirectionOf(eventName, deviceIsSubject);
                    p_genericConnections[callId] = connection;
                    cco = new CGenericCCo();
                    cco.m_ccoId = callId;
                    cco.m_ccoType = ECCoType.CCO_NORMAL;
                    cco.m_Connections = new CGenericConnection[] { connection };
                    p_genericCCos[callId] = cco;
                }
                connection.m_lastState = connection.m_currentState;
                connection.m_currentState = NextState(eventName, deviceIsSubject, localConnectionInfo, connection.m_currentState);
                connection.m_eventTimeStamp = DateTime.Now.ToString("o");
                if (cco == null)
                {
                    cco = new CGenericCCo { m_ccoId = callId, m_ccoType = ECCoType.CCO_NORMAL, m_Connections = new CGenericConnection[] { connection } };
                    p_genericCCos[callId] = cco;
                }
                cco.m_ccoState = CCoStateOf(connection.m_currentState);
                cco.m_lastActiveConnexionId = callId;
                if (cco.m_ccoState == ECCoState.EState_Established)
                    p_activeCCoId = callId;
            }
            ClTrace.WriteLine("[{0}] {1} call {2}: {3} ({4} -> {5})", m_Device, eventName, callId, connection.m_currentState, calling, called);
            sendGenericEvent(genericCCos);
            if (connection.m_currentState == EConnectionState.CONN_DISCONNECTED)
            {
                lock (this)
                {
                    p_genericConnections.Remove(callId);
                    p_genericCCos.Remove(callId);
                    if (p_activeCCoId == callId)
                        p_activeCCoId = null;
                }
            }
            return connection;
        }

        #endregion

        #region monitor

        /// <summary>
        /// Asks the PBX to monitor the device. The answer (monitor cross reference) is paired with
        /// the device by the invoke id kept in m_InvId.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void StartMonitor(bool allwaysSend)
        {
            CProvider provider = Provider;
            if (provider == null)
            {
                m_LastError = EServerError.DEVICE_PROVIDERERROR_NOPROVIDER;
                return;
            }
            m_CrossId = null;
            m_InvId = provider.getNextInvId();
            switch (provider.CstaPhase)
            {
                case 0:
                    {
                        CSTAp3XMLEd3.Ed3.MonitorStart monitorStart = new CSTAp3XMLEd3.Ed3.MonitorStart();
                        monitorStart.MonitorObject.Choice.DeviceObject.Number = m_Device;
                        m_InvId = provider.SendXmlEd3PDU(monitorStart);
                        break;
                    }
                case 1:
                    {
                        CSTAp1V3.CSTA_monitor_start.MonitorStartArgument argument = new CSTAp1V3.CSTA_monitor_start.MonitorStartArgument();
                        argument.MonitorObject.Device.DialingNumber = m_Device;
                        CSTAp1V3.Remote_Operations_Generic_ROS_PDUs.ROS ros = new CSTAp1V3.Remote_Operations_Generic_ROS_PDUs.ROS();
                        ros.Invoke.InvokeId.Present = m_InvId;
                        ros.Invoke.Opcode.Local = 71;
                        ros.Invoke.Argument = argument;
                        provider.SendPDU(ros);
                        break;
                    }
                default:
                    {
                        P2.CSTA_monitor_start.MonitorStartArgument argument = new P2.CSTA_monitor_start.MonitorStartArgument();
                        argument.MonitorObject.Device.DialingNumber = m_Device;
                        provider.SendPDU(Invoke(71, argument, m_InvId));
                        break;
                    }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void StartMonitorOnly(bool allwaysSend)
        {
            StartMonitor(allwaysSend);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void StopMonitor()
        {
            CProvider provider = Provider;
            if (provider == null || m_CrossId == null)
                return;
            if (provider.CstaPhase == 2)
            {
                P2.CSTA_monitor_stop.MonitorStopArgument argument = new P2.CSTA_monitor_stop.MonitorStopArgument();
                argument.CrossRefIdentifier = ByteArray.HexStringToByteArray(m_CrossId);
                provider.SendPDU(Invoke(73, argument, provider.getNextInvId()));
            }
            m_CrossId = null;
        }

        /// <summary>
        /// The PBX accepted the monitor: the device keeps the cross reference, has no error any
        /// more, tells its clients so and sends them its calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void onMonitorStarted(string providerId, string crossId)
        {
            m_CrossId = crossId;
            m_LastError = EServerError.ESE_ErrorNone;
            ClTrace.WriteLine("[{0}] monitor started on {1}, cross reference {2}", m_Device, providerId, crossId);
            WebClientSendServerErrorEvent(m_LastError);
            sendGenericEvent(genericCCos);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void onCSTAp2MonitorStartResult(string providerId, P2.CSTA_monitor_start.MonitorStartResult result)
        {
            onMonitorStarted(providerId, result.crossRefIdentifier().HexStringValue);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void onCSTAp3MonitorStartResult(string providerId, CSTAp3V3.CSTA_monitor_start.MonitorStartResult result)
        {
            onMonitorStarted(providerId, result.crossRefIdentifier().HexStringValue);
        }

        /// <summary>
        /// A request of the device was refused: a refused monitor start leaves the device not
        /// monitored (DeviceNotRegistered).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void onRequestRefused(long invokeId, EDeviceAction action)
        {
            if (invokeId == m_InvId && m_CrossId == null)
            {
                m_LastError = EServerError.DeviceNotRegistered;
                WebClientSendServerErrorEvent(m_LastError);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void onCSTAp3EscapeResult(CSTAp3V3.CSTA_escape_service.EscapeResult escapeResult)
        {
            ClTrace.WriteLine("[{0}] escape result {1}", m_Device, escapeResult);
        }

        #endregion

        #region call control

        private static P2.Remote_Operations_Generic_ROS_PDUs.ROS Invoke(int opcode, Unigone.Asn1RT.Type.Asn1Type argument, long invokeId)
        {
            P2.Remote_Operations_Generic_ROS_PDUs.ROS ros = new P2.Remote_Operations_Generic_ROS_PDUs.ROS();
            ros.Invoke.InvokeId.Present = invokeId;
            ros.Invoke.Opcode.Local = opcode;
            ros.Invoke.Argument = argument;
            return ros;
        }

        private P2.CSTA_call_connection_identifiers.ConnectionID ConnectionOf(string szCall)
        {
            P2.CSTA_call_connection_identifiers.ConnectionID id = new P2.CSTA_call_connection_identifiers.ConnectionID();
            id.Call = ByteArray.HexStringToByteArray(szCall);
            id.Device.StaticID.DialingNumber = m_Device;
            return id;
        }

        /// <summary>
        /// Sends one phase II request of the device; EE_Fail when the device has no connected
        /// link. The request is remembered by the monitor until its answer.
        /// </summary>
        private EError Request(int opcode, Unigone.Asn1RT.Type.Asn1Type argument, EDeviceAction action)
        {
            CProvider provider = Provider;
            if (provider == null || !provider.m_Connected)
                return EError.EE_Fail;
            long invokeId = provider.getNextInvId();
            CMonitor monitor = Monitor;
            if (monitor != null)
                monitor.addDeviceRequest(invokeId, this, action);
            return provider.SendPDU(Invoke(opcode, argument, invokeId)) > 0 ? EError.EE_Ok : EError.EE_Fail;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override EError MakeCall(string szTo)
        {
            if (string.IsNullOrEmpty(szTo))
                return EError.EE_MakeCallBadNumber;
            CProvider provider = Provider;
            if (provider != null && provider.CstaPhase == 0)
            {
                CSTAp3XMLEd3.Ed3.MakeCall makeCall = new CSTAp3XMLEd3.Ed3.MakeCall();
                makeCall.CallingDevice.Number = m_Device;
                makeCall.CalledDirectoryNumber.Number = szTo;
                return provider.SendXmlEd3PDU(makeCall) > 0 ? EError.EE_Ok : EError.EE_Fail;
            }
            P2.CSTA_make_call.MakeCallArgument argument = new P2.CSTA_make_call.MakeCallArgument();
            argument.CallingDevice.DialingNumber = m_Device;
            argument.CalledDirectoryNumber.DeviceIdentifier.DeviceIdentifier.DialingNumber = szTo;
            return Request(10, argument, EDeviceAction.DEVICE_CMD_ACTION_MAKE_CALL);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override EError OpenMakeCall(string szTo)
        {
            return MakeCall(szTo);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override EError ClearConnection(string szCall)
        {
            if (getGenericConnectionSafe(szCall) == null)
                return EError.EE_BadParameter;
            P2.CSTA_clear_connection.ClearConnectionArgument argument = new P2.CSTA_clear_connection.ClearConnectionArgument();
            argument.ConnectionToBeCleared = ConnectionOf(szCall);
            return Request(5, argument, EDeviceAction.CLEARCONNECTION);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override EError ClearConnectionActive()
        {
            string call = ActiveCallId();
            return call == null ? EError.EE_BadParameter : ClearConnection(call);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override EError AnswerCall(string szCall)
        {
            if (getGenericConnectionSafe(szCall) == null)
                return EError.EE_BadParameter;
            P2.CSTA_answer_call.AnswerCallArgument argument = new P2.CSTA_answer_call.AnswerCallArgument();
            argument.CallToBeAnswered = ConnectionOf(szCall);
            return Request(2, argument, EDeviceAction.ANSWERCALL);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override EError HoldCall(string szCall)
        {
            if (getGenericConnectionSafe(szCall) == null)
                return EError.EE_BadParameter;
            P2.CSTA_hold_call.HoldCallArgument argument = new P2.CSTA_hold_call.HoldCallArgument();
            argument.CallToBeHeld = ConnectionOf(szCall);
            return Request(9, argument, EDeviceAction.HOLDCALL);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override EError HoldCallActive()
        {
            string call = ActiveCallId();
            return call == null ? EError.EE_BadParameter : HoldCall(call);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override EError RetrieveCall(string szCall)
        {
            if (getGenericConnectionSafe(szCall) == null)
                return EError.EE_BadParameter;
            P2.CSTA_retrieve_call.RetrieveCallArgument argument = new P2.CSTA_retrieve_call.RetrieveCallArgument();
            argument.CallToBeRetrieved = ConnectionOf(szCall);
            return Request(14, argument, EDeviceAction.DEVICE_CMD_ACTION_RETRIEVE);
        }

        /// <summary>Retrieves the device's held call.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override EError RetrieveCallHeld()
        {
            if (p_genericCCos != null)
                foreach (CGenericCCo cco in p_genericCCos.Values)
                    if (cco.m_ccoState == ECCoState.EState_Held)
                        return RetrieveCall(cco.m_ccoId);
            return EError.EE_BadParameter;
        }

        /// <summary>Sets the device's message-waiting lamp (set feature msgWaitingOn).</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override EError SetMessageLight(bool bState)
        {
            P2.CSTA_set_feature.SetFeatureArgument argument = new P2.CSTA_set_feature.SetFeatureArgument();
            argument.Device.DialingNumber = m_Device;
            argument.Feature.MsgWaitingOn = bState;
            return Request(15, argument, EDeviceAction.NONE);
        }

        private CGenericConnection getGenericConnectionSafe(string szCall)
        {
            return p_genericConnections == null || szCall == null ? null : getGenericConnection(szCall);
        }

        /// <summary>The call of the device's active connection, else its only call.</summary>
        private string ActiveCallId()
        {
            if (p_genericCCos == null || p_genericCCos.Count == 0)
                return null;
            CGenericCCo cco = getGenericActiveCco();
            if (cco != null)
                return cco.m_ccoId;
            foreach (CGenericCCo any in p_genericCCos.Values)
                return any.m_ccoId;
            return null;
        }

        #endregion

        #region event reports

        private bool IsMe(P2.CSTA_device_identifiers.ExtendedDeviceID id)
        {
            return id != null && id.IsDeviceIdentifier() && id.DeviceIdentifier.DialingNumber == m_Device;
        }

        private static string NumberOf(P2.CSTA_device_identifiers.ExtendedDeviceID id)
        {
            return id != null && id.IsDeviceIdentifier() ? id.DeviceIdentifier.DialingNumber : null;
        }

        private static string CallOf(P2.CSTA_call_connection_identifiers.ConnectionID id)
        {
            return id != null && id.HasCall() ? ByteArray.ByteArrayToHexString(id.Call, "", -1) : null;
        }

        /// <summary>A phase II event report for this device (its monitor cross reference).</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void onCSTAp2EventReportArgument(P2.CSTA_event_report_definitions.CSTAEventReportArgument report)
        {
            if (!report.EventSpecificInfo.IsCallEvent())
                return;
            P2.CSTA_event_report_definitions.CallEvent ce = report.EventSpecificInfo.CallEvent;
            if (ce.IsOriginatedEvent())
            {
                P2.CSTA_originated_event.OriginatedEvent e = ce.OriginatedEvent;
                onCallEvent("Originated", CallOf(e.OriginatedConnection), true, e.HasLocalConnectionInfo() ? (int?)e.LocalConnectionInfo : null, m_Device, NumberOf(e.CalledDevice.DeviceIdentifier));
            }
            else if (ce.IsDeliveredEvent())
            {
                P2.CSTA_delivered_event.DeliveredEvent e = ce.DeliveredEvent;
                onCallEvent("Delivered", CallOf(e.Connection), IsMe(e.AlertingDevice.DeviceIdentifier), e.HasLocalConnectionInfo() ? (int?)e.LocalConnectionInfo : null, NumberOf(e.CallingDevice.DeviceIdentifier), NumberOf(e.CalledDevice.DeviceIdentifier));
            }
            else if (ce.IsEstablishedEvent())
            {
                P2.CSTA_established_event.EstablishedEvent e = ce.EstablishedEvent;
                onCallEvent("Established", CallOf(e.EstablishedConnection), IsMe(e.AnsweringDevice.DeviceIdentifier), e.HasLocalConnectionInfo() ? (int?)e.LocalConnectionInfo : null, NumberOf(e.CallingDevice.DeviceIdentifier), NumberOf(e.CalledDevice.DeviceIdentifier));
            }
            else if (ce.IsHeldEvent())
            {
                P2.CSTA_held_event.HeldEvent e = ce.HeldEvent;
                onCallEvent("Held", CallOf(e.HeldConnection), IsMe(e.HoldingDevice.DeviceIdentifier), e.HasLocalConnectionInfo() ? (int?)e.LocalConnectionInfo : null, null, null);
            }
            else if (ce.IsRetrievedEvent())
            {
                P2.CSTA_retrieved_event.RetrievedEvent e = ce.RetrievedEvent;
                onCallEvent("Retrieved", CallOf(e.RetrievedConnection), true, e.HasLocalConnectionInfo() ? (int?)e.LocalConnectionInfo : null, null, null);
            }
            else if (ce.IsConnectionClearedEvent())
            {
                P2.CSTA_connection_cleared_event.ConnectionClearedEvent e = ce.ConnectionClearedEvent;
                onCallEvent("ConnectionCleared", CallOf(e.DroppedConnection), IsMe(e.ReleasingDevice.DeviceIdentifier), null, null, null);
            }
            else if (ce.IsCallClearedEvent())
            {
                P2.CSTA_call_cleared_event.CallClearedEvent e = ce.CallClearedEvent;
                onCallEvent("CallCleared", CallOf(e.ClearedCall), true, null, null, null);
            }
            else if (ce.IsFailedEvent())
            {
                P2.CSTA_failed_event.FailedEvent e = ce.FailedEvent;
                onCallEvent("Failed", CallOf(e.FailedConnection), true, null, null, null);
            }
        }

        /// <summary>A phase I event report: traced only.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void onCSTAp1EventReportArgument(CSTAp1V3.CSTA_event_report_definitions.CSTAEventReportArgument report)
        {
            ClTrace.WriteLine("[{0}] phase I event {1}", m_Device, report);
        }

        /// <summary>
        /// A CSTA-XML Ed3 event for this device (XML links, HTTP phones, FreeSWITCH).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void onCSTAp3Ed3XmlEventReportArgument(CSTAp3XMLEd3.PDUS.EventPDU ev)
        {
            if (ev.IsOriginatedEvent())
                onCallEvent("Originated", ev.OriginatedEvent.OriginatedConnection.Choice.Sequence.CallID, true, null, m_Device, null);
            else if (ev.IsDeliveredEvent())
                onCallEvent("Delivered", ev.DeliveredEvent.Connection.Choice.Sequence.CallID, ev.DeliveredEvent.AlertingDevice.Choice.DeviceIdentifier.Number == m_Device, null, ev.DeliveredEvent.CallingDevice.Choice.DeviceIdentifier.Number, ev.DeliveredEvent.CalledDevice.Choice.DeviceIdentifier.Number);
            else if (ev.IsEstablishedEvent())
                onCallEvent("Established", ev.EstablishedEvent.EstablishedConnection.Choice.Sequence.CallID, true, null, null, null);
            else if (ev.IsHeldEvent())
                onCallEvent("Held", ev.HeldEvent.HeldConnection.Choice.Sequence.CallID, true, null, null, null);
            else if (ev.IsRetrievedEvent())
                onCallEvent("Retrieved", ev.RetrievedEvent.RetrievedConnection.Choice.Sequence.CallID, true, null, null, null);
            else if (ev.IsConnectionClearedEvent())
                onCallEvent("ConnectionCleared", ev.ConnectionClearedEvent.DroppedConnection.Choice.Sequence.CallID, true, null, null, null);
        }

        /// <summary>A CSTA-XML Ed4 event: traced only.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void onCSTAp3Ed4XmlEventReportArgument(CSTAp3XMLEd4.PDUS.EventPDU ev)
        {
            ClTrace.WriteLine("[{0}] Ed4 event {1}", m_Device, ev);
        }

        #endregion
    }
}
