/*
 * Drives the login screen. It restores saved credentials from COptions and decides in Start
 * whether to connect at once or show the page, then passes the username and password to
 * CInit.Start. SetValueProgress, IsLogged/Connect and Disconnect update the screen, and each
 * re-posts itself onto the UI dispatcher when called from another thread. A successful login saves
 * the credentials, encrypted with the keyed cryptage field, and broadcasts "OpenView". A
 * disconnect broadcasts "CloseView", clears ViewModelLocator and turns the server's error code
 * into a localized message. It also answers close requests over the MvvmLight messenger, and calls
 * web services to set device passwords and generate new passwords.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using TWS_Constants;
using TWS_Database;
using Telvirex.TWS.GenericClass;
using TWS_Localizing;
using TWS_Logger;
using ZenvoTec.EventManager;
using ZenvoTec.Utils;
using ZenvoTec.ViewModels.Preferences;
using ZenvoTec.ViewModels.Preferences.General;
using ZenvoTec.WebManager;
using ZalriLia;
using DatabaseResult = TWS_Database.CResult;

using System.IO;
using System.Runtime.InteropServices.Automation;
using System.Windows.Browser;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using ZenvoTec.PlugIn;
using ZenvoTec.Utils.LaunchUtils;
using TWS_Constants.Utils.Telephony;

namespace ZenvoTec.ViewModels
{
    public class LoginViewModel : ViewModelBase
    {
        /// <summary>
        /// One-shot 15-second timer, created on the UI dispatcher by the constructor; it delays the
        /// IsDownloading notification (see IsDownloading and timer_Tick).
        /// </summary>
        DispatcherTimer timer;

        private AutoResetEvent closingWaiter = new AutoResetEvent(false);

        #region VM Properties

        private ObservableCollection<AuthenticationMethod> _authenticationMethods;

        private LOGIN _logged;
        public LOGIN Logged
        {
            get { return _logged; }
            set
            {
                _logged = value;
                RaisePropertyChanged("Logged");
            }
        }

        private string _username;
        /// <summary>
        /// A username matching a saved login loads that login's decrypted password, or an empty one
        /// when none is stored. An empty username clears Password. An unknown non-empty name leaves
        /// Password unchanged. Every change clears ErrorMessage, and Password notifies before
        /// Username does.
        /// </summary>
        public string Username
        {
            get { return _username; }
            set
            {
                _username = value;

                if (COptions.Instance.LoginInfos.Count(u => u.Username == _username) > 0)
                {
                    string pass = getUserPassword(_username);
                    if (!string.IsNullOrEmpty(pass))
                    {
                        // Uses the keyed cryptage field, the same instance saveLogin encrypts
                        // with, so stored and restored values match.
                        Password = cryptage.DecrypterChaineOuPas(pass);
                    }
                    else
                    {
                        Password = string.Empty;
                    }
                }
                else if (string.IsNullOrEmpty(_username))
                {
                    Password = string.Empty;
                }

                ErrorMessage = string.Empty;

                RaisePropertyChanged("Username");
            }
        }

        private string _password;
        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                ErrorMessage = string.Empty;
                RaisePropertyChanged("Password");
            }
        }

        private bool _saveLogin;
        public bool SaveLogin
        {
            get { return _saveLogin; }
            set
            {
                _saveLogin = value;
                RaisePropertyChanged("SaveLogin");
            }
        }

        /// <summary>
        /// Built fresh from the saved logins on every read, so adding to the returned collection
        /// does not change COptions.LoginInfos.
        /// </summary>
        public ObservableCollection<string> Usernames
        {
            get
            {
                ObservableCollection<string> list = new ObservableCollection<string>();
                list.AddRange(COptions.Instance.LoginInfos.Select(u => u.Username));
                return list;
            }
        }

        private bool _displayLoginPage = true;
        public bool DisplayLoginPage
        {
            get { return _displayLoginPage; }
            set
            {
                _displayLoginPage = value;
                RaisePropertyChanged("DisplayLoginPage");
            }
        }

        private bool _connecting;
        public bool Connecting
        {
            get { return _connecting; }
            set
            {
                _connecting = value;
                RaisePropertyChanged("Connecting");
            }
        }

        private double _connectionValueProgress;
        public double ConnectionValueProgress
        {
            get { return _connectionValueProgress; }
            set
            {
                _connectionValueProgress = value;
                RaisePropertyChanged("ConnectionValueProgress");
            }
        }

        private string _connectionMessage;
        public string ConnectionMessage
        {
            get { return _connectionMessage; }
            set
            {
                _connectionMessage = value;
                RaisePropertyChanged("ConnectionMessage");
            }
        }

        private bool _automaticallyLogin;
        public bool AutomaticallyLogin
        {
            get { return _automaticallyLogin; }
            set
            {
                _automaticallyLogin = value;
                RaisePropertyChanged("AutomaticallyLogin");
            }
        }

        private string _updateError;
        public string UpdateError
        {
            // The setter raises "UpdateErrorMessage" rather than its own name, so bindings re-read
            // the computed message below.
            private get { return _updateError; }
            set
            {
                _updateError = value;
                RaisePropertyChanged("UpdateErrorMessage");
            }
        }

        /// <summary>
        /// Empty when no error is set or when the app was started by the launcher. Otherwise each
        /// read logs the raw error as a warning and returns a fixed localized failure text in its
        /// place.
        /// </summary>
        public string UpdateErrorMessage
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(_updateError))
                {
                    if(CSettings.StartByLauncher)
                        return string.Empty;
                    CLogger.Warn(_updateError);
                    string message = LangHelper.GetString("UpdateMessageFailure");
                    return message;
                }
                return string.Empty;
            }
        }

        private bool _isDownloading = false;
        /// <summary>
        /// Setting true starts the timer without notifying; the change is announced only when
        /// timer_Tick fires 15 seconds later. Setting false notifies at once. A download that ends
        /// within 15 seconds is therefore never shown, since the value is already false when the
        /// tick notifies.
        /// </summary>
        public bool IsDownloading
        {
            get { return _isDownloading; }
            set
            {
                _isDownloading = value;

                if (_isDownloading)
                    timer.Start();
                else
                    RaisePropertyChanged("IsDownloading");
            }
        }

        private bool _displayDevicePassword = false;
        public bool DisplayDevicePassword
        {
            get { return _displayDevicePassword; }
            set
            {
                _displayDevicePassword = value;
                RaisePropertyChanged("DisplayDevicePassword");
            }
        }

        private string _phonePassword;
        public string PhonePassword
        {
            get { return _phonePassword; }
            set
            {
                _phonePassword = value;
                RaisePropertyChanged("PhonePassword");
            }
        }

        public string Servername
        {
            get { return CSettings.Instance.Servername; }
        }

        public bool IsForSnom
        {
            get
            {
                return CSettings.Instance.TWSForSnom;
            }
        }

        private string _errorMessage;
        public string ErrorMessage
        {
            get { return _errorMessage; }
            // DisplayErrorMessage is computed from this value, so it is raised here as well.
            set
            {
                _errorMessage = value;
                RaisePropertyChanged("ErrorMessage");
                RaisePropertyChanged("DisplayErrorMessage");
            }
        }

        public bool DisplayErrorMessage
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ErrorMessage))
                    return false;
                return true;
            }
        }

        private AuthenticationMethod _authenticationMethodChoose;
        public AuthenticationMethod AuthenticationMethodChoose
        {
            get { return _authenticationMethodChoose; }
            set
            {
                _authenticationMethodChoose = value;
                RaisePropertyChanged("AuthenticationMethodChoose");
                RaisePropertyChanged("DisplayTextBox");
            }
        }

        public ObservableCollection<AuthenticationMethod> AutenticationMethods
        {
            get { return _authenticationMethods; }
        }

        /// <summary>
        /// True only for the Windows method. It is re-read whenever AuthenticationMethodChoose
        /// changes, because that setter raises DisplayTextBox.
        /// </summary>
        public bool DisplayTextBox
        {
            get
            {
                if (AuthenticationMethodChoose.AuthenticationType == EAuthenticationType.WINDOWS)
                    return true;

                return false;
            }
        }

        private string _usernameToChange;
        public string UsernameToChange
        {
            get { return _usernameToChange; }
            set
            {
                _usernameToChange = value;
                RaisePropertyChanged("UsernameToChange");
            }
        }

        /// <summary>
        /// Splits the auto-connect AuthMethods on '|' and needs an element exactly equal to "TWS".
        /// Unlike Start, no uppercasing is done, so "tws|WINDOWS" gives false while "WINDOWS|TWS"
        /// gives true. Missing settings or a missing list give false.
        /// </summary>
        public bool CanChangePassword
        {
            get
            {
                if (CSettings.AutoConnectInfos == null || CSettings.AutoConnectInfos.AuthMethods == null)
                    return false;

                string[] authMethods = CSettings.AutoConnectInfos.AuthMethods.Split('|');
                if (authMethods.Contains("TWS"))
                    return true;

                return false;
            }
        }

        private CRunAtStartup _runAtStartup = new CRunAtStartup();
        public CRunAtStartup RunAtStartup
        {
            get { return _runAtStartup; }
        }

        private CCultureParameter _cultureParameter = new CCultureParameter(logOnCulture: false, updateUser: true);
        public CCultureParameter CultureParameter
        {
            get { return _cultureParameter; }
        }
        #endregion

        #region Commands
        public RelayCommand Command_Login { get; private set; }
        public RelayCommand Command_Disconnected { get; private set; }
        public RelayCommand Command_CancelDownloadPlugin { get; private set; }
        public RelayCommand Command_SaveDevicePassword { get; private set; }
        public RelayCommand<string> Command_GenerateNewPassword { get; private set; }

        /// <summary>
        /// Hides the page, shows the connecting state and hands the typed credentials to
        /// CInit.Start. Disconnect is what brings the page back.
        /// </summary>
        private void onLogin()
        {
            DisplayLoginPage = false;
            Connecting = true;
            CInit.Start(Username, Password);
        }

        private void onDisconnected()
        {
            // Setting DISCONNECT reaches LoginViewModel_PropertyChanged, which returns without
            // saving.
            Logged = LOGIN.DISCONNECT;
        }

        private void onCancelDownloadPlugin()
        {
            CPluginManager.CancelDownload();
        }

        /// <summary>
        /// Encrypts the phone password with a parameterless CCryptage, not the keyed field used for
        /// saved logins, and stores it for the current device. Only on success does it hide the
        /// prompt, show connecting and call CEventParser.WebStartMonitor. On failure the prompt
        /// stays open and no message is set.
        /// </summary>
        private async void onSaveDevicePassWord()
        {
            CCryptage cryptage = new CCryptage();
            string pass = cryptage.EncrypterChaine(PhonePassword);

            DatabaseResult result = await CWebServicesManager.Instance.User.TWS_SetUserDevicePassword(ViewModelLocator.Instance.Datas.Token.Guid, ViewModelLocator.MyContact.CurrentDevice.Number, pass);

            if (result.Ok)
            {
                DisplayDevicePassword = false;
                Connecting = true;

                CEventParser.WebStartMonitor();
            }
        }

        /// <summary>
        /// Sends the web service result, success or not, to listeners of the "GenerateNewPassword"
        /// token, then clears UsernameToChange.
        /// </summary>
        private async void onGenerateNewPassword(string username)
        {
            DatabaseResult result = await CWebServicesManager.Instance.User.TWS_GenerateUserPassword(username);

            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new GalaSoft.MvvmLight.Messaging.NotificationMessage<DatabaseResult>(result, null), "GenerateNewPassword");
            UsernameToChange = string.Empty;
        }

        /// <summary>
        /// Can-execute predicate: the command is disabled for a null, empty or whitespace username.
        /// </summary>
        private bool canGenerateNewPassword(string username)
        {
            if (string.IsNullOrWhiteSpace(username))
                return false;
            return true;
        }

        #endregion

        #region Constructors

        public LoginViewModel()
        {
            // Subscribed before anything else, so later changes to Logged reach saveLogin.
            PropertyChanged += LoginViewModel_PropertyChanged;

            Command_Login = new RelayCommand(onLogin);
            Command_Disconnected = new RelayCommand(onDisconnected);
            Command_CancelDownloadPlugin = new RelayCommand(onCancelDownloadPlugin);
            Command_SaveDevicePassword = new RelayCommand(onSaveDevicePassWord);
            Command_GenerateNewPassword = new RelayCommand<string>(onGenerateNewPassword, canGenerateNewPassword);

            _authenticationMethods = new ObservableCollection<AuthenticationMethod>();
            _authenticationMethods.Add(new AuthenticationMethod()
            {
                AuthenticationType = EAuthenticationType.WINDOWS,
                AuthenticationName = "Authentification Windows"
            });
            _authenticationMethods.Add(new AuthenticationMethod()
            {
                AuthenticationType = EAuthenticationType.STANDARD,
                AuthenticationName = "Authentification standard"
            });
            _authenticationMethods.Add(new AuthenticationMethod()
            {
                AuthenticationType = EAuthenticationType.IP,
                AuthenticationName = "Authentification IP"
            });
            // Standard authentication, the second entry, is the default. Setting the field
            // directly raises no notification during construction.
            _authenticationMethodChoose = _authenticationMethods[1];

            AutomaticallyLogin = COptions.Instance.AutomaticallyLogin;

            // The timer is created later on the UI dispatcher, so it exists only once this
            // delegate has run. Its Tick is raised on that dispatcher thread.
            Deployment.Current.Dispatcher.BeginInvoke(delegate ()
            {
                timer = new DispatcherTimer();
                timer.Interval = new TimeSpan(0, 0, 15);

                timer.Tick += timer_Tick;
            });

            // Receives every NotificationMessageAction<bool> sent without a token on the default
            // messenger. Replying Execute(true) lets the sender close.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<GalaSoft.MvvmLight.Messaging.NotificationMessageAction<bool>>(this, onCanClose);
        }

        /// <summary>
        /// With no session token, closing is allowed at once. With a token, only "CanCloseCaller"
        /// is answered, after the logout calls run on a worker thread. Other notifications get no
        /// reply from here.
        /// </summary>
        private void onCanClose(GalaSoft.MvvmLight.Messaging.NotificationMessageAction<bool> e)
        {
            if (ViewModelLocator.Instance.Datas.Token == null)
            {
                e.Execute(true);
                return;
            }

            if (e.Notification == "CanCloseCaller")
            {
                Thread t = new Thread(onThreadToClose);
                t.Start(e);
            }
        }

        /// <summary>
        /// Logout steps that never block closing. It leaves the social network when the profile has
        /// collaboration guids. For a CLIENTSIPLYNC device that is not IsOneNumber and is monitored
        /// by the server, it calls TWS_WebRegisterVirtualSip for the current device. Exceptions are
        /// only logged, and the close reply is sent in all cases.
        /// </summary>
        private async void onThreadToClose(object parameter)
        {
            GalaSoft.MvvmLight.Messaging.NotificationMessageAction<bool> newParameter = parameter as GalaSoft.MvvmLight.Messaging.NotificationMessageAction<bool>;

            try
            {
            if (ViewModelLocator.Instance.Datas.UserProfile.CollaborationGuids != null && ViewModelLocator.Instance.Datas.UserProfile.CollaborationGuids.Count > 0)
            {
                await CWebServicesManager.Instance.SocialCollaboration.TWS_DisconnectFromSocialNetwork(ViewModelLocator.Instance.Datas.Token.Guid, string.Empty);
            }

            if (ViewModelLocator.Instance.Datas.myMonitoredDevice.Type == EDeviceType.CLIENTSIPLYNC
                && !ViewModelLocator.Instance.Datas.myMonitoredDevice.IsOneNumber
                && ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.IsMonitoredByServer)
            {
                await CWebServicesManager.Instance.ToolKit.TWS_WebRegisterVirtualSip(ViewModelLocator.Instance.Datas.Token.Guid, "TWS-CAL", ViewModelLocator.MyContact.CurrentDevice.Number);
            }
            }
            catch (Exception ex)
            {
                CLogger.Warn(ex.Message);
            }

            GalaSoft.MvvmLight.Messaging.NotificationMessageAction<bool> currentparameter = newParameter;
            // The reply runs on the UI dispatcher, because this method runs off the UI thread.
            Deployment.Current.Dispatcher.BeginInvoke(delegate ()
            {
                currentparameter.Execute(true);
            });
        }

        /// <summary>
        /// Saves credentials when Logged becomes LOGGED. DISCONNECT and all other property names do
        /// nothing.
        /// </summary>
        void LoginViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Logged" && Logged == LOGIN.DISCONNECT)
            {
                return;
            }

            if (e.PropertyName == "Logged" && Logged == LOGIN.LOGGED)
            {
                saveLogin();
            }
        }
        #endregion

        #region [Logic Method]

        /// <summary>
        /// Returns the first saved login flagged LastUse, or null. saveLogin leaves at most one
        /// entry flagged.
        /// </summary>
        COptionLoginInfo getLastLoginUse()
        {
            COptionLoginInfo optLogin = COptions.Instance.LoginInfos.FirstOrDefault(u => u.LastUse);
            return optLogin;
        }

        /// <summary>
        /// Returns the still-encrypted stored password of the first exact name match. Returns null
        /// for an empty or unknown name.
        /// </summary>
        string getUserPassword(string username)
        {
            if (!string.IsNullOrEmpty(username))
            {
                COptionLoginInfo optLogin = COptions.Instance.LoginInfos.FirstOrDefault(u => u.Username == username);

                if (optLogin != null)
                    return optLogin.Password;
            }
            return null;
        }

        /// <summary>
        /// Keyed cipher shared by the Username setter, Start and saveLogin, so passwords saved by
        /// saveLogin decrypt with the same key.
        /// </summary>
        CCryptage cryptage = new CCryptage(SKey.__KEY__AUTHENTICATION__);

        public void Start()
        {
            bool autoPath = CSettings.WindowsIdentity.HasDomain;
            bool AuthMethodsWindowsSecurity = false;
            bool IsUser = false;
            bool AuthMethodsWindows = false;

            if (CSettings.AutoConnectInfos != null)
            {
                // Methods are uppercased and split on '|', and the first element decides the
                // WindowsSecurity and Windows cases. For example, "windows|tws" becomes
                // ["WINDOWS","TWS"] and can auto-connect through Windows, while "TWS|WINDOWS" only
                // fills in the username. A null list becomes one empty element.
                string[] AuthMethods = (CSettings.AutoConnectInfos.AuthMethods ?? string.Empty).ToUpper().Split('|');
                if (AuthMethods[0] == "WINDOWSSECURITY")
                {
                    CLogger.Info("Use WindowsSecurity AuthMethods");
                    AuthMethodsWindowsSecurity = true;
                }
                if (AuthMethods.Contains("WINDOWS"))
                {
                    if (string.IsNullOrWhiteSpace(this.Username))
                        this.Username = CSettings.WindowsIdentity.UserName;

                    if (!string.IsNullOrWhiteSpace(this.Username) && AuthMethods[0] == "WINDOWS")
                    {
                        CLogger.Info("Use Windows AuthMethods with username " + CSettings.Instance.Username);
                        AuthMethodsWindows = true;
                    }
                }
                IsUser = CSettings.AutoConnectInfos.IsUser;
            }

            // A username from CSettings overrides the Windows identity set above. Going through
            // the setter, it may also load a saved password.
            if (!string.IsNullOrWhiteSpace(CSettings.Instance.Username))
                this.Username = CSettings.Instance.Username;

            // Connects at once with no password in three cases: the authentication page is
            // disabled; the machine has a domain, WindowsSecurity comes first and the connect info
            // is a user; or Windows comes first and a username is known. Example: page enabled, no
            // domain, AuthMethods "WINDOWS" and a non-empty identity name take the third case.
            if (!CSettings.Instance.UseAuthenticationPage || (autoPath && AuthMethodsWindowsSecurity != false && IsUser != false) || AuthMethodsWindows)
            {
                DisplayLoginPage = false;
                Connecting = true;
                CInit.Start(Username, null);
            }
            else
            {
                // Otherwise the last-used login is restored. It connects at once only when
                // automatic login is on and this is not a restart; otherwise SaveLogin is ticked
                // so the next success saves again.
                COptionLoginInfo optLogin = getLastLoginUse();
                if (optLogin != null)
                {
                    Username = optLogin.Username;
                    Password = cryptage.DecrypterChaineOuPas(optLogin.Password);

                    if (COptions.Instance.AutomaticallyLogin && !COptions.Instance.IsRestart)
                    {
                        DisplayLoginPage = false;
                        Connecting = true;
                        CInit.Start(Username, Password);
                    }
                    else
                    {
                        SaveLogin = true;
                    }
                }
            }

            // The restart flag suppresses one automatic login and is then cleared and saved.
            if (COptions.Instance.IsRestart)
            {
                COptions.Instance.IsRestart = false;
                COptions.Instance.Save();
            }
        }

        #region Save Login Infos

        /// <summary>
        /// Clears LastUse on every saved login, then flags or creates the entry for the current
        /// username. A password is encrypted and stored only when non-empty, so an empty Password
        /// keeps the one already stored. With an empty username no entry is flagged. The
        /// automatic-login choice is saved in all cases.
        /// </summary>
        private void saveLogin()
        {
            COptions.Instance.LoginInfos.ForEach(u => u.LastUse = false);

            if (!string.IsNullOrEmpty(Username))
            {
                COptionLoginInfo optLogin = COptions.Instance.LoginInfos.FirstOrDefault(u => u.Username == Username);

                if (optLogin == null && !string.IsNullOrEmpty(Username))
                {
                    optLogin = new COptionLoginInfo()
                    {
                        Username = Username,
                        LastUse = true
                    };

                    if (!string.IsNullOrEmpty(Password))
                        optLogin.Password = cryptage.EncrypterChaine(Password);

                    COptions.Instance.LoginInfos.Add(optLogin);
                }
                else
                {
                    if (!string.IsNullOrEmpty(Password))
                        optLogin.Password = cryptage.EncrypterChaine(Password);

                    optLogin.LastUse = true;
                }
            }

            COptions.Instance.AutomaticallyLogin = AutomaticallyLogin;
            COptions.Instance.Save();
        }
        #endregion

        #endregion

        #region Login And Other Informations

        /// <summary>
        /// On success it saves the login when SaveLogin is ticked and broadcasts "OpenView". This
        /// save can repeat the one already made through Logged. For false, nothing happens beyond
        /// the dispatch.
        /// </summary>
        public void IsLogged(bool isLogged)
        {
            if (Deployment.Current.Dispatcher.CheckAccess())
            {
                if (isLogged)
                {
                    if (SaveLogin)
                        saveLogin();

                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<GalaSoft.MvvmLight.Messaging.NotificationMessage>(new GalaSoft.MvvmLight.Messaging.NotificationMessage(this, "OpenView"), "OpenView");
                }                
            }
            else
            {
                Deployment.Current.Dispatcher.BeginInvoke(() => IsLogged(isLogged));
            }            
        }

        /// <summary>
        /// Sets the value and the message together on the UI thread, re-posting itself when called
        /// from another thread.
        /// </summary>
        public void SetValueProgress(double value, string message)
        {
            if (Deployment.Current.Dispatcher.CheckAccess())
            {                
                ConnectionValueProgress = value;
                ConnectionMessage = message;
            }
            else
            {
                Deployment.Current.Dispatcher.BeginInvoke(() => SetValueProgress(value, message));
            }
        }

        #endregion

        #region After login

        /// <summary>
        /// Reports success by calling IsLogged(true).
        /// </summary>
        public void Connect()
        {
            IsLogged(true);
        }

        /// <summary>
        /// On the UI thread it closes the main view via "CloseView", clears ViewModelLocator and
        /// shows the login page again. It then resets progress and turns the optional server
        /// message into ErrorMessage; a null message clears any earlier error.
        /// </summary>
        public void Disconnect(string message = null)
        {
            if (Deployment.Current.Dispatcher.CheckAccess())
            {
                CLogger.Info("Disconnected");
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<GalaSoft.MvvmLight.Messaging.NotificationMessage>(new GalaSoft.MvvmLight.Messaging.NotificationMessage(this, "CloseView"), "CloseView");

                ViewModelLocator.Clear();
                IsLogged(false);
                DisplayLoginPage = true;
                Connecting = false;

                SetValueProgress(0, string.Empty);
                setErrorMessage(message);
            }
            else
            {
                Deployment.Current.Dispatcher.BeginInvoke(() => Disconnect(message));
            }
        }

        #endregion

        #region Message d'erreur

        /// <summary>
        /// Maps a server code, optionally followed by a space and an argument, to localized text;
        /// the second space-separated word replaces {0}. The tests use StartsWith, so longer codes
        /// come before their prefixes: "not_authorized_voip" before "not_authorized",
        /// "incorrect_password_or_user" before "incorrect_password", "api_key_dynamic_key_expired"
        /// before "api_key". Unknown codes are shown as received.
        /// </summary>
        void setErrorMessage(string message)
        {
            if (string.IsNullOrEmpty(message))
            {
                ErrorMessage = string.Empty;
                return;
            }

            CLogger.Warn(message);

            string[] msg = message.Split(' ');
            if (message.StartsWith("user_disabled"))
            {
                ErrorMessage = LangHelper.GetString("login_user_disabled").Replace("{0}", msg[1]);
            }
            else if (message.StartsWith("not_authorized_voip"))
            {
                ErrorMessage = LangHelper.GetString("login_not_authorized_voip");
            }
            else if (message.StartsWith("not_authorized"))
            {
                ErrorMessage = LangHelper.GetString("login_not_authorized");
            }
            else if (message.StartsWith("user_not_found"))
            {
                ErrorMessage = LangHelper.GetString("login_user_not_found");
                // Sets the field instead of Username so the setter does not clear the message just
                // set or look up a saved password. The view is still notified.
                _username = string.Empty;
                RaisePropertyChanged("Username");
            }
            else if (message.StartsWith("incorrect_password_or_user")
                || message.StartsWith("password_must_be_filled"))
            {
                ErrorMessage = LangHelper.GetString("login_incorrect_password_or_user");
            }
            else if (message.StartsWith("incorrect_password"))
            {
                ErrorMessage = LangHelper.GetString("login_incorrect_password");
            }
            else if (message.StartsWith("ldap_server_address_not_configured"))
            {
                ErrorMessage = LangHelper.GetString("login_ldap_server_address_not_configured");
            }
            else if (message.StartsWith("parameter_ldap_must_be_filled"))
            {
                ErrorMessage = LangHelper.GetString("login_parameter_ldap_must_be_filled").Replace("{0}", msg[1]);
            }
            else if (message.StartsWith("unable_to_connect_ldap"))
            {
                ErrorMessage = LangHelper.GetString("login_unable_to_connect_ldap").Replace("{0}", msg[1]);
            }
            else if (message.StartsWith("connection_error_ldap"))
            {
                ErrorMessage = LangHelper.GetString("login_connection_error_ldap");
            }
            else if (message.StartsWith("unkown_user_ldap"))
            {
                ErrorMessage = LangHelper.GetString("login_unkown_user_ldap").Replace("{0}", msg[1]);
            }
            else if (message.StartsWith("not_authentificated_windows"))
            {
                ErrorMessage = LangHelper.GetString("login_not_authentificated_windows").Replace("{0}", msg[1]);
            }
            else if (message.StartsWith("unknown_authentication_method"))
            {
                ErrorMessage = LangHelper.GetString("login_unknown_authentication_method").Replace("{0}", msg[1]);
            }
            else if (message.StartsWith("device_not_found"))
            {
                ErrorMessage = LangHelper.GetString("login_device_not_found");
            }
            else if (message.StartsWith("user_password_not_configured"))
            {
                ErrorMessage = LangHelper.GetString("login_password_not_configured").Replace("{0}", msg[1]);
            }
            else if (message.StartsWith("api_key_dynamic_key_expired"))
            {
                ErrorMessage = LangHelper.GetString("login_dynamic_key_expired");
            }
            else if (message.StartsWith("api_key"))
            {
                // Any other api_key code shows the localized "Error" text followed by the raw
                // message.
                ErrorMessage = LangHelper.GetString("Error") + " : " + message;
            }
            else
            {
                ErrorMessage = message;
            }
        }

        #endregion
        #region Plugin
        /// <summary>
        /// Fires 15 seconds after a download starts and announces IsDownloading. It then stops, so
        /// it does not fire again until the setter restarts it.
        /// </summary>
        void timer_Tick(object sender, EventArgs e)
        {
            RaisePropertyChanged("IsDownloading");
            timer.Stop();
        }
        #endregion

        #region SL Launcher

        /// <summary>
        /// Gets the Desktop folder through WScript.Shell and scans it for shortcuts whose
        /// lower-cased name contains "appname". It builds a command line from the quoted target
        /// path followed by the shortcut's arguments. The last matching shortcut wins, and the
        /// result is empty when none match. AutomationFactory requires Silverlight elevated trust
        /// outside the browser.
        /// </summary>
        private string GetSLLauncherCommand()
        {
            string SLLauncherCommand = "";
            string myDocumentPath;

            using (dynamic shell = AutomationFactory.CreateObject("WScript.Shell"))
            {
                myDocumentPath = shell.SpecialFolders("Desktop");
            }

            using (dynamic shellApp = AutomationFactory.CreateObject("Shell.Application"))
            {
                dynamic dirApp = shellApp.NameSpace(myDocumentPath);
                dynamic folderItems = dirApp.Items();

                foreach (var item in folderItems)
                {
                    if (item.IsLink)
                    {
                        string name = item.Name.ToLower();
                        if (name.Contains("appname"))
                        {
                            dynamic link = item.GetLink();
                            SLLauncherCommand = "\"" + link.Path + "\" " + link.Arguments;
                        }
                    }
                }
            }
            return SLLauncherCommand;
        }

        /// <summary>
        /// Runs the command through WScript.Shell. An empty command does nothing, and any failure,
        /// including missing automation support, is swallowed.
        /// </summary>
        public static void StartAgain(string SLLauncherCommand)
        {
            if (!string.IsNullOrEmpty(SLLauncherCommand))
            {
                try
                {
                    using (dynamic shell = AutomationFactory.CreateObject("WScript.Shell"))
                    {
                        shell.Run(SLLauncherCommand);
                    }
                }
                catch { }
            }
        }
        #endregion
    }
}
