/*
 * Reads contacts from Salesforce for a directory in two ways: the private reader fetches each
 * domain user's own contacts, and the public reader fetches all contacts through one account. Both
 * classes expect Connect first, which opens the shared connection from the directory's host,
 * username, decrypted password and token. GetContacts then lazily yields one contact per returned
 * row with a non-empty id. Before building each contact it stores the row in currentUserRow, and
 * the getFieldRawValue override reads values by name from that row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using TWS_Database;

namespace EvlaNex
{
    public class CContactsReaderSalesforcePrivate : CContactsReaderBase, IContactsReader
    {
        /// <summary>
        /// Shared connection opened by Connect; GetContacts only uses it for users without a
        /// matching collaboration record.
        /// </summary>
        ZaldeVex.CSalesForce Salesforce;

        /// <summary>
        /// Row being converted; it must be set before getCurrentContact, since getFieldRawValue
        /// reads from it.
        /// </summary>
        DataRow currentUserRow;

        //--------------------------------------------------------------------------
        public void Connect()
        {
            TWS_Logger.CLogger.Info(filename, "Salesforce Connection.");

            Salesforce = new ZaldeVex.CSalesForce(filename);
            // A blank host keeps whatever server URL the client was created with.
            if (!String.IsNullOrWhiteSpace(_directory.Host))
            {
                Salesforce.ChangeServerURL(_directory.Host);
            }

            TWS_Logger.CLogger.Info(filename, "Host : " + _directory.Host);

            // Decrypted with a null second argument, unlike the per-user password in GetContacts.
            string sClearPWString = SelleNia.CHelps.Uncrypt(_directory.Password, null);

            Salesforce.Connection(_directory.Username, sClearPWString, _directory.Token);

            TWS_Logger.CLogger.Info(filename, "Salesforce connection OK");
        }

        //--------------------------------------------------------------------------------------------
        public void OpenDatabase()
        {
            //nothing to do
        }

        //--------------------------------------------------------------------------------------------
        public IEnumerable<TWS_Database.CContact> GetContacts()
        {
            // Loads only this domain's users that have an email list, copying just Guid, Emails
            // and UserInfos; ToArray runs the query once before the loop.
            TWS_Database.CContact[] users = SelleNia.CContext.Database
                                                        .Queryable<TWS_Database.CContact>()
                                                        .Where(_ => _.IsUser && !(_.Emails == null) && _.DomainGuid == _directory.DomainGuid)
                                                        .Select(_ =>
                                                                new TWS_Database.CContact()
                                                                {
                                                                    Guid = _.Guid,
                                                                    Emails = _.Emails,
                                                                    UserInfos = _.UserInfos,
                                                                })
                                                      .ToArray();
            TWS_Logger.CLogger.Info(filename, users.Length + " User(s) loaded.");

            List<string> fieldsList = GetFields();
            // The id column is always requested so rows can be filtered on it; the Contains check
            // keeps it from being added twice.
            if (!fieldsList.Contains("id"))
            {
                fieldsList.Add("id");
            }

            foreach (TWS_Database.CContact user in users)
            {
                TWS_Logger.CLogger.Info(filename, "Import contacts for user : " + user.Guid);

                List<DataTable> unionTables = new List<DataTable>();

                //Get the collaboration infos with ServerType = 6 that have same UserGuid, Then get its Password and Username
                TWS_Database.CCollaborationInfos collabInfos = SelleNia.CContext.Database.Queryable<TWS_Database.CCollaborationInfos>().
                                                                                             FirstOrDefault(_ => _.UserGuid == user.Guid
                                                                                             && (int)_.ServerType == 6);

                // A user with such a record gets a dedicated connection under that account, and
                // the shared connection is not used for them.
                if (collabInfos != null)
                {
                    TWS_Logger.CLogger.Info(filename, "SalesForceCollaborationInfo found. Import Contacts with this user account");
                    ZaldeVex.CSalesForce sf = new ZaldeVex.CSalesForce(filename);
                    string clearPW = SelleNia.CHelps.Uncrypt(collabInfos.Password, TWS_Constants.RELEASE_PREFIX);
                    // No token is passed here, unlike the shared connection in Connect.
                    sf.Connection(collabInfos.Username, clearPW);
                    DataTable privContacts = sf.GetPrivateContacts(fieldsList.ToArray(), collabInfos.Username);
                    if (privContacts != null)
                    {
                        unionTables.Add(privContacts);
                    }
                }
                else
                {
                    // One query per email address. A user with two addresses gives up to two
                    // tables, and their rows are yielded without de-duplication.
                    foreach (TWS_Database.CContactInfo email in user.Emails)
                    {
                        DataTable privContacts = Salesforce.GetPrivateContacts(fieldsList.ToArray(), email.Value);
                        if (privContacts != null)
                        {
                            unionTables.Add(privContacts);
                        }
                    }
                }

                foreach (DataTable dataContact in unionTables)
                {
                    TWS_Logger.CLogger.Info(filename, dataContact.Rows.Count + " Private Contacts found for user email : " + user.UserInfos.Username);
                    // save the contact fetched
                    foreach (DataRow row in dataContact.Rows)
                    {
                        // Rows are skipped when the table has no id column or when the id is empty
                        // or not a string.
                        if (dataContact.Columns.Contains("id") && !String.IsNullOrEmpty(row["id"] as string))
                        {
                            currentUserRow = row;
                            TWS_Database.CContact currentContact = getCurrentContact(null);
                            // Marks the imported contact as owned by the user whose account or
                            // email produced it.
                            currentContact.DirectoryInfos.OwnerGuid = user.Guid;
                            // Nothing runs until the caller enumerates. The next row overwrites
                            // currentUserRow, so each contact is fully built before it is yielded.
                            yield return currentContact;
                        }
                    }
                }
            }
        }

        //-----------------------------------------------------------------------------------------
        protected override string getFieldRawValue(string fieldName, string fieldMap, TWS_Database.CContact currentContact)
        {
            // An empty name returns an empty string, and a missing column throws and is caught,
            // also giving an empty string. A non-string value such as DBNull gives null through
            // the as cast.
            try
            {
                if (string.IsNullOrEmpty(fieldName)) return string.Empty;
                return currentUserRow[fieldName] as string;
            }
            catch { }
            return string.Empty;
        }

        //-------------------------------------------------
        public void Disconnect()
        {

        }

    }

    /// <summary>
    /// Same flow as the private reader, but with a single query over the connected account and no
    /// owner set on contacts.
    /// </summary>
    public class CContactsReaderSalesforcePublic : CContactsReaderBase, IContactsReader
    {
        /// <summary>
        /// Set by Connect; GetContacts uses it directly, so Connect must run first.
        /// </summary>
        ZaldeVex.CSalesForce Salesforce;
        DataRow currentUserRow;

        //--------------------------------------------------------------------------
        public void Connect()
        {
            // Unlike the private reader, these log calls pass no filename.
            TWS_Logger.CLogger.Info("Salesforce Connection.");

            Salesforce = new ZaldeVex.CSalesForce(filename);
            if (!String.IsNullOrWhiteSpace(_directory.Host))
            {
                Salesforce.ChangeServerURL(_directory.Host);
            }

            TWS_Logger.CLogger.Info("Host : " + _directory.Host);

            string sClearPWString = SelleNia.CHelps.Uncrypt(_directory.Password, null);

            Salesforce.Connection(_directory.Username, sClearPWString, _directory.Token);

            TWS_Logger.CLogger.Info("Salesforce connection OK");
        }

        //--------------------------------------------------------------------------------------------
        public void OpenDatabase()
        {
            //nothing to do
        }

        //--------------------------------------------------------------------------------------------
        public IEnumerable<TWS_Database.CContact> GetContacts()
        {
            List<string> fieldsList = GetFields();
            if (!fieldsList.Contains("id"))
            {
                fieldsList.Add("id");
            }

            // A null table yields nothing; otherwise every row with a non-empty id becomes one
            // contact.
            DataTable dataContact = Salesforce.GetAllContacts(fieldsList.ToArray());
            if (dataContact != null)
            {
                TWS_Logger.CLogger.Info(dataContact.Rows.Count + " Public Contacts found.");
                // save the contact fetched
                foreach (DataRow row in dataContact.Rows)
                {
                    if (dataContact.Columns.Contains("id") && !String.IsNullOrEmpty(row["id"] as string))
                    {
                        // Must be set before getCurrentContact, because getFieldRawValue reads
                        // values from this row.
                        currentUserRow = row;
                        TWS_Database.CContact currentContact = getCurrentContact(null);
                        yield return currentContact;
                    }
                }
            }
        }

        //-----------------------------------------------------------------------------------------
        protected override string getFieldRawValue(string fieldName, string fieldMap, TWS_Database.CContact currentContact)
        {
            // Same rules as the private reader: an empty name or a missing column gives an empty
            // string, and a non-string value gives null.
            try
            {
                if (string.IsNullOrEmpty(fieldName)) return string.Empty;
                return currentUserRow[fieldName] as string;
            }
            catch { }
            return string.Empty;
        }

        //-------------------------------------------------
        public void Disconnect()
        {

        }

    }
}
