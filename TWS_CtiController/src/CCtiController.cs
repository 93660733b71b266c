/*
 * Places and clears phone calls through a toolkit web-service client, and listens for call and
 * server events over a TCP connection. StartMonitor queues waitEventStart on the thread pool.
 * waitEventStart opens the socket, sends a zero-terminated XML wait request carrying the session
 * token, starts the background OnData reader, and then asks the web service to start monitoring
 * the device. OnData fills buffer, and getNextMessage splits it at zero bytes and deserializes
 * each frame as a CGenericEvent. genericEventReceived turns each event into a call-button, details
 * or error update on the view. buffer, dataOffset and dataLength are shared by the reader and the
 * parser.
 */
using System;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using TWS_Interfaces;
using TWS_Constants;
using Telvirex.TWS.GenericClass;

using Prironor.Trace;

namespace TWS_CtiController
{
    public class CCtiController : ICtiController
    {
        public event Action<object> CtiEvent;

        /// <summary>
        /// View that receives call display, error, details and password-change updates from the
        /// event handlers.
        /// </summary>
        public IDorreNoView DorreNoView
        {
            get { return _dorreNoView; }
            set { _dorreNoView = value; }
        }

        /// <summary>
        /// waitEventStart replaces the [tokenGuid] placeholder with the current session token.
        /// </summary>
        private string _waitForEvent
            = @"<TWS_WaitForGenericEvent><tokenGuid>[tokenGuid]</tokenGuid></TWS_WaitForGenericEvent>";
        /// <summary>
        /// Raw socket bytes, 0x4000 (16384) long. Between reads, the unfinished tail of a frame is
        /// kept at its start.
        /// </summary>
        byte[] buffer = new byte[0x4000];
        /// <summary>
        /// Holds one frame at a time. Before each frame it is cleared by copying msgBufferZero over
        /// it.
        /// </summary>
        byte[] msgBuffer = new byte[0x4000];
        byte[] msgBufferZero = new byte[0x4000];

        string tlkBinding = "BasicHttpBinding_IToolkitControleur";
        string usrBinding = "BasicHttpBinding_IUserService";
        string remoteAddress = "net.tcp://[Server]:[Port]/SytaTec";
        private TcpClient _tcpClient;
        private Thread _thData;
        private NetworkStream _nsData;
        private MemoryStream _msData;
        /// <summary>
        /// In OnData this is where the next read writes. Inside getNextMessage it is the start of
        /// the frame being scanned.
        /// </summary>
        private int dataOffset;
        /// <summary>
        /// Number of valid bytes in buffer: the leftover tail plus the bytes just read.
        /// </summary>
        private int dataLength;

        /// <summary>
        /// Device used by every *DefaultDevice method and by the monitor request in waitEventStart.
        /// </summary>
        private string _deviceNumber;
        private IDorreNoView _dorreNoView;

        /// <summary>
        /// Set by the constructor, so it refers to the most recently constructed controller.
        /// </summary>
        public static CCtiController Instance;

        private TWS_ToolkitService.ToolkitWebSvcClient ws_tlk;

        /// <summary>
        /// Uses the number of the user's first device when it is non-empty, otherwise the phone
        /// number from settings. For example, if Devices[0].Number is "", _deviceNumber becomes
        /// Settings.PhoneNumber.
        /// </summary>
        public CCtiController()
        {
            // get first device defined for this user as default device
            if (!String.IsNullOrEmpty(ZenvoTec.Utils.CDataUtils.UserProfile.User.Devices[0].Number))
                _deviceNumber = ZenvoTec.Utils.CDataUtils.UserProfile.User.Devices[0].Number;
            else
                _deviceNumber = DorreNo.CContext.Controllers.Settings.PhoneNumber;

            Instance = this;

            // An exception while fetching the client is ignored, and ws_tlk keeps its null
            // default.
            try { ws_tlk = ZenvoTec.Utils.CDataUtils.Toolkit; }
            catch (Exception) { }
        }

        ~CCtiController()
        {
        }

        /// <summary>
        /// Only writes a trace line.
        /// </summary>
        private void Start()
        {
            try
            {
                ClTrace.WriteLine("CStarter->Start()");
            }
            catch (Exception ex)
            {
                ClTrace.WriteLine("EXCEPTION in CCtiController.Start() : " + ex.Message);
            }
        }

        public void ShutDown()
        {
            try
            {
            }
            catch (Exception ex)
            {
                ClTrace.WriteLine(ex.Message);
            }

        }

