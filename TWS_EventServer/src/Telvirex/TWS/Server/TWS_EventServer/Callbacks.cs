using TWS_Sockets;

namespace Telvirex.TWS.Server.TWS_EventServer
{
	/// <summary>
	/// Client event.
	/// </summary>
	public delegate void OnEventClientHandler(ISocketConnection conn, CEventMessage eventMessage);

	/// <summary>
	/// Server event.
	/// </summary>
	public delegate void OnEventServerHandler(ISocketConnection conn, CEventMessage eventMessage);

}
