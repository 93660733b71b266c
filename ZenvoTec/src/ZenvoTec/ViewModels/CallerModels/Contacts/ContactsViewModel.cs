/*
 * Holds the state of a contacts manager window for WPF binding: the chosen contacts list, the
 * chosen contact or multi-selection, search text and results, and the flags that show or hide
 * parts of the view. Choosing a list clears the search and calls refreshContacts. Choosing a
 * contact resets every action flag and list mark, then either adds the contact to an existing
 * multi-selection or opens its details and marks the lists it belongs to. A contact sent through
 * the messenger is handled at once on a new thread when the view model is initialised, and is
 * otherwise kept in m_PersonTamponToEditLater. Closing the window runs Cleanup, which empties and
 * nulls the collections so their lazy getters start again from empty.
 */
using GalaSoft.MvvmLight;
using System;
using System.Linq;
using System.Windows;
using System.Collections.ObjectModel;
using TWS_Constants;
using System.Windows.Threading;
using TWS_Localizing.Languages;
using System.Threading;
using System.ServiceModel;
using System.Windows.Controls;
using accesmanager;
using ZenvoTec.Utils;
using LANGUES;
using GalaSoft.MvvmLight.Command;
using TWS_Logger;
using GalaSoft.MvvmLight.Messaging;
using ZenvoTec.Windows.Enumeration;
using TWS_Database;
using TWS_Database.DatabaseServices;
using ZenvoTec.Managers.ContactsExtensions;
using System.ComponentModel.Composition;
using Microsoft.Practices.ServiceLocation;
using Models;

namespace ZenvoTec.ViewModels.CallerModels.Contacts
{
	public partial class ContactsViewModel : ViewModelBase
	{
		#region Variables
		object m_parameter = null;
		/// <summary>
		/// Stays false until set elsewhere; ReceiveParameter reads it to choose between handling a
		/// contact now and keeping it for later, and onCloseContactsManager sets it back to false.
		/// </summary>
		bool m_initialised = false;
		
		/// <summary>
		/// The four pseudo-lists are replaced with new objects by onChangedLanguage, each with a
		/// fixed Guid; m_allContactsList is also the fallback that the SelectedList getter returns.
		/// </summary>
		CContactsListExt2 m_allContactsList;
		CContactsListExt2 m_privateContactsList;
		CContactsListExt2 m_publicContactsList;
		CContactsListExt2 m_gtalkContactsList;
		/// <summary>
		/// The SelectedContact setter clears IsSelected and IsModify on every list here, then marks
		/// the lists named in the chosen contact's ContactsListsGuids.
		/// </summary>
		ObservableCollection<CContactsListExt2> m_contactsLists = new ObservableCollection<CContactsListExt2>();
		/// <summary>
		/// Source for FavoriteDirectories and m_gtalkDirectory, and checked by the SelectedContact
		/// setter to decide whether delete is offered.
		/// </summary>
		ObservableCollection<CDirectory> m_directories = new ObservableCollection<CDirectory>();

		ObservableCollection<CContactExt> m_contacts = new ObservableCollection<CContactExt>();
		ObservableCollection<CContactExt> m_allMyPrivateContacts = new ObservableCollection<CContactExt>();

		byte[] m_editingPicture = null;
		string[] m_ignoreListToSearch;
		/// <summary>
		/// A contact received by ReceiveParameter before m_initialised is true; a later message
		/// replaces an earlier one.
		/// </summary>
		CContactExt m_PersonTamponToEditLater = null;
		#endregion
		#region Properties
		#region To Manage View
		bool _displaySearchMessageManyResult = false;
		bool _displaySearchMessageNoResult = false;

