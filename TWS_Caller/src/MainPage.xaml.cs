/*
 * Main startup control. After the settings load it registers a single-instance message receiver,
 * fetches server version data, optionally checks for an application update, and then builds the
 * login UI. _errorMessage, a localization key, is the shared state: the settings, single-instance
 * and update steps set it, it stops the login from starting, and it is shown as an Error overlay
 * once the login page loads. Loading the login page also raises OnMainPageLoaded for the splash
 * window. Messenger notifications later swap the login for the master view, and closing the main
 * window releases the Windows hooks.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Messaging;
using System.Windows.Messaging;
using TWS_Localizing;
using ZenvoTec;
using ZenvoTec.Utils;
using System.Reflection;
using System.Xml.Linq;
using System.IO;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media.Animation;
using AlriMex;
using NLog.Config;
using NLog.Layouts;
using NLog.Targets;
using NLog.Targets.Wrappers;
using ZenvoTec.WebManager;
using TWS_Logger;
using System.Runtime.CompilerServices;
using Microsoft.Runtime.CompilerServices;
using WinHelpers;
using AlriMex.Config;

namespace TWS_Caller
{
	public partial class MainPage : UserControl
	{
		#region NLOG        
        private static void initializeNLog() 
        {
            string pathLogFile = Path.GetTempPath();
            // The log file sits in the temp folder returned by Path.GetTempPath.
            string logFilePath = pathLogFile + @"/Log_Caller.txt";

            // Create the file target 
            var fileTarget = new FileTarget() {
                FileName = logFilePath,
                Layout = new CsvLayout() {
                    Columns = { new CsvColumn("Time", "${longdate}"), new CsvColumn("Level", "${level}"), new CsvColumn("Message", "${message}") }
                },
                ArchiveNumbering = ArchiveNumberingMode.Rolling,
                MaxArchiveFiles = 15,
                ArchiveAboveSize = 10485760
            };

            // Define rules 
            SimpleConfigurator.ConfigureForTargetLogging(new AsyncTargetWrapper(fileTarget), NLog.LogLevel.Debug);
		}
		#endregion        

        /// <summary>
        /// Localization key of the message shown as an Error overlay. An empty value means no
        /// error, and only then does the login start.
        /// </summary>
        private string _errorMessage = string.Empty;
        /// <summary>
        /// Raw update-failure text handed to the login model as UpdateError; unlike _errorMessage,
        /// it does not block the login.
        /// </summary>
        private string _updateErrorMessage = string.Empty;
		
		public static event EventHandler<EventArgs> OnMainPageLoaded;
		
		/// <summary>
		/// These are resource keys, not display text; Error resolves them through LangHelper.
		/// </summary>
		private const string __FILE_SETTINGS_FAILED = "ServerNotAvailable";
		private const string __APPLICATION_ALREADY_START = "SingleInstanceMessage";

		/// <summary>
		/// Runs before any instance exists, so logging is configured before the constructor logs
		/// "Starting...".
		/// </summary>
		static MainPage()
		{
			initializeNLog();
		}
		
		public MainPage()
		{
            CLogger.Info("Starting...");

			// Subscribe before Load so that the initialization event is not missed.
			CSettings.OnInitializedEvent += CSettings_OnInitializedEvent;
			CSettings.Load(false);
		}
		
		private void CSettings_OnInitializedEvent(object sender, SettingsEventArgs e)
		{
			// Runs on the UI dispatcher. Because of the finally block, checkUpdate runs whether
			// the settings loaded, failed to load, or the receiver could not listen.
			Deployment.Current.Dispatcher.BeginInvoke(delegate()
			{
				try
				{
					if (e.IsLoaded)
					{
                        CLogger.Info("Application Id : " + CSettings.Instance.ApplicationId);

						if (CSettings.PlatformOS == EPlatformOS.Windows)
                        {
                            CLogger.Info("Informations : " + CSettings.WindowsIdentity.ComputerName + " - " + CSettings.WindowsIdentity.DomainName + @"\" + CSettings.WindowsIdentity.UserName);
						}
						
						// The receiver uses the application id in global scope. A second running
						// instance makes Listen throw ListenFailedException, which is reported as
						// the application already being started.
						if (!string.IsNullOrEmpty(CSettings.Instance.ApplicationId) && CSettings.PlatformOS == EPlatformOS.Windows)
						{
							var receiver = new LocalMessageReceiver(CSettings.Instance.ApplicationId,ReceiverNameScope.Global, LocalMessageReceiver.AnyDomain);
							
							receiver.Listen();
						}

                        // Not awaited: the version request continues while checkUpdate and the UI
                        // setup proceed, so the version settings may be filled in after the UI
                        // exists.
                        getVersionAndBuild();
					}
                    else
                    {
                        _errorMessage = __FILE_SETTINGS_FAILED;
                    }
				}
				catch (ListenFailedException ex)
				{
                    CLogger.Error(ex);
                    _errorMessage = __APPLICATION_ALREADY_START;
				}
                finally
                {
                    checkUpdate();
                }
			});	
		}
        /// <summary>
        /// Récupère la version du Système
        /// </summary>
        async private void getVersionAndBuild()
        {
            try
            {
                // The service returns XML; the first "global" and "build" descendants supply the
                // server version and the server build.
                string version = await CWebServicesManager.Instance.Admin.TWS_GetVersion();
                
                CLogger.Info("Version : " + version);

                XElement xml_version = XElement.Parse(version);
                AssemblyName assemblyInfo = new AssemblyName(Assembly.GetExecutingAssembly().FullName);

                // If an element is missing, FirstOrDefault returns null and .Value throws. The
                // catch logs this, and the settings after that point stay unset; invalid XML in
                // Parse ends the same way.
                CSettings.Instance.Version = xml_version.Descendants("global").FirstOrDefault().Value;
                CSettings.Instance.ServerBuild = xml_version.Descendants("build").FirstOrDefault().Value;
                // Build is the client's own assembly version, taken from the executing assembly's
                // full name, for example 1.2.0.0.
                CSettings.Instance.Build = assemblyInfo.Version.ToString();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
        private void checkUpdate()
        {
            // When started by the launcher, the update check is skipped and the UI is built
            // immediately.
            if (CSettings.StartByLauncher == true)
            {
                CLogger.Info("Start by Launcher - don't check update...");

                this.InitializeComponents();
            }
            else
            {
                CLogger.Info("Check update...");

                // Subscribe before starting the asynchronous check; the completion handler removes
                // itself.
                Application.Current.CheckAndDownloadUpdateCompleted += checkAndDownloadUpdateCompleted;
                Application.Current.CheckAndDownloadUpdateAsync();
            }
        }
        private void checkAndDownloadUpdateCompleted(object sender, CheckAndDownloadUpdateCompletedEventArgs e)
        {
            bool isRestarting = false;

            try
            {
                // There are three outcomes: an update was downloaded (restart), an error occurred
                // (record its text for the login), or no update was found (nothing recorded).
                if (e.Error == null && e.UpdateAvailable == true)
                {
                    CLogger.Warn("Update found. Need Restart");

                    isRestarting = CUtils.Restart(false);
                    
                    // Setting _errorMessage also keeps the login from starting. If Restart returns
                    // false, the UI is still built and shows this message.
                    _errorMessage = "UpdateMessageSuccessful";
                }
                else if (e.Error != null)
                {
                    // Empty or whitespace error text falls back to a fixed message.
                    _updateErrorMessage = string.IsNullOrWhiteSpace(e.Error.Message) ? "update failed because an unknow error." : e.Error.Message;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            finally
            {
                // Unsubscribing makes the handler run once; the UI is built unless a restart is
                // under way.
                Application.Current.CheckAndDownloadUpdateCompleted -= checkAndDownloadUpdateCompleted;

                if (isRestarting == false)
                {
                    this.InitializeComponents();
                }
            }
        }

        private void MainPage_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the right-click handled suppresses the plug-in's default right-click menu.
            e.Handled = true;
        }
		
		#region IInitializable Members

		/// <summary>
		/// Builds the whole UI; any exception is logged and closes the main window.
		/// </summary>
		public void InitializeComponents()
		{
            try
            {
                

                CLogger.Info("start");

                this.MouseRightButtonDown += MainPage_MouseRightButtonDown;

                CStyleManager.LoadStyle();

                // loginInit runs after the settings and update steps, so _errorMessage is final
                // when it decides whether to start the login.
                loginInit();

                Application.Current.Host.Settings.EnableAutoZoom = false;


                InitializeComponent();

                LangHelper.ChangeCulture(COptions.Instance.Culture, "");
                LangHelper.ChangeApplication(COptions.Instance.Application);

                this.MouseRightButtonDown += delegate(object sender, MouseButtonEventArgs e)
                {
                    e.Handled = true;
                };

                // The tokens route the OpenView and CloseView notifications to the handlers that
                // switch views.
                Messenger.Default.Register<NotificationMessage>(this, "OpenView", onOpenView);
                Messenger.Default.Register<NotificationMessage>(this, "CloseView", onCloseView);

                // Also attaches MainWindow_Closing, which releases the hooks when the window
                // closes.
                activeHookManager();

                CDevicesConfig.Instance.Init();

                CDisplayInfo.Refresh();

                CLogger.Info("end");
            }
            catch(Exception ex)
            {
                CLogger.Error(ex);
                Application.Current.MainWindow.Close();
            }
            
		}

        /// <summary>
        /// Active les  Hook Manager si l'application fonctionne en mode "Elevated Trust".
        /// </summary>
        private void activeHookManager()
        {
            try
            {
                // Attached in every case, so the closing cleanup runs even when no hooks were
                // installed.
                Application.Current.MainWindow.Closing += MainWindow_Closing;

                CLogger.Info("start");

                // Global message hooks and hot keys are installed only with elevated trust,
                // out-of-browser mode and Windows.
                if (Application.Current.HasElevatedPermissions == true && Application.Current.IsRunningOutOfBrowser == true)
                {
                    if (CSettings.PlatformOS == EPlatformOS.Windows)
                    {
                        CLogger.Info("Windows platform os");
                        // Separate try blocks mean a failure to subscribe to global messages still
                        // lets the hot keys be registered.
                        try
                        {
                            CLogger.Info("EnsureSubscribedToGlobalMsgEvents");
                            HookManager.EnsureSubscribedToGlobalMsgEvents(COptions.Instance.ApplicationName);
                        }
                        catch (Exception ex)
                        {
                            CLogger.Error(ex);
                        }

                        try
                        {
                            CLogger.Info("RegisterHotKeys");
                            HookManager.RegisterHotKeys();
                            HookManager.IsRemoteSession();
                        }
                        catch (Exception ex)
                        {
                            CLogger.Error(ex);
                        }


                    }
                }
                else
                {
                    CLogger.Info("pas d'élévation de droit");
                }
            }
            catch (Exception ex)
            {
                 CLogger.Error(ex);
            }
            
        }

        private void loginInit()
        {
            LoginModelLocator.Init();

            // Any error or update message prevents the login from starting; the update error text
            // is passed on regardless.
            if (string.IsNullOrWhiteSpace(_errorMessage) == true)
            {
                LoginModelLocator.Instance.Login.Start();
            }

            LoginModelLocator.Instance.Login.UpdateError = _updateErrorMessage;
        }
		
		private void loginPage_Loaded(object sender, RoutedEventArgs e)
		{
			if (OnMainPageLoaded != null)
			{
				// Raised with a null sender and null arguments; Splash uses it to learn that the
				// main page is ready.
				OnMainPageLoaded(null, null);
			}
			
			if (string.IsNullOrWhiteSpace(_errorMessage) == false)
			{
				// The overlay is added to LayoutRoot on top of the login page.
				this.LayoutRoot.Children.Add(new Error(_errorMessage));
			}

            (this.loginPage.FindName("MyStoryboard") as Storyboard).Begin();
		}
		#endregion

        #region Messager
        private void onOpenView(NotificationMessage e)
        {
            // Clears the login content and hides the main window before opening the master view.
            this.LayoutRoot.Children.Clear();


            Application.Current.MainWindow.Hide();

            MasterView.Open();
        }

        private void onCloseView(NotificationMessage e)
        {

            MasterView.Close();
        }
        #endregion

        private void MainWindow_Closing(object sender, System.ComponentModel.ClosingEventArgs e)
        {
            // Uses the same conditions as activeHookManager, so hooks are released only where they
            // were installed.
            if (Application.Current.HasElevatedPermissions == true && Application.Current.IsRunningOutOfBrowser == true)
            {
                if (CSettings.PlatformOS == EPlatformOS.Windows)
                {
                    HookManager.ForceUnsunscribeFromGlobalMsgEvents();
                    HookManager.UnRegisterHotKeys();
                }

            }

            // Shows every window in the application's Windows collection while the main window
            // closes.
            foreach (Window window in Application.Current.Windows)
            {
                window.Show();
            }
        }
	}
}
