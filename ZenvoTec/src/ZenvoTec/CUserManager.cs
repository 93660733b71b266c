/*
 * Wraps two client proxies of the same user web service type, both built from the host and port in
 * CDataUtils: one for the authentication endpoint and one for the plain endpoint. A caller first
 * exchanges credentials for a CToken through the authentication client. It then passes the token
 * string to the profile, search and device password calls, which all go through the plain client.
 * Search limits its query to directory guids that are fetched once and then kept in a field for
 * the life of the instance. Every public call catches any exception, writes it to the console and
 * returns null.
 */
namespace ZenvoTec
{
    using System;
    using System.Linq;
    using System.ServiceModel;
    using TWS_Constants;
    using TWS_Database;
    using ZenvoTec.ToolkitWebSvc;
    using ZenvoTec.Utils;

    /// <summary>
    /// Classe de gestion des utilisateur
    /// </summary>
    public class CUserManager
    {
        #region " Attributes "

        /// <summary>
        /// Service Web - WS User
        /// </summary>
        private BeldaNia.UserServiceClient _userWebWS;
        /// <summary>
        /// Service Web - WS Authentication
        /// </summary>
        private BeldaNia.UserServiceClient _authenticationWebWS;
        /// <summary>
        /// Stock l'ensemble des URL de répertoires autorisés
        /// </summary>
        private string[] _authorizedDirectories = null;

        #endregion

        public CUserManager()
        {
            // The plain endpoint uses a basic HTTP binding, and calls on this client carry the
            // user token as an argument.
            System.ServiceModel.Channels.Binding httpBinding = HttpBinding.CreateBasicHttpBinding();
            System.ServiceModel.EndpointAddress endPointAddress = new EndpointAddress(new Uri(@"http://" + CDataUtils.Host + ":" + CDataUtils.Port + @"/tws/BelmeRa/BelmeRa.svc"));
            _userWebWS = new BeldaNia.UserServiceClient(httpBinding, endPointAddress);

            // Authentication goes to a separate tws_auth path and uses the binding from
            // CreateNtlmHttpBinding instead of the basic one.
            System.ServiceModel.Channels.Binding httpBindingAuthentication = HttpBinding.CreateNtlmHttpBinding();
            System.ServiceModel.EndpointAddress endPointAddressAuthentication = new EndpointAddress(new Uri(@"http://" + CDataUtils.Host + ":" + CDataUtils.Port + @"/tws_auth/BelmeRa/BelmeRa.svc"));
            _authenticationWebWS = new BeldaNia.UserServiceClient(httpBindingAuthentication, endPointAddressAuthentication);
        }

        #region " Manage Authentification and profile "
        /// <summary>
        /// Récuperation du token de l'utilisateur
        /// </summary>
        /// <returns>Token de l'utilisateur, NULL si identification incorrecte</returns>
        public CToken Tws_GetMyToken(string username, string password)
        {
            try
            {
                // A null result from the service and a failed call both reach the caller as null,
                // so null alone does not tell rejected credentials from a network error.
                return _authenticationWebWS.SELDAREX_GetMyToken(username, password);
            }
            catch (Exception ex)
            {
                Console.WriteLine("CAuthenticationManager - Tws_GetMyToken ; ERROR : " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Récuperation du profil de l'utilisateur à partir du token
        /// </summary>
        public CUserProfile Tws_GetMyProfile(string token)
        {
            try
            {
                // Profile lookups use the plain client, so the token obtained from Tws_GetMyToken
                // is the only link between the two endpoints.
                return _userWebWS.SELDAREX_GetMyProfile(token);
            }
            catch (Exception ex)
            {
                Console.WriteLine("CAuthenticationManager - Tws_GetMyProfile ; ERROR : " + ex.Message);
                return null;
            }
        }
        #endregion

        #region " MANAGE DIRECTORIES "
        /// <summary>
        /// Gets the guids of the directories the user is allowed to search.
        /// </summary>
        /// <param name="token">User token</param>
        /// <returns>Directory guids, NULL on error</returns>
        private string[] getAuthorizedDirectories(string token)
        {
            try
            {
                // The list is fetched only while the field is null. Once set, it is returned for
                // every later call whatever token is passed, so the instance holds the directories
                // of the first token that succeeded.
                if (_authorizedDirectories == null)
                {
                    CDirectory[] directories = _userWebWS.SELDAREX_GetMyDirectories(token);
                    // If the service returns null, the field stays null and the next call asks
                    // again. A filtered result with no match is an empty array, which is kept and
                    // never refetched.
                    if (directories != null)
                    {
                        // A directory is kept when its server type is LDAP, Outlook or GoogleLDAP,
                        // or when its type is TWSUser whatever its server type. For example, an
                        // LDAP directory and a TWSUser directory both pass, and only their Guid
                        // strings are kept.
                        _authorizedDirectories = directories.Where(d => d.ServerType == EDirectoryServerType.LDAP
                                                                    || d.ServerType == EDirectoryServerType.Outlook
                                                                    || d.ServerType == EDirectoryServerType.GoogleLDAP
                                                                    || d.Type == EDirectoryType.TWSUser)
                                                            .Select(d => d.Guid).ToArray();
                    }
                }

                return _authorizedDirectories;
            }
            catch (Exception ex)
            {
                // On failure null is returned and the field keeps its previous value, so a later
                // call may retry the fetch.
                Console.WriteLine("CAuthenticationManager - Tws_GetMyDirectories ; ERROR : " + ex.Message);
                return null;
            }
        }
        #endregion
        #region " Manage Recherche "

        public CSearchResult Tws_Search(string token, string searchValue)
        {
            try
            {
                // getAuthorizedDirectories catches its own errors, so a null directory list can
                // reach the service here instead of an exception.
                return _userWebWS.SELDAREX_SearchPeopleAdvanced(token, searchValue, getAuthorizedDirectories(token));
            }
            catch (Exception ex)
            {
                Console.WriteLine("CAuthenticationManager - Tws_Search ; ERROR : " + ex.Message);
                return null;
            }
        }
        #endregion

        #region " Manage Devices "

        /// <summary>
        /// Change password of the current user
        /// </summary>
        /// <param name="token">User token</param>
        /// <param name="newPassword">plain text password</param>
        public CResult Tws_SetUserDevicePassword(string token, string deviceNumber, string newPassword)
        {
            try
            {
                // The new password is passed to the service as given, with no local check or
                // transformation; null means the call threw.
                return _userWebWS.SELDAREX_SetUserDevicePassword(token, deviceNumber, newPassword);
            }
            catch (Exception ex)
            {
                Console.WriteLine("CUserManager - Tws_SetUserDevicePassword ; ERROR : " + ex.Message);
                return null;
            }
        }

        #endregion
    }
}
