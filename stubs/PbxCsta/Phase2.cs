// Part of the PBX stand-in (see Program.cs): CSTA phase II (ROS over the stand-in BER form of
// stubs/CSTAp2V3). Turns the invokes of a client into call-model operations, answers them with
// ReturnResult / ReturnError, and writes the call-model events as EventReport invokes.
using System;
using System.Collections.Generic;
using System.Reflection;
using CSTAp2V3.CSTA_call_connection_identifiers;
using CSTAp2V3.CSTA_device_identifiers;
using CSTAp2V3.CSTA_error_definition;
using CSTAp2V3.CSTA_event_report_definitions;
using CSTAp2V3.Remote_Operations_Generic_ROS_PDUs;
using Unigone.Asn1RT.Type;

namespace PbxCsta
{
    public static class Phase2
    {
        // ROS operation codes of CSTA phase II
        public const int OpAnswerCall = 2;
        public const int OpClearCall = 4;
        public const int OpClearConnection = 5;
        public const int OpHoldCall = 9;
        public const int OpMakeCall = 10;
        public const int OpRetrieveCall = 14;
        public const int OpSetFeature = 15;
        public const int OpEventReport = 21;
        public const int OpSystemStatus = 52;
        /// <summary>The code the monitor service's audit sends its system status request under.</summary>
        public const int OpSystemStatusAudit = 211;
        public const int OpMonitorStart = 71;
        public const int OpMonitorStop = 73;

        // UniversalFailure values
        private const int OperationalGeneric = 1;
        private const int OperationalInvalidDevice = 12;
        private const int OperationalInvalidConnection = 13;
        private const int StateInvalidObjectState = 2;

