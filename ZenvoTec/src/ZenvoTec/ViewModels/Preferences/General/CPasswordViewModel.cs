/*
 * Drives a change-password form: three bound text fields feed two computed error flags, and their
 * getters re-run validation each time they are read and push the outcome into HasError, which the
 * view can use to gate the change command. Load clears the fields and marks the form invalid.
 * Changing the password encrypts the new value and sends it to the user web service
 * asynchronously. The locally held user password is updated only when the completion event reports
 * success.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Extras;
using GalaSoft.MvvmLight.Command;
using FJ.Core.Utils;
using ZalriLia;
using ZenvoTec.WebManager;

namespace ZenvoTec.ViewModels.Preferences.General
{
    public class CPasswordViewModel : ViewModelBase
    {
        /// <summary>
        /// Built in the constructor with the authentication key; used both to check the typed old
        /// password and to encrypt the new one.
        /// </summary>
        private CCryptage _cryptage = null;
        /// <summary>
        /// Starts true, so the form is invalid until the error getters have been evaluated.
        /// </summary>
        private bool _hasError = true;
        private string _oldPassword;
        private string _newPassword;
        private string _confirmPassword;
        private bool _oldPasswordError = false;
        private bool _newPasswordError = false;
        /// <summary>
        /// Holds the encrypted new password between the async request and its completion, so the
        /// local copy changes only on success.
        /// </summary>
        private string _pendingPassword;
        
        #region properties

        public string OldPassword
        {
            get { return _oldPassword; }
            set
            {
                _oldPassword = value;
                RaisePropertyChanged("OldPassword");
                // Notifying OldPasswordError makes the binding re-read that getter, which is where
                // validation actually runs.
                RaisePropertyChanged("OldPasswordError");
            }
        }
        public string NewPassword
        {
            get { return _newPassword; }
            set
            {
                _newPassword = value;
                RaisePropertyChanged("NewPassword");
                RaisePropertyChanged("NewPasswordError");
            }
        }
        public string ConfirmPassword
        {
            get { return _confirmPassword; }
            set
            {
                _confirmPassword = value;
                RaisePropertyChanged("ConfirmPassword");
                // Either new-password field can change the mismatch result, so both setters notify
                // NewPasswordError.
                RaisePropertyChanged("NewPasswordError");
            }
        }
        public bool HasError
        {
            get { return _hasError; }
            set
            {
                // While either field error flag is set, attempts to clear HasError are ignored;
                // this is why each error getter resets its own flag before writing HasError.
                if (_oldPasswordError || _newPasswordError)
                    _hasError = true;
                else
                    _hasError = value;
                RaisePropertyChanged("HasError");
            }
        }

        public bool OldPasswordError
        {
            get
            {
                // The flag is cleared first so the HasError = false below can take effect; both
                // are then derived again.
                _oldPasswordError = false;
                HasError = false;
                if (!string.IsNullOrWhiteSpace(_oldPassword))
                {
                    // The stored value is accepted either as the encrypted form of the typed text
                    // or as the typed text itself; only when neither matches is the field flagged.
                    if (ViewModelLocator.MyContact.UserInfos.Password != _cryptage.EncrypterChaine(OldPassword))
                    {
                        if (ViewModelLocator.MyContact.UserInfos.Password != OldPassword)
                        {
                            HasError = true;
                            _oldPasswordError = true;
                        }
                    }
                    else if (string.IsNullOrWhiteSpace(NewPassword) || string.IsNullOrWhiteSpace(ConfirmPassword))
                        HasError = true;
                }
                else
                {
                    HasError = true;
                }
                return _oldPasswordError;
            }
        }
        public bool NewPasswordError
        {
            get 
            {
                _newPasswordError = false;
                // Reading this getter resets HasError from the old password field before rechecking,
                // so whichever error getter the binding reads last decides HasError.
                HasError = string.IsNullOrWhiteSpace(_oldPassword);
                // A blank new or confirm field only blocks submission and sets no field error; two
                // empty strings compare equal, so no mismatch shows.
                if (string.IsNullOrWhiteSpace(NewPassword) || string.IsNullOrWhiteSpace(ConfirmPassword))
                    HasError = true;
                // Ordinal comparison, so "abc" and "abc " count as a mismatch.
                if (NewPassword != ConfirmPassword)
                {
                    _newPasswordError = true;
                    HasError = true;
                }
                return _newPasswordError; 
            }
        }

        #endregion properties

        /// <summary>
        /// Initializes a new instance of the CPasswordViewModel class.
        /// </summary>
        public CPasswordViewModel()
        {
            Command_Load = new RelayCommand(onLoad);
            Command_ChangePassword = new RelayCommand(onChangePassword);
            _cryptage = new CCryptage(SKey.__KEY__AUTHENTICATION__);
        }

       
        #region Commands

        #region Command_ChangePassword

        public RelayCommand Command_ChangePassword { get; private set; }
        private void onChangePassword()
        {
            // Encrypted with the same key used in OldPasswordError, so later checks compare the
            // stored value with an encryption of the typed text.
            string newPassword = _cryptage.EncrypterChaine(_newPassword);
            _pendingPassword = newPassword;
            CWebServicesManager.Instance.User.Client.TWS_SetUserPasswordCompleted += onSetUserPasswordCompleted;
            CWebServicesManager.Instance.User.Client.TWS_SetUserPasswordAsync(ViewModelLocator.Instance.Datas.Token.Guid, newPassword);
        }

        void onSetUserPasswordCompleted(object sender, global::BelmeRa.TWS_SetUserPasswordCompletedEventArgs e)
        {
            // The handler detaches itself on completion, so a subscription lasts for one response.
            CWebServicesManager.Instance.User.Client.TWS_SetUserPasswordCompleted -= onSetUserPasswordCompleted;
            // A transport error, cancellation, missing result or a result whose Ok is false is
            // treated as failure and leaves the local password unchanged.
            if (e.Error != null || e.Cancelled || e.Result == null || !e.Result.Ok)
            {
                MessageBox.Show("The password could not be changed.");
                return;
            }
            ViewModelLocator.MyContact.UserInfos.Password = _pendingPassword;
        }
        
        #endregion Command_ChangePassword

        #region Command_Load

        public RelayCommand Command_Load { get; private set; }
        private void onLoad()
        {
            // Each setter raises the error notifications, so the bindings re-validate the emptied
            // form.
            OldPassword = string.Empty;
            NewPassword = string.Empty;
            ConfirmPassword = string.Empty;
            // Set last so the form starts invalid whatever the error getters left behind.
            HasError = true;
        }

        #endregion Command_Load

        #endregion Commands
    }
}
