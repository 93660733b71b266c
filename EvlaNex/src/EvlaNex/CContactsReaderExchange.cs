/*
 * Reads contacts from Exchange mailboxes over WebDAV and turns them into CContact records. Connect
 * must run first: it splits the configured login into domain and user, decrypts the password and
 * builds the property list. OpenDatabase then creates ExchangeAccount entries in _addressBooks,
 * either one for a global mailbox or one for each email address of each selected user. GetContacts
 * walks each account's folder tree, collects the property array of every person item, and passes
 * each one through the base class's getCurrentContact, which reads values back through
 * getFieldRawValue from the shared _Property array. Failures while opening a mailbox are logged,
 * and that account is not added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PresenceModels;
using TWS_Database;

namespace EvlaNex
{
    /// <summary>
    /// Holds connection state set by Connect and the account list built by OpenDatabase, so callers
    /// use Connect, then OpenDatabase, then GetContacts.
    /// </summary>
    public class CContactsReaderExchange : CContactsReaderBase, IContactsReader
    {
        /// <summary>
        /// Lowercased connection string, used either as the mailbox address itself or as a template
        /// or prefix for per-user mailbox addresses.
        /// </summary>
        private string _url;
        private string _username;
        private string _domain;
        /// <summary>
        /// Plain password after decryption in Connect.
        /// </summary>
        private string _password;

        /// <summary>
        /// One entry per opened mailbox. It is null until OpenDatabase adds the first account, and
        /// entries pile up across repeated OpenDatabase calls because nothing here clears the list.
        /// </summary>
        private List<ExchangeAccount> _addressBooks;

        private Independentsoft.Webdav.Exchange.PropertyName[] _Properties;

        /// <summary>
        /// Property array of the contact being converted right now. GetContacts sets it before each
        /// getCurrentContact call so that getFieldRawValue reads the right item.
        /// </summary>
        private Independentsoft.Webdav.Exchange.Property[] _Property;

        public System.Collections.Generic.IEnumerable<CContact> GetContacts()
        {
            // If OpenDatabase never ran, or every mailbox failed to open, the sequence is empty.
            if (_addressBooks == null)
                yield break;

            foreach (ExchangeAccount addressbook in _addressBooks)
            {
                // A fresh list for each account keeps contacts from different mailboxes apart, so
                // each contact gets its own account's OwnerGuid.
                List<Independentsoft.Webdav.Exchange.Property[]> lstContacts = new List<Independentsoft.Webdav.Exchange.Property[]>();

                // The search starts at the account's login name. For the global book this is the
                // mailbox root address, and for local books it is the Contacts folder address.
                recursiveFolderSearch(addressbook.GetSession(), addressbook.GetLoginName(), ref lstContacts);

                foreach (Independentsoft.Webdav.Exchange.Property[] property in lstContacts)
                {
                    // This must be set before getCurrentContact runs, because that call reads
                    // field values through getFieldRawValue, which reads _Property.
                    _Property = property;
                    CContact contact = getCurrentContact(null);

                    // OwnerGuid is unset for the global account and holds the source user's Guid
                    // for local accounts.
                    contact.DirectoryInfos.OwnerGuid = addressbook.OwnerGuid;
                    if (contact.Urls != null && contact.Urls.Count > 0)
                    {
                        // The first URL value is treated as the picture address. Appending the
                        // current UTC ticks gives each download a distinct query string. Because
                        // this method is an iterator, searches and downloads only happen as the
                        // caller enumerates.
                        string url = contact.Urls[0].Value + "&ticks=" + DateTime.UtcNow.Ticks;
                        contact.Picture = downloadPicture(contact.Guid, url, "", true);
                    }

                    yield return contact;
                }
            }
        }

        protected override string getFieldRawValue(string fieldName, string fieldMap, CContact currentTwsContact)
        {
            // The name match ignores case. SingleOrDefault throws if two properties in the array
            // share a name when case is ignored, and a missing property yields an empty string,
            // not null.
            Independentsoft.Webdav.Exchange.Property prop = _Property.SingleOrDefault(u => u.Name.ToLower() == fieldName.ToLower());

            if (prop == null)
                return string.Empty;

            return prop.Value;
        }

        /// <summary>
        /// Runs a one-level WebDAV SQL search on a folder and recurses into each subfolder, so the
        /// whole tree below QuellOrdner is visited depth first. Contact items are appended to
        /// Kontakt in the order they are found.
        /// </summary>
        private void recursiveFolderSearch(Independentsoft.Webdav.Exchange.Resource RootResource, string QuellOrdner, ref System.Collections.Generic.List<Independentsoft.Webdav.Exchange.Property[]> Kontakt)
        {
            Independentsoft.Webdav.Exchange.MultiStatus AltMultiStatus;
            Independentsoft.Webdav.Exchange.PropertyName[] PropertyNames = GetProperties();
            Independentsoft.Webdav.Exchange.Sql.Select select = new Independentsoft.Webdav.Exchange.Sql.Select(PropertyNames);
            // ShallowTraversal returns only direct children, which is why subfolders are reached
            // by recursion.
            Independentsoft.Webdav.Exchange.Sql.From from = new Independentsoft.Webdav.Exchange.Sql.From(QuellOrdner, Independentsoft.Webdav.Exchange.Sql.Scope.ShallowTraversal);
            // The empty where clause means every item in the folder comes back.
            Independentsoft.Webdav.Exchange.Sql.Where where = new Independentsoft.Webdav.Exchange.Sql.Where();
            Independentsoft.Webdav.Exchange.Sql.SqlQuery sql = new Independentsoft.Webdav.Exchange.Sql.SqlQuery(select, from, where);

            AltMultiStatus = RootResource.Search(QuellOrdner, sql);
            Independentsoft.Webdav.Exchange.SearchResult result = new Independentsoft.Webdav.Exchange.SearchResult(AltMultiStatus, PropertyNames);
            Independentsoft.Webdav.Exchange.SearchResultRecord[] record = result.Record;
            for (int i = 0; i < record.Length; i++)
            {
                string strItem = record[i].Address;
                Independentsoft.Webdav.Exchange.Property[] itemProperty = record[i].Property;

                // Index 0 holds ContentClass because GetProperties inserts it first. Items that
                // are neither contact folders nor persons are ignored.
                if (itemProperty[0].DecodedValue == Independentsoft.Webdav.Exchange.ContentClassType.ContactFolder)
                {
                    recursiveFolderSearch(RootResource, strItem, ref Kontakt);
                }
                else if (itemProperty[0].DecodedValue == Independentsoft.Webdav.Exchange.ContentClassType.Person)
                {
                    // Handles a caller that passes null. GetContacts always passes a list it has
                    // already created.
                    if (Kontakt == null)
                    {
                        Kontakt = new System.Collections.Generic.List<Independentsoft.Webdav.Exchange.Property[]>();
                    }

                    Kontakt.Add(itemProperty);
                }
            }
        }

        public CContactsReaderExchange()
        {
        }

        /// <summary>
        /// Builds the search column list. It has fourteen fixed properties at indexes 0 to 13,
        /// followed by one property for each configured custom field whose name NameToProp can
        /// resolve.
        /// </summary>
        private Independentsoft.Webdav.Exchange.PropertyName[] GetProperties()
        {
            System.Collections.Generic.Dictionary<int, int> CustomMapping = new System.Collections.Generic.Dictionary<int, int>();
            System.Collections.Generic.List<Independentsoft.Webdav.Exchange.PropertyName> arrProp = new System.Collections.Generic.List<Independentsoft.Webdav.Exchange.PropertyName>();

            arrProp.Insert(0, Independentsoft.Webdav.Exchange.Properties.ItemProperty.ContentClass);
            arrProp.Insert(1, Independentsoft.Webdav.Exchange.Properties.ContactProperty.Surname);
            arrProp.Insert(2, Independentsoft.Webdav.Exchange.Properties.ContactProperty.GivenName);
            arrProp.Insert(3, Independentsoft.Webdav.Exchange.Properties.ContactProperty.Organization);
            arrProp.Insert(4, Independentsoft.Webdav.Exchange.Properties.ContactProperty.SecretaryPhone);
            arrProp.Insert(5, Independentsoft.Webdav.Exchange.Properties.ContactProperty.OrganizationMainPhone);
            arrProp.Insert(6, Independentsoft.Webdav.Exchange.Properties.ContactProperty.TelephoneNumber);
            arrProp.Insert(7, Independentsoft.Webdav.Exchange.Properties.ContactProperty.Mobile);
            arrProp.Insert(8, Independentsoft.Webdav.Exchange.Properties.ContactProperty.HomePhone);
            arrProp.Insert(9, Independentsoft.Webdav.Exchange.Properties.ContactProperty.Email1OriginalDisplayName);
            arrProp.Insert(10, Independentsoft.Webdav.Exchange.Properties.ContactProperty.Email2OriginalDisplayName);
            arrProp.Insert(11, Independentsoft.Webdav.Exchange.Properties.ItemProperty.HRef);
            arrProp.Insert(12, Independentsoft.Webdav.Exchange.Properties.ItemProperty.ID);
            arrProp.Insert(13, Independentsoft.Webdav.Exchange.Properties.ItemProperty.UID);

            // Custom fields are appended in their configured order. Empty names and names that
            // cannot be resolved add nothing to arrProp.
            for (int idx = 0; idx < _directory.Fields.Customs.Count; idx++)
            {
                CustomMapping[idx] = CustomFieldToEntryID(_directory.Fields.Customs[idx].Value, ref arrProp);
            }

            return arrProp.ToArray();

        }

        /// <summary>
        /// Returns the index of the appended property. With the fourteen fixed entries, the first
        /// resolved custom field returns 14 and the next returns 15. Empty or unknown names return
        /// 0 and append nothing.
        /// </summary>
        private int CustomFieldToEntryID(string customField, ref System.Collections.Generic.List<Independentsoft.Webdav.Exchange.PropertyName> arrProp)
        {
            Independentsoft.Webdav.Exchange.PropertyName PropName = null;

            if (!string.IsNullOrEmpty(customField))
            {
                PropName = NameToProp(customField);
                if (PropName != null)
                {
                    arrProp.Add(PropName);
                    return arrProp.Count - 1;
                }
            }

            return 0;
        }

        private Independentsoft.Webdav.Exchange.PropertyName NameToProp(string newvalue)
        {
            // Only the text after the last colon is looked up. For example,
            // "urn:schemas:contacts:sn" is reduced to "sn".
            string[] name = newvalue.Split(':');
            newvalue = name[name.Length - 1];

            // Reflection over the public fields of ContactProperty, read as statics with
            // GetValue(null). ContactProperty is searched before ItemProperty, so it wins when
            // both define a matching name. Both lookups ignore case.
            System.Reflection.FieldInfo[] fi = typeof(Independentsoft.Webdav.Exchange.Properties.ContactProperty).GetFields();
            System.Reflection.FieldInfo single = fi.SingleOrDefault(u => u.Name.ToLower() == newvalue.ToLower());

            if (single != null)
                return (Independentsoft.Webdav.Exchange.PropertyName)single.GetValue(null);

            fi = typeof(Independentsoft.Webdav.Exchange.Properties.ItemProperty).GetFields();
            single = fi.SingleOrDefault(u => u.Name.ToLower() == newvalue.ToLower());

            if (single != null)
                return (Independentsoft.Webdav.Exchange.PropertyName)single.GetValue(null);

            return null;
        }

        /// <summary>
        /// Sample directory configuration for an Exchange source. Every value is an "e.g."
        /// placeholder showing the expected format, with Key naming the slot and Label giving its
        /// display text.
        /// </summary>
        public CDirectory Template
        {
            get
            {
                CDirectory template = new CDirectory();
                template.Priority = 1;
                template.ServerType = TWS_Constants.EDirectoryServerType.Microsoft;
                template.ConnectionString = "e.g. 'https://exchangeserver/exchange'";
                template.Fields = new CContact();
                template.Fields.Firstname = "e.g. '{DAV:/}/urn:schemas:contacts:givenName'";
                template.Fields.Lastname = "e.g. '{DAV:/}/urn:schemas:contacts:sn'";
                template.Fields.Company = "e.g. '{DAV:/}/urn:schemas:contacts:o'";
                template.Fields.Phones = new System.Collections.Generic.List<CContactInfo>();
                template.Fields.Phones.Add(new CContactInfo() { Key = "HomeTelephoneNumber", Label = "Privat", Value = "e.g. '{DAV:/}/urn:schemas:contacts:homePhone'", Type = TWS_Constants.EContactInfoType.Phone });
                template.Fields.Phones.Add(new CContactInfo() { Key = "BusinessTelephoneNumber", Label = "Arbeit", Value = "e.g. '{DAV:/}/urn:schemas:contacts:telephoneNumber'", Type = TWS_Constants.EContactInfoType.Phone });
                template.Fields.Phones.Add(new CContactInfo() { Key = "MobileTelephoneNumber", Label = "Mobil", Value = "e.g. '{DAV:/}/urn:schemas:contacts:cellphone'", Type = TWS_Constants.EContactInfoType.Phone });
                template.Fields.Phones.Add(new CContactInfo() { Key = "FaxNumberPrimary", Label = "Fax", Value = "e.g. '{DAV:/}/urn:schemas:contacts:facsimileTelephoneNumber'", Type = TWS_Constants.EContactInfoType.Fax });
                template.Fields.Phones.Add(new CContactInfo() { Key = "AssistantTelephoneNumber", Label = "Sekretariat", Value = "e.g. '{DAV:/}/urn:schemas:contacts:secretaryphone'", Type = TWS_Constants.EContactInfoType.Phone });
                template.Fields.Emails = new System.Collections.Generic.List<CContactInfo>();
                template.Fields.Emails.Add(new CContactInfo() { Key = "EmailAddress", Label = "Arbeit", Value = "e.g. '{DAV:}/urn:schemas-microsoft-com:office:office#Email1OriginalDisplayName'", Type = TWS_Constants.EContactInfoType.Email });
                template.Fields.Emails.Add(new CContactInfo() { Key = "Email2Address", Label = "Arbeit", Value = "e.g. '{DAV:}/urn:schemas-microsoft-com:office:office#Email2OriginalDisplayName'", Type = TWS_Constants.EContactInfoType.Email });
                template.Fields.Urls = new System.Collections.Generic.List<TWS_Database.CContactInfo>();
                template.Fields.Urls.Add(new CContactInfo() { Key = "Picture", Label = "href", Value = "e.g. '{DAV:/}/DAV:/href'" , Type = TWS_Constants.EContactInfoType.Url});
                template.Fields.DirectoryInfos = new CDirectoryInfos();
                template.Fields.DirectoryInfos.ExternalKey = "e.g. '{DAV:/}/DAV:/uid'";

                return template;
            }
        }

        /*------------------------------------------Session----------------*/

        public Independentsoft.Webdav.Exchange.Resource InitSession(string mailBox, string username, string password, string domain = null)
        {
            // Builds a session for one mailbox, adding a domain to the credential only when one is
            // given. Any exception is logged and null is returned, so a caller that then
            // dereferences the result fails inside its own catch block.
            try
            {
                System.Net.NetworkCredential Credential;
                if (string.IsNullOrWhiteSpace(domain))
                {
                    Credential = new System.Net.NetworkCredential(username, password);
                }
                else
                {
                    Credential = new System.Net.NetworkCredential(username, password, domain);
                }
                Independentsoft.Webdav.Exchange.WebdavSession exchange = new Independentsoft.Webdav.Exchange.WebdavSession(Credential);
                // mailBox is the full mailbox address this session works against.
                exchange.UserMailbox = mailBox; 

                Independentsoft.Webdav.Exchange.Resource resource = new Independentsoft.Webdav.Exchange.Resource(exchange);

                return resource;
            }
            catch (System.Exception ex)
            {
                TWS_Logger.CLogger.ErrorLog(filename, ex);

                return null;
            }
        }

        public void Connect()
        {
            // The whole connection string is lowercased, including any macro placeholders that
            // openLocalAddressBooks later searches for.
            _url = _directory.ConnectionString.ToLower();
            _username = _directory.Username;
            _domain = string.Empty;

            string[] conns = _username.Split('\\');
            if (conns.Length > 1)
            {
                _domain = conns[0];
                _username = conns[1];
            }
            // The directory stores the password encrypted, and it is decrypted once here.
            _password = SelleNia.CHelps.Uncrypt(_directory.Password, null);

            _Properties = GetProperties();
        }

        /// <summary>
        /// Other directory types open nothing and leave _addressBooks as it was.
        /// </summary>
        public void OpenDatabase()
        {
            if (_directory.Type == TWS_Constants.EDirectoryType.GlobalExchange)
            {
                openGlobalAddressBook();
            }
            else
            if (_directory.Type == TWS_Constants.EDirectoryType.LocalExchange)
            {
                openLocalAddressBooks();
            }
        }

        /// <summary>
        /// Adds a single account that uses the connection string itself as the mailbox and the
        /// configured service login. The search starts at the mailbox root address, and OwnerGuid
        /// is left unset.
        /// </summary>
        private void openGlobalAddressBook()
        {
            try
            {
                Independentsoft.Webdav.Exchange.Resource RootContact = InitSession(_url, _username, _password, _domain);

                string RootFolderAddress = RootContact.Mailbox.Address;

                if (_addressBooks == null)
                    _addressBooks = new List<ExchangeAccount>();
                ExchangeAccount account = new ExchangeAccount();
                account.SetSession(RootContact);
                account.SetLoginName(RootFolderAddress);
                _addressBooks.Add(account);
            }
            catch (System.Exception ex)
            {
                TWS_Logger.CLogger.ErrorLog(filename, ex);
            }

        }

        /// <summary>
        /// Opens one account per email address of each source user. Without
        /// SourceContactsOwnerGuid, the source is every user in this directory's domain that has
        /// emails; otherwise it is only that one contact.
        /// </summary>
        private void openLocalAddressBooks()
        {
            TWS_Database.CContact[] sourceContacts = null;

            if (string.IsNullOrWhiteSpace(SourceContactsOwnerGuid))
            {
                sourceContacts = SelleNia.CContext.Database.Queryable<CContact>().Where(u => u.IsUser == true && u.Emails != null && u.DomainGuid == _directory.DomainGuid)
                    .Select(u => new CContact() { Guid = u.Guid, Emails = u.Emails, UserInfos = u.UserInfos }).ToArray();
            }
            else
            {
                sourceContacts = SelleNia.CContext.Database.Queryable<CContact>().Where(u => u.Guid == SourceContactsOwnerGuid)
                    .Select(u => new CContact() { Guid = u.Guid, Emails = u.Emails, UserInfos = u.UserInfos }).ToArray();
            }

            foreach (CContact user in sourceContacts)
            {
                // A user whose email list is null contributes no accounts.
                if (user.Emails == null)
                    continue;

                foreach (CContactInfo email in user.Emails)
                {
                    try
                    {
                        // An Exchange collaboration record for the user takes precedence, and its
                        // own username, email and password replace the service login. The lookup
                        // depends only on the user, not on the email being processed.
                        CCollaborationInfos collaborationInfo = SelleNia.CContext.Database.Queryable<CCollaborationInfos>()
                            .FirstOrDefault(f => f.UserGuid == user.Guid && f.ServerType == TWS_Constants.ECollaborationServerType.Exchange);

                        Independentsoft.Webdav.Exchange.Resource RootContact;

                        if (collaborationInfo == null)
                        {
                            string mailBox;

                            if (email != null && !string.IsNullOrEmpty(email.Value))
                            {
                                // The mailbox address is chosen in this order: replace the user
                                // macro with the username, else replace the mail macro with the
                                // email, else append the email's local part. For "a.b@x" the
                                // suffix is "a.b".
                                if (_url.Contains(CSqlHelp.USER_MACRO))
                                {
                                    mailBox = _url.Replace(CSqlHelp.USER_MACRO, user.UserInfos.Username);
                                }
                                else
                                if (_url.Contains(CSqlHelp.MAIL_MACRO))
                                {
                                    mailBox = _url.Replace(CSqlHelp.MAIL_MACRO, email.Value);
                                }
                                else
                                {                                
                                    int idx = email.Value.LastIndexOf("@");
                                    string emailuser = email.Value;
                                    // idx > 0 means an address with no "@", or one starting with
                                    // "@", is appended whole.
                                    if(idx > 0)
                                    {
                                        emailuser = email.Value.Substring(0, idx);
                                    }
                                    
                                    mailBox = _url + emailuser;
                                }
                            }
                            else
                            {
                                // A null or empty email falls back to appending the user's
                                // username.
                                mailBox = _url + user.UserInfos.Username;
                            }
                            RootContact = InitSession(mailBox, _username, _password, _domain);
                        }
                        else
                        {
                            string mailBox;

                            if (_url.Contains(CSqlHelp.USER_MACRO))
                            {
                                mailBox = _url.Replace(CSqlHelp.USER_MACRO, collaborationInfo.Username);
                            }
                            else
                            if (_url.Contains(CSqlHelp.MAIL_MACRO))
                            {
                                mailBox = _url.Replace(CSqlHelp.MAIL_MACRO, collaborationInfo.Email);
                            }
                            else
                            {
                                // Without a macro, the whole collaboration email is appended, not
                                // just its local part.
                                mailBox = _url + collaborationInfo.Email;
                            }
                            // A null domain makes InitSession build a credential without a domain.
                            RootContact = InitSession(mailBox, collaborationInfo.Username, collaborationInfo.Password, null);
                        }

                        // Local accounts start searching at the Contacts folder, unlike the global
                        // account, which starts at the mailbox root.
                        string RootFolderAddress = RootContact.Mailbox.Contacts;

                        if (_addressBooks == null)
                            _addressBooks = new List<ExchangeAccount>();
                        ExchangeAccount account = new ExchangeAccount();
                        account.SetSession(RootContact);
                        account.SetLoginName(RootFolderAddress);
                        account.OwnerGuid = user.Guid;
                        _addressBooks.Add(account);
                    }
                    catch (System.Exception ex)
                    {
                        // A failure for one email is logged, and the loop continues with the next
                        // address.
                        TWS_Logger.CLogger.ErrorLog(filename, ex);
                    }
                }
            }

        }

        /// <summary>
        /// Nothing is released here, so opened sessions stay referenced from _addressBooks.
        /// </summary>
        public void Disconnect()
        {
        }
    }
}