        /// <summary>Handles one invoke of the client; returns the answer to send and, in events,
        /// the events to send after it.</summary>
        public static ROS Handle(ROS.InvokeType invoke, IEventSink sink, CallModel model, List<CallEvent> events)
        {
            long invokeId = invoke.InvokeId.Present;
            int opcode = invoke.Opcode.Local;
            Asn1Type arg = invoke.Argument;
            string argName = arg != null ? arg.GetType().Name : "";
            PbxError error = PbxError.None;
            Asn1Type result;

            if (arg is CSTAp2V3.CSTA_monitor_start.MonitorStartArgument || opcode == OpMonitorStart)
            {
                CSTAp2V3.CSTA_monitor_start.MonitorStartArgument ms = arg as CSTAp2V3.CSTA_monitor_start.MonitorStartArgument;
                string device = ms != null ? DeviceOf(ms.MonitorObject.Device) : null;
                Monitor monitor = model.StartMonitor(sink, device, out error);
                Console.WriteLine("PBX: monitor start {0} -> {1}", device, monitor != null ? Hex(monitor.CrossRef) : error.ToString());
                result = monitor == null ? null : new CSTAp2V3.CSTA_monitor_start.MonitorStartResult { CrossRefIdentifier = monitor.CrossRef };
            }
            else if (arg is CSTAp2V3.CSTA_monitor_stop.MonitorStopArgument || opcode == OpMonitorStop)
            {
                CSTAp2V3.CSTA_monitor_stop.MonitorStopArgument ms = arg as CSTAp2V3.CSTA_monitor_stop.MonitorStopArgument;
                if (ms == null || !model.StopMonitor(ms.CrossRefIdentifier))
                    error = PbxError.InvalidDevice;
                result = new CSTAp2V3.CSTA_monitor_stop.MonitorStopResult();
            }
            else if (arg is CSTAp2V3.CSTA_make_call.MakeCallArgument || opcode == OpMakeCall)
            {
                CSTAp2V3.CSTA_make_call.MakeCallArgument mc = arg as CSTAp2V3.CSTA_make_call.MakeCallArgument;
                string calling = mc != null ? DeviceOf(mc.CallingDevice) : null;
                string called = mc != null ? CalledOf(mc.CalledDirectoryNumber) : null;
                Connection conn = model.MakeCall(calling, called, events, out error);
                Console.WriteLine("PBX: make call {0} -> {1}: {2}", calling, called, conn != null ? "call " + conn.Call.Id : error.ToString());
                result = conn == null ? null : new CSTAp2V3.CSTA_make_call.MakeCallResult { InitiatedCall = ConnectionOf(conn) };
            }
            else if (arg is CSTAp2V3.CSTA_answer_call.AnswerCallArgument || opcode == OpAnswerCall)
            {
                ConnectionID c = arg is CSTAp2V3.CSTA_answer_call.AnswerCallArgument ? ((CSTAp2V3.CSTA_answer_call.AnswerCallArgument)arg).CallToBeAnswered : null;
                model.Answer(CallIdOf(c), DeviceOf(c), events, out error);
                result = new CSTAp2V3.CSTA_answer_call.AnswerCallResult();
            }
            else if (arg is CSTAp2V3.CSTA_clear_connection.ClearConnectionArgument || opcode == OpClearConnection)
            {
                ConnectionID c = arg is CSTAp2V3.CSTA_clear_connection.ClearConnectionArgument ? ((CSTAp2V3.CSTA_clear_connection.ClearConnectionArgument)arg).ConnectionToBeCleared : null;
                model.ClearConnection(CallIdOf(c), DeviceOf(c), events, out error);
                result = new CSTAp2V3.CSTA_clear_connection.ClearConnectionResult();
            }
            else if (argName == "ClearCallArgument" || opcode == OpClearCall)
            {
                ConnectionID c = Member(arg, "CallToBeCleared") as ConnectionID;
                model.ClearCall(CallIdOf(c), events, out error);
                result = NewResult("CSTAp2V3.CSTA_clear_call.ClearCallResult");
            }
            else if (arg is CSTAp2V3.CSTA_hold_call.HoldCallArgument || opcode == OpHoldCall)
            {
                ConnectionID c = arg is CSTAp2V3.CSTA_hold_call.HoldCallArgument ? ((CSTAp2V3.CSTA_hold_call.HoldCallArgument)arg).CallToBeHeld : null;
                model.Hold(CallIdOf(c), DeviceOf(c), events, out error);
                result = new CSTAp2V3.CSTA_hold_call.HoldCallResult();
            }
            else if (arg is CSTAp2V3.CSTA_retrieve_call.RetrieveCallArgument || opcode == OpRetrieveCall)
            {
                ConnectionID c = arg is CSTAp2V3.CSTA_retrieve_call.RetrieveCallArgument ? ((CSTAp2V3.CSTA_retrieve_call.RetrieveCallArgument)arg).CallToBeRetrieved : null;
                model.Retrieve(CallIdOf(c), DeviceOf(c), events, out error);
                result = new CSTAp2V3.CSTA_retrieve_call.RetrieveCallResult();
            }
            else if (arg is CSTAp2V3.CSTA_set_feature.SetFeatureArgument || opcode == OpSetFeature)
            {
                // only the message-waiting lamp is served
                CSTAp2V3.CSTA_set_feature.SetFeatureArgument sf = arg as CSTAp2V3.CSTA_set_feature.SetFeatureArgument;
                string device = sf != null ? DeviceOf(sf.Device) : null;
                if (sf == null || !sf.Feature.IsMsgWaitingOn() || !model.SetLamp(device, sf.Feature.MsgWaitingOn, out error))
                    error = PbxError.InvalidDevice;
                else
                    Console.WriteLine("PBX: lamp {0} {1}", device, sf.Feature.MsgWaitingOn ? "on" : "off");
                result = new CSTAp2V3.CSTA_set_feature.SetFeatureResult();
            }
            else if (argName.StartsWith("SystemStatus") || opcode == OpSystemStatus || opcode == OpSystemStatusAudit)
            {
                // the monitor's audit: any system status request is answered "normal"
                Console.WriteLine("PBX: system status (audit), opcode {0}", opcode);
                result = new CSTAp2V3.CSTA_system_status.SystemStatusResult();
            }
            else
            {
                Console.WriteLine("PBX: operation {0} ({1}) not served", opcode, argName);
                return Error(invokeId, new UniversalFailure { OperationalErrors = OperationalGeneric });
            }

            if (error != PbxError.None || result == null)
            {
                UniversalFailure failure = new UniversalFailure();
                if (error == PbxError.InvalidState)
                    failure.StateErrors = StateInvalidObjectState;
                else if (error == PbxError.InvalidCall)
                    failure.OperationalErrors = OperationalInvalidConnection;
                else
                    failure.OperationalErrors = OperationalInvalidDevice;
                events.Clear();
                return Error(invokeId, failure);
            }
            ROS answer = new ROS();
            answer.ReturnResult.InvokeId.Present = invokeId;
            answer.ReturnResult.Result.Opcode.Local = opcode;
            answer.ReturnResult.Result.Result = result;
            return answer;
        }

