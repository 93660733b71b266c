/*
 * Provides the visibility flags, derived field lists and commands that the contacts manager view
 * binds to, and runs the flows for creating, editing and list membership. Computed properties read
 * m_directories, the selected contact and the authorisation flags on every get. Stored flags raise
 * PropertyChanged when set. initCommands must run before the view binds, or the command properties
 * are still null. Web calls attach their completion handler before starting the async request, and
 * the handler detaches itself. The two list-membership commands share a pending-call counter so
 * that one handler serves all overlapping calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using TWS_Constants;
using TWS_Database;
using TWS_Localizing;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Utils;
using BelmeRa;
using ZenvoTec.EventManager;
using ZenvoTec.Utils.CustomEventArgs;
using ZenvoTec.WebManager;

namespace ZenvoTec.ViewModels.CallerModels.Contacts
{
    public partial class ContactsViewModel : GalaSoft.MvvmLight.ViewModelBase
    {
        #region Variables publiques
        /// <summary>
        /// True when the selected contact has at least one address, or at least one custom entry
        /// whose Type is not CUSTOM. A null Addresses or Customs collection counts as empty. With
        /// no selected contact the result is false.
        /// </summary>
        public bool DisplayCustomsInformations
        {
            get
            {
                if (this.SelectedContact != null)
                {
                    // Entries of type CUSTOM are ignored here, so a contact that has only CUSTOM
                    // entries and no address shows no information block.
                    bool visibleCustoms = SelectedContact.Customs != null ? SelectedContact.Customs.Count(u => u.Type != TWS_Constants.EContactInfoType.CUSTOM) > 0 : false;
                    bool visibleNoteOrAddress = SelectedContact.Addresses != null ? SelectedContact.Addresses.Count > 0 : false;

                    bool ret = visibleNoteOrAddress;
                    if (!ret)
                    {
                        return visibleCustoms;
                    }

                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Each stored flag raises PropertyChanged with a literal name string, so renaming a
        /// property also means changing its string, or bindings stop updating.
        /// </summary>
        public bool DisplayCopyContactButton
        {
            get
            {
                return this._displayCopyContactButton;
            }
            set
            {
                this._displayCopyContactButton = value;
                this.RaisePropertyChanged("DisplayCopyContactButton");
            }
        }

        /// <summary>
        /// Returns false only when a CONF TWS directory exists but defines no labelled custom
        /// field. A null list, meaning no such directory, still gives true. PrivateCustomsList is
        /// rebuilt on each read.
        /// </summary>
        public bool DisplayCustomsFieldEdit
        {
            get
            {
                if (this.PrivateCustomsList != null && this.PrivateCustomsList.Count == 0)
                {
                    return false;
                }

                return true;
            }
        }

        public bool DisplaySelectorEditingContact
        {
            get
            {
                return this._displaySelectorEditingContact;
            }
            set
            {
                this._displaySelectorEditingContact = value;
                this.RaisePropertyChanged("DisplaySelectorEditingContact");
            }
        }

        public bool DisplayEditContactFromDirectory
        {
            get
            {
                return this._displayEditContactFromDirectory;
            }
            set
            {
                this._displayEditContactFromDirectory = value;
                this.RaisePropertyChanged("DisplayEditContactFromDirectory");
            }
        }

        public ObservableCollection<CContactExt> ListContactsToEdit
        {
            get
            {
                return this._listContactsToEdit;
            }
            set
            {
                this._listContactsToEdit = value;
                this.RaisePropertyChanged("ListContactsToEdit");
            }
        }

        /// <summary>
        /// Needs at least one directory with server type TWS and the favorite-contact
        /// authorisation. The value is computed on each read and is not stored.
        /// </summary>
        public bool DisplayCreateContact
        {
            get
            {
                if (m_directories.Count(u => u.ServerType == EDirectoryServerType.TWS) > 0 &&
                    ViewModelLocator.Authorisation.IsAuthorizeContactFavorite)
                {
                    return true;
                }

                return false;
            }
        }

        public bool DisplayModifyContact
        {
            get
            {
                return this._displayModifyContact;
            }
            set
            {
                this._displayModifyContact = value;
                this.RaisePropertyChanged("DisplayModifyContact");
            }
        }

        public bool DisplayAddContact
        {
            get
            {
                return this._displayAddContact;
            }
            set
            {
                this._displayAddContact = value;
                this.RaisePropertyChanged("DisplayAddContact");
            }
        }

        public bool DisplayDeleteContact
        {
            get
            {
                return this._displayDeleteContact;
            }
            set
            {
                this._displayDeleteContact = value;
                this.RaisePropertyChanged("DisplayDeleteContact");
            }
        }

        public bool DisplayChooseList
        {
            get
            {
                return this._displayChooseList;
            }
            set
            {
                this._displayChooseList = value;
                this.RaisePropertyChanged("DisplayChooseList");
            }
        }

        public bool DisplaySubscribeToList
        {
            get
            {
                return this._displaySubscribeToList;
            }
            set
            {
                this._displaySubscribeToList = value;
                this.RaisePropertyChanged("DisplaySubscribeToList");
            }
        }

        public bool DisplayUnsubscribeToList
        {
            get
            {
                return this._displayUnsubscribeToList;
            }
            set
            {
                this._displayUnsubscribeToList = value;
                this.RaisePropertyChanged("DisplayUnsubscribeToList");
            }
        }

        /// <summary>
        /// True as soon as one contact is in SelectedContacts.
        /// </summary>
        public bool DisplaySelectorLists
        {
            get
            {
                if (this.SelectedContacts.Count > 0)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Like DisplaySelectorLists, but it also needs the TWS_VIDEOSHARE authorisation.
        /// </summary>
        public bool DisplayCreateConference
        {
            get
            {
                if (this.SelectedContacts.Count > 0 && ViewModelLocator.Authorisation.TWS_VIDEOSHARE)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Looks up the directory that EditingContact belongs to, so EditingContact and its
        /// DirectoryInfos must be set. onCreateNewContact and onEditContact both set them. Returns
        /// null when no directory has that Guid.
        /// </summary>
        public ObservableCollection<CContactInfoExt> PrivatePhonesList
        {
            get
            {
                var dir = m_directories.FirstOrDefault(u => u.Guid == this.EditingContact.DirectoryInfos.DirectoryGuid);
                if (dir != null)
                {
                    ObservableCollection<CContactInfoExt> phones = new ObservableCollection<CContactInfoExt>();
                    foreach (var p in dir.Fields.Phones)
                    {
                        // Copies the directory's phone field definitions into new CContactInfoExt
                        // objects, so the returned list never shares items with the directory.
                        CContactInfoExt next = p.CopyObject<CContactInfoExt, CContactInfo>();
                        phones.Add(next);
                    }

                    // Sorted by LabelDisplay: labels "work" then "home" come back as "home",
                    // "work". A fresh collection is built on every get.
                    return phones.OrderBy(u => u.LabelDisplay).ToObservableCollection();
                }

                return null;
            }
        }

        /// <summary>
        /// Uses the first directory of type CONF on a TWS server, not the editing contact's
        /// directory. Keeps directory order and skips custom fields with a null or empty label.
        /// Returns null when no such directory exists.
        /// </summary>
        public ObservableCollection<CContactInfoExt> PrivateCustomsList
        {
            get
            {
                var dir = m_directories.FirstOrDefault(u => u.Type == TWS_Constants.EDirectoryType.CONF && u.ServerType == TWS_Constants.EDirectoryServerType.TWS);
                if (dir != null)
                {
                    ObservableCollection<CContactInfoExt> customs = new ObservableCollection<CContactInfoExt>();
                    foreach (var c in dir.Fields.Customs)
                    {
                        if (!String.IsNullOrEmpty(c.Label))
                        {
                            CContactInfoExt next = c.CopyObject<CContactInfoExt, CContactInfo>();
                            customs.Add(next);
                        }
                    }

                    return customs;
                }

                return null;
            }
        }
        #endregion

        #region Commandes
        /// <summary>
        /// Binds each public command to its handler. The generic argument is the type of the view's
        /// CommandParameter that the handler receives, for example byte[] for Command_ChangePicture
        /// and bool for Command_SelectAll.
        /// </summary>
        private void initCommands()
        {
            this.Command_Loaded = new RelayCommand<object>(this.onLoaded);
            this.Command_SubscribeToSelectedList = new RelayCommand(this.onSubscribeToSelectedList);
            this.Command_CreateNewContact = new RelayCommand<CContactExt>(this.onCreateNewContact);
            this.Command_CheckEditContact = new RelayCommand(this.onCheckEditContact);
            this.Command_EditContact = new RelayCommand<CContactExt>(this.onEditContact);
            this.Command_SaveContact = new RelayCommand(this.onSaveContact);
            this.Command_CancelEditContact = new RelayCommand(this.onCancelEditContact);
            this.Command_CheckDeleteContact = new RelayCommand(this.onCheckDeleteContact);
            this.Command_DeleteContact = new RelayCommand<CContactExt>(this.onDeleteContact);
            this.Command_AddContactInfo = new RelayCommand<string>(this.onAddContactInfo);
            this.Command_DeleteContactInfo = new RelayCommand<CContactInfo>(this.onDeleteContactInfo);
            this.Command_DeleteContactInfoExt = new RelayCommand<CContactInfoExt>(this.onDeleteContactInfoExt);
            this.Command_ChangePicture = new RelayCommand<byte[]>(this.onChangePicture);

            this.Command_AddSelectedContact = new RelayCommand<CContactExt>(this.onAddSelectedContact);
            this.Command_RemoveSelectedContact = new RelayCommand<CContactExt>(this.onRemoveSelectedContact);
            this.Command_SelectAll = new RelayCommand<bool>(this.onSelectAll);
            this.Command_SetContactInPublicList = new RelayCommand<CContactExt>(this.onSetContactInPublicList);
            this.Command_CreateConference = new RelayCommand(this.onCreateConference);

            this.Command_RemoveContactFromList = new RelayCommand<CContactExt>(this.onRemoveContactFromList);
            this.Command_AddContactInList = new RelayCommand<CContactExt>(this.onAddContactInList);
        }

        public RelayCommand<object> Command_Loaded
        {
            get;
            private set;
        }

        public RelayCommand Command_CreateConference
        {
            get;
            private set;
        }

        /// <summary>
        /// Keeps the view's parameter in m_parameter and registers for the "CloseContactsManager"
        /// notification token. It also subscribes to the static language and presence events, which
        /// then hold a reference to this view model.
        /// </summary>
        private void onLoaded(object parameter)
        {
            this.displayLoading(true);
            this.m_parameter = parameter;

            Messenger.Default.Register<NotificationMessage>(this, "CloseContactsManager", this.onCloseContactsManager);

            // Evénements
            LangHelper.OnChangedLanguage += onChangedLanguage;
            CEventParser.OnPresenceChangedEvent += onPresenceChangedEvent;

            // Calls the language handler once by hand with null arguments, so the current
            // language's texts are applied before any change event fires.
            this.onChangedLanguage(this, null);
            this.displayLoading(false);
        }

        /// <summary>
        /// Creates a conference, then adds every contact in SelectedContacts to it. A null or empty
        /// guid from CreateConference skips adding participants.
        /// </summary>
        private void onCreateConference()
        {
            String conferenceGuid = ViewModelLocator.Instance.Conference.CreateConference();
            if (!String.IsNullOrEmpty(conferenceGuid))
            {
                ViewModelLocator.Instance.Conference.AddParticipants(conferenceGuid, this.SelectedContacts);
            }
        }

        public RelayCommand Command_SubscribeToSelectedList
        {
            get;
            private set;
        }

        public RelayCommand<CContactExt> Command_RemoveContactFromList
        {
            get;
            private set;
        }

        public RelayCommand<CContactExt> Command_AddContactInList
        {
            get;
            private set;
        }

        /// <summary>
        /// Subscribes the user to SelectedList, which must be non-null, by saving a local list
        /// entry that points to it through PublicIdentifier. Position is the current list count, so
        /// with 3 lists the new one gets position 3, at the end.
        /// </summary>
        private void onSubscribeToSelectedList()
        {
            CContactsList list = new CContactsList()
            {
                Name = this.SelectedList.Name,
                PublicIdentifier = this.SelectedList.Guid,
                Position = m_contactsLists.Count,
                OwnerFirstname = this.SelectedList.OwnerFirstname,
                OwnerLastname = this.SelectedList.OwnerLastname,
                IsInCaller = true
            };

            // The handler is attached before the async call starts, so the completion cannot be
            // missed.
            CWebServicesManager.Instance.User.Client.TWS_SaveContactsListCompleted += onSaveContactsListCompleted;
            CWebServicesManager.Instance.User.Client.TWS_SaveContactsListAsync(ViewModelLocator.Instance.Datas.Token.Guid, list);
        }

        /// <summary>
        /// Detaches first, so a later save does not run this handler twice. On success it appends
        /// the returned list, selects it and refreshes the lists and the caller. A cancelled call
        /// or a null result changes nothing.
        /// </summary>
        private void onSaveContactsListCompleted(object sender, TWS_SaveContactsListCompletedEventArgs e)
        {
            CWebServicesManager.Instance.User.Client.TWS_SaveContactsListCompleted -= onSaveContactsListCompleted;
            if (e.Error != null)
            {
                CLogger.Error(e.Error);
            }
            else if (!e.Cancelled && e.Result != null)
            {
                // The server result is copied into the extended list type that m_contactsLists
                // holds. It is marked unmodified because it matches what was just saved.
                CContactsListExt2 contactsList = e.Result.CopyObject<CContactsListExt2, CContactsList>();
                contactsList.IsModify = false;
                m_contactsLists.Add(contactsList);
                this.SelectedList = contactsList;
                this.RaisePropertyChanged("DisplayAllContactsLists");
                this.RaisePropertyChanged("SelectedList");
                this.refreshContactsLists();

                this.refreshCaller();
            }
        }

        /// <summary>
        /// Removes SelectedList from the contact's memberships locally, before the server answers.
        /// It then sends the full remaining set of list guids, not just the removed one.
        /// </summary>
        private void onRemoveContactFromList(CContactExt contact)
        {
            contact.PersonalInfos.ContactsListsGuids.Remove(this.SelectedList.Guid);
            ObservableCollection<String> contactsListsGuids = contact.PersonalInfos.ContactsListsGuids;
            // The post-increment compares the old count. For two removals in a row, the first sees
            // 0 and attaches the handler, and the second sees 1 and does not.
            if (m_pendingSetPersonContactsLists++ == 0)
            {
                CWebServicesManager.Instance.User.Client.TWS_SetPersonContactsListsCompleted += onSetPersonContactsListsCompleted;
            }
            CWebServicesManager.Instance.User.Client.TWS_SetPersonContactsListsAsync(ViewModelLocator.Instance.Datas.Token.Guid, contactsListsGuids, contact.PersonGuid);
        }

        private void onAddContactInList(CContactExt contact)
        {
            // The Contains check keeps the guid from being added twice when the contact is already
            // in the list. The call below is still sent in that case.
            if (!contact.PersonalInfos.ContactsListsGuids.Contains(this.SelectedList.Guid))
            {
                contact.PersonalInfos.ContactsListsGuids.Add(this.SelectedList.Guid);
            }

            ObservableCollection<String> contactsListsGuids = contact.PersonalInfos.ContactsListsGuids;
            // The handler is attached once while calls are pending and detached when the last
            // one completes, so it runs once per call.
            if (m_pendingSetPersonContactsLists++ == 0)
            {
                CWebServicesManager.Instance.User.Client.TWS_SetPersonContactsListsCompleted += onSetPersonContactsListsCompleted;
            }
            CWebServicesManager.Instance.User.Client.TWS_SetPersonContactsListsAsync(ViewModelLocator.Instance.Datas.Token.Guid, contactsListsGuids, contact.PersonGuid);
        }

        /// <summary>
        /// Counts the TWS_SetPersonContactsListsAsync calls started by onAddContactInList and
        /// onRemoveContactFromList that have not completed yet. It is 0 whenever the completion
        /// handler is detached.
        /// </summary>
        private int m_pendingSetPersonContactsLists = 0;

        /// <summary>
        /// Decrements before checking the error, so failed calls also balance the counter. With 2
        /// calls pending, the first completion goes 2→1 and stays attached, and the second goes 1→0
        /// and detaches.
        /// </summary>
        private void onSetPersonContactsListsCompleted(object sender, TWS_SetPersonContactsListsCompletedEventArgs e)
        {
            if (--m_pendingSetPersonContactsLists == 0)
            {
                CWebServicesManager.Instance.User.Client.TWS_SetPersonContactsListsCompleted -= onSetPersonContactsListsCompleted;
            }
            if (e.Error != null)
            {
                CLogger.Error(e.Error);
            }
            else if (!e.Cancelled && e.Result != null)
            {
                // Matches the contact by PersonGuid. A person not yet shown is added as a copy of
                // the server result. Otherwise only PersonalInfos is replaced in place.
                CContactExt contactInUI = (CContactExt)this.DisplayContacts.FirstOrDefault(u => u.PersonGuid == e.Result.PersonGuid);
                if (contactInUI == null)
                {
                    this.DisplayContacts.Add(e.Result.CopyObject<CContactExt, CContact>());
                }
                else
                {
                    contactInUI.PersonalInfos = e.Result.PersonalInfos;
                    // A contact with no list left is taken off the display only if it has
                    // DirectoryInfos. A contact without DirectoryInfos stays shown even with zero
                    // lists.
                    if (contactInUI.PersonalInfos.ContactsListsGuids.Count == 0 && contactInUI.DirectoryInfos != null)
                    {
                        this.DisplayContacts.Remove(contactInUI);
                    }
                }

                // Flags are cleared while SelectedContacts still refers to the contacts, then the
                // selection is dropped. The cache is cleared before the contacts and the caller
                // are refreshed.
                this.SelectedContacts.ForEach(u => u.IsSelected = false);
                this.SelectedContacts = null;
                CInitContactsManager.ClearCache();
                this.refreshContacts();

                this.refreshCaller();
            }
        }

        public RelayCommand<CContactExt> Command_CreateNewContact
        {
            get;
            private set;
        }

        public RelayCommand Command_CheckEditContact
        {
            get;
            private set;
        }

        public RelayCommand<CContactExt> Command_EditContact
        {
            get;
            private set;
        }

        public RelayCommand Command_SaveContact
        {
            get;
            private set;
        }

        public RelayCommand Command_CancelEditContact
        {
            get;
            private set;
        }

        public RelayCommand Command_CheckDeleteContact
        {
            get;
            private set;
        }

        public RelayCommand<CContactExt> Command_DeleteContact
        {
            get;
            private set;
        }

        public RelayCommand<string> Command_AddContactInfo
        {
            get;
            private set;
        }

        public RelayCommand<CContactInfo> Command_DeleteContactInfo
        {
            get;
            private set;
        }

        public RelayCommand<CContactInfoExt> Command_DeleteContactInfoExt
        {
            get;
            private set;
        }

        public RelayCommand<byte[]> Command_ChangePicture
        {
            get;
            private set;
        }

        public RelayCommand<CContactExt> Command_AddSelectedContact
        {
            get;
            private set;
        }

        public RelayCommand<CContactExt> Command_RemoveSelectedContact
        {
            get;
            private set;
        }

        public RelayCommand<bool> Command_SelectAll
        {
            get;
            private set;
        }

        public RelayCommand<CContactExt> Command_SetContactInPublicList
        {
            get;
            private set;
        }
        #endregion

        #region Méthodes
        /// <summary>
        /// Starts a blank contact in the current user's domain and picks its directory. The first
        /// choice is the TWS directory whose Guid equals SelectedList.Guid. Next comes the first
        /// CONF TWS directory, and last the first of FavoriteDirectories. It then clears all
        /// selection and opens the editor.
        /// </summary>
        private void onCreateNewContact(CContactExt newContact = null)
        {
            {
                // Raised first so that the editor's directory choices are re-read before the new
                // contact is shown.
                this.RaisePropertyChanged("FavoriteDirectories");

                this.EditingContact = new CContactExt()
                {
                    Lastname = string.Empty,
                    Firstname = string.Empty,
                    Company = string.Empty,
                    DomainGuid = ViewModelLocator.MyContact.DomainGuid,
                };

                // Creates DirectoryInfos if the constructor left it null, because the steps below
                // write DirectoryGuid into it.
                if (this.EditingContact.DirectoryInfos == null)
                {
                    this.EditingContact.DirectoryInfos = new TWS_Database.CDirectoryInfos();
                }

                // L'annuaire TWS de la liste courante sinon le premier annuaire CONF TWS
                CDirectory dir = m_directories.FirstOrDefault(u => u.ServerType == EDirectoryServerType.TWS && u.Guid == this.SelectedList.Guid);
                // Falls back when the current list is not a TWS directory, for example when
                // SelectedList is a contacts list rather than a directory.
                if (dir == null)
                {
                    dir = m_directories.FirstOrDefault(u => u.Type == TWS_Constants.EDirectoryType.CONF && u.ServerType == TWS_Constants.EDirectoryServerType.TWS);
                }

                if (dir != null)
                {
                    this.EditingContact.DirectoryInfos.DirectoryGuid = dir.Guid;
                }
                else
                {
                    this.EditingContact.DirectoryInfos.DirectoryGuid = this.FavoriteDirectories.First().Guid;
                }

                // From the optional template only the phone values are taken, one onAddContactInfo
                // call each with the "PHONES" kind. Its names and other fields are not used.
                if (newContact != null)
                {
                    foreach (CContactInfo ph in newContact.Phones)
                    {
                        this.onAddContactInfo("PHONES", ph.Value);
                    }
                }
                // Clears the list selection and the single selection, so no contact from the list
                // stays selected while the editor is open.
                this.onSelectAll(false);
                this.SelectedContacts = null;

                this.SelectedContact = null;
                this.DisplayEditorContact = true;
            }
        }

        /// <summary>
        /// The parameterless overload serves Command_CheckEditContact and passes a null person
        /// guid.
        /// </summary>
        private void onCheckEditContact()
        {
            this.onCheckEditContact(null);
        }

        /// <summary>
        /// Runs th_CheckEditContact on a new thread with personGuid as its start argument, so the
        /// command returns at once. The thread is a foreground thread by default.
        /// </summary>
        private void onCheckEditContact(string personGuid)
        {
            Thread th = new Thread(new ParameterizedThreadStart(this.th_CheckEditContact));
            th.Start(personGuid);
        }

        /// <summary>
        /// Opens the editor on a recursive copy when canEditPerson allows it, so the displayed
        /// contact object is not changed by edits. Otherwise it builds a new contact in a TWS
        /// directory from the name, company and picture. Any exception is logged, and the editor
        /// stays closed.
        /// </summary>
        private void onEditContact(CContactExt editContact)
        {
            try
            {
                {
                    this.RaisePropertyChanged("FavoriteDirectories");

                    bool canEdit = this.canEditPerson(editContact);

                    CContactExt contact = null;
                    if (canEdit)
                    {
                        contact = editContact.CopyRecursive<CContactExt, CContactExt>();
                    }
                    else
                    {
                        contact = new CContactExt();

                        contact.Lastname = editContact.Lastname;
                        contact.Firstname = editContact.Firstname;
                        contact.Company = editContact.Company;
                        contact.DomainGuid = ViewModelLocator.MyContact.DomainGuid;
                        contact.Picture = editContact.Picture;

                        List<CDirectory> userDirs = m_directories.Where(u => editContact.MergedInfos.DirectoriesGuids.Contains(u.Guid)).ToList();
                        // GroupBy keeps the order in which keys first appear. So group[0].Key is
                        // the Type of the first directory in m_directories that holds the contact.
                        // If none holds it, CONF is used.
                        var group = userDirs.GroupBy(u => u.Type).ToList();
                        EDirectoryType type = EDirectoryType.CONF;
                        if (group.Count() > 0)
                        {
                            type = group[0].Key;
                        }

                        // Falls back to any TWS directory when none has the chosen type. If there
                        // is none, DirectoryGuid is left unset.
                        CDirectory dir = m_directories.FirstOrDefault(u => u.Type == type && u.ServerType == TWS_Constants.EDirectoryServerType.TWS);
                        if (dir == null)
                        {
                            dir = m_directories.FirstOrDefault(u => u.ServerType == TWS_Constants.EDirectoryServerType.TWS);
                        }

                        contact.DirectoryInfos = new CDirectoryInfos();
                        if (dir != null)
                        {
                            contact.DirectoryInfos.DirectoryGuid = dir.Guid;
                        }
                        // Links the new entry to the original person, using the contact's Guid
                        // when it has no PersonGuid.
                        contact.PersonGuid = editContact.PersonGuid != null ? editContact.PersonGuid : editContact.Guid;
                    }

                    // Numéros vides
                    if (contact.Phones == null)
                    {
                        contact.Phones = new ObservableCollection<CContactInfo>();
                    }

                    // Emails vides
                    if (contact.Emails == null)
                    {
                        contact.Emails = new ObservableCollection<CContactInfo>();
                    }

                    // Customs vides
                    if (contact.Customs == null)
                    {
                        contact.Customs = new ObservableCollection<CContactInfo>();
                    }

                    // Urls vides
                    if (contact.Urls == null)
                    {
                        contact.Urls = new ObservableCollection<CContactInfo>();
                    }

                    //Addresses vides
                    if (contact.Addresses == null)
                    {
                        contact.Addresses = new ObservableCollection<CContactInfo>();
                    }

                    // Every phone key must contain one of these words. Otherwise First throws, and
                    // the catch below logs the error without opening the editor.
                    var trans = new[] { "work", "mobile", "home", "standard", "assistant" };

                    Dictionary<string, string> origin = new Dictionary<string, string>();
                    foreach (var phone in contact.PhonesExt)
                    {
                        string id = trans.First(u => phone.Key.Contains(u));
                        if (phone.Key.Contains(id))
                        {
                            // id + 0 concatenates to "work0", for example. The first "0" key of a
                            // kind becomes the key for all phones of that kind. Keys "mobile0",
                            // "mobile1", "work0" become "mobile0", "mobile0", "work0". The "0" key
                            // of a kind must come before its other keys, or the lookup below
                            // throws.
                            if (phone.Key.Contains(id + 0) && !origin.ContainsKey(id))
                            {
                                origin.Add(id, phone.Key);
                            }

                            phone.Key = origin[id];
                        }
                    }

                    this.EditingContact = contact;
                    this.RaisePropertyChanged("EditingContact");
                    this.DisplayEditorContact = true;

                    // The list menu actions are hidden while the editor is open, then updateMenu
                    // recomputes the menu.
                    this.DisplayModifyContact = false;
                    this.DisplayDeleteContact = false;
                    this.DisplayChooseList = false;
                    this.updateMenu();
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Returns true when any TWS directory is the contact's own directory or one of its merged
        /// directories. The &amp;&amp; operators bind tighter than ||, so a null DirectoryInfos or
        /// MergedInfos only skips that one test. Without TWS directories the result is false.
        /// </summary>
        private bool canEditPerson(CContactExt contact)
        {
            bool ret = false;

            IEnumerable<CDirectory> userDirs = m_directories.Where(u => u.ServerType == TWS_Constants.EDirectoryServerType.TWS);

            foreach (CDirectory dir in userDirs)
            {
                // The loop does not stop at the first match. Later directories can only set ret to
                // true again, so the result is the same.
                if (dir != null && contact.DirectoryInfos != null && dir.Guid == contact.DirectoryInfos.DirectoryGuid ||
                    (dir != null && contact.MergedInfos != null && contact.MergedInfos.DirectoriesGuids != null && contact.MergedInfos.DirectoriesGuids.Contains(dir.Guid)))
                {
                    ret = true;
                }
            }

            return ret;
        }
        #endregion
    }
}
