/*
 * Keeps one TCP connection to the event server, receives the XML events the server pushes, and
 * reports them and the connection state through OnGetMessageEvent. Connect opens the socket
 * asynchronously and blocks until processConnect signals. On success, the same
 * SocketAsyncEventArgs carries the registration send and then an endless chain of receives through
 * processSend and processReceive, while a background polling thread sends an audit buffer every 30
 * seconds and reconnects when it finds the link down. Preferences choose between two wire formats
 * for sends and for reassembly: message plus delimiter plus a zero byte, or delimiter plus a
 * 3-byte length header with optional gzip. Reassembly state lives in fields shared by receive
 * completions, and each Connect clears it.
 */
using TWS_Database;
using Telvirex.TWS.GenericClass;
using ZenvoTec.Utils;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using TWS_Constants;
using TWS_Logger;
using ZenvoTec.Utils.CustomEventArgs;
using ZenvoTec.ViewModels;
using ZenvoTec.ViewModels.Preferences;
using ZenvoTec.WebManager;
using TWS_Sockets;


namespace ZenvoTec.EventManager
{
    /// <summary>
    /// Callers reach the manager only through Instance; a full Disconnect clears the cached
    /// instance, so the next access builds a new one and reads the port and delimiter preferences
    /// again.
    /// </summary>
    public class CEventManager
    {
        //Implementation of Singleton
        private static CEventManager _instance;
        /// <summary>
        /// Guards the lazy creation in Instance so that concurrent first calls build only one
        /// manager.
        /// </summary>
        private static object locker = new object();
        /// <summary>
        /// Set only by processException; once it is true, every later successful connect pushes the
        /// user's presence again.
        /// </summary>
        private static bool _isAlreadyDisconnected = false;
        /// <summary>
        /// Connect waits on this and processConnect sets it; being auto-reset, each Set releases
        /// exactly one waiting Connect.
        /// </summary>
        private static AutoResetEvent autoEvent = new AutoResetEvent(false);
        /// <summary>
        /// Copy of the unconsumed receive buffer kept between receives in header mode; it holds
        /// leftover message bytes followed by unused space.
        /// </summary>
        private static byte[] lastBufferReceived = null;
        /// <summary>
        /// Number of unused trailing bytes in lastBufferReceived, so the leftover data length is
        /// lastBufferReceived.Length minus this value; the value _lengthBuffer means nothing is
        /// kept.
        /// </summary>
        private static int messageBufferRemaining;

        //EVENT
        public event EventHandler<GetMessageEventArgs> OnGetMessageEvent;
        /// <summary>
        /// Size of each receive buffer, and also the largest total message length the header parser
        /// accepts.
        /// </summary>
        private int _lengthBuffer = 65536;
        private Thread thPolling;
        /// <summary>
        /// Loop condition of onPolling; Disconnect clears it, and processConnect sets it again
        /// before starting a new polling thread.
        /// </summary>
        private bool polling = true;
        private Socket _socket;
        private DnsEndPoint _endPoint;
        /// <summary>
        /// Static flag set by processConnect and cleared by Disconnect and processException;
        /// onPolling and onForcePooling read it before sending.
        /// </summary>
        private static bool _isConnected;


        private bool _isEventsCompressed;                                    //Active la compression du message Event

        /// <summary>
        /// Accumulates bytes in zero-terminated mode across receive completions until a zero byte
        /// ends the message.
        /// </summary>
        private List<byte> receiveByte = new List<byte>();

        /// <summary>
        /// Registration message sent after connecting; processConnect replaces the [tokenGuid]
        /// placeholder with the current token GUID.
        /// </summary>
        private string _waitForEvent = @"<TWS_WaitForGenericEvent><tokenGuid>[tokenGuid]</tokenGuid></TWS_WaitForGenericEvent>";

        private int retryConnectionTimer = 15000;                           //Utilisé si la connexion est perdu on attend 15s avant de relancer une connexion
        /// <summary>
        /// Zero-terminated framing is used only when this is true and compression is off; in
        /// compressed mode the header format applies regardless of this flag.
        /// </summary>
        private bool _isFlexDelimiter = true;
        //CEventManager Event Driven

        private int _serverport = 9000;

