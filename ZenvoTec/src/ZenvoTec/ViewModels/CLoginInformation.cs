/*
 * Holds the login form state for a WPF view: bound username and password, a login state that
 * decides whether the presence menu is shown, and two commands. The login command hands the
 * current credentials to CInit.Start, and the disconnect command resets the state and clears the
 * shared token and user profile in ViewModelLocator.Instance.Datas.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Windows;

namespace ZenvoTec.ViewModels
{
    public class CLoginInformation : ViewModelBase
    {

        public CLoginInformation()
        {
            Command_Login = new RelayCommand(onLogin, canLogin);
            Command_Disconnected = new RelayCommand(onDisconnected);

        }

        #region Proeperties
        string _username;
        public string Username
        {
            get { return _username; }
            set
            {
                _username = value;
                RaisePropertyChanged("Username");
            }
        }

        string _password;
        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                RaisePropertyChanged("Password");
            }
        }

        LOGIN _logged;
        public LOGIN Logged
        {
            get { return _logged; }
            set 
            { 
                _logged = value;
                RaisePropertyChanged("Logged");
                // DisplayPresenceMenu is computed from Logged, so its change must be raised here
                // for bound views to re-read it.
                RaisePropertyChanged("DisplayPresenceMenu");
            }
        }

        public Visibility DisplayPresenceMenu
        {
            get 
            {
                // Only LOGGED shows the menu; any other value, such as DISCONNECT, collapses it.
                if (Logged == LOGIN.LOGGED)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed; 
            }
        }
        #endregion

        #region Command Button
        public RelayCommand Command_Login
        {
            get;
            private set;
        }
        public RelayCommand Command_Disconnected
        {
            get;
            private set;
        }
        #endregion
        #region Event for Button
        private void onLogin()
        {
            CInit.Start(Username, Password);
        }
        private bool canLogin()
        {
            // Returning true keeps the login button enabled whatever the fields hold.
            return true;
        }

        private void onDisconnected()
        {
            // Setting Logged goes through the property, so the presence menu collapses.
            Logged = LOGIN.DISCONNECT;

            ViewModelLocator.Instance.Datas.Token = null;
            ViewModelLocator.Instance.Datas.UserProfile = null;
        }
        #endregion


        public void Disconnected()
        {

        }
    }
}
