// Part of the PBX stand-in (see Program.cs): the switch's own call model, free of any protocol.
// Devices are extension numbers; a call holds one connection per device; monitors receive the
// events of the calls their device takes part in. Operations return the events they raise, so the
// caller can send its service result first and the events after it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace PbxCsta
{
    /// <summary>CSTA local connection states, with the numbers of the CSTA enumeration.</summary>
    public enum ConnState { Null = 0, Initiated = 1, Alerting = 2, Connected = 3, Hold = 4, Queued = 5, Fail = 6 }

    public enum EventKind { ServiceInitiated, Originated, Delivered, Established, ConnectionCleared, CallCleared, Held, Retrieved }

    /// <summary>Why an operation was refused.</summary>
    public enum PbxError { None, InvalidDevice, InvalidCall, InvalidState }

    /// <summary>CSTA event causes used by the stand-in.</summary>
    public static class Cause
    {
        public const int NewCall = 22;
        public const int NormalClearing = 48;
    }

    public class Call
    {
        public int Id;
        public string Calling;
        public string Called;
        public readonly List<Connection> Connections = new List<Connection>();

        public Connection Of(string device)
        {
            return Connections.FirstOrDefault(c => c.Device == device);
        }
    }

    public class Connection
    {
        public Call Call;
        public string Device;
        public ConnState State;
    }

    public class Monitor
    {
        public IEventSink Sink;
        public string Device;
        public byte[] CrossRef;
    }

    public class CallEvent
    {
        public EventKind Kind;
        public Call Call;
        /// <summary>The connection the event is about (dropped, held, answered...).</summary>
        public Connection Subject;
        public int Cause;
        /// <summary>Devices whose monitors get the event (the call's devices when it was raised).</summary>
        public string[] Devices;
        /// <summary>Local state of each of those devices when the event was raised.</summary>
        public Dictionary<string, ConnState> States;
        /// <summary>Each of those devices' own connection in the call when the event was raised.</summary>
        public Dictionary<string, Connection> Own;
    }

    /// <summary>Where a monitor's events go (one client connection).</summary>
    public interface IEventSink
    {
        void Send(Monitor monitor, CallEvent evt);
    }

    public class CallModel
    {
        private readonly object m_Lock = new object();
        private readonly List<Monitor> m_Monitors = new List<Monitor>();
        private readonly Dictionary<int, Call> m_Calls = new Dictionary<int, Call>();
        private int m_NextCallId = 0x100;
        private int m_NextCrossRef = 0x1000;

        /// <summary>Delay after which a ringing device answers by itself; 0 or less: never.</summary>
        public int AutoAnswerMs = 1000;

        /// <summary>A device is an extension: 1 to 8 digits.</summary>
        public static bool IsExtension(string device)
        {
            return !string.IsNullOrEmpty(device) && device.Length <= 8 && device.All(char.IsDigit);
        }

        public static byte[] IdBytes(int id)
        {
            return new[] { (byte)(id >> 24), (byte)(id >> 16), (byte)(id >> 8), (byte)id };
        }

        public static int IdOf(byte[] bytes)
        {
            int id = 0;
            if (bytes != null)
                foreach (byte b in bytes)
                    id = (id << 8) | b;
            return id;
        }

        public Monitor StartMonitor(IEventSink sink, string device, out PbxError error)
        {
            error = PbxError.None;
            if (!IsExtension(device))
            {
                error = PbxError.InvalidDevice;
                return null;
            }
            lock (m_Lock)
            {
                Monitor monitor = new Monitor { Sink = sink, Device = device, CrossRef = IdBytes(m_NextCrossRef++) };
                m_Monitors.Add(monitor);
                return monitor;
            }
        }

        public bool StopMonitor(byte[] crossRef)
        {
            lock (m_Lock)
                return m_Monitors.RemoveAll(m => m.CrossRef.SequenceEqual(crossRef ?? new byte[0])) > 0;
        }

        /// <summary>Drops the monitors of a client that went away.</summary>
        public void RemoveSink(IEventSink sink)
        {
            lock (m_Lock)
                m_Monitors.RemoveAll(m => m.Sink == sink);
        }

        private readonly Dictionary<string, bool> m_Lamps = new Dictionary<string, bool>();

        /// <summary>Sets the message-waiting lamp of an extension (set feature msgWaitingOn).</summary>
        public bool SetLamp(string device, bool on, out PbxError error)
        {
            error = IsExtension(device) ? PbxError.None : PbxError.InvalidDevice;
            if (error == PbxError.None)
                lock (m_Lock)
                    m_Lamps[device] = on;
            return error == PbxError.None;
        }

        public int MonitorCount
        {
            get { lock (m_Lock) return m_Monitors.Count; }
        }

        /// <summary>Calls from calling to called: the calling connection stays initiated while the
        /// called one rings (which answers by itself after AutoAnswerMs); both are connected once
        /// the called device answers.</summary>
        public Connection MakeCall(string calling, string called, List<CallEvent> events, out PbxError error)
        {
            error = PbxError.None;
            if (!IsExtension(calling) || !IsExtension(called) || calling == called)
            {
                error = PbxError.InvalidDevice;
                return null;
            }
            Connection from, to;
            lock (m_Lock)
            {
                Call call = new Call { Id = m_NextCallId++, Calling = calling, Called = called };
                from = new Connection { Call = call, Device = calling, State = ConnState.Initiated };
                call.Connections.Add(from);
                m_Calls.Add(call.Id, call);
                events.Add(Raise(EventKind.ServiceInitiated, from, Cause.NewCall));
                events.Add(Raise(EventKind.Originated, from, Cause.NewCall));
                to = new Connection { Call = call, Device = called, State = ConnState.Alerting };
                call.Connections.Add(to);
                events.Add(Raise(EventKind.Delivered, to, Cause.NewCall));
            }
            if (AutoAnswerMs > 0)
            {
                Timer timer = null;
                timer = new Timer(_ =>
                {
                    timer.Dispose();
                    List<CallEvent> later = new List<CallEvent>();
                    PbxError ignored;
                    Answer(to.Call.Id, to.Device, later, out ignored);
                    Dispatch(later);
                }, null, AutoAnswerMs, Timeout.Infinite);
            }
            return from;
        }

        public Connection Answer(int callId, string device, List<CallEvent> events, out PbxError error)
        {
            lock (m_Lock)
            {
                Connection conn = Find(callId, device, out error);
                if (conn == null)
                    return null;
                if (conn.State != ConnState.Alerting)
                {
                    error = PbxError.InvalidState;
                    return null;
                }
                foreach (Connection other in conn.Call.Connections)
                    if (other.State == ConnState.Initiated)
                        other.State = ConnState.Connected;
                conn.State = ConnState.Connected;
                events.Add(Raise(EventKind.Established, conn, Cause.NewCall));
                return conn;
            }
        }

        public Connection Hold(int callId, string device, List<CallEvent> events, out PbxError error)
        {
            return Change(callId, device, ConnState.Connected, ConnState.Hold, EventKind.Held, events, out error);
        }

        public Connection Retrieve(int callId, string device, List<CallEvent> events, out PbxError error)
        {
            return Change(callId, device, ConnState.Hold, ConnState.Connected, EventKind.Retrieved, events, out error);
        }

        /// <summary>Drops one connection; a call left with one party ends: the connection cleared
        /// event goes to every party, then the call cleared event.</summary>
        public Connection ClearConnection(int callId, string device, List<CallEvent> events, out PbxError error)
        {
            lock (m_Lock)
            {
                Connection conn = Find(callId, device, out error);
                if (conn == null)
                    return null;
                Call call = conn.Call;
                bool ends = call.Connections.Count <= 2;
                conn.State = ConnState.Null;
                if (ends)
                    foreach (Connection other in call.Connections)
                        other.State = ConnState.Null;
                // raised before the removal, so the event still goes to the dropped device
                events.Add(Raise(EventKind.ConnectionCleared, conn, Cause.NormalClearing));
                if (ends)
                {
                    events.Add(Raise(EventKind.CallCleared, conn, Cause.NormalClearing));
                    call.Connections.Clear();
                    m_Calls.Remove(call.Id);
                }
                else
                    call.Connections.Remove(conn);
                return conn;
            }
        }

        public Call ClearCall(int callId, List<CallEvent> events, out PbxError error)
        {
            error = PbxError.None;
            lock (m_Lock)
            {
                Call call;
                if (!m_Calls.TryGetValue(callId, out call))
                {
                    error = PbxError.InvalidCall;
                    return null;
                }
                foreach (Connection conn in call.Connections)
                    conn.State = ConnState.Null;
                CallEvent evt = Raise(EventKind.CallCleared, call.Connections.FirstOrDefault() ?? new Connection { Call = call }, Cause.NormalClearing);
                call.Connections.Clear();
                m_Calls.Remove(call.Id);
                events.Add(evt);
                return call;
            }
        }

        public Call[] Calls
        {
            get { lock (m_Lock) return m_Calls.Values.ToArray(); }
        }

        /// <summary>Sends each event to the monitors of the devices it names, in order.</summary>
        public void Dispatch(IEnumerable<CallEvent> events)
        {
            foreach (CallEvent evt in events)
            {
                Monitor[] targets;
                lock (m_Lock)
                    targets = m_Monitors.Where(m => evt.Devices.Contains(m.Device)).ToArray();
                foreach (Monitor monitor in targets)
                {
                    try
                    {
                        monitor.Sink.Send(monitor, evt);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("PBX: event to {0} failed: {1}", monitor.Device, e.Message);
                    }
                }
            }
        }

        private Connection Change(int callId, string device, ConnState from, ConnState to, EventKind kind, List<CallEvent> events, out PbxError error)
        {
            lock (m_Lock)
            {
                Connection conn = Find(callId, device, out error);
                if (conn == null)
                    return null;
                if (conn.State != from)
                {
                    error = PbxError.InvalidState;
                    return null;
                }
                conn.State = to;
                events.Add(Raise(kind, conn, Cause.NewCall));
                return conn;
            }
        }

        private Connection Find(int callId, string device, out PbxError error)
        {
            error = PbxError.None;
            Call call;
            if (!m_Calls.TryGetValue(callId, out call))
            {
                error = PbxError.InvalidCall;
                return null;
            }
            Connection conn = call.Of(device);
            if (conn == null)
                error = PbxError.InvalidDevice;
            return conn;
        }

        private static CallEvent Raise(EventKind kind, Connection subject, int cause)
        {
            Call call = subject.Call;
            List<string> devices = call.Connections.Select(c => c.Device).ToList();
            if (subject.Device != null && !devices.Contains(subject.Device))
                devices.Add(subject.Device);
            return new CallEvent
            {
                Kind = kind,
                Call = call,
                Subject = subject,
                Cause = cause,
                Devices = devices.ToArray(),
                States = devices.ToDictionary(d => d, d => { Connection c = call.Of(d); return c != null ? c.State : ConnState.Null; }),
                Own = devices.ToDictionary(d => d, d => call.Of(d) ?? subject)
            };
        }
    }
}