		bool _displayModifyContact = false;
		bool _displayAddContact = false;
		bool _displayDeleteContact = false;
		bool _displayCopyContactButton = false;
		bool _displayMessageNoListInManager = false;
		bool _displayChooseList = false;
		bool _displaySubscribeToList = false;
		bool _displayUnsubscribeToList = false;
		bool _displaySearchResult = false;
		bool _displaySelectedContactInformations = false;
		bool _displayEditorContact = false;
		bool _isSelectAll = false;
		CContactsListExt2 _selectedList;
		ObservableCollection<CContactsListExt2> _displayAllContactsLists;
		ObservableCollection<CContactsListExt2> _displayContactsListsToManage;
		ObservableCollection<CContactsListExt2> _displayMyContactsLists;
		ObservableCollection<CContactsListExt2> _myNewContactsLists;
		ObservableCollection<IDisplayContacts> _displayContacts;
		ObservableCollection<CContactExt> _selectedContacts;
		ObservableCollection<CContactExt> _foundContacts;
		CContactExt _selectedContact;
		CContactExt _editingContact;
		bool _displaySelectorEditingContact = false;
		bool _displayEditContactFromDirectory = false;
		ObservableCollection<CContactExt> _listContactsToEdit;
        private string _searchValue = string.Empty;
        private bool _displayLoading = true;
        DispatcherTimer timer;
        bool _displayMessageNoListInSelector = false;

		/// <summary>
		/// Each read builds a new collection from m_directories filtered to FAVORITE, so a caller
		/// gets a snapshot that later changes to m_directories do not reach.
		/// </summary>
		public ObservableCollection<CDirectory> FavoriteDirectories { get { return this.m_favoriteDirectories; } }
		ObservableCollection<CDirectory> m_favoriteDirectories { get { return new ObservableCollection<CDirectory>(this.m_directories.Where(u => u.ServerType == EDirectoryServerType.FAVORITE)); } }
		/// <summary>
		/// First directory of type GTALK, or null when m_directories has none.
		/// </summary>
		CDirectory m_gtalkDirectory { get { return this.m_directories.FirstOrDefault(u => u.ServerType == EDirectoryServerType.GTALK); } }
		public bool DisplayMessageNoContact
        {
			get
			{
				// True only when both the displayed contacts and the search results are empty.
				if (DisplayContacts.Count == 0 && FoundContacts.Count == 0)
					return true;
				return false;
			}
		}
		public string SearchValue
		{
			get { return _searchValue; }
			set
			{
                _searchValue = value;
                // setSearch runs with the new text already stored and before the change is
                // announced.
                setSearch();
                RaisePropertyChanged("SearchValue");
            }
		}
		public bool DisplaySearchMessageManyResult
		{
			get { return _displaySearchMessageManyResult; }
			set
			{
				_displaySearchMessageManyResult = value;
				RaisePropertyChanged("DisplaySearchMessageManyResult");
			}
		}
		public bool DisplaySearchMessageNoResult
		{
			get { return _displaySearchMessageNoResult; }
			set
			{
				_displaySearchMessageNoResult = value;
				RaisePropertyChanged("DisplaySearchMessageNoResult");
			}
		}
		public bool DisplayLoading
		{
			get { return _displayLoading; }
			set
			{
				_displayLoading = value;
				RaisePropertyChanged("DisplayLoading");
			}
		}
		public CContactsListExt2 SelectedList
		{
			get
			{
				// Before onChangedLanguage has built m_allContactsList this fallback is null, so
				// the getter can still return null.
				if (_selectedList == null)
					_selectedList = m_allContactsList;
				return _selectedList;
			}
			set
			{
				// The search is cleared through the field, so setSearch is not called here and
				// only the change notification goes out.
				_searchValue = string.Empty;
				RaisePropertyChanged("SearchValue");
				_selectedList = value;
				if (_selectedList != null)
				{
					// The Guid of the current contact is taken before the refresh so
					// refreshContacts gets it along with the new list.
					string selectedContactGuid = this.SelectedContact != null ? this.SelectedContact.PersonGuid : null;
					refreshContacts(selectedContactGuid);
					RaisePropertyChanged("SelectedList");
					// Subscribing is offered only for a list that is public and not the user's
					// own.
					if (_selectedList.IsNotMine && _selectedList.IsPublic)
						DisplaySubscribeToList = true;
					else
						DisplaySubscribeToList = false;
				}
				// Runs even when the new value is null, in which case the list is cleared without
				// a refresh.
				updateMenu();
			}
		}
		public ObservableCollection<CContactsListExt2> DisplayAllContactsLists
		{
			get
			{
				if (_displayAllContactsLists == null)
					_displayAllContactsLists = new ObservableCollection<CContactsListExt2>();
				return _displayAllContactsLists;
			}
			set
			{
				_displayAllContactsLists = value;
				RaisePropertyChanged("DisplayAllContactsLists");
			}
		}
		public ObservableCollection<CContactsListExt2> DisplayContactsListsToManage
		{
			get { return _displayContactsListsToManage; }
			set
			{
				_displayContactsListsToManage = value;
				RaisePropertyChanged("DisplayContactsListsToManage");
			}
		}
		public ObservableCollection<CContactsListExt2> DisplayMyContactsLists
		{
			get { return _displayMyContactsLists; }
			set
			{
				_displayMyContactsLists = value;
				RaisePropertyChanged("DisplayMyContactsLists");
			}
		}

