/*
 * Issues, validates and counts API keys. Each key is an encrypted string of pipe-separated fields:
 * type, scope, server name, company, time, a random suffix and an optional app. Create builds a
 * key through NextApiKey and stores non-temporary keys. Check decrypts a presented key, validates
 * it against the request and the stored record, and can start a background update of the request
 * count through TaskCountSave. Stored keys carry "§" where the encrypted text has "+", and Decrypt
 * turns "§" back into "+".
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.IO.Compression;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Cryptography;
using System.Threading.Tasks;
using TWS_Constants;
using SelleNia;
using TWS_Database;
using TWS_Interfaces;
using TWS_Logger;

namespace TWS_SecurityController
{
    public class CApiKeysController : IApiKeysController
    {
        #region [-- ATTRIBUTES --]
        /// <summary>
        /// Key used by CHelps.Crypt and CHelps.Uncrypt, so encrypting and decrypting must share it.
        /// </summary>
        private static string _APIKEY_PASSWORD = "<APIKEY_PASSWORD>";
        /// <summary>
        /// Minute precision, so seconds are lost when a temporary key's time is written and parsed
        /// back.
        /// </summary>
        private static string _DATETIME_FORMAT = "yyyyMMddHHmm";
        /// <summary>
        /// Stands in for "+" in encrypted keys, in storage and in keys handed out.
        /// </summary>
        private static string _DATETIME_SEPARATOR = "§";
        /// <summary>
        /// Field delimiter inside the plaintext key; Decrypt splits on the same '|' literal.
        /// </summary>
        private const string _APIKEY_SEPARATOR = "|";
        #endregion

        #region [---------- PUBLIC METHODS ----------]
        /// <summary>
        /// Loads every stored key of the company and re-runs Check on each. Scope Default skips the
        /// scope test, and the key's own admin user is passed, so each record gets a fresh App,
        /// ServerName and ErrorMessage (empty string when valid).
        /// </summary>
        public CResult<CApiKey[]> Get(string guidCompany)
        {
            CResult<CApiKey[]> result = new CResult<CApiKey[]>();
            result.Result = CContext.Database.Queryable<CApiKey>().Where(ak => ak.CompanyGuid == guidCompany).ToArray();
            foreach (CApiKey apiKey in result.Result)
            {
                CApiKey checkApiKey = this.Check(apiKey.Key, CHelps.GetServerName(false), guidCompany, EApiKeyScope.Default, apiKey.AdminUserGuid);
                apiKey.App = checkApiKey.App;
                apiKey.ServerName = checkApiKey.ServerName;
                apiKey.ErrorMessage = String.IsNullOrWhiteSpace(checkApiKey.ErrorMessage) ? string.Empty : checkApiKey.ErrorMessage;
            }
            return result;
        }

        /// <summary>
        /// Default scope becomes Dashboard and Default type becomes NonTemporary. An app name is
        /// kept, uppercased, only if CTwsApplicationsGuids knows it.
        /// </summary>
        public CApiKey Create(EApiKeyType type, EApiKeyScope scope, string guidCompany, string serverName, string guidCreator = null, string app = null)
        {
            CResult<CApiKey> result = null;
            CApiKey apiKey = new CApiKey();

            apiKey.CreatedAt = DateTime.UtcNow;
            apiKey.CreatedBy = guidCreator;

            apiKey.Scope = (scope == EApiKeyScope.Default ? EApiKeyScope.Dashboard : scope);
            apiKey.Type = (type == EApiKeyType.Default ? EApiKeyType.NonTemporary : type);

            apiKey.ServerName = serverName;

            apiKey.CompanyGuid = guidCompany;

            if (!String.IsNullOrWhiteSpace(app) && CTwsApplicationsGuids.Get(app.ToUpper()) != null)
            {
                apiKey.App = app.ToUpper();
            }

            {
                // Each key gets its own new non-super admin user with a random 8-character name,
                // limited to this company. If saving fails, the error is recorded but a key is
                // still generated.
                var newAdminUser = new CAdminUser()
                {
                    Username = CTools.GeneratePassword(8),
                    Password = "<DEFAULT_ADMIN_PASSWORD_HASH>",
                    CompaniesGuids = new List<string> { guidCompany },
                    IsSuperUser = false
                };
                var result2 = CContext.Controllers.Admin.SaveAdminUser(newAdminUser);
                if (result2.Ok)
                {
                    apiKey.AdminUserGuid = result2.Result.Guid;
                }
                else
                {
                    apiKey.ErrorMessage = result2.ErrorMessage;
                }
            }

            // Regenerates until the key contains no "+". Each pass draws a new random suffix, and
            // temporary keys also get a new time.
            do
            {
                if (apiKey.Type == EApiKeyType.NonTemporary)
                {
                    apiKey.TimeReference = DateTime.MaxValue;
                }
                else if (apiKey.Type == EApiKeyType.Temporary)
                {
                    apiKey.TimeReference = DateTime.UtcNow;
                }

                apiKey.Key = this.NextApiKey(apiKey);
            }
            while ((apiKey.Key).Contains("+"));

            // Only non-temporary keys are persisted. Temporary keys are returned with no Guid and
            // are validated only by their embedded time.
            if (apiKey.Type == EApiKeyType.NonTemporary)
            {
                result = CContext.Database.Save<CApiKey>(apiKey);
            }

            if (result != null)
            {
                apiKey.Guid = result.Result.Guid;
                if (!result.Ok)
                {
                    apiKey.ErrorMessage = result.ErrorMessage;
                }
            }
            return apiKey;
        }

        /// <summary>
        /// Runs without waiting, so the caller continues before the count is written. Exceptions
        /// are logged, not rethrown.
        /// </summary>
        public void TaskCountSave(CApiKey apiKey)
        {
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // Turns a "+" form key into its stored "§" form. It changes the Key of the
                    // object that was passed in.
                    if (apiKey.Key.IndexOf(_DATETIME_SEPARATOR) < 0 && apiKey.Key.IndexOf("+") >= 0)
                    {
                        apiKey.Key = apiKey.Key.Replace("+", _DATETIME_SEPARATOR);
                    }
                    CApiKey savedApiKey = CContext.Database.Queryable<CApiKey>().FirstOrDefault(ak => ak.Key == apiKey.Key);
                    if (savedApiKey != null)
                    {
                        savedApiKey.CountRequest = apiKey.CountRequest;
                        CContext.Database.Save<CApiKey>(savedApiKey);
                    }
                }
                catch (Exception e)
                {
                    CLogger.Error(e);
                }
            });
        }

        /// <summary>
        /// Validation stops at the first failing rule among scope, company or domain, expiry,
        /// temporary window and app. The admin-user check afterwards can overwrite that message,
        /// and any exception, including a malformed key, becomes the message.
        /// </summary>
        public CApiKey Check(string apiKeyEncryptedString, string requestedServerName, string requestedGuidCompanyOrGuidDomain, EApiKeyScope requestedScope, string adminGuidUser = null, string app = null, bool count = false)
        {
            CApiKey apiKey = new CApiKey();
            try
            {
                apiKey = this.Decrypt(apiKeyEncryptedString);
                if ((apiKey.Scope != requestedScope) && (requestedScope != EApiKeyScope.Default))
                {
                    apiKey.ErrorMessage = "The ApiKey is not valid for the requested Scope.";
                }
                else if ((apiKey.CompanyGuid != requestedGuidCompanyOrGuidDomain) && (apiKey.CompanyGuid != CContext.COMPANYGUID_UNKNOWN_USER) && (apiKey.CompanyGuid != CContext.COMPANYGUID_ANY) && !DomainBelongsToCompany(requestedGuidCompanyOrGuidDomain, apiKey.CompanyGuid))
                {
                    apiKey.ErrorMessage = "The ApiKey is not valid for the requested companyGuid or domainGuid.";
                }
                else if ((apiKey.Type == EApiKeyType.NonTemporary) && (apiKey.TimeReference < DateTime.UtcNow))
                {
                    apiKey.ErrorMessage = "The ApiKey has expired.";
                }
                else if ((apiKey.Type == EApiKeyType.Temporary) && (Math.Abs((DateTime.UtcNow - apiKey.TimeReference).TotalMinutes) > 5))
                {
                    apiKey.ErrorMessage = "The Temporary ApiKey is valid for 5 minutes.";
                }
                else if (!String.IsNullOrWhiteSpace(app) && (apiKey.App.ToUpper() != app.ToUpper()))
                {
                    apiKey.ErrorMessage = "The ApiKey is not usable by the requested application.";
                }

                // The stored key is converted back to "+" form, which is the form Decrypt gives
                // apiKey.Key, so the two can be compared.
                if ((apiKey.Type == EApiKeyType.NonTemporary) && (!String.IsNullOrEmpty(adminGuidUser)))
                {
                    CApiKey savedApiKey = CContext.Database.Queryable<CApiKey>().FirstOrDefault(ak => (ak.Key == apiKeyEncryptedString) && (ak.AdminUserGuid == adminGuidUser));
                    if ((savedApiKey != null) && (savedApiKey.Key.IndexOf(_DATETIME_SEPARATOR) >= 0))
                    {
                        savedApiKey.Key = savedApiKey.Key.Replace(_DATETIME_SEPARATOR, "+");
                    }

                    if ((savedApiKey == null) || (savedApiKey.Key != apiKey.Key))
                    {
                        apiKey.ErrorMessage = "The ApiKey don't match with the given Admin User.";
                    }
                }

                // The count starts from the stored record, found by its "§" form, plus one, and is
                // written back by the background task.
                if (count && apiKey.Type == EApiKeyType.NonTemporary && apiKey.IsValid)
                {
                    string storedKey = apiKey.Key.Replace("+", _DATETIME_SEPARATOR);
                    CApiKey storedApiKey = CContext.Database.Queryable<CApiKey>().FirstOrDefault(ak => ak.Key == storedKey);
                    if (storedApiKey != null)
                    {
                        apiKey.CountRequest = storedApiKey.CountRequest;
                    }
                    apiKey.CountRequest++;
                    this.TaskCountSave(apiKey);
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                apiKey.ErrorMessage = e.Message;
            }

            return apiKey;
        }
        #endregion

        #region [---------- PRIVATE METHODS ----------]
        /// <summary>
        /// Looks the domain up in the cache; an unknown domain gives false.
        /// </summary>
        private static bool DomainBelongsToCompany(string guidDomain, string guidCompany)
        {
            var domain = CContext.Caches.Domain.Get(guidDomain);
            return (domain != null) && (domain.CompanyGuid == guidCompany);
        }

        /// <summary>
        /// Throws for any Default or blank field, so Create must resolve defaults before calling.
        /// Layout: type|scope|server|company|time-or-empty|3-char random[|app], with app at index
        /// 6.
        /// </summary>
        private string NextApiKey(CApiKey apiKey)
        {
            if (apiKey.Type == EApiKeyType.Default)
            {
                throw new CTwsException("No ApiKey TYPE");
            }
            if (apiKey.Scope == EApiKeyScope.Default)
            {
                throw new CTwsException("No ApiKey SCOPE");
            }
            if (String.IsNullOrWhiteSpace(apiKey.CompanyGuid))
            {
                throw new CTwsException("No ApiKey GUIDCOMPANY");
            }
            if (String.IsNullOrWhiteSpace(apiKey.ServerName))
            {
                throw new CTwsException("No ApiKey SERVERNAME");
            }

            string apiKeyString = "";
            apiKeyString += (int)apiKey.Type + _APIKEY_SEPARATOR;
            apiKeyString += (int)apiKey.Scope + _APIKEY_SEPARATOR;
            apiKeyString += (apiKey.ServerName + _APIKEY_SEPARATOR);
            apiKeyString += (apiKey.CompanyGuid + _APIKEY_SEPARATOR);
            // MaxValue is written as an empty field, and Decrypt reads an empty field back as
            // MaxValue.
            if (apiKey.TimeReference != DateTime.MaxValue)
            {
                apiKeyString += ((apiKey.TimeReference).ToString(_DATETIME_FORMAT) + _APIKEY_SEPARATOR);
            }
            else
            {
                apiKeyString += _APIKEY_SEPARATOR;
            }
            apiKeyString += CTools.GeneratePassword(3);
            apiKeyString += (!(String.IsNullOrWhiteSpace(apiKey.App)) ? _APIKEY_SEPARATOR + apiKey.App : "");

            string result = CHelps.Crypt(apiKeyString, _APIKEY_PASSWORD);
            // Replaces "+" only when the output has no "§" yet, so an output with both characters
            // keeps its "+".
            if ((result.IndexOf(_DATETIME_SEPARATOR) < 0) && result.IndexOf("+") >= 0)
            {
                result = result.Replace("+", _DATETIME_SEPARATOR);
            }
            apiKey.Key = result;
            return result;
        }

        /// <summary>
        /// Splits the decrypted text on '|'. Field 5, the random suffix, is skipped. A missing
        /// field or non-numeric part throws.
        /// </summary>
        public CApiKey Decrypt(string apiKeyEncryptedZippedString)
        {
            CApiKey apiKey = new CApiKey();

            if (apiKeyEncryptedZippedString.IndexOf(_DATETIME_SEPARATOR) >= 0)
            {
                apiKeyEncryptedZippedString = apiKeyEncryptedZippedString.Replace(_DATETIME_SEPARATOR, "+");
            }

            apiKey.Key = apiKeyEncryptedZippedString;

            var decryptedApiKey = CHelps.Uncrypt(apiKey.Key, _APIKEY_PASSWORD).Split('|');

            apiKey.Type = (EApiKeyType)int.Parse(decryptedApiKey[0]);

            apiKey.Scope = (EApiKeyScope)int.Parse(decryptedApiKey[1]);

            apiKey.ServerName = decryptedApiKey[2];

            apiKey.CompanyGuid = decryptedApiKey[3];

            string time = decryptedApiKey[4];
            if (string.IsNullOrWhiteSpace(time))
            {
                apiKey.TimeReference = DateTime.MaxValue;
            }
            else
            {
                // Reads fixed positions from the time: year 0–3, month 4–5, day 6–7, hour 8–9,
                // minute 10–11. Seconds are 0 and the result is UTC.
                apiKey.TimeReference = new DateTime(int.Parse(time.Substring(0, 4)), int.Parse(time.Substring(4, 2)), int.Parse(time.Substring(6, 2)), int.Parse(time.Substring(8, 2)), int.Parse(time.Substring(10, 2)), 0, DateTimeKind.Utc);
            }

            if (decryptedApiKey.Length > 6)
            {
                apiKey.App = decryptedApiKey[6];
            }

            return apiKey;
        }
        #endregion
    }
}
