/*
 * Receives call-state notifications from phones as WCF web GET operations. Each one is turned into
 * a CSTA event PDU and handed to MyProvider through OnEvent. The class also drives the phones the
 * other way, by sending HTTP GET requests to their servlet. A phone first reports through offkook,
 * which records its device name and IP in a static registry. Every later notification finds the
 * device by matching the reported IP against that registry, falling back to the number parsed from
 * the local URI. Per-call state lives in two static lists guarded by a lock on one of them, and
 * MyProvider must be set before call notifications arrive, since every event is raised through it.
 */
using Telvirex.TWS.GenericClass;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Resources;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading;
using System.Windows.Forms;
using TWS_Database;
using TWS_Sockets;
using TWS_Logger;
using Prironor.Trace;
using TWS_Interfaces;
using System.IO;
using System.Xml.Serialization;

namespace Telvirex.TWS.Server.CTI
{
    /// <summary>
    /// Each public method marked OperationContract and WebGet becomes an HTTP GET endpoint whose
    /// query parameters bind to the method's string arguments. Instance members work on the static
    /// lists below, so all instances see the same phones and calls.
    /// </summary>
    [ServiceContract()]
    public class CYealinkProvider
    {
        /// <summary>
        /// Registered phones keyed by device name, added or updated only by offkook. The call
        /// handlers search its values by IP rather than by key, and the Values order is the sorted
        /// key order.
        /// </summary>
        private static SortedList<string, CHTTPDialog> m_HTTPDialogs = null;
        /// <summary>
        /// Active calls keyed by getConnectionKey(device, callid). Every read or write of this list
        /// and of m_HTTPConnectionsByDevice in this class happens inside a lock on this object.
        /// </summary>
        private static SortedList<string, CHTTPConnection> m_HTTPConnectionsByKey = null;
        /// <summary>
        /// Latest connection updated for each device, one entry per device. It is written only by
        /// the non-clearing branch of updateHttpConnection, so clearing or idling a call leaves the
        /// previous entry in place.
        /// </summary>
        private static SortedList<string, CHTTPConnection> m_HTTPConnectionsByDevice = null;

        /// <summary>
        /// Target of every event raised here. The handlers dereference it inside their try blocks
        /// after updating state, so if it is unset the state change is kept but the
        /// NullReferenceException message is traced and no event goes out.
        /// </summary>
        private CProvider _myProvider = null;
        public CProvider   MyProvider
        {
            get { return _myProvider; }
            set { _myProvider = value; }
        }

        /// <summary>
        /// The first instance creates all three static lists and later instances reuse them, so
        /// registrations and calls persist across instances for the life of the process.
        /// </summary>
        public CYealinkProvider()
        {
            if (m_HTTPDialogs == null)
            {
                m_HTTPDialogs = new SortedList<string, CHTTPDialog>();
                m_HTTPConnectionsByKey = new SortedList<string, CHTTPConnection>();
                m_HTTPConnectionsByDevice = new SortedList<string, CHTTPConnection>();
            }
        }

        /// <summary>
        /// Joins device and call id with an underscore; for example, device 201 and call id 7 give
        /// the key 201_7.
        /// </summary>
        public string getConnectionKey(string device, string callid)
        {
            return device + "_" + callid;
        }
        /// <summary>
        /// Returns the zero-based position of callid among the device's connections, ordered by
        /// creation time. Example: connections A (created first) and B on device 201 give 0 for A
        /// and 1 for B. A call id that is not present yields the count of that device's
        /// connections, here 2, and a device with no connections yields 0.
        /// </summary>
        public int getCallNumber(string device, string callid)
        {
            int idx = 0;
            lock (m_HTTPConnectionsByKey)
            {
                // ToArray below snapshots the ordered call ids while the lock is still held.
                var connections = m_HTTPConnectionsByKey.Values.Where(c => c.device == device).OrderBy(c => c.created).Select(c => c.callid);
                foreach (string s in connections.ToArray())
                {
                    if (s == callid)
                        break;
                    idx++;
                }
            }
            return idx;
        }

