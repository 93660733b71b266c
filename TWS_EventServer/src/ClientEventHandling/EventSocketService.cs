/*
 * Turns socket callbacks for an event-server connection into CEventMessage objects and passes them
 * to the injected OnEventClientHandler. Each message is tagged with the dedicated server type and
 * a Connect, Receive, Disconnect or Error action. OnConnected raises the Connect event, stores the
 * connection, sends optional first bytes, arms a 30-second repeating timer and starts receiving.
 * OnReceived decodes each buffer and asks for more data. OnDisconnected stops the timer and
 * requests a reconnect, and OnException reports the fault and usually disconnects. The timer
 * callback and the handlers share the stored connection and the byte arrays given at construction.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;

using TWS_Sockets;
using Telvirex.TWS.Server.TWS_EventServer;
using TWS_Logger;
using TWS_Constants;
using System.Threading;

namespace ClientEventHandling
{
    /// <summary>
    /// Overrides the four BaseSocketService connection callbacks; each override wraps its body in a
    /// catch-all that logs through CLogger, so no exception leaves the callback.
    /// </summary>
    class EventSocketService : BaseSocketService
    {
        /// <summary>
        /// When this is null, as with the parameterless constructor, RaiseEvent drops every event.
        /// </summary>
        private OnEventClientHandler _onEventClientHandler;
		private ESocketServerType _serverTypeDedicated;
		/// <summary>
		/// Written in OnConnected and read by the timer callback, so periodic bytes go to the most
		/// recently connected connection.
		/// </summary>
		private ISocketConnection _iSocketConnection;

		private byte[] _firstByteToSend;
		private byte[] _everyXXXSecondsByteToSend;

		/// <summary>
		/// Exists only when the periodic byte array was given to the four-argument constructor,
		/// which is why every Change call is guarded by the same null check on that array.
		/// </summary>
		private Timer _everyXXXSecondsByteToSendTimer;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EventSocketService()
            : base()
        {
            this._onEventClientHandler = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EventSocketService(OnEventClientHandler onEventClientHandler)
            : base()
        {
            this._onEventClientHandler = onEventClientHandler;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EventSocketService(OnEventClientHandler onEventClientHandler, ESocketServerType serverType)
            : base()
        {
            this._onEventClientHandler = onEventClientHandler;
			this._serverTypeDedicated = serverType;
        }

		/// <summary>
		/// Only overload that sets the byte arrays; a Timer built with just a callback has no due
		/// time or period, so it stays idle until OnConnected calls Change.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public EventSocketService(OnEventClientHandler onEventClientHandler, ESocketServerType serverType, byte[] firstByteToSend, byte[] everyXXXSecondsByteToSend)
			: base()
		{
			this._onEventClientHandler = onEventClientHandler;
			this._serverTypeDedicated = serverType;

			this._firstByteToSend = firstByteToSend;
			this._everyXXXSecondsByteToSend = everyXXXSecondsByteToSend;

			if (this._everyXXXSecondsByteToSend != null)
			{
				TimerCallback timerCallback = new TimerCallback(this.EveryXXXSecondsByteToSendCallback);
				this._everyXXXSecondsByteToSendTimer = new Timer(timerCallback);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void EveryXXXSecondsByteToSendCallback(object state)
		{
			// Skips the send until OnConnected has stored a connection.
			if (this._everyXXXSecondsByteToSend != null && this._iSocketConnection != null)
			{
				this._iSocketConnection.BeginSend(this._everyXXXSecondsByteToSend);
			}
		}

        /// <summary>
        /// Calls the handler synchronously, so a slow handler delays the socket callback that
        /// raised the event.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseEvent(ISocketConnection connection, CEventMessage eventMessage)
        {
            // progress event dispatcher
            if (this._onEventClientHandler != null)
            {
                this._onEventClientHandler(connection, eventMessage);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnConnected(ConnectionEventArgs e)
        {
            try
            {
                if (e != null && e.Connection != null)
                {
					StringBuilder sbClientConnectMsg = new StringBuilder();
					sbClientConnectMsg.Append("MARKET CONNECTED WITH CLIENT : ");
					sbClientConnectMsg.Append("ID :" + e.Connection.ConnectionId + " ");
					sbClientConnectMsg.Append(e.Connection.Host.HostType.ToString() + " ");
					sbClientConnectMsg.Append(e.Connection.Creator.Name + " ");
					sbClientConnectMsg.Append(e.Connection.Creator.EncryptType.ToString() + " ");
					sbClientConnectMsg.Append(e.Connection.Creator.CompressionType.ToString() + " ");
					sbClientConnectMsg.Append(Convert.ToString(e.Connection.RemoteEndPoint));
					sbClientConnectMsg.Append("\r\n");
					// The Connect event is raised before the connection is stored and before any
					// bytes are sent, so the handler sees the new connection first.
					CEventMessage eventMessage = new CEventMessage(sbClientConnectMsg.ToString(), this._serverTypeDedicated, ESocketEventActionType.Connect);
					this.RaiseEvent(e.Connection, eventMessage);
					this._iSocketConnection = e.Connection;

					// first byte to send on connection
					if (this._firstByteToSend != null)
					{
						e.Connection.BeginSend(this._firstByteToSend);
					}

					// every XXX second byte to send on connection
					if (this._everyXXXSecondsByteToSend != null)
					{
						// The first periodic send comes 30000 ms after connecting, then every
						// 30000 ms, until OnDisconnected sets both values to Timeout.Infinite.
						this._everyXXXSecondsByteToSendTimer.Change(30000, 30000);
					}

                    // Receiving starts only after the first bytes are queued and the timer is
                    // armed.
                    e.Connection.BeginReceive();
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnReceived(MessageEventArgs e)
        {
            try
            {
                if (e != null && e.Connection != null)
                {
                    if (e.Buffer != null)
                    {
						if (e.Buffer.Length > 0)
						{
							// The whole buffer is decoded as ASCII, so bytes above 127 become '?';
							// because the payload is a string, CEventMessage will never parse it
							// into a generic event.
							CEventMessage eventMessage = new CEventMessage(Encoding.ASCII.GetString(e.Buffer), this._serverTypeDedicated, ESocketEventActionType.Receive);
							this.RaiseEvent(e.Connection, eventMessage);
						}
                    }

                    // Called even for a null or empty buffer, so reading continues after every
                    // callback.
                    e.Connection.BeginReceive();
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnDisconnected(ConnectionEventArgs e)
        {
            try
			{
				if (e != null && e.Connection != null)
				{
					StringBuilder sb = new StringBuilder();
					sb.Append("MARKET DISCONNECTED WITH CLIENT : ");
					sb.Append("ID :" + e.Connection.ConnectionId + " ");
					sb.Append(Convert.ToString(e.Connection.RemoteEndPoint));
					sb.Append("\r\n");
					CEventMessage eventMessage = new CEventMessage(sb.ToString(), this._serverTypeDedicated, ESocketEventActionType.Disconnect);
					this.RaiseEvent(e.Connection, eventMessage);

					// every XXX second byte to send on connection
					if (this._everyXXXSecondsByteToSend != null)
					{
						// Pauses the timer without disposing it, so a later OnConnected can arm it
						// again.
						this._everyXXXSecondsByteToSendTimer.Change(Timeout.Infinite, Timeout.Infinite);
					}

					// Call asynchronous reconnect method
					if (e.Connection != null)
					{
						// The reconnect is only started here and its result is not awaited.
						e.Connection.AsClientConnection().BeginReconnect();
					}
				}
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnException(ExceptionEventArgs e)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                if (e != null)
                {
                    sb.Append("MARKET EXCEPTION BY CLIENT : ");
                    if (e.Connection != null)
                    {
                        sb.Append("ID :" + e.Connection.ConnectionId + " " + Convert.ToString(e.Connection.RemoteEndPoint) + " " + "\r\n");
                    }
                    if (e.Exception != null)
                    {
                        sb.Append("EXCEPTION MESSAGE :" + e.Exception.Message + " " + "\r\n");
                        sb.Append("\r\n");
                    }
                    else
                    {
                        sb.Append("UNKNOWN!!" + " " + "\r\n");
                        sb.Append("\r\n");
                    }

                    CLogger.Info("ERROR : " + sb.ToString());

                    // The Error event is raised even when e.Connection is null, and the handler
                    // then receives a null connection.
                    CEventMessage eventMessage = new CEventMessage(sb.ToString(), this._serverTypeDedicated, ESocketEventActionType.Error);
                    this.RaiseEvent(e.Connection, eventMessage);

                    // MessageLengthException and BadDelimiterException keep the connection open;
                    // any other case disconnects, including a null e.Exception, since 'is' yields
                    // false for null.
                    if (e.Connection != null && !(e.Exception is MessageLengthException) && !(e.Exception is BadDelimiterException))
                    {
                        CLogger.Error(e.Exception, "Just display log  for event server ", e.Connection.ConnectionId.ToString());
                        // disconnection the proxy
                        e.Connection.BeginDisconnect();
                    }
                }
                else
                {
                    // Null event args are only logged and no event is raised.
                    CLogger.Info("error e :");
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }
    }
}
