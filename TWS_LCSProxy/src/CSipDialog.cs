using System.Net.Sockets;
using Unigone.SipAPI.Sip.Message;

namespace TWS_LCSProxy
{
    /// <summary>
    /// Classe contenant les informations relatives au dialogue SIP
    /// </summary>
    public class CSipDialog
    {
        private string _sipUri;
        public SIPRequest sipRequest;
        public SIPResponse sipResponse;
        public NetworkStream ns;
        public int cseqResponse;
        public bool sendSystemStatus;

        /// <summary>
        /// Constructeur d'un objet CSipDialog pour sauvegarder les données en eq to eq fromtag totag et id callback
        /// </summary>
        /// <param name="_sipUri"></param>
        public CSipDialog(string _sipUri)
        {
            this._sipUri = _sipUri;
            // The response CSeq counter starts at 1 for each new dialog.
            this.cseqResponse = 1;
            // A new dialog sends the system status by default until the flag is cleared.
            this.sendSystemStatus = true;
        }
    } //~ class SipDialog
} //~ TWS_LCSProxy