        public void StartDefaultDeviceMonitor()
        {
            try
            {
                StartMonitor(_deviceNumber);
            }
            catch (Exception ex)
            {
                ClTrace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Queues waitEventStart and returns at once. The device that gets monitored is
        /// _deviceNumber, which waitEventStart reads, not the number argument.
        /// </summary>
        public void StartMonitor(string number)
        {
            try
            {
                ThreadPool.QueueUserWorkItem(waitEventStart);
            }
            catch (Exception ex)
            {
                ClTrace.WriteLine("EXCEPTION in CCtiController.StartMonitor() : " + ex.Message);
            }

        }

          
        public void MakeCallByDefaultDevice(string to)
        {
            try
            {
                MakeCall(_deviceNumber, to);
            }
            catch (Exception ex)
            {
                ClTrace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Runs the request on the thread pool, so the caller never waits on the web service. A
        /// null or empty destination queues nothing. Service errors are traced inside the delegate,
        /// and the outer catch only covers the queueing.
        /// </summary>
        public void MakeCall(string from, string to)
        {
            try
            {
                if (!String.IsNullOrEmpty(to))
                    ThreadPool.QueueUserWorkItem(delegate(object state)
                    {

                        try
                        {
                        ws_tlk.TWS_MakeCall(ZenvoTec.Utils.CDataUtils.Token,
                         from,
                         to
                            );
                        }
                        catch (Exception ex)
                        {
                            ClTrace.WriteLine(ex.Message);
                        }
                    });

            }
            catch (Exception ex)
            {
                ClTrace.WriteLine(ex.Message);
            }
        }

        public void HangUpDefaultDevice()
        {
            try
            {
                HangUp(_deviceNumber);
            }
            catch (Exception ex)
            {
                ClTrace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Queues a request to clear the active connection of the given number, with the session
        /// token.
        /// </summary>
        public void HangUp(string number)
        {
            try
            {
                ThreadPool.QueueUserWorkItem(delegate(object state)
                {
                    ws_tlk.TWS_ClearConnectionActive(ZenvoTec.Utils.CDataUtils.Token,
                        number
                        );
                });
            }
            catch (Exception ex)
            {
                ClTrace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Shows the call as active when a CCO_CALL is CONNECTED, or when an inbound connection is
        /// in any state but DISCONNECTED. For example, an inbound connection that is still ringing
        /// shows as active, while an outbound call that is not yet CONNECTED does not.
        /// </summary>
        void setCallButton(ECCoType eCCoType, EConnectionState eConnectionState, EConnectionDirection eConnectionDirection)
        {
            try
            {
                if ((eCCoType == ECCoType.CCO_CALL && eConnectionState == EConnectionState.CONNECTED) ||
                    (eConnectionDirection == EConnectionDirection.INBOUND && eConnectionState != EConnectionState.DISCONNECTED)
                    )
                    _dorreNoView.DisplayCall(true);
                else
                    _dorreNoView.DisplayCall(false);
            }
            catch (Exception ex)
            {
                ClTrace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Creates a "trace" folder relative to the current working directory. It returns false
        /// only if checking or creating the folder throws.
        /// </summary>
        public bool StartPduTrace()
        {
            try
            {
                if (!Directory.Exists("trace"))
                    Directory.CreateDirectory("trace");

                return true;
            }
            catch (Exception ex)
            {
                ClTrace.WriteLine(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Performs no work and returns true.
        /// </summary>
        public bool StopPduTrace()
        {
            try
            {
                return true;
            }
            catch (Exception ex)
            {
                ClTrace.WriteLine(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Both branches build a fresh connection and start a new reader thread. The else branch
        /// first closes the existing client. Whatever the connection outcome, the monitor request
        /// below is still queued.
        /// </summary>
        public void waitEventStart(object stateInfo)
        {
            try
            {
                if (_tcpClient == null)
                {
                    _tcpClient = new TcpClient();
                    _msData = new MemoryStream();
                    _tcpClient.Connect(ZenvoTec.Utils.CDataUtils.Host, 9000);
                    _nsData = _tcpClient.GetStream();

                    // The request is the filled template followed by a fixed suffix string.
                    string request = _waitForEvent.Replace("[tokenGuid]", ZenvoTec.Utils.CDataUtils.Token);
                    request += "82E51812-45C9-4733";

                    _msData.Write(Encoding.UTF8.GetBytes(request), 0, Encoding.UTF8.GetBytes(request).Length);
                    // The zero byte ends the request, the same delimiter getNextMessage uses to
                    // split incoming frames.
                    _msData.WriteByte(0);
                    _nsData.Write(_msData.GetBuffer(), 0, _msData.GetBuffer().Length);

                    _thData = new Thread(OnData);
                    _thData.IsBackground = true;
                    _thData.Start();
                }
                else
                {
                    _tcpClient.Close();

                    _tcpClient = new TcpClient();
                    _tcpClient.Connect(ZenvoTec.Utils.CDataUtils.Host, 9000);
                    _nsData = _tcpClient.GetStream();

                    string request = _waitForEvent.Replace("[tokenGuid]", ZenvoTec.Utils.CDataUtils.Token);
                    request += "82E51812-45C9-4733";

                    _msData = new MemoryStream();
                    _msData.Write(Encoding.UTF8.GetBytes(request), 0, Encoding.UTF8.GetBytes(request).Length);
                    _msData.WriteByte(0);
                    _nsData.Write(_msData.GetBuffer(), 0, _msData.GetBuffer().Length);

                    _thData = new Thread(OnData);
                    _thData.IsBackground = true;
                    _thData.Start();
                }
                // Reset the buffer positions so that parsing starts again at the beginning of
                // buffer.
                dataOffset = 0;
                dataLength = 0;
            }
            catch (Exception)
            {
                // A failure anywhere in connecting or sending shows "Disconnected" on the view.
                _dorreNoView.DisplayError("Disconnected");
            }
            // Asks the web service to monitor _deviceNumber, passing the fixed "TWS-OMK" argument.
            ThreadPool.QueueUserWorkItem(delegate(object state)
            {
                ws_tlk.TWS_WebStartMonitor(ZenvoTec.Utils.CDataUtils.Token,
               "TWS-OMK",
               _deviceNumber);
            });
        }
        /// <summary>
        /// Call events use only the first call object and its first connection. For any other event
        /// type, a server message of "Connected" shows the user name and phone number from
        /// settings. Any other message shows "Disconnected", and "InvalidPassword" also opens the
        /// password change.
        /// </summary>
        void genericEventReceived(CGenericEvent genericEvent)
        {
            if (genericEvent != null)
            {
                if (genericEvent.eventType == "CallEvent")
                {
                    if (genericEvent.genericCallEvent != null)
                    {
                        var CCo = genericEvent.genericCallEvent[0];
                        setCallButton(CCo.m_ccoType, CCo.m_Connections[0].m_currentState, CCo.m_Connections[0].m_connectionDirection);
                    }
                }
                else
                {
                    if (genericEvent.genericServerEvent != null)
                    {
                        var serverEvent = genericEvent.genericServerEvent;
                        if (serverEvent.message == "Connected")
                            _dorreNoView.DisplayDetails(DorreNo.CContext.Controllers.Settings.Username, DorreNo.CContext.Controllers.Settings.PhoneNumber);
                        else
                        {
                            _dorreNoView.DisplayError("Disconnected");
                            if (serverEvent.message == "InvalidPassword")
                                _dorreNoView.ChangePassword();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Scans dataLength bytes for 0x00 terminators, and each terminated frame is decoded as
        /// UTF-8 and deserialized. Trace with buffer "A\0BC" and dataLength 4: at i=1 the frame "A"
        /// is handled and dataOffset becomes 2. The loop then counts "BC" and ends with i=4, and
        /// the tail is moved to the start, leaving dataOffset 2.
        /// </summary>
        void getNextMessage()
        {
            int frameLength = 0;
            string textReceived;
            int i = 0;
            dataOffset = 0;
            for (i = 0; i < dataLength; i++)
            {
                if (buffer[dataOffset + frameLength] == 0x00)
                {
                    Array.Copy(msgBufferZero, msgBuffer, msgBufferZero.Length);
                    Array.Copy(buffer, dataOffset, msgBuffer, 0, frameLength);
                    textReceived = Encoding.UTF8.GetString(msgBuffer, 0, frameLength);

                    try
                    {
                        // The decoded text is encoded back to UTF-8 bytes so
                        // DataContractSerializer can read it from a stream.
                        Encoding encoding = Encoding.GetEncoding(Encoding.UTF8.WebName);

                        using (MemoryStream requestStream = new MemoryStream(encoding.GetBytes(textReceived)))
                        {
                            DataContractSerializer deserializer = new DataContractSerializer(typeof(CGenericEvent));

                            CGenericEvent genericEvent = (CGenericEvent)(deserializer.ReadObject(requestStream));

                            genericEventReceived(genericEvent);
                        }

                    }
                    catch (Exception) { }
                    // Skip past the frame and its terminator, then count the next frame from zero.
                    dataOffset = dataOffset + frameLength + 1;
                    frameLength = 0;
                    continue;
                }
                frameLength++;
            }
            // Bytes after the last terminator are moved to the start of buffer, so the next Read
            // appends to them.
            if (i == dataLength)
            {
                Array.Copy(buffer, dataOffset, buffer, 0, dataLength - dataOffset);
                // dataOffset now holds the number of leftover bytes, which OnData uses as the next
                // read position.
                dataOffset = dataLength - dataOffset;
            }
        }
        /// <summary>
        /// Runs on the background thread until the peer closes the connection (Read returns 0) or
        /// any exception ends it silently. Each read appends after the leftover bytes. For example,
        /// 2 leftover bytes plus 10 read give dataLength 12.
        /// </summary>
        private void OnData()
        {
            int length;
            try
            {
                while (true)
                {
                    if (dataOffset > 0) 
                        length = _nsData.Read(buffer, dataOffset, 0x4000 - dataOffset);
                    else 
                        length = _nsData.Read(buffer, dataOffset, 0x4000 - dataOffset);

                    if (length == 0)
                    {
                        Debug.WriteLine("Lost connection");
                        break;
                    }
                    dataLength = length + dataOffset;
                    // Parsing runs while holding a lock on this instance.
                    lock (this)
                    {
                        getNextMessage();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public void waitOneEvent(object stateInfo)
        {
            CGenericEvent genericEvent = null;
            try
            {
            }
            catch (Exception)
            {
                _dorreNoView.DisplayError("Disconnected");
            }
        }
    }
}
