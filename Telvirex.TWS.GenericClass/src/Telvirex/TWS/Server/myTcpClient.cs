/*
 * Wraps an already accepted Socket in a TcpClient, sizing its send and receive buffers from
 * Constant.BufferSize and exposing a public Thread field.
 */
using System.Net;
using System.Net.Sockets;
using System.Threading;
using TWS_Constants;
using TWS_Constants;
using TWS_Constants;

namespace Telvirex.TWS.Server
{
    public class myTcpClient : TcpClient
    {
        #region Properties
        public Thread myThread;
        #endregion

        #region Constructor
        public myTcpClient(Socket s)
        {
            ReceiveBufferSize = Constant.BufferSize;
            SendBufferSize = Constant.BufferSize;
            Client = s;
        }
        #endregion
        /// <summary>
        /// Returns the local end of the connection, not the peer; the as-cast yields null for a
        /// non-IP endpoint.
        /// </summary>
        public IPEndPoint getIpEndPoint()
        {
            return Client.LocalEndPoint as IPEndPoint;
        }
        public string remoteEndPoint()
        {
            return Client.RemoteEndPoint.ToString();
        }
    }
}
