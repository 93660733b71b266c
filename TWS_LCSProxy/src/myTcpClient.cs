using System.Net;
using System.Net.Sockets;

namespace TWS_LCSProxy
{
    /// <summary>
    /// Surcharge de la classe TcpClient afin de gérer aussi les sockets TLS
    /// </summary>
    public class myTcpClient : TcpClient
    {
        /// <summary>
        /// Constructeur permettant d'initialiser les tailles des files d'attente d'envoi et réception à 16 Ko
        /// </summary>
        /// <param name="s"></param>
        public myTcpClient(Socket s)
            : base()
        {
            // These sizes are set on the socket the base constructor creates, before Client is
            // replaced by the accepted socket s.
            ReceiveBufferSize = 16 * 1024; // 16 Ko
            SendBufferSize = 16 * 1024; // 16 Ko
            Client = s;
        }

        /// <summary>
        /// Retourne l'IPEndPoint local
        /// </summary>
        /// <returns></returns>
        public IPEndPoint getIpEndPoint()
        {
            // Returns null rather than throwing when the local endpoint is not an IP endpoint, so
            // callers must check for null.
            if (Client.LocalEndPoint is IPEndPoint)
                return Client.LocalEndPoint as IPEndPoint;

            return null;
        }
    }
} //~ namespace TWS_LCSProxy
