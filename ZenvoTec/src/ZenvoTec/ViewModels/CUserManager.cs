/*
 * Loads the signed-in person's user contact from a web service and, when that contact's directory
 * is internal, exposes an editable deep copy as EditingUser for binding. Commands add blank
 * entries to one contact-info category or remove an entry from whichever category holds it.
 * PrivatePhonesList offers the directory's phone entries, sorted by display label, and supplies
 * the key for new phones. Command_UserLoadToEdit must have produced a user before the add and
 * delete commands run, since both read EditingUser's collections. EditUser fills in empty
 * collections, merges phone keys by stem and drops phones whose number matches one of the user's
 * devices.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using TWS_Constants;
using TWS_Database;
using TWS_Logger;
using ZenvoTec.ViewModels.CallerModels.Contacts;
using ZenvoTec.WebManager;
using ZenvoTec.Utils;

namespace ZenvoTec.ViewModels
{
    public class CUserManager : ViewModelBase
    {
        #region Variables

        /// <summary>
        /// Stays null until the load command finds a user in an internal directory, and each load
        /// replaces it with a fresh copy.
        /// </summary>
        private CContactExt _editingUser;

        private RelayCommand _command_UserLoadToEdit;

        private RelayCommand<string> _command_AddContactInfo;

        private RelayCommand<CContactInfo> _command_DeleteContactInfoExt;

        #endregion

        #region Properties

        /// <summary>
        /// Sets and gets the EditingUser property.
        /// </summary>
        public CContactExt EditingUser
        {
            get { return _editingUser; }
            // Only onUserLoadToEdit replaces the whole object. The add paths change it in place,
            // so they raise the notification themselves.
            private set
            {
                _editingUser = value;
                RaisePropertyChanged("EditingUser");
            }
        }

        public RelayCommand Command_UserLoadToEdit
        {
            get
            {
                // Created on first read and cached, so every binding gets the same command
                // instance.
                return _command_UserLoadToEdit ?? (_command_UserLoadToEdit = new RelayCommand(onUserLoadToEdit));
            }
        }

        /// <summary>
        /// Rebuilt on every read as a new collection of copies, so edits to its items never reach
        /// the directory's own phones. It returns null when there is no user or the user's
        /// directory is not in Datas.Directories.
        /// </summary>
        public ObservableCollection<CContactInfoExt> PrivatePhonesList
        {
            get
            {
                if (EditingUser != null)
                {
                    var directory = ViewModelLocator.Instance.Datas.Directories
                                     .FirstOrDefault(u => u.Guid == EditingUser.DirectoryInfos.DirectoryGuid);

                    if (directory != null)
                    {
                        var privateCustomPhones = new ObservableCollection<CContactInfoExt>();
                        foreach (var phone in directory.Fields.Phones)
                        {
                            var phoneExt = CTools.CopyObject<CContactInfoExt, CContactInfo>(phone);
                            privateCustomPhones.Add(phoneExt);
                        }

                        // Sorted by LabelDisplay, for example "Home" before "Mobile".
                        return privateCustomPhones.OrderBy(u => u.LabelDisplay).ToObservableCollection();
                    }
                }

                return null;
            }
        }

        public RelayCommand<string> Command_AddContactInfo
        {
            get
            {
                return _command_AddContactInfo
                    ?? (_command_AddContactInfo = new RelayCommand<string>(onAddContactInfo));
            }
        }

        public RelayCommand<CContactInfo> Command_DeleteContactInfoExt
        {
            get
            {
                return _command_DeleteContactInfoExt
                    ?? (_command_DeleteContactInfoExt = new RelayCommand<CContactInfo>(onDeleteContactInfo));
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Takes the first of the person's contacts flagged IsUser. If there is none, or its
        /// directory is unknown or not INTERNAL, EditingUser keeps its previous value. The property
        /// changes only after the await completes.
        /// </summary>
        private async void onUserLoadToEdit()
        {
            var users = await CWebServicesManager.Instance.User.TWS_GetContactsByPerson(ViewModelLocator.Instance.Datas.Token.Guid, ViewModelLocator.MyContact.PersonGuid);
            var user = users.FirstOrDefault(u => u.IsUser);

            if (user != null)
            {
                var directory = ViewModelLocator.Instance.Datas.Directories
                       .FirstOrDefault(u => u.Guid == user.DirectoryInfos.DirectoryGuid);

                if (directory != null && directory.ServerType == EDirectoryServerType.INTERNAL)
                {
                    // CopyObject converts the contact to the extended type, and EditUser then
                    // deep-copies it, so the fetched contact is left untouched.
                    var userExt = CTools.CopyObject<CContactExt, CContact>(user);
                    EditingUser = EditUser(userExt);
                }
            }
        }

        /// <param name="user">Utilisateur sur lequel l'édition est lancée. Cet utilisater ne sera pas modifié.</param>
        /// <returns>Un utilisateur dont les propriétés sont editables</returns>
        private CContactExt EditUser(CContactExt user)
        {
            // The deep copy lets every change below leave the argument unmodified.
            var tempEditingUser = CTools.CopyRecursive<CContactExt, CContactExt>(user);
            // Empty collections replace nulls so that later Add, Contains and Remove calls on
            // EditingUser never meet a null.
            if (tempEditingUser.Phones == null)
                tempEditingUser.Phones = new ObservableCollection<CContactInfo>();

            if (tempEditingUser.Emails == null)
                tempEditingUser.Emails = new ObservableCollection<CContactInfo>();

            if (tempEditingUser.Customs == null)
                tempEditingUser.Customs = new ObservableCollection<CContactInfo>();

            if (tempEditingUser.Urls == null)
                tempEditingUser.Urls = new ObservableCollection<CContactInfo>();

            if (tempEditingUser.Addresses == null)
                tempEditingUser.Addresses = new ObservableCollection<CContactInfo>();


            // Phone keys are grouped by stem: the first key containing the stem followed by "0"
            // becomes the key for every phone of that stem from there on, so "mobile0" and a later "mobile2"
            // both end up as "mobile0".
            var stems = new[] { "work", "mobile", "home", "standard", "assistant" };
            // Maps each stem to the first "stem0" key seen. Example: keys "mobile1", "mobile0",
            // "mobile2" in that order. "mobile1" stays because no entry exists yet, "mobile0"
            // registers itself, and "mobile2" is rewritten to "mobile0".
            var nextInt = new Dictionary<string, string>();
            foreach (CContactInfoExt phone in tempEditingUser.PhonesExt)
            {
                // Stems are tried in array order, so a key containing two stems is grouped under
                // the earlier one.
                string stem = stems.FirstOrDefault(u => phone.Key.Contains(u));
                if (stem != null && phone.Key.Contains(stem))
                {
                    if (phone.Key.Contains(stem + "0") && !nextInt.ContainsKey(stem))
                    {
                        nextInt.Add(stem, phone.Key);
                    }

                    if (nextInt.ContainsKey(stem))
                        phone.Key = nextInt[stem];
                }
            }

            // The query is lazy, so each Contains call enumerates the current Devices again.
            IEnumerable<string> numbers = tempEditingUser.Devices.Select(u => u.Number);
            // A phone whose value equals a device number is dropped from both Phones and
            // PhonesExt, so device lines do not show up as editable phones.
            tempEditingUser.Phones.ForEach(u =>
                {
                    if (numbers.Contains(u.Value))
                    {
                        tempEditingUser.Phones.Remove(u);
                    }
                });

            tempEditingUser.PhonesExt.ForEach(u =>
                {
                    if (numbers.Contains(u.Value))
                    {
                        tempEditingUser.PhonesExt.Remove(u);
                    }
                });

            return tempEditingUser;
        }



        /// <summary>
        /// The parameter picks the category. An unrecognised string adds nothing but still raises
        /// the notification. Every new entry starts with a null Value. Exceptions are logged and
        /// swallowed, so the UI stays up.
        /// </summary>
        private void onAddContactInfo(string parameter)
        {
            try
            {
                string editValue = null;

                if (parameter == "PHONES")
                {
                    if (EditingUser.Phones == null)
                        EditingUser.Phones = new ObservableCollection<CContactInfo>();

                    // The new phone takes its key from the directory phone entry whose key starts
                    // with "mobile", compared in lower case.
                    var contactInfo = PrivatePhonesList.SingleOrDefault(u => u.Key.ToLower().StartsWith("mobile"));
                    EditingUser.PhonesExt.Add(new CContactInfoExt()
                    {
                        Type = EContactInfoType.PHONE,
                        Key = contactInfo.Key,
                        Value = editValue
                    });
                }
                else if (parameter == "EMAILS")
                {
                    if (EditingUser.Emails == null)
                        EditingUser.Emails = new ObservableCollection<CContactInfo>();

                    // The key is numbered from the current email count. With two emails the new
                    // key is "email2".
                    var emailCount = EditingUser.Emails.Count;
                    EditingUser.EmailsExt.Add(new CContactInfoExt()
                    {
                        Type = EContactInfoType.EMAIL,
                        Key = "email" + emailCount.ToString(),
                        Value = editValue
                    });
                }
                else if (parameter == "CUSTOMS")
                {
                    if (EditingUser.Customs == null)
                        EditingUser.Customs = new ObservableCollection<CContactInfo>();

                    // Customs and URLs always get index 0 keys, whatever the count.
                    EditingUser.Customs.Add(new CContactInfo()
                    {
                        Type = EContactInfoType.CUSTOM,
                        Key = "custom0",
                        Value = editValue
                    });
                }
                else if (parameter == "URLS")
                {
                    if (EditingUser.Urls == null)
                        EditingUser.Urls = new ObservableCollection<CContactInfo>();

                    EditingUser.Urls.Add(new CContactInfo()
                    {
                        Type = EContactInfoType.URL,
                        Key = "url0",
                        Value = editValue
                    });
                }
                else if (parameter == "ADDRESSES")
                {
                    if (EditingUser.Addresses == null)
                        EditingUser.Addresses = new ObservableCollection<CContactInfo>();

                    // Address keys start with a capital letter and are numbered from the count.
                    // With one address the new key is "Address1".
                    var addressCount = EditingUser.Addresses.Count;
                    EditingUser.Addresses.Add(new CContactInfo()
                    {
                        Type = EContactInfoType.ADDRESS,
                        Key = "Address" + addressCount.ToString(),
                        Value = editValue
                    });
                }

                // Needed because the additions change collections inside EditingUser without
                // replacing it, so its setter never fires.
                RaisePropertyChanged("EditingUser");
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Checks the collections in a fixed order and removes the item only from the first one
        /// that contains it. An item found in none of them changes nothing. It relies on the
        /// non-null collections that EditUser guarantees.
        /// </summary>
        private void onDeleteContactInfo(CContactInfo parameter)
        {
            if (EditingUser.Phones.Contains(parameter))
            {
                EditingUser.Phones.Remove(parameter);
            }
            else if (EditingUser.Emails.Contains(parameter))
            {
                EditingUser.Emails.Remove(parameter);
            }
            else if (EditingUser.Customs.Contains(parameter))
            {
                EditingUser.Customs.Remove(parameter);
            }
            else if (EditingUser.Urls.Contains(parameter))
            {
                EditingUser.Urls.Remove(parameter);
            }
            else if (EditingUser.Addresses.Contains(parameter))
            {
                EditingUser.Addresses.Remove(parameter);
            }
        }

        #endregion
    }
}
