/*
 * Connects lazily, through a singleton, to a local TCP service on port 8200 and exchanges UTF-8
 * XML messages, each ended by a 0x00 byte. After connecting it sends a registration message
 * carrying the session token. The same SocketAsyncEventArgs is then reused to read in a loop. Each
 * complete message is raised through OnGetMessageEvent as XML, and connection status is raised as
 * INFORMATION or ERROR. _socket and the partial-message bytes are shared by the send, receive and
 * reconnect paths. A closed peer or a failed connect leads to a delayed reconnect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Xml.Serialization;
using PlugIn;
using TWS_Constants;
using TWS_Logger;
using ZenvoTec.Utils;
using ZenvoTec.Utils.CustomEventArgs;
using ZenvoTec.ViewModels;
using ZenvoTec.WebManager;

namespace ZenvoTec.EventManager
{
	public class CEventPlugin
	{
		private static CEventPlugin _instance;
		private static readonly object locker = new object();
		/// <summary>
		/// Size of the buffer given to each receive. A message longer than this is gathered across
		/// several reads.
		/// </summary>
		private int _lengthBuffer = 2048;
		/// <summary>
		/// Bytes of a message whose terminator has not yet arrived. It is cleared after each
		/// complete message and on reconnect.
		/// </summary>
		private List<byte> receiveByte = new List<byte>(); //To store received data

		public static CEventPlugin Instance
		{
			get
			{
				lock(locker)
				{
					if(_instance == null)
					{
						_instance = new CEventPlugin();
					}
					return _instance;
				}
			}
		}
		
		/// <summary>
		/// True whenever an instance exists, whatever the state of the socket. Disconnect clears
		/// the instance.
		/// </summary>
		public static bool IsConnected
		{
			get { return _instance != null; }
		}

		public event EventHandler<GetMessageEventArgs> OnGetMessageEvent;
		
		private Socket _socket;
		private DnsEndPoint _endPoint;
		/// <summary>
		/// [tokenGuid] is replaced in processConnect with the current session token.
		/// </summary>
		private string _waitForEvent = "<TWS_WaitForPluginEvent><tokenGuid>[tokenGuid]</tokenGuid></TWS_WaitForPluginEvent>";

		/// <summary>
		/// Only starts an asynchronous connect, so the first Instance access returns before the
		/// connection exists.
		/// </summary>
		private CEventPlugin()
		{
			_socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			_endPoint = new DnsEndPoint("127.0.0.1", 8200);
			connect();
		}

		public void Disconnect()
		{
			try
			{
				if(_socket != null && _socket.Connected)
				{
					_socket.Shutdown(SocketShutdown.Both);
					_socket.Close();
					_socket = null;
				}
			}
			catch(Exception e)
			{
				CLogger.Error(e);
			}
			finally
			{
				// Clearing the instance in finally means the next Instance access builds a new
				// object and connects again, even if the shutdown threw.
				_instance = null;
			}
		}

		public void SendMessage(string message)
		{
			CEventTraces.AddPluginTrace("SendMessage", message);
			if(_socket == null || !_socket.Connected)
			{
				CEventTraces.AddPluginTrace("SendMessage", "Not connected");
			}
			else if(CPluginActionCache.Instance.TryAdd(message)) //Send 1 time for the same message
			{
				Task.Factory.StartNew(() => {
					// The trailing 0x00 matches the framing the receive side expects.
					var buffer = Encoding.UTF8.GetBytes(message + "\0");
					SocketAsyncEventArgs args = new SocketAsyncEventArgs();
					List<ArraySegment<byte>> blist = new List<ArraySegment<byte>>();
					blist.Add(new ArraySegment<byte>(buffer));
					args.BufferList = blist;
					_socket.SendAsync(args);
				});
			}
			else
			{
				CEventTraces.AddPluginTrace("SendMessage", "Already sent");
			}
		}		
		
		private void connect()
		{
			try
			{
				if(_socket == null || !_socket.Connected)
				{
					SocketAsyncEventArgs args = new SocketAsyncEventArgs();
					// These args serve the connect, the registration send and every later receive.
					// This is why args_Completed dispatches on LastOperation and why the socket
					// rides along in UserToken.
					args.UserToken = _socket;
					args.RemoteEndPoint = _endPoint;
					args.Completed += new EventHandler<SocketAsyncEventArgs>(args_Completed);
					_socket.ConnectAsync(args);
				}
			}
			catch(Exception e)
			{
				CLogger.Error(e);
			}
		}

        private void args_Completed(object sender, SocketAsyncEventArgs e)
		{
			switch(e.LastOperation)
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
					throw new Exception(" operatiInvalidon completed");
			}
		}
		
		/// <summary>
		/// Only after the registration send succeeds does reading begin. The same args get a fresh
		/// 2048-byte buffer. A failed send only raises a status and no reading starts.
		/// </summary>
		private void processSend(SocketAsyncEventArgs e)
		{
			if(e.SocketError == SocketError.Success)
			{
				Socket token = e.UserToken as Socket;
				byte[] data = new byte[_lengthBuffer];
				e.SetBuffer(data, 0, data.Length);//déclaration d'un nouveau buffer
				bool willRaiseEvent = token.ReceiveAsync(e);
				if(!willRaiseEvent)// si la lecture asynchrone retourne false, cela signifie que la lecture a déjà été effectué, et l'événement "on completed" ne sera pas levé.
				{
					processReceive(e);
				}
			}
			else
			{
				processException(e.SocketError);
			}
		}

        private void processReceive(SocketAsyncEventArgs e)
		{
			try
			{
				if(e.SocketError == SocketError.Success)
				{
					// Zero bytes means the peer closed the connection. The completing thread
					// sleeps 30 s, then replaces the socket, drops any partial message and
					// reconnects with new args.
					if(e.BytesTransferred == 0)//Server closed
					{
						processingMessage("PLUGIN_DISCONNECTED",EEventMessageType.INFORMATION);
						System.Threading.Thread.Sleep(30000);
						_socket.Close();
						_socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
						receiveByte.Clear();
						connect();
					}
					else
					{
						Socket token = e.UserToken as Socket;
						// Splits on terminators. For example, bytes "<a/>\0<b" raise "<a/>" and
						// keep "<b" in receiveByte until a later read brings its terminator.
						for(int p = 0; p < e.BytesTransferred; p++)
						{
							if(e.Buffer[p]==0x00) //The End
							{
								// Decoding only the whole message keeps a multi-byte UTF-8
								// character intact when it is split across two reads.
								var str = Encoding.UTF8.GetString(receiveByte.ToArray(), 0, receiveByte.Count);
								processingMessage(str, EEventMessageType.XML);
								receiveByte.Clear();
							}
							else
							{
								receiveByte.Add(e.Buffer[p]);
							}
						}

						bool willRaiseEvent = token.ReceiveAsync(e); //continued reading
						if(!willRaiseEvent) // si la lecture asynchrone retourne false, cela signifie que la lecture a déjà été effectué, et l'événement "on completed" ne sera pas levé.
						{
							processReceive(e);
						}
					}
				}
				else
				{
					// Turning the error into an exception lets the catch log it and raise an ERROR
					// event. No further receive is started, so reading stops.
					throw new SocketException((int)e.SocketError);
				}
			}
			catch(Exception ex)
			{
				CLogger.Error(ex);
				processingMessage(ex.Message, EEventMessageType.ERROR);
			}
		}
		
		private void processConnect(SocketAsyncEventArgs e)
		{
			// IsConnected is treated like Success, so registration proceeds.
			if(e.SocketError == SocketError.Success || e.SocketError == SocketError.IsConnected)
			{
				//ON envoie TWS_WaitForPluginEvent
				var waitForEvent = _waitForEvent.Replace("[tokenGuid]", ViewModelLocator.Instance.Datas.Token.Guid)+"82E51812-45C9-4733";
				List<byte> data = new List<byte>();
				var buff = Encoding.UTF8.GetBytes(waitForEvent);
				data.AddRange(buff);
				data.Add((byte)0x00);
				e.SetBuffer(data.ToArray(), 0, data.Count);
				
				Socket token = e.UserToken as Socket;
				bool willRaiseEvent = token.SendAsync(e);
				if(!willRaiseEvent)
				{
					processSend(e);
				}
				
				//Send connected event
				var ev = new ModuleCommandResp { Command = "Connect", Module = "Plugin", Result = "0", Message = "Plugin_Connected" };
				processingMessage(CTools.XmlSerialize(ev), EEventMessageType.XML);
			}
			else
			{
					var ev = new ModuleCommandResp { Command = "Connect", Module = "Plugin", Result = "-1", Message = "Plugin_Disconnected" };
					processingMessage(CTools.XmlSerialize(ev), EEventMessageType.XML);
					// Raises a -1 result and sleeps 10 s on the completing thread. It then retries
					// with the same socket object and new args.
					System.Threading.Thread.Sleep(10000);
					connect();//Try to reconnect after 10 s
			}
		}

		/// <summary>
		/// Every message is traced, even with no subscriber. Handlers run synchronously on the I/O
		/// thread, so a slow handler delays the next read.
		/// </summary>
		private void processingMessage(string message, EEventMessageType eventType)
		{
			CEventTraces.AddPluginTrace(eventType.ToString(), message);
			if(OnGetMessageEvent != null)
			{
				var args = new GetMessageEventArgs() { Message = message, EventType = eventType, EventSource = EEventSource.PLUGIN };
                OnGetMessageEvent(this, args);
			}
		}

		/// <summary>
		/// Reports the error name in upper case, for example ConnectionReset becomes
		/// "CONNECTIONRESET". Success keeps the default "DISCONNECTED".
		/// </summary>
		private void processException(SocketError err)
		{
			var status = "DISCONNECTED";
			try
			{							
				if(err != SocketError.Success)
				{
					status = err.ToString().ToUpper();
				}
				
				processingMessage(status, EEventMessageType.INFORMATION);
			}
			catch(Exception ex)
			{
				errorMessage(ex);
			}
		}

		private void errorMessage(Exception ex)
		{
			CLogger.Error(ex);
			processingMessage("ERROR", EEventMessageType.INFORMATION);
			CLogger.Error("Error: {0}", new string[] { ex.StackTrace });
		}
	}
}
