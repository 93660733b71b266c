/*
 * Reads contacts from Exchange Web Services folders through the Independentsoft.Exchange client
 * and turns each one into a TWS_Database.CContact. Connect builds the service and parses the
 * folder mode and folder names from the directory's connection string. OpenDatabase then fills
 * _folders from a public folder tree, the user's own mailbox, or every mailbox of the domain's
 * users. GetContacts pages through those folders lazily, fetches each contact, maps its fields,
 * saves its photo and adds an edit link. The calls must come in that order, because each step
 * reads state the one before it sets.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.IO;
using System.Net;

using TWS_Constants;
using TWS_Database;
using SelleNia;
using TWS_Interfaces;
using TWS_Logger;
using Telvirex.TWS.GenericClass;
using TWS_GenericServices;
using System.Collections;

using Independentsoft.Exchange;

using System.Xml.XPath;


using Mapping;



namespace EvlaNex
{
    public class CContactsReaderExchange2010 : CContactsReaderBase, IContactsReader
    {
        /// <summary>
        /// Key handed to CHelps.Uncrypt when collaboration credentials are decrypted; the
        /// constructor gives it a default value.
        /// </summary>
        protected string collaborationKey;

        /// <summary>
        /// Service built by Connect; OpenDatabase, GetContacts and the attachment and edit-link
        /// helpers all use it.
        /// </summary>
        private Service _service;
        /// <summary>
        /// Second '|' segment of the connection string: "me", "others" or anything else. It stays
        /// "" when the segment is absent, so the ToLower comparisons still run.
        /// </summary>
        private string _folderMode;
        /// <summary>
        /// Third '|' segment, split on commas, naming the folders to keep; null when that segment
        /// is absent.
        /// </summary>
        private string[] _folderNames;
        /// <summary>
        /// Folders found by OpenDatabase; GetContacts reads items only from those marked as contact
        /// folders.
        /// </summary>
        private List<ContactFieldKind> _folders;
        /// <summary>
        /// Contact being mapped, set inside GetContacts; getFieldRawValue and _setEditUrl read it.
        /// </summary>
        private Contact _currentContact;

        public void Connect()
        {
            // Must run before OpenDatabase, since it sets _service, _folderMode and _folderNames.
            _service = _createService(_directory.Username, _directory.Password);
        }


        private Service _createService(string pUsername, string pPassword, string domainStr = null)
        {
            string domain = null;
            if (pUsername.Contains('\\'))
            {
                domain = pUsername.Split('\\')[0];
                pUsername = pUsername.Split('\\')[1];
            }
            // The stored password is decrypted first, with domainStr as the key; Connect passes
            // null, collaboration logins pass collaborationKey.
            string password = CHelps.Uncrypt(pPassword, domainStr);
            NetworkCredential cr = new NetworkCredential(pUsername, password, domain);

            string[] additionnalParams = _directory.ConnectionString.Split('|');
            this._directory.ConnectionString = additionnalParams[0];
            if (additionnalParams.Length > 1)
            {
                _folderMode = additionnalParams[1];
                if (additionnalParams.Length > 2)
                {
                    _folderNames = additionnalParams[2].Split(',');
                }
            }
                
            string url = (String.IsNullOrEmpty(_directory.ConnectionString) == true) ? (@"https://" + _directory.Host + @"/EWS/Exchange.asmx") : _directory.ConnectionString;
            return new Service(url, cr);
        }

        /// <summary>
        /// Fills _folders according to the directory type and folder mode. Any directory type other
        /// than user or domain leaves the list empty, so GetContacts yields nothing.
        /// </summary>
        public void OpenDatabase()
        {
            // Reset on each call, so folders are never added twice by reopening.
            _folders = new List<ContactFieldKind>();
            if (_directory.Type == EDirectoryType.DAT_USER)
            {
                if (_folderMode.ToLower() == "me")
                {
                    CLogger.InfoLog(filename, "default reader (me)", new string[] { });
                    string email = _directory.Username;
                    // When the login name is not an e-mail address, the mailbox is taken from the
                    // first e-mail of the domain user whose user name matches the login, compared
                    // case-insensitively.
                    if (TWS_Constants.CTools.IsValidEmail(email) == false)
                    {
                        email = CContext.Database.Queryable<CContact>().Where(m => (m.IsUser == true && m.Emails != null && m.DomainGuid == _directory.DomainGuid)).Select(m => new CContact() { Guid = m.Guid, UserInfos = m.UserInfos, Emails = m.Emails }).ToArray().FirstOrDefault(c => c.UserInfos.Username.ToLower() == _directory.Username.ToLower()).Emails[0].Value;
                    }
                    // A null connection string means no collaboration lookup key, and
                    // alwaysCreateContact true keeps OwnerGuid unset on the folders.
                    this._serverOpenDatabaseCase(null, email, true, _folderNames);
                    return;
                }
                else
                {
                    CLogger.InfoLog(filename, "alternative reader", new string[] { });
                    // Any mode other than "me" reads the public folder tree; "others" then narrows
                    // it by name.
                    this._serverOpenDatabase();
                    return;
                }
            }
            else if (_directory.Type == EDirectoryType.DAT_DOMAIN)
            {
                if (_folderMode.ToLower() == "me")
                {
                    CLogger.InfoLog(filename, "alternative reader (me)", new string[] { });
                    // Reads the contact folders of every source user's mailbox, keeping only the
                    // configured folder names.
                    this._openExchangeDomain(false, _folderNames);
                    return;
                }
                else
                {
                    CLogger.InfoLog(filename, "alternative reader (me)", new string[] { });
                    // Same as above but without a folder-name filter, so every contact folder of
                    // each mailbox is read.
                    this._openExchangeDomain(false);
                }
            }
        }


        /// <summary>
        /// Walks the whole public folder tree from its root and then, in "others" mode, keeps only
        /// the listed paths.
        /// </summary>
        private void _serverOpenDatabase()
        {
            var rootFolder = _service.GetFolder(StandardFolder.PublicFoldersRoot);
            this._getContactsFolder(rootFolder.FolderId, _service);
            
            // filter Folder
            if (_folderMode.ToLower() == "others" && _folderNames.Length > 0)
            {
                // Names are normalised to the path form _getContactsFolder builds: " Team" becomes
                // "\Team", which matches a top-level public folder named Team. A nested folder
                // needs its full path, such as "\Team\Sales".
                for (int s = 0; s < _folderNames.Length; s++)
                {
                    _folderNames[s] = _folderNames[s].Trim();
                    if (!_folderNames[s].StartsWith(@"\"))
                        _folderNames[s] = @"\" + _folderNames[s];
                }
                _folders = _folders.Where(f => _folderNames.Contains(f.Name)).ToList();
            }
        }

        /// <summary>
        /// Adds every contact folder of one mailbox to _folders. When collaboration info exists for
        /// connectionString, that info supplies the login and possibly a different mailbox address.
        /// Any failure is logged and leaves _folders as it was, so one failing mailbox does not
        /// stop _openExchangeDomain from trying the rest.
        /// </summary>
        private void _serverOpenDatabaseCase(string connectionString, string username, bool alwaysCreateContact = false, string[] onlyFolders = null)
        {
            try
            {
                Service serv = this._service;
                CCollaborationInfos collaboInfos = CContext.Controllers.Contacts.GetCollaborationInfo(connectionString, EServerType.EXCHANGE2010);

                if (collaboInfos != null)
                {
                    // A collaboration entry without a user name is treated as an error; the outer
                    // catch logs it and no folders are added.
                    if (String.IsNullOrWhiteSpace(collaboInfos.Username) == true)
                        throw new Exception("collaboInfos.Username is null");

                    if (String.IsNullOrWhiteSpace(collaboInfos.Email) == false)
                    {
                        username = collaboInfos.Email;
                        CLogger.InfoLog(filename, "User shared connection" + username, new string[] { });
                    }

                    // Collaboration credentials get their own service, and the folders found below
                    // carry it through FromService.
                    serv = _createService(collaboInfos.Username, collaboInfos.Password, this.collaborationKey);
                }
                else
                {
                    // Without collaboration info, an empty directory user name ends the method
                    // with no folders added.
                    if (String.IsNullOrWhiteSpace(_directory.Username) == true)
                    {
                        CLogger.InfoLog(filename, "Username is empty try anonymous connection", new string[] { });
                        return;
                    }
                    CLogger.InfoLog(filename, "Normal connection" + _directory.Username, new string[] { });
                }

                Mailbox mailbox; FolderId parentFolderId;
                Restriction restriction;

                try
                {
                    mailbox = new Mailbox(username);
                    parentFolderId = new StandardFolderId(StandardFolder.Root, mailbox);
                    restriction = new IsEqualTo(FolderPropertyPath.FolderClass, FolderClass.ContactFolder);

                    // Deep traversal from the mailbox root finds contact folders at any depth, not
                    // only the default Contacts folder.
                    FindFolderResponse response = serv.FindFolder(parentFolderId, restriction, FolderQueryTraversal.Deep);
                    CLogger.InfoLog(filename, "FindFolder for \"" + username + "\" -> " + response.Folders.Count, new string[] { });
                    Folder[] f = response.Folders.ToArray();

                    // The filter compares exact display names, not the "\"-prefixed paths used for
                    // public folders.
                    if (onlyFolders != null)
                        f = response.Folders.ToArray().Where(u => onlyFolders.Contains(u.DisplayName)).ToArray();

                    foreach (Folder folder in f)
                    {
                        ContactFieldKind item = new ContactFieldKind();
                        item.Id = folder.FolderId;
                        item.Name = folder.DisplayName;
                        // The owner Guid is recorded only for per-user domain reads, where
                        // connectionString carries the source contact's Guid.
                        if (alwaysCreateContact == false)
                            item.OwnerGuid = connectionString;
                        item.UserName = username;
                        item.IsContactFolder = true;
                        item.FromService(serv);
                        _folders.Add(item);
                    }
                }
                catch (System.Net.WebException ex)
                {
                    CLogger.ErrorLog(filename, ex, username + " in " + connectionString, new string[] { });
                    if (collaboInfos != null)
                        CContext.Controllers.Contacts.FailedConnectWithCollaborationInfo(collaboInfos, ex);
                }
            }
            catch (Exception e)
            {
                CLogger.ErrorLog(filename, e, username + " in " + connectionString, new string[] { });
            }
        }



        /// <summary>
        /// Chooses the source users and opens each of their mailboxes. With no
        /// SourceContactsOwnerGuid, every user contact of the directory's domain that has e-mails
        /// is used; otherwise only that one contact is used. Each non-empty e-mail is treated as a
        /// mailbox, and the contact's Guid is passed as the connection string for the collaboration
        /// lookup.
        /// </summary>
        private void _openExchangeDomain(bool alwaysCreateContact = false, string[] onlyFolders = null)
        {
            TWS_Database.CContact[] sourceContacts = null;
            if (String.IsNullOrWhiteSpace(SourceContactsOwnerGuid) == true)
            {
                sourceContacts = CContext.Database.Queryable<CContact>()
                    .Where(m => (m.IsUser == true && m.Emails != null && m.DomainGuid == _directory.DomainGuid))
                    .Select(m => new CContact() { Guid = m.Guid, Emails = m.Emails }).ToArray();
            }
            else
            {
                sourceContacts = CContext.Database.Queryable<CContact>()
                .Where(m => (m.Guid == this.SourceContactsOwnerGuid))
                .Select(m => new CContact() { Guid = m.Guid, Emails = m.Emails }).ToArray();
            }
            CLogger.InfoLog(filename, "Found sources connection count: ", new string[] { sourceContacts.Length.ToString() });
            foreach (TWS_Database.CContact sc in sourceContacts)
            {
                foreach (TWS_Database.CContactInfo email in sc.Emails)
                {
                    if (email != null && String.IsNullOrEmpty(email.Value) == false)
                        this._serverOpenDatabaseCase(sc.Guid, email.Value, alwaysCreateContact, onlyFolders);
                }
            }
        }

        /// <summary>
        /// Recursive, depth-first walk that records every folder under parentId, contact folders or
        /// not. Each folder's Name is its parent's recorded name plus "\" and its display name. The
        /// parent is added before the recursion, so a folder Team\Sales below the root gets
        /// "\Team\Sales". Errors are logged and stop only the branch that failed.
        /// </summary>
        private void _getContactsFolder(FolderId parentId, Service serv)
        {
            try
            {
                var fResponse = serv.FindFolder(parentId);
                CLogger.InfoLog(filename, "start getContactsFolder(found -> " + fResponse.Folders.Count, new string[] { });
                foreach (var f in fResponse.Folders)
                {
                    if (f != null && f.FolderId != null)
                    {
                        CLogger.InfoLog(filename, "folder => " + f.DisplayName, new string[] { });
                        ContactFieldKind folder = new ContactFieldKind();
                        folder.Id = f.FolderId;
                        folder.IsContactFolder = (f.FolderClass == FolderClass.ContactFolder);
                        // The root is not in _folders, so direct children start from "" and get
                        // names like "\Team".
                        folder.Name = _folders.Where(m => m.Id.Id == parentId.Id).Select(m => m.Name).FirstOrDefault() ?? "";
                        folder.Name += @"\" + f.DisplayName;
                        folder.FromService(serv);
                        _folders.Add(folder);
                        _getContactsFolder(f.FolderId, serv);
                    }
                }
            }
            catch (Exception e)
            {
                CLogger.ErrorLog(filename, e);
            }
        }



        /// <summary>
        /// Lazy iterator: nothing is read until the caller enumerates, and it depends on
        /// OpenDatabase having filled _folders. Each page is first fetched with ids only, filtered
        /// to contact items, then each contact is fetched in full with GetItem.
        /// </summary>
        public IEnumerable<TWS_Database.CContact> GetContacts()
        {
            foreach (var folder in _folders.Where(f => f != null && f.IsContactFolder == true))
            {
                {
                    ItemView iv = new ItemView(_limit);
                    iv.PropertySet = new PropertySet(BasePropertySet.IdOnly);
                    iv.Traversal = ItemTraversal.Shallow;

                    Restriction r = null;
                    // Incremental mode applies only when a modification time is stored and it
                    // differs from VModificationDate. The restriction then asks for contact items
                    // modified after that time; otherwise r stays null and every item is read.
                    if (String.IsNullOrEmpty(this.VModificationTime) == false && DateTimeHelpers.LongToDateTime(long.Parse(this.VModificationTime)) != this.VModificationDate)
                    {
                        CLogger.InfoLog(filename, "Modification Only");
                        IsEqualTo isEqualTo1 = new IsEqualTo(ItemPropertyPath.ItemClass, ItemClass.Contact);
                        var modifDate = DateTimeHelpers.LongToDateTime(long.Parse(this.VModificationTime));
                        IsGreaterThan isGreaterThan4 = new IsGreaterThan(ItemPropertyPath.LastModifiedTime, modifDate);
                            AndRestriction andRestriction1 = new AndRestriction(isEqualTo1, isGreaterThan4);
                        r = andRestriction1;
                    }
                    else
                    {
                        CLogger.InfoLog(filename, "Full modification");
                    }

                    ItemInfoResponse ir = _service.FindItem(folder.Id, r, iv);
                    if (ir == null)
                    {
                        // A null first response ends the whole enumeration, not just this folder.
                        break;
                    }
                    List<Item> contacts = ir.Items.Cast<Item>().Where(c => c.ItemClass == ItemClass.Contact)
                        .Select(c => c.ItemId).Select(itemId => _service.GetItem(itemId)).ToList();

                    // offset counts the items already read, contacts or not, and it is the start of
                    // the next page. The loop ends only when a later FindItem returns no items.
                    int length = _limit;
                    int offset = 0;
                    while (ir.Items.Count != 0)
                    {
                        for (int j = 0; j < contacts.Count; ++j)
                        {
                            ++offset;

                            var currentContact = new TWS_Database.CContact();
                            currentContact.Guid = System.Guid.NewGuid().ToString().ToLower();

                            var attachmentsIds = new Dictionary<string, string>();
                            var attachUrlPicture = _getPictureAttachment(contacts[j], currentContact.Guid, ref attachmentsIds);

                            for (int k = 0; k < Map_Keys.Length; ++k)
                            {
                                // Set before each field read, because getFieldRawValue takes its
                                // values from _currentContact rather than from its own arguments.
                                this._currentContact = (Contact)contacts[j];
                                string contactPropertyValue = this.getFieldRawValue(Map_Keys[k], Map_Values[k], currentContact);
                                if ((contactPropertyValue != null) && (contactPropertyValue.Length != 0))
                                {
                                    // When a picture attachment was found, the photo field gets
                                    // the served picture URL instead of the raw property value.
                                    if ((Map_Keys[k] == "Photo") && (attachUrlPicture != null) && (attachmentsIds.Keys.Count > 0))
                                    {
                                        currentContact.Photo = attachUrlPicture;
                                    }
                                    else
                                    {
                                        this.settingACurrentContact_pre(Map_Keys[k], contactPropertyValue, ref currentContact, true);
                                    }
                                }
                            }
                            // Photo files are written before the contact is yielded, so the file
                            // behind the Photo URL exists by then.
                            _saveAttachments(attachmentsIds, this._service);
                            this._setEditUrl(ref currentContact, folder, this._service);
                            yield return currentContact;
                        }

                        // Adds the non-contact items skipped on this page. For example, a page of
                        // 50 items with 45 contacts ends with offset 45 + 5 = 50.
                        offset += ir.Items.Count - contacts.Count;
                        ir = _service.FindItem(folder.Id, r, new ItemView(length, offset));

                        if (ir == null)
                        {
                            contacts.Clear();
                            yield break;
                        }

                        contacts = ir.Items.Cast<Item>().Where(c => c.ItemClass == ItemClass.Contact).Select(c => c.ItemId).Select(itemId => _service.GetItem(itemId)).ToList();
                    }
                }
            }
            yield break;
        }

        /// <summary>
        /// fieldMap and currentContact are ignored; the value comes from the property named
        /// fieldName on _currentContact.
        /// </summary>
        protected override string getFieldRawValue(string fieldName, string fieldMap, TWS_Database.CContact currentContact)
        {
            return getObjectPropertyValue(this._currentContact, fieldName);
        }

        /// <summary>
        /// attachmentsIds maps attachment id to target file path. The attachments are fetched in
        /// one call, and only file attachments are written, each to its mapped path, overwriting
        /// any existing file. Failures are logged and never reach GetContacts.
        /// </summary>
        private void _saveAttachments(Dictionary<string, string> attachmentsIds, Service service)
        {
            try
            {
                if (attachmentsIds != null && attachmentsIds.Keys != null && attachmentsIds.Keys.Count > 0)
                {
                    IList<Attachment> attachments = service.GetAttachments(attachmentsIds.Keys.ToArray());
                    foreach (Attachment attachment in attachments)
                    {
                        if (attachment is FileAttachment)
                        {
                            FileAttachment fileAttachment = (FileAttachment)attachment;

                            string fileName = attachmentsIds[fileAttachment.AttachmentId.Id];
                            File.WriteAllBytes(fileName, fileAttachment.Content);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                CLogger.ErrorLog(filename, e);
            }
        }

        /// <summary>
        /// Looks for an attachment named "contactPicture.jpg" and, for each one found, records its
        /// id with the file path to write. It returns the URL that will serve the picture, or null
        /// when there is none or when an error occurs. If several match, all are recorded and the
        /// last one's URL is returned.
        /// </summary>
        private string _getPictureAttachment(Item contact, string urlId, ref Dictionary<string, string> attachmentsIds)
        {
            try
            {
                string attachUrlPicture = null;
                if (contact != null && contact.Attachments != null && contact.Attachments.Count > 0)
                {
                    foreach (var attachement in contact.Attachments)
                    {
                        if (attachement.Name == "contactPicture.jpg")
                        {
                            // The path depends only on urlId, the contact's Guid, so each
                            // contact's photo has its own file.
                            string filePathPic = CContext.DataPath + Path.DirectorySeparatorChar + "Photos" + Path.DirectorySeparatorChar + urlId + "_upload_pic.jpg";
                            attachmentsIds.Add(attachement.Id, filePathPic);
                            // The URL ends with the contact Guid and "?id=" plus the current UTC
                            // ticks, so each read produces a different query value.
                            attachUrlPicture = string.Format(URL_PICTURE_PREFIX, "[-ServerName-]", _directory.Guid) + urlId + "?id=" + DateTime.UtcNow.Ticks;
                        }
                    }
                }
                return attachUrlPicture;
            }
            catch (Exception e)
            {
                CLogger.ErrorLog(filename, e);
                return null;
            }
        }

        private void _setEditUrl(ref TWS_Database.CContact currentContact, ContactFieldKind folder, Service serv)
        {
            try
            {
                var uri = new Uri((String.IsNullOrEmpty(_directory.ConnectionString) == true) ? (@"https://" + _directory.Host + @"/EWS/Exchange.asmx") : _directory.ConnectionString);
                var baseUrl = uri.Scheme + "://" + uri.Host + "/Item/";
                string encodedId = null;
                // Mailbox items, in domain or "me" mode, are converted with the folder's mailbox
                // address; public folder items need the folder id together with the item id.
                if (_directory.Type == EDirectoryType.DAT_DOMAIN || _folderMode.ToLower() == "me")
                {
                    var sourceId = new AlternateId(IdFormat.EwsId, _currentContact.ItemId.Id, folder.UserName);
                    var alternateId = serv.ConvertId(sourceId, IdFormat.OwaId);
                    encodedId = alternateId.AlternateId.Id;
                }
                else
                {
                    var sourceId = new AlternatePublicFolderItemId(IdFormat.EwsId, folder.Id.Id, _currentContact.ItemId.Id);
                    var alternateId = serv.ConvertId(sourceId, IdFormat.OwaId);
                    encodedId = alternateId.AlternateId.ItemId;
                }
                if (encodedId != null)
                {
                    baseUrl += encodedId;
                    if (currentContact.Urls == null)
                        currentContact.Urls = new List<CContactInfo>();
                    currentContact.Urls.Insert(0, new CContactInfo() { Key = "Edit_Item", Type = EContactInfoType.URL, Value = baseUrl });
                }
            }
            catch (Exception e)
            {
                CLogger.ErrorLog(filename, e);
            }
        }

        /// <summary>
        /// collaborationKey and _folderMode get defaults here, so OpenDatabase can call ToLower
        /// even when Connect found no mode segment.
        /// </summary>
        public CContactsReaderExchange2010()
        {
            collaborationKey = "COLLABORATION_KEY";
            _folderMode = "";
        }

        public void Disconnect()
        {
        }

        /// <summary>
        /// Sample directory configuration. Its connection string shows the "URL|mode|folders"
        /// layout that _createService splits. The Fields entries show field mappings, including the
        /// Edit_Item URL that _setEditUrl fills, and Email1 and Email2 are listed as internal keys.
        /// </summary>
        public new TWS_Database.CDirectory Template
        {
            get
            {
                TWS_Database.CDirectory directory = new TWS_Database.CDirectory();
                directory.Name = this.Uid;
                directory.Priority = 1;
                directory.ServerType = TWS_Constants.EDirectoryServerType.EXCHANGE2010;
                directory.ConnectionString = @"https://mail.company.example/EWS/Exchange.asmx|me|user01,user02";
                directory.Username = @"user1@company.example";
                directory.Password = @"Exchange_Password";
                directory.Fields = new TWS_Database.CContact();
                directory.Fields.Firstname = @"FirstName";
                directory.Fields.Lastname = @"LastName";
                directory.Fields.Company = @"CompanyName";
                directory.Fields.Phones = new List<CContactInfo>(new CContactInfo[]{
                    new CContactInfo() { Key = @"Bus", Label = @"Primary", Value = @"BusinessPrimaryNumber", Type = EContactInfoType.TELEPHONE}, 
                    new CContactInfo() { Key = @"Bus_2", Label = @"Secondary", Value = @"BusinessSecondaryNumber", Type = EContactInfoType.TELEPHONE}, 
                    new CContactInfo() { Key = @"MSP", Label = @"Main", Value = @"MainPhone", Type = EContactInfoType.TELEPHONE},
                    new CContactInfo() { Key = @"Fax", Label = @"Fax", Value = @"Fax", Type = EContactInfoType.FAX},
                    new CContactInfo() { Key = @"Mob", Label = @"Cel", Value = @"CellularNumber", Type = EContactInfoType.TELEPHONE}, 
                });
                directory.Fields.Emails = new List<CContactInfo>(new CContactInfo[] {
                    new CContactInfo() { Key = @"Email1", Label = @"Email", Value = @"Email1", Type = EContactInfoType.EMAIL }, 
                    new CContactInfo() { Key = "Email2", Label = @"Email", Value = @"Email2", Type = EContactInfoType.EMAIL},
                });
                directory.Fields.Addresses = new List<CContactInfo>(new CContactInfo[]{
                    new CContactInfo() { Key = @"Bus", Label = @"Primary", Value = @"BusinessAddress", Type = EContactInfoType.ADDRESS}, 
                    new CContactInfo() { Key = @"Bus_2", Label = @"Secondary", Value = @"BusinessAddressSecondary", Type = EContactInfoType.ADDRESS},
                });
                directory.Fields.Urls = new List<CContactInfo>(new CContactInfo[] {
                    new CContactInfo() { Key = "Edit_Item", Label = @"Edit in Outlook", Value = @"||link40:Edit_Item||", Type = EContactInfoType.URL }
                });
                directory.Fields.DirectoryInfos = new CDirectoryInfos();
                directory.Fields.DirectoryInfos.ExternalKey = "";
                directory.Fields.DirectoryInfos.InternalKeys = new List<string>(new string[] { "Email1", "Email2" });
                return directory;
            }
        }
    }
}
