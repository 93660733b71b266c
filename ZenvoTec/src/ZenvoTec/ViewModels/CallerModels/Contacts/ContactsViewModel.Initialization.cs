/*
 * Loads the contacts of the selected list, then the lists shown in the selector and in the
 * manager. Each method awaits the contacts manager away from the UI and then posts its UI-bound
 * updates through the dispatcher. Methods are async void, so callers cannot await them. Only
 * Initialize catches and logs its exceptions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using TWS_Database;
using Telvirex.TWS.GenericClass;
using TWS_Localizing.Languages;
using TWS_Logger;
using ZenvoTec.Facades;
using TWS_Constants;
using ZenvoTec.Communicator;
using ZenvoTec.Utils;

namespace ZenvoTec.ViewModels.CallerModels.Contacts
{
    public partial class ContactsViewModel : GalaSoft.MvvmLight.ViewModelBase
    {
        /// <summary>
        /// The parameter may be one person guid to select, or an array of guids; any other
        /// enumerable type fails the cast and is logged.
        /// </summary>
        public async void Initialize(object parameter)
        {
            try
            {
                displayLoading(true);

                string personGuidSelected = null;
                string[] peopleSelected = null;
                if (parameter != null)
                {
                    if (parameter is string)
                    {
                        personGuidSelected = parameter.ToString();
                    }
                    else if (parameter is System.Collections.IEnumerable)
                    {
                        peopleSelected = (string[])parameter;
                    }
                }

                ObservableCollection<CContactExt> temp_contacts = null;
                // "ALLCONTACTS" marks the combined list. An owned public list that cannot be
                // edited is fetched by its public identifier, and every other owned list by its
                // guid.
                if (SelectedList.Guid == "ALLCONTACTS")
                    temp_contacts = await CInitContactsManager.GetAllMyContacts();
                else if (SelectedList.IsMine)
                {
                    if (SelectedList.IsPublic && !SelectedList.IsEditable)
                        temp_contacts = await CInitContactsManager.GetPeopleByContactsList(SelectedList.PublicIdentifier);
                    else
                        temp_contacts = await CInitContactsManager.GetPeopleByContactsList(SelectedList.Guid);
                }
                else
                {
                    // Lists not owned are read as contact lists first and fall back to a directory
                    // when that yields nothing. Each loaded contact is then passed to
                    // CanRemoveContactFromList with true.
                    temp_contacts = await CInitContactsManager.GetPeopleByContactsList(SelectedList.Guid);

                    if (temp_contacts.Count == 0)
                        temp_contacts = await CInitContactsManager.GetPeopleByDirectory(SelectedList.Guid);
                    else
                    {
                        temp_contacts.ForEach((u) =>
                            {
                                CInitContactsManager.CanRemoveContactFromList(u, true);
                            });
                    }
                }

                CContactExt contactToSelect = null;
                if (!string.IsNullOrWhiteSpace(personGuidSelected))
                {
                    contactToSelect = temp_contacts.FirstOrDefault((u) =>
                        {
                            return (u.Guid == personGuidSelected);
                        });

                    // If the requested person is not in the loaded list, that person is fetched on
                    // its own so the selection still works.
                    if (contactToSelect == null)
                        contactToSelect = await CInitContactsManager.GetPerson(personGuidSelected);
                }

                m_initialised = true;
                // Collection, selection and flags are set in one dispatched block on the UI
                // thread, after the loading indicator is hidden.
                Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    Contacts = temp_contacts;
                    displayLoading(false);
                    if (contactToSelect != null)
                        SelectedContact = contactToSelect;
                    else
                        SelectedContact = null;

                    _displayMessageNoContact = temp_contacts.Count == 0;

                    MessengerInstance.Send(new GenericMessage(NotificationMessages.NotifyRefreshRecentActivity, string.Empty), GenericMessages.NotificationMessageAction);
                    MessengerInstance.Send(GenericMessages.CloseWaitCursor, GenericMessages.WaitingAnimationAction);
                });
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        public async void InitializeSelectableLists()
        {
            ObservableCollection<CContactsListExt2> contactsLists = await CInitContactsManager.GetAllContactsLists();
            ObservableCollection<CContactsListExt2> lists = fillSelectableLists(contactsLists);

            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                // The empty-selector flag counts NewSelectableLists before that collection is
                // cleared; clearing first would make the count ignore pending new lists.
                _displayMessageNoListInSelector = false;
                SelectableLists = lists;
                _displayMessageNoListInSelector = (SelectableLists.Count == 0 && NewSelectableLists.Count == 0);

                NewSelectableLists.Clear();
                m_contactsToTreat.Clear();
            });
        }

        public async void InitializeListToManage()
        {
            ObservableCollection<CContactsListExt2> contactsLists = await CInitContactsManager.GetAllContactsLists();
            ObservableCollection<CContactsListExt2> contacts = fillContactsListsToManage(contactsLists);

            Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    // Pending deletions are dropped whenever the manager reloads, and the empty
                    // flag is set before the collection is replaced.
                    ContactsListsToDelete.Clear();
                    _displayMessageNoListInManager = (contacts.Count == 0);
                    ContactsListsToManage = contacts;
                });
        }
    }
}
