/*
 * Footer control that opens the application's secondary windows, either from its own buttons or
 * from "OpenWindow" messages sent through the MVVM Light messenger, with both routes going through
 * Open. Most targets are generic windows built with fixed sizes, but the stats viewer is an
 * external program. If its executable is missing under the user's application-data folder, the
 * user is asked to confirm, the zip is downloaded with a progress popup and extracted there, and
 * the program is then launched through WScript.Shell. The download and launch steps share
 * _pathToInstall, which OpenStatsWindow sets, and the launch needs _currentToken, which is read
 * when the control loads.
 */
using System;
using System.IO;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using TWS_Database;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Utils.CustomEventArgs;
using ZenvoTec.Utils.Extensions;
using ZenvoTec.ViewModels;
using DalvaTro;
using DalvaTro.GenericWindow;
using DalvaTro.PopUp;
using ZenvoTec.Utils;
using System.Runtime.InteropServices.Automation;
using System.Windows.Browser;
using System.Text;
using AlriMex.Applications;
using GalaSoft.MvvmLight.Messaging;
using AlriMex.Documents;
using AlriMex.ContactsManager;
using ZenvoTec.ViewModels.CallerModels.Contacts;
using AlriMex.Caller.Components;
using GalaSoft.MvvmLight.Command;
using TWS_Localizing;

namespace AlriMex.Components
{
    public partial class DisplayFooter : UserControl
    {
        /// <summary>
        /// Session token taken from the view-model locator on Loaded; its Guid and UserGuid go on
        /// the stats viewer command line, and it stays null until Loaded runs.
        /// </summary>
        private CToken _currentToken;

        /// <summary>
        /// Install folder of the stats viewer; it is assigned only in OpenStatsWindow and then used
        /// for extraction and as the shell's working directory.
        /// </summary>
        private string _pathToInstall;
        private const string _filename="tws_statsviewer.exe";

        /// <summary>
        /// Popup showing download progress; it is created when the user accepts and closed when the
        /// download finishes, fails or is cancelled.
        /// </summary>
        private ConfirmationCaller _waiterDlProgress;
        private DisplayPopDownloadStatsViewer _currentPopupDlStatsViewer;

        #region Open methods
        private void onOpenWindow(NotificationMessage<ParametersWindowArgs> e)
        {
            Open(e.Content.WindowType, e.Content.Parameter);
        }

        private void OpenStatsWindow()
        {
            // The folder is ApplicationData\.Telvirex\TWS_StatsViewer, and whether the executable
            // exists there decides between launching it and offering a download.
            _pathToInstall = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".Telvirex", "TWS_StatsViewer");
            var path = Path.Combine(_pathToInstall, _filename);
            if (File.Exists(path))
            {
                openStatsViewer();
            }
            else
            {
                new ConfirmationCaller(
                getGrid(), 
                Languages.Language.DownloadStatsViewer, //--DateSource
                ConfirmationCaller.EPopupAction.OkCancel, //--EPopupAction
                double.NaN,  //--Width
                "TWS Stats Viewer", //--Title 
                onAcceptDlStatsViewer).Show();
            }
        }

        /// <summary>
        /// Downloads only if the user confirmed: it shows a progress popup with no buttons, then
        /// reads the zip asynchronously and leaves the rest to the WebClient handlers.
        /// </summary>
        private void onAcceptDlStatsViewer(object sender, ConfirmationEventArgs e)
        {
            if (e.IsOk)
            {
                var grid = getGrid();
                _currentPopupDlStatsViewer = new DisplayPopDownloadStatsViewer();
                _waiterDlProgress = new ConfirmationCaller(grid, 
                _currentPopupDlStatsViewer, //--DateSource
                ConfirmationCaller.EPopupAction.None, //--EPopupAction
                double.NaN,  //--Width
                "TWS Stats Viewer"); //--Title 
                _waiterDlProgress.Show();

                string filename = string.Format("http://{0}/tws/tws_caller/tws_statsviewer.zip", CSettings.Instance.Servername);
                // Appending the current time makes each request URL differ from the previous one.
                filename += "?date=" + DateTime.Now.ToString();

                System.Uri uripath = new Uri(filename);
                WebClient downloader = new WebClient();
                downloader.OpenReadCompleted += WebClient_OpenReadCompleted;
                downloader.DownloadProgressChanged += WebClient_DownloadProgressChanged;
                downloader.OpenReadAsync(uripath);
            }
        }

