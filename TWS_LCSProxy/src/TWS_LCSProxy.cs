/*
 * Declares delegate signatures for CSTA XML events, SIP events, and sending CSTA XML responses by
 * call.
 */
using System.Net.Sockets;

using TWS_Logger;
using RaldaNo;
using TWS_Interfaces;
using SipCSTA;

namespace TWS_LCSProxy
{
    public delegate void CSTAXmlEventHandler(CCSTAXmlEventArgs e);
    public delegate void UASipEventHandler(object sender, CUASipEventArgs e);
    /// <summary>
    /// The response is addressed by SIP URI and call ID.
    /// </summary>
    public delegate void SendResponseDelegate(string sipURI, string callId, string xmlCSTA);
}
