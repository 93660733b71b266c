/*
 * Shows a contact's selectable contact lists as checkboxes, lets the user create new lists, and
 * saves only when the selection differs from what was loaded. The constructor has CManageLists
 * load the lists. fillSource snapshots each list's IsSelected and binds the loaded and new lists.
 * The checkbox handler recomputes the save flag against that snapshot, and Save, called from
 * outside, acts on the flag.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using ZenvoTec.ViewModels.CallerModels.Contacts;
using ZenvoTec.Utils.CustomEventArgs;
using ZenvoTec.Utils;
using System.Collections.ObjectModel;
using ZenvoTec.Caller;

namespace DalvaTro.Contacts.Infocard
{
    public partial class InfocardContactsLists
    {
        private CManageLists _manageLists;
        /// <summary>
        /// Holds IsSelected for each loaded list, keyed by Guid. Because Dictionary.Add is used,
        /// each loaded Guid must be unique.
        /// </summary>
        private Dictionary<String, Boolean?> _cacheOriginalList;
        private Boolean _canSave;

        /// <summary>
        /// The lock object is static, so the checkbox handler and Save are serialized across every
        /// instance.
        /// </summary>
        private static object _locker = new object();

        public InfocardContactsLists(CContactExt contact)
        {
            Loaded += InfocardContactsLists_Loaded;
            InitializeComponent();

            DataContext = contact;

            btnContactsList.DataContext = new CContactsListExt2();

            btnContactsList.ConfirmationClosing += BtnContactsList_ConfirmationClosing;



            _manageLists = new CManageLists(contact);
            _manageLists.Command_LoadSelectableLists.Execute(null);


            fillSource();
        }

        private void InfocardContactsLists_Loaded(object sender, RoutedEventArgs e)
        {
            this.RendererTranslate();
        }

        private void fillSource()
        {
            // The snapshot is rebuilt on every call, so after a new list is created the baseline
            // becomes the current state of the loaded lists. New lists never appear in it.
            _cacheOriginalList = new Dictionary<string, bool?>();

            foreach (CContactsListExt2 item in _manageLists.SelectableLists)
            {
                _cacheOriginalList.Add(item.Guid, item.IsSelected);
            }



            ObservableCollection<CContactsListExt2> list = new ObservableCollection<CContactsListExt2>(_manageLists.SelectableLists);
            list.AddRange(_manageLists.NewSelectableLists);

            allLists.ItemsSource = list;
        }

        private void BtnContactsList_ConfirmationClosing(object sender, ConfirmationEventArgs e)
        {
            if (e.IsOk)
            {
                String conactListName = NewContactsList.Text;
                if (!String.IsNullOrWhiteSpace(conactListName))
                {
                    ObservableCollection<CContactsListExt2> newList = _manageLists.NewSelectableLists;

                    // A new list gets a fresh lowercase GUID and starts selected. fillSource then
                    // rebinds the view so the list appears.
                    CContactsListExt2 cont = new CContactsListExt2
                    {
                        Name = conactListName.Trim(),
                        Guid = Guid.NewGuid().ToString().ToLower(),
                        IsModify = true,
                        IsInCaller = true,
                    };

                    cont.IsSelected = true;
                    cont.IsActive = false;

                    newList.Add(cont);

                    fillSource();
                }
            }


            // The text box is cleared whether or not the dialog was confirmed.
            NewContactsList.Text = "";
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            lock (_locker)
            {                
                CheckBox cb = (CheckBox)sender;

                ((CContactsListExt2)cb.DataContext).IsSelected = cb.IsChecked;

                

                // Saving is allowed when any bound item is missing from the snapshot, such as a
                // newly created list, or when its selection differs from the snapshot. For
                // example, if A was loaded as true and the user unchecks it, false differs from
                // true and _canSave becomes true.
                _canSave = false;
                foreach (CContactsListExt2 item in (ObservableCollection<CContactsListExt2>)allLists.ItemsSource)
                {
                    if (_cacheOriginalList.ContainsKey(item.Guid))
                    {
                        if (item.IsSelected == _cacheOriginalList[item.Guid].Value)
                        {
                            continue;
                        }
                    }
                    _canSave = true;
                    break;
                }
            }
        }

        public void Save()
        {
            lock (_locker)
            {
                // The save command is skipped when nothing differs. The flag is reset either way,
                // so a second call does nothing.
                if (_canSave)
                {
                    _manageLists.Command_SaveSelectableLists.Execute(null);
                }

                _canSave = false;
            }
        }
    }
}