        /// <summary>
        /// Only a configured port of exactly 9020 turns compression on; any other value, for
        /// example 9010, falls back to port 9000 without compression. If reading the preferences
        /// throws, the exception is logged and the defaults stay, and Connect builds its own socket
        /// and endpoint later anyway.
        /// </summary>
        private CEventManager()
        {
            try
            {
                int configuredPort = CPreferencesManager.GetParameter<Int32>("EventServerPort");
                _isEventsCompressed = (configuredPort == 9020);
				_serverport = _isEventsCompressed ? 9020 : 9000;

                _isFlexDelimiter = CPreferencesManager.GetParameter<Boolean>("Event-TCPFlexDelimiter");

                _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                _endPoint = new DnsEndPoint(CSettings.Instance.Servername, _serverport);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

		/// <summary>
		/// Singleton instance
		/// </summary>
		public static CEventManager Instance
        {
            get
            {
                lock (locker)
                {
                    // The check runs inside the lock, so a second thread that was waiting sees the
                    // instance the first thread created.
                    if (_instance == null)
                    {
                        _instance = new CEventManager();
                    }
                    return _instance;
                }
            }
        }

        public static bool IsConnected
        {
            get { return _isConnected; }
        }

        /// <summary>
        /// Disconnect TCP socket String and the polling Thread
        /// </summary>
        /// <param name="stopPolling">If false, the Polling is not stopped</param>
        public void Disconnect(bool stopPolling = true)
        {
            try
            {
                // Clearing polling makes the onPolling loop exit at its next check, and clearing
                // _isConnected stops further audit sends.
                polling = false;
                _isConnected = false;

                // onPolling calls Disconnect(false) on its own thread, so in that case the thread
                // is not aborted and goes on to reconnect.
                if (stopPolling && this.thPolling != null)
                {
                    this.thPolling.Abort();
                }

                if (this._socket != null)
                {
                    CLogger.Info("socket is being shut down");
                    // The socket is shut down in both directions before Close, then set to null so
                    // that Connect creates a fresh one.
                    this._socket.Shutdown(SocketShutdown.Both);
                    this._socket.Close();
                    this._socket = null;
                    CLogger.Info("no more socket");
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
            finally
            {
                // The cached singleton is dropped only on a full stop; a polling loop that then
                // finds _instance null stops by itself, and the next Instance access constructs a
                // new manager.
                if (stopPolling)
                {
                    _instance = null;
                }
            }

            CLogger.Info("end");

        }

        /// <summary>
        /// Connect a TCP socket.
        /// </summary>
        public void Connect()
        {
            try
            {
                // Does nothing while a connected socket exists, so repeated calls are harmless.
                if (this._socket == null || this._socket.Connected == false)
                {
                    processingMessage("EVENT_CONNECTING", EEventMessageType.INFORMATION);

                    // The endpoint is rebuilt on each attempt so that a changed server name in the
                    // settings is used.
                    this._endPoint = new DnsEndPoint(CSettings.Instance.Servername, _serverport);
                    this._socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    // Reassembly state is reset so that bytes left from a previous connection are
                    // never put in front of the new stream.
                    lastBufferReceived = null;
                    messageBufferRemaining = _lengthBuffer;
                    receiveByte.Clear();
                    //Evenements de connexion sur le socket
                    var args = new SocketAsyncEventArgs();
                    // The socket travels as UserToken because this same args object is reused for
                    // the registration send and for every receive that follows.
                    args.UserToken = this._socket;
                    args.RemoteEndPoint = this._endPoint;
                    args.Completed -= new EventHandler<SocketAsyncEventArgs>(args_Completed);
                    args.Completed += new EventHandler<SocketAsyncEventArgs>(args_Completed);

                    CLogger.Info($"socket.ConnectAsync {this._endPoint}");
                    // ConnectAsync returns false when it completed synchronously; Completed is
                    // then not raised, so processConnect must be called here.
                    if (!this._socket.ConnectAsync(args))
                    {
                        processConnect(args);
                    }
                    // Blocks the caller until processConnect signals, whether the connection
                    // succeeded or failed.
                    autoEvent.WaitOne();
                }
            }
            catch (Exception e)
            {
                errorMessage(e);
            }

            CLogger.Info("end");

        }

        /// <summary>
        /// Force data for polling
        /// </summary>
        public void onForcePooling()
        {
            CLogger.Warn("onForcePooling");
            // Sends only while the singleton exists and the socket is connected; otherwise the
            // request is dropped without an error.
            if (_instance != null && this._socket != null && _isConnected)
            {
                Send(CDelimiter.AUDITBUFFER);
            }
        }

        /// <summary>
        /// Polling: the client periodically sends the audit buffer to the server
        /// </summary>
        /// <param name="parameter"></param>
        private void onPolling(object parameter)
        {
            CLogger.Info("Start");
            while (polling)
            {
                try
                {
                    // The first audit send happens 30 seconds after the thread starts, and the
                    // next ones 30 seconds after each previous send.
                    Thread.Sleep(30000);
                    CLogger.Info("after Sleep");
                    if (_instance != null)
                    {
                        if (this._socket != null && _isConnected)
                        {
                            Send(CDelimiter.AUDITBUFFER);
                        }
                        else
                        {
                            CLogger.Warn("Socket not connected");
                            // stopPolling is false so that this thread survives and keeps the
                            // cached instance for the reconnect.
                            Disconnect(false);

                            Thread.Sleep(this.retryConnectionTimer);

                            // Connect blocks until the attempt finishes, and a successful connect
                            // starts a new polling thread, so this thread breaks out and ends
                            // instead of running a second loop.
                            Connect();
                            CDisplayInfo.Refresh();
                            break;
                        }
                    }
                    else
                    {
                        // A null instance means a full Disconnect happened, so this loop ends.
                        this.polling = false;
                    }

                }
                catch (Exception e)
                {
                    // Exceptions are logged and the loop goes on to its next sleep.
                    CLogger.Error(e);
                }
            }

            CLogger.Info("end");

        }

        /// <summary>
        /// Processing each socket event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void args_Completed(object sender, SocketAsyncEventArgs e)
        {
            try
            {
                CLogger.Info("Start " + e.LastOperation);
                // Only the connect args have this handler attached, so operations completed on
                // args that Send creates locally never arrive here.
                switch (e.LastOperation)
                {
                    case SocketAsyncOperation.Connect:
                        processConnect(e);
                        break;
                    case SocketAsyncOperation.Receive:
                        processReceive(e);
                        break;
                    case SocketAsyncOperation.Send:
                        processSend(e);
                        break;
                    default:
                        CLogger.Info("Operation = " + e.LastOperation);
                        // Any other operation is thrown and reported through errorMessage.
                        throw new Exception("Invalid Operation completed");
                }
            }
            catch (Exception ex)
            {
                errorMessage(ex);
            }

            

        }


        /// <summary>
        /// Create the packet to be compliant with Core(ZIP / Flags)
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private Byte[] GetPacketToSendHeader(Byte[] msg, Boolean isCompressed = true)
        {
            // Frame layout: delimiter, then a 3-byte total length, then the payload (gzipped when
            // isCompressed). With a delimiter of D bytes and a 100-byte payload after compression,
            // the total is 100 + D + 3.
            Byte[] delimiterBuffer = CDelimiter.STATICDELIMITER;
            var headerLength = delimiterBuffer.Length + 3;
            var compressedMsg = (isCompressed) ? msg.Compress(EZipType.Gzip) : msg;
            byte[] cmdSpecificPart = new byte[compressedMsg.Length + headerLength];

            //the message must
            // - first with the delimiter used
            // - second with the length of the whole message containing this delimiter +3 bytes defining the length
            // - last with the message

            for (var index = 0; index < delimiterBuffer.Length; index++)
            {
                cmdSpecificPart[index] = delimiterBuffer[index];
            }

            // The total length, header included, is written big-endian in 24 bits, so lengths up
            // to 16,777,215 fit; for example, 70000 = 0x011170 gives the bytes 0x01, 0x11, 0x70.
            cmdSpecificPart[delimiterBuffer.Length] = Convert.ToByte((cmdSpecificPart.Length & 0x00FF0000) >> 16);
            cmdSpecificPart[delimiterBuffer.Length + 1] = Convert.ToByte((cmdSpecificPart.Length & 0x0000FF00) >> 8);
            cmdSpecificPart[delimiterBuffer.Length + 2] = Convert.ToByte(cmdSpecificPart.Length & 0x000000FF);

            // The payload starts right after the header, at index delimiter length + 3.
            Array.Copy(compressedMsg, 0, cmdSpecificPart, headerLength, compressedMsg.Length);

            return cmdSpecificPart;
        }


        /// <summary>
        /// Create the packet to be compliant with Core(ZIP / Flags)
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private Byte[] GetPacketToSendTailZIP(Byte[] msg)
        {
            // Tail format: payload followed by the delimiter, with no length field and no
            // compression.
            var bufferMessage = msg;
            Byte[] delimiterBuffer = CDelimiter.STATICDELIMITER;
            Byte[] compressedBufferMessage = new byte[bufferMessage.Length + delimiterBuffer.Length];

            // the message must
            // - first with the message to be sent
            // - second with the delimiter

            Array.Copy(bufferMessage, 0, compressedBufferMessage, 0, bufferMessage.Length);
            Array.Copy(delimiterBuffer, 0, compressedBufferMessage, bufferMessage.Length, delimiterBuffer.Length);

            return compressedBufferMessage;
        }


        /// <summary>
        /// Create the packet to be compliant with Desktop
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private Byte[] GetPacketToSend(Byte[] msg)
        {
            // Zero-terminated format: payload, delimiter, then one 0 byte; the receive side in
            // this mode splits messages on 0 bytes.
            List<byte> cmdSpecificPart = new List<byte>();
            cmdSpecificPart.AddRange(msg);              //Message
            cmdSpecificPart.AddRange(CDelimiter.STATICDELIMITER);   //Delimiter
            cmdSpecificPart.Add(0);                                 //Add (0)

            return cmdSpecificPart.ToArray();
        }

        /// <summary>
        /// Send the byte to the server
        /// </summary>
        /// <param name="evt"></param>
        /// <param name="eventArgs"></param>
        public void Send(Byte[] evt, SocketAsyncEventArgs eventArgs = null)
        {
            Boolean bIsEventLocal = false;
            Byte[] bBuffer = null;

            try
            {
                // Sends from polling or from outside callers get fresh args with no Completed
                // handler, so their completion does not start a receive chain.
                if (eventArgs == null)
                {
                    bIsEventLocal = true;
                    eventArgs = new SocketAsyncEventArgs();
                }

                // Zero-terminated framing is used when the flex delimiter is on and compression is
                // off; otherwise header framing is used, gzipped only in compressed mode.
                if (_isFlexDelimiter && _isEventsCompressed == false)
                {
                    bBuffer = this.GetPacketToSend(evt);
                }
                else
                {
                    bBuffer = this.GetPacketToSendHeader(evt, _isEventsCompressed);
                }
                
                if (bBuffer != null)
                {
                    // Local args take the current socket; passed-in args, such as the connect
                    // args, already carry theirs.
                    if (bIsEventLocal)
                        eventArgs.UserToken = this._socket;

                    var sock = (Socket)eventArgs.UserToken;
                    eventArgs.RemoteEndPoint = this._endPoint;
                    eventArgs.SetBuffer(bBuffer, 0, bBuffer.Length);

                    CLogger.Info("Socket.SendAsync");
                    // SendAsync returns false on synchronous completion without raising Completed,
                    // so processSend is called directly for the connect event args to continue the
                    // send-then-receive chain.
                    bool result = sock.SendAsync(eventArgs);
                    if (!result && !bIsEventLocal)
                    {
                        CLogger.Info("raiseEvent false processSend");
                        this.processSend(eventArgs);
                    }
                    CLogger.Info("Socket.SendAsync ended with " + result);
                }
            }
            catch (Exception e)
            {
                this.errorMessage(e);
            }

        }

        /// <summary>
        /// Processing the send operation. await a receive
        /// </summary>
        /// <param name="e"></param>
        private void processSend(SocketAsyncEventArgs e)
        {
            try
            {
                CLogger.Info("Start " + e.SocketError);
                if (e.SocketError == SocketError.Success)
                {
                    var sock = e.UserToken as Socket;
                    // A fresh 65536-byte buffer replaces the sent bytes on the same args; every
                    // later receive on these args reuses it.
                    byte[] buffer = new byte[this._lengthBuffer];
                    e.SetBuffer(buffer, 0, buffer.Length);

                    CLogger.Info("ReceiveAsync");
                    // ReceiveAsync returning false means the receive completed synchronously
                    // without raising Completed, so processReceive is called directly.
                    bool result = sock.ReceiveAsync(e);
                    if (!result)
                    {
                        CLogger.Info("processReceive");
                        this.processReceive(e);
                    }

                }
                else
                {
                    // A failed send is reported like any socket error, and _isConnected is cleared
                    // so that the polling loop reconnects.
                    this.processException(e.SocketError);
                }
            }
            catch (Exception ex)
            {
                this.errorMessage(ex);
            }

            CLogger.Info("end");
        }

        private void FireOnReceived(Byte[] rawBuffer, Boolean zipped = false)
        {
            var bufferToSend = rawBuffer;

            if (zipped)
            {
                // Decompression happens only when the caller says the payload is gzipped, which
                // matches compressed mode.
                bufferToSend = rawBuffer.DeCompress(EZipType.Gzip);
            }

            // Each payload is decoded as UTF-8 and raised as one XML event.
            string text = System.Text.Encoding.UTF8.GetString(bufferToSend, 0, bufferToSend.Length);

            this.processingMessage(text, EEventMessageType.XML);

            CLogger.Info($"Data {text}");
        }


        /// <summary>
        /// Takes one framed message from the front of buffer: the payload is bytes delimiterSize to
        /// messageLength, and everything after messageLength becomes the new buffer. For example,
        /// with messageLength 50 and dataOffset 80, the buffer shrinks by 50 and dataOffset becomes
        /// 30.
        /// </summary>
        public Byte[] GetRawBuffer(ref Byte[] buffer, int messageLength, Int32 delimiterSize, ref int dataOffset)
        {
            byte[] rawMessage = null;


            rawMessage = new byte[messageLength - delimiterSize];
            Array.Copy(buffer, delimiterSize, rawMessage, 0, rawMessage.Length);

            // The new buffer keeps the unfilled tail of the receive buffer too, so buffer.Length
            // minus dataOffset still counts unused bytes, which the callers rely on to compute
            // messageBufferRemaining.
            byte[] newbufferTemp = new byte[buffer.Length - messageLength];//RECEIVE
            Array.Copy(buffer, messageLength, newbufferTemp, 0, newbufferTemp.Length);//RECEIVE

            buffer = newbufferTemp;
            dataOffset = dataOffset - messageLength;

            return rawMessage;
        }

        /// <summary>
        /// Extract messages from the buffer : FLAGS + LENGTH(3) + BUFFER
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="dataOffset"></param>
        private void getNextMessageHeaderZIP(ref byte[] buffer, int dataOffset)
        {
            byte[] delimiterbuf = CDelimiter.STATICDELIMITER;

            try
            {
                byte[] cmdSpecificPart = null;
                bool loopExtracting = false;
                bool doNotEmptyBuffer = false;
                int headerLength = delimiterbuf.Length + 3;

                //if there is something from last buffer put it at start of buffer
                if (lastBufferReceived != null && messageBufferRemaining != _lengthBuffer)
                {
                    int lastDataLength = lastBufferReceived.Length - messageBufferRemaining;
                    byte[] tempPaded = new byte[lastDataLength + dataOffset];
                    System.Array.Copy(lastBufferReceived, tempPaded, lastDataLength);
                    System.Array.Copy(buffer, 0, tempPaded, lastDataLength, dataOffset);
                    buffer = tempPaded;
                    // dataOffset becomes the kept leftover plus the bytes received.
                    dataOffset = buffer.Length;

                    messageBufferRemaining = _lengthBuffer;
                }

                do
                {
                    cmdSpecificPart = null;
                    // The 3-byte length can be read only once more bytes than the header have
                    // arrived; with fewer, the data is kept and the parser waits for the next
                    // receive.
                    if (dataOffset > headerLength)
                    {
                        // A message must begin at the start of the buffer with the delimiter; a
                        // mismatch throws, and the catch then discards the saved leftover.
                        for (int i = 0; i < delimiterbuf.Length; i++)
                        {
                            if (delimiterbuf[i] != buffer[i])
                            {

                                throw new Exception("Message delimiter is different from Host delimiter.");
                            }
                        }

                        // Reads the 24-bit big-endian total length written by
                        // GetPacketToSendHeader.
                        int messageLength = (buffer[delimiterbuf.Length] << 16) + (buffer[delimiterbuf.Length + 1] << 8) + buffer[delimiterbuf.Length + 2];

                        if (messageLength > _lengthBuffer)
                        {
                            throw new Exception("Message length is greater than Host maximum message length.");
                        }

                        // The buffer holds exactly one whole message; it is extracted here and
                        // fired after the loop.
                        if (messageLength == dataOffset)
                        {
                            cmdSpecificPart = GetRawBuffer(ref buffer, messageLength, headerLength, ref dataOffset);

                            loopExtracting = false;
                            doNotEmptyBuffer = false;
                        }
                        else if (messageLength < dataOffset)
                        {
                            // More data follows this message, so it is fired at once and the loop
                            // tries the next one.
                            cmdSpecificPart = GetRawBuffer(ref buffer, messageLength, headerLength, ref dataOffset);

                            loopExtracting = true;
                            doNotEmptyBuffer = false;
                            this.FireOnReceived(cmdSpecificPart, _isEventsCompressed);
                        }
                        else if (messageLength > dataOffset)
                        {
                            // The message is incomplete, so its bytes stay in buffer for the next
                            // receive.
                            loopExtracting = false;
                            doNotEmptyBuffer = true;
                        }
                    }
                    else
                    {
                        loopExtracting = false;
                        doNotEmptyBuffer = true;
                    }
                    
                }
                while (loopExtracting == true);

                // Only the message taken by the exact-length case fires here; cmdSpecificPart is
                // reset at the top of each pass, so messages fired inside the loop are never fired
                // twice.
                if (cmdSpecificPart != null)
                {
                    this.FireOnReceived(cmdSpecificPart, _isEventsCompressed);
                }

                messageBufferRemaining = _lengthBuffer;
                if (cmdSpecificPart != null && doNotEmptyBuffer == false)
                {
                    // Everything was consumed, so buffer becomes null and processReceive saves no
                    // leftover.
                    buffer = null;
                    dataOffset = 0;
                }
                else if (doNotEmptyBuffer)
                {
                    // Records how many trailing bytes of the kept buffer are unused; the next pass
                    // uses this value to find how much leftover data to put in front.
                    messageBufferRemaining = buffer.Length - dataOffset;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                // After a framing error the sentinel value makes the next receive ignore any saved
                // bytes.
                messageBufferRemaining = _lengthBuffer;
            }
        }

        /// <summary>
        /// Returns the index of the first complete occurrence of delimiterbuf in buffer, or -1 when
        /// there is none or either array is null. For example, buffer [5,1,2,9] with delimiter
        /// [1,2] gives 1.
        /// </summary>
        private int GetIndexOfDelimiter(byte[] buffer, byte[] delimiterbuf)
        {     
            int indexApptrouve = -1;
            bool apptrouve = false;
            int i = 0;
            int y = 0;

            //recherche de index ou il y a le buffer APP
            for (i = 0; buffer != null && delimiterbuf != null && i < buffer.Length; i++)
            {
                if (buffer[i] == delimiterbuf[0])
                {
                    y = 0;
                    // A match cut off by the end of the buffer does not set apptrouve, so a
                    // delimiter that is split across two receives is not found here.
                    for (; y < delimiterbuf.Length && i + y < buffer.Length; y++)
                    {
                        if (buffer[i + y] != delimiterbuf[y])
                        {
                            break;
                        }
                        else if (y + 1 == delimiterbuf.Length)
                        {
                            apptrouve = true;
                        }
                    }

                    if (apptrouve)
                    {
                        break;
                    }
                }
            }

            if (apptrouve)
            {
                indexApptrouve = i;
            }

            return indexApptrouve;
        }

        /// <summary>
        /// Extrait les données du buffer en fonction du délimiteur de fin (data+delimiter)
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="dataOffset"></param>
        private void getNextMessageTailZIP(ref byte[] buffer, int dataOffset)
        {
            // Delimiter-terminated variant: each message is the bytes before the first delimiter,
            // and the delimiter itself is dropped. For example, "AB" + delimiter + "C" fires "AB"
            // and leaves "C" with dataOffset 1.
            byte[] delimiterbuf = CDelimiter.STATICDELIMITER;

            try
            {
                byte[] cmdSpecificPart = null;
                bool loopExtracting = false;
                bool doNotEmptyBuffer = false;
                int delimiterLength = delimiterbuf.Length;

                do
                {
                    cmdSpecificPart = null;
                    if (dataOffset > delimiterLength)
                    {
                        //s'il yavait quelque chose du dernier buffer, le remettre au début du buffer
                        if (lastBufferReceived != null && messageBufferRemaining != this._lengthBuffer)
                        {
                            byte[] tempPaded = new byte[lastBufferReceived.Length + buffer.Length];
                            System.Array.Copy(lastBufferReceived, tempPaded, lastBufferReceived.Length);
                            System.Array.Copy(buffer, 0, tempPaded, lastBufferReceived.Length, buffer.Length);
                            buffer = tempPaded;
                            dataOffset = buffer.Length;

                            messageBufferRemaining = this._lengthBuffer;
                        }

                        // The search covers the whole buffer array, not only its first dataOffset
                        // bytes.
                        int index = GetIndexOfDelimiter(buffer, delimiterbuf);//RECEIVE

                        if (index >= 0)
                        {
                            int messageLength = 0;
                            int postDelimiterIndex = index + delimiterLength;

                            messageLength = index;
                            cmdSpecificPart = new byte[messageLength];
                            System.Array.Copy(buffer, 0, cmdSpecificPart, 0, messageLength);

                            byte[] newbufferTemp = new byte[buffer.Length - postDelimiterIndex];//RECEIVE
                            System.Array.Copy(buffer, postDelimiterIndex, newbufferTemp, 0, newbufferTemp.Length);//RECEIVE

                            buffer = newbufferTemp;
                            // dataOffset falls by the message length plus the delimiter length, so
                            // it keeps counting the valid bytes left at the front of buffer.
                            dataOffset -= postDelimiterIndex;
                                    
                            if (cmdSpecificPart != null)
                            {
                                this.FireOnReceived(cmdSpecificPart, _isEventsCompressed);
                            }

                            loopExtracting = true;
                            doNotEmptyBuffer = false;
                        }
                        else
                        {
                            loopExtracting = false;
                            doNotEmptyBuffer = true;
                        }
                    }
                    else if (dataOffset == 0)
                    {
                        loopExtracting = false;
                        doNotEmptyBuffer = false;
                    }
                    else
                    {
                        loopExtracting = false;
                        doNotEmptyBuffer = true;
                    }
                    //if there is less data then min length wait for more data
                }
                while (loopExtracting == true);

                //cmdSpecificPart == null : nous n'avons pas encore le message dans sa totalité

                messageBufferRemaining = this._lengthBuffer;
                // Same leftover bookkeeping as in the header parser: clear when all data was used,
                // otherwise record the unused tail.
                if (cmdSpecificPart != null && doNotEmptyBuffer == false)
                {
                    buffer = null;
                    dataOffset = 0;
                }
                else if (doNotEmptyBuffer)
                {
                    messageBufferRemaining = buffer.Length - dataOffset;
                }
                
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                messageBufferRemaining = _lengthBuffer;
            }
        }


        /// <summary>
        /// Process the receive event
        /// </summary>
        /// <param name="e"></param>
        private void processReceive(SocketAsyncEventArgs e)
        {
            try
            {
                CLogger.Info("Start " + e.SocketError);
                if (e.SocketError == SocketError.Success)
                {
                    // A successful receive of zero bytes means the server closed the connection;
                    // processException gets Success and reports "DISCONNECTED".
                    if (e.BytesTransferred == 0)
                    {
                        this.processException(e.SocketError);
                    }
                    else
                    {
                        var sock = e.UserToken as Socket;

                        CLogger.Info($"BytesTransferred={e.BytesTransferred} - Buffer.length={e.Buffer.Length}");

                        if (_isFlexDelimiter && _isEventsCompressed == false)
                        {
                            // Zero-terminated mode: each 0 byte ends a message, and bytes before
                            // it go into receiveByte, which may span several receives.
                            for (int i = 0; i < e.BytesTransferred; i++)
                            {
                                if (e.Buffer[i] == 0)
                                {
                                    this.FireOnReceived(receiveByte.ToArray(), (false));
                                    receiveByte.Clear();
                                }
                                else
                                {
                                    receiveByte.Add(e.Buffer[i]);
                                }

                            }

                        }
                        else
                        {

                            // newbuffer starts as the receive buffer itself; the parser may
                            // replace it with a trimmed or merged array.
                            byte[] newbuffer = e.Buffer;

                            bool lockTaken = false;

                            try
                            {
                                // Locking the instance serializes header parsing and the static
                                // leftover fields between overlapping completions.
                                Monitor.Enter(this, ref lockTaken);

                                getNextMessageHeaderZIP(ref newbuffer, e.BytesTransferred);

                                if (newbuffer != null)
                                {
                                    // A copy is needed because e.Buffer is refilled by the next
                                    // receive. When newbuffer is null, the old lastBufferReceived
                                    // stays, but the sentinel value of messageBufferRemaining
                                    // makes it ignored.
                                    lastBufferReceived = new byte[newbuffer.Length];
                                    System.Array.Copy(newbuffer, lastBufferReceived, newbuffer.Length);
                                }
                            }
                            catch { throw; }
                            finally
                            {
                                if (lockTaken) Monitor.Exit(this);
                            }

                             

                            
                        }

                        // The same args are rearmed for the next receive; a synchronous completion
                        // is handled by calling this method again directly.
                        bool result = sock.ReceiveAsync(e);

                        CLogger.Info($"ReceiveAsync -> {result}");
                        if (!result)
                        {
                            processReceive(e);
                        }
                    }
                }
                else
                {
                    processException(e.SocketError);
                }
            }
            catch (Exception ex)
            {
                errorMessage(ex);
            }

            CLogger.Info("end");
        }

        /// <summary>
        /// Process the connect event
        /// </summary>
        /// <param name="e"></param>
        private void processConnect(SocketAsyncEventArgs e)
        {
            try
            {
                CLogger.Info("Start " + e.SocketError);

                // The signal comes first, so Connect's wait ends before the success path's sends
                // or the failure path's 15-second retry wait.
                autoEvent.Set();

                // IsConnected (WSAEISCONN) means the socket is already connected. It is handled the
                // same as success.
                if (e.SocketError == SocketError.Success || e.SocketError == SocketError.IsConnected)
                {
                    _isConnected = true;

                    // The token GUID fills the placeholder in the registration message.
                    _waitForEvent = _waitForEvent.Replace("[tokenGuid]", ViewModelLocator.Instance.Datas.Token.Guid);
                    // Sending on the connect args, not on local ones, makes the send completion
                    // call processSend, which starts the receive chain.
                    Send(System.Text.Encoding.UTF8.GetBytes(_waitForEvent), e);
                    polling = true;
                    // A new background polling thread is started on each successful connect,
                    // matching onPolling's break after it reconnects.
                    thPolling = new Thread(new ParameterizedThreadStart(onPolling));
                    thPolling.IsBackground = true;
                    thPolling.Start();

                    //Envoie au client l'etat de la connexion : connecté-connexion
                    processingMessage("CONNECTED", EEventMessageType.INFORMATION);
                    // After a one-second pause, the current device number is raised as a CTI
                    // event.
                    Thread.Sleep(1000);
                    processingMessage(ViewModelLocator.MyContact.CurrentDevice.Number, EEventMessageType.CTI);
                    // After an earlier socket error, the server is given the user's presence again
                    // through the web service.
                    if (_isAlreadyDisconnected)
                    {
                        CWebServicesManager.Instance.User.TWS_SetUserPresence(ViewModelLocator.Instance.Datas.Token.Guid, ViewModelLocator.MyContact.PresenceTWS);
                    }
                }
                else
                {
                    //Envoie au client l'etat de la connexion : déconnecté

                    processingMessage("NOTCONNECTED", EEventMessageType.ERROR);
                    CLogger.Info("after processingMsg NOTCONNECTED");

                    // A failed attempt waits the retry delay and then calls Connect again, so
                    // retries go on until a connect succeeds.
                    Thread.Sleep(this.retryConnectionTimer);

                    Connect();
                }
            }
            catch (Exception ex)
            {
                errorMessage(ex);
            }
            CLogger.Info("end");
        }

        /// <summary>
        /// Gere l'erreur sur la socket
        /// </summary>
        /// <param name="ex"></param>
        private void errorMessage(Exception ex)
        {
            CLogger.Error(ex);
            // Exceptions reach listeners only as a generic "ERROR" of type INFORMATION; the
            // details go to the log alone.
            processingMessage("ERROR", EEventMessageType.INFORMATION);
            CLogger.Error("Error: {0}", ex.StackTrace);
        }

        /// <summary>
        /// Gere les erreurs sur la socket
        /// </summary>
        /// <param name="err"></param>
        private void processException(SocketError err)
        {
            string eventType = "DISCONNECTED";

            try
            {
                // For example, SocketError.ConnectionReset is reported as "CONNECTIONRESET", while
                // Success, which comes from a zero-byte read, stays "DISCONNECTED".
                if (err != SocketError.Success)
                    eventType = err.ToString().ToUpper();

                this.processingMessage(eventType, EEventMessageType.ERROR);
                // Marks that the next successful connect must push presence again, and clears
                // _isConnected so that the next polling tick reconnects.
                _isAlreadyDisconnected = true;
                CLogger.Info("after processingMsg " + eventType);

                _isConnected = false;
                CLogger.Error("SocketError = " + err);
            }
            catch (Exception ex)
            {
                errorMessage(ex);
            }

        }

        /// <summary>
        /// Fonctions de events
        /// </summary>
        /// <param name="message"></param>
        /// <param name="eventType"></param>
        private void processingMessage(string message, EEventMessageType eventType)
        {
            // The handler is copied to a local so that an unsubscribe between the null check and
            // the call cannot cause a null invocation.
            var handler = this.OnGetMessageEvent;
            if (handler != null)
            {

                var e = new GetMessageEventArgs
                {
                    Message = message,
                    EventType = eventType,
                    EventSource = EEventSource.SERVER
                };

                // Listeners run on whatever thread completed the socket operation or called
                // Connect, not on a UI thread.
                handler(this, e);
            }
        }
    }
}
