/*
 * Runs the client's login and start-up sequence as a chain of static steps, each one triggering
 * the next and reporting progress to the login view. Start optionally asks a cloud endpoint which
 * server to use, then onStart2 gets a token, continueInitialisation2 loads the profile, devices,
 * phones and settings, startPlugin either launches the plugin manager or goes straight to
 * plugin_OnInitializedEvent, and setPresence and finish complete the login. Any failure along the
 * chain is logged and ends in disconnect, which passes the message to the login view. The static
 * initialising flag, the plugin wait handle and alreadyUpdate are shared by all these steps.
 * Several steps are async void or run on their own threads, so later steps do not wait for them.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Newtonsoft.Json;
using PlugIn;
using TWS_Constants;
using TWS_Database;
using TWS_Localizing.Languages;
using TWS_Logger;
using ZenvoTec.EventManager;
using ZenvoTec.Utils;
using ZenvoTec.Utils.CustomEventArgs;
using ZenvoTec.ViewModels;
using ZenvoTec.ViewModels.CallerModels.Phone;
using ZenvoTec.ViewModels.PbxConfig;
using ZenvoTec.ViewModels.Preferences;
using ZenvoTec.WebManager;
using ZalriLia;

namespace ZenvoTec
{
    /// <summary>
    /// Class CInit.
    /// </summary>
    public class CInit
    {
        /// <summary>
        /// Guards only the body of disconnect, so a disconnect and the reset of initialising happen
        /// as one step.
        /// </summary>
        private static object locker = new object();
        /// <summary>
        /// Set to true when a login starts and cleared only by disconnect, so after a successful
        /// login it stays true and IsReadyToStart rejects any further Start unless the stand-alone
        /// option is on.
        /// </summary>
        private static bool initialising;
        /// <summary>
        /// Signalled by onPluginConnect once the plugin reports "ok". plugin_OnInitializedEvent
        /// waits on it for up to 15 seconds.
        /// </summary>
        private static AutoResetEvent pluginWaitingInit = new AutoResetEvent(false);
        private static AutoResetEvent monitorWaitingInit = new AutoResetEvent(false);
        /// <summary>
        /// Ensures the update-available notice is added at most once per process, however many
        /// update checks complete.
        /// </summary>
        private static bool alreadyUpdate;
        /// <summary>
        /// Starts this instance.
        /// </summary>
        public static void Start()
        {
            // Reuses the saved username with an empty password. onStart2 skips encryption for a
            // blank password, so the empty value is sent to the credential call as it is.
            if (!string.IsNullOrEmpty(CSettings.Instance.Username))
            {
                Start(CSettings.Instance.Username, string.Empty);
            }
            else
            {
                Start(string.Empty, string.Empty);
            }
        }
        /// <summary>
        /// Starts the specified username.
        /// </summary>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        public static void Start(string username, string password)
        {
            // In cloud mode the real server name is resolved first and onStart2 runs from the
            // download callback. Otherwise onStart2 runs at once on a task so the caller is not
            // blocked by the awaited web calls.
            if (CSettings.Instance.IsCloud)
            {
                WebClient wc = new WebClient();
                // The handler is attached before OpenReadAsync so the completion cannot be missed.
                wc.OpenReadCompleted += webClient_OpenReadCompleted;
                string path = "https://{0}/cloudadmin/users/getmytwsserver/{1}";
                path = string.Format(path, CSettings.Instance.Servername, username);
                Uri temp = new Uri(path);
                // The credentials travel as the UserState object array, and
                // webClient_OpenReadCompleted reads them back by position: index 0 is the username
                // and index 1 is the password.
                wc.OpenReadAsync(temp, new object[] { username, password });
            }
            else
            {
                Task.Factory.StartNew(() => onStart2(username, password));
            }
        }
        /// <summary>
        /// Reads the cloud reply as the server name. If the request or the read fails, it logs the
        /// error and keeps the previously configured server name, and the login still continues.
        /// </summary>
        static void webClient_OpenReadCompleted(object sender, OpenReadCompletedEventArgs e)
        {
            try
            {
                var sr = new StreamReader(e.Result);
                string result = sr.ReadToEnd();
                // The reply is a quoted string, so all double quotes are stripped. For example, a
                // body of "abc" with quotes becomes abc before it is stored and handed to the web
                // service manager.
                CSettings.Instance.Servername = result.Replace("\"", "");
                CWebServicesManager.Instance.ChangeServerName(CSettings.Instance.Servername);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            // Runs after the try/catch so a failed lookup still starts the login with the original
            // credentials.
            object[] args = (object[])e.UserState;
            var username = (string)args[0];
            var password = (string)args[1];
            Task.Factory.StartNew(() => onStart2(username, password));
        }
        /// <summary>
        /// The single failure exit for the whole chain: errorMessage is either an exception message
        /// (including the short codes thrown in continueInitialisation2) or the last server event
        /// message. Clearing initialising is what allows a new Start.
        /// </summary>
        private static void disconnect(string errorMessage)
        {
            lock (locker)
            {
                LoginModelLocator.Instance.Login.Disconnect(errorMessage);
                initialising = false;
            }
        }
        /// <summary>
        /// Obtains an authentication token and hands it to continueInitialisation2. The method is
        /// async void, so its own try/catch is the only thing that turns a failure into a
        /// disconnect.
        /// </summary>
        private static async void onStart2(string username, string password)
        {
            try
            {
                // Returns silently when a login is already running. The check and the assignment
                // below are separate steps outside the lock.
                if (!IsReadyToStart())
                    return;
                initialising = true;
                // ViewModelLocator must be initialised before any later step touches
                // ViewModelLocator.Instance or MyContact.
                ViewModelLocator.Init();
                if (!string.IsNullOrWhiteSpace(password))
                {
                    // A non-blank password is encrypted with the authentication key before it goes
                    // to the token call. A blank password is left empty.
                    var crypteur = new CCryptage(SKey.__KEY__AUTHENTICATION__);
                    password = crypteur.EncrypterChaine(password);
                }
                // This task thread does not inherit the UI culture, so it is set here from the
                // options. The same two lines are repeated in each later step that runs on a
                // different thread.
                Thread.CurrentThread.CurrentCulture = new CultureInfo(COptions.Instance.Culture);
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(COptions.Instance.Culture);
                LoginModelLocator.Instance.Login.SetValueProgress(5, Language.InitGetToken);
                CResult<CToken> resultToken;
                // Windows authentication is tried first only with no username, outside MySELDAREX,
                // and when the server offers it.
                if (string.IsNullOrWhiteSpace(username) && !CSettings.Instance.MySELDAREX &&
                    CSettings.AutoConnectInfos.AuthMethods.Contains("WindowsSecurity"))
                {
                    CLogger.Info("Start User with authentication windows or IP");
                    resultToken = await CWebServicesManager.Instance.UserAuth.SELDAREX_GetMyToken2(
                        CApiKeysManager.Create(CSettings.ServerName, CApiKeysManager.EApiKeyScope.Account), null, null);
                }
                else
                {
                    CLogger.Info("Start User : " + username);
                    resultToken = await CWebServicesManager.Instance.User.SELDAREX_GetMyToken2(
                        CApiKeysManager.Create(CSettings.ServerName, CApiKeysManager.EApiKeyScope.Account), username,
                        password);
                    // A failed credential login falls back to Windows authentication when the
                    // server lists it, so a wrong or blank password can still succeed on a domain
                    // account.
                    if (!resultToken.Ok && CSettings.AutoConnectInfos.AuthMethods.Contains("WindowsSecurity"))
                        resultToken = await CWebServicesManager.Instance.UserAuth.SELDAREX_GetMyToken2(
                            CApiKeysManager.Create(CSettings.ServerName, CApiKeysManager.EApiKeyScope.Account), null, null);
                }
                // An error result becomes an exception here, so the catch block disconnects with
                // its message.
                resultToken.ThrowIfError();
                continueInitialisation2(resultToken.Result);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                disconnect(ex.Message);
            }
        }
        static bool IsReadyToStart()
        {
            try
            {
                //If is StandAlone Version return true
                if (COptions.Instance.IsStandAloneVersion) return true;

                return !initialising;                
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return false;
        }

        /// <summary>
        /// Loads the user's profile and devices and checks what the user is allowed to use. Each
        /// missing or refused item throws one of the short codes "profile_not_found",
        /// "not_authorized", "device_not_found" or "not_authorized_voip", and the catch block turns
        /// it into a disconnect carrying that code.
        /// </summary>
        private static async void continueInitialisation2(CToken token)
        {
            try
            {
                LoginModelLocator.Instance.Login.SetValueProgress(10, Language.InitTokenDone);
                // The token is written out before the profile is fetched, and
                // writeFileForAddInOutlook swallows its own errors, so a failed write never stops
                // the login.
                writeFileForAddInOutlook(token);
                CLogger.Info("writeFileForAddInOutlook done");
                ViewModelLocator.Instance.Datas.Token = token;

                LoginModelLocator.Instance.Login.SetValueProgress(15, Language.InitGetUserProfile);
                var result = await CWebServicesManager.Instance.User.SELDAREX_GetMyProfile(token.Guid);
                var userProfile = result;
                CLogger.Info("GetMyProfile done");
                if (userProfile != null)
                {
                    // The profile must list the calendar application, otherwise the code falls
                    // through to the "not_authorized" throw.
                    if (userProfile.AuthorizedApplications.Contains("SELDAREX-CAL"))
                    {
                        LoginModelLocator.Instance.Login.SetValueProgress(20, Language.InitUserProfileDone);
                        ViewModelLocator.Instance.Datas.UserProfile = userProfile;

                        // MyContact is read from the profile stored on the line above, and every
                        // later step assumes Devices[0] exists, which this check makes true.
                        if (ViewModelLocator.MyContact.Devices == null ||
                            ViewModelLocator.MyContact.Devices.Count == 0)
                            throw new Exception("device_not_found");

                        #region Verif IsVip

                        // The net rule: when the first device is a PHONE, the user lacks the VIP
                        // application and this is not the stand-alone version, the login is
                        // refused. Non-phone devices and stand-alone installs pass.
                        if (ViewModelLocator.MyContact.Devices[0].Type == EDeviceType.PHONE &&
                            ((ViewModelLocator.MyContact.Devices[0].Type != EDeviceType.PHONE ||
                              !userProfile.AuthorizedApplications.Contains("SELDAREX-VIP")) &&
                             !COptions.Instance.IsStandAloneVersion))
                        {
                            throw new Exception("not_authorized_voip");
                        }

                        #endregion

                        // CloudInfo is an optional JSON string. Only a non-blank value is
                        // deserialised, and invalid JSON throws into the catch and disconnects.
                        if (!string.IsNullOrWhiteSpace(ViewModelLocator.MyContact.UserInfos.CloudInfo))
                        {
                            CLogger.Info("Extract User Cloud");
                            ViewModelLocator.Instance.Datas.CloudInfos =
                                JsonConvert.DeserializeObject<CCloudInfos>(ViewModelLocator.MyContact.UserInfos.CloudInfo);
                        }

                        CLogger.Info("User passed");
                        // The first device becomes the monitored device that onMonitorConnect
                        // later inspects for its SIP configuration.
                        ViewModelLocator.Instance.Datas.myMonitoredDevice = ViewModelLocator.MyContact.Devices[0];

                        ViewModelLocator.Authorisation.LoadAuthorization(userProfile.AuthorizedApplications);

                        CLogger.Info("Authorization loaded");

                        if (userProfile.Parameters != null)
                        {
                            // Only parameters in the "AuthorizedAction" category are passed on.
                            // When Parameters is null, no authorised actions are loaded.
                            var mp = userProfile.Parameters.Where(u => u.Category == "AuthorizedAction").ToArray();
                            ViewModelLocator.Authorisation.LoadAuthorizeAction(mp);
                            CLogger.Info("Authorize action loaded");
                        }

                        #region Load Phones

                        var userPhones = await CWebServicesManager.Instance.User.SELDAREX_GetUserPhones(ViewModelLocator.Instance.Datas.Token.Guid);
                        CLogger.Info("userPhones loaded");

                        #endregion
                        // Of the calls below, initMyProfiles, initMyCulture, getMyDirectories and
                        // initBisNumberAndVmNumber are async void: each returns at its first await
                        // and catches its own errors, so this chain reaches startPlugin without
                        // waiting for them. Their progress values (for example 35) may therefore
                        // be shown after later ones.
                        initMyPhones(userPhones);
                        initMyProfiles();
                        initMyCulture();
                        getMyDirectories();
                        initConnectToEventService();
                        initMyAlerter();
                        initBisNumberAndVmNumber();
                        initIntegrateCallTo();
                        startPlugin();
                        return;
                    }
                    throw new Exception("not_authorized");
                }
                throw new Exception("profile_not_found");
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                disconnect(ex.Message);
            }
        }

        /// <summary>
        /// Saves the server host, the token and the user GUID through CDatasFile. Any error is only
        /// logged.
        /// </summary>
        private static void writeFileForAddInOutlook(CToken token)
        {
            try
            {
                CDatasFile.Instance.Host = CSettings.Instance.Servername;
                CDatasFile.Instance.Token = token.Guid;
                CDatasFile.Instance.UserGuid = token.UserGuid;
                CDatasFile.Instance.Save();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Waits on a worker task for the preferences to load all profiles, then on macOS activates
        /// one of them.
        /// </summary>
        private static async void initMyProfiles()
        {
            try
            {
            await Task.Factory.StartNew(() =>
            {
                var nbProfil = 0;
                CLogger.Info("AllProfiles" + ViewModelLocator.Preferences.ProfilesParameter.AllProfiles.Count);
                // Polls up to 5 times, 500 ms apart, so it waits at most about 2.5 seconds. The
                // wait ends early once AllProfiles has as many entries as the profile's Profiles
                // list. After the timeout it proceeds with whatever has loaded.
                while (nbProfil < 5 && ViewModelLocator.Preferences.ProfilesParameter.AllProfiles.Count <
                       ViewModelLocator.Instance.Datas.UserProfile.Profiles.Count)
                {
                    Thread.Sleep(500);
                    nbProfil++;
                }
                if (CSettings.PlatformOS == EPlatformOS.MACOS)
                {
                    // Prefers the already active profile and falls back to the first one.
                    // SetActive is called only when at least one profile exists.
                    var macroProfile =
                        ViewModelLocator.Preferences.ProfilesParameter.AllProfiles.FirstOrDefault(u => u.IsActive) ??
                        ViewModelLocator.Preferences.ProfilesParameter.AllProfiles.FirstOrDefault();
                    if (macroProfile != null)
                        ViewModelLocator.Preferences.ProfilesParameter.SetActive(macroProfile);
                }
            });
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Builds MyContact.MyPhones from two sources: first the user phones from the server,
        /// copied into CUserPhoneExt, then the contact's own phones, copied into CContactInfoExt2.
        /// Null entries are skipped. A null or empty server list still lets the second source run.
        /// </summary>
        static void initMyPhones(ObservableCollection<CUserPhone> phones)
        {
            try
            {
                if (phones != null && phones.Count > 0)
                {
                    foreach (var phone in phones)
                    {
                        if (phone != null)
                        {
                            ViewModelLocator.MyContact.MyPhones.Add(CTools.CopyObject<CUserPhoneExt, CUserPhone>(phone));
                        }
                    }
                }
                if (ViewModelLocator.MyContact.Phones != null && ViewModelLocator.Instance.Datas.MyContact.Phones.Count > 0)
                {
                    foreach (var phone in ViewModelLocator.Instance.Datas.MyContact.Phones)
                    {
                        if (phone != null)
                        {
                            ViewModelLocator.MyContact.MyPhones.Add(CTools.CopyObject<CContactInfoExt2, CContactInfo>(phone));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// The directories are requested only after the collaborations have returned. If the
        /// collaborations call throws, the directories are not loaded either, and the error is only
        /// logged.
        /// </summary>
        private static async void getMyDirectories()
        {
            try
            {
                ViewModelLocator.Instance.Datas.Collaborations =
                    await
                        CWebServicesManager.Instance.User.SELDAREX_GetMyCollaborations(
                            ViewModelLocator.Instance.Datas.Token.Guid);
                ViewModelLocator.Instance.Datas.Directories =
                    await
                        CWebServicesManager.Instance.User.SELDAREX_GetMyDirectories(
                            ViewModelLocator.Instance.Datas.Token.Guid);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Reconciles the culture between the server and the local options. If the server has no
        /// culture for the user, or ForceCulture is set, the local culture is pushed to the server.
        /// Otherwise the server value replaces the local option, and the later steps pick it up
        /// when they reset their thread culture.
        /// </summary>
        private static async void initMyCulture()
        {
            try
            {
                CLogger.Info("Set culture... ");
                var myContact = ViewModelLocator.Instance.Datas.UserProfile.User;
                // The null checks cover a profile without a user or without user infos. Either
                // case counts as having no server-side culture.
                if (myContact == null || myContact.UserInfos == null || string.IsNullOrWhiteSpace(myContact.UserInfos.Culture) || COptions.Instance.ForceCulture)
                    await
                        CWebServicesManager.Instance.User.SELDAREX_SetUserCulture(
                            ViewModelLocator.Instance.Datas.Token.Guid,
                            COptions.Instance.Culture);
                else
                    COptions.Instance.Culture = myContact.UserInfos.Culture;

                CLogger.Info("Set culture...(" + COptions.Instance.Culture + ") done");
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private static async void initBisNumberAndVmNumber()
        {
            try
            {
                // Without a current device there is no number to look up, so the bis number and
                // the voicemail number stay unset.
                if (ViewModelLocator.MyContact.CurrentDevice != null)
                {
                    CLogger.Info("Get Bis Number && Vm Number");

                    LoginModelLocator.Instance.Login.SetValueProgress(35, Language.InitBisNumber);
                    ViewModelLocator.Instance.Datas.Bis =
                        await CWebServicesManager.Instance.ToolKit.SELDAREX_GetBisNumber(ViewModelLocator.Instance.Datas.Token.Guid, ViewModelLocator.MyContact.CurrentDevice.Number);
                    ViewModelLocator.Instance.Datas.VMNumber =
                        await CWebServicesManager.Instance.ToolKit.SELDAREX_NormalizeNumber(ViewModelLocator.Instance.Datas.Token.Guid, "vmNumber");
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Checks the PBX link of the first device when its PbxLinkGuid is a valid GUID, then
        /// subscribes the event parser and connects to the event manager. The subscription is added
        /// before Connect so no early message is missed.
        /// </summary>
        private static void initConnectToEventService()
        {
            // Devices is read without a null check here, because continueInitialisation2 already
            // threw when it was null or empty.
            if (ViewModelLocator.MyContact.Devices.Count > 0)
            {
                if (!string.IsNullOrWhiteSpace(ViewModelLocator.MyContact.Devices[0].PbxLinkGuid) && CUtils.IsGUID(ViewModelLocator.MyContact.Devices[0].PbxLinkGuid))
                {
                    LoginModelLocator.Instance.Login.SetValueProgress(23, "Configuration du poste en cours");
                    CPbxConfig.CheckPbxLink(ViewModelLocator.MyContact.Devices[0].PbxLinkGuid);
                }
            }

            LoginModelLocator.Instance.Login.SetValueProgress(25, Language.InitConnectEventManager);

            CEventManager.Instance.OnGetMessageEvent += CEventParser.OnGetMessageEvent;
            CEventManager.Instance.Connect();

            CLogger.Info("Start Event Manager ");
        }

        private static void initMyAlerter()
        {
            CLogger.Info("Initialize alerter");
            LoginModelLocator.Instance.Login.SetValueProgress(30, Language.InitAlerter);
            // The alerter is initialised with false. What that flag controls is defined in the
            // alerter.
            ViewModelLocator.Instance.Alerter.Init(false);
        }

        /// <summary>
        /// Keeps the call-to integration in line with the preferences: it is installed or checked
        /// only when it is both enabled and allowed, and removed in every other case.
        /// </summary>
        private static void initIntegrateCallTo()
        {
            if (ViewModelLocator.Preferences.IntegrateCallTo.IsIntegrated && ViewModelLocator.Preferences.IntegrateCallTo.AuthoriseIntegrateCallTo)
                CMakeCall.CheckAndInstall();
            else
                CMakeCall.Delete();
        }

        /// <summary>
        /// Decides whether to run the plugin. Both outcomes end in plugin_OnInitializedEvent:
        /// either raised by the plugin manager, or called directly with IsStart false.
        /// </summary>
        private static void startPlugin()
        {
            try
            {
                // For one-number devices a fixed 500 ms pause is inserted on this thread before
                // continuing.
                if (ViewModelLocator.MyContact.Devices[0].IsOneNumber)
                {
                    CLogger.Info("IsOneNumber");
                    System.Threading.Thread.Sleep(500);
                }
                CLogger.Info("Start Plugin ");
                // The stored preference is copied to the options, then overridden to false unless
                // the platform is Windows with elevated permissions. A true preference on macOS
                // therefore still runs without the plugin.
                bool startPlugin = CPreferencesManager.GetParameter<bool>("StartPlugin");
                COptions.Instance.StartPlugin = startPlugin;

                if (CSettings.PlatformOS != EPlatformOS.WINDOWS || !Application.Current.HasElevatedPermissions)
                    COptions.Instance.StartPlugin = false;

                if (COptions.Instance.StartPlugin)
                {

                    Thread.CurrentThread.CurrentCulture = new CultureInfo(COptions.Instance.Culture);
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(COptions.Instance.Culture);

                    CLogger.Info("Start Plugin Manager");
                    LoginModelLocator.Instance.Login.SetValueProgress(37, Language.InitStartPlugin);

                    // The handler is attached before CheckDownloadRun so the initialised event is
                    // not lost.
                    var pluginManager = new CPluginManager();
                    pluginManager.OnInitializedEvent += plugin_OnInitializedEvent;
                    pluginManager.CheckDownloadRun();
                }
                else
                {
                    CLogger.Info("Start Whitout Plugin ");
                    var args = new InitializedEventArgs();
                    args.IsStart = false;
                    plugin_OnInitializedEvent(null, args);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                disconnect(ex.Message);
            }
        }

        /// <summary>
        /// Completes the connection to the server and, if started, the plugin. It ends in
        /// setPresence, or in disconnect when the server message is still "NONE". The check that
        /// decides this runs after the catch block, so it also runs when an exception occurred.
        /// </summary>
        private static void plugin_OnInitializedEvent(object sender, InitializedEventArgs e)
        {
            try
            {
                var start = e.IsStart;

                Thread.CurrentThread.CurrentCulture = new CultureInfo(COptions.Instance.Culture);
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(COptions.Instance.Culture);
                CLogger.Info("plugin_OnInitializedEvent");

                // With the plugin running, its messages go to the same parser as the event
                // manager. Without it, the parser starts web monitoring instead.
                if (start)
                    CEventPlugin.Instance.OnGetMessageEvent += CEventParser.OnGetMessageEvent;
                else
                    CEventParser.WebStartMonitor();

                LoginModelLocator.Instance.Login.SetValueProgress(80, Language.InitConnectingServer);

                // Blocks this thread until the server message leaves "NONE", or until its own
                // timeout sets "Cancel".
                onMonitorConnect();


                // "NONE" here means no server message arrived, so the plugin subscription is
                // undone and the plugin disconnected. The disconnect of the whole login happens
                // below.
                if (CEventParser.MessageFromServerEvent == "NONE")
                {
                    CEventPlugin.Instance.OnGetMessageEvent -= CEventParser.OnGetMessageEvent;
                    CEventPlugin.Instance.Disconnect();
                }
                else
                {
                    if (start)
                    {
                        LoginModelLocator.Instance.Login.SetValueProgress(85, Language.InitConnectingPlugin);
                        // The plugin readiness poll runs on its own thread, while this thread
                        // waits at most 15 seconds. After a timeout the login continues whether or
                        // not the plugin reported ready.
                        Thread t = new Thread(() => onPluginConnect());
                        t.Start();
                        pluginWaitingInit.WaitOne(new TimeSpan(0, 0, 15));
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            if (CEventParser.MessageFromServerEvent != "NONE")
            {
                setPresence();
            }
            else
            {
                disconnect(CEventParser.MessageFromServerEvent);
            }
        }

        /// <summary>
        /// Polls CEventParser.MessageFromServerEvent every 500 ms until it holds a result. A device
        /// whose SIP configuration is not monitored by the server is marked "Connected" at once,
        /// with no waiting.
        /// </summary>
        private static void onMonitorConnect()
        {
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo(COptions.Instance.Culture);
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(COptions.Instance.Culture);
                bool wait = true;
                var waitPass = 0;
                CLogger.Info("onMonitorConnect");

                if (ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration != null &&
                    !ViewModelLocator.Instance.Datas.myMonitoredDevice.SipConfiguration.IsMonitoredByServer)
                {
                    CEventParser.MessageFromServerEvent = "Connected";
                    wait = false;
                }
                while (wait)
                {
                    // An "InvalidPassword" message shows the device password field on the UI
                    // thread and resets the counter, so the wait lasts as long as that message
                    // stays set.
                    if (CEventParser.MessageFromServerEvent == "InvalidPassword")
                    {
                        Deployment.Current.Dispatcher.BeginInvoke(() =>
                        {
                            LoginModelLocator.Instance.Login.DisplayDevicePassword = true;
                            LoginModelLocator.Instance.Login.Connecting = false;
                        });
                        waitPass = 0;
                    }
                    else if (CEventParser.MessageFromServerEvent != "NONE")
                    {
                        wait = false;
                    }
                    else if (waitPass == 30)
                    {
                        CEventParser.MessageFromServerEvent = "Cancel";
                        wait = false;
                    }
                    else
                        wait = true;
                    waitPass++;
                    Thread.Sleep(500);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Polls every 250 ms until the header's PluginState equals "ok", ignoring case. It has no
        /// time limit of its own. The finally block signals pluginWaitingInit even on error, so the
        /// waiting thread is released at once instead of after the full 15 seconds.
        /// </summary>
        private static void onPluginConnect()
        {
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo(COptions.Instance.Culture);
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(COptions.Instance.Culture);

                bool wait = true;
                while (wait)
                {
                    if (!string.IsNullOrEmpty(ViewModelLocator.Instance.Caller.Header.PluginState) &&
                    ViewModelLocator.Instance.Caller.Header.PluginState.ToLower() == "ok")
                    {
                        wait = false;
                    }
                    Thread.Sleep(250);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            finally
            {
                pluginWaitingInit.Set();
            }
        }

        /// <summary>
        /// Connects to the social network with the given presence, but only when the profile has at
        /// least one collaboration GUID.
        /// </summary>
        private static async void setSocialCollaboration(CPresenceInfo presenceInfo)
        {
            try
            {
                if (ViewModelLocator.Instance.Datas.UserProfile.CollaborationGuids != null &&
                ViewModelLocator.Instance.Datas.UserProfile.CollaborationGuids.Count > 0)
                {
                    LoginModelLocator.Instance.Login.SetValueProgress(92, Language.InitConnectingSocialNetwork);
                    await
                        CWebServicesManager.Instance.SocialCollaboration.SELDAREX_ConnectToSocialNetwork(
                            ViewModelLocator.Instance.Datas.Token.Guid, null, (ETWSState)Enum.Parse(typeof(ETWSState), presenceInfo.StatusBusy, true), presenceInfo.Summary);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Restores a presence when the server shows the user as OFFLINE. The last saved status,
        /// summary and presence GUID are used if a last status exists; otherwise ONLINE is used
        /// with an empty summary and GUID. Any other status is kept as it is.
        /// </summary>
        private static void setPresence()
        {
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo(COptions.Instance.Culture);
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(COptions.Instance.Culture);
                LoginModelLocator.Instance.Login.SetValueProgress(90, Language.InitGetPresence);
                if (ViewModelLocator.MyContact.PresenceSELDAREX.StatusBusy == EPRESENCE_STATES.OFFLINE.ToString())
                {
                    string status = EPRESENCE_STATES.ONLINE.ToString();
                    string summary = string.Empty;
                    string userGuid = string.Empty;
                    if (!string.IsNullOrEmpty(ViewModelLocator.MyContact.PresenceSELDAREX.LastStatusBusy))
                    {
                        status = ViewModelLocator.MyContact.PresenceSELDAREX.LastStatusBusy;
                        summary = ViewModelLocator.MyContact.PresenceSELDAREX.LastSummary;
                        userGuid = ViewModelLocator.MyContact.PresenceSELDAREX.LastUserPresenceGuid;
                    }
                    var presenceInfo = new CPresenceInfo
                    {
                        Type = EPresenceType.Setting,
                        StatusBusy = status,
                        Summary = summary,
                        UserPresenceGuid = userGuid
                    };
                    // setSocialCollaboration is async void and is not awaited. In the OFFLINE
                    // case, finish runs only after the presence call below succeeds; in the other
                    // branch it runs at once.
                    setSocialCollaboration(presenceInfo);
                    setPresence(presenceInfo);
                }
                else
                {
                    setSocialCollaboration(ViewModelLocator.MyContact.PresenceSELDAREX);
                    finish();
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                disconnect(ex.Message);
            }
        }

        /// <summary>
        /// Sends the presence to the server and then finishes the login. A failure here
        /// disconnects, so the login never reaches finish.
        /// </summary>
        private static async void setPresence(CPresenceInfo presenceInfo)
        {
            try
            {
                await CWebServicesManager.Instance.User.SELDAREX_SetUserPresence(ViewModelLocator.Instance.Datas.Token.Guid, presenceInfo);

                finish();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                disconnect(ex.Message);
            }
        }
        /// <summary>
        /// The last step of a successful login. It starts the update checks, initialises
        /// conferences on the UI thread, sets progress to 100, switches the login view to
        /// connected, loads the audio library, starts polling and applies the trace settings.
        /// </summary>
        private static void finish()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo(COptions.Instance.Culture);
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(COptions.Instance.Culture);

            startUpdate();

            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                ViewModelLocator.Instance.Conference.Init();
            });

            LoginModelLocator.Instance.Login.SetValueProgress(100, Language.Finish);
            LoginModelLocator.Instance.Login.Connect();
            ViewModelLocator.Preferences.AudioLibrary.Load();

            CPollingManager.Start();
            setTrace();
        }

        /// <summary>
        /// Can only turn logging off. A false preference clears the matching logger flag, while a
        /// true one leaves the flag as it was.
        /// </summary>
        private static void setTrace()
        {
            try
            {
                var globalTrace = CPreferencesManager.GetParameter<bool>("ActiveTrace");
                var globalErrorTrace = CPreferencesManager.GetParameter<bool>("ActiveErrorTrace");

                if (!globalErrorTrace)
                {
                    // The message is logged before RightErrorLog is cleared, so it is written
                    // while logging is still allowed.
                    CLogger.Info("Error Log desactivate...");
                    CLogger.RightErrorLog = globalErrorTrace;
                }

                if (!globalTrace)
                {
                    CLogger.Info("Log desactivate...");
                    CLogger.RightLog = globalTrace;
                }
            }
            catch (Exception exception)
            {
                CLogger.Error(exception);
            }
        }

        /// <summary>
        /// A background thread, so the endless loop in onUpdate does not keep the process alive at
        /// exit.
        /// </summary>
        private static void startUpdate()
        {
            var t = new Thread(onUpdate) { IsBackground = true };
            t.Start();
        }

        /// <summary>
        /// Subscribes the completion handler on the UI thread, then asks for an update check every
        /// 30 minutes. That is 1000 × 60 × 30 = 1,800,000 ms, and the first check comes 30 minutes
        /// after login. run is never cleared, so the loop lasts for the life of the thread.
        /// </summary>
        private static void onUpdate()
        {
            Deployment.Current.Dispatcher.BeginInvoke(() => Application.Current.CheckAndDownloadUpdateCompleted += Current_CheckAndDownloadUpdateCompleted);
            bool run = true;
            while (run)
            {
                Thread.Sleep(1000 * 60 * 30);
                Deployment.Current.Dispatcher.BeginInvoke(() =>
                                                              {
                                                                  Application.Current.CheckAndDownloadUpdateAsync();
                                                              });
            }
        }

        private static void Current_CheckAndDownloadUpdateCompleted(object sender, CheckAndDownloadUpdateCompletedEventArgs e)
        {
            // An available update adds one cleanable UPDATE information. Later completions are
            // ignored once alreadyUpdate is set.
            if (e.UpdateAvailable && !alreadyUpdate)
            {
                CInformation info = new CInformation();
                info.CanClean = true;
                info.Type = EInformationType.UPDATE;
                info.Message = Language.UpdateMessageSuccessful;
                ViewModelLocator.Instance.Caller.Informations.AddInformation(info);
                alreadyUpdate = true;
            }
        }
    }
}
