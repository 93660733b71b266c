/*
 * Keeps an editable working set of the user's contact lists, in which lists can be added, removed
 * and reordered, and then saves them through the web service. Loading awaits a list count and the
 * lists, then hands renumbered entries to the UI thread. Saving sends only named lists. Its
 * completion handler merges the returned lists into m_contactsLists and, only after that, issues
 * the delete request for removed lists, whose handler strips those lists from every contact. Other
 * helpers open a contact for editing from the directory, choosing between a read-only view, the
 * editor, or a selector.
 */
#region

using System;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows;
using TWS_Constants;
using TWS_Database;
using ZenvoTec.Enums;
using TWS_Logger;
using ZenvoTec.Models;
using GalaSoft.MvvmLight;
using ZenvoTec.Models.EntityLightModels;
using ZenvoTec.Utils;
using ZenvoTec.WebManager;
using BelmeRa;
using Microsoft.Runtime.CompilerServices;
#endregion

namespace ZenvoTec.ViewModels.CallerModels.Contacts
{
    public partial class ContactsViewModel : ViewModelBase
    {
        private static readonly object _lockRefreshContact = new object();

        public ObservableCollection<CContactsListExt2> ContactsListsToDelete
        {
            get
            {
                // Created on first read, so removals can be added before anything has been
                // assigned to the property.
                if(_contactsListsToDelete == null)
                    _contactsListsToDelete = new ObservableCollection<CContactsListExt2>();

                return _contactsListsToDelete;
            }
            set
            {
                _contactsListsToDelete = value;
                RaisePropertyChanged("ContactsListsToDelete");
            }
        }

        public RelayCommand Command_LoadListsManager { get; private set; }

        public RelayCommand Command_SaveListsToManage { get; private set; }

        public RelayCommand Command_CancelListsToManage { get; private set; }

        public RelayCommand Command_AddNewList { get; private set; }

        public RelayCommand<string> Command_RemoveList { get; private set; }

        public RelayCommand<string> Command_ListUp { get; private set; }

        public RelayCommand<string> Command_ListDown { get; private set; }

        /// <summary>
        /// The up and down commands have can-execute checks, so the first entry cannot move up and
        /// the last cannot move down; the swap handlers rely on this for their index arithmetic.
        /// </summary>
        private void initListsManager()
        {
            Command_LoadListsManager = new RelayCommand(onLoadListsManager);
            Command_SaveListsToManage = new RelayCommand(onSaveListsToManage);
            Command_AddNewList = new RelayCommand(onAddNewList);
            Command_RemoveList = new RelayCommand<string>(onRemoveList);
            Command_ListUp = new RelayCommand<string>(onListUp,canListUp);
            Command_ListDown = new RelayCommand<string>(onListDown, canListDown);
        }

        /// <summary>
        /// Sorts by the stored Position, then renumbers from 1 without gaps. For example, positions
        /// 3, 7 and 5 become 1, 2 and 3 in that order. Each entry comes from CTools.CopyRecursive
        /// and has IsModify cleared, so only later edits in the manager mark a list as changed.
        /// </summary>
        private ObservableCollection<CContactsListExt2> fillContactsListsToManage(ObservableCollection<CContactsListExt2> contactsLists)
        {
            var ordered = contactsLists.OrderBy(u => u.Position).ToObservableCollection();
            ObservableCollection<CContactsListExt2> ret = new ObservableCollection<CContactsListExt2>();
            var position = 1;
            foreach (CContactsListExt2 list in ordered)
            {
                CContactsListExt2 managedList = CTools.CopyRecursive<CContactsListExt2, CContactsListExt2>(list);
                managedList.Position = position++;
                managedList.IsModify = false;
                ret.Add(managedList);
            }

            return ret;
        }

        private void onLoadListsManager()
        {
            // The fill runs on a worker thread, so the property assignments below are dispatched
            // to the UI thread.
            Thread fillListsThread = new Thread(onFillContactsListsToManage);
            fillListsThread.Start();
        }

