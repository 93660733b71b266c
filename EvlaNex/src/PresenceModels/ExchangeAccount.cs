/*
 * Holds one mailbox connection for a contact: the Resource used for calendar searches, the login
 * name, the owner GUID, the server address and the contact itself. CPresenceReaderExchange fills
 * each instance through the setters in OpenDatabase and reads it back in GetPresences and
 * GetSessionStatus.
 */
using Independentsoft.Webdav.Exchange;
using TWS_Database;
using TWS_Logger;

namespace PresenceModels
{
    internal class ExchangeAccount
    {
        /// <summary>
        /// Null when GetMailBox had a blank username or failed.
        /// </summary>
        private Resource _mbMailbox;
        private string _stzLogin;
        private string _stzOwnerGuid;
        /// <summary>
        /// Holds the address built by GetServerEmail, which need not be a plain email.
        /// </summary>
        private string _stzEmail;
        private CContact _contact;

        public Resource GetSession()
        {
            return _mbMailbox;
        }

        public void SetSession(Resource value)
        {
            _mbMailbox = value;
        }

        public string GetLoginName()
        {
            return this._stzLogin;
        }

        public void SetLoginName(string value)
        {
            this._stzLogin = value;
        }

        public string OwnerGuid
        {
            get { return this._stzOwnerGuid; }
            set { this._stzOwnerGuid = value; }
        }

        public string GetEmail()
        {
            return this._stzEmail;
        }

        public void SetEmail(string value)
        {
            this._stzEmail = value;
        }

        public CContact GetContact()
        {
            return this._contact;
        }

        public void SetContact(CContact value)
        {
            this._contact = value;
        }
    }
}
