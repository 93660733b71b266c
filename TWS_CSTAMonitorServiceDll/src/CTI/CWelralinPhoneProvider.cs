/*
 * Turns HTTP GET notifications from devices into CSTA-style call events for the CTI provider. Each
 * call-event handler reduces the local tel URI to a plain number and records the call's state in
 * static tables shared by every instance. It then fills an EventPDU and hands it to
 * MyProvider.OnEvent. Devices are registered by IP through offkook, and busyidle and the
 * getMy/SendPDU helpers look them up there. MyProvider must be assigned before any event arrives;
 * otherwise the handlers throw inside their try blocks and only the exception message is traced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;
using System.Xml.Serialization;
using Telvirex.TWS.GenericClass;
using TWS_Interfaces;
using TWS_Logger;
using Prironor.Trace;
using TWS_Constants;
using CSTAp3XMLEd3.PDUS;
using TWS_Database;
using TWS_Sockets;
using CSTAp3XMLEd3.Ed3;


namespace Telvirex.TWS.Server.CTI
{
    /// <summary>
    /// WCF service contract whose operations are marked WebGet, so each handler is reached by an
    /// HTTP GET with its parameters in the query string under matching names. All call and device
    /// state lives in static fields, so the state survives however the host creates instances of
    /// this class.
    /// </summary>
    [ServiceContract]
    public class CWelralinPhoneProvider
    {
        /// <summary>
        /// Registered devices keyed by device name, filled or refreshed by offkook. getDeviceByIp,
        /// getMyHTTPAddress, getMyVersion and SendPDU read it.
        /// </summary>
        private static SortedList<string, CHTTPDialog> dictDevices;
        /// <summary>
        /// Known calls keyed by getConnectionKey(device, callid). The dictionary itself serves as
        /// the lock object for every change to this table and to deviceconnections.
        /// </summary>
        private static SortedList<string, CHTTPConnection> calls;
        /// <summary>
        /// For each device, the connection most recently updated through updateHttpConnection.
        /// Clearing a call or going idle never removes an entry here, so an entry can point to a
        /// call that calls no longer holds. transferfinished relies on this table to find the call
        /// to end.
        /// </summary>
        private static SortedList<string, CHTTPConnection> deviceconnections;
 

        /// <summary>
        /// Source of the id, PBX type and link IP put into every ProviderEventArgs, and the sink
        /// for every event through OnEvent.
        /// </summary>
        public CProvider MyProvider { get; set; }


        /// <summary>
        /// The three collections are created together, only by the first constructor call that
        /// finds dictDevices null. Every later instance reuses them.
        /// </summary>
        public CWelralinPhoneProvider()
        {
            if (dictDevices == null)
            {
                dictDevices = new SortedList<string, CHTTPDialog>();
                calls = new SortedList<string, CHTTPConnection>();
                deviceconnections = new SortedList<string, CHTTPConnection>();
            }
        }

        /// <summary>
        /// Builds the calls key as device and callid joined by a hyphen, so device "1234" with
        /// callid "ab" gives "1234-ab".
        /// </summary>
        public string getConnectionKey(string device, string callid)
        {
            return device + "-" + callid;
        }

        /// <summary>
        /// Returns the zero-based position of callid among this device's calls, ordered by creation
        /// ticks. It counts entries until it meets the match. For example, if device A holds call x
        /// (created 100) and call y (created 200), asking for y gives 1. A callid that is not
        /// present gives the number of calls the device holds, here 2.
        /// </summary>
        public int getCallNumber(string device, string callid)
        {
            int l = 0;

            lock (calls)
            {
                // The matching ids are copied to an array inside the lock, so the count runs over
                // a snapshot of the ordered ids.
                foreach (string s in calls.Where(c => c.Value.device == device).OrderBy(c => c.Value.created).Select( c => c.Value.callid).ToArray())
                {
                    if (s == callid)
                        break;
                    l++;
                }
            }

            return l;
        }

        /// <summary>
        /// Single point of change for the calls and deviceconnections tables. The outcome depends
        /// on state. Cleared removes the one call and returns null. Idle removes every call of the
        /// device and returns null. Any other state creates or updates the entry and returns it.
        /// </summary>
        public CHTTPConnection updateHttpConnection(string device, string callid, string remote, EHttpState state)
        {
            CHTTPConnection con = null;

            lock (calls)
            {
                try
                {
                    // Removing an absent key is skipped, so clearing a call that was never
                    // recorded, or was already removed, does nothing.
                    if (state == EHttpState.cleared)
                    {
                        string key = getConnectionKey(device, callid);
                        if (calls.ContainsKey(key))
                        {
                            calls.Remove(key);
                        }
                    }
                    else if (state == EHttpState.idle)
                    {
                        // Keys are collected with ToArray before any removal, because removing
                        // from calls while still enumerating its Values would invalidate the
                        // enumeration. The callid and remote arguments are ignored here, which is
                        // why busyidle can pass null for both.
                        foreach (string s in 
                            calls.Values.Where(c => c.device == device)
                            .Select( c => c.key).ToArray())
                        {
                            calls.Remove(s);
                        }
                    }
                    else
                    {
                        string key = getConnectionKey(device, callid);

                        if (!calls.ContainsKey(key))
                        {
                            con = new CHTTPConnection();
                            // The creation time is set only when the entry is first added. Later
                            // updates leave it alone, so getCallNumber keeps ordering calls by
                            // their first appearance.
                            con.created = DateTime.Now.Ticks;
                            calls.Add(key, con);
                        }
                        else
                        {
                            con = calls[key];
                        }

                        // Every field except created is overwritten on each update. The latest
                        // remote and state therefore replace earlier ones for the same device and
                        // callid pair.
                        con.key = key;
                        con.device = device;
                        con.callid = callid;
                        con.remote = remote;
                        con.state = state;
                        con.updated = DateTime.Now.Ticks;

                        // The device's current connection becomes the one just touched, whether
                        // that entry was newly added or already known.
                        if (!deviceconnections.ContainsKey(device))
                        {
                            deviceconnections.Add(device, con);
                        }
                        else
                        {
                            deviceconnections[device] = con;
                        }
                    }
                }
                catch (System.Exception excpt)
                {
                }
            }

            return con;
        }

        /// <summary>
        /// Extracts the number from a tel URI only when the URI has parameters.
        /// "tel:1234;phone-context=x" splits on ';' and then its first part splits on ':', giving
        /// "1234". A URI with no ';', such as "tel:1234", is returned unchanged. "1234;x" has no
        /// ':' in its first part, so the whole input "1234;x" comes back. Null or whitespace input
        /// gives an empty string.
        /// </summary>
        public string telFromTelURI(string telURI)
        {
            string tel = String.Empty;

            if (String.IsNullOrWhiteSpace(telURI))
                return tel;


            string[] data;

            tel = String.Empty;
            data = telURI.Split(";".ToCharArray());
            
            if (data.Length > 1)
            {
                string[] data2 = data[0].Split(":".ToCharArray());
                if (data2.Length > 1)
                    tel = data2[1];
                else
                    tel = telURI;
                return tel;
            }

            return telURI;
        }
       

        /// <summary>
        /// Returns the device name of the first registered entry whose ip matches, walking
        /// dictDevices in sorted key order. If two devices share an IP, the one with the smaller
        /// device key wins. The method returns null when no entry matches or the enumeration
        /// throws.
        /// </summary>
        public string getDeviceByIp(string ip)
        {
            try
            {
                foreach (CHTTPDialog des in dictDevices.Values)
                {
                    if (des.ip == ip)
                        return des.device;
                }
            }
            catch (System.Exception excpt)
            {
            }

            return null;
        }

        /// <summary>
        /// Announces an incoming call. The device and ip arguments are only traced; the normalized
        /// local number identifies the monitored device. The call is recorded in the incomming
        /// state, then a delivered event is raised in which the local number is both the alerting
        /// and the called device and remote is the caller.
        /// </summary>
        [OperationContract]
        [WebGet]
        public void incommingcall(string device, string ip, string callid, string local, string remote)
		{
            ClTrace.WriteLine("incomming [device : {0}, ip: {1}, callid: {2}, local: {3}, remote: {4}]", device, ip, callid, local, remote);

            try
            {
                // Every handler keys its state by this normalized number rather than by the device
                // argument. The same device must therefore always report the same local URI for
                // its calls to line up.
                string mylocal = telFromTelURI(local);
                updateHttpConnection(mylocal, callid, remote, EHttpState.incomming);
                
                EventPDU pdu = new EventPDU();
                ((DeliveredEvent)pdu.DeliveredEvent).MonitorCrossRefID = mylocal;
                ((ConnectionID)((DeliveredEvent)pdu.DeliveredEvent).Connection).Choice.Sequence.CallID = callid;
                ((LocalDeviceID)((ConnectionID)((DeliveredEvent)pdu.DeliveredEvent).Connection).Choice.DeviceID).TypeOfNumber = 1;
                ((LocalDeviceID)((ConnectionID)((DeliveredEvent)pdu.DeliveredEvent).Connection).Choice.DeviceID).Number = mylocal;
                ((DeviceID)((SubjectDeviceID)((DeliveredEvent)pdu.DeliveredEvent).AlertingDevice).Choice.DeviceIdentifier).TypeOfNumber = 1;
                ((DeviceID)((SubjectDeviceID)((DeliveredEvent)pdu.DeliveredEvent).AlertingDevice).Choice.DeviceIdentifier).Number = mylocal;
                ((DeviceID)((CallingDeviceID)((DeliveredEvent)pdu.DeliveredEvent).CallingDevice).Choice.DeviceIdentifier).TypeOfNumber = 1;
                ((DeviceID)((CallingDeviceID)((DeliveredEvent)pdu.DeliveredEvent).CallingDevice).Choice.DeviceIdentifier).Number = remote;
                ((DeviceID)((CalledDeviceID)((DeliveredEvent)pdu.DeliveredEvent).CalledDevice).Choice.DeviceIdentifier).TypeOfNumber = 1;
                ((DeviceID)((CalledDeviceID)((DeliveredEvent)pdu.DeliveredEvent).CalledDevice).Choice.DeviceIdentifier).Number = mylocal;
                ((Empty_derivations)((RedirectionDeviceID)((DeliveredEvent)pdu.DeliveredEvent).LastRedirectionDevice).Choice.NotKnown).Empty = (Empty_derivations._empty)null;
                ((DeliveredEvent)pdu.DeliveredEvent).LocalConnectionInfo = 1;
                ((DeliveredEvent)pdu.DeliveredEvent).Cause = 77;

                // telFromTelURI(local) yields the same value as mylocal, so the event is addressed
                // to the monitored local number.
                ProviderEventArgs ea = new ProviderEventArgs(MyProvider.m_Id, MyProvider.m_pbxType, MyProvider.m_pbxLink.Ip, telFromTelURI(local), 0, pdu);
                MyProvider.OnEvent(ea);
            }
            catch (System.Exception excpt)
            {
                ClTrace.WriteLine(excpt.Message);
            }
        }

        /// <summary>
        /// Announces an outgoing call by raising two events in sequence, each passed to OnEvent as
        /// soon as it is built. First comes an originated event, with the local number as calling
        /// device and remote as called. Then comes a delivered event, with the roles mirrored
        /// against incommingcall: remote is alerting and called, and local is calling.
        /// </summary>
        [OperationContract]
        [WebGet]
        public void outgoingcall(string device, string ip, string callid, string local, string remote)
        {
            ClTrace.WriteLine("outgoing [device : {0}, ip: {1}, callid: {2}, local: {3}, remote: {4}]", device, ip, callid, local, remote);

            try
            {
                string mylocal = telFromTelURI(local);
                updateHttpConnection(mylocal, callid, remote, EHttpState.outgoing);
                
                EventPDU pdu = new EventPDU();
                ((OriginatedEvent)pdu.OriginatedEvent).MonitorCrossRefID = mylocal;
                ((ConnectionID)((OriginatedEvent)pdu.OriginatedEvent).OriginatedConnection).Choice.Sequence.CallID = callid;
                ((LocalDeviceID)((ConnectionID)((OriginatedEvent)pdu.OriginatedEvent).OriginatedConnection).Choice.DeviceID).TypeOfNumber = 1;
                ((LocalDeviceID)((ConnectionID)((OriginatedEvent)pdu.OriginatedEvent).OriginatedConnection).Choice.DeviceID).Number = mylocal;
                ((DeviceID)((OriginatedEvent)pdu.OriginatedEvent).OriginatingDevice).TypeOfNumber = 1;
                ((DeviceID)((OriginatedEvent)pdu.OriginatedEvent).OriginatingDevice).Number = remote;
                ((DeviceID)((SubjectDeviceID)((OriginatedEvent)pdu.OriginatedEvent).CallingDevice).Choice.DeviceIdentifier).TypeOfNumber = 1;
                ((DeviceID)((SubjectDeviceID)((OriginatedEvent)pdu.OriginatedEvent).CallingDevice).Choice.DeviceIdentifier).Number = mylocal;
                ((DeviceID)((CalledDeviceID)((OriginatedEvent)pdu.OriginatedEvent).CalledDevice).Choice.DeviceIdentifier).TypeOfNumber = 1;
                ((DeviceID)((CalledDeviceID)((OriginatedEvent)pdu.OriginatedEvent).CalledDevice).Choice.DeviceIdentifier).Number = remote;
                ((OriginatedEvent)pdu.OriginatedEvent).LocalConnectionInfo = 1;
                ((OriginatedEvent)pdu.OriginatedEvent).Cause = 77;
                ProviderEventArgs ea = new ProviderEventArgs(MyProvider.m_Id, MyProvider.m_pbxType, MyProvider.m_pbxLink.Ip, telFromTelURI(local), 0, pdu);
                MyProvider.OnEvent(ea);

                // A fresh EventPDU is built for the second event instead of reusing the first,
                // which has already been handed to OnEvent.
                pdu = new EventPDU();
                ((DeliveredEvent)pdu.DeliveredEvent).MonitorCrossRefID = mylocal;
                ((ConnectionID)((DeliveredEvent)pdu.DeliveredEvent).Connection).Choice.Sequence.CallID = callid;
                ((LocalDeviceID)((ConnectionID)((DeliveredEvent)pdu.DeliveredEvent).Connection).Choice.DeviceID).TypeOfNumber = 1;
                ((LocalDeviceID)((ConnectionID)((DeliveredEvent)pdu.DeliveredEvent).Connection).Choice.DeviceID).Number = mylocal;
                ((DeviceID)((SubjectDeviceID)((DeliveredEvent)pdu.DeliveredEvent).AlertingDevice).Choice.DeviceIdentifier).TypeOfNumber = 1;
                ((DeviceID)((SubjectDeviceID)((DeliveredEvent)pdu.DeliveredEvent).AlertingDevice).Choice.DeviceIdentifier).Number = remote;
                ((DeviceID)((CallingDeviceID)((DeliveredEvent)pdu.DeliveredEvent).CallingDevice).Choice.DeviceIdentifier).TypeOfNumber = 1;
                ((DeviceID)((CallingDeviceID)((DeliveredEvent)pdu.DeliveredEvent).CallingDevice).Choice.DeviceIdentifier).Number = mylocal;
                ((DeviceID)((CalledDeviceID)((DeliveredEvent)pdu.DeliveredEvent).CalledDevice).Choice.DeviceIdentifier).TypeOfNumber = 1;
                ((DeviceID)((CalledDeviceID)((DeliveredEvent)pdu.DeliveredEvent).CalledDevice).Choice.DeviceIdentifier).Number = remote;
                ((Empty_derivations)((RedirectionDeviceID)((DeliveredEvent)pdu.DeliveredEvent).LastRedirectionDevice).Choice.NotKnown).Empty = (Empty_derivations._empty)null;
                ((DeliveredEvent)pdu.DeliveredEvent).LocalConnectionInfo = 1;
                ((DeliveredEvent)pdu.DeliveredEvent).Cause = 77;
                ea = new ProviderEventArgs(MyProvider.m_Id, MyProvider.m_pbxType, MyProvider.m_pbxLink.Ip, telFromTelURI(local), 0, pdu);
                MyProvider.OnEvent(ea);
            }
            catch (System.Exception excpt)
            {
                ClTrace.WriteLine(excpt.Message);
            }
        }

        /// <summary>
        /// Reports a call that ended without being answered. The call's entry is dropped from
        /// calls, and a connection-cleared event is raised with the local number as releasing
        /// device, LocalConnectionInfo 5 and cause 78. terminatedcall, rejectcall and busyidle use
        /// the same values.
        /// </summary>
        [OperationContract]
        [WebGet]
        public void missedcall(string device, string ip, string callid, string local, string remote)
        {
            ClTrace.WriteLine("missedcall [device : {0}, ip: {1}, callid: {2}, local: {3}, remote: {4}]", device, ip, callid, local, remote);

            try
            {
                string mylocal = telFromTelURI(local);
                string key = getConnectionKey(mylocal, callid);
                              

                // The entry is removed directly under the lock. The cleared update that follows
                // then finds no key and returns null without changing the table.
                lock (calls)
                {
                    if (calls.ContainsKey(key))
                    {
                        calls.Remove(key);
                    }
                }

                updateHttpConnection(mylocal, callid, remote, EHttpState.cleared);

                EventPDU pdu = new EventPDU();
                ((ConnectionClearedEvent)pdu.ConnectionClearedEvent).MonitorCrossRefID = mylocal;
                ((ConnectionID)((ConnectionClearedEvent)pdu.ConnectionClearedEvent).DroppedConnection).Choice.Sequence.CallID = callid;
                ((LocalDeviceID)((ConnectionID)((ConnectionClearedEvent)pdu.ConnectionClearedEvent).DroppedConnection).Choice.DeviceID).TypeOfNumber = 1;
                ((LocalDeviceID)((ConnectionID)((ConnectionClearedEvent)pdu.ConnectionClearedEvent).DroppedConnection).Choice.DeviceID).Number = mylocal;
                ((DeviceID)((SubjectDeviceID)((ConnectionClearedEvent)pdu.ConnectionClearedEvent).ReleasingDevice).Choice.DeviceIdentifier).TypeOfNumber = 1;
                ((DeviceID)((SubjectDeviceID)((ConnectionClearedEvent)pdu.ConnectionClearedEvent).ReleasingDevice).Choice.DeviceIdentifier).Number = mylocal;
                ((ConnectionClearedEvent)pdu.ConnectionClearedEvent).LocalConnectionInfo = 5;
                ((ConnectionClearedEvent)pdu.ConnectionClearedEvent).Cause = 78;
                ProviderEventArgs ea = new ProviderEventArgs(MyProvider.m_Id, MyProvider.m_pbxType, MyProvider.m_pbxLink.Ip, telFromTelURI(local), 0, pdu);
                MyProvider.OnEvent(ea);
            }
            catch (System.Exception excpt)
            {
                ClTrace.WriteLine(excpt.Message);
            }
        }

        /// <summary>
        /// Reports the end of a call. Its steps and the event it raises are the same as in
        /// missedcall. transferfinished also calls it to end the device's current connection.
        /// </summary>
        [OperationContract]
        [WebGet]
        public void terminatedcall(string device, string ip, string callid, string local, string remote)
        {
            ClTrace.WriteLine("terminatedcall [device : {0}, ip: {1}, callid: {2}, local: {3}, remote: {4}]", device, ip, callid, local, remote);

            try
            {
                string mylocal = telFromTelURI(local);
                string key = getConnectionKey(mylocal, callid);


                lock (calls)
                {
                    if (calls.ContainsKey(key))
                    {
                        calls.Remove(key);
                    }
                }

                updateHttpConnection(mylocal, callid, remote, EHttpState.cleared);

                EventPDU pdu = new EventPDU();
                ((ConnectionClearedEvent)pdu.ConnectionClearedEvent).MonitorCrossRefID = mylocal;
                ((ConnectionID)((ConnectionClearedEvent)pdu.ConnectionClearedEvent).DroppedConnection).Choice.Sequence.CallID = callid;
                ((LocalDeviceID)((ConnectionID)((ConnectionClearedEvent)pdu.ConnectionClearedEvent).DroppedConnection).Choice.DeviceID).TypeOfNumber = 1;
                ((LocalDeviceID)((ConnectionID)((ConnectionClearedEvent)pdu.ConnectionClearedEvent).DroppedConnection).Choice.DeviceID).Number = mylocal;
                ((DeviceID)((SubjectDeviceID)((ConnectionClearedEvent)pdu.ConnectionClearedEvent).ReleasingDevice).Choice.DeviceIdentifier).TypeOfNumber = 1;
                ((DeviceID)((SubjectDeviceID)((ConnectionClearedEvent)pdu.ConnectionClearedEvent).ReleasingDevice).Choice.DeviceIdentifier).Number = mylocal;
                ((ConnectionClearedEvent)pdu.ConnectionClearedEvent).LocalConnectionInfo = 5;
                ((ConnectionClearedEvent)pdu.ConnectionClearedEvent).Cause = 78;
                ProviderEventArgs ea = new ProviderEventArgs(MyProvider.m_Id, MyProvider.m_pbxType, MyProvider.m_pbxLink.Ip, telFromTelURI(local), 0, pdu);
                MyProvider.OnEvent(ea);
            }
            catch (System.Exception excpt)
            {
                ClTrace.WriteLine(excpt.Message);
            }
        }

        /// <summary>
        /// Reports an answered call and moves its recorded state to established. The direction
        /// argument decides the roles in the event. Only the exact, case-sensitive string
        /// "incomming" makes the local number the answering and called device, with remote as
        /// caller. Any other value, including null, makes remote the answering and called device
        /// and the local number the caller.
        /// </summary>
        [OperationContract]
        [WebGet]
        public void establishedcall(string device, string ip, string callid, string local, string remote, string direction)
        {
            ClTrace.WriteLine("established [device : {0}, ip: {1}, callid: {2}, local: {3}, remote: {4}, direction: {5}]", device, ip, callid, local, remote, direction);

            try
            {
                string mylocal = telFromTelURI(local);
                updateHttpConnection(mylocal, callid, remote, EHttpState.established);
                
                EventPDU pdu = new EventPDU();
                ((EstablishedEvent)pdu.EstablishedEvent).MonitorCrossRefID = mylocal;
                ((ConnectionID)((EstablishedEvent)pdu.EstablishedEvent).EstablishedConnection).Choice.Sequence.CallID = callid;
                ((LocalDeviceID)((ConnectionID)((EstablishedEvent)pdu.EstablishedEvent).EstablishedConnection).Choice.DeviceID).TypeOfNumber = 1;
                ((LocalDeviceID)((ConnectionID)((EstablishedEvent)pdu.EstablishedEvent).EstablishedConnection).Choice.DeviceID).Number = mylocal;
                if (direction == "incomming")
                {
                    ((DeviceID)((SubjectDeviceID)((EstablishedEvent)pdu.EstablishedEvent).AnsweringDevice).Choice.DeviceIdentifier).TypeOfNumber = 1;
                    ((DeviceID)((SubjectDeviceID)((EstablishedEvent)pdu.EstablishedEvent).AnsweringDevice).Choice.DeviceIdentifier).Number = mylocal;
                    ((DeviceID)((CallingDeviceID)((EstablishedEvent)pdu.EstablishedEvent).CallingDevice).Choice.DeviceIdentifier).TypeOfNumber = 1;
                    ((DeviceID)((CallingDeviceID)((EstablishedEvent)pdu.EstablishedEvent).CallingDevice).Choice.DeviceIdentifier).Number = remote;
                    ((DeviceID)((CalledDeviceID)((EstablishedEvent)pdu.EstablishedEvent).CalledDevice).Choice.DeviceIdentifier).TypeOfNumber = 1;
                    ((DeviceID)((CalledDeviceID)((EstablishedEvent)pdu.EstablishedEvent).CalledDevice).Choice.DeviceIdentifier).Number = mylocal;
                }
                else
                {
                    ((DeviceID)((SubjectDeviceID)((EstablishedEvent)pdu.EstablishedEvent).AnsweringDevice).Choice.DeviceIdentifier).TypeOfNumber = 1;
                    ((DeviceID)((SubjectDeviceID)((EstablishedEvent)pdu.EstablishedEvent).AnsweringDevice).Choice.DeviceIdentifier).Number = remote;
                    ((DeviceID)((CallingDeviceID)((EstablishedEvent)pdu.EstablishedEvent).CallingDevice).Choice.DeviceIdentifier).TypeOfNumber = 1;
                    ((DeviceID)((CallingDeviceID)((EstablishedEvent)pdu.EstablishedEvent).CallingDevice).Choice.DeviceIdentifier).Number = mylocal;
                    ((DeviceID)((CalledDeviceID)((EstablishedEvent)pdu.EstablishedEvent).CalledDevice).Choice.DeviceIdentifier).TypeOfNumber = 1;
                    ((DeviceID)((CalledDeviceID)((EstablishedEvent)pdu.EstablishedEvent).CalledDevice).Choice.DeviceIdentifier).Number = remote;
                }
                ((Empty_derivations)((RedirectionDeviceID)((EstablishedEvent)pdu.EstablishedEvent).LastRedirectionDevice).Choice.NotKnown).Empty = (Empty_derivations._empty)null;
                ((EstablishedEvent)pdu.EstablishedEvent).LocalConnectionInfo = 1;
                ((EstablishedEvent)pdu.EstablishedEvent).Cause = 77;
                ProviderEventArgs ea = new ProviderEventArgs(MyProvider.m_Id, MyProvider.m_pbxType, MyProvider.m_pbxLink.Ip, telFromTelURI(local), 0, pdu);
                MyProvider.OnEvent(ea);
            }
            catch (System.Exception excpt)
            {
                ClTrace.WriteLine(excpt.Message);
            }
        }

        /// <summary>
        /// Marks the call as held and raises a held event with the local number as holding device.
        /// LocalConnectionInfo is 3 here, whereas delivered, originated, established and retrieved
        /// events use 1.
        /// </summary>
        [OperationContract]
        [WebGet]
        public void holdcall(string device, string ip, string callid, string local, string remote)
        {
            ClTrace.WriteLine("holdcall [device : {0}, ip: {1}, callid: {2}, local: {3}, remote: {4}]", device, ip, callid, local, remote);

            try
            {
                string mylocal = telFromTelURI(local);
                updateHttpConnection(mylocal, callid, remote, EHttpState.hold);

                EventPDU pdu = new EventPDU();
                ((HeldEvent)pdu.HeldEvent).MonitorCrossRefID = mylocal;
                ((ConnectionID)((HeldEvent)pdu.HeldEvent).HeldConnection).Choice.Sequence.CallID = callid;
                ((LocalDeviceID)((ConnectionID)((HeldEvent)pdu.HeldEvent).HeldConnection).Choice.DeviceID).TypeOfNumber = 1;
                ((LocalDeviceID)((ConnectionID)((HeldEvent)pdu.HeldEvent).HeldConnection).Choice.DeviceID).Number = mylocal;
                ((DeviceID)((SubjectDeviceID)((HeldEvent)pdu.HeldEvent).HoldingDevice).Choice.DeviceIdentifier).TypeOfNumber = 1;
                ((DeviceID)((SubjectDeviceID)((HeldEvent)pdu.HeldEvent).HoldingDevice).Choice.DeviceIdentifier).Number = mylocal;
                ((HeldEvent)pdu.HeldEvent).LocalConnectionInfo = 3;
                ((HeldEvent)pdu.HeldEvent).Cause = 77;
                ProviderEventArgs ea = new ProviderEventArgs(MyProvider.m_Id, MyProvider.m_pbxType, MyProvider.m_pbxLink.Ip, telFromTelURI(local), 0, pdu);
                MyProvider.OnEvent(ea);
            }
            catch (System.Exception excpt)
            {
                ClTrace.WriteLine(excpt.Message);
            }
        }

        /// <summary>
        /// Returns a held call to the established state, the same state establishedcall sets, and
        /// raises a retrieved event with the local number as retrieving device.
        /// </summary>
        [OperationContract]
        [WebGet]
        public void unholdcall(string device, string ip, string callid, string local, string remote)
        {
            ClTrace.WriteLine("holdcall [device : {0}, ip: {1}, callid: {2}, local: {3}, remote: {4}]", device, ip, callid, local, remote);

            try
            {
                string mylocal = telFromTelURI(local);
                updateHttpConnection(mylocal, callid, remote, EHttpState.established);

                EventPDU pdu = new EventPDU();
                ((RetrievedEvent)pdu.RetrievedEvent).MonitorCrossRefID = mylocal;
                ((ConnectionID)((RetrievedEvent)pdu.RetrievedEvent).RetrievedConnection).Choice.Sequence.CallID = callid;
                ((LocalDeviceID)((ConnectionID)((RetrievedEvent)pdu.RetrievedEvent).RetrievedConnection).Choice.DeviceID).TypeOfNumber = 1;
                ((LocalDeviceID)((ConnectionID)((RetrievedEvent)pdu.RetrievedEvent).RetrievedConnection).Choice.DeviceID).Number = mylocal;
                ((DeviceID)((SubjectDeviceID)((RetrievedEvent)pdu.RetrievedEvent).RetrievingDevice).Choice.DeviceIdentifier).TypeOfNumber = 1;
                ((DeviceID)((SubjectDeviceID)((RetrievedEvent)pdu.RetrievedEvent).RetrievingDevice).Choice.DeviceIdentifier).Number = mylocal;
                ((RetrievedEvent)pdu.RetrievedEvent).LocalConnectionInfo = 1;
                ((RetrievedEvent)pdu.RetrievedEvent).Cause = 77;
                ProviderEventArgs ea = new ProviderEventArgs(MyProvider.m_Id, MyProvider.m_pbxType, MyProvider.m_pbxLink.Ip, telFromTelURI(local), 0, pdu);
                MyProvider.OnEvent(ea);
            }
            catch (System.Exception excpt)
            {
                ClTrace.WriteLine(excpt.Message);
            }
        }

        /// <summary>
        /// Only writes the notification to the console; it changes no call state and raises no
        /// event.
        /// </summary>
        [OperationContract]
        [WebGet]
        public void answsercall(string device, string ip, string callid, string local, string remote)
        {
            System.Console.WriteLine("answsercall [device : {0}, ip: {1}, callid: {2}, remote: {3}]", device, ip, callid, remote);
        }

        /// OFF HOOK and on Hook //////

        [OperationContract]
        [WebGet]
        public void offkook(string device, string ip, string model, string firmware)
        {
            // Creates or refreshes the registration for a device. This is the only shown place
            // that records a device's IP, which busyidle needs to find the device again.
            ClTrace.WriteLine("offkook [device : {0}, ip: {1}, model: {2}, firmware: {3} ]", device, ip, model, firmware);

            CHTTPDialog des = null;

            // Re-registration overwrites ip, model and firmware in place. The entry object is
            // kept, so the device's IP follows whatever the device last reported.
            if (!dictDevices.ContainsKey(device))
            {
                ClTrace.WriteLine("offkook new device [device : {0}, ip: {1}]", device, ip);

                des = new CHTTPDialog();
                des.device = device;
                des.ip = ip;
                des.model = model;
                des.firmware = firmware;
                dictDevices.Add(device, des);
            }
            else
            {
                des = dictDevices[device];
                des.device = device;
                des.ip = ip;
                des.model = model;
                des.firmware = firmware;
            }
        }

        [OperationContract]
        [WebGet]
        public void onkook(string ip)
        {
            ClTrace.WriteLine("onkook [ip: {0} ]", ip);
        }
        
        ///// transfer //////

        [OperationContract]
        [WebGet]
        public void transfercall(string device, string ip, string callid, string local, string remote)
        {
            ClTrace.WriteLine("transfercall [device : {0}, ip: {1}, callid: {2}, remote: {3}]", device, ip, callid, remote);
        }

        [OperationContract]
        [WebGet]
        public void blindtransfer(string device, string ip, string callid, string local, string remote)
        {
            ClTrace.WriteLine("blindtransfer [device : {0}, ip: {1}, callid: {2}, remote: {3}]", device, ip, callid, remote);
        }

        [OperationContract]
        [WebGet]
        public void attendedtransfer(string device, string ip, string callid, string local, string remote)
        {
            ClTrace.WriteLine("attendedtransfer [device : {0}, ip: {1}, callid: {2}, remote: {3}]", device, ip, callid, remote);
        }

        [OperationContract]
        [WebGet]
        public void forwardcall(string device, string ip, string callid, string local, string remote)
        {
            ClTrace.WriteLine("forwardcall [device : {0}, ip: {1}, callid: {2}, remote: {3}]", device, ip, callid, remote);
        }

        [OperationContract]
        [WebGet]
        public void rejectcall(string device, string ip, string callid, string local, string remote)
        {
            ClTrace.WriteLine("rejectcall [device : {0}, ip: {1}, callid: {2}, remote: {3}]", device, ip, callid, remote);
            // A rejected call is handled exactly like a missed call, so it clears the call and
            // raises the same connection-cleared event.
            missedcall(device, ip, callid, local, remote);
        }

        [OperationContract]
        [WebGet]
        public void transferfinished(string device, string ip, string callid, string local, string remote)
        {
            ClTrace.WriteLine("transferfinished [device : {0}, ip: {1}, callid: {2}, remote: {3}]", device, ip, callid, remote);
            string mylocal = telFromTelURI(local);

            // The lock on calls is held across terminatedcall, which takes the same lock again,
            // both directly and through updateHttpConnection. C# monitors are re-entrant, so the
            // same thread can take it again.
            lock (calls)
            {
                CHTTPConnection con = null;

                if (deviceconnections.ContainsKey(mylocal))
                {
                    con = deviceconnections[mylocal];
                    // The device argument of terminatedcall is only traced, so passing mylocal
                    // there does not change which call is cleared.
                    terminatedcall(mylocal, ip, con.callid, local, con.remote);
                }
            }
        }

        [OperationContract]
        [WebGet]
        public void transferfailed(string device, string ip, string callid, string local, string remote)
        {
            ClTrace.WriteLine("transferfailed [device : {0}, ip: {1}, callid: {2}, remote: {3}]", device, ip, callid, remote);
        }




        [OperationContract]
        [WebGet]
        public void idlebusy(string ip)
        {
        }

        /// <summary>
        /// Treats the device at this IP as idle. The device is resolved through dictDevices, so an
        /// IP never registered by offkook produces nothing. For a known device, all of its calls
        /// are removed at once and a single connection-cleared event is raised.
        /// </summary>
        [OperationContract]
        [WebGet]
        public void busyidle(string ip)
        {
            ClTrace.WriteLine("busyidle [ip: {0}]", ip);

            try
            {
                string mylocal = getDeviceByIp(ip);
                if (mylocal != null)
                {
                    updateHttpConnection(mylocal, null, null, EHttpState.idle);

                    EventPDU pdu = new EventPDU();
                    ((ConnectionClearedEvent)pdu.ConnectionClearedEvent).MonitorCrossRefID = mylocal;
                    ((ConnectionID)((ConnectionClearedEvent)pdu.ConnectionClearedEvent).DroppedConnection).Choice.Sequence.CallID = "ClearConnectionOther";
                    ((LocalDeviceID)((ConnectionID)((ConnectionClearedEvent)pdu.ConnectionClearedEvent).DroppedConnection).Choice.DeviceID).TypeOfNumber = 1;
                    ((LocalDeviceID)((ConnectionID)((ConnectionClearedEvent)pdu.ConnectionClearedEvent).DroppedConnection).Choice.DeviceID).Number = mylocal;
                    ((DeviceID)((SubjectDeviceID)((ConnectionClearedEvent)pdu.ConnectionClearedEvent).ReleasingDevice).Choice.DeviceIdentifier).TypeOfNumber = 1;
                    ((DeviceID)((SubjectDeviceID)((ConnectionClearedEvent)pdu.ConnectionClearedEvent).ReleasingDevice).Choice.DeviceIdentifier).Number = mylocal;
                    ((ConnectionClearedEvent)pdu.ConnectionClearedEvent).LocalConnectionInfo = 5;
                    ((ConnectionClearedEvent)pdu.ConnectionClearedEvent).Cause = 78;
                    // The device name from getDeviceByIp is used directly here, because no tel URI
                    // is involved in this notification.
                    ProviderEventArgs ea = new ProviderEventArgs(MyProvider.m_Id, MyProvider.m_pbxType, MyProvider.m_pbxLink.Ip, mylocal, 0, pdu);
                    MyProvider.OnEvent(ea);
                }
            }
            catch (System.Exception excpt)
            {
                ClTrace.WriteLine(excpt.Message);
            }
        }

        [OperationContract]
        [WebGet]
        public void method(string name)
        {            
            Console.WriteLine("methode appelÃ©e", name);
        }

        /// <summary>
        /// Returns the IP most recently reported by offkook for the device, or null when the device
        /// was never registered.
        /// </summary>
        public string getMyHTTPAddress(string device)
        {
            if (!dictDevices.ContainsKey(device))
            {
                ClTrace.WriteLine("getMyHTTPAddress device not registered[{0}]", device);
                return null;
            }

            return dictDevices[device].ip;
        }

        /// <summary>
        /// Returns the version stored in the device's registration, or 0 when the device was never
        /// registered. offkook does not set version.
        /// </summary>
        public int getMyVersion(string device)
        {
            if (!dictDevices.ContainsKey(device))
            {
                ClTrace.WriteLine("getMyHTTPAddress device not registered[{0}]", device);
                return 0;
            }

            return dictDevices[device].version;
        }

        /// <summary>
        /// Returns -1 when the device has no registration and 0 otherwise.
        /// </summary>
        public long SendPDU(string device, Object objPdu)
        {
            if (!dictDevices.ContainsKey(device))
            {
                ClTrace.WriteLine("getMyHTTPAddress device not registered[{0}]", device);
                return -1;
            }

            return 0;
        }
    }
}