        /// <summary>The EventReport invoke that carries an event to one monitor.</summary>
        public static ROS EventReport(long invokeId, Monitor monitor, CallEvent evt)
        {
            CSTAEventReportArgument report = new CSTAEventReportArgument();
            report.CrossRefIdentifier = monitor.CrossRef;
            FillCallEvent(report.EventSpecificInfo.CallEvent, monitor, evt);
            ROS ros = new ROS();
            ros.Invoke.InvokeId.Present = invokeId;
            ros.Invoke.Opcode.Local = OpEventReport;
            ros.Invoke.Argument = report;
            return ros;
        }

        private static void FillCallEvent(CSTAp2V3.CSTA_event_report_definitions.CallEvent choice, Monitor monitor, CallEvent evt)
        {
            ConnState local;
            if (!evt.States.TryGetValue(monitor.Device, out local))
                local = ConnState.Null;
            ConnectionID subject = ConnectionOf(evt.Subject);
            // delivered and established carry the receiving device's own connection
            Connection ownConnection;
            ConnectionID own = evt.Own.TryGetValue(monitor.Device, out ownConnection) ? ConnectionOf(ownConnection) : subject;
            switch (evt.Kind)
            {
                case EventKind.ServiceInitiated:
                    choice.ServiceInitiatedEvent = new CSTAp2V3.CSTA_service_initiated_event.ServiceInitiatedEvent
                    {
                        InitiatedConnection = subject, LocalConnectionInfo = (int)local, Cause = evt.Cause
                    };
                    break;
                case EventKind.Originated:
                    CSTAp2V3.CSTA_originated_event.OriginatedEvent originated = new CSTAp2V3.CSTA_originated_event.OriginatedEvent
                    {
                        OriginatedConnection = subject, LocalConnectionInfo = (int)local, Cause = evt.Cause
                    };
                    Number(originated.OriginatingDevice.DeviceIdentifier, evt.Subject.Device);
                    Number(originated.CallingDevice.DeviceIdentifier, evt.Call.Calling);
                    Number(originated.CalledDevice.DeviceIdentifier, evt.Call.Called);
                    choice.OriginatedEvent = originated;
                    break;
                case EventKind.Delivered:
                    CSTAp2V3.CSTA_delivered_event.DeliveredEvent delivered = new CSTAp2V3.CSTA_delivered_event.DeliveredEvent
                    {
                        Connection = own, LocalConnectionInfo = (int)local, Cause = evt.Cause
                    };
                    Number(delivered.AlertingDevice.DeviceIdentifier, evt.Subject.Device);
                    Number(delivered.CallingDevice.DeviceIdentifier, evt.Call.Calling);
                    Number(delivered.CalledDevice.DeviceIdentifier, evt.Call.Called);
                    choice.DeliveredEvent = delivered;
                    break;
                case EventKind.Established:
                    CSTAp2V3.CSTA_established_event.EstablishedEvent established = new CSTAp2V3.CSTA_established_event.EstablishedEvent
                    {
                        EstablishedConnection = own, LocalConnectionInfo = (int)local, Cause = evt.Cause
                    };
                    Number(established.AnsweringDevice.DeviceIdentifier, evt.Subject.Device);
                    Number(established.CallingDevice.DeviceIdentifier, evt.Call.Calling);
                    Number(established.CalledDevice.DeviceIdentifier, evt.Call.Called);
                    choice.EstablishedEvent = established;
                    break;
                case EventKind.ConnectionCleared:
                    CSTAp2V3.CSTA_connection_cleared_event.ConnectionClearedEvent cleared = new CSTAp2V3.CSTA_connection_cleared_event.ConnectionClearedEvent
                    {
                        DroppedConnection = subject, LocalConnectionInfo = (int)local, Cause = evt.Cause
                    };
                    Number(cleared.ReleasingDevice.DeviceIdentifier, evt.Subject.Device);
                    choice.ConnectionClearedEvent = cleared;
                    break;
                case EventKind.CallCleared:
                    ConnectionID call = new ConnectionID { Call = CallModel.IdBytes(evt.Call.Id) };
                    choice.CallClearedEvent = new CSTAp2V3.CSTA_call_cleared_event.CallClearedEvent { ClearedCall = call, Cause = evt.Cause };
                    break;
                case EventKind.Held:
                    CSTAp2V3.CSTA_held_event.HeldEvent held = new CSTAp2V3.CSTA_held_event.HeldEvent
                    {
                        HeldConnection = subject, LocalConnectionInfo = (int)local, Cause = evt.Cause
                    };
                    Number(held.HoldingDevice.DeviceIdentifier, evt.Subject.Device);
                    choice.HeldEvent = held;
                    break;
                case EventKind.Retrieved:
                    CSTAp2V3.CSTA_retrieved_event.RetrievedEvent retrieved = new CSTAp2V3.CSTA_retrieved_event.RetrievedEvent
                    {
                        RetrievedConnection = subject, LocalConnectionInfo = (int)local, Cause = evt.Cause
                    };
                    Number(retrieved.RetrievingDevice.DeviceIdentifier, evt.Subject.Device);
                    choice.RetrievedEvent = retrieved;
                    break;
            }
        }

