/*
 * Holds the state of one SIP dialog for a device: target URIs, call id, domain, account, the
 * To/From and both Contact headers, the invite and info URIs, and the network client with its
 * remote endpoint.
 */
using System.Runtime.CompilerServices;
using Telvirex.TWS.GenericClass;
using TWS_Constants;
using Unigone.SipAPI.Sip.InternetData;
using Unigone.SipAPI.Sip.Message;
using Unigone.SipAPI.Sip.Header;
using Unigone.SipAPI.Sip.Address;
using System.Net.Sockets;
using Unigone.SipAPI.Sip;
using Unigone.SipAPI.Sip.Parser;

namespace Telvirex.TWS.Server.CTI
{
    public class CSipCSTADialog
    {
        //Device

        public string device;
        public string sipAppUri; //ToSendApplicationUri
        public string sipContactUri; //ToSendContactUri
        public string sipInfoUri;
        public int cseq;

        public string callId;
        public string pbxDomain;
        public string ctiAccount;
        public To to;
        public From from;
        public Contact myContact;
        public Contact hisContact;
        public GenericURI inviteUri;
        public GenericURI infoUri;

        public object networkClient;
        public string remoteEP;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CSipCSTADialog()
        {
            // CSeq numbering starts at 1 for a new dialog.
            cseq = 1;
        }
    }
}