        /// <summary>
        /// Records a state change for one call under the connection lock and returns the stored
        /// connection or null. cleared removes only the device_callid entry, and idle removes every
        /// entry of the device while ignoring callid; both return null. Any other state creates the
        /// entry on first sight, overwrites all its fields and updated, and makes it the device's
        /// latest connection. Exceptions are swallowed, so a failure returns whatever conn held at
        /// that point.
        /// </summary>
        public CHTTPConnection updateHttpConnection(string device, string callid, string remote, EHttpState state)
        {
            CHTTPConnection conn = null;
            lock (m_HTTPConnectionsByKey)
            {
                try
                {
                    if (state == EHttpState.cleared)
                    {
                        string strKey = getConnectionKey(device, callid);
                        if (m_HTTPConnectionsByKey.ContainsKey(strKey))
                            m_HTTPConnectionsByKey.Remove(strKey);
                    }
                    else if (state == EHttpState.idle)
                    {
                        // Keys are copied with ToArray before removal, because removing from a
                        // SortedList while its Values are being enumerated throws.
                        var idleconns = m_HTTPConnectionsByKey.Values.Where(c => c.device == device).Select(c => c.key);
                        foreach (string s in idleconns.ToArray())
                        {
                            m_HTTPConnectionsByKey.Remove(s);
                        }
                    }
                    else
                    {
                        string strKey = getConnectionKey(device, callid);
                        if (m_HTTPConnectionsByKey.ContainsKey(strKey) == false)
                        {
                            conn = new CHTTPConnection();
                            // created is stamped only when the entry is first added, so
                            // getCallNumber orders calls by their first notification, not by their
                            // latest update.
                            conn.created = DateTime.Now.Ticks;
                            m_HTTPConnectionsByKey.Add(strKey, conn);
                        }
                        else
                            conn = m_HTTPConnectionsByKey[strKey];
                        conn.key = strKey;
                        conn.device = device;
                        conn.callid = callid;
                        conn.remote = remote;
                        conn.state = state;
                        conn.updated = DateTime.Now.Ticks;
                        // The device's latest connection becomes this one, even when it is a
                        // different call than the one stored before.
                        if (m_HTTPConnectionsByDevice.ContainsKey(device) == false)
                            m_HTTPConnectionsByDevice.Add(device, conn);
                        else
                            m_HTTPConnectionsByDevice[device] = conn;
                    }
                }
                catch (Exception) { }
            }
            return conn;
        }
        /// <summary>
        /// Extracts the user part of a URI by splitting on colon and then on at-sign: sip:201@host
        /// gives 201, and sip:201@host:5060 also gives 201 because only the second colon piece is
        /// used. sip:201 has no at-sign and is returned whole, as is any string without a colon.
        /// Null or whitespace gives an empty string.
        /// </summary>
        public string telFromTelURI(string telURI)
        {
            if (String.IsNullOrWhiteSpace(telURI))
                return String.Empty;
            string[] sparms = telURI.Split(";".ToCharArray());
            string location = String.Empty;
            string urlkey = String.Empty;
            string[] sparm = telURI.Split(":".ToCharArray());
            if (sparm.Length > 1)
            {
                string[] snum = sparm[1].Split("@".ToCharArray());
                string num = String.Empty;
                if (snum.Length > 1)
                    num = snum[0];
                else
                    num = telURI;
                return num;
            }
            else
                return telURI;
        }
        /// <summary>
        /// Linear scan of the registered phones for the first whose recorded IP equals ip,
        /// returning its device or null. Any exception during the scan is swallowed and also yields
        /// null.
        /// </summary>
        public string getDeviceByIp(string ip)
        {
            try
            {
                foreach (CHTTPDialog hdialog in m_HTTPDialogs.Values)
                {
                    if (hdialog.ip == ip)
                        return hdialog.device;
                }
            }
            catch (Exception) { }
            return null;
        }
        /// <summary>
        /// Handles a ringing inbound call. The call is stored as incomming, then a DeliveredEvent
        /// is raised where the local device is alerting and called and remote is calling.
        /// LocalConnectionInfo is INITIATED and the cause is NewCall.
        /// </summary>
        [OperationContract()]
        [WebGet()]
        public void incommingcall(string device, string ip, string callid, string local, string remote)
        {

            ClTrace.WriteLine("Telefonanruf: Device=[{0}] IP=[{1}] Callid=[{2}] local=[{3}] remote=[{4}]", device, ip, callid, local, remote);
            try
            {
                string tdev = telFromTelURI(local);
                // The first registered phone with this IP wins, and its device replaces the number
                // parsed from local; the same lookup opens every call handler below.
                CHTTPDialog d = m_HTTPDialogs.Values.Where(r => r.ip == ip).FirstOrDefault();
                if (d == null)
                    ClTrace.WriteLine("Achtung konnte Dialog nicht beim Yealink finden!!!");
                else
                    tdev = d.device;
                // State is recorded before the event is raised, so the connection already exists
                // in the lists when OnEvent runs.
                updateHttpConnection(tdev, callid, remote, EHttpState.incomming);

                CSTAp3XMLEd3.PDUS.EventPDU eventPdu = new CSTAp3XMLEd3.PDUS.EventPDU();
                eventPdu.DeliveredEvent.MonitorCrossRefID = tdev;
                eventPdu.DeliveredEvent.Connection.Choice.Sequence.CallID = callid;
                ((CSTAp3XMLEd3.Ed3.LocalDeviceID)eventPdu.DeliveredEvent.Connection.Choice.DeviceID).TypeOfNumber = 1;
                ((CSTAp3XMLEd3.Ed3.LocalDeviceID)eventPdu.DeliveredEvent.Connection.Choice.DeviceID).Number = tdev;
                ((CSTAp3XMLEd3.Ed3.DeviceID)eventPdu.DeliveredEvent.AlertingDevice.Choice.DeviceIdentifier).TypeOfNumber = 1;
                ((CSTAp3XMLEd3.Ed3.DeviceID)eventPdu.DeliveredEvent.AlertingDevice.Choice.DeviceIdentifier).Number = tdev;
                ((CSTAp3XMLEd3.Ed3.DeviceID)eventPdu.DeliveredEvent.CallingDevice.Choice.DeviceIdentifier).TypeOfNumber = 1;
                ((CSTAp3XMLEd3.Ed3.DeviceID)eventPdu.DeliveredEvent.CallingDevice.Choice.DeviceIdentifier).Number = remote;
                ((CSTAp3XMLEd3.Ed3.DeviceID)eventPdu.DeliveredEvent.CalledDevice.Choice.DeviceIdentifier).TypeOfNumber = 1;
                ((CSTAp3XMLEd3.Ed3.DeviceID)eventPdu.DeliveredEvent.CalledDevice.Choice.DeviceIdentifier).Number = tdev;
                eventPdu.DeliveredEvent.LastRedirectionDevice.Choice.NotKnown.Empty = null;
                eventPdu.DeliveredEvent.LocalConnectionInfo = (int)CSTAp3XMLEd3.Ed3.LocalConnectionState.INITIATED;
                eventPdu.DeliveredEvent.Cause = (int)CSTAp3XMLEd3.Ed3.Cause.NewCall;

                // The device passed to the event arguments is the parsed local number, not tdev,
                // so the two differ when the registered device name is not that number.
                ProviderEventArgs args = new ProviderEventArgs(MyProvider.m_Id, MyProvider.m_pbxType, MyProvider.m_pbxLink.Ip, telFromTelURI(local), 0, eventPdu);
                MyProvider.OnEvent(args);

            }
            catch (Exception e) { ClTrace.WriteLine(e.Message); }
        }
        /// <summary>
        /// Handles a call started from the phone by raising two events in order, both for the same
        /// call id: an OriginatedEvent, then a DeliveredEvent. The connection is stored as outgoing
        /// before either is raised.
        /// </summary>
        [OperationContract()]
        [WebGet()]
        public void outgoingcall(string device, string ip, string callid, string local, string remote)
        {

            ClTrace.WriteLine("Telefonanruf: Device=[{0}] IP=[{1}] Callid=[{2}] local=[{3}] remote=[{4}]", device, ip, callid, local, remote);
            try
            {
                string tdev = telFromTelURI(local);
                CHTTPDialog d = m_HTTPDialogs.Values.Where(r => r.ip == ip).FirstOrDefault();
                if (d == null)
                    ClTrace.WriteLine("Achtung konnte Dialog nicht beim Yealink finden!!!");
                else
                    tdev = d.device;
                updateHttpConnection(tdev, callid, remote, EHttpState.outgoing);

                // OriginatedEvent: the local device owns the connection and is calling, remote is
                // called and is also entered as the originating device.
                CSTAp3XMLEd3.PDUS.EventPDU eventPdu = new CSTAp3XMLEd3.PDUS.EventPDU();
                eventPdu.OriginatedEvent.MonitorCrossRefID = tdev;
                eventPdu.OriginatedEvent.OriginatedConnection.Choice.Sequence.CallID = callid;
                ((CSTAp3XMLEd3.Ed3.LocalDeviceID)eventPdu.OriginatedEvent.OriginatedConnection.Choice.DeviceID).TypeOfNumber = 1;
                ((CSTAp3XMLEd3.Ed3.LocalDeviceID)eventPdu.OriginatedEvent.OriginatedConnection.Choice.DeviceID).Number = tdev;
                ((CSTAp3XMLEd3.Ed3.DeviceID)eventPdu.OriginatedEvent.OriginatingDevice).TypeOfNumber = 1;
                ((CSTAp3XMLEd3.Ed3.DeviceID)eventPdu.OriginatedEvent.OriginatingDevice).Number = remote;
                ((CSTAp3XMLEd3.Ed3.DeviceID)eventPdu.OriginatedEvent.CallingDevice.Choice.DeviceIdentifier).TypeOfNumber = 1;
                ((CSTAp3XMLEd3.Ed3.DeviceID)eventPdu.OriginatedEvent.CallingDevice.Choice.DeviceIdentifier).Number = tdev;
                ((CSTAp3XMLEd3.Ed3.DeviceID)eventPdu.OriginatedEvent.CalledDevice.Choice.DeviceIdentifier).TypeOfNumber = 1;
                ((CSTAp3XMLEd3.Ed3.DeviceID)eventPdu.OriginatedEvent.CalledDevice.Choice.DeviceIdentifier).Number = remote;
                eventPdu.OriginatedEvent.LocalConnectionInfo = (int)CSTAp3XMLEd3.Ed3.LocalConnectionState.INITIATED;
                eventPdu.OriginatedEvent.Cause = (int)CSTAp3XMLEd3.Ed3.Cause.NewCall;

                ProviderEventArgs args = new ProviderEventArgs(MyProvider.m_Id, MyProvider.m_pbxType, MyProvider.m_pbxLink.Ip, telFromTelURI(local), 0, eventPdu);
                MyProvider.OnEvent(args);


                // A fresh PDU is built for the second event rather than reusing the first, which
                // was already handed to OnEvent. Here remote is alerting and called and the local
                // device is calling.
                eventPdu = new CSTAp3XMLEd3.PDUS.EventPDU();
                eventPdu.DeliveredEvent.MonitorCrossRefID = tdev;
                eventPdu.DeliveredEvent.Connection.Choice.Sequence.CallID = callid;
                ((CSTAp3XMLEd3.Ed3.LocalDeviceID)eventPdu.DeliveredEvent.Connection.Choice.DeviceID).TypeOfNumber = 1;
                ((CSTAp3XMLEd3.Ed3.LocalDeviceID)eventPdu.DeliveredEvent.Connection.Choice.DeviceID).Number = tdev;
                ((CSTAp3XMLEd3.Ed3.DeviceID)eventPdu.DeliveredEvent.AlertingDevice.Choice.DeviceIdentifier).TypeOfNumber = 1;
                ((CSTAp3XMLEd3.Ed3.DeviceID)eventPdu.DeliveredEvent.AlertingDevice.Choice.DeviceIdentifier).Number = remote;
                ((CSTAp3XMLEd3.Ed3.DeviceID)eventPdu.DeliveredEvent.CallingDevice.Choice.DeviceIdentifier).TypeOfNumber = 1;
                ((CSTAp3XMLEd3.Ed3.DeviceID)eventPdu.DeliveredEvent.CallingDevice.Choice.DeviceIdentifier).Number = tdev;
                ((CSTAp3XMLEd3.Ed3.DeviceID)eventPdu.DeliveredEvent.CalledDevice.Choice.DeviceIdentifier).TypeOfNumber = 1;
                ((CSTAp3XMLEd3.Ed3.DeviceID)eventPdu.DeliveredEvent.CalledDevice.Choice.DeviceIdentifier).Number = remote;
                eventPdu.DeliveredEvent.LastRedirectionDevice.Choice.NotKnown.Empty = null;
                eventPdu.DeliveredEvent.LocalConnectionInfo = (int)CSTAp3XMLEd3.Ed3.LocalConnectionState.INITIATED;
                eventPdu.DeliveredEvent.Cause = (int)CSTAp3XMLEd3.Ed3.Cause.NewCall;

                args = new ProviderEventArgs(MyProvider.m_Id, MyProvider.m_pbxType, MyProvider.m_pbxLink.Ip, telFromTelURI(local), 0, eventPdu);
                MyProvider.OnEvent(args);


            }
            catch (Exception e) { ClTrace.WriteLine(e.Message); }
        }
        /// <summary>
        /// Handles an unanswered call. The device_callid entry is removed, then a
        /// ConnectionClearedEvent with IDLE state and NormalClearing cause is raised for the local
        /// device; rejectcall also ends up here.
        /// </summary>
        [OperationContract()]
        [WebGet()]
        public void missedcall(string device, string ip, string callid, string local, string remote)
        {

            ClTrace.WriteLine("Fehlanruf: Device=[{0}] IP=[{1}] Callid=[{2}] local=[{3}] remote=[{4}]", device, ip, callid, local, remote);

            try
            {
                string tdev = telFromTelURI(local);
                CHTTPDialog d = m_HTTPDialogs.Values.Where(r => r.ip == ip).FirstOrDefault();
                if (d == null)
                    ClTrace.WriteLine("Achtung konnte Dialog nicht beim Yealink finden!!!");
                else
                    tdev = d.device;
                string strKey = this.getConnectionKey(tdev, callid);
                // Removes the call's entry under the shared connection lock;
                // m_HTTPConnectionsByDevice keeps its entry for this device.
                lock (m_HTTPConnectionsByKey)
                {
                    if (m_HTTPConnectionsByKey.ContainsKey(strKey))
                        m_HTTPConnectionsByKey.Remove(strKey);
                }
                // With cleared, updateHttpConnection returns null and leaves
                // m_HTTPConnectionsByDevice untouched.
                updateHttpConnection(tdev, callid, remote, EHttpState.cleared);

                CSTAp3XMLEd3.PDUS.EventPDU eventPdu = new CSTAp3XMLEd3.PDUS.EventPDU();
                eventPdu.ConnectionClearedEvent.MonitorCrossRefID = tdev;
                eventPdu.ConnectionClearedEvent.DroppedConnection.Choice.Sequence.CallID = callid;
                ((CSTAp3XMLEd3.Ed3.LocalDeviceID)eventPdu.ConnectionClearedEvent.DroppedConnection.Choice.DeviceID).TypeOfNumber = 1;
                ((CSTAp3XMLEd3.Ed3.LocalDeviceID)eventPdu.ConnectionClearedEvent.DroppedConnection.Choice.DeviceID).Number = tdev;
                ((CSTAp3XMLEd3.Ed3.DeviceID)eventPdu.ConnectionClearedEvent.ReleasingDevice.Choice.DeviceIdentifier).TypeOfNumber = 1;
                ((CSTAp3XMLEd3.Ed3.DeviceID)eventPdu.ConnectionClearedEvent.ReleasingDevice.Choice.DeviceIdentifier).Number = tdev;
                eventPdu.ConnectionClearedEvent.LocalConnectionInfo = (int)CSTAp3XMLEd3.Ed3.LocalConnectionState.IDLE;
                eventPdu.ConnectionClearedEvent.Cause = (int)CSTAp3XMLEd3.Ed3.Cause.NormalClearing;
                ProviderEventArgs args = new ProviderEventArgs(MyProvider.m_Id, MyProvider.m_pbxType, MyProvider.m_pbxLink.Ip, telFromTelURI(local), 0, eventPdu);
                MyProvider.OnEvent(args);

            }
            catch (Exception e) { ClTrace.WriteLine(e.Message); }
        }
        /// <summary>
        /// Handles a call that ended after being connected, with the same bookkeeping and
        /// ConnectionClearedEvent as missedcall. transferfinished calls it while already holding
        /// the connection lock. C# lock is re-entrant for the owning thread, so the lock below and
        /// the one in updateHttpConnection do not block in that case.
        /// </summary>
        [OperationContract()]
        [WebGet()]
        public void terminatedcall(string device, string ip, string callid, string local, string remote)
        {

            ClTrace.WriteLine("Terminierter Anruf: Device=[{0}] IP=[{1}] Callid=[{2}] local=[{3}] remote=[{4}]", device, ip, callid, local, remote);
            try
            {
                string tdev = telFromTelURI(local);
                CHTTPDialog dlg = m_HTTPDialogs.Values.Where(r => r.ip == ip).FirstOrDefault();
                if (dlg == null)
                    ClTrace.WriteLine("Achtung konnte Dialog nicht beim Yealink finden!!!");
                else
                    tdev = dlg.device;
                string strKey = this.getConnectionKey(tdev, callid);
                lock (m_HTTPConnectionsByKey)
                {
                    if (m_HTTPConnectionsByKey.ContainsKey(strKey))
                        m_HTTPConnectionsByKey.Remove(strKey);
                }
                updateHttpConnection(tdev, callid, remote, EHttpState.cleared);

                CSTAp3XMLEd3.PDUS.EventPDU eventPdu = new CSTAp3XMLEd3.PDUS.EventPDU();
                eventPdu.ConnectionClearedEvent.MonitorCrossRefID = tdev;
                eventPdu.ConnectionClearedEvent.DroppedConnection.Choice.Sequence.CallID = callid;
                ((CSTAp3XMLEd3.Ed3.LocalDeviceID)eventPdu.ConnectionClearedEvent.DroppedConnection.Choice.DeviceID).TypeOfNumber = 1;
                ((CSTAp3XMLEd3.Ed3.LocalDeviceID)eventPdu.ConnectionClearedEvent.DroppedConnection.Choice.DeviceID).Number = tdev;
                ((CSTAp3XMLEd3.Ed3.DeviceID)eventPdu.ConnectionClearedEvent.ReleasingDevice.Choice.DeviceIdentifier).TypeOfNumber = 1;
                ((CSTAp3XMLEd3.Ed3.DeviceID)eventPdu.ConnectionClearedEvent.ReleasingDevice.Choice.DeviceIdentifier).Number = tdev;
                eventPdu.ConnectionClearedEvent.LocalConnectionInfo = (int)CSTAp3XMLEd3.Ed3.LocalConnectionState.IDLE;
                eventPdu.ConnectionClearedEvent.Cause = (int)CSTAp3XMLEd3.Ed3.Cause.NormalClearing;

                ProviderEventArgs args = new ProviderEventArgs(MyProvider.m_Id, MyProvider.m_pbxType, MyProvider.m_pbxLink.Ip, telFromTelURI(local), 0, eventPdu);
                MyProvider.OnEvent(args);

            }
            catch (Exception e) { ClTrace.WriteLine(e.Message); }
        }
        /// <summary>
        /// Handles a connected call and stores it as established. With direction out, the answering
        /// and called devices are the local device and calling is remote. Any other value, null
        /// included, swaps them so the local device is calling while remote answers and is called.
        /// The cause is NewCall and the state INITIATED in both branches.
        /// </summary>
        [OperationContract()]
        [WebGet()]
        public void establishedcall(string device, string ip, string callid, string local, string remote, string direction)
        {

            ClTrace.WriteLine("Hergestellter Anruf: Device=[{0}] IP=[{1}] Callid=[{2}] local=[{3}] remote=[{4}] direction=[{5}]", device, ip, callid, local, remote, direction);
            try
            {
                string tdev = telFromTelURI(local);
                CHTTPDialog d = m_HTTPDialogs.Values.Where(r => r.ip == ip).FirstOrDefault();
                if (d == null)
                    ClTrace.WriteLine("Achtung konnte Dialog nicht beim Yealink finden!!!");
                else
                    tdev = d.device;
                updateHttpConnection(tdev, callid, remote, EHttpState.established);

                CSTAp3XMLEd3.PDUS.EventPDU eventPdu = new CSTAp3XMLEd3.PDUS.EventPDU();
                eventPdu.EstablishedEvent.MonitorCrossRefID = tdev;
                eventPdu.EstablishedEvent.EstablishedConnection.Choice.Sequence.CallID = callid;
                ((CSTAp3XMLEd3.Ed3.LocalDeviceID)eventPdu.EstablishedEvent.EstablishedConnection.Choice.DeviceID).TypeOfNumber = 1;
                ((CSTAp3XMLEd3.Ed3.LocalDeviceID)eventPdu.EstablishedEvent.EstablishedConnection.Choice.DeviceID).Number = tdev;
                // Exact, case-sensitive match only; Out or OUT take the else branch.
                if (direction == "out")
                {
                    ((CSTAp3XMLEd3.Ed3.DeviceID)eventPdu.EstablishedEvent.AnsweringDevice.Choice.DeviceIdentifier).TypeOfNumber = 1;
                    ((CSTAp3XMLEd3.Ed3.DeviceID)eventPdu.EstablishedEvent.AnsweringDevice.Choice.DeviceIdentifier).Number = tdev;
                    ((CSTAp3XMLEd3.Ed3.DeviceID)eventPdu.EstablishedEvent.CallingDevice.Choice.DeviceIdentifier).TypeOfNumber = 1;
                    ((CSTAp3XMLEd3.Ed3.DeviceID)eventPdu.EstablishedEvent.CallingDevice.Choice.DeviceIdentifier).Number = remote;
                    ((CSTAp3XMLEd3.Ed3.DeviceID)eventPdu.EstablishedEvent.CalledDevice.Choice.DeviceIdentifier).TypeOfNumber = 1;
                    ((CSTAp3XMLEd3.Ed3.DeviceID)eventPdu.EstablishedEvent.CalledDevice.Choice.DeviceIdentifier).Number = tdev;
                }
                else
                {
                    ((CSTAp3XMLEd3.Ed3.DeviceID)eventPdu.EstablishedEvent.AnsweringDevice.Choice.DeviceIdentifier).TypeOfNumber = 1;
                    ((CSTAp3XMLEd3.Ed3.DeviceID)eventPdu.EstablishedEvent.AnsweringDevice.Choice.DeviceIdentifier).Number = remote;
                    ((CSTAp3XMLEd3.Ed3.DeviceID)eventPdu.EstablishedEvent.CallingDevice.Choice.DeviceIdentifier).TypeOfNumber = 1;
                    ((CSTAp3XMLEd3.Ed3.DeviceID)eventPdu.EstablishedEvent.CallingDevice.Choice.DeviceIdentifier).Number = tdev;
                    ((CSTAp3XMLEd3.Ed3.DeviceID)eventPdu.EstablishedEvent.CalledDevice.Choice.DeviceIdentifier).TypeOfNumber = 1;
                    ((CSTAp3XMLEd3.Ed3.DeviceID)eventPdu.EstablishedEvent.CalledDevice.Choice.DeviceIdentifier).Number = remote;
                }
                eventPdu.EstablishedEvent.LastRedirectionDevice.Choice.NotKnown.Empty = null;
                eventPdu.EstablishedEvent.LocalConnectionInfo = (int)CSTAp3XMLEd3.Ed3.LocalConnectionState.INITIATED;
                eventPdu.EstablishedEvent.Cause = (int)CSTAp3XMLEd3.Ed3.Cause.NewCall;

                ProviderEventArgs args = new ProviderEventArgs(MyProvider.m_Id, MyProvider.m_pbxType, MyProvider.m_pbxLink.Ip, telFromTelURI(local), 0, eventPdu);
                MyProvider.OnEvent(args);

            }
            catch (Exception e) { ClTrace.WriteLine(e.Message); }

        }
        /// <summary>
        /// Stores the call as hold and raises a HeldEvent with the local device as holding device
        /// and HELD as local state. The cause is NewCall, as in the other non-clearing events.
        /// </summary>
        [OperationContract()]
        [WebGet()]
        public void holdcall(string device, string ip, string callid, string local, string remote)
        {

            ClTrace.WriteLine("Anruf gehalten: Device=[{0}] IP=[{1}] Callid=[{2}] local=[{3}] remote=[{4}]", device, ip, callid, local, remote);
            try
            {
                string tdev = telFromTelURI(local);
                CHTTPDialog d = m_HTTPDialogs.Values.Where(r => r.ip == ip).FirstOrDefault();
                if (d == null)
                    ClTrace.WriteLine("Achtung konnte Dialog nicht beim Yealink finden!!!");
                else
                    tdev = d.device;
                updateHttpConnection(tdev, callid, remote, EHttpState.hold);

                CSTAp3XMLEd3.PDUS.EventPDU eventPdu = new CSTAp3XMLEd3.PDUS.EventPDU();
                eventPdu.HeldEvent.MonitorCrossRefID = tdev;
                eventPdu.HeldEvent.HeldConnection.Choice.Sequence.CallID = callid;
                ((CSTAp3XMLEd3.Ed3.LocalDeviceID)eventPdu.HeldEvent.HeldConnection.Choice.DeviceID).TypeOfNumber = 1;
                ((CSTAp3XMLEd3.Ed3.LocalDeviceID)eventPdu.HeldEvent.HeldConnection.Choice.DeviceID).Number = tdev;
                ((CSTAp3XMLEd3.Ed3.DeviceID)eventPdu.HeldEvent.HoldingDevice.Choice.DeviceIdentifier).TypeOfNumber = 1;
                ((CSTAp3XMLEd3.Ed3.DeviceID)eventPdu.HeldEvent.HoldingDevice.Choice.DeviceIdentifier).Number = tdev;
                eventPdu.HeldEvent.LocalConnectionInfo = (int)CSTAp3XMLEd3.Ed3.LocalConnectionState.HELD;
                eventPdu.HeldEvent.Cause = (int)CSTAp3XMLEd3.Ed3.Cause.NewCall;

                ProviderEventArgs args = new ProviderEventArgs(MyProvider.m_Id, MyProvider.m_pbxType, MyProvider.m_pbxLink.Ip, telFromTelURI(local), 0, eventPdu);
                MyProvider.OnEvent(args);

            }
            catch (Exception e) { ClTrace.WriteLine(e.Message); }
        }
        /// <summary>
        /// Returns the call to established and raises a RetrievedEvent with the local device
        /// retrieving. Its trace text is the same as holdcall's, so the log line alone does not
        /// tell hold from retrieve.
        /// </summary>
        [OperationContract()]
        [WebGet()]
        public void unholdcall(string device, string ip, string callid, string local, string remote)
        {

            ClTrace.WriteLine("Anruf gehalten: Device=[{0}] IP=[{1}] Callid=[{2}] local=[{3}] remote=[{4}]", device, ip, callid, local, remote);
            try
            {
                string tdev = telFromTelURI(local);
                CHTTPDialog d = m_HTTPDialogs.Values.Where(r => r.ip == ip).FirstOrDefault();
                if (d == null)
                    ClTrace.WriteLine("Achtung konnte Dialog nicht beim Yealink finden!!!");
                else
                    tdev = d.device;
                updateHttpConnection(tdev, callid, remote, EHttpState.established);

                CSTAp3XMLEd3.PDUS.EventPDU eventPdu = new CSTAp3XMLEd3.PDUS.EventPDU();
                eventPdu.RetrievedEvent.MonitorCrossRefID = tdev;
                eventPdu.RetrievedEvent.RetrievedConnection.Choice.Sequence.CallID = callid;
                ((CSTAp3XMLEd3.Ed3.LocalDeviceID)eventPdu.RetrievedEvent.RetrievedConnection.Choice.DeviceID).TypeOfNumber = 1;
                ((CSTAp3XMLEd3.Ed3.LocalDeviceID)eventPdu.RetrievedEvent.RetrievedConnection.Choice.DeviceID).Number = tdev;
                ((CSTAp3XMLEd3.Ed3.DeviceID)eventPdu.RetrievedEvent.RetrievingDevice.Choice.DeviceIdentifier).TypeOfNumber = 1;
                ((CSTAp3XMLEd3.Ed3.DeviceID)eventPdu.RetrievedEvent.RetrievingDevice.Choice.DeviceIdentifier).Number = tdev;
                eventPdu.RetrievedEvent.LocalConnectionInfo = (int)CSTAp3XMLEd3.Ed3.LocalConnectionState.INITIATED;
                eventPdu.RetrievedEvent.Cause = (int)CSTAp3XMLEd3.Ed3.Cause.NewCall;

                ProviderEventArgs args = new ProviderEventArgs(MyProvider.m_Id, MyProvider.m_pbxType, MyProvider.m_pbxLink.Ip, telFromTelURI(local), 0, eventPdu);
                MyProvider.OnEvent(args);

            }
            catch (Exception e) { ClTrace.WriteLine(e.Message); }
        }
        /// <summary>
        /// Only writes to the console, without local, and changes no state. The only
        /// EstablishedEvent in this class comes from establishedcall.
        /// </summary>
        [OperationContract()]
        [WebGet()]
        public void answsercall(string device, string ip, string callid, string local, string remote)
        {

            Console.WriteLine("Anruf beantwortet: Device=[{0}] IP=[{1}] Callid=[{2}] remote=[{3}]", device, ip, callid, remote);

        }
        /// <summary>
        /// Registers or refreshes a phone. A device seen for the first time gets a new CHTTPDialog
        /// and the method returns early. A known device has ip, model and firmware overwritten, so
        /// later lookups find it under its new IP. Nothing in this class removes registrations.
        /// </summary>
        [OperationContract()]
        [WebGet()]
        public void offkook(string device, string ip, string model, string firmware)
        {

            ClTrace.WriteLine("offkook: device=[{0}] IP=[{1}] model=[{2}] firmware=[{3}]", device, ip, model, firmware);
            CHTTPDialog hdialog = null;
            // The key is the device argument, while the call handlers find dialogs by IP. If two
            // devices report the same IP, those lookups return whichever comes first in key order.
            if (m_HTTPDialogs.ContainsKey(device) == false)
            {
                ClTrace.WriteLine("Neuen Yealink gefunden: device=[{0}] IP=[{1}]", device, ip);
                hdialog = new CHTTPDialog();
                hdialog.device = device;
                hdialog.ip = ip;
                hdialog.model = model;
                hdialog.firmware = firmware;
                m_HTTPDialogs.Add(device, hdialog);
                return;
            }
            hdialog = m_HTTPDialogs[device];
            hdialog.device = device;
            hdialog.ip = ip;
            hdialog.model = model;
            hdialog.firmware = firmware;

        }
        /// <summary>
        /// Only traces the IP; registrations and calls are unchanged.
        /// </summary>
        [OperationContract()]
        [WebGet()]
        public void onkook(string ip)
        {

            ClTrace.WriteLine("onkook: IP=[{0}]", ip);

        }
        /// <summary>
        /// Trace only; no state change and no event.
        /// </summary>
        [OperationContract()]
        [WebGet()]
        public void transfercall(string device, string ip, string callid, string local, string remote)
        {

            ClTrace.WriteLine("transfercall: device=[{0}] IP=[{1}] Callid=[{2}] remote=[{3}]", device, ip, callid, remote);
        }
        /// <summary>
        /// Trace only; no state change and no event.
        /// </summary>
        [OperationContract()]
        [WebGet()]
        public void blindtransfer(string device, string ip, string callid, string local, string remote)
        {

            ClTrace.WriteLine("blindtransfer: device=[{0}] IP=[{1}] Callid=[{2}] remote=[{3}]", device, ip, callid, remote);
        }
        /// <summary>
        /// Trace only; no state change and no event.
        /// </summary>
        [OperationContract()]
        [WebGet()]
        public void attendedtransfer(string device, string ip, string callid, string local, string remote)
        {

            ClTrace.WriteLine("attendedtransfer: device=[{0}] IP=[{1}] Callid=[{2}] remote=[{3}]", device, ip, callid, remote);
        }
        /// <summary>
        /// Trace only; no state change and no event.
        /// </summary>
        [OperationContract()]
        [WebGet()]
        public void forwardcall(string device, string ip, string callid, string local, string remote)
        {

            ClTrace.WriteLine("forwardcall: device=[{0}] IP=[{1}] Callid=[{2}] remote=[{3}]", device, ip, callid, remote);
        }
        /// <summary>
        /// A rejection is treated as a missed call. After this trace, missedcall clears the entry
        /// and raises the ConnectionClearedEvent.
        /// </summary>
        [OperationContract()]
        [WebGet()]
        public void rejectcall(string device, string ip, string callid, string local, string remote)
        {

            ClTrace.WriteLine("rejectcall: device=[{0}] IP=[{1}] Callid=[{2}] remote=[{3}]", device, ip, callid, remote);
            missedcall(device, ip, callid, local, remote);
        }
        /// <summary>
        /// Ends the device's latest connection as recorded in m_HTTPConnectionsByDevice. It passes
        /// that connection's callid and remote to terminatedcall and ignores the callid and remote
        /// received here. Because clearing leaves that entry in place, a second transferfinished
        /// for the same device clears the same call id again. A device with no entry raises
        /// nothing.
        /// </summary>
        [OperationContract()]
        [WebGet()]
        public void transferfinished(string device, string ip, string callid, string local, string remote)
        {

            ClTrace.WriteLine("transferfinished: device=[{0}] IP=[{1}] Callid=[{2}] remote=[{3}]", device, ip, callid, remote);
            string tdev = telFromTelURI(local);
            CHTTPDialog d = m_HTTPDialogs.Values.Where(r => r.ip == ip).FirstOrDefault();
            if (d == null)
                ClTrace.WriteLine("Achtung konnte Dialog nicht beim Yealink finden!!!");
            else
                tdev = d.device;
            // The connection lock is held across terminatedcall, which takes the same lock again
            // on this thread.
            lock (m_HTTPConnectionsByKey)
            {
                CHTTPConnection c = null;
                if (m_HTTPConnectionsByDevice.ContainsKey(tdev))
                {
                    c = m_HTTPConnectionsByDevice[tdev];
                    terminatedcall(tdev, ip, c.callid, local, c.remote);
                }
            }

        }
        [OperationContract()]
        [WebGet()]
        public void transferfailed(string device, string ip, string callid, string local, string remote)
        {

            ClTrace.WriteLine("transferfailed: device=[{0}] IP=[{1}] Callid=[{2}] remote=[{3}]", device, ip, callid, remote);

        }
        /// <summary>
        /// Accepts the notification and does nothing.
        /// </summary>
        [OperationContract()]
        [WebGet()]
        public void idlebusy(string ip)
        {
        }
        /// <summary>
        /// Treats a phone returning to idle as the end of all its calls. Every entry of the device
        /// is removed and one ConnectionClearedEvent is raised. When no registered phone has this
        /// IP, tdev stays null and nothing happens beyond the trace lines.
        /// </summary>
        [OperationContract()]
        [WebGet()]
        public void busyidle(string ip)
        {
            ClTrace.WriteLine("Timeout busyidle: ip=[{0}] ", ip);
            try
            {
                string tdev = getDeviceByIp(ip);
                CHTTPDialog d = m_HTTPDialogs.Values.Where(r => r.ip == ip).FirstOrDefault();
                if (d == null)
                    ClTrace.WriteLine("Achtung konnte Dialog nicht beim Yealink finden!!!");
                else
                    tdev = d.device;
                // tdev is null here only when no registered dialog has this IP.
                if (tdev != null)
                {
                    updateHttpConnection(tdev, null, null, EHttpState.idle);
                    CSTAp3XMLEd3.PDUS.EventPDU eventPdu = new CSTAp3XMLEd3.PDUS.EventPDU();
                    eventPdu.ConnectionClearedEvent.MonitorCrossRefID = tdev;
                    // The idle notification carries no call id, so the cleared event uses a fixed
                    // one instead of a stored call.
                    eventPdu.ConnectionClearedEvent.DroppedConnection.Choice.Sequence.CallID = "000";
                    ((CSTAp3XMLEd3.Ed3.LocalDeviceID)eventPdu.ConnectionClearedEvent.DroppedConnection.Choice.DeviceID).TypeOfNumber = 1;
                    ((CSTAp3XMLEd3.Ed3.LocalDeviceID)eventPdu.ConnectionClearedEvent.DroppedConnection.Choice.DeviceID).Number = tdev;
                    ((CSTAp3XMLEd3.Ed3.DeviceID)eventPdu.ConnectionClearedEvent.ReleasingDevice.Choice.DeviceIdentifier).TypeOfNumber = 1;
                    ((CSTAp3XMLEd3.Ed3.DeviceID)eventPdu.ConnectionClearedEvent.ReleasingDevice.Choice.DeviceIdentifier).Number = tdev;
                    eventPdu.ConnectionClearedEvent.LocalConnectionInfo = (int)CSTAp3XMLEd3.Ed3.LocalConnectionState.IDLE;
                    eventPdu.ConnectionClearedEvent.Cause = (int)CSTAp3XMLEd3.Ed3.Cause.NormalClearing;

                    // Unlike the call handlers, the device argument here is tdev, because no local
                    // URI is received.
                    ProviderEventArgs args = new ProviderEventArgs(MyProvider.m_Id, MyProvider.m_pbxType, MyProvider.m_pbxLink.Ip, tdev, 0, eventPdu);
                    MyProvider.OnEvent(args);
                }

            }
            catch (Exception e) { ClTrace.WriteLine(e.Message); }
        }

