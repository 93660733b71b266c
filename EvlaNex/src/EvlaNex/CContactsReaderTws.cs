using System.Collections.Generic;
using System.Linq;
using TWS_Database;
using SelleNia;
using TWS_Logger;

namespace EvlaNex
{
    /// <summary>
    /// Reads contacts directly from the application's own database; Connect, OpenDatabase and
    /// Disconnect have nothing to do.
    /// </summary>
    public class CContactsReaderTws : CContactsReaderBase, IContactsReader
    {
        #region members
        #endregion

        #region constructor/destructor
        #endregion

        #region public function
        /// <summary>
        /// Init du connecteur tws
        /// </summary>
        public void Connect()
        {
            
        }
        /// <summary>
        /// Ouverture de la base de données
        /// </summary>
        public void OpenDatabase()
        {

        }
        /// <summary>
        /// Renvoi des contacts depuis tws
        /// </summary>
        /// <returns></returns>
        public IEnumerable<CContact> GetContacts()
        {
            System.Linq.IQueryable<CContact> contacts = CContext.Database.Queryable<CContact>();
            foreach (CContact dbContact in contacts)
            {
                // Cleared first so a contact with no usable e-mail ends with an empty default
                // rather than a stale value.
                dbContact.IsDefaultEmail = "";
                // is default test
                List<CContactInfo> dblist = dbContact.Emails.Where(c => (!string.IsNullOrEmpty(c.Value))).ToList();
                // The first non-empty e-mail in list order becomes the default; contacts with none
                // keep the empty string.
                if (dblist.Count > 0)
                {
                    List<string> tempemail = dblist.Select(c => c.Value).ToList();
                    dbContact.IsDefaultEmail = tempemail[0];
                }
                // Contacts are yielded lazily while the query is enumerated, so the changes above
                // are made to each object as it is read.
                yield return dbContact;
            }
        }

        /// <summary>
        /// Fermeture du connecteur tws
        /// </summary>
        public void Disconnect()
        {

        }
        /// <summary>
        /// 
        /// </summary>
        public CDirectory Template
        {
            get
            {
                return new CDirectory();
            }
        }
        #endregion
    }
}
