/*
 * Exposes a WCF service whose HTTP GET operations Android phones call to report registration, call
 * progress and idle state, and turns each report into a CSTA event passed to the owning CProvider
 * through OnEvent. Three static sorted lists, shared by every instance, hold the phone records
 * keyed by device, the call connections keyed by "device-callid", and the connection last touched
 * per device. onready, ondisconnect and offkook create or refresh a phone record. The call
 * operations reduce the local URI with telFromTelURI, update the connection table through
 * updateHttpConnection, and then build and raise the matching event. MyProvider must be assigned
 * before any event-raising operation runs, because each one reads its id, PBX type and link
 * address.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Web.Services;
using System.Xml.Serialization;
using Telvirex.TWS.GenericClass;

using TWS_Database;

#endregion

namespace Telvirex.TWS.Server.CTI
{
    /// <summary>
    /// Class defines provider for Android devices
    /// </summary>
    [ServiceContract]
    public class CAndroidPhoneProvider
    {
        #region Variables

        /// <summary>
        /// Phone records keyed by the raw device string from onready, ondisconnect or offkook;
        /// getDeviceByIp, getMyHTTPAddress, getMyVersion and SendPDU all look phones up here. Being
        /// static, it is shared across every service instance.
        /// </summary>
        static SortedList<string, CHTTPDialog> m_phones;
        /// <summary>
        /// Call connections keyed by getConnectionKey(device, callid), where device is the value
        /// telFromTelURI returned for the call's local URI. Every access in this class that goes
        /// through updateHttpConnection, getCallNumber or clearedcall locks on this list.
        /// </summary>
        static SortedList<string, CHTTPConnection> m_ConnectionList;
        /// <summary>
        /// Maps each device to the connection that updateHttpConnection touched most recently for
        /// it. Entries are added or replaced under the m_ConnectionList lock, and the cleared and
        /// idle paths leave them in place.
        /// </summary>
        static SortedList<string, CHTTPConnection> m_DeviceConnection;
        private CProvider m_provider;

        #endregion

        #region Properties

        /// <summary>
        /// Owning provider that receives every event raised here; the operations read its m_Id,
        /// m_pbxType and m_pbxLink.Ip to build ProviderEventArgs.
        /// </summary>
        public CProvider MyProvider
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_provider; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_provider = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates the three shared lists only once: the first instance finds m_phones null and
        /// fills all three, and later instances reuse them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CAndroidPhoneProvider()
        {
            if (m_phones == null)
            {
                m_phones = new SortedList<string, CHTTPDialog>();
                m_ConnectionList = new SortedList<string, CHTTPConnection>();
                m_DeviceConnection = new SortedList<string, CHTTPConnection>();
            }
        }

        /// <summary>
        /// Builds the connection table key by joining device and callid with a dash, so device
        /// "100" and callid "7" give "100-7".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string getConnectionKey(string device, string callid)
        {
            return device + "-" + callid;
        }

        /// <summary>
        /// Returns the zero-based position of callid among the device's connections, ordered by
        /// creation ticks. It counts the entries that come before the match, and if callid is
        /// absent it returns the total number of connections for that device.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int getCallNumber(string device, string callid)
        {
            int ret = 0;
            lock (m_ConnectionList)
            {
                // OrderBy is stable, so connections that share a creation tick keep the key order
                // of the sorted list.
                var connections = from c in m_ConnectionList.Values where c.device == device orderby c.created select c.callid;

                // Example: connections created in the order A, B, C give 1 for callid B, and 3 for
                // callid Z, which is not present.
                foreach(string connection in connections.ToArray())
                {
                    if(connection == callid)
                    {
                        break;
                    }
                    ret++;
                }

            }
            return ret;
        }

        /// <summary>
        /// Applies one state change to the connection table under its lock and returns the affected
        /// connection. The state cleared removes the single device-callid entry, and idle removes
        /// every entry for the device; both return null. Any other state inserts or refreshes the
        /// entry, copies in all the arguments, and records it as the device's latest connection.
        /// Any exception inside the lock is swallowed, and the method then returns whatever
        /// connection was set before the failure.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CHTTPConnection updateHttpConnection(string device, string callid, string remote, EHttpState state)
        {
            CHTTPConnection connection = null;
            // The same lock guards m_DeviceConnection, so the connection table and the per-device
            // latest entry change together.
            lock (m_ConnectionList)
            {
                try
                {
                    if (state == EHttpState.cleared) // Clear HTTP connection
                    {
                        string connectionkey = getConnectionKey(device, callid);
                        if (m_ConnectionList.ContainsKey(connectionkey))
                        {
                            m_ConnectionList.Remove(connectionkey);
                        }
                    }
                    else if (state == EHttpState.idle) // Clear HTTP all connections
                    {
                        // The keys are copied with ToArray before any removal, because removing
                        // entries from the list while enumerating its Values would invalidate the
                        // enumeration.
                        foreach (string conkey in (from c in m_ConnectionList.Values where c.device == device select c.key).ToArray())
                        {
                            m_ConnectionList.Remove(conkey);
                        }
                    }
                    else
                    {
                        string connectionkey = getConnectionKey(device, callid);
                        // A new entry gets its creation tick only here. Later updates keep that
                        // tick, so getCallNumber keeps a call's original position.
                        if (!m_ConnectionList.ContainsKey(connectionkey))
                        {
                            connection = new CHTTPConnection();
                            connection.created = DateTime.Now.Ticks;
                            m_ConnectionList.Add(connectionkey, connection);
                        }
                        else
                        {
                            connection = m_ConnectionList[connectionkey];
                        }
                        // These fields are rewritten on both paths, so an existing entry takes the
                        // latest remote, state and update time.
                        connection.key = connectionkey;
                        connection.device = device;
                        connection.callid = callid;
                        connection.remote = remote;
                        connection.state = state;
                        connection.updated = DateTime.Now.Ticks;

                        // Update device connection for callid free state
                        if (!m_DeviceConnection.ContainsKey(device))
                        {
                            // A later call from the same device replaces this entry, so it tracks
                            // only the last updated connection, not every open call.
                            m_DeviceConnection.Add(device, connection);
                        }
                        else
                        {
                            m_DeviceConnection[device] = connection;
                        }

                    }
                }
                catch (Exception) { }
            }
            // Returns null for cleared, for idle, and when an exception occurred before a
            // connection was assigned.
            return connection;
        }

        /// <summary>
        /// Reduces a tel or SIP style URI to its number part, and returns an empty string for null
        /// or blank input. Only input that contains ';' is changed: "tel:+4912345;phone-context=x"
        /// gives "+4912345". Input without ';' is returned whole, so "tel:+4912345" stays as it is.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string telFromTelURI(string telURI)
        {
            if (string.IsNullOrWhiteSpace(telURI))
            {
                return string.Empty;
            }

            string[] fields = telURI.Split("@".ToCharArray());
            string peer = string.Empty;
            string telurl = string.Empty;
            // The split is on ';', and only the text before the first ';' is examined further.
            string[] nums = telURI.Split(";".ToCharArray());
            if (nums.Length > 1)
            {
                // fs[1] is only the text between the first and second colon, so "sip:123:5060;x"
                // gives "123".
                string[] fs = nums[0].Split(":".ToCharArray());
                if (fs.Length > 1)
                {
                    peer = fs[1];
                }
                else
                {
                    // With a ';' but no ':' in the first segment, the whole input is returned
                    // including its parameters, so "123;x" stays "123;x".
                    peer = telURI;
                }
                return peer;
            }
            else
            {
                return telURI;
            }
        }

        /// <summary>
        /// Returns the device of the first phone in key order whose stored ip equals the argument,
        /// or null if none matches. An exception during the scan is swallowed and also yields null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string getDeviceByIp(string ip)
        {
            try
            {
                foreach (CHTTPDialog phone in m_phones.Values)
                {
                    if (phone.ip == ip)
                    {
                        return phone.device;
                    }
                }
            }
            catch (Exception) { }

            return null;
        }

        #endregion

        #region Operations

        /// <summary>
        /// Registers or refreshes the phone under its raw device string and raises a BackInService
        /// event for it. The event's number fields carry the raw device, while the
        /// ProviderEventArgs carries the reduced number from telFromTelURI.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [OperationContract] [WebGet]
        public void onready(string device, string ip)
        {
            Prironor.Trace.ClTrace.WriteLine("device: {0} ip: {1} onready ImmediateAccess", device, ip);

            try
            {
                CHTTPDialog phone = null;
                // SortedList.ContainsKey throws on a null key, so a request with no device goes to
                // the catch and is only traced.
                if (!m_phones.ContainsKey(device))
                {
                	Prironor.Trace.ClTrace.WriteLine("device: {0} ip: {1} onready FirstAccess", device, ip);
                    phone = new CHTTPDialog();
                    phone.device = device;
                    phone.ip = ip;
                    m_phones.Add(device, phone);
                }
                else
                {
                    phone = m_phones[device];
                    phone.device = device;
                    phone.ip = ip;
                }

                // The result is only the reduced number when the device contains ';'; otherwise it
                // equals the device string.
                string deviceTel = telFromTelURI(device);

                // The PDU's nested members are used without being assigned here, so they must
                // already exist when the EventPDU is constructed.
                CSTAp3XMLEd3.PDUS.EventPDU BackInService = new CSTAp3XMLEd3.PDUS.EventPDU();
                BackInService.BackInServiceEvent.MonitorCrossRefID = device;
                BackInService.BackInServiceEvent.Device.DeviceIdentifier.Number = device;
                BackInService.BackInServiceEvent.Cause = 3; // manual

                // If MyProvider is unset, this line throws NullReferenceException, which the catch
                // below traces; the phone record stays updated even so.
                ProviderEventArgs upar = new ProviderEventArgs(this.MyProvider.m_Id, this.MyProvider.m_pbxType, this.MyProvider.m_pbxLink.Ip, deviceTel, 0, BackInService);
                this.MyProvider.OnEvent(upar);
            }
            catch (Exception ex)
            {
                Prironor.Trace.ClTrace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Raises an OutOfService event for the device. It also creates a phone record if none
        /// exists, so a disconnect from an unknown device still registers it with its ip.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [OperationContract] [WebGet]
        public void ondisconnect(string device, string ip)
        {
            Prironor.Trace.ClTrace.WriteLine("device: {0} ip: {1} ondisconnect ImmediateAccess", device, ip);

            try
            {
                CHTTPDialog phone = null;
                if (!m_phones.ContainsKey(device))
                {
                	Prironor.Trace.ClTrace.WriteLine("device: {0} ip: {1} onready FirstAccess", device, ip);
                    phone = new CHTTPDialog();
                    phone.device = device;
                    phone.ip = ip;
                    m_phones.Add(device, phone);
                }
                else
                {
                    phone = m_phones[device];
                    phone.device = device;
                    phone.ip = ip;
                }

                string deviceTel = telFromTelURI(device);

                // Cause 99 is sent here, in contrast to the manual cause 3 used by onready.
                CSTAp3XMLEd3.PDUS.EventPDU OutOfService = new CSTAp3XMLEd3.PDUS.EventPDU();
                OutOfService.OutOfServiceEvent.MonitorCrossRefID = device;
                OutOfService.OutOfServiceEvent.Device.DeviceIdentifier.Number = device;
                OutOfService.OutOfServiceEvent.Cause = 99; // other
                
                ProviderEventArgs upar = new ProviderEventArgs(this.MyProvider.m_Id, this.MyProvider.m_pbxType, this.MyProvider.m_pbxLink.Ip, deviceTel, 0, OutOfService);
                this.MyProvider.OnEvent(upar);
            }
            catch (Exception ex)
            {
                Prironor.Trace.ClTrace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Reports a ringing inbound call. The device and ip arguments are only traced; the
        /// connection and the event use the number reduced from local, so connections are tracked
        /// by local number rather than by registered device.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [OperationContract] [WebGet]
        public void incommingcall(string device, string ip, string callid, string local, string remote)
        {
            Prironor.Trace.ClTrace.WriteLine("device: {0} ip: {1} incommingcall ImmediateAccess callid: {2} local: {3} remote: {4}", device, ip, callid, local, remote);

            try
            {
                string deviceTel = telFromTelURI(local);
                
                // Records the connection before the event is raised, so a handler that calls
                // getCallNumber already sees this call.
                updateHttpConnection(deviceTel, callid, remote, EHttpState.incomming);

                CSTAp3XMLEd3.PDUS.EventPDU Delivered = new CSTAp3XMLEd3.PDUS.EventPDU();
                Delivered.DeliveredEvent.MonitorCrossRefID = deviceTel;
                Delivered.DeliveredEvent.Connection.Choice.Sequence.CallID = callid;
                Delivered.DeliveredEvent.Connection.Choice.DeviceID.TypeOfNumber = 1; // local number
                Delivered.DeliveredEvent.Connection.Choice.DeviceID.Number = deviceTel;
                Delivered.DeliveredEvent.AlertingDevice.Choice.DeviceIdentifier.TypeOfNumber = 1; // local number
                Delivered.DeliveredEvent.AlertingDevice.Choice.DeviceIdentifier.Number = deviceTel;
                Delivered.DeliveredEvent.CallingDevice.Choice.DeviceIdentifier.TypeOfNumber = 1; // local number
                Delivered.DeliveredEvent.CallingDevice.Choice.DeviceIdentifier.Number = remote;
                Delivered.DeliveredEvent.CalledDevice.Choice.DeviceIdentifier.TypeOfNumber = 1; // local number
                Delivered.DeliveredEvent.CalledDevice.Choice.DeviceIdentifier.Number = deviceTel;
                // The last redirection device is marked not known, because the request carries no
                // redirection information.
                Delivered.DeliveredEvent.LastRedirectionDevice.Choice.NotKnown.Empty = null;
                Delivered.DeliveredEvent.LocalConnectionInfo = 1; // alerting
                Delivered.DeliveredEvent.Cause = 77; // new call
                
                // The number passed to ProviderEventArgs is deviceTel, the same value used as
                // MonitorCrossRefID.
                ProviderEventArgs upar = new ProviderEventArgs(this.MyProvider.m_Id, this.MyProvider.m_pbxType, this.MyProvider.m_pbxLink.Ip, deviceTel, 0, Delivered);
                this.MyProvider.OnEvent(upar);
            }
            catch (Exception ex)
            {
                Prironor.Trace.ClTrace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Reports an outbound call by raising two events for the same call: Originated first, then
        /// Delivered with the remote side as the alerting device. Handlers receive them in that
        /// order.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [OperationContract] [WebGet]
        public void outgoingcall(string device, string ip, string callid, string local, string remote)
        {
            Prironor.Trace.ClTrace.WriteLine("device: {0} ip: {1} outgoingcall ImmediateAccess callid: {2} local: {3} remote: {4}", device, ip, callid, local, remote);

            try
            {
                string deviceTel = telFromTelURI(local);

                // The connection is stored in state outgoing before either event goes out.
                updateHttpConnection(deviceTel, callid, remote, EHttpState.outgoing);

                // Here remote fills OriginatingDevice while CallingDevice holds the local number;
                // the fields are set exactly as written.
                CSTAp3XMLEd3.PDUS.EventPDU Originated = new CSTAp3XMLEd3.PDUS.EventPDU();
                Originated.OriginatedEvent.MonitorCrossRefID = deviceTel;
                Originated.OriginatedEvent.OriginatedConnection.Choice.Sequence.CallID = callid;
                Originated.OriginatedEvent.OriginatedConnection.Choice.DeviceID.TypeOfNumber = 1; // local number
                Originated.OriginatedEvent.OriginatedConnection.Choice.DeviceID.Number = deviceTel;
                Originated.OriginatedEvent.OriginatingDevice.TypeOfNumber = 1; // local number
                Originated.OriginatedEvent.OriginatingDevice.Number = remote;
                Originated.OriginatedEvent.CallingDevice.Choice.DeviceIdentifier.TypeOfNumber = 1; // local number
                Originated.OriginatedEvent.CallingDevice.Choice.DeviceIdentifier.Number = deviceTel;
                Originated.OriginatedEvent.CalledDevice.Choice.DeviceIdentifier.TypeOfNumber = 1; // local number
                Originated.OriginatedEvent.CalledDevice.Choice.DeviceIdentifier.Number = remote;
                Originated.OriginatedEvent.LocalConnectionInfo = 1; // alerting
                Originated.OriginatedEvent.Cause = 77; // new call
                
                ProviderEventArgs upar = new ProviderEventArgs(this.MyProvider.m_Id, this.MyProvider.m_pbxType, this.MyProvider.m_pbxLink.Ip, deviceTel, 0, Originated);
                this.MyProvider.OnEvent(upar);
                
                // Delivered mirrors incommingcall with the roles swapped: remote is both the
                // alerting and the called device, and the local number is the calling device.
                CSTAp3XMLEd3.PDUS.EventPDU Delivered = new CSTAp3XMLEd3.PDUS.EventPDU();
                Delivered.DeliveredEvent.MonitorCrossRefID = deviceTel;
                Delivered.DeliveredEvent.Connection.Choice.Sequence.CallID = callid;
                Delivered.DeliveredEvent.Connection.Choice.DeviceID.TypeOfNumber = 1; // local number
                Delivered.DeliveredEvent.Connection.Choice.DeviceID.Number = deviceTel;
                Delivered.DeliveredEvent.AlertingDevice.Choice.DeviceIdentifier.TypeOfNumber = 1; // local number
                Delivered.DeliveredEvent.AlertingDevice.Choice.DeviceIdentifier.Number = remote;
                Delivered.DeliveredEvent.CallingDevice.Choice.DeviceIdentifier.TypeOfNumber = 1; // local number
                Delivered.DeliveredEvent.CallingDevice.Choice.DeviceIdentifier.Number = deviceTel;
                Delivered.DeliveredEvent.CalledDevice.Choice.DeviceIdentifier.TypeOfNumber = 1; // local number
                Delivered.DeliveredEvent.CalledDevice.Choice.DeviceIdentifier.Number = remote;
                Delivered.DeliveredEvent.LastRedirectionDevice.Choice.NotKnown.Empty = null;
                Delivered.DeliveredEvent.LocalConnectionInfo = 1; // alerting
                Delivered.DeliveredEvent.Cause = 77; // new call
                
                upar = new ProviderEventArgs(this.MyProvider.m_Id, this.MyProvider.m_pbxType, this.MyProvider.m_pbxLink.Ip, deviceTel, 0, Delivered);
                this.MyProvider.OnEvent(upar);
            }
            catch (Exception ex)
            {
                Prironor.Trace.ClTrace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Removes the call's connection and raises ConnectionCleared with local connection info 5
        /// and cause 78.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [OperationContract] [WebGet]
        public void clearedcall(string device, string ip, string callid, string local, string remote)
        {
            Prironor.Trace.ClTrace.WriteLine("device: {0} ip: {1} clearedcall ImmediateAccess callid: {2} local: {3} remote: {4}", device, ip, callid, local, remote);

            try
            {
                string deviceTel = telFromTelURI(local);
                string connectionkey = getConnectionKey(deviceTel, callid);
                // The entry is removed here under the lock, and the lock is released before
                // updateHttpConnection runs. That call then finds no entry for this key, so it
                // changes nothing.
                lock (m_ConnectionList)
                {
                    if (m_ConnectionList.ContainsKey(connectionkey))
                    {
                        m_ConnectionList.Remove(connectionkey);
                    }
                }
         
                // The cleared state touches neither the per-device latest connection nor the phone
                // record.
                updateHttpConnection(deviceTel, callid, remote, EHttpState.cleared);

                // DroppedConnection and ReleasingDevice both carry the local number; remote is
                // used only in the trace and in the call above.
                CSTAp3XMLEd3.PDUS.EventPDU Clearned = new CSTAp3XMLEd3.PDUS.EventPDU();
                Clearned.ConnectionClearedEvent.MonitorCrossRefID = deviceTel;
                Clearned.ConnectionClearedEvent.DroppedConnection.Choice.Sequence.CallID = callid;
                Clearned.ConnectionClearedEvent.DroppedConnection.Choice.DeviceID.TypeOfNumber = 1; // local number
                Clearned.ConnectionClearedEvent.DroppedConnection.Choice.DeviceID.Number = deviceTel;
                Clearned.ConnectionClearedEvent.ReleasingDevice.Choice.DeviceIdentifier.TypeOfNumber = 1; // local number
                Clearned.ConnectionClearedEvent.ReleasingDevice.Choice.DeviceIdentifier.Number = deviceTel;
                Clearned.ConnectionClearedEvent.LocalConnectionInfo = 5; // null
                Clearned.ConnectionClearedEvent.Cause = 78; // disconnected
                
                ProviderEventArgs upar = new ProviderEventArgs(this.MyProvider.m_Id, this.MyProvider.m_pbxType, this.MyProvider.m_pbxLink.Ip, deviceTel, 0, Clearned);
                this.MyProvider.OnEvent(upar);
            }
            catch (Exception ex)
            {
                Prironor.Trace.ClTrace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Raises an Established event. direction "in" makes the local number the answering and
        /// called device with remote as the caller. Any other value, null included, is treated as
        /// outbound, so remote answers and the local number calls.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [OperationContract] [WebGet]
        public void establishedcall(string device, string ip, string callid, string local, string remote, string direction)
        {
            Prironor.Trace.ClTrace.WriteLine("device: {0} ip: {1} establishedcall ImmediateAccess callid: {2} local: {3} remote: {4} direction: {5}", device, ip, callid, local, remote, direction);

            try
            {
                string deviceTel = telFromTelURI(local);

                updateHttpConnection(deviceTel, callid, remote, EHttpState.established);
                
                CSTAp3XMLEd3.PDUS.EventPDU Established = new CSTAp3XMLEd3.PDUS.EventPDU();
                Established.EstablishedEvent.MonitorCrossRefID = deviceTel;
                Established.EstablishedEvent.EstablishedConnection.Choice.Sequence.CallID = callid;
                Established.EstablishedEvent.EstablishedConnection.Choice.DeviceID.TypeOfNumber = 1; // local number
                Established.EstablishedEvent.EstablishedConnection.Choice.DeviceID.Number = deviceTel;
                // The comparison is exact and case-sensitive, so "In" or "IN" takes the outbound
                // branch.
                if(direction == "in")
                {
                    Established.EstablishedEvent.AnsweringDevice.Choice.DeviceIdentifier.TypeOfNumber = 1; // local number
                    Established.EstablishedEvent.AnsweringDevice.Choice.DeviceIdentifier.Number = deviceTel;
                    Established.EstablishedEvent.CallingDevice.Choice.DeviceIdentifier.TypeOfNumber = 1; // local number
                    Established.EstablishedEvent.CallingDevice.Choice.DeviceIdentifier.Number = remote;
                    Established.EstablishedEvent.CalledDevice.Choice.DeviceIdentifier.TypeOfNumber = 1; // local number
                    Established.EstablishedEvent.CalledDevice.Choice.DeviceIdentifier.Number = deviceTel;
                }
                else
                {
                    Established.EstablishedEvent.AnsweringDevice.Choice.DeviceIdentifier.TypeOfNumber = 1; // local number
                    Established.EstablishedEvent.AnsweringDevice.Choice.DeviceIdentifier.Number = remote;
                    Established.EstablishedEvent.CallingDevice.Choice.DeviceIdentifier.TypeOfNumber = 1; // local number
                    Established.EstablishedEvent.CallingDevice.Choice.DeviceIdentifier.Number = deviceTel;
                    Established.EstablishedEvent.CalledDevice.Choice.DeviceIdentifier.TypeOfNumber = 1; // local number
                    Established.EstablishedEvent.CalledDevice.Choice.DeviceIdentifier.Number = remote;
                }
                Established.EstablishedEvent.LastRedirectionDevice.Choice.NotKnown.Empty = null;
                // Uses the same LocalConnectionInfo value, 1, that the Delivered and Originated
                // events here mark as alerting.
                Established.EstablishedEvent.LocalConnectionInfo = 1;
                Established.EstablishedEvent.Cause = 77; // new call

                ProviderEventArgs upar = new ProviderEventArgs(this.MyProvider.m_Id, this.MyProvider.m_pbxType, this.MyProvider.m_pbxLink.Ip, deviceTel, 0, Established);
                this.MyProvider.OnEvent(upar);
            }
            catch (Exception ex)
            {
                Prironor.Trace.ClTrace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Stores the connection in state hold and raises a Held event in which the local number is
        /// both the held connection and the holding device.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [OperationContract] [WebGet]
        public void holdcall(string device, string ip, string callid, string local, string remote)
        {
            Prironor.Trace.ClTrace.WriteLine("device: {0} ip: {1} holdcall ImmediateAccess callid: {2} local: {3} remote: {4}", device, ip, callid, local, remote);

            try
            {
                string deviceTel = telFromTelURI(local);

                // Marking the connection hold does not alter its creation tick, so getCallNumber
                // returns the same position for it.
                updateHttpConnection(deviceTel, callid, remote, EHttpState.hold);

                CSTAp3XMLEd3.PDUS.EventPDU Held = new CSTAp3XMLEd3.PDUS.EventPDU();
                Held.HeldEvent.MonitorCrossRefID = deviceTel;
                Held.HeldEvent.HeldConnection.Choice.Sequence.CallID = callid;
                Held.HeldEvent.HeldConnection.Choice.DeviceID.TypeOfNumber = 1; // local number
                Held.HeldEvent.HeldConnection.Choice.DeviceID.Number = deviceTel;
                Held.HeldEvent.HoldingDevice.Choice.DeviceIdentifier.TypeOfNumber = 1; // local number
                Held.HeldEvent.HoldingDevice.Choice.DeviceIdentifier.Number = deviceTel;
                // LocalConnectionInfo 3 marks the hold state, while the cause stays 77 as in the
                // other call events.
                Held.HeldEvent.LocalConnectionInfo = 3; // hold
                Held.HeldEvent.Cause = 77; // new call
                
                ProviderEventArgs upar = new ProviderEventArgs(this.MyProvider.m_Id, this.MyProvider.m_pbxType, this.MyProvider.m_pbxLink.Ip, deviceTel, 0, Held);
                this.MyProvider.OnEvent(upar);
            }
            catch (Exception ex)
            {
                Prironor.Trace.ClTrace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Puts the connection back to established and raises a Retrieved event for the local
        /// number. The trace text here is the same as in holdcall.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [OperationContract] [WebGet]
        public void unholdcall(string device, string ip, string callid, string local, string remote)
        {
            Prironor.Trace.ClTrace.WriteLine("device: {0} ip: {1} holdcall ImmediateAccess callid: {2} local: {3} remote: {4}", device, ip, callid, local, remote);

            try
            {
                string deviceTel = telFromTelURI(local);

                // No separate retrieved state is stored; the connection simply returns to
                // established.
                updateHttpConnection(deviceTel, callid, remote, EHttpState.established);
                
                CSTAp3XMLEd3.PDUS.EventPDU Retrieved = new CSTAp3XMLEd3.PDUS.EventPDU();
                Retrieved.RetrievedEvent.MonitorCrossRefID = deviceTel;
                Retrieved.RetrievedEvent.RetrievedConnection.Choice.Sequence.CallID = callid;
                Retrieved.RetrievedEvent.RetrievedConnection.Choice.DeviceID.TypeOfNumber = 1; // local number
                Retrieved.RetrievedEvent.RetrievedConnection.Choice.DeviceID.Number = deviceTel;
                Retrieved.RetrievedEvent.RetrievingDevice.Choice.DeviceIdentifier.TypeOfNumber = 1; // local number
                Retrieved.RetrievedEvent.RetrievingDevice.Choice.DeviceIdentifier.Number = deviceTel;
                Retrieved.RetrievedEvent.LocalConnectionInfo = 1;
                Retrieved.RetrievedEvent.Cause = 77; // new call

                ProviderEventArgs upar = new ProviderEventArgs(this.MyProvider.m_Id, this.MyProvider.m_pbxType, this.MyProvider.m_pbxLink.Ip, deviceTel, 0, Retrieved);
                this.MyProvider.OnEvent(upar);
               
            }
            catch (Exception ex)
            {
                Prironor.Trace.ClTrace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Stores the model and firmware along with the ip under the raw device string, without
        /// raising any event. There is no try/catch, so a null device makes ContainsKey throw, and
        /// the exception leaves the operation.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [OperationContract] [WebGet]
        public void offkook(string device, string ip, string model, string firmware)
        {
            Prironor.Trace.ClTrace.WriteLine("device: {0} ip: {1} offkook ImmediateAccess model: {2} firmware: {3}", device, ip, model, firmware);

            CHTTPDialog phone = null;
            // The same create-or-refresh pattern as onready, extended with the model and firmware
            // fields.
            if (!m_phones.ContainsKey(device))
            {
            	Prironor.Trace.ClTrace.WriteLine("device: {0} ip: {1} offkook FirstAccess", device, ip);
                phone = new CHTTPDialog();
                phone.device = device;
                phone.ip = ip;
                phone.model = model;
                phone.firmware = firmware;
                m_phones.Add(device, phone);
            }
            else
            {
                phone = m_phones[device];
                phone.device = device;
                phone.ip = ip;
                phone.model = model;
                phone.firmware = firmware;

            }
        }

        /// <summary>
        /// Only traces the request; it changes no state and raises no event.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [OperationContract] [WebGet]
        public void onkook(string ip)
        {
            Prironor.Trace.ClTrace.WriteLine("ip: {0} onkook ImmediateAccess", ip);
        }

        /// <summary>
        /// Handles a device returning to idle, identified only by ip. It clears every connection
        /// for that device and raises one ConnectionCleared event; an ip that matches no phone does
        /// nothing beyond the trace.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [OperationContract] [WebGet]
        public void busyidle(string ip)
        {
            Prironor.Trace.ClTrace.WriteLine("ip: {0} busyidle ImmediateAccess", ip);

            try
            {
                // The returned value is the registered device string, not a telFromTelURI result.
                // The idle clear below removes only connections whose stored device equals it
                // exactly.
                string deviceTel = getDeviceByIp(ip);
                if(deviceTel != null)
                {
                    // callid and remote are null here, because the idle path reads only the
                    // device.
                    updateHttpConnection(deviceTel, null, null, EHttpState.idle);
                    
                    CSTAp3XMLEd3.PDUS.EventPDU Clearned = new CSTAp3XMLEd3.PDUS.EventPDU();
                    Clearned.ConnectionClearedEvent.MonitorCrossRefID = deviceTel;
                    // CallID "0" is used because the event covers all calls of the device rather
                    // than one call.
                    Clearned.ConnectionClearedEvent.DroppedConnection.Choice.Sequence.CallID = "0";
                    Clearned.ConnectionClearedEvent.DroppedConnection.Choice.DeviceID.TypeOfNumber = 1; // local number
                    Clearned.ConnectionClearedEvent.DroppedConnection.Choice.DeviceID.Number = deviceTel;
                    Clearned.ConnectionClearedEvent.ReleasingDevice.Choice.DeviceIdentifier.TypeOfNumber = 1; // local number
                    Clearned.ConnectionClearedEvent.ReleasingDevice.Choice.DeviceIdentifier.Number = deviceTel;
                    Clearned.ConnectionClearedEvent.LocalConnectionInfo = 5; // null
                    Clearned.ConnectionClearedEvent.Cause = 78; // disconnected

                    ProviderEventArgs upar = new ProviderEventArgs(this.MyProvider.m_Id, this.MyProvider.m_pbxType, this.MyProvider.m_pbxLink.Ip, deviceTel, 0, Clearned);
                    this.MyProvider.OnEvent(upar);
               }
            }
            catch (Exception ex)
            {
                Prironor.Trace.ClTrace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Returns the ip last stored for the device by onready, ondisconnect or offkook, or null
        /// with a trace if the device has no record.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string getMyHTTPAddress(string device)
        {
            if (!m_phones.ContainsKey(device))
            {
                Prironor.Trace.ClTrace.WriteLine("Not found {0}", device);
                return null;
            }

            CHTTPDialog phone = m_phones[device];

            return phone.ip;
        }
        
        /// <summary>
        /// Returns the version stored in the phone record, or 0 with a trace if the device has no
        /// record.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int getMyVersion(string device)
        {
            if (!m_phones.ContainsKey(device))
            {
                Prironor.Trace.ClTrace.WriteLine("Not found {0}", device);
                return 0;
            }

            CHTTPDialog phone = m_phones[device];

            return phone.version;
        }
        
        /// <summary>
        /// Returns -1 with a trace when the device has no phone record, and 0 otherwise.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public long SendPDU(string device, object objPdu)
        {
            if (!m_phones.ContainsKey(device))
            {
                Prironor.Trace.ClTrace.WriteLine("SendPDU not found {0}", device);
                return -1;
            }

            CHTTPDialog phone = m_phones[device];

            return 0;
        }

        #endregion
    }
}
