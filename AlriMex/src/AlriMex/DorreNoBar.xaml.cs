/*
 * A WPF call bar control that starts the telephony session and shows the user's identity, a
 * contact search bar and call or hang-up buttons. The constructor checks the configuration, loads
 * contacts and fills in the user details from the profile. It then wires the timers and search
 * events, registers itself as the view of the CTI controller and starts the default device
 * monitor. If the profile lacks the required licence, the application shuts down. The search bar
 * opens on mouse enter or typed text and closes through a one-second timer; two flags record which
 * open and close animations have already run. The controller calls back through DisplayCall,
 * DisplayDetails, DisplayError and ChangePassword, which do their UI work through
 * Dispatcher.Invoke so they can be called from other threads.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Threading;
using System.Windows.Threading;
using DorreNo;
using AlriMex.Configuration;
using TWS_Interfaces;
using WPFLocalizeExtension.Engine;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows.Controls.Primitives;
using AlriMex.Libs.CustomStyles;
using ZenvoTec;
using ZenvoTec.Config;
using ZenvoTec.Utils;
using Prironor.Trace;
using System.Text.RegularExpressions;

namespace AlriMex
{
    public partial class DorreNoBar : UserControl, IDorreNoView
    {
        /// <summary>
        /// Holds the storyboard started by ChangePassword. A non-null value means the invalid
        /// password panel is open; closeInvalidPassword tests it and resets it to null.
        /// </summary>
        private Storyboard _openInvalidPassword;

        /// <summary>
        /// Constructor
        /// </summary>
        public DorreNoBar()
        {
            // Any exception during startup, including a failed profile load from the web services,
            // ends in a message box and application shutdown.
            try
            {
                // Startup only continues when CheckConfig returns true; otherwise the else branch
                // shuts the application down.
                if (Configuration.CConfiguration.CheckConfig())
                {
                    //Affichage du splashscreen
                    SplashScreen splashScreen = new SplashScreen(StyleActivated.Asm, "Resources\\SplashScreen.png");
                    // Show(false, true) means no auto close and topmost, so the splash stays up
                    // until the explicit Close further down.
                    splashScreen.Show(false, true);

                    ClTrace.WriteLine("Load Contacts");

                    Configuration.CConfiguration.LoadContacts();

                    ClTrace.WriteLine("InitializeComponent");

                    // Must run before any named element (myNotifyIcon, mySearchBox,
                    // invalidPassword, textLogin) is used below.
                    InitializeComponent();

                    // The tray icon and the bar stay hidden while services start and are made
                    // visible once the splash closes.
                    myNotifyIcon.Visibility = Visibility.Hidden;
                    this.Visibility = Visibility.Hidden;

                    // If the profile has no user info or an empty device list, Devices[0] throws
                    // and the bar shows the localized "Disconnected" text instead of aborting
                    // startup.
                    try
                    {
                        CContext.Controllers.Settings.Username = ZenvoTec.Utils.CDataUtils.UserProfile.User.UserInfos.Username;
                        // The phone number shown and stored is always that of the first device in
                        // the profile.
                        CContext.Controllers.Settings.PhoneNumber = ZenvoTec.Utils.CDataUtils.UserProfile.User.Devices[0].Number;
                        DisplayDetails(CContext.Controllers.Settings.Username, CContext.Controllers.Settings.PhoneNumber);
                    }
                    catch
                    {
                        DisplayError("Disconnected");
                    }
                    ClTrace.WriteLine("Init Timers");

                    //Timer de fermeture de la barre de recherche
                    _timer.Tick += timer_Tick;
                    // 1000 ms: the search bar closes one second after the timer starts. The timer
                    // is only started later, by clearing the text or by the mouse leaving, and
                    // opening the bar stops it again.
                    _timer.Interval = new TimeSpan(0, 0, 0, 0, 1000);

                    //Timer qui sauvegarde la position de la fenetre (toutes les 30 minutes)
                    _timerSavePositionWindow.Tick += onTimerTickSavePositionWindowTick;
                    // 1000 * 60 * 30 = 1,800,000 ms, so the position is saved every 30 minutes.
                    // The timer starts here and keeps ticking for the life of the control.
                    _timerSavePositionWindow.Interval = new TimeSpan(0, 0, 0, 0, 1000 * 60 * 30);
                    _timerSavePositionWindow.Start();

                    //Initialisation du DorreNoBar
                    DorreNoRectangle.Height = 24;
                    // A height of 0 is the test the mouse handlers use for "invalid password panel
                    // closed", so it must start at 0 or the search bar would never open.
                    invalidPassword.Height = 0;
                    mySearchBox.Height = 0;

                    //Initialiser evenements
                    mySearchBox.OnTextChanged += mySearchBox_OnTextChanged;
                    mySearchBox.OnResultSearch += mySearchBox_OnResultSearch;

                    ClTrace.WriteLine("Start CTI");

                    //Initialisation des services
                    CContext.Controllers.Cti.DorreNoView = this;
                    // The view is assigned before the monitor starts so that callbacks from the
                    // monitor already have a view to update.
                    CContext.Controllers.Cti.StartDefaultDeviceMonitor();

                    // PDU tracing is started only when the setting asks for it.
                    if (CContext.Controllers.Settings.StartPduTrace)
                        CContext.Controllers.Cti.StartPduTrace();

                    
                    splashScreen.Close(TimeSpan.Zero);
                    myNotifyIcon.Visibility = Visibility.Visible;
                    this.Visibility = Visibility.Visible;

                    // Runs after the bar is visible: the profile must authorize at least one of
                    // the two application codes, otherwise startup ends with a licensing message.
                    if (!CDataUtils.UserProfile.AuthorizedApplications.Contains("TWS-OMK") && !CDataUtils.UserProfile.AuthorizedApplications.Contains("TWS-CAL"))
                    {
                        MessageBox.Show("Licensing error");
                        Application.Current.Shutdown();
                    }
                }
                else
                {
                    MessageBox.Show("Configuration error");

                    Application.Current.Shutdown();
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show("Can't load user parameters, because the web services are not accessible or the user don't exist");
                ClTrace.WriteLine("Error : AlriMex.DorreNoBar.DorreNoBar() : {0}", exception.Message);
                Application.Current.Shutdown();
            }
        }

        /// <summary>
        /// Timer de sauvegarde de la position de la barre d'appel
        /// </summary>
        private DispatcherTimer _timerSavePositionWindow =new DispatcherTimer();
        /// <summary>
        /// Stores the main window's current Left and Top under the configured position key on every
        /// 30-minute tick.
        /// </summary>
        private void onTimerTickSavePositionWindowTick(object sender, EventArgs e)
        {
            CConfiguration.SavePosition(CConfig.Instance.DorreNoBarPosition, Application.Current.MainWindow.Left, Application.Current.MainWindow.Top);
        }

        /// <summary>
        /// Affiche le resultat de la Recherche de contact
        /// </summary>
        /// <param name="contacts"></param>
        void mySearchBox_OnResultSearch(ZenvoTec.Datas.CContact[] contacts)
        {
            // A null contact array closes the result panel and a non-null one opens it. The flag
            // makes sure each animation runs only on a state change. The array, even null, is
            // still passed to DisplayResultSearch.
            Storyboard sb;
            if (contacts == null)
            {
                if (_searchResultIsOpen)
                {
                    sb = (Storyboard)FindResource("CloseSearchBarResult");
                    sb.Begin();
                    _searchResultIsOpen = false;
                }
            }
            else
            {
                if (!_searchResultIsOpen)
                {
                    sb = (Storyboard)FindResource("OpenSearchBarResult");
                    sb.Begin();
                    _searchResultIsOpen = true;
                }
            }
            displaySearchResult.DisplayResultSearch(contacts);
        }

        /// <summary>
        /// Etat de la fenetre Ouverte/Fermée
        /// </summary>
        private bool _searchBarIsOpen = false;
        /// <summary>
        /// Besides the result handler, dorreNo_SearchBarClosing also resets this flag when it
        /// closes the bar with empty text.
        /// </summary>
        private bool _searchResultIsOpen = false;

        #region OPEN SEARCH
        /// <summary>
        /// Event TextChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mySearchBox_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Empty text arms the one-second close timer. Any text opens the bar, which also stops
            // a pending close.
            if (String.IsNullOrEmpty(mySearchBox.Text))
                _timer.Start();
            else
                dorreNo_SearchBarOpening();
        }

        /// <summary>
        /// Ouverture TOTAL de la barre de recherche
        /// </summary>
        private void dorreNo_SearchBarOpening()
        {
            // The animation and focus happen only on the closed-to-open transition, but the timer
            // is stopped every time so a pending close is cancelled.
            if (!_searchBarIsOpen)
            {
                Storyboard sb = (Storyboard)FindResource("OpenSearchBar");
                sb.Begin();
                _searchBarIsOpen = true;

                mySearchBox.SetTextBoxFocus();
            }
            _timer.Stop();
        }

        /// <summary>
        /// Fermeture TOTAL de la barre de recherche
        /// </summary>
        private void dorreNo_SearchBarClosing()
        {
            // Both branches play CloseSearchBar. Only the empty-text branch clears the found
            // contacts and marks the results closed; with text, _searchResultIsOpen stays as it
            // was.
            if (_searchBarIsOpen)
            {
                Storyboard sb;
                if (String.IsNullOrEmpty(mySearchBox.Text))
                {
                    sb = (Storyboard)FindResource("CloseSearchBar");
                    displaySearchResult.ClearContactsFounded();
                    sb.Begin();
                    _searchResultIsOpen = false;
                    _searchBarIsOpen = false;
                }
                else
                {
                    //La barre de recherche peut etre garder ouverte, seul les 
                    //resultats de la barre de recherche peuvent etre fermés
                    sb = (Storyboard)FindResource("CloseSearchBar");
                    sb.Begin();
                    _searchBarIsOpen = false;
                }
            }
            // Stopping here makes the close timer fire only once per start.
            _timer.Stop();
        }

        /// <summary>
        /// Timer Fermeture de la barre de recherche
        /// </summary>
        private DispatcherTimer _timer = new DispatcherTimer();
        private void timer_Tick(object sender, EventArgs e)
        {
            // Fires one second after _timer.Start, closing the bar unless opening stopped the
            // timer first.
            dorreNo_SearchBarClosing();
        }

        /// <summary>
        /// Ouverture de la barre de Recherche
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void UserControl_MouseEnter(object sender, MouseEventArgs e)
        {
            // Tries to bring the window forward before opening the search bar.
            ActivateApplication();

            // The search bar does not open while the invalid password panel has height.
            if (invalidPassword != null && invalidPassword.Height == 0)
                dorreNo_SearchBarOpening();
        }

        /// <summary>
        /// Fermeture de la barre d'appel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void UserControl_MouseLeave(object sender, MouseEventArgs e)
        {
            //Ne plus fermer la barre de recherche si au moins une lettre est entrée
            if (String.IsNullOrEmpty(mySearchBox.Text) && (invalidPassword != null && invalidPassword.Height == 0))
                _timer.Start();
        }
        #endregion

        /// <summary>
        /// Faire apparaitre le btn d'appel ou le btn d'hang up.
        /// </summary>
        /// <param name="onLine"></param>
        public void DisplayCall(bool onLine)
        {
            // Exactly one of the call and hang-up buttons is visible: hang up while on line, call
            // otherwise.
            if (onLine)
            {
                showCallButton(btnCall, Visibility.Hidden);
                showCallButton(btnHangUp, Visibility.Visible);
            }
            else
            {
                showCallButton(btnCall, Visibility.Visible);
                showCallButton(btnHangUp, Visibility.Hidden);
            }
        }

        /// <summary>
        /// Afficher le bouton d'appel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="visibility"></param>
        private void showCallButton(Button sender, Visibility visibility)
        {
            // Synchronous hop to the control's dispatcher so the controller can call DisplayCall
            // from any thread.
            this.Dispatcher.Invoke((Action)(() => sender.Visibility = visibility));
        }

        /// <summary>
        /// Affiche les détails de DorreNo dans la fenêtre de détail (Login, NumeroDeTéléphone)
        /// </summary>
        /// <param name="username"></param>
        /// <param name="phoneNumber"></param>
        public void DisplayDetails(string username, string phoneNumber)
        {
            //fermeture IDP
            closeInvalidPassword();
            // Example: username "abc" with number "100" gives "abc - 100"; an empty username gives
            // just "100".
            string text = string.Empty;
            if (!String.IsNullOrEmpty(username))
                text += username + " - ";
            text += phoneNumber;
            this.Dispatcher.Invoke((Action)(() => textLogin.Text = text));
        }

        /// <summary>
        /// Affiche les erreurs DorreNo dans la fenêtre de détail (Login, NumeroDeTéléphone)
        /// </summary>
        /// <param name="message"></param>
        public void DisplayError(string message)
        {
            // The message is used as a resource key. If the lookup throws, the text becomes
            // "Error". Each branch calls closeInvalidPassword, but after the first call the field
            // is null and later calls do nothing.
            string lex_message = string.Empty;
            try
            {
              // Keys such as "Disconnected", passed by the constructor, are looked up in the
              // "resources" dictionary of the AlriMex assembly for the current culture.
              lex_message = WPFLocalizeExtension.Engine.LocalizeDictionary.Instance.GetLocalizedObject<string>("AlriMex", "resources", message, LocalizeDictionary.Instance.Culture);
              //on ferme IDP
              closeInvalidPassword();
            }
            catch (Exception)
            {
                lex_message = "Error";
                //on ferme IDP
                closeInvalidPassword();
            }
            finally
            {
                // Runs on both paths, so textLogin always receives either the localized text or
                // "Error".
                this.Dispatcher.Invoke((Action)(() => textLogin.Text = lex_message));
                //on ferme IDP
                closeInvalidPassword();
            }
        }
        /// <summary>
        /// Pour fermer le mode admin après le changement de passe rapide
        /// </summary>
        private void closeInvalidPassword()
        {
            // Acts only when ChangePassword has opened the panel. Clearing the field afterwards
            // makes repeated calls no-ops.
            if (_openInvalidPassword != null)
            {
                Application.Current.Dispatcher.Invoke((Action)(() =>
                    {
                        Storyboard sb = (Storyboard)FindResource("CloseInvalidPassword");
                        sb.Begin();
                    }));
                _openInvalidPassword = null;
            }
        }
        #region BTN_CALL // BTN_HANGUP // BTN_MINIMIZE //BTN_SEARCH
        /// <summary>
        /// CALL
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCall_Click(object sender, RoutedEventArgs e)
        {
            //Si une recherche est en cours
            string number = string.Empty;
            // The search text takes priority; with no text the clipboard is used. A non-text
            // clipboard yields null, and nothing is dialed when the result is empty. Unlike the
            // tooltip, the raw text is dialed without cleanup.
            if (String.IsNullOrEmpty(mySearchBox.Text))
                number = Clipboard.GetData(DataFormats.Text) as string;
            else
                number = mySearchBox.Text;

            if (!String.IsNullOrEmpty(number))
                CContext.Controllers.Cti.MakeCallByDefaultDevice(number);
        }

        /// <summary>
        /// HANGUP
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnHangUp_Click(object sender, RoutedEventArgs e)
        {
            CContext.Controllers.Cti.HangUpDefaultDevice();
        }

        /// <summary>
        /// Etat de l'appel dans le tooltip
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCall_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
            // The tooltip starts with the localized "Call" and appends the number that a click
            // would dial, after cleanup.
            string data = WPFLocalizeExtension.Engine.LocalizeDictionary.Instance.GetLocalizedObject<string>("AlriMex", "resources", "Call", LocalizeDictionary.Instance.Culture);
            string number = string.Empty;
            if (String.IsNullOrEmpty(mySearchBox.Text))
                number = Clipboard.GetData(DataFormats.Text) as string;
            else
                number = mySearchBox.Text;

            // The tooltip takes its number from the same sources as btnCall_Click: search text
            // first, then clipboard.
            if (!String.IsNullOrEmpty(number))
            {
                string text = "";
                //Nettoyage du chiffre rentré
                number = Regex.Replace(number, "[^\\+\\*\\#\\(\\)\\[\\]0123456789]", "");
                //Enleve les crochets pour permettre la super recherche
                number = number.Replace('[', '(').Replace(']', ')');

                // Keeps digits anywhere, + * # only at index 0 and parentheses only after index 0.
                // Example: "+33 [1] 23" becomes "+33[1]23", then "+33(1)23", and all characters
                // are kept. Another example: "a#12+3" becomes "#12+3", then "#123" because the
                // later + is dropped.
                for (int i = 0; i < number.Length; i++)
                {
                    if (Char.IsDigit(number[i])
                        || (number[i] == '+' && i == 0)
                        || (number[i] == '*' && i == 0)
                        || (number[i] == '#' && i == 0)
                        || (number[i] == '(' && i > 0)
                        || (number[i] == ')' && i > 0)
                        )
                    {
                        text = text + number[i];
                    }
                }

                // If cleanup leaves nothing, the tooltip shows only the localized "Call".
                if (!String.IsNullOrEmpty(text))
                    data += " : " + text;
            }
            
            ((Button)sender).ToolTip = data;
        }

        /// <summary>
        /// DRAG AND DROP
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Drop(object sender, DragEventArgs e)
        {
            // Dropped text is dialed as is. Drops without a text format do nothing.
            DataObject data = (DataObject)e.Data;
            string format = DataFormats.Text;

            string number = string.Empty;
            if (data.GetDataPresent(format))
            {
                number = (string)data.GetData(format);
                CContext.Controllers.Cti.MakeCallByDefaultDevice(number);
            }
        }

        /// <summary>
        /// MINIMIZE WINDOW
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMinimize_Click(object sender, RoutedEventArgs e)
        {
            // Hides every window of the application, not just this bar. The tray icon remains the
            // way back.
            foreach (Window window in Application.Current.Windows)
            {
                window.Hide();
            }

            //Affichage d'un message si c'est la premiere fois
            if (!alreadyDisplay)
            {
                // alreadyDisplay is static, so the tray balloon appears at most once per process,
                // whatever the number of bar instances.
                string balloonTitle = WPFLocalizeExtension.Engine.LocalizeDictionary.Instance.GetLocalizedObject<string>("AlriMex", "resources", "TrayNotify", LocalizeDictionary.Instance.Culture);
                string balloonMessage = WPFLocalizeExtension.Engine.LocalizeDictionary.Instance.GetLocalizedObject<string>("AlriMex", "resources", "TrayNotifyInfo", LocalizeDictionary.Instance.Culture);
                myNotifyIcon.ShowBalloonTip(balloonTitle, balloonMessage, Hardcodet.Wpf.TaskbarNotification.BalloonIcon.Info);

                alreadyDisplay = true;
            }
        }
        static private bool alreadyDisplay = false;

        /// <summary>
        /// Ouverture de la fenetre de Configuration
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Uses the single ConfigurationWindow instance, restoring it to Normal in case it
                // was minimized. Any failure is shown to the user instead of propagating.
                ConfigurationWindow configurationWindow = ConfigurationWindow.Instance;
                configurationWindow.Show();
                configurationWindow.Activate();
                configurationWindow.WindowState = WindowState.Normal;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Quitte la barre d'appel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            // The CTI controller is shut down before the application exits.
            CContext.Controllers.Cti.ShutDown();
            Application.Current.Shutdown();
        }
        #endregion

        #region DRAG AND DROP
        /// <summary>
        /// Fonction de deplace de la fenetre
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Called from a left-button-down handler, which DragMove needs, and moves the whole
            // main window.
            Application.Current.MainWindow.DragMove();
        }
        #endregion

        /// <summary>
        /// TENTE DE RECUPERER LE FOCUS ET LE METTRE EN AVANT PLAN
        /// </summary>
        public void ActivateApplication()
        {
            // If the control cannot take focus, a background thread retries on the main window.
            // Being a background thread, it does not keep the process alive.
            if(!this.Focus())
            {
                Thread task = new Thread(th_activateApplication) { IsBackground = true };
                task.Start();
            }
        }
        private void th_activateApplication()
        {
            // Up to 30 attempts. Each one checks focus on the UI thread and returns on success;
            // otherwise it clears Topmost, shows and activates the window, then sets Topmost again
            // to push it to the front.
            int count = 0;
            while (count < 30)
            {
                bool focus = false;
                this.Dispatcher.Invoke((Action)(() => focus = Application.Current.MainWindow.Focus()));
                if (focus) return;
                this.Dispatcher.Invoke((Action)(() => Application.Current.MainWindow.Topmost = false));
                this.Dispatcher.Invoke((Action)(() => Application.Current.MainWindow.Show()));
                this.Dispatcher.Invoke((Action)(() => Application.Current.MainWindow.Activate()));
                this.Dispatcher.Invoke((Action)(() => Application.Current.MainWindow.Topmost = true));
                count++;
            }
        }

        #region Invalid Password//UserNotFound
        /// <summary>
        /// Opens the invalid password panel on the application dispatcher. It clears any search
        /// results and both password boxes, then stores the storyboard in _openInvalidPassword so
        /// closeInvalidPassword knows the panel is open. Failures are only written to the console.
        /// </summary>
        public void ChangePassword()
        {
            Application.Current.Dispatcher.Invoke((Action)(() =>
            {
                try
                {
                    if (displaySearchResult != null)
                        displaySearchResult.ClearContactsFounded();

                    _openInvalidPassword = (Storyboard)FindResource("OpenInvalidPassword");
                    invalidPassword.inputConfirmPassword.Password = string.Empty;
                    invalidPassword.inputPassword.Password = string.Empty;
                    _openInvalidPassword.Begin();
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex.Message);
                }
            }));
        }
        #endregion
    }
}
