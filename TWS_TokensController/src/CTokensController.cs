using System;
using System.Linq;
using System.Runtime.CompilerServices;
using TWS_Constants;
using SelleNia;
using TWS_Database;
using TWS_Interfaces;
using TWS_Logger;

namespace TWS_TokensController
{
    /// <summary>
    /// Session tokens of the users (one CToken per user, kept in the store and renewed at each
    /// login) and the fixed tokens of the administration tools, of the server's own calls and of
    /// the mobile clients.
    /// </summary>
    public class CTokensController : ITokensController
    {
        private const string ERROR_BAD_LOGIN = "Username or password not correct";
        private const string ERROR_BAD_TOKEN = "Invalid token";

        private static readonly object _fixedTokensLock = new object();
        private static string _adminToken;
        private static string _magicToken;
        private static string _mobileToken;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CTokensController()
        {
        }

        #region Fixed tokens

        /// <summary>
        /// Token of the administration tools.
        /// </summary>
        public string ADMIN_TOKEN
        {
            get { return GetFixedToken("TOKENS.ADMIN_TOKEN", ref _adminToken); }
        }

        /// <summary>
        /// Token of the server's internal calls (rules, media, toolkit).
        /// </summary>
        public string MAGIC_TOKEN
        {
            get { return GetFixedToken("TOKENS.MAGIC_TOKEN", ref _magicToken); }
        }

        /// <summary>
        /// Token of the mobile clients.
        /// </summary>
        public string MOBILE_TOKEN
        {
            get { return GetFixedToken("TOKENS.MOBILE_TOKEN", ref _mobileToken); }
        }

        /// <summary>
        /// A fixed token is drawn once per installation and kept as an installation parameter,
        /// so every server process that shares the store knows the same value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetFixedToken(string parameterName, ref string cache)
        {
            if (cache != null)
                return cache;

            lock (_fixedTokensLock)
            {
                if (cache == null)
                {
                    string value = CContext.Controllers.Parameters.GetValue(parameterName, string.Empty);
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        value = Guid.NewGuid().ToString();
                        CContext.Controllers.Parameters.SetValueForInstall(parameterName, value);
                    }
                    cache = value;
                }
            }
            return cache;
        }

        #endregion
        #region Login

        /// <summary>
        /// Token of a user who gives his username and password (isAdmin: an administrator of the
        /// admin tools, checked by the admin controller, who gets ADMIN_TOKEN).
        /// Returns null when the login is refused.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CToken GetMyToken(string username, string password, bool isAdmin)
        {
            CResult<CToken> result = Login(username, password, isAdmin);
            if (!result.Ok)
                CLogger.Warn("GetMyToken refused for '{0}': {1}", username, result.ErrorMessage);
            return result.Ok ? result.Result : null;
        }

        /// <summary>
        /// Same as GetMyToken, with the caller's API key, and the reason of a refusal in
        /// ErrorMessage.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult<CToken> GetMyToken2(string apiKey, string username, string password, bool isAdmin)
        {
            return Login(username, password, isAdmin);
        }