		public ObservableCollection<CContactsListExt2> MyNewContactsLists
		{
			get
			{
				if (_myNewContactsLists == null)
					_myNewContactsLists = new ObservableCollection<CContactsListExt2>();
				return _myNewContactsLists;
			}
			set
			{
				_myNewContactsLists = value;
			}
		}
		public bool DisplayMessageNoListInManager
		{
			get { return _displayMessageNoListInManager; }
			set
			{
				_displayMessageNoListInManager = value;
				RaisePropertyChanged("DisplayMessageNoListInManager");
			}
		}
		/// <summary>
		/// Created empty on first read; the setter raises no change notification.
		/// </summary>
		public ObservableCollection<IDisplayContacts> DisplayContacts
		{
			get
			{
				if (_displayContacts == null)
					_displayContacts = new ObservableCollection<IDisplayContacts>();
				return _displayContacts;
			}
			set
			{
				_displayContacts = value;
			}
		}
		public ObservableCollection<CContactExt> SelectedContacts
		{
			get
			{
				if (_selectedContacts == null)
					_selectedContacts = new ObservableCollection<CContactExt>();
				return _selectedContacts;
			}
			set
			{
				_selectedContacts = value;
				// DisplayMultiSelectedContacts depends on this collection's count, so it is
				// announced along with it.
				RaisePropertyChanged("DisplayMultiSelectedContacts");
				RaisePropertyChanged("SelectedContacts");
			}
		}
		public ObservableCollection<CContactExt> FoundContacts
		{
			get
			{
				if (_foundContacts == null)
					_foundContacts = new ObservableCollection<CContactExt>();
				return _foundContacts;
			}
			set
			{
				_foundContacts = value;
			}
		}
		public CContactExt SelectedContact
		{
			get { return _selectedContact; }
			set
			{
				// Every run starts from a blank state: the field is nulled, all action flags are
				// false and no list is marked, whatever the new value is.
				_selectedContact = null;
				DisplayChooseList = false;
				DisplayModifyContact = false;
				DisplayDeleteContact = false;
				DisplayEditorContact = false;
				DisplaySelectedContactInformations = false;
				DisplayCopyContactButton = false;
				m_contactsLists.ForEach(u =>
				{
					u.IsSelected = false;
					u.IsModify = false;
				});
				RaisePropertyChanged("SelectedContact");
				// A non-null contact joins the multi-selection when one already exists. For
				// example, with two contacts selected by CTRL + A, choosing a third calls
				// onAddSelectedContact; with none selected, the same choice opens its details.
				bool addToMultiSelection = this.SelectedContacts.Count > 0 && value != null;
				if (addToMultiSelection)
				{
					// Multi selected / CTRL + A


					_selectedContact = value;
					_selectedContact.IsSelected = true;
					onAddSelectedContact(value);
				}
				else if (value != null)
				{
					// Detail

					// Contact selected

					_selectedContact = value;
					DisplaySelectedContactInformations = true;
					// Guids with no matching list are skipped; SingleOrDefault throws if two lists
					// in m_contactsLists share a Guid.
					foreach (string contactsListGuid in SelectedContact.PersonalInfos.ContactsListsGuids)
					{
						var list = m_contactsLists.SingleOrDefault(u => u.Guid == contactsListGuid);
						if (list != null)
						{
							list.IsSelected = true;
							list.IsModify = false;
						}
					}
					// A deferred query over m_directories, evaluated again by the foreach and by
					// Any below.
					var favoritesDirectories = m_directories.Where(u => u.ServerType == EDirectoryServerType.FAVORITE);
					foreach (var directory in favoritesDirectories)
					{
						// && binds tighter than ||, so delete is offered when the contact's own
						// DirectoryGuid or any of its merged DirectoriesGuids matches a favourite
						// directory.
						if (directory != null && directory.Guid == _selectedContact.DirectoryInfos.DirectoryGuid ||
							directory != null && _selectedContact.MergedInfos != null && _selectedContact.MergedInfos.DirectoriesGuids != null && _selectedContact.MergedInfos.DirectoriesGuids.Contains(directory.Guid))
						{
							DisplayDeleteContact = true;
							break;
						}
					}
					// The Any test only checks that at least one favourite directory exists, since
					// the query is already filtered; Modify also needs IsAuthorizeContactFavorite.
					if (favoritesDirectories.Any(u => u.ServerType == EDirectoryServerType.FAVORITE) && ViewModelLocator.Authorisation.IsAuthorizeContactFavorite)
						DisplayModifyContact = true;


					DisplayChooseList = true;
					RaisePropertyChanged("SelectedContact");
				}
				// A non-null value that opens the details ends with the multi-selection emptied and
				// the IsSelected flag of every contact in m_contacts cleared.
				if (_selectedContact != null && !addToMultiSelection)
				{
					// Deselect all Multi selected contacts

					RaisePropertyChanged("SelectedContacts");
					m_contacts.ForEach(u =>
					{
						u.IsSelected = false;
					});
					SelectedContacts.ForEach(u =>
					{
						u.IsSelected = false;
					});
					SelectedContacts.Clear();
					RaisePropertyChanged("SelectedContacts");
				}
				// These derived flags are announced at the end of every branch, including when the
				// contact was cleared to null.
				RaisePropertyChanged("DisplaySelectorLists");
				RaisePropertyChanged("DisplayCreateConference");
				RaisePropertyChanged("DisplayPhonesInformations");
				RaisePropertyChanged("DisplayInternetInformations");
				RaisePropertyChanged("DisplayCustomsInformations");
				RaisePropertyChanged("DisplayMultiSelectedContacts");
				updateMenu();
			}
		}
		public CContactExt EditingContact
		{
			get { return _editingContact; }
			set
			{
				_editingContact = value;
				RaisePropertyChanged("EditingContact");
			}
		}
		public bool DisplaySearchResult
		{
			get { return _displaySearchResult; }
			set
			{
				_displaySearchResult = value;
                RaisePropertyChanged("DisplaySearchResult");
            }
		}
		public bool DisplaySelectedContactInformations
		{
			get { return _displaySelectedContactInformations; }
			set { _displaySelectedContactInformations = value; RaisePropertyChanged("DisplaySelectedContactInformations"); }
		}
		public bool DisplayEditorContact
		{
			get { return _displayEditorContact; }
			set
			{
				_displayEditorContact = value;
				// The editor and the details panel are shown in turn: opening one hides the other.
				DisplaySelectedContactInformations = !_displayEditorContact;
				RaisePropertyChanged("DisplayEditorContact");
			}
		}
		

