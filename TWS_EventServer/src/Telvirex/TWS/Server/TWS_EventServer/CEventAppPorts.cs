/*
 * Holds the event server's listener port numbers as static values that GetAllPorts loads. Each
 * port is first set to a built-in value. That value is then passed as the second argument to the
 * CContext parameter lookup, and the lookup's result replaces it. GetAllPorts must therefore run
 * before any getter is read; until then every getter returns 0, the default for a static int.
 */
using System.Runtime.CompilerServices;

using SelleNia;

namespace Telvirex.TWS.Server.TWS_EventServer
{
    /// <summary>
    /// Static-only holder; the read-only properties change only when GetAllPorts runs.
    /// </summary>
    public class CEventAppPorts
    {
		private static int _tcpListenerPortJSON;
		public static int TcpListenerPortJSON
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return CEventAppPorts._tcpListenerPortJSON; }
		}

		private static int _tcpListenerPortJSONZIP;
		public static int TcpListenerPortJSONZIP
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return CEventAppPorts._tcpListenerPortJSONZIP; }
		}

        private static int _tcpListenerPort;
        public static int TcpListenerPort
        {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return CEventAppPorts._tcpListenerPort; }
        }

		private static int _tcpListenerPortZIP;
		public static int TcpListenerPortZIP
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return CEventAppPorts._tcpListenerPortZIP; }
		}

        private static int _tcpListenerAllPort;
        public static int TcpListenerAllPort
        {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return CEventAppPorts._tcpListenerAllPort; }
        }

        private static int _tcpListenerAllRmtPort;
        public static int TcpListenerAllRmtPort
        {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return CEventAppPorts._tcpListenerAllRmtPort; }
        }

		private static int _tcpSupListenerPort;
		public static int TcpSupListenerPort
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return CEventAppPorts._tcpSupListenerPort; }
		}

		private static int _tcpFlashSecurityListenerPort;
		public static int TcpFlashSecurityListenerPort
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return CEventAppPorts._tcpFlashSecurityListenerPort; }
		}

		private static int _tcpWebSockectListenerPort;
		public static int TcpWebSockectListenerPort
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return CEventAppPorts._tcpWebSockectListenerPort; }
		}

		private static int _tcpWebSockectListenerPortSSL;
		public static int TcpWebSockectListenerPortSSL
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return CEventAppPorts._tcpWebSockectListenerPortSSL; }
		}

        /// <summary>
        /// Calling it again re-reads all ten parameters and overwrites every field.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GetAllPorts()
        {
            // Example: the lookup for PARAM_TCPLISTENERPORTJSON receives 8100 as its second
            // argument, and whatever it returns becomes TcpListenerPortJSON.
            CEventAppPorts._tcpListenerPortJSON = 8100;
            CEventAppPorts._tcpListenerPortJSON = CContext.Controllers.Parameters.GetValue<int>("PARAM_TCPLISTENERPORTJSON", CEventAppPorts._tcpListenerPortJSON, null, null);

			CEventAppPorts._tcpListenerPortJSONZIP = 8101;
			CEventAppPorts._tcpListenerPortJSONZIP = CContext.Controllers.Parameters.GetValue<int>("PARAM_TCPLISTENERPORTJSONZIP", CEventAppPorts._tcpListenerPortJSONZIP, null, null);

			CEventAppPorts._tcpListenerPort = 9000;
            CEventAppPorts._tcpListenerPort = CContext.Controllers.Parameters.GetValue<int>("PARAM_TCPLISTENERPORT", CEventAppPorts._tcpListenerPort, null, null);

			CEventAppPorts._tcpListenerPortZIP = 9020;
			CEventAppPorts._tcpListenerPortZIP = CContext.Controllers.Parameters.GetValue<int>("PARAM_TCPLISTENERPORTZIP", CEventAppPorts._tcpListenerPortZIP, null, null);

            // The fields are independent, so the order of these assignments does not matter.
            CEventAppPorts._tcpListenerAllRmtPort = 9005;
            CEventAppPorts._tcpListenerAllRmtPort = CContext.Controllers.Parameters.GetValue<int>("PARAM_TCPLISTENERALLRMTPORT", CEventAppPorts._tcpListenerAllRmtPort, null, null);

			CEventAppPorts._tcpListenerAllPort = 9002;
			CEventAppPorts._tcpListenerAllPort = CContext.Controllers.Parameters.GetValue<int>("PARAM_TCPLISTENERALLPORT", CEventAppPorts._tcpListenerAllPort, null, null);

            CEventAppPorts._tcpSupListenerPort = 9001;
            CEventAppPorts._tcpSupListenerPort = CContext.Controllers.Parameters.GetValue<int>("PARAM_TCPSUPLISTENERPORT", CEventAppPorts._tcpSupListenerPort, null, null);

			CEventAppPorts._tcpWebSockectListenerPort = 9003;
			CEventAppPorts._tcpWebSockectListenerPort = CContext.Controllers.Parameters.GetValue<int>("PARAM_TCPWEBSOCKECTLISTENERPORT", CEventAppPorts._tcpWebSockectListenerPort, null, null);

			CEventAppPorts._tcpWebSockectListenerPortSSL = 9004;
			CEventAppPorts._tcpWebSockectListenerPortSSL = CContext.Controllers.Parameters.GetValue<int>("PARAM_TCPWEBSOCKECTLISTENERPORTSSL", CEventAppPorts._tcpWebSockectListenerPortSSL, null, null);

			// The only built-in value below 8100; it is overridden like the others through its own
			// parameter name.
			CEventAppPorts._tcpFlashSecurityListenerPort = 843;
			CEventAppPorts._tcpFlashSecurityListenerPort = CContext.Controllers.Parameters.GetValue<int>("PARAM_TCPFLASHSECURITYLISTENERPORT", CEventAppPorts._tcpFlashSecurityListenerPort, null, null);
        }
    }
}