        private static ROS Error(long invokeId, UniversalFailure failure)
        {
            ROS answer = new ROS();
            answer.ReturnError.InvokeId.Present = invokeId;
            answer.ReturnError.Parameter = failure;
            return answer;
        }

        // ----- identifiers: extensions are written as dialing numbers, and read in any form

        public static ConnectionID ConnectionOf(Connection conn)
        {
            ConnectionID id = new ConnectionID { Call = CallModel.IdBytes(conn.Call.Id) };
            if (conn.Device != null)
                id.Device.StaticID.DialingNumber = conn.Device;
            return id;
        }

        private static void Number(ExtendedDeviceID id, string number)
        {
            id.DeviceIdentifier.DialingNumber = number;
        }

        public static int CallIdOf(ConnectionID c)
        {
            return c != null && c.HasCall() ? CallModel.IdOf(c.Call) : -1;
        }

        public static string DeviceOf(ConnectionID c)
        {
            if (c == null || !c.HasDevice())
                return null;
            return c.Device.IsStaticID() ? DeviceOf(c.Device.StaticID) : null;
        }

        public static string DeviceOf(DeviceID d)
        {
            if (d == null)
                return null;
            if (d.IsDialingNumber())
                return d.DialingNumber;
            return d.IsDeviceNumber() ? Convert.ToString(d.DeviceNumber) : null;
        }

        private static string CalledOf(CalledDeviceID d)
        {
            if (d == null || !d.IsDeviceIdentifier())
                return null;
            ExtendedDeviceID e = d.DeviceIdentifier;
            if (e.IsDeviceIdentifier())
                return e.DeviceIdentifier.IsDialingNumber() ? e.DeviceIdentifier.DialingNumber : Convert.ToString(e.DeviceIdentifier.DeviceNumber);
            if (e.IsImplicitPrivate())
                return e.ImplicitPrivate;
            if (e.IsImplicitPublic())
                return e.ImplicitPublic;
            return null;
        }

        // ----- members the stand-in CSTA classes may lack (read and made by name)

        private static object Member(Asn1Type value, string name)
        {
            PropertyInfo property = value == null ? null : value.GetType().GetProperty(name);
            return property != null ? property.GetValue(value, null) : null;
        }

        private static Asn1Type NewResult(string typeName)
        {
            System.Type type = typeof(ROS).Assembly.GetType(typeName);
            return type != null ? (Asn1Type)Activator.CreateInstance(type) : new CSTAp2V3.CSTA_clear_connection.ClearConnectionResult();
        }

        public static string Hex(byte[] data)
        {
            return data == null ? "" : BitConverter.ToString(data).Replace("-", "");
        }
    }
}