		public bool DisplayMultiSelectedContacts
		{
			get
			{
				return SelectedContacts.Count == 0 ? false : true;
			}
		}
		public bool IsSelectAll
		{
			get { return _isSelectAll; }
			set
			{
				_isSelectAll = value;
				RaisePropertyChanged("IsSelectAll");
			}
		}
		#endregion

		#region Detail contact
		public bool DisplayPhonesInformations
		{
			// False when no contact is chosen, when Phones is null or when it is empty.
			get { return this.SelectedContact != null && this.SelectedContact.Phones != null && this.SelectedContact.Phones.Count > 0; }
		}
		public bool DisplayInternetInformations
		{
            get
            {
				if (this.SelectedContact != null)
				{
					// A null collection counts as zero; for example 0 e-mails and 1 URL gives a
					// count of 1, so the flag is true.
					var mails = this.SelectedContact.Emails != null ? this.SelectedContact.Emails.Count : 0;
					var urls = this.SelectedContact.Urls != null ? this.SelectedContact.Urls.Count : 0;
					var count = mails + urls;
					return count > 0;
				}
				return false;
			}
		}
		#endregion

		#region SelectableList
		ObservableCollection<CContactExt> _selectedContactForSeletectorLists;
		ObservableCollection<CContactsListExt2> _selectableLists;
		#endregion
		#region NewSelectableLists
		ObservableCollection<CContactsListExt2> _newSelectableLists;
		#endregion
		#region ContactsListManager
		bool _hasError = false;
		ObservableCollection<CContactsListExt2> _contactsListsToManage;
		ObservableCollection<CContactsListExt2> _contactsListsToDelete;
		#endregion
		#endregion
		#region Constructeur
		/// <summary>
		/// Steps run in this order, each logged just before it runs: clear the contacts cache, then
		/// initSearch, initCommands, initSelectionLists and initListsManager.
		/// </summary>
		public ContactsViewModel() : base()
		{
			CLogger.Info("ClearCache");
			CInitContactsManager.ClearCache();

			CLogger.Info("initSearch");
			initSearch();

			CLogger.Info("initCommands");
			initCommands();

			CLogger.Info("initSelectionLists");
			initSelectionLists();

			CLogger.Info("initListsManager");
			initListsManager();
		}
		#endregion


