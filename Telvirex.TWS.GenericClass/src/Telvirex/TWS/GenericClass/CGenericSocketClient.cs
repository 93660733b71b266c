/*
 * Opens a socket connection to a configured or given endpoint and sends generic events or raw
 * bytes through a CGenericEventProvider. The constructor picks the port from the server type, the
 * framing from the server type and parameters, and a name token from the calling class. It then
 * builds the provider, passes it to a SocketClient, adds one connector and starts it. The send
 * methods and IsConnected all go through that shared provider, and the ports and discovery server
 * are read from parameters once and cached in fields.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using TWS_Sockets;
using TWS_Constants;
using SelleNia;
using TWS_Logger;

namespace Telvirex.TWS.GenericClass
{
    public class CGenericSocketClient
    {
        CGenericEventProvider m_mcMcp;
        SocketClient m_scSocketClient;

        /// <summary>
        /// Default read buffer size; the constructor replaces it with the NETWORK.PACKETBUFFERSIZE
        /// parameter and falls back to 16384.
        /// </summary>
        int m_bufferSize = 16384;

        //Discovery
        private string m_discoveryServer;

        //Local config
        private int m_localPort = -1;
        //Remote config
        private int m_remotePort = -1;
        /// <summary>
        /// -1 marks a port that has not been read yet, and the matching property loads it on first
        /// use.
        /// </summary>
        private int m_remoteFeedPort = -1;
        private int m_remoteWebFeedPort = -1;

        /// <summary>
        /// False until the constructor has created the provider; after that it is whatever the
        /// provider reports.
        /// </summary>
        public bool IsConnected => (m_mcMcp != null) && m_mcMcp.IsConnected;
        public CGenericEventProvider EventProvider => m_mcMcp;

        /*
        ****************************************************************************************
        **
        **  PROPERTIES
        **
        ******************************************************************************************
        */
        private string DiscoveryServer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Re-read whenever the cached value is null or whitespace, so a blank parameter
                // value is looked up again on every access.
                if (String.IsNullOrWhiteSpace(m_discoveryServer))
                {
                    m_discoveryServer = CContext.Controllers.Parameters.GetValue("NETWORK.DISCOVERYSERVER", "203.0.113.10", null, null);
                }
                return m_discoveryServer;
            }
        }

        private int RemotePort
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A configured value of -1 never sticks in the cache and is looked up again on
                // every call.
                if (m_remotePort == -1)
                {
                    m_remotePort = CContext.Controllers.Parameters.GetValue<int>("NETWORK.REMOTEPORT", 9000, null, null);
                }
                return m_remotePort;
            }
        }

        private int LocalPort
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (m_localPort == -1)
                {
                    m_localPort = CContext.Controllers.Parameters.GetValue<int>("NETWORK.LOCALPORT", 9020, null, null);
                }
                return m_localPort;
            }
        }

        private int RemoteFeedPort
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (m_remoteFeedPort == -1)
                {
                    m_remoteFeedPort = CContext.Controllers.Parameters.GetValue<int>("NETWORK.REMOTEFEEDPORT", 9001, null, null);
                }
                return m_remoteFeedPort;
            }
        }

        private int RemoteWebFeedPort
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (m_remoteWebFeedPort == -1)
                {
                    m_remoteWebFeedPort = CContext.Controllers.Parameters.GetValue<int>("NETWORK.REMOTEWEBFEEDPORT", 9002, null, null);
                }
                return m_remoteWebFeedPort;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SendGenericEventAndClose(CGenericEvent gevt, string nameToken = "")
        {
            // Builds a temporary client with no event delegate and no polling; the constructor has
            // already started it.
            CGenericSocketClient Client = new CGenericSocketClient(nameToken, null, false);
            Client.SendGenericEvent(gevt);
            // Gives the send one second before the socket client is stopped and disposed.
            System.Threading.Thread.Sleep(1000);
            Client.m_scSocketClient.Stop();
            Client.m_scSocketClient.Dispose();
        }
        /// <summary>
        /// Stops and disposes the socket client only if the constructor got far enough to create
        /// it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        ~CGenericSocketClient()
        {
            if (m_scSocketClient != null)
            {
                m_scSocketClient.Stop();
                m_scSocketClient.Dispose();
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public CGenericSocketClient(string nameToken = "", OnEventDelegate eventDelegate = null, bool doPolling = false, bool sendOnConnected = true,
            ESocketServerType socketServerType = ESocketServerType.ModelFeedServer,
            IPEndPoint remoteEndPoint = null, int tosValue = 0)
        {
            DelimiterType delimiterType = DelimiterType.StaticDelimiter;
            byte[] delimiter = CDelimiter.STATICDELIMITER;
            // Default port for ModelFeedServer, ModelWebFeedServer and any other type not matched
            // below; it is used only when no endpoint is passed in.
            int port = RemoteFeedPort;

            //Remote endpoint
            IPEndPoint ipendPoint;
            if (remoteEndPoint == null)
            {
                if (socketServerType == ESocketServerType.ModelStreamServer)
                {
                    port = RemoteWebFeedPort;
                }
                else if (socketServerType == ESocketServerType.ModelActionServer)
                {
                    port = RemotePort;
                }
                else if (socketServerType == ESocketServerType.SipServer)
                {
                    port = LocalPort;
                }
                // The discovery server value must parse as an IP address, because IPAddress.Parse
                // throws on a host name.
                ipendPoint = new IPEndPoint(IPAddress.Parse(DiscoveryServer), port);
            }
            else
            {
                ipendPoint = remoteEndPoint;
            }

            // Framing is chosen separately from the port. Web feed servers split on
            // ONEZERODELIMITER, action servers follow NETWORK.DELIMIT_ACS_ZERODELIMITSTREAMREADER
            // (default true, which gives an empty delimiter), and all others keep STATICDELIMITER.
            if (socketServerType == ESocketServerType.ModelWebFeedServer)
            {
                delimiterType = DelimiterType.ZeroDelimiterSplitted;
                delimiter = CDelimiter.ONEZERODELIMITER;
            }
            else if (socketServerType == ESocketServerType.ModelActionServer)
            {
                bool doZeroDelimitSR = CContext.Controllers.Parameters.GetValue<bool>("NETWORK.DELIMIT_ACS_ZERODELIMITSTREAMREADER", true, "", "PARAMETER_DESCRIPTION");
                delimiterType = doZeroDelimitSR ? DelimiterType.ZeroDelimiterSplittedStreamReader : DelimiterType.StaticDelimiter;
                delimiter = doZeroDelimitSR ? new byte[0] : CDelimiter.STATICDELIMITER;
            }

            // A blank name is replaced by the caller-derived name only when sendOnConnected is
            // set; with sendOnConnected false it stays blank.
            if (String.IsNullOrWhiteSpace(nameToken) & sendOnConnected)
            {
                nameToken = GetInitiatorName();
            }

            m_bufferSize = CContext.Controllers.Parameters.GetValue<int>("NETWORK.PACKETBUFFERSIZE", m_bufferSize);

            // The provider is told whether stream-reader framing is in use, and it must exist
            // before the SocketClient, which receives it as its first argument.
            m_mcMcp = new CGenericEventProvider(nameToken, eventDelegate, doPolling, delimiterType == DelimiterType.ZeroDelimiterSplittedStreamReader);
            m_scSocketClient = new SocketClient(m_mcMcp, delimiterType, delimiter, m_bufferSize, 65536, 1200000, -1);

            // Only SipServer connections use Gzip compression.
            CompressionType compressionType = socketServerType == ESocketServerType.SipServer ? CompressionType.Gzip : CompressionType.None;
            m_scSocketClient.AddConnector(nameToken, ipendPoint, EncryptType.None, compressionType, null, 65000, 30000, tosValue);

            // Started last, after the single connector has been added.
            m_scSocketClient.Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SendData(byte[] bytes)
        {
            // Null bytes or a missing provider are silently ignored.
            if ((bytes != null) && (m_mcMcp != null))
                m_mcMcp.sendData(bytes, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SendGenericEvent(CGenericEvent gevt)
        {
            if ((gevt != null) && (m_mcMcp != null))
                m_mcMcp.sendGenericEvent(gevt, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SendGenericEvent(EEventType eventType, string userGuid, string objectGuid, string objectName, object objectEvent)
        {
            // Wraps the parts in a CGenericEvent and routes it through the null-checked overload.
            CGenericEvent ce = new CGenericEvent(eventType, userGuid, objectGuid, objectName, objectEvent);
            SendGenericEvent(ce);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SendGenericEvent(string eventType, string userGuid, string objectGuid, string objectName, string objectEvent)
        {
            CGenericEvent ce = new CGenericEvent(eventType, userGuid, objectGuid, objectName, objectEvent);
            SendGenericEvent(ce);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetInitiatorName()
        {
            try
            {
                string[] existingClasses = { "CGenericSocketClient" };
                StackFrame sf = null;
                // Frame 0 is this method and frame 1 is the constructor, so the search starts at
                // the constructor's caller. It then walks outward past any further
                // CGenericSocketClient frames, such as SendGenericEventAndClose. NoInlining on
                // these methods keeps those frames countable.
                int v = 2;
                do
                {
                    sf = new StackFrame(v);
                    v = v + 1;
                } while (existingClasses.Contains(sf.GetMethod().DeclaringType.Name));
                System.Reflection.MethodBase sm = sf.GetMethod();
                // Yields the app domain name, a space, an opening parenthesis and the caller's
                // type name, for example "App.exe (Program".
                return (System.AppDomain.CurrentDomain.FriendlyName + @" (" + sm.DeclaringType.Name);
            }
            catch(Exception ex)
            {
                // Any failure, such as walking past the top of the stack, is logged at info level,
                // and the method then returns an empty name.
                CLogger.Info(ex.Message);
            }
            return String.Empty;     
        }
    }
}