        /// <summary>
        /// Token of a user asked by an administrator of the admin tools (his username and password
        /// as the admin controller checks them).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult<CToken> GetMyTokenAdmin(string apiKey, string adminUsername, string adminPassword, string username)
        {
            CResult<CToken> result = new CResult<CToken>();
            try
            {
                CResult<CAdminUser> admin = CContext.Controllers.Admin.CheckAdminUser(adminUsername, adminPassword);
                if (!admin.Ok || admin.Result == null)
                {
                    result.ErrorMessage = ERROR_BAD_LOGIN;
                    return result;
                }

                CContact user = GetUserByUsername(username);
                if (user == null)
                {
                    result.ErrorMessage = EError.UserNotFound.ToString();
                    return result;
                }

                result.Result = DeliverToken(user);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private CResult<CToken> Login(string username, string password, bool isAdmin)
        {
            CResult<CToken> result = new CResult<CToken>();
            try
            {
                if (string.IsNullOrWhiteSpace(username))
                {
                    result.ErrorMessage = ERROR_BAD_LOGIN;
                    return result;
                }

                if (isAdmin)
                {
                    CResult<CAdminUser> admin = CContext.Controllers.Admin.CheckAdminUser(username, password);
                    if (admin.Ok && admin.Result != null)
                        result.Result = new CToken() { Guid = ADMIN_TOKEN, DeliveryTime = DateTime.Now };
                    else
                        result.ErrorMessage = ERROR_BAD_LOGIN;
                    return result;
                }

                CContact user = GetUserByUsername(username);
                if (user == null || user.UserInfos == null || !user.UserInfos.Enabled || !IsSamePassword(user.UserInfos.Password, password))
                {
                    result.ErrorMessage = ERROR_BAD_LOGIN;
                    return result;
                }

                result.Result = DeliverToken(user);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// The client sends the password crypted as it is stored when the client sets it; a
        /// password generated by the server is stored plain, so the crypted form sent is also
        /// compared once uncrypted.
        /// </summary>
        private static bool IsSamePassword(string storedPassword, string givenPassword)
        {
            string stored = storedPassword ?? string.Empty;
            string given = givenPassword ?? string.Empty;

            if (stored == given)
                return true;
            if (string.IsNullOrEmpty(stored) || string.IsNullOrEmpty(given))
                return false;

            return LooksCrypted(given) && CHelps.Uncrypt(given) == stored;
        }

        /// <summary>
        /// A crypted password is Base64 text of whole cipher blocks (a multiple of 8 bytes).
        /// </summary>
        private static bool LooksCrypted(string text)
        {
            if (text.Length < 12 || text.Length % 4 != 0)
                return false;
            try
            {
                return Convert.FromBase64String(text).Length % 8 == 0;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        /// <summary>
        /// The user's token, renewed: its delivery time is now.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private CToken DeliverToken(CContact user)
        {
            CToken token = CContext.Database.Queryable<CToken>()
                                            .Where(t => t.UserGuid == user.Guid)
                                            .OrderByDescending(t => t.DeliveryTime)
                                            .FirstOrDefault();
            if (token == null)
                token = new CToken() { UserGuid = user.Guid };

            token.DomainGuid = user.DomainGuid;
            token.DeliveryTime = DateTime.Now;

            CResult<CToken> saved = CContext.Database.Save<CToken>(token);
            saved.ThrowIfError();

            return saved.Result ?? token;
        }

        #endregion
        #region Token checks

        /// <summary>
        /// Ok with InfoMessage "OK" for the token of a user, "CONTROLTOKEN_USER_BAD_TOKEN" for a
        /// token held by no user (Result is that token); an unknown token is an error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult<CToken> CheckToken(string guidToken)
        {
            CResult<CToken> result = new CResult<CToken>();
            try
            {
                CToken token = GetToken(guidToken);
                if (token == null)
                {
                    result.ErrorMessage = ERROR_BAD_TOKEN;
                }
                else if (string.IsNullOrEmpty(token.UserGuid) ||
                         !CContext.Database.Queryable<CContact>().Any(c => c.Guid == token.UserGuid))
                {
                    result.Result = token;
                    result.InfoMessage = "CONTROLTOKEN_USER_BAD_TOKEN";
                }
                else
                {
                    result.Result = token;
                    result.InfoMessage = "OK";
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Token of a user, for the server's calls made on his behalf; one is delivered when the
        /// user has none yet. Null for an unknown user.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CToken GetTokenByUser(string guidUser)
        {
            try
            {
                if (string.IsNullOrEmpty(guidUser))
                    return null;

                CToken token = CContext.Database.Queryable<CToken>()
                                                .Where(t => t.UserGuid == guidUser)
                                                .OrderByDescending(t => t.DeliveryTime)
                                                .FirstOrDefault();
                if (token != null)
                    return token;

                CContact user = CContext.Database.Queryable<CContact>().FirstOrDefault(c => c.Guid == guidUser && c.IsUser == true);
                return user == null ? null : DeliverToken(user);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// User of a token; an unknown token gives null, or a CTwsException when throwIfInvalid.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CContact GetUserByToken(string guidToken, bool throwIfInvalid)
        {
            CToken token = GetToken(guidToken);
            CContact user = null;

            if (token != null && !string.IsNullOrEmpty(token.UserGuid))
                user = CContext.Database.Queryable<CContact>().FirstOrDefault(c => c.Guid == token.UserGuid);

            if (user == null && throwIfInvalid)
                throw new CTwsException(ERROR_BAD_TOKEN);

            return user;
        }

        /// <summary>
        /// Guid of the user of a token; an unknown token gives null, or a CTwsException when
        /// throwIfInvalid.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetUserGuidByToken(string guidToken, bool throwIfInvalid = false)
        {
            CToken token = GetToken(guidToken);
            string guidUser = token == null ? null : token.UserGuid;

            if (string.IsNullOrEmpty(guidUser))
            {
                if (throwIfInvalid)
                    throw new CTwsException(ERROR_BAD_TOKEN);
                return null;
            }
            return guidUser;
        }

        /// <summary>
        /// User with this username (usernames are kept lower case); null when there is none.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CContact GetUserByUsername(string username)
        {
            if (string.IsNullOrWhiteSpace(username))
                return null;

            username = username.ToLower().Trim();
            return CContext.Database.Queryable<CContact>().FirstOrDefault(c => c.IsUser == true && c.UserInfos.Username == username);
        }

        private static CToken GetToken(string guidToken)
        {
            if (string.IsNullOrWhiteSpace(guidToken))
                return null;
            return CContext.Database.Queryable<CToken>().FirstOrDefault(t => t.Guid == guidToken);
        }

        #endregion
    }
}
