/*
 * Holds one alert with its endpoint, target device and two user names. The constructor stores the
 * endpoint reference it receives (ref lets it read the caller's variable, nothing more) and leaves
 * both find-user flags false.
 */
using System.Net;
using System.Runtime.CompilerServices;

namespace Telvirex.TWS.Server.CTI
{
    public class CAlert
    {
        public string m_alert;
        public IPEndPoint m_ep;
        public bool m_bFindUser;
        public bool m_bFindUser2;
        public string m_user;
        public string m_user2;
        public string m_deviceTo;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CAlert(string alert, ref IPEndPoint ep, string deviceTo, string user, string user2)
        {
            this.m_alert = alert;
            this.m_ep = ep;
            m_user = user;
            m_user2 = user2;
            m_deviceTo = deviceTo;
        }
    }
}
