using System;
using System.Collections.Concurrent;
using System.Runtime.Caching;

using SelleNia;

using TWS_Sockets;
using TWS_Interfaces;
using TWS_Logger;
using TWS_Sockets;
using Telvirex.TWS.GenericClass;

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
