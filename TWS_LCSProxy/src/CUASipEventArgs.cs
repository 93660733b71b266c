using System;
using System.Net.Sockets;
using Unigone.SipAPI.Sip.Message;

namespace TWS_LCSProxy
{
    /// <summary>
    /// Structure de données contenant les arguments de l'évènement UAS
    /// </summary>
    public class CUASipEventArgs : EventArgs
    {
        /// <summary>
        /// ID interne du protocol SIP
        /// </summary>
        public int Id;
        /// <summary>
        /// inutilisé
        /// </summary>
        public byte[] Pdu;
        /// <summary>
        /// inutilisé
        /// </summary>
        public int lgPdu;
        /// <summary>
        /// Lien vers l'objet Sip reçu
        /// </summary>
        public SIPMessage sipMessage;
        /// <summary>
        /// pointeur de fonction vers la fonction d'envoi de la réponse
        /// </summary>
        public SendResponseDelegate sendResponse;
        /// <summary>
        /// Lien vers le NetworkStream pour les fonctions callback
        /// </summary>
        public NetworkStream networkStream;

        /// <summary>
        /// Constructeur d'un objet SIPEventArgs de paramétrisation aux fonctions CallBack de UASip
        /// </summary>
        /// <param name="_sipMessage">Lien vers l'objet Sip reçu</param>
        /// <param name="_sendResponse">pointeur de fonction vers la fonction d'envoi de la réponse</param>
        /// <param name="_networkStream">Lien vers le NetworkStream pour les fonctions callback</param>
        public CUASipEventArgs(SIPMessage _sipMessage, SendResponseDelegate _sendResponse, NetworkStream _networkStream)
        {
            // Id, Pdu and lgPdu are not set here and keep their defaults of 0 and null.
            sipMessage = _sipMessage;
            // Callbacks reply through this delegate rather than writing to networkStream directly.
            sendResponse = _sendResponse;
            // The stream belongs to the caller's TCP connection. It is shared here, not owned, so
            // callbacks must not close it.
            networkStream = _networkStream;
        }
    } //~ class CUASipEventArgs
} //~ TWS_LCSProxy
