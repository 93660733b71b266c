/*
 * Sends a fixed ASCII greeting, framed by the start-of-heading and end-of-text delimiters, to each
 * new connection. It then keeps reading from that connection and discards whatever arrives. Sent
 * and exception callbacks do nothing.
 */
using System.Text;
using TWS_Sockets;
using TWS_Constants;
using TWS_Logger;


namespace WelcomeBanner
{
    class WelcomeService : BaseSocketService
    {
        #region Implementation of BaseSocket

        public override void OnConnected(ConnectionEventArgs e)
        {
            CLogger.Info("WELCOME MESSAGE TO CLIENT PROTOTYPE OnConnected {connectionId}", e.Connection.ConnectionId);

            StringBuilder sb = new StringBuilder();

            sb.Append(string.Format("{0}", CDelimiter.DEFAULTSTARTOFHEADINGCHARACTER));
            sb.Append(string.Format("{0}", CDelimiter.COMMAAPPEND));
            sb.Append("Welcome To The Chat Server - Telnet Prototype" + CDelimiter.COMMAAPPEND);
            sb.Append("Connected To The Chat Server" + CDelimiter.COMMAAPPEND);
            sb.Append(string.Format("{0}", CDelimiter.COMMAAPPEND));
            sb.Append(string.Format("{0}", CDelimiter.COMMAAPPEND));
            sb.Append(string.Format("{0}", CDelimiter.DEFAULTENDOFTEXTCHARACTER));

            // Send and receive are started together. Encoding.ASCII turns any non-ASCII character
            // in the banner into '?'.
            e.Connection.BeginSend(System.Text.Encoding.ASCII.GetBytes(sb.ToString()));
            e.Connection.BeginReceive();
        }

        public override void OnReceived(MessageEventArgs e)
        {
            // Incoming data is ignored. Rearming receive is the only thing that keeps the
            // connection being read.
            e.Connection.BeginReceive();
        }

        public override void OnSent(MessageEventArgs e) { }

        public override void OnDisconnected(ConnectionEventArgs e)
        {
            CLogger.Info("Origin Server Prototype - OnDisconnected {connectionId}", e.Connection.ConnectionId);
        }

        public override void OnException(ExceptionEventArgs e) { }

        #endregion
    }
}
