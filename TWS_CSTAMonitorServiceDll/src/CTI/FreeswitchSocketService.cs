using System;
using TWS_Sockets;

namespace Telvirex.TWS.Server.CTI
{
    /// <summary>
    /// Socket service of the FreeSWITCH event socket client: each received message becomes a
    /// BasicMessage handed, with its connection, to the handler given.
    /// </summary>
    public class FreeswitchSocketService : BaseSocketService
    {
        private readonly Action<ISocketConnection, BasicMessage> m_Handler;

        public FreeswitchSocketService(Action<ISocketConnection, BasicMessage> handler)
        {
            m_Handler = handler;
        }

        public override void OnConnected(ConnectionEventArgs e)
        {
            e.Connection.BeginReceive();
        }

        public override void OnReceived(MessageEventArgs e)
        {
            try
            {
                m_Handler(e.Connection, new BasicMessage(e.Buffer));
            }
            finally
            {
                e.Connection.BeginReceive();
            }
        }
    }
}