        /// <summary>
        /// Declared async void because it is a thread entry point; when the count is zero, no lists
        /// are fetched and only the empty-manager message is shown.
        /// </summary>
        private async void onFillContactsListsToManage()
        {
            var listsCount = await ViewModelLocator.Instance.Datas.getNumberOfContactsLists(true);
            if (listsCount > 0)
            {
                var lists = await ContactsStatics.GetContactsLists(false, true);
                Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    ContactsListsToManage = fillContactsListsToManage(lists);
                    DisplayMessageNoListInManager = false;
                });
            }
            else Deployment.Current.Dispatcher.BeginInvoke(() => DisplayMessageNoListInManager = true);
        }

        /// <summary>
        /// The new list goes at the end. The conditional yields Count + 1 in both branches: 1 when
        /// the set is empty, 5 when it holds 4. IsNew and IsModify are set, and the owner is the
        /// current user's contact Guid.
        /// </summary>
        private void onAddNewList()
        {
            try
            {
                var newlist = new CContactsListExt2
                {
                    Guid = Guid.NewGuid().ToString().ToLower(),
                    Position =
                        ContactsListsToManage.Count == 0 ? 1 : (ContactsListsToManage.Count + 1),
                    IsModify = true,
                    IsNew = true,
                    OwnerGuid =
                        ViewModelLocator.MyContact.Guid
                };
                // Builds a fresh collection and assigns it rather than adding in place, as the
                // other commands also do.
                var newCollect = new ObservableCollection<CContactsListExt2>(ContactsListsToManage);
                newCollect.Add(newlist);

                DisplayMessageNoListInManager = false;
                ContactsListsToManage = newCollect;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// The removed list is queued in ContactsListsToDelete and only deleted on the server after
        /// a successful save. Single throws unless exactly one entry has the given Guid.
        /// </summary>
        private void onRemoveList(string listGuid)
        {
            var newColl = new ObservableCollection<CContactsListExt2>(ContactsListsToManage);
            var list = ContactsListsToManage.Single(u => u.Guid == listGuid);
	        if (list != null)
	        {
                ContactsListsToDelete.Add(list);
                newColl.Remove(list);

                // Renumbers the remaining lists from 1 and marks all of them modified, so the next
                // save sends the new positions. Removing position 2 of 4 leaves positions 1, 2 and
                // 3.
                var position = 1;
                newColl.ForEach(s =>
                {
                    s.Position = position++;
                    s.IsModify = true;
                });

                DisplayMessageNoListInManager = newColl.Count == 0;
                ContactsListsToManage = newColl;
	        }
        }

        /// <summary>
        /// Swaps Position with the entry just above, marks both as modified, then re-sorts into a
        /// new collection. With positions 1, 2 and 3, moving index 2 up gives its entry position 2
        /// and the other position 3, so it ends at index 1. Index 0 would read index -1, which is
        /// why canListUp disables that case.
        /// </summary>
        private void onListUp(string listGuid)
        {
            var list = ContactsListsToManage.Single(u => u.Guid == listGuid);
            
            var i = ContactsListsToManage.IndexOf(list);
            var tempPos = ContactsListsToManage[i - 1].Position;
            ContactsListsToManage[i - 1].Position = ContactsListsToManage[i].Position;
            ContactsListsToManage[i - 1].IsModify = true;
            ContactsListsToManage[i].Position = tempPos;
            ContactsListsToManage[i].IsModify = true;
            ContactsListsToManage = ContactsListsToManage.OrderBy(u => u.Position).ToObservableCollection();
        }

        private bool canListUp(string listGuid)
        {
            // A null or empty Guid leaves the command enabled; only an entry found at index 0
            // disables it.
            if (!string.IsNullOrEmpty(listGuid))
            {
                var list = ContactsListsToManage.Single(u => u.Guid == listGuid);

                if (ContactsListsToManage != null && ContactsListsToManage.IndexOf(list) == 0)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Mirror of onListUp: swaps with the entry just below and re-sorts, which needs
        /// canListDown to rule out the last index.
        /// </summary>
        private void onListDown(string listGuid)
        {
            var list = ContactsListsToManage.Single(u => u.Guid == listGuid);
            var i = ContactsListsToManage.IndexOf(list);
            var tempPos = ContactsListsToManage[i + 1].Position;
            ContactsListsToManage[i + 1].Position = ContactsListsToManage[i].Position;
            ContactsListsToManage[i + 1].IsModify = true;
            ContactsListsToManage[i].Position = tempPos;
            ContactsListsToManage[i].IsModify = true;
            ContactsListsToManage = ContactsListsToManage.OrderBy(u => u.Position).ToObservableCollection();
        }

        private bool canListDown(string listGuid)
        {
            // Returns false only when the entry is last; a null or empty Guid keeps the command
            // enabled.
            if (!string.IsNullOrEmpty(listGuid))
            {
                var list = ContactsListsToManage.Single(u => u.Guid == listGuid);
                if (ContactsListsToManage.IndexOf(list) == ContactsListsToManage.Count - 1)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Lists with a blank or whitespace name are skipped, so an unnamed new list is never sent.
        /// Names are trimmed before sending.
        /// </summary>
        private void onSaveListsToManage()
        {
            var ret = new ObservableCollection<CContactsList>();
            var tt_lists = ContactsListsToManage.Where(u => !string.IsNullOrWhiteSpace(u.Name));
            foreach (CContactsListExt2 list in tt_lists)
            {
                // The working entries do not carry the current fold state, so IsFold is taken from
                // the stored list with the same Guid when there is one.
                var listext = ViewModelLocator.Instance.Datas.ContactsLists.SingleOrDefault(v => v.Guid == list.Guid);
                if (listext != null)
                    list.IsFold = listext.IsFold;
                CContactsList ctctls = CTools.CopyObject<CContactsList, CContactsListExt2>(list);
                ctctls.Name = ctctls.Name.Trim();
                ret.Add(ctctls);
            }

            // The handler is attached before the async call and detaches itself when the call
            // completes.
            CWebServicesManager.Instance.User.Client.TWS_SaveContactsListsCompleted += Client_TWS_SaveContactsListsCompleted;
            CWebServicesManager.Instance.User.Client.TWS_SaveContactsListsAsync(ViewModelLocator.Instance.Datas.Token.Guid, ret);
        }

        /// <summary>
        /// For each returned list, a Guid not yet in m_contactsLists is added as a new
        /// CContactsListExt2 copy; otherwise the returned values are copied into the existing entry
        /// with CopyInstanceRecursive. When Result is null, nothing is merged, deleted or
        /// refreshed.
        /// </summary>
        private void Client_TWS_SaveContactsListsCompleted(object sender, TWS_SaveContactsListsCompletedEventArgs e)
        {
            try
            {
                CWebServicesManager.Instance.User.Client.TWS_SaveContactsListsCompleted -= Client_TWS_SaveContactsListsCompleted;
                if (e.Result != null)
                {
                    foreach (CContactsList list in e.Result)
                    {
                        var ctctList =
                            m_contactsLists.FirstOrDefault(u => u.Guid == list.Guid);
                        if (ctctList == null)
                        {
                            var newlist = CTools.CopyObject<CContactsListExt2, CContactsList>(list);
                            m_contactsLists.Add(newlist);
                        }
                        else
                            ctctList =
                                ctctList.CopyInstanceRecursive(list);
                    }

                    // Deletion is chained after the save has completed, so the order is save
                    // first, then delete. The refreshes then happen in the delete handler instead
                    // of here.
                    if (ContactsListsToDelete.Count > 0)
                    {
                        var listGuids = ContactsListsToDelete.Select(u => u.Guid).ToObservableCollection();
                        CWebServicesManager.Instance.User.Client.TWS_DeleteContactsListsCompleted +=
                            Client_TWS_DeleteContactsListsCompleted;
                        CWebServicesManager.Instance.User.Client.TWS_DeleteContactsListsAsync(
                            ViewModelLocator.Instance.Datas.Token.Guid, listGuids);

                    }
                    else
                    {
                        refreshContactsLists();
                        refreshCaller();
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// The local removal runs only when the service reports Ok. Each deleted list is taken out
        /// of m_contactsLists, and both its Guid and its PublicIdentifier are removed from every
        /// contact's ContactsListsGuids.
        /// </summary>
        private void Client_TWS_DeleteContactsListsCompleted(object sender, TWS_DeleteContactsListsCompletedEventArgs e)
        {
            try
            {
                CWebServicesManager.Instance.User.Client.TWS_DeleteContactsListsCompleted -= Client_TWS_DeleteContactsListsCompleted;
                if (e.Result != null && e.Result.Ok)
                {
                    var lists = ContactsListsToDelete;
                    foreach (CContactsListExt2 list in lists)
                    {
                        var listToRemove = m_contactsLists.FirstOrDefault(u => u.Guid == list.Guid);

                        if (listToRemove != null)
                            m_contactsLists.Remove(listToRemove);

                        m_contacts.ForEach(u =>
                        {
                            if (u.PersonalInfos.ContactsListsGuids.Contains(list.Guid))
                                u.PersonalInfos.ContactsListsGuids.Remove(list.Guid);
                            if (u.PersonalInfos.ContactsListsGuids.Contains(list.PublicIdentifier))
                                u.PersonalInfos.ContactsListsGuids.Remove(list.PublicIdentifier);
                        });
                    }
                }

                // The contacts lists are refreshed whatever the delete result was. The caller is
                // refreshed only if at least one deleted list had IsInCaller set.
                refreshContactsLists();

                if (ContactsListsToDelete.Count(u => u.IsInCaller) > 0)
                    refreshCaller();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Looks up the person behind the passed contact. If a person is found, it is edited;
        /// otherwise a new contact is created from the passed one. Both paths go through the
        /// dispatcher.
        /// </summary>
        private async void onCheckEditContact(object obj)
        {
            CContactExt currentEditContact = await CInitContactsManager.GetPerson((obj as CContactExt).PersonGuid);

            if(currentEditContact != null)
                Deployment.Current.Dispatcher.BeginInvoke(() => onEditContact(currentEditContact));
            else
                Deployment.Current.Dispatcher.BeginInvoke(() => onCreateNewContact(obj as CContactExt));
        }

        /// <summary>
        /// Uses the parameter as a person Guid, or falls back to the selected contact. A person
        /// that cannot be edited is shown alone in ListContactsToEdit. Otherwise one contact opens
        /// the editor directly and several open a selector. When the person can be edited but has
        /// no contacts, nothing is shown.
        /// </summary>
        private async void onEditContactFromDirectory(object parameter)
        {
            try
            {
                var personGuid = parameter != null ? (string)parameter : SelectedContact.PersonGuid;
                CContactExt currentContact = await CInitContactsManager.GetPerson(personGuid);
                ObservableCollection<CContactExt> contacts = await CInitContactsManager.GetContactsByPerson(personGuid);
                var canEdit = canEditPerson(currentContact);

                if (!canEdit)
                {
                    Deployment.Current.Dispatcher.BeginInvoke(() =>
                                {
                                    ListContactsToEdit = new ObservableCollection<CContactExt>();
                                    ListContactsToEdit.Add(currentContact);
                                    DisplayEditContactFromDirectory = true;
                                }
                               );
                   
                }
                else if (contacts.Count == 1)
                {
                    Deployment.Current.Dispatcher.BeginInvoke(() =>onEditContact(contacts.FirstOrDefault()));
                }
                else if (contacts.Count > 1)
                {
                    Deployment.Current.Dispatcher.BeginInvoke(() =>
                                {
                                    makeContactsToEdit(contacts);
                                    DisplaySelectorEditingContact = true;
                                }
                               );
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Hides the loading indicator and the editor, then raises a change for
        /// DisplayMessageNoContact so that bindings read its value again.
        /// </summary>
        private void endLoading()
        {
            DisplayLoading = false;
            DisplayEditorContact = false;
            RaisePropertyChanged("DisplayMessageNoContact");
        }
    }
}
