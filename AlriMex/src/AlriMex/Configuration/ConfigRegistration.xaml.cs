/*
 * Binds a registration panel to the shared CRegistration singleton and reacts when its properties
 * change. The constructor makes the singleton the data context of layoutRoot and subscribes to its
 * PropertyChanged event. The handler moves onto the control's dispatcher thread before calling
 * checkMustClose. Outside wizard mode, IsValidKey turning false closes the configuration window,
 * shows a localized license error and shuts the application down. The register and unregister
 * buttons forward to the singleton, and the license hyperlink takes its target from the active
 * style's information.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using DorreNo;
using WPFLocalizeExtension.Engine;
using System.Diagnostics;

namespace AlriMex.Configuration
{
    /// <summary>
    /// Interaction logic for ConfigRegistration.xaml
    /// </summary>
    public partial class ConfigRegistration : UserControl
    {
        /// <summary>
        /// Holds the control itself, so the PropertyChanged handler can test thread access and
        /// reach the UI Dispatcher.
        /// </summary>
        private System.Windows.Threading.DispatcherObject dispatcherObject;

        public ConfigRegistration()
        {
            // Any exception during construction is discarded, which can leave the panel without
            // its data context or its subscription.
            try
            {
                this.InitializeComponent();

                // Insert code required on object creation below this point.
                this.dispatcherObject = this;
                this.layoutRoot.DataContext = ZenvoTec.Security.CRegistration.Instance;

                ZenvoTec.Security.CRegistration.Instance.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Instance_PropertyChanged);
            }
            catch { }
        }

        /// <summary>
        /// Dispatcher.Invoke is synchronous, so the raising thread waits until checkMustClose has
        /// finished on the UI thread; exceptions from either path are dropped.
        /// </summary>
        void Instance_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                if (   (this.dispatcherObject != null)
                    && (this.dispatcherObject.CheckAccess() == false))
                {
                    this.dispatcherObject.Dispatcher.Invoke(
                        System.Windows.Threading.DispatcherPriority.Normal,
                        (Action)(() =>
                        {
                            this.checkMustClose(e);
                        }));
                }
                else
                {
                    this.checkMustClose(e);                    
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Acts only on IsValidKey changes and only when IsWizard is false, so a key becoming
        /// valid, or any change during the wizard, leaves everything open.
        /// </summary>
        private void checkMustClose(System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (this.IsWizard == false)
            {
                if (e.PropertyName == "IsValidKey")
                {
                    if (ZenvoTec.Security.CRegistration.Instance.IsValidKey == false)
                    {
                        this.closeAll();
                    }
                }
            }
        }

        public void DisplayButton(bool display)
        {
            // Collapsed rather than Hidden, so the hidden button also gives up its layout space.
            this.butUnRegister.Visibility = (display == true) ? Visibility.Visible : Visibility.Collapsed;
        }

        private void butRegister_Click(object sender, RoutedEventArgs e)
        {
            ZenvoTec.Security.CRegistration.Instance.Register();
        }

        private void butUnRegister_Click(object sender, RoutedEventArgs e)
        {
            ZenvoTec.Security.CRegistration.Instance.Unregister();
        }

        /// <summary>
        /// Closes the configuration window first, then reports the error, then ends the
        /// application.
        /// </summary>
        private void closeAll()
        {
            // Fermeture de la fenêtre parent
            ConfigurationWindow.Instance.Close();

            // Lecture de la traduction du message
            string messageError = string.Empty;
            try
            {
                // MessageError is used as a resource key; if the lookup throws, its raw text is
                // shown instead.
                messageError = LocalizeDictionary.Instance.GetLocalizedObject<string>(
                    "AlriMex", "resources", ZenvoTec.Security.CRegistration.Instance.MessageError,
                    LocalizeDictionary.Instance.Culture);
            }
            catch
	        {
                messageError = ZenvoTec.Security.CRegistration.Instance.MessageError;
	        }
            

            // Affichage d'un message
            string caption = LocalizeDictionary.Instance.GetLocalizedObject<string>(
                "AlriMex", "resources", "LicenseError",
                LocalizeDictionary.Instance.Culture);

            // MessageBox.Show blocks until the user dismisses it, so Shutdown runs only after the
            // message has been acknowledged.
            System.Windows.MessageBox.Show(messageError, caption);

            // Fermeture de l'application
            if (Application.Current != null)
            {
                Application.Current.Shutdown();
            }
        }

        #region WIZARD DISPLAY
        /// <summary>
        /// Defaults to false because the property is registered without metadata.
        /// </summary>
        public bool IsWizard
        {
            get { return (bool)GetValue(IsWizardProperty); }
            set { SetValue(IsWizardProperty, value); }
        }

        // Using a DependencyProperty as the backing store for IsWizard.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsWizardProperty =
            DependencyProperty.Register("IsWizard", typeof(bool), typeof(ConfigRegistration));
        #endregion  / WIZARD DISPLAY          

        /// <summary>
        /// Reads the default value of the HTTP open command under HKEY_CLASSES_ROOT and returns the
        /// text between its first two double quotes. For example, a command of "C:\b\x.exe" -- "%1"
        /// gives C:\b\x.exe.
        /// </summary>
        private string GetDefaultBrowserPath()
        {
            string urlAssociation = @"HTTP\shell\open\command";

            using (Microsoft.Win32.RegistryKey browserKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(urlAssociation, false))
            {
                return ((string)browserKey.GetValue(null, null)).Split('"')[1];
            }
        }

        /// <summary>
        /// Starts the executable returned by GetDefaultBrowserPath and passes it a fixed address as
        /// its argument.
        /// </summary>
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            ProcessStartInfo winProcess;
            winProcess = new ProcessStartInfo();
            winProcess.FileName = GetDefaultBrowserPath();
            winProcess.Arguments = @"http://www.yahoo.com";
            Process p = new Process();
            p.StartInfo = winProcess;
            p.Start();
        }

        /// <summary>
        /// An empty LicencesURL collapses the whole parent TextBlock; otherwise that value becomes
        /// the link target.
        /// </summary>
        private void Hyperlink_Loaded(object sender, RoutedEventArgs e)
        {
            Hyperlink hyperlinkLocal = (sender as Hyperlink);
            if (string.IsNullOrEmpty(
                        AlriMex.Libs.CustomStyles.StyleActivated.Informations.LicencesURL))
            {
                ((TextBlock)(hyperlinkLocal.Parent)).Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                hyperlinkLocal.NavigateUri =
                new Uri(AlriMex.Libs.CustomStyles.StyleActivated.Informations.LicencesURL);
                hyperlinkLocal.TargetName = "_blank";
            }
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            System.Diagnostics.Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));

            // Marking the event handled stops the Hyperlink from doing its own navigation after
            // the process has been started.
            e.Handled= true;
        }
    }
}
