/*
 * Reads contacts from Google Apps for a configured directory and yields them as CContact objects.
 * Connect must run first: it finds the .p12 key file and stores its path in _p12Filename, which
 * GetContacts passes to the GoogleApps client. GetContacts collects raw GA_Contact records, either
 * for each user email in the domain or from the global user list. It then converts each record,
 * keeping it in _contact so getFieldRawValue can read its properties. Template supplies the
 * default field mapping that OpenDatabase copies onto the directory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelleNia;
using TWS_Database;
using Telvirex.TWS.Common.TWS_GoogleApps;
using TWS_Constants;

using TWS_Logger;
using System.Runtime.InteropServices;
using System.IO;

namespace EvlaNex
{
    public class CContactsReaderGoogleApps : CContactsReaderBase, IContactsReader
    {
        /// <summary>
        /// Record currently being converted; it is set on each iteration of GetContacts and read by
        /// getFieldRawValue, so it only holds meaningful data during enumeration.
        /// </summary>
        private GA_Contact _contact;
        /// <summary>
        /// Path of the key file found by Connect; it stays null until Connect succeeds.
        /// </summary>
        private string _p12Filename;

        #region public methods

        /// <summary>
        /// Connect to google apps &amp; test it
        /// </summary>
        public void Connect()
        {
            // MailAddress throws FormatException if the configured username is not a valid
            // address, so Connect fails before touching the file system.
            System.Net.Mail.MailAddress parsedAddress = new System.Net.Mail.MailAddress(_directory.Username);
            string username = parsedAddress.User;
            // Only the local part is used: a username whose local part is 'sales' looks for
            // pin_sales.p12 in the config folder.
            string filanameTemplate = "pin_" + username + ".p12";
            _p12Filename = Path.Combine(CContext.ConfigPath, filanameTemplate);
            if (!File.Exists(_p12Filename))
            {
                // The fallback name uses the directory guid without dashes, so guid 'ab-12' gives
                // pin_ab12.p12, looked up in a per-domain-guid folder under the data path.
                filanameTemplate = "pin_" + _directory.Guid.Replace("-", "") + ".p12";
                _p12Filename = Path.Combine(CContext.DataPath, "DirectoryPinFiles", _directory.DomainGuid, filanameTemplate);
                if (!File.Exists(_p12Filename))
                {
                    throw new Exception("File not found : " + _p12Filename + ".");
                }
            }

            CLogger.InfoLog(filename, _p12Filename + " found");
        }

        /// <summary>
        /// Open Database
        /// </summary>
        public void OpenDatabase()
        {
            // Computed before Fields is replaced, since the assignment below discards the original
            // keys; this line also requires Fields and DirectoryInfos to be non-null.
            bool bIsLeaf = (_directory.Fields.DirectoryInfos.InternalKeys == null || _directory.Fields.DirectoryInfos.InternalKeys.Count==0);
            _directory.Fields = Template.Fields;

            // A directory that had no internal keys keeps none, instead of inheriting the two
            // email keys from Template.
            if (bIsLeaf)
                _directory.Fields.DirectoryInfos.InternalKeys = null;
        }

        /// <summary>
        /// This is an iterator, so no query or Google call runs until the caller enumerates, and
        /// Connect must already have set _p12Filename. Directory types other than the two handled
        /// below yield nothing.
        /// </summary>
        public IEnumerable<CContact> GetContacts()
        {
            List<GA_Contact> contacts = new List<GA_Contact>();

            CHelps.Uncrypt(_directory.Password, null);
            GoogleApps googleApps = new GoogleApps(_directory.Username, _p12Filename, _directory.Domain, filename);


            if (_directory.Type == EDirectoryType.DomainOfInstance)
            {
                CContact[] arrayClients = CContext.Database.Queryable<CContact>().Where(u => u.IsUser == true && u.DomainGuid == _directory.DomainGuid).Select(u => new CContact() { Guid = u.Guid, Emails = u.Emails, UserInfos = u.UserInfos }).ToArray();

                foreach (CContact contact in arrayClients)
                {
                    string domain = "";
                    try
                    {
                        // A null UserInfos or Emails throws here or in the loop below and is
                        // caught, which skips that user.
                        CLogger.InfoLog(this.filename, "INFOS : contact '" + contact.UserInfos.Username);

                        // The email domain setting is read for each contact guid, with an empty
                        // string as default, and only when the user has emails.
                        if (contact.Emails != null && contact.Emails.Count > 0)
                            domain = CContext.Controllers.Parameters.GetValue<string>("CContactsController", "EmailDomains", contact.Guid, "");

                        foreach (CContactInfo email in contact.Emails)
                        {
                            CLogger.InfoLog(this.filename, "  - DEBUG : email '" + email.Value);
                            System.Net.Mail.MailAddress parsedAddress = new System.Net.Mail.MailAddress(email.Value);
                            // Each email of a user is queried by its local part, so a user with
                            // two emails triggers two calls.
                            GA_Contact[] arrayGoogleAppsContacts = googleApps.GetContacts(parsedAddress.User, contact.Guid, domain);

                            if (arrayGoogleAppsContacts != null)
                            {
                                CLogger.InfoLog(filename, arrayGoogleAppsContacts.Length + " contacts found for email ");
                                contacts.AddRange(arrayGoogleAppsContacts);
                            }
                            else
                            {
                                CLogger.InfoLog(filename, "No Contacts Found !");
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // A failure drops only the rest of this user's emails; contacts already
                        // added stay, and the loop continues with the next user.
                        CLogger.ErrorLog(filename, e);
                    }
                }
            }
            else if (_directory.Type == EDirectoryType.GlobalAddressBook)
            {
                CLogger.InfoLog(filename, "Get Global directory list");
                GA_Contact[] arrayGoogleAppsContacts = googleApps.GetUsers(_directory.Token);
                if (arrayGoogleAppsContacts == null)
                {
                    CLogger.InfoLog(filename, "No users found !");
                    // A null result ends the enumeration with no contacts yielded.
                    yield break;
                }
                else
                {
                    contacts.AddRange(arrayGoogleAppsContacts);
                    CLogger.InfoLog(filename, "Global directory : " + arrayGoogleAppsContacts.Length + " directory users found !");
                }
            }

            foreach (GA_Contact contact in contacts)
            {
                // Stored in the field because getFieldRawValue has no GA_Contact parameter and
                // reads this record while currentContact is built.
                _contact = contact;

                CContact currentContact = getCurrentContact(null);

                currentContact.DirectoryInfos.OwnerGuid = contact.OwnerGuid;

                if (currentContact.Urls == null)
                    currentContact.Urls = new List<CContactInfo>();

                // Inserted at index 0 so the Google URL comes before any URLs mapped from fields.
                currentContact.Urls.Insert(0, new CContactInfo()
                {
                    Key = "200",
                    Type = EContactInfoType.UID,
                    Value = contact.Url
                });

                yield return currentContact;
            }
        }

        /// <summary>
        /// Get Field value
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="fieldMap"></param>
        /// <param name="currentContact"></param>
        /// <returns></returns>
        protected override string getFieldRawValue(string fieldName, string fieldMap, CContact currentContact)
        {
            try
            {
                return getObjectPropertyValue(_contact, fieldName);
            }
            catch (Exception e)
            {
                // Any lookup error is logged and turned into null, so one bad field mapping does
                // not abort the whole contact.
                CLogger.ErrorLog(filename, e);
                return null;
            }
        }

        /// <summary>
        /// Disconnect
        /// </summary>
        public void Disconnect()
        {
        }
        #endregion

        #region propertties

        /// <summary>
        /// Return a Directory Object used to create a template
        /// </summary>
        public override CDirectory Template
        {
            get
            {
                // A new CDirectory is built on every read, so OpenDatabase can change the returned
                // InternalKeys without affecting later calls.
                CDirectory directory = new CDirectory();

                directory.Fields = new CContact();
                directory.Fields.Firstname = "FirstName";
                directory.Fields.Lastname = "LastName";
                directory.Fields.Company = "Company";

                directory.Fields.Phones = new List<CContactInfo>();
                directory.Fields.Phones.Add(new CContactInfo() { Key = "homePhoneNumber", Label = "Tel", Value = "LdapPhoneObjectClassAttributeAndKeys", Type = EContactInfoType.Phone });
                directory.Fields.Phones.Add(new CContactInfo() { Key = "mobile", Label = "Mobile", Value = "LDAPMobilePhone", Type = EContactInfoType.Phone });
                directory.Fields.Phones.Add(new CContactInfo() { Key = "fax", Label = "Fax", Value = "LDAPFaxPhone", Type = EContactInfoType.Phone });
                directory.Fields.Phones.Add(new CContactInfo() { Key = "emailAddress", Label = "Email Address", Value = "LDAPEmailAddress", Type = EContactInfoType.Fax });
                directory.Fields.Phones.Add(new CContactInfo() { Key = "pager", Label = "Pager", Value = "LDAPPagerPhone", Type = EContactInfoType.Phone });

                directory.Fields.Emails = new List<CContactInfo>();
                directory.Fields.Emails.Add(new CContactInfo() { Key = "address0", Label = "Email Address", Value = "EmailAddress", Type = EContactInfoType.Email });
                directory.Fields.Emails.Add(new CContactInfo() { Key = "address1", Label = "Email Address", Value = "MS-Office365HubEmail", Type = EContactInfoType.Email });

                directory.Fields.DirectoryInfos = new CDirectoryInfos();
                directory.Fields.DirectoryInfos.ExternalKey = "KeyOfContactInDirectory";
                directory.Fields.DirectoryInfos.InternalKeys = new List<string>(new string[] { "EmailAddress", "MS-Office365HubEmail" });
                return directory;
            }
        }

        #endregion
    }
}
