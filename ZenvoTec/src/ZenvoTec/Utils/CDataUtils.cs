/*
 * Holds process-wide lazily filled state for talking to the toolkit web service: a service client,
 * server host and port, an authentication token and the user profile. Token fetches a token
 * through a shared CUserManager, and UserProfile, SearchWS and ChangePassword pass that token into
 * their calls. Host is read once from the current user's Uninstall registry entries and falls back
 * to "localhost". Each property has a setter, so a caller can set a value before the first read
 * and skip the lazy lookup.
 */
namespace ZenvoTec.Utils
{
    using System;
    using System.Linq;
    using System.ServiceModel;
    using TWS_Database;
    using TWS_ToolkitService;
    using ZenvoTec.WebService.Toolkit;
    using System.Management;
    using Microsoft.Win32;

    /// <summary>
    /// Classe de gestion du contexte applicatif
    /// </summary>
    public static class CDataUtils
    {
        #region " Inteface with WS "

        /// <summary>
        /// Created on first use by Token, UserProfile, SearchWS or ChangePassword, then reused by
        /// all of them.
        /// </summary>
        private static CUserProfile _userProfile;
        private static CUserManager _userManager;
        private static ToolkitWebSvcClient _toolkit;
        /// <summary>
        /// If the manager gives no client, the field stays null and this returns null; the next
        /// read tries again.
        /// </summary>
        public static ToolkitWebSvcClient Toolkit
        {
            get
            {
                if (_toolkit == null)
                {
                    CToolkitManager toolkitManager = new CToolkitManager();

                    if (toolkitManager.ToolkitWebWS != null)
                        _toolkit = toolkitManager.ToolkitWebWS;
                }
                return _toolkit;
            }
            set
            {
                _toolkit = value;
            }
        }

        /// <summary>
        /// Récupère le host ou l'adresse IP du serveur d'application
        /// </summary>
        private static string _host = string.Empty;
        public static string Host
        {
            get
            {
                // GetPublisher returns null when the key or entry is missing, and an empty string
                // when there is no update URL. The next check turns either result into
                // "localhost", which is then cached.
                if (_host == string.Empty) 
                    _host = GetPublisher("ZENVODOR DorreNo");
                
                if (string.IsNullOrWhiteSpace(_host))
                    _host = "localhost";

                return _host;
            }
            set
            {
                _host = value;
            }
        }

        /// <summary>
        /// Récupère le numéro de port du serveur d'application
        /// </summary>
        private static string _port = string.Empty;
        public static string Port
        {
            get
            {
                // An empty value, including one set by a caller, reads as "8000".
                if (_port == string.Empty) _port = "8000";
                return _port;
            }
            set
            {
                _port = value;
            }
        }

        /// <summary>
        /// Récupère le token d'authentification
        /// </summary>
        private static string _token = string.Empty;
        public static string Token
        {
            get
            {
                // A failed lookup returns the enum name without caching it, so the next read asks
                // the service again. Callers get that name in place of a GUID.
                if (_token == string.Empty)
                {
                    if (_userManager == null) _userManager = new CUserManager();
                    CToken myToken = _userManager.Tws_GetMyToken(string.Empty, string.Empty);
                    if (myToken == null)
                        return CEnum.EError.tokenNotFound.ToString();
                    _token = myToken.Guid;
                }
                return _token;
            }
            set
            {
                _token = value;
            }
        }

        /// <summary>
        /// Récupère le profile de l'utilisateur
        /// </summary>
        public static CUserProfile UserProfile
        {
            get
            {
                if (_userProfile == null)
                {
                    if (_userManager == null) _userManager = new CUserManager();
                    // Reading Token here may itself call the service first when no token is cached
                    // yet.
                    _userProfile = _userManager.Tws_GetMyProfile(Token);
                }

                return _userProfile;
            }
            set
            {
                _userProfile = value;
            }
        }

        /// <summary>
        /// Effectue une recherche
        /// </summary>
        public static CSearchResult SearchWS(string searchValue)
        {
            if (_userManager == null) _userManager = new CUserManager();
            return _userManager.Tws_Search(Token, searchValue);
        }

        /// <summary>
        /// Changer le mot de passe
        /// </summary>
        public static CResult ChangePassword(string newPassword)
        {
            if (_userManager == null) _userManager = new CUserManager();
            // The first device number on the profile identifies which device's password is
            // changed.
            return _userManager.Tws_SetUserDevicePassword(Token, UserProfile.User.Devices[0].Number, newPassword);
        }

        private static string GetPublisher(string application)
        {
            using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall"))
            {
                if (key == null)
                {
                    return null;
                }
                // Each subkey is opened in turn until one has a matching DisplayName.
                var subKey = key.GetSubKeyNames().FirstOrDefault(x => GetValue(key, x, @"DisplayName") == application);
                if (subKey == null)
                {
                    return null;
                }

                var updateUrl = GetValue(key, subKey, @"UrlUpdateInfo");
                var host = string.Empty;
                if (!string.IsNullOrEmpty(updateUrl))
                {
                    var start = updateUrl.IndexOf(@"//");
                    var end = updateUrl.IndexOf(@"/", start + 2);
                    if (end < 0)
                        end = updateUrl.Length;
                    host = updateUrl.Substring(start + 2, end - (start + 2));

                }
                return host;
            }
        }

        /// <summary>
        /// Returns the named value of the given subkey as text, or null when the subkey has no
        /// value by that name.
        /// </summary>
        private static string GetValue(RegistryKey key, string app, string value)
        {
            using (var rk = key.OpenSubKey(app))
            {
                if (!rk.GetValueNames().Contains(value))
                {
                    return null;
                }
                else
                {
                    return rk.GetValue(value).ToString();
                }
            }
        }
        #endregion

        /// <summary>
        /// Gets the current deployment version
        /// </summary>
        public static string Version
        {
            get
            {
                try
                {
                    // Only ClickOnce network deployments report a real version. Other cases, and
                    // any exception thrown here, return the fixed fallback string.
                    return System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed
                            ? System.Deployment.Application.ApplicationDeployment.CurrentDeployment.CurrentVersion.ToString()
                            : "4.1.1326";
                }
                catch
                {
                    return "4.1.1326";
                }
            }
        }
        
    }
}
