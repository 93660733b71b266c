/*
 * Async handlers of the contacts view model that save, edit and delete contacts and rebuild the
 * collection of contact lists. Each one awaits CInitContactsManager or the web services manager
 * off the UI thread, then either clears the manager's cache and calls refreshContacts and
 * refreshCaller, or posts UI-bound work through Deployment.Current.Dispatcher.BeginInvoke. The
 * pending picture in m_editingPicture is shared state that a save uses and then resets. The save,
 * edit and list-refresh handlers catch and log exceptions through CLogger.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using TWS_Constants;
using TWS_Database;
using TWS_Localizing;
using TWS_Localizing.Languages;
using TWS_Logger;
using ZenvoTec.Entities;
using ZenvoTec.Utils;
using ZenvoTec.WebManager;

namespace ZenvoTec.ViewModels.CallerModels.Contacts
{
    public partial class ContactsViewModel : ViewModelBase
    {
        private async void onSaveContactAsync(object obj)
        {
            try
            {
                CContactExt contact = obj as CContactExt;
                // The contact returned by SaveContact replaces the argument, and its Guid is used
                // for the picture upload, so the save must finish first.
                contact = await CInitContactsManager.SaveContact(contact);
                if (this.m_editingPicture != null)
                {
                    string picture = await CInitContactsManager.SetContactPicture(contact.Guid, this.m_editingPicture);
                    contact.DisplayPicture = picture;
                    // Resetting the pending picture keeps a later save from uploading it again.
                    this.m_editingPicture = null;
                }
                // The cache is cleared before both refresh calls.
                CInitContactsManager.ClearCache();
                this.refreshContacts(contact.PersonGuid);
                this.refreshCaller();
                // onContactSaved is queued to run on the UI thread.
                Deployment.Current.Dispatcher.BeginInvoke(new Action(this.onContactSaved));
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private async void onEditContactAsync()
        {
            try
            {
                // Loads every contact that shares the selected contact's PersonGuid.
                ObservableCollection<CContactExt> contacts = await CInitContactsManager.GetContactsByPerson(this.SelectedContact.PersonGuid);
                if (contacts.Count == 1)
                {
                    this.onEditContact(contacts[0]);
                }
                else
                {
                    // With several contacts, the edit list is built on the UI thread. For example,
                    // with three contacts of which two have CanModify set, the selector is shown.
                    // With exactly one modifiable contact, that contact is edited directly. With
                    // none, FirstOrDefault passes null to onEditContact.
                    Deployment.Current.Dispatcher.BeginInvoke(delegate
                    {
                        this.makeContactsToEdit(contacts);
                        if (this.ListContactsToEdit.Count((CContactExt u) => u.CanModify) > 1)
                        {
                            this.DisplaySelectorEditingContact = true;
                            return;
                        }
                        CContactExt contactToEdit = this.ListContactsToEdit.FirstOrDefault((CContactExt u) => u.CanModify);
                        this.onEditContact(contactToEdit);
                    });
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private async void onDeleteContactAsync(object obj)
        {
            // The argument's string form is used as the contact guid.
            string guid = obj.ToString();
            bool deleted = await CInitContactsManager.DeleteContacts(guid);
            // When the delete reports false, nothing is cleared or refreshed.
            if (deleted)
            {
                CInitContactsManager.ClearCache();
                this.refreshContacts(this.SelectedContact.PersonGuid);
                this.refreshCaller();
            }
        }

        private async void refreshContactsLists()
        {
            try
            {
                // The thread culture is set from the options before any localized names are looked
                // up below.
                Thread.CurrentThread.CurrentCulture = new CultureInfo(COptions.Instance.Culture);
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(COptions.Instance.Culture);
                CContactsListExt2 currentList = this.SelectedList;
                ObservableCollection<CContactsListExt2> contactslists = new ObservableCollection<CContactsListExt2>();
                // The all-contacts entry always comes first, followed by the user's directories of
                // type ContactsList.
                contactslists.Add(this.m_allContactsList);
                this.m_directories = await CWebServicesManager.Instance.User.SELDAREX_GetMyDirectories(ViewModelLocator.Instance.Datas.Token.Guid);
                foreach (CDirectory directory in this.m_directories.Where((CDirectory u) => u.ServerType == EDirectoryServerType.ContactsList))
                {
                    CContactsListExt2 list = new CContactsListExt2
                    {
                        Guid = directory.Guid,
                        Name = directory.Name
                    };
                    // A bracketed name such as "[Key]" has every bracket removed, giving "Key",
                    // and the result is looked up through LangHelper.GetString.
                    if (list.Name.StartsWith("["))
                    {
                        list.Name = list.Name.Replace("[", "");
                        list.Name = list.Name.Replace("]", "");
                        list.Name = LangHelper.GetString(list.Name);
                    }
                    contactslists.Add(list);
                    // The translated name is also written back into the stored directory in
                    // m_directories.
                    directory.Name = list.Name;
                }
                ObservableCollection<CContactsListExt2> myLists = await CInitContactsManager.GetAllContactsLists();
                if (myLists.Count() > 0)
                {
                    // A header entry with IsActive false and no Guid comes before the user's own
                    // lists. Those lists are sorted case-insensitively, and any with an empty name
                    // are dropped.
                    contactslists.Add(new CContactsListExt2
                    {
                        Name = Language.MyLists,
                        IsActive = false
                    });
                    contactslists.AddRange(myLists.Where((CContactsListExt2 u) => !string.IsNullOrEmpty(u.Name)).OrderBy((CContactsListExt2 u) => u.Name.ToLower()));
                }
                ObservableCollection<CContactsListExt2> publicLists = await CInitContactsManager.GetPublicContactsLists();
                if (publicLists.Count > 0)
                {
                    string[] guids = contactslists.Where((CContactsListExt2 u) => !string.IsNullOrEmpty(u.Guid)).Select((CContactsListExt2 u) => u.Guid).ToArray();
                    string[] publicIdentifier = contactslists.Where((CContactsListExt2 u) => !string.IsNullOrEmpty(u.PublicIdentifier)).Select((CContactsListExt2 u) => u.PublicIdentifier).ToArray();
                    // A public list is kept only when its Guid matches neither the Guid nor the
                    // PublicIdentifier of any entry already collected, so lists that are already
                    // shown are not added twice.
                    ObservableCollection<CContactsListExt2> otherPublicLists = publicLists.Where((CContactsListExt2 u) => !guids.Contains(u.Guid) && !publicIdentifier.Contains(u.Guid)).ToObservableCollection<CContactsListExt2>();
                    if (otherPublicLists.Count > 0)
                    {
                        contactslists.Add(new CContactsListExt2
                        {
                            Name = Language.ListsPublics,
                            IsActive = false
                        });
                        // Unlike the user's own lists, public lists with whitespace-only names are
                        // also dropped here.
                        contactslists.AddRange(otherPublicLists.Where((CContactsListExt2 u) => !string.IsNullOrWhiteSpace(u.Name)).OrderBy((CContactsListExt2 u) => u.Name.ToLower()));
                    }
                }
                contactslists.ForEach(delegate(CContactsListExt2 u)
                {
                    // Each entry that has a PublicIdentifier takes its owner names from the public
                    // list whose Guid equals that identifier.
                    CContactsListExt2 publicList = publicLists.FirstOrDefault((CContactsListExt2 v) => v.Guid == u.PublicIdentifier && !string.IsNullOrEmpty(u.PublicIdentifier));
                    if (publicList != null)
                    {
                        u.OwnerFirstname = publicList.OwnerFirstname;
                        u.OwnerLastname = publicList.OwnerLastname;
                    }
                });
                Deployment.Current.Dispatcher.BeginInvoke(delegate
                {
                    this.DisplayAllContactsLists = contactslists;
                    // The previous selection is found again by Guid in the new collection. When it
                    // is gone, the all-contacts entry is selected instead.
                    currentList = contactslists.FirstOrDefault((CContactsListExt2 u) => u.Guid == currentList.Guid);
                    if (currentList != null)
                    {
                        this.SelectedList = currentList;
                    }
                    else
                    {
                        this.SelectedList = this.m_allContactsList;
                    }
                    // Loading is hidden, and dependent properties are re-notified once the lists
                    // are in place.
                    this.DisplayLoading = false;
                    this.RaisePropertyChanged("DisplayCreateContact");
                    this.RaisePropertyChanged("FavoriteDirectories");
                });
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
    }
}