		#region ContactsManagerComponent

		System.Threading.AutoResetEvent m_waitingNextContact = new AutoResetEvent(false);
		ObservableCollection<CContactExt> m_contactsToTreat = new ObservableCollection<CContactExt>();
		public void ReceiveParameter(NotificationMessage<ParametersWindowArgs> e)
		{
			// Ignores messages for other windows and any parameter that is not a CContactExt.
			if (e.Content.WindowType == EWindow.CONTACTS_MANAGER && e.Content.Parameter != null && e.Content.Parameter is CContactExt)
			{
				if (m_initialised)
				{
					// The contact is handled on a new thread, so ReceiveParameter returns without
					// waiting for the search.
					Thread th = new Thread(new ParameterizedThreadStart(th_receiverParameter));
					th.Start(e.Content.Parameter);
				}
				else
				{
					m_PersonTamponToEditLater = e.Content.Parameter as CContactExt;
				}
			}
		}
		/// <summary>
		/// Puts the contact's full name in SearchValue, which runs setSearch, then looks in
		/// DisplayContacts for an entry with the same PersonGuid and makes the first match the
		/// selected contact; nothing is chosen when none matches.
		/// </summary>
		private async void th_receiverParameter(object obj)
		{
			CContactExt contact = obj as CContactExt;
			if (contact == null)
				return;
	
			this.SearchValue = contact.PersonalInfos.FullName;
			// Deferred query: it is evaluated once by Any and again by FirstOrDefault.
			var datasControl = from p in DisplayContacts
							   where (p as CContactExt) != null && (p as CContactExt).PersonGuid == contact.PersonGuid
							   select p;

			if (datasControl.Any())
			{
				this.SelectedContact = datasControl.FirstOrDefault() as CContactExt;
			}
		}
		public void onPresenceChangedEvent(object sender, Utils.CustomEventArgs.PresenceChangedEventArgs e)
		{
			string personGuid = e.PersonGuid;
			CPresenceInfo presence = e.Presence;
			// Entries are matched by PersonGuid and must be CContactExt; the matches are copied
			// into a new collection before SetPresence is applied to each one.
			var arrResult = (from u
							in this.DisplayContacts 
							where u.PersonGuid == personGuid
								&& u is CContactExt 
							select u).ToObservableCollection();

			arrResult.ForEach(u => (u as CContactExt).SetPresence(presence));
		}