        /// <summary>
        /// Finds a Grid by following only the child at index 0 at each level, starting from the
        /// visual root, and the popups are attached to that grid; it returns null when GetChild
        /// yields null.
        /// </summary>
        private Grid getGrid(DependencyObject root=null)
        {
            if (root == null) root = VisualTreeHelper.GetRoot(this);
            var child = VisualTreeHelper.GetChild(root, 0);
            if (child == null) return null;
            if (child is Grid) return child as Grid;
            return getGrid(child);
        }

        private void WebClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // Forwards the 0 to 100 percentage to the progress popup.
            _currentPopupDlStatsViewer.ChangeValue(e.ProgressPercentage);
        }

        private void WebClient_OpenReadCompleted(object sender, OpenReadCompletedEventArgs e)
        {
            // Clears the popup's value on the dispatcher whatever the outcome.
            this.Dispatcher.BeginInvoke(() =>
                {
                    _currentPopupDlStatsViewer.ChangeValue(null);
                });

            // On an error or a cancel nothing is extracted and the viewer is not launched.
            if (e.Error != null || e.Cancelled)
            {
                _waiterDlProgress.Close();
                return;
            }

            if (!Directory.Exists(_pathToInstall)) Directory.CreateDirectory(_pathToInstall);
            // Extracts the downloaded stream into the install folder, after which openStatsViewer
            // expects _filename to be inside it.
            new UnZip(e.Result).Extract(_pathToInstall);

            _waiterDlProgress.Close();
            openStatsViewer();
        }

        private void openStatsViewer()
        {
            // Launches only when the app has elevated permissions and COM automation is available;
            // otherwise the method does nothing and shows no message.
            if (Application.Current.HasElevatedPermissions && AutomationFactory.IsAvailable)
            {
                var username = LoginModelLocator.Instance.Login.Username;
                var password = LoginModelLocator.Instance.Login.Password;
                // Each credential is UTF-8 encoded, then Base64 encoded, then URL encoded, and
                // null becomes empty; for example "ab" gives "YWI=", whose '=' padding is then
                // percent-encoded.
                username = (username == null) ? String.Empty :
                           HttpUtility.UrlEncode(Convert.ToBase64String(Encoding.UTF8.GetBytes(username)));
                password = (password == null) ? String.Empty :
                           HttpUtility.UrlEncode(Convert.ToBase64String(Encoding.UTF8.GetBytes(password)));

                var command = string.Format("{0} server:{1} username:{2} password:{3} token:{4} guid:{5}", _filename, CSettings.Instance.Servername, username, password, _currentToken.Guid, _currentToken.UserGuid);

                using (dynamic shell = AutomationFactory.CreateObject("WScript.Shell"))
                {
                    // Setting the working directory lets Run find the executable by its bare file
                    // name.
                    shell.CurrentDirectory = _pathToInstall;
                    shell.Run(command);
                }
            }
        }

        public void OpenEventLog(Object parameter = null)
        {
            // The parameter is passed through the shared MyDocuments instance before the window
            // opens.
            MyDocuments.Instance.Parameter = parameter;
            CGenericWindow.Open(new CGenericWindow(MyDocuments.Instance, "ActionsLog")
            {
                PictureTemplateName = "ActionLog",
                DefaultWidth = 600,
                DefaultHeight = 700,
                MinWidth = 600,
                MinHeight = 480,
            });
        }

        public static void OpenPreferences()
        {
            CGenericWindow.Open(new CGenericWindow(RalmeVik.MainWindowPreferences.Instance, "Preferences")
            {
                PictureTemplateName = "Configuration",
                DefaultWidth = 800,
                DefaultHeight = 600,
                MinWidth = 640,
                MinHeight = 480,
                CanMaximize = true
            });
        }

        public static void OpenContactsManager(CContactExt contact = null)
        {
            var body = new ContactsBody(); body.Parameter = contact;
            CGenericWindow.Open(new CGenericWindow(body, "ContactsManager")
            {
                PictureTemplateName = "Contacts",
                DefaultWidth = 800,
                DefaultHeight = 600,
                MinWidth = 640,
                MinHeight = 480,
                OnClosing = onContactsManagerClosing
            });
        }

        /// <summary>
        /// Broadcasts an empty notification with the "CloseContactsManager" token and lets the
        /// window close.
        /// </summary>
        private static void onContactsManagerClosing(object sender, System.ComponentModel.ClosingEventArgs e)
        {
            Messenger.Default.Send(new NotificationMessage(string.Empty), "CloseContactsManager");
            e.Cancel = false;
        }

        public static void OpenApplication()
        {
            CGenericWindow.Open(new CGenericWindow(new ApplicationsWindow(), "Applications")
            {
                PictureTemplateName = "WindowsApplication",
                DefaultWidth = 1024,
                DefaultHeight = 768,
                MinWidth = 640,
                MinHeight = 480,
            });
        }

        /// <summary>
        /// Maps a window type to its opener, and types without a case are ignored; for
        /// ContactsManger, a parameter that is not a CContactExt becomes null, so the manager opens
        /// with no contact.
        /// </summary>
        public void Open(EWindow type, Object parameter = null)
        {
            switch (type)
            {
                case EWindow.ActionLog:
                    OpenEventLog(parameter);
                    break;
                case EWindow.Applications:
                    OpenApplication();
                    break;
                case EWindow.ContactsManger:
                    OpenContactsManager(parameter as CContactExt);
                    break;
                case EWindow.Preferences:
                    OpenPreferences();
                    break;
                case EWindow.StatsViewer:
                    OpenStatsWindow();
                    break;
            }
        }
        #endregion

        public DisplayFooter()
        {
            InitializeComponent();
            Loaded += new RoutedEventHandler(DisplayFooter_Loaded);

            // The main window is the recipient and "OpenWindow" is the token, so only messages
            // sent with that token reach onOpenWindow.
            Messenger.Default.Register<NotificationMessage<ParametersWindowArgs>>(Application.Current.MainWindow, "OpenWindow", onOpenWindow);
        }

        private void DisplayFooter_Loaded(object sender, RoutedEventArgs e)
        {
            // Takes the token from the locator bound to LayoutRoot; a DataContext of another type
            // would make db null here.
            var db = (LayoutRoot.DataContext as ViewModelLocator);
            _currentToken = db.Datas.Token;
        }

        private void onClick(object sender, RoutedEventArgs e)
        {
            // Each footer button carries its own WindowType, and no parameter is passed.
            var button = sender as MyFooterButton;
            Open(button.WindowType);
        }

        private void TextBlock_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            GC.Collect();//Force the collector nobody should use this method!!
        }

        private void WrapPanel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Counts the whole 50-pixel slots in the panel's width: 120 pixels gives 2 and hides
            // separator2, 50 to 99 pixels hides all three, and under 50 pixels or from 200 pixels
            // up all stay shown.
            var w = (int)((sender as WrapPanel).ActualWidth / 50);
            // All separators are reset to visible first, so a wider size undoes an earlier
            // collapse.
            separator1.Visibility = System.Windows.Visibility.Visible;
            separator2.Visibility = System.Windows.Visibility.Visible;
            separator3.Visibility = System.Windows.Visibility.Visible;
            if (w == 1)
            {
                separator1.Visibility = System.Windows.Visibility.Collapsed;
                separator2.Visibility = System.Windows.Visibility.Collapsed;
                separator3.Visibility = System.Windows.Visibility.Collapsed;
            }
            else if (w == 2) separator2.Visibility = System.Windows.Visibility.Collapsed;
            else if (w == 3) separator3.Visibility = System.Windows.Visibility.Collapsed;
        }
    }
}
