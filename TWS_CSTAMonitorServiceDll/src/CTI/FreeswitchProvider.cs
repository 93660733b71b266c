/*
 * Bridges a FreeSWITCH event socket to the CSTA event model. Every message the socket service
 * delivers goes through onBasicMessageEvenHandler into the tasks collection, and the Add
 * notifications of that collection become the messages observable. Start waits on that stream to
 * run the auth, myevents and linger exchange, then routes plain-text events to OnChannelCallState.
 * Ringing and hangup states become CSTA Delivered, Originated or ConnectionCleared PDUs, which are
 * handed to the owning CProvider. TranslateAndSendPDU turns MakeCall requests into bgapi originate
 * commands; the connection they are sent on is captured from received messages, so Start must have
 * run first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Text;
using System.Threading.Tasks;
using TWS_Sockets;

namespace Telvirex.TWS.Server.CTI
{
    public class FreeswitchProvider
    {
        SocketClient client;
        FreeswitchSocketService theService;
        /// <summary>
        /// Set by onBasicMessageEvenHandler on each incoming message, so every send goes through
        /// whichever connection last delivered a message; it has no value until the first message
        /// arrives.
        /// </summary>
        private ISocketConnection connection;
        /// <summary>
        /// Built in Start from the Add notifications of tasks. A subscriber sees only messages
        /// added after it subscribes, so each wait is created before the command that triggers its
        /// reply.
        /// </summary>
        private IObservable<BasicMessage> messages;
        /// <summary>
        /// Holding buffer for received messages. Consumed messages (the auth request, the first
        /// command reply, handled events) are removed so they do not pile up. Those removals raise
        /// Remove notifications, which messages filters out.
        /// </summary>
        private ObservableCollection<BasicMessage> tasks;
        /// <summary>
        /// Becomes true only after the whole login sequence in Start has received its replies.
        /// </summary>
        private bool m_Connected = false;
        public Boolean Connected
        {
            get { return m_Connected; }
        }
        /// <summary>
        /// Supplies the id, PBX type and PBX IP stamped on every outgoing event, and OnEvent, the
        /// sink that receives them.
        /// </summary>
        private CProvider Provider { get; set; }

        public IObservable<BasicMessage> Messages
        {
            get
            {
                // AsObservable hides the underlying query so callers can only subscribe; messages
                // has no value until Start has run.
                return messages.AsObservable();
            }

        }

        public FreeswitchProvider(CProvider provider)
        {
            Provider = provider;
            tasks = new ObservableCollection<BasicMessage>();
            m_Connected = false;
        }

        /// <summary>
        /// Connects to ip:port and waits for the server's auth/request. For the lowercase form it
        /// sends auth, myevents and linger in turn, waiting for a command/reply after each, and
        /// returns true only once all three replies have arrived. context is sent as the linger
        /// argument.
        /// </summary>
        public async Task<bool> Start(string ip, int port, string password, string context)
        {
            int bufferSize = 2048;
            // Two newline bytes (ASCII 10), the blank line that ends each event socket message,
            // which the socket client uses to split the stream.
            byte[] prefix = new byte[] { 10, 10 };

            theService = new FreeswitchSocketService(onBasicMessageEvenHandler);
            // Wraps tasks.CollectionChanged as an observable; each subscriber attaches its own
            // handler. The conversion lambda adapts the generic delegate to
            // NotifyCollectionChangedEventHandler.
            var source = Observable.FromEventPattern<NotifyCollectionChangedEventHandler, NotifyCollectionChangedEventArgs>(
                                        ev => (NotifyCollectionChangedEventHandler)ev.Invoke,
                                        h => tasks.CollectionChanged += h,
                                        h => tasks.CollectionChanged -= h);

            // Keeps only Add notifications and flattens NewItems, so a notification adding several
            // messages yields one emission per message.
            var si = source.Where(e => e.EventArgs.Action == NotifyCollectionChangedAction.Add)
                      .SelectMany(e => e.EventArgs.NewItems.Cast<BasicMessage>().ToObservable(), (e, m) => m);
            messages = si;

            // receiveTimeout is 60000 * 20 = 1,200,000; each receive buffer is 2048 bytes, drawn
            // from a pool sized 65536.
            client = new SocketClient(theService, DelimiterType.dtEventSocket, prefix, bufferSize, bufferPoolSize: 65536, receiveTimeout: (60000 * 20) );
            client.AddConnector("conn1", new IPEndPoint(IPAddress.Parse(ip), port));
            // Subscribed before client.Start so the server's first message cannot arrive before
            // anyone is listening. FirstAsync takes one match and ToTask lets it be awaited; both
            // spellings of the content type are accepted.
            var authWait = messages.Where(x => x.ContenType == "auth/request" || x.ContenType == "auth/request".ToUpper()).FirstAsync().ToTask();
            client.Start();
            var auth = await authWait;
            // Removing the consumed message keeps tasks from growing, and it is not re-emitted
            // because only Add actions pass the filter.
            tasks.Remove(auth);

            // An uppercase content type is only logged. The block below matches the lowercase form
            // alone, so in that case no password is sent and Start returns false.
            if (auth.ContenType == "auth/request".ToUpper())
            { Console.WriteLine("accepted request"); }

            if (auth.ContenType == "auth/request")
            {
                Console.WriteLine("sending password");
                // Event socket commands end with a blank line; a password pw gives "auth pw \n\n".
                // Encoding to ASCII turns any non-ASCII character into '?'.
                var commandString = string.Format("auth {0} \n\n", password);
                byte[] sresponse = Encoding.ASCII.GetBytes(commandString);
                // The reply wait is set up before BeginSend so a fast reply is not missed; the
                // next two commands repeat the same order.
                var replyWait = messages.Where(x => x.ContenType == "command/reply").FirstAsync().ToTask();
                connection.BeginSend(sresponse);

                auth = await replyWait;

                Console.WriteLine("Login was:{0}", auth.ToString());
                tasks.Remove(auth);
                // Asks for plain-text events of the type named by EventName.ChannelState,
                // converted by MessageParser.ToUpperWithUnderscores.
                commandString = string.Format("myevents event plain {0}\n\n", MessageParser.ToUpperWithUnderscores(EventName.ChannelState.ToString()));
                sresponse = Encoding.ASCII.GetBytes(commandString);
                replyWait = messages.Where(x => x.ContenType == "command/reply").FirstAsync().ToTask();
                connection.BeginSend(sresponse);   // helps to get inbound answer events on all calls that arrive

                auth = await replyWait;
                Console.WriteLine("Login was:{0}", auth.ToString());

                // context is passed to linger exactly as given.
                commandString = string.Format("linger {0}\n\n", context);
                sresponse = Encoding.ASCII.GetBytes(commandString);
                replyWait = messages.Where(x => x.ContenType == "command/reply").FirstAsync().ToTask();
                connection.BeginSend(sresponse);

                auth = await replyWait;
                Console.WriteLine("Login was:{0}", auth.ToString());

                m_Connected = true;


                // From here on each plain-text event goes to OnChannelCallState, which removes it
                // from tasks after handling.
                messages.Where(x => x.ContenType == "text/event-plain").Subscribe(x => OnChannelCallState(x));
            }
            return m_Connected;
        }



        public void Stop()
        {



        }

        /// <summary>
        /// Logs the channel headers and dispatches on Channel-Call-State: RINGING goes to
        /// OnChannelRinging, HANGUP to OnChannelHangup, and any other value is only logged. The
        /// message is removed from tasks in every case once dispatch returns; both handlers catch
        /// their own exceptions.
        /// </summary>
        public void OnChannelCallState(BasicMessage message)
        {
            Console.WriteLine("OnChannelCallState");
            Console.WriteLine("Channel-State: {0} ", message.GetEventheader("Channel-State"));
            Console.WriteLine("Channel-Name: {0} ", message.GetEventheader("Channel-Name"));
            Console.WriteLine("Channel-Direction: {0} ", message.GetEventheader("Channel-Direction"));
            Console.WriteLine("Channel-Call-State: {0} ", message.GetEventheader("Channel-Call-State"));
            if (message.GetEventheader("Channel-Call-State") == "RINGING")
                OnChannelRinging(message);
            else if (message.GetEventheader("Channel-Call-State") == "HANGUP")
                OnChannelHangup(message);
            tasks.Remove(message);

        }

        /// <summary>
        /// Returns the third '/'-separated segment of a channel name, e.g. "a/b/1001" gives "1001".
        /// A name with fewer than three segments throws IndexOutOfRangeException, which
        /// OnChannelHangup catches and traces.
        /// </summary>
        public string GetDeviceNumber(string ChannelName)
        {
            string[] splitstring = ChannelName.Split(new char[] { '/' });
            return splitstring[2];
        }
        /// <summary>
        /// Builds CSTA events for a ringing channel, using message.Device as both the monitor
        /// cross-reference and the subject device. An inbound channel gets one Delivered event,
        /// with the subject as alerting and called device and the caller ID number as calling
        /// device. Any other direction gets an Originated event and then a Delivered event, both
        /// naming the destination number as called device.
        /// </summary>
        public void OnChannelRinging(BasicMessage message)
        {
            try
            {
                String m_SubjectDevice = message.Device;
                if (message.GetEventheader("Channel-Direction") == "inbound")
                {
                    CSTAp3XMLEd3.PDUS.EventPDU ev = new CSTAp3XMLEd3.PDUS.EventPDU();
                    ev.DeliveredEvent.MonitorCrossRefID = m_SubjectDevice;

                    // The call ID is the channel's call UUID, the same value OnChannelHangup puts
                    // in the ConnectionCleared event for that call.
                    ev.DeliveredEvent.Connection.Choice.Sequence.CallID = message.ChannelCallUUID;

                    // Don't know why need Number and TypeOfNumber for Connection but TEL doesn't work without it,  
                    ev.DeliveredEvent.Connection.Choice.Sequence.DeviceID.Number = m_SubjectDevice;
                    ev.DeliveredEvent.Connection.Choice.DeviceID.TypeOfNumber = CSTAp3XMLEd3.Ed3.TypeOfNumber.extension;
                    ev.DeliveredEvent.Connection.Choice.DeviceID.Number = m_SubjectDevice;

                    ev.DeliveredEvent.AlertingDevice.Choice.DeviceIdentifier.TypeOfNumber = CSTAp3XMLEd3.Ed3.TypeOfNumber.extension;
                    ev.DeliveredEvent.AlertingDevice.Choice.DeviceIdentifier.Number = m_SubjectDevice;

                    ev.DeliveredEvent.CallingDevice.Choice.DeviceIdentifier.TypeOfNumber = CSTAp3XMLEd3.Ed3.TypeOfNumber.extension;
                    ev.DeliveredEvent.CallingDevice.Choice.DeviceIdentifier.Number = message.CallerCallerIDNumber;

                    ev.DeliveredEvent.CalledDevice.Choice.DeviceIdentifier.TypeOfNumber = CSTAp3XMLEd3.Ed3.TypeOfNumber.extension;
                    ev.DeliveredEvent.CalledDevice.Choice.DeviceIdentifier.Number = m_SubjectDevice;

                    // Selects the NotKnown choice for the last redirection device.
                    ev.DeliveredEvent.LastRedirectionDevice.Choice.NotKnown.Empty = null;

                    ev.DeliveredEvent.LocalConnectionInfo = CSTAp3XMLEd3.Ed3.ConnectionState.alerting;
                    ev.DeliveredEvent.Cause = CSTAp3XMLEd3.Ed3.EventCause.NEW_CALL;
                    GenericClass.ProviderEventArgs args = new GenericClass.ProviderEventArgs(
                    Provider.m_Id, Provider.m_pbxType, Provider.m_pbxLink.Ip, m_SubjectDevice, 0, ev
                        );
                    Provider.OnEvent(args);

                }
                else
                {
                    // OriginatedEvent
                    CSTAp3XMLEd3.PDUS.EventPDU ev = new CSTAp3XMLEd3.PDUS.EventPDU();
                    ev.OriginatedEvent.MonitorCrossRefID = m_SubjectDevice;

                    // OriginatedConnection
                    ev.OriginatedEvent.OriginatedConnection.Choice.Sequence.CallID = message.ChannelCallUUID;

                    ev.OriginatedEvent.OriginatedConnection.Choice.Sequence.DeviceID.Number = m_SubjectDevice;
                    ev.OriginatedEvent.OriginatedConnection.Choice.DeviceID.TypeOfNumber = CSTAp3XMLEd3.Ed3.TypeOfNumber.extension;
                    ev.OriginatedEvent.OriginatedConnection.Choice.DeviceID.Number = m_SubjectDevice;

                    // OriginatingDevice
                    ev.OriginatedEvent.OriginatingDevice.TypeOfNumber = CSTAp3XMLEd3.Ed3.TypeOfNumber.extension;
                    // Here the originating device is the destination number, while the calling
                    // device is the subject.
                    ev.OriginatedEvent.OriginatingDevice.Number = message.CallerDestinationNumber;

                    // CallingDevice
                    ev.OriginatedEvent.CallingDevice.Choice.DeviceIdentifier.TypeOfNumber = CSTAp3XMLEd3.Ed3.TypeOfNumber.extension;
                    ev.OriginatedEvent.CallingDevice.Choice.DeviceIdentifier.Number = m_SubjectDevice;

                    // CalledDevice
                    ev.OriginatedEvent.CalledDevice.Choice.DeviceIdentifier.TypeOfNumber = CSTAp3XMLEd3.Ed3.TypeOfNumber.extension;
                    ev.OriginatedEvent.CalledDevice.Choice.DeviceIdentifier.Number = message.CallerDestinationNumber;

                    ev.OriginatedEvent.LocalConnectionInfo = CSTAp3XMLEd3.Ed3.ConnectionState.alerting;
                    ev.OriginatedEvent.Cause = CSTAp3XMLEd3.Ed3.EventCause.NEW_CALL;
                    GenericClass.ProviderEventArgs args = new GenericClass.ProviderEventArgs(
                    Provider.m_Id, Provider.m_pbxType, Provider.m_pbxLink.Ip, m_SubjectDevice, 0, ev
                        );
                    Provider.OnEvent(args);

                    // A fresh PDU is needed for the Delivered event, because the Originated one
                    // has already been handed to Provider.OnEvent.
                    ev = new CSTAp3XMLEd3.PDUS.EventPDU();

                    // DeliveredEvent
                    ev.DeliveredEvent.MonitorCrossRefID = m_SubjectDevice;

                    // Connection
                    ev.DeliveredEvent.Connection.Choice.Sequence.CallID = message.ChannelCallUUID;

                    ev.DeliveredEvent.Connection.Choice.Sequence.DeviceID.Number = m_SubjectDevice;
                    ev.DeliveredEvent.Connection.Choice.DeviceID.TypeOfNumber = CSTAp3XMLEd3.Ed3.TypeOfNumber.extension;
                    ev.DeliveredEvent.Connection.Choice.DeviceID.Number = m_SubjectDevice;

                    // AlertingDevice
                    ev.DeliveredEvent.AlertingDevice.Choice.DeviceIdentifier.TypeOfNumber = CSTAp3XMLEd3.Ed3.TypeOfNumber.extension;
                    // For outgoing calls the destination, not the subject, is the alerting device.
                    ev.DeliveredEvent.AlertingDevice.Choice.DeviceIdentifier.Number = message.CallerDestinationNumber;

                    // CallingDevice
                    ev.DeliveredEvent.CallingDevice.Choice.DeviceIdentifier.TypeOfNumber = CSTAp3XMLEd3.Ed3.TypeOfNumber.extension;
                    ev.DeliveredEvent.CallingDevice.Choice.DeviceIdentifier.Number = m_SubjectDevice;

                    // CalledDevice
                    ev.DeliveredEvent.CalledDevice.Choice.DeviceIdentifier.TypeOfNumber = CSTAp3XMLEd3.Ed3.TypeOfNumber.extension;
                    ev.DeliveredEvent.CalledDevice.Choice.DeviceIdentifier.Number = message.CallerDestinationNumber;

                    // LastRedirectionDevice
                    ev.DeliveredEvent.LastRedirectionDevice.Choice.NotKnown.Empty = null;

                    ev.DeliveredEvent.LocalConnectionInfo = CSTAp3XMLEd3.Ed3.ConnectionState.alerting;
                    ev.DeliveredEvent.Cause = CSTAp3XMLEd3.Ed3.EventCause.NEW_CALL;
                    args = new GenericClass.ProviderEventArgs(
                    Provider.m_Id, Provider.m_pbxType, Provider.m_pbxLink.Ip, m_SubjectDevice, 0, ev
                        );
                    Provider.OnEvent(args);
                }
            }
            catch (Exception e)
            {
                // Only the exception message is traced. Events not yet built for this message are
                // not sent, while any already passed to OnEvent stay sent.
                Prironor.Trace.ClTrace.WriteLine(e.Message);
            }
        }
        /// <summary>
        /// Sends a ConnectionCleared event for the device taken from the Channel-Name header, with
        /// the call UUID as call ID, a null connection state and cause NORMAL. Errors, such as a
        /// short channel name, are only traced.
        /// </summary>
        public void OnChannelHangup(BasicMessage message)
        {
            try
            {
                String m_SubjectDevice = GetDeviceNumber(message.GetEventheader("Channel-Name"));
                CSTAp3XMLEd3.PDUS.EventPDU ev = new CSTAp3XMLEd3.PDUS.EventPDU();
                ev.ConnectionClearedEvent.MonitorCrossRefID = m_SubjectDevice;

                // DroppedConnection
                ev.ConnectionClearedEvent.DroppedConnection.Choice.Sequence.CallID = message.ChannelCallUUID;
                ev.ConnectionClearedEvent.DroppedConnection.Choice.Sequence.DeviceID.Number = m_SubjectDevice;
                ev.ConnectionClearedEvent.DroppedConnection.Choice.DeviceID.TypeOfNumber = CSTAp3XMLEd3.Ed3.TypeOfNumber.extension;
                ev.ConnectionClearedEvent.DroppedConnection.Choice.DeviceID.Number = m_SubjectDevice;

                // ReleasingDevice
                ev.ConnectionClearedEvent.ReleasingDevice.Choice.DeviceIdentifier.TypeOfNumber = CSTAp3XMLEd3.Ed3.TypeOfNumber.extension;
                ev.ConnectionClearedEvent.ReleasingDevice.Choice.DeviceIdentifier.Number = m_SubjectDevice;

                ev.ConnectionClearedEvent.LocalConnectionInfo = CSTAp3XMLEd3.Ed3.ConnectionState.@null;
                ev.ConnectionClearedEvent.Cause = CSTAp3XMLEd3.Ed3.EventCause.NORMAL;
                GenericClass.ProviderEventArgs args = new GenericClass.ProviderEventArgs(
                Provider.m_Id, Provider.m_pbxType, Provider.m_pbxLink.Ip, m_SubjectDevice, 0, ev
                    );
                Provider.OnEvent(args);
            }
            catch (Exception e)
            {
                Prironor.Trace.ClTrace.WriteLine(e.Message);
            }
        }
        /// <summary>
        /// Builds a bgapi originate command in which the calling device is both the user/ endpoint
        /// and the caller ID number, and the destination is the target passed after the endpoint.
        /// Calling 1001 and called 1002 give: originate
        /// {ignore_early_media=true,origination_caller_id_number=1001}user/1001 1002. The doubled
        /// braces in the format string produce literal braces.
        /// </summary>
        public void MakeCall(CSTAp3XMLEd3.Ed3.MakeCall o)
        {
            var callingid = CheckDialNumber(o.CallingDevice.Number);
            var destination = CheckDialNumber(o.CalledDirectoryNumber.Number);
            var api = string.Format("originate {{ignore_early_media=true,origination_caller_id_number={0}}}user/{1} {2}", callingid, callingid, destination);
            


            StringBuilder sb = new StringBuilder();
            //bgapi command[, arguments] [<body>]
            sb.Append("bgapi " + api);
            sb.Append("\n");
            // Each command gets a bgapi-uuid header with a new GUID, and the final "\n\n" ends the
            // command. No reply is awaited and the GUID is not kept.
            sb.Append(String.Format("bgapi-uuid: {0}", System.Guid.NewGuid().ToString()));
            sb.Append("\n\n");
            byte[] cmd = Encoding.ASCII.GetBytes(sb.ToString());

            // Sends on the connection captured from received messages.
            connection.BeginSend(cmd);

            

        }

        /// <summary>
        /// Rejects numbers containing control characters, whitespace or any of { } [ ] &lt; &gt; ,
        /// |, since these would break the originate dial string or the command framing (a newline
        /// would end the header early). Null passes through unchanged and is formatted as an empty
        /// string.
        /// </summary>
        private static string CheckDialNumber(string number)
        {
            if (number != null && number.Any(c => char.IsControl(c) || char.IsWhiteSpace(c)
                || c == '{' || c == '}' || c == '[' || c == ']' || c == '<' || c == '>' || c == ',' || c == '|'))
            {
                throw new ArgumentException("Device number contains characters that are not allowed in a dial string.");
            }
            return number;
        }

        /// <summary>
        /// Called by the socket service for each received message. It records the connection and
        /// adds the message to tasks, which raises the Add notification that feeds messages and any
        /// wait pending in Start.
        /// </summary>
        public void onBasicMessageEvenHandler(ISocketConnection conn, BasicMessage eventMessage)
        {
            connection = conn;

            tasks.Add(eventMessage);
        }


        public void AnswerCall(CSTAp3XMLEd3.Ed3.AnswerCall o)
        {
            var callid = o.CallToBeAnswered.Choice.Sequence.CallID;
            var device = o.CallToBeAnswered.Choice.Sequence.DeviceID.Number;
            System.Console.WriteLine("Answer Call for device {0} and {1}", device, callid);
            StringBuilder sb = new StringBuilder();
        }

        /// <summary>
        /// Dispatches a CSTA request by its runtime type to AnswerCall or MakeCall, and ignores any
        /// other type. The result is 0 in every case. Any exception thrown, including the
        /// ArgumentException from CheckDialNumber, is caught here and does not reach the caller.
        /// </summary>
        public long TranslateAndSendPDU(object objPdu)
        {
            long result = 0;
            try
            {
                if (objPdu is CSTAp3XMLEd3.Ed3.AnswerCall)
                {

                    AnswerCall((CSTAp3XMLEd3.Ed3.AnswerCall)objPdu);
                }
                else if (objPdu is CSTAp3XMLEd3.Ed3.MakeCall)
                {
                    MakeCall((CSTAp3XMLEd3.Ed3.MakeCall)objPdu);

                }

            }
            catch (Exception)
            {

            }
            return result;
        }

    }
}