		#endregion
		private void onCloseContactsManager(NotificationMessage e)
		{
			// Once reset, contacts sent by ReceiveParameter are kept for later instead of handled,
			// and the view shows loading again until state is rebuilt.
			m_initialised = false;
			DisplayLoading = true;
			Cleanup();
		}
		/// <summary>
		/// Resets fields directly, so no change notifications are raised, then disposes the
		/// contacts held in the display, selection and search collections before clearing and
		/// nulling them so the lazy getters recreate empty ones. It also unregisters the close
		/// message and the language and presence handlers. Any exception is logged and GC.Collect
		/// runs in every case.
		/// </summary>
		public override void Cleanup()
		{
			try
			{
				base.Cleanup();
               
				_displayEditorContact = false;
                _searchValue = string.Empty;
                _selectedList = null;
				_selectedContact = null;
				_editingContact = null;
				if (_displayAllContactsLists != null)
				{
					_displayAllContactsLists.Clear();
					_displayAllContactsLists = null;
				}
				if (_displayContactsListsToManage != null)
				{
					_displayContactsListsToManage.Clear();
					_displayContactsListsToManage = null;
				}
				if (_displayMyContactsLists != null)
				{
					_displayMyContactsLists.Clear();
					_displayMyContactsLists = null;
				}
				if (_myNewContactsLists != null)
				{
					_myNewContactsLists.Clear();
					_myNewContactsLists = null;
				}
				if (_displayContacts != null)
				{
					_displayContacts.ForEach(u => u.Dispose());
					_displayContacts.Clear();
					_displayContacts = null;
				}
				if (_selectedContacts != null)
				{
					_selectedContacts.ForEach(u => u.Dispose());
					_selectedContacts.Clear();
					_selectedContacts = null;
				}
				if (_foundContacts != null)
				{
					_foundContacts.ForEach(u => u.Dispose());
					_foundContacts.Clear();
					_foundContacts = null;
				}
				if (m_contactsLists != null)
					m_contactsLists.Clear();
				// Clears the same cache that the constructor clears first.
				CInitContactsManager.ClearCache();

				Messenger.Default.Unregister<GalaSoft.MvvmLight.Messaging.NotificationMessage>(this, "CloseContactsManager", onCloseContactsManager);

				TWS_Localizing.LangHelper.OnChangedLanguage -= onChangedLanguage;
				EventManager.CEventParser.OnPresenceChangedEvent -= onPresenceChangedEvent;
            }
			catch (Exception e) { CLogger.Error(e); }
			finally { GC.Collect(); }
		}
		
		#region ContactsBrowser

		/// <summary>
		/// Builds new pseudo-list objects with names in the current language, then calls
		/// refreshContactsLists. Older references, such as a _selectedList holding the earlier
		/// m_allContactsList, keep pointing at the replaced objects.
		/// </summary>
		public void onChangedLanguage(object sender, EventArgs e)
		{
			m_allContactsList = new CContactsListExt2() { Guid = "ALLCONTACTS", Name = Language.AllContacts };
			// The localized text has its {0} placeholder filled with the application name from
			// COptions.
			m_privateContactsList = new CContactsListExt2() { Guid = "PRIVATECONTACTS", Name = Language.MyTWSContacts.Replace("{0}", COptions.Instance.Application) };
			m_publicContactsList = new CContactsListExt2() { Guid = "PUBLICCONTACTS", Name = Language.ContactsPublics };
			m_gtalkContactsList = new CContactsListExt2() { Guid = "GTALK", Name = "Google talk" };
			// These Guids match the private, public and Google talk pseudo-lists built above;
			// ALLCONTACTS is not among them.
			m_ignoreListToSearch = new string[] { "PRIVATECONTACTS", "PUBLICCONTACTS", "GTALK" };
			refreshContactsLists();
		}

		AutoResetEvent newRequestEvent = new AutoResetEvent(false);
		AutoResetEvent searchRequestEvent = new AutoResetEvent(false);
		object searchLocker = new object();
		/// <summary>
		/// A DispatcherTimer ticks on the dispatcher thread; this one is set to 300 milliseconds.
		/// </summary>
		DispatcherTimer _mySearchTimer = new DispatcherTimer() { Interval = new TimeSpan(0, 0, 0, 0, 300) };

		#endregion

    }
}