        /// <summary>
        /// Only writes the name to the console.
        /// </summary>
        [OperationContract()]
        [WebGet()]
        public void method(string name)
        {

            System.Console.WriteLine("Methode: [{0}]", name);

        }

        /// <summary>
        /// Returns the IP last reported through offkook for the device, or null after a trace line
        /// when the device never registered.
        /// </summary>
        public string getMyHTTPAddress(string device)
        {
            if (m_HTTPDialogs.ContainsKey(device) == false)
            {
                ClTrace.WriteLine("Telefon ist nicht angemeldet : device=[{0}]", device);
                return null;
            }
            CHTTPDialog hdialog = m_HTTPDialogs[device];

            return hdialog.ip;

        }

        /// <summary>
        /// Returns the stored version, or 0 for an unregistered device. offkook sets ip, model and
        /// firmware but not version.
        /// </summary>
        public int getMyVersion(string device)
        {
            if (m_HTTPDialogs.ContainsKey(device) == false)
            {
                ClTrace.WriteLine("Telefon ist nicht angemeldet : device=[{0}]", device);
                return 0;
            }
            CHTTPDialog hdialog = m_HTTPDialogs[device];

            return hdialog.version;

        }
        /// <summary>
        /// Translates a CSTA request into an HTTP GET to the servlet at the phone's registered IP,
        /// chosen by the runtime type of objPdu. MakeCall, ClearConnection, HoldCall, RetrieveCall
        /// and AnswerCall are handled; any other type sends nothing. Returns -1 only for an
        /// unregistered device and 0 otherwise, including when the request fails, since exceptions
        /// are logged through CLogger and not rethrown.
        /// </summary>
        public long SendYealinkPDU(string device, object objPdu)
        {

            if (m_HTTPDialogs.ContainsKey(device) == false)
            {
                ClTrace.WriteLine("Telefon ist nicht angemeldet : device=[{0}]", device);
                return -1;
            }

            CHTTPDialog hdialog = m_HTTPDialogs[device];
            try
            {

                if (objPdu is CSTAp3XMLEd3.Ed3.MakeCall)
                {

                    string num = (objPdu as CSTAp3XMLEd3.Ed3.MakeCall).CalledDirectoryNumber.Number;
                    // The $ in the URL template is replaced by the phone's IP, and the called
                    // number is appended to the query as given, without URL encoding.
                    HttpWebRequest http = (HttpWebRequest)WebRequest.Create("http://$/servlet?key=F_LINE1&outgoing_uri=".Replace("$", hdialog.ip) + num);
                    ClTrace.WriteLine("Anruf an Telefon {0} Nummer {1}", device, num);
                    http.Method = "GET";
                    http.Credentials = new NetworkCredential("admin", "<password>");
                    // GetResponse blocks until the phone answers, and the body is read and not
                    // used. A non-success HTTP status surfaces as a WebException caught below.
                    StreamReader reader2 = new StreamReader(((HttpWebResponse)http.GetResponse()).GetResponseStream());
                    String response = reader2.ReadToEnd();
                }
                else if (objPdu is CSTAp3XMLEd3.Ed3.ClearConnection)
                {
                    // Unlike the other commands, this one also raises the ConnectionClearedEvent
                    // itself after the phone responds. The event is for the device and call id
                    // named in the request, not for the registered device.
                    CSTAp3XMLEd3.Ed3.ClearConnection clearconn = (objPdu as CSTAp3XMLEd3.Ed3.ClearConnection);
                    HttpWebRequest http2 = (HttpWebRequest)WebRequest.Create("http://$/servlet?key=!".Replace("$", hdialog.ip));
                    http2.Method = "GET";
                    http2.Credentials = new NetworkCredential("admin", "<password>");
                    HttpWebResponse webresponse = (HttpWebResponse)http2.GetResponse();
                    ClTrace.WriteLine("Anruf des Telefons {0} Callid=[{1}] beenden", device, clearconn.ConnectionToBeCleared.Choice.Sequence.CallID);
                    StreamReader reader3 = new StreamReader(webresponse.GetResponseStream());
                    String response3 = reader3.ReadToEnd();
                    ClTrace.WriteLine("Anruf des Telefons {0} Callid=[{1}] beendet", device, clearconn.ConnectionToBeCleared.Choice.Sequence.CallID);
                    // The request's device must be a LocalDeviceID. Otherwise the as cast yields
                    // null and the NullReferenceException is logged, and no event is raised even
                    // though the HTTP request was already sent.
                    string strDevice = (clearconn.ConnectionToBeCleared.Choice.Sequence.DeviceID as CSTAp3XMLEd3.Ed3.LocalDeviceID).Number;

                    CSTAp3XMLEd3.PDUS.EventPDU eventPdu = new CSTAp3XMLEd3.PDUS.EventPDU();
                    eventPdu.ConnectionClearedEvent.MonitorCrossRefID = strDevice;
                    eventPdu.ConnectionClearedEvent.DroppedConnection.Choice.Sequence.CallID = clearconn.ConnectionToBeCleared.Choice.Sequence.CallID;
                    ((CSTAp3XMLEd3.Ed3.LocalDeviceID)eventPdu.ConnectionClearedEvent.DroppedConnection.Choice.DeviceID).TypeOfNumber = 1;
                    ((CSTAp3XMLEd3.Ed3.LocalDeviceID)eventPdu.ConnectionClearedEvent.DroppedConnection.Choice.DeviceID).Number = strDevice;
                    ((CSTAp3XMLEd3.Ed3.DeviceID)eventPdu.ConnectionClearedEvent.ReleasingDevice.Choice.DeviceIdentifier).TypeOfNumber = 1;
                    ((CSTAp3XMLEd3.Ed3.DeviceID)eventPdu.ConnectionClearedEvent.ReleasingDevice.Choice.DeviceIdentifier).Number = strDevice;
                    eventPdu.ConnectionClearedEvent.LocalConnectionInfo = (int)CSTAp3XMLEd3.Ed3.LocalConnectionState.IDLE;
                    eventPdu.ConnectionClearedEvent.Cause = (int)CSTAp3XMLEd3.Ed3.Cause.NormalClearing;

                    ProviderEventArgs args = new ProviderEventArgs(MyProvider.m_Id, MyProvider.m_pbxType, MyProvider.m_pbxLink.Ip, strDevice, 0, eventPdu);
                    MyProvider.OnEvent(args);
                }
                else if (objPdu is CSTAp3XMLEd3.Ed3.HoldCall)
                {
                    // The request carries no call id, and RetrieveCall below sends exactly the
                    // same one.
                    HttpWebRequest http3 = (HttpWebRequest)WebRequest.Create("http://$/servlet?key=F1".Replace("$", hdialog.ip));
                    http3.Method = "GET";
                    http3.Credentials = new NetworkCredential("admin", "<password>");
                    StreamReader reader4 = new StreamReader(((HttpWebResponse)http3.GetResponse()).GetResponseStream());
                    String response4 = reader4.ReadToEnd();
                }
                else if (objPdu is CSTAp3XMLEd3.Ed3.RetrieveCall)
                {
                    // Same URL as HoldCall.
                    HttpWebRequest http3 = (HttpWebRequest)WebRequest.Create("http://$/servlet?key=F1".Replace("$", hdialog.ip));
                    http3.Method = "GET";
                    http3.Credentials = new NetworkCredential("admin", "<password>");
                    StreamReader reader4 = new StreamReader(((HttpWebResponse)http3.GetResponse()).GetResponseStream());
                    String response4 = reader4.ReadToEnd();
                }
                else if (objPdu is CSTAp3XMLEd3.Ed3.AnswerCall)
                {
                    // Sends the request only; as with hold and retrieve, no event is raised here.
                    HttpWebRequest http4 = (HttpWebRequest)WebRequest.Create("http://$/servlet?key=OK".Replace("$", hdialog.ip));
                    http4.Method = "GET";
                    http4.Credentials = new NetworkCredential("admin", "<password>");
                    StreamReader reader5 = new StreamReader(((HttpWebResponse)http4.GetResponse()).GetResponseStream());
                    String response5 = reader5.ReadToEnd();
                }

            }
            catch (Exception e)
            {
                CLogger.Error(e, true);
            }

            return 0;
        }
        /// <summary>
        /// Sends objPdu, which must be a complete URL string, as a GET with the given user and
        /// password, after checking only that the device is registered. A non-string objPdu becomes
        /// null and WebRequest.Create throws, which is logged like any request failure. The return
        /// is -1 for an unregistered device and 0 otherwise.
        /// </summary>
        public long SendHTTPPDU(string device, object objPdu, string user, string password)
        {

            if (m_HTTPDialogs.ContainsKey(device) == false)
            {
                ClTrace.WriteLine("Telefon ist nicht angemeldet : device=[{0}]", device);
                return -1;
            }

            CHTTPDialog hdialog = m_HTTPDialogs[device];
            try
            {
                {
                    HttpWebRequest http5 = (HttpWebRequest)WebRequest.Create(objPdu as String);
                    http5.Method = "GET";
                    http5.Credentials = new NetworkCredential(user, password);
                    // The response body is read to the end and not used.
                    StreamReader reader6 = new StreamReader(((HttpWebResponse)http5.GetResponse()).GetResponseStream());
                    String response6 = reader6.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e, true);
            }


            return 0;
        }

    }


}
