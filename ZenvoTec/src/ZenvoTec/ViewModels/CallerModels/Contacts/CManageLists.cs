/*
 * Lets the user choose which contact lists one contact belongs to, and create new lists on the
 * spot. Loading takes the shared lists from ViewModelLocator data that are editable and in caller,
 * then pre-checks those whose Guid the contact already holds. Rows added through the add command
 * wait in NewSelectableLists until saved. Saving first sends the named new rows to the web service
 * and adds what comes back to the shared list cache. It then folds the checked and unchecked state
 * of every row into the contact's list Guids and sends that set for the contact's person. Errors
 * during load and save are logged rather than thrown.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TWS_Constants;
using TWS_Database;
using TWS_Logger;
using ZenvoTec.Content;
using ZenvoTec.Utils;
using ZenvoTec.WebManager;

namespace ZenvoTec.ViewModels.CallerModels.Contacts
{
    public class CManageLists : ViewModelBase
    {
        #region Privates

        /// <summary>
        /// The contact being edited; its PersonalInfos.ContactsListsGuids is read on load and
        /// changed in place on save.
        /// </summary>
        private CContactExt _contact;

        private RelayCommand _command_LoadSelectableLists;
        private RelayCommand _command_SaveSelectableLists;
        private RelayCommand _command_AddNewSelectableList;
        private RelayCommand<CContactsListExt2> _command_RemoveSelectableList;

        private ObservableCollection<CContactsListExt2> _selectableLists;
        private ObservableCollection<CContactsListExt2> _newSelectableLists;

        private Boolean _displayMessageNoListInSelector;
       
        #endregion Privates

        #region Constructors

        public CManageLists(CContactExt contact)
        {
            _contact = contact;
        }

        #endregion Constructors

        #region Public API

        #region Commands

        /// <summary>
        /// Each command is created on first access and the same instance is returned afterwards.
        /// </summary>
        public RelayCommand Command_LoadSelectableLists
        {
            get
            {
                return _command_LoadSelectableLists
                    ?? (_command_LoadSelectableLists = new RelayCommand(onLoadSelectableLists));
            }
        }

        public RelayCommand Command_SaveSelectableLists
        {
            get
            {
                return _command_SaveSelectableLists
                    ?? (_command_SaveSelectableLists = new RelayCommand(() => onSaveSelectableLists()));
            }
        }

        public RelayCommand Command_AddNewSelectableList
        {
            get { return _command_AddNewSelectableList ?? (_command_AddNewSelectableList = new RelayCommand(onAddNewSelectableList)); }
        }

        public RelayCommand<CContactsListExt2> Command_RemoveSelectableList
        {
            get { return _command_RemoveSelectableList ?? (_command_RemoveSelectableList = new RelayCommand<CContactsListExt2>(onRemoveSelectableList)); }
        }
       
        #endregion Commands

        /// <summary>
        /// The getter creates an empty collection when none exists, so the Count checks in add,
        /// remove and load never meet null. Load builds a new collection and assigns it here, which
        /// raises the change for the view.
        /// </summary>
        public ObservableCollection<CContactsListExt2> SelectableLists
        {
            get
            {
                if(_selectableLists == null)
                {
                    _selectableLists = new ObservableCollection<CContactsListExt2>();
                }
                return _selectableLists;
            }
            set
            {
                _selectableLists = value;

                RaisePropertyChanged("SelectableLists");
            }
        }

        public ObservableCollection<CContactsListExt2> NewSelectableLists
        {
            get
            {
                if (_newSelectableLists == null)
                {
                    _newSelectableLists = new ObservableCollection<CContactsListExt2>();
                }
                return _newSelectableLists;
            }
            set
            {
                _newSelectableLists = value;

                RaisePropertyChanged("NewSelectableLists");
            }
        }

        /// <summary>
        /// True only when there are neither loaded nor new lists; it is recalculated after each
        /// add, remove and load.
        /// </summary>
        public Boolean DisplayMessageNoListInSelector
        {
            get { return _displayMessageNoListInSelector; }
            set
            {
                _displayMessageNoListInSelector = value;
                
                RaisePropertyChanged("DisplayMessageNoListInSelector");
            }
        }

        #endregion Public API

        #region Private API

        private void onAddNewSelectableList()
        {
            // A new row gets a fresh lowercase Guid string and starts checked and flagged
            // IsModify. Save sends it only if it also has a non-blank Name.
            NewSelectableLists.Add(new CContactsListExt2 {Guid = Guid.NewGuid().ToString().ToLower(), IsModify =  true, IsInCaller = true, IsSelected = true});

            DisplayMessageNoListInSelector = SelectableLists.Count == 0 && NewSelectableLists.Count == 0;
        }

        private void onRemoveSelectableList(CContactsListExt2 list)
        {
            // Only rows in NewSelectableLists are removed here, and none of them has been sent
            // yet.
            NewSelectableLists.Remove(list);

            DisplayMessageNoListInSelector = SelectableLists.Count == 0 && NewSelectableLists.Count == 0;
        }

        private void onLoadSelectableLists()
        {
            try
            {
                // Unsaved new rows are dropped on every load.
                NewSelectableLists.Clear();

                var newSelectableLists = new ObservableCollection<CContactsListExt2>();

                var allLists =
                    ViewModelLocator.Instance.Datas.ContactsLists
                    .OrderBy(u => u.Name)
                    .ToObservableCollection();

                foreach(var list in allLists)
                {
                    // Only lists that are both editable and in caller are offered. Their selection
                    // flags are reset before the contact's membership is applied below.
                    var listCopy = list.CopyObject<CContactsListExt2, CContactsListExt>();

                    if(listCopy.IsEditable && listCopy.IsInCaller)
                    {
                        listCopy.IsSelected = false;
                        listCopy.IsThreeState = false;

                        newSelectableLists.Add(listCopy.CopyRecursive<CContactsListExt2, CContactsListExt2>());
                    }
                }
                    
                var common = new List<CContactsListExt2>();

                // Splits the offered lists by whether the contact's Guid collection already
                // contains the list's Guid.
                var containedInContact = new List<CContactsListExt2>(newSelectableLists.Where(u => _contact.PersonalInfos.ContactsListsGuids.Contains(u.Guid)));
                var notContainedInContact = new List<CContactsListExt2>(newSelectableLists.Where(u => !_contact.PersonalInfos.ContactsListsGuids.Contains(u.Guid)));

                common = containedInContact.Intersect(notContainedInContact).ToList();

                //Ceux qui doivent être sélectionnés en bleu
                foreach(var notContained in containedInContact)
                {
                    // Lists the contact already belongs to start checked.
                    notContained.IsSelected = true;
                }

                //Ceux qui doivent être sélectionnés à 3 états
                if(common.Count > 0)
                {
                    foreach(var item in common)
                    {
                        // A null IsSelected with IsThreeState shows an indeterminate box.
                        // saveSelectableContactsList neither adds nor removes such a list, because
                        // it only acts on true and false.
                        item.IsThreeState = true;
                        item.IsSelected = null;
                    }
                }

                // Uses the local collection, since SelectableLists still holds the previous load
                // at this point.
                DisplayMessageNoListInSelector = newSelectableLists.Count == 0 && NewSelectableLists.Count == 0;

                SelectableLists = newSelectableLists;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        private async void onSaveSelectableLists()
        {
            try
            {
                var listsToSend = new ObservableCollection<CContactsList>();

                //On récupère les listes qui ont été ajouté à la vollé
                foreach (var newList in NewSelectableLists)
                {
                    // Rows with a blank name are skipped and never saved, but they stay in
                    // NewSelectableLists.
                    if (!String.IsNullOrWhiteSpace(newList.Name) && newList.IsModify)
                        listsToSend.Add(newList.CopyObject<CContactsList, CContactsListExt2>());
                }

                //On ajoute les listes nouvelles à la globalité
                if (listsToSend.Count > 0)
                {
                    // Sends only the new lists. The returned lists, not the local rows, are then
                    // used, so their values come from the server's answer.
                    var listsSaved = await CWebServicesManager.Instance.User.SELDAREX_SaveContactsLists(ViewModelLocator.Instance.Datas.Token.Guid, listsToSend);

                    if(listsSaved != null)
                    {
                        var listsCopy = new ObservableCollection<CContactsListExt2>();

                        foreach (var list in listsSaved)
                        {
                            var listCopy = list.CopyObject<CContactsListExt2, CContactsList>();

                            // Each returned list is marked checked, so the contact joins it, and a
                            // copy is appended to the shared ContactsLists cache.
                            listCopy.IsModify = true;
                            listCopy.IsSelected = true;

                            listsCopy.Add(listCopy);

                            ViewModelLocator.Instance.Datas.ContactsLists.Add(((CContactsList)listCopy).CopyObject<CContactsListExt, CContactsList>());
                        }

                        // Merges the loaded rows with the newly saved ones so that one membership
                        // pass covers both. When listsSaved is null, no membership update is sent
                        // at all.
                        var selectedLists = new ObservableCollection<CContactsListExt2>();

                        selectedLists.AddRange(SelectableLists);
                        selectedLists.AddRange(listsCopy);

                        // Not awaited: the callee is async void, so this method returns before the
                        // membership call finishes, and the callee's errors are logged inside it.
                        saveSelectableContactsList(selectedLists);
                    }
                }
                else
                {
                    // With no new lists to send, only the loaded rows' check states are applied.
                    saveSelectableContactsList(SelectableLists);
                }
            }
            catch(Exception e)
            {
                CLogger.Error(e);
            }
        }

        /// <summary>
        /// Turns row check states into the contact's list Guids and sends the whole set to the
        /// server. For example, if the contact holds {A, B} and the rows are A true, B false, C
        /// true and D null, the result is {A, C}, and D's membership is left as it was.
        /// </summary>
        private async void saveSelectableContactsList(ObservableCollection<CContactsListExt2> lists)
        {
            try
            {
                var listPreSetPerson = lists.Where(u => u.IsSelected == true).Select(u => u.Guid).ToObservableCollection();
                var listRemovedFromPerson = lists.Where(u => u.IsSelected == false).Select(u => u.Guid).ToObservableCollection();

                foreach (var listGuid in listPreSetPerson)
                {
                    // The Contains check keeps a Guid from being added twice.
                    if (!_contact.PersonalInfos.ContactsListsGuids.Contains(listGuid))
                        _contact.PersonalInfos.ContactsListsGuids.Add(listGuid);
                }

                foreach (var listGuid in listRemovedFromPerson)
                {
                    if (_contact.PersonalInfos.ContactsListsGuids.Contains(listGuid))
                        _contact.PersonalInfos.ContactsListsGuids.Remove(listGuid);
                }

                // The local Guid collection is already changed at this point, whether or not this
                // call succeeds. The call sends the full collection together with the contact's
                // PersonGuid.
                var personContact = await CWebServicesManager.Instance.User.SELDAREX_SetPersonContactsLists(ViewModelLocator.Instance.Datas.Token.Guid, _contact.PersonalInfos.ContactsListsGuids, _contact.PersonGuid);

                // The shared data is refreshed only when the server returns a result.
                if (personContact != null)
                    ViewModelLocator.Instance.Datas.RefreshContactsList();

            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }


        #endregion Private API
    }
}
