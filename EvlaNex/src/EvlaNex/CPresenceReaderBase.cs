using System;
using System.Collections.Generic;
using System.Linq;

using System.Security.Cryptography.X509Certificates;
using Newtonsoft.Json;

using TWS_Logger;
using TWS_Constants;
using Telvirex.TWS.GenericClass;
using TWS_Database;
using TWS_Interfaces;
using SelleNia;

using TZ4Net;

namespace EvlaNex
{
    /// <summary>
    /// Common class to manage presences reader actions
    /// </summary>
    public class CPresenceReaderBase
    {
        //members
        protected string collaborationKey;
        protected CCollaborationServer _collaborationServer;

        /// <summary>
        /// Gets the filename.
        /// </summary>
        protected string filename
        {
            get
            {
                if (_collaborationServer != null)
                {
                    // The type name plus the server Guid keeps names apart between reader kinds
                    // and between servers of the same kind.
                    var filename = this.GetType().Name + "_" + _collaborationServer.Guid;

                    return filename;
                }

                // With no server assigned there is nothing to name, so an empty string is returned
                // instead of null.
                return string.Empty;
            }
        }
        //Presence readers factory
        public static IPresencesReader FromCollaborationServer(CCollaborationServer server)
        {
            IPresencesReader presenceReader = null;

            // Any other server type gets no reader, and the factory returns null, so callers must
            // check the result.
            switch (server.ServerType)
            {
#if EXCHANGE
                case EServerType.EXCHANGE2010:
                    presenceReader = new CPresenceReaderExchange2010();
                    break;
                case EServerType.EXCHANGE2007:
                    presenceReader = new CPresenceReaderExchange();
                    break;
#endif
#if LOTUS
                case EServerType.NOTES:
                    presenceReader = new CPresenceReaderLotus();
                    break;
#endif
#if GOOGLEAPPS
                case EServerType.GOOGLEAPPS:
                    presenceReader = new CPresenceReaderGoogleApps();
                    break;
#endif
                case EServerType.ZIMBRA:
                    presenceReader = new CPresenceReaderZimbra();
                    break;
#if SALESFORCE
                case EServerType.SALESFORCE:
                    presenceReader = new CPresenceReaderSalesforce();
                    break;
#endif
                //Default
                default:
                    break;
            }

            // The reader gets its server only when one was created, so later calls that depend on
            // it do not see a null server.
            if (presenceReader != null)
            {
                presenceReader.CollaborationServer = server;
            } 

            return presenceReader;
        }

        public CCollaborationServer CollaborationServer
        {
            set
            {
                _collaborationServer = value;
            }
        }

        /// <summary>
        /// Gets the authorized users.
        /// </summary>
        public CContact[] GetAuthorizedUsers()
        {
            // Stays null when no collaboration server is set, so callers must handle null as well
            // as an empty array.
            CContact[] contacts = null;

            //Loads users of the configured collaboration server's domain
            if (this._collaborationServer != null)
            {
                //Load user contacts with emails
                contacts = CContext.Database.Queryable<CContact>()
                                    .Where(c => c.IsUser &&
                                                c.Emails != null 
                                                && c.DomainGuid == this._collaborationServer.DomainGuid)
                                    .Select(c => new CContact
                                    {
                                        Guid = c.Guid,
                                        Emails = c.Emails,
                                        Presences = c.Presences,
                                        UserInfos = c.UserInfos,
                                        Customs = c.Customs 
                                    })
                                    .ToArray();

                List<CContact> contactsToRemove = new List<CContact>();

                // ToArray never returns null, so only the length check matters here; with no
                // matching users the empty array is returned unchanged.
                if (contacts != null && contacts.Length > 0)
                {
                    foreach (CContact c in contacts)
                    {
                        // se il contatto non  autorizzato lo elimino
                        if (!CContext.Controllers.Authorizations.IsUserAuthorizedToClientApplications(c.Guid))
                        {
                            contactsToRemove.Add(c);
                        }
                    }
                }

                if (contactsToRemove.Count > 0)
                {
                    // Except drops only the exact instances gathered above, compared by reference
                    // unless CContact overrides equality; this works because they come from the
                    // same array.
                    contacts = contacts.Except(contactsToRemove).ToArray();
                }

            }

            return contacts;
        }

        #region CONSTRUCTOR

        /// <summary>
        /// Initializes a new instance of the <see cref="CPresenceReaderBase" /> class.
        /// </summary>
        public CPresenceReaderBase()
        {
            // Every reader starts with the "Global" key unless a derived class changes it.
            collaborationKey = "Global";
        }

        #endregion
    }

}
