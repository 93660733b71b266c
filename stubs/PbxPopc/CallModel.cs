// Part of the POPC PBX stand-in (see Program.cs): the switch's small in-memory call model. Devices
// are the extensions whose service connection a link opened; a call joins a caller and a callee
// (monitored or not) under one CCo reference; every change is sent as TelCom events to the
// monitored parties.
using System;
using System.Collections.Generic;
using System.Threading;

namespace PbxPopc
{
    public class CallModel
    {
        public class PbxCall
        {
            public long RefCCO;
            public string Caller;
            public string Callee;
            public bool Answered;
            /// <summary>The party that holds the call; null while it is not held.</summary>
            public string Holder;
        }

        /// <summary>Delay before a called device answers by itself; 0 means never.</summary>
        public int AutoAnswerMs = 1000;

        private readonly object m_Lock = new object();
        private readonly Dictionary<string, PbxSession> m_Devices = new Dictionary<string, PbxSession>();
        private readonly Dictionary<long, PbxCall> m_Calls = new Dictionary<long, PbxCall>();
        private long m_NextRef = 1000;
        private int m_NextRtpPort = 40000;

        public void ServiceCx(PbxSession session, string device)
        {
            if (device.Length == 0)
                return;
            lock (m_Lock)
                m_Devices[device] = session;
            Console.WriteLine("PbxPopc: device {0} in service", device);
            session.Send(PopcPdus.OpServiceCx, PopcPdus.ServiceCx(device));
            session.Send(PopcPdus.OpPreTelCom, PopcPdus.PreTelCom(device));
        }

        public void ServiceLib(PbxSession session, string device)
        {
            lock (m_Lock)
            {
                PbxSession known;
                if (m_Devices.TryGetValue(device, out known) && known == session)
                    m_Devices.Remove(device);
            }
            Console.WriteLine("PbxPopc: device {0} out of service", device);
        }

        public void Unregister(PbxSession session)
        {
            lock (m_Lock)
            {
                List<string> gone = new List<string>();
                foreach (KeyValuePair<string, PbxSession> entry in m_Devices)
                    if (entry.Value == session)
                        gone.Add(entry.Key);
                foreach (string device in gone)
                    m_Devices.Remove(device);
            }
        }

        public void MakeCall(string caller, string callee)
        {
            PbxCall call;
            lock (m_Lock)
            {
                call = new PbxCall { RefCCO = ++m_NextRef, Caller = caller, Callee = callee };
                m_Calls[call.RefCCO] = call;
            }
            Console.WriteLine("PbxPopc: call {0} from {1} to {2}", call.RefCCO, caller, callee);
            SendTo(caller, PopcPdus.OpTelCom, PopcPdus.TelCom(caller, call.RefCCO, PopcPdus.TypeProgress, PopcPdus.StatusConnected, PopcPdus.CallRemote, callee, PopcPdus.RemoteRinging));
            SendTo(callee, PopcPdus.OpTelCom, PopcPdus.TelCom(callee, call.RefCCO, PopcPdus.TypeProgress, PopcPdus.StatusOffering, PopcPdus.CallDelivered, caller, PopcPdus.RemoteRinging));
            if (AutoAnswerMs > 0)
            {
                Timer timer = null;
                timer = new Timer(_ => { Answer(call.RefCCO); timer.Dispose(); }, null, AutoAnswerMs, Timeout.Infinite);
            }
        }

        public void Answer(long refCCO)
        {
            PbxCall call;
            int rtpPort;
            lock (m_Lock)
            {
                if (!m_Calls.TryGetValue(refCCO, out call) || call.Answered)
                    return;
                call.Answered = true;
                rtpPort = m_NextRtpPort;
                m_NextRtpPort += 2;
            }
            Console.WriteLine("PbxPopc: call {0} answered by {1}", refCCO, call.Callee);
            SendTo(call.Caller, PopcPdus.OpTelCom, PopcPdus.TelCom(call.Caller, refCCO, PopcPdus.TypeProgress, PopcPdus.StatusActive, PopcPdus.CallEstablished, call.Callee, PopcPdus.RemoteAnswered));
            SendTo(call.Caller, PopcPdus.OpVoiceOrders, PopcPdus.VoiceOrder(call.Caller, rtpPort));
            SendTo(call.Callee, PopcPdus.OpTelCom, PopcPdus.TelCom(call.Callee, refCCO, PopcPdus.TypeProgress, PopcPdus.StatusActive, PopcPdus.CallEstablished, call.Caller, PopcPdus.RemoteAnswered));
            SendTo(call.Callee, PopcPdus.OpVoiceOrders, PopcPdus.VoiceOrder(call.Callee, rtpPort));
        }

        /// <summary>A party pressed the hold key: the answered call goes on hold, or comes back
        /// when that party holds it; both parties are told.</summary>
        public void Hold(string device, long refCCO)
        {
            PbxCall call;
            bool held;
            lock (m_Lock)
            {
                if (!m_Calls.TryGetValue(refCCO, out call) || !call.Answered || (call.Holder != null && call.Holder != device))
                    return;
                held = call.Holder == null;
                call.Holder = held ? device : null;
            }
            string other = device == call.Caller ? call.Callee : call.Caller;
            Console.WriteLine("PbxPopc: call {0} {1} by {2}", refCCO, held ? "held" : "retrieved", device);
            SendTo(device, PopcPdus.OpTelCom, PopcPdus.TelCom(device, refCCO, PopcPdus.TypeProgress, PopcPdus.StatusActive, held ? PopcPdus.CallHeld : PopcPdus.CallEstablished, other, held ? PopcPdus.RemoteAnswered : PopcPdus.RemoteRetrieved));
            SendTo(other, PopcPdus.OpTelCom, PopcPdus.TelCom(other, refCCO, PopcPdus.TypeProgress, PopcPdus.StatusActive, held ? PopcPdus.CallRemote : PopcPdus.CallEstablished, device, held ? PopcPdus.RemoteHolding : PopcPdus.RemoteRetrieved));
        }

        /// <summary>A party released the call: both parties get the clear and an idle line.</summary>
        public void Release(string device, long refCCO)
        {
            PbxCall call;
            lock (m_Lock)
            {
                if (!m_Calls.TryGetValue(refCCO, out call))
                    return;
                m_Calls.Remove(refCCO);
            }
            Console.WriteLine("PbxPopc: call {0} cleared by {1}", refCCO, device);
            foreach (string party in new[] { call.Caller, call.Callee })
            {
                string other = party == call.Caller ? call.Callee : call.Caller;
                SendTo(party, PopcPdus.OpTelCom, PopcPdus.TelCom(party, refCCO, PopcPdus.TypeClear, PopcPdus.StatusStopped, PopcPdus.CallRemote, other, PopcPdus.RemoteIdle));
                SendTo(party, PopcPdus.OpPreTelCom, PopcPdus.PreTelCom(party));
            }
        }

        private void SendTo(string device, long opcode, Unigone.Asn1RT.Type.Asn1Type argument)
        {
            PbxSession session;
            lock (m_Lock)
                m_Devices.TryGetValue(device, out session);
            if (session != null)
                session.Send(opcode, argument);
        }
    }
}
