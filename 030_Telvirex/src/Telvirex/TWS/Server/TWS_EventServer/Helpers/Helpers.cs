using System;
using System.Collections.Concurrent;
using System.Runtime.Caching;

using TWS.Context;

using TWS_Sockets;
using TWS.Interfaces;
using TWS.Logger;
using TWS.Sockets;
using TWS.GenericClass;

using System.Security.Authentication;



namespace Telvirex.TWS.Server.TWS_EventServer.Helpers
{
	/// <summary>
	/// CallMethodDelegate.
	/// </summary>
	public delegate void CallMethodDelegate (String userguid, CEventMessage evt, bool isEvtMsgInBytes, ISocketConnection conn);

	/// <summary>
	/// CallMethodDelegate2.
	/// </summary>
	public delegate void CallMethodDelegate2 (String refererId, String[] userguids, CEventMessage evt, bool isEvtMsgInBytes, ISocketConnection conn);

}
