using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using TWS_Database;
using TWS_Interfaces;
using Newtonsoft.Json.Linq;
using SelleNia;

namespace PridaRen
{
    /// <summary>
    /// Reads one user's personal contacts for the directory set by SetDirectory and returns them as
    /// JSON; only the private path is supported.
    /// </summary>
    public class CContactsReader : IContactsReaderGeneric
    {
        #region properties
        private CDirectory _directory;
        private string _jsonFilename;
        private JObject _filterObj;

        private GoogleApps _gAPI;
        private string _urlFormat = "https://contacts.google.com/u/0/contact/[-ContactId-]";
        /// <summary>
        /// Log name built from the directory's type name and its Name, e.g. "CDirectory-Sales";
        /// _directory must be set before this is read.
        /// </summary>
        private string filename => $"{_directory.GetType().Name}-{_directory.Name}";
        #endregion

        #region Get private data
        /// <summary>
        /// Looks for the key file first as the directory's Username under the config path, then as
        /// the Guid without dashes plus ".json" under Data/Directories/DomainGuid; throws naming
        /// both paths when neither exists.
        /// </summary>
        public void getAUTHFile()
        {
            string jsonFilename2 = ""; // for error

            string fileName = _directory.Username;
            _jsonFilename = Path.Combine(CContext.ConfigPath, fileName);

            // Ici, le fichier n'est pas dans le dossier config
            if (!File.Exists(_jsonFilename))
            {
                fileName = _directory.Guid.Replace("-", "") + ".json";
                jsonFilename2 = _jsonFilename;
                _jsonFilename = Path.Combine(CContext.DataPath, "Directories", _directory.DomainGuid, fileName);

                // Ici, le fichier n'est ni dans data ni dans config
                if (!File.Exists(_jsonFilename))
                    throw new Exception("The file " + _jsonFilename + " and " + jsonFilename2 + " does not exist.");
            }
            TWS_Logger.CLogger.InfoLog(this.filename, _jsonFilename + " found");

        }

        /// <summary>
        /// Returns an empty string when the read yields null or no contacts; read failures are
        /// thrown to the caller.
        /// </summary>
        public string ConnectPrivate(string userGuid, string username, string email)
        {
            string jsonGooleContacts = string.Empty;

            // Success
            GA_Contact[] gAContacts;

            // Without a directory there is no key file or domain, so the call fails before any
            // request.
            if (_directory != null)
            {
                // If no file yet, look for it in the config path, then in the data path
                if (null == _jsonFilename)
                    getAUTHFile();
                try
                {
                    // The e-mail is tried first; only a token error falls through to the username,
                    // and any other failure is thrown from getContactsForUser.
                    gAContacts = getContactsForUser(email, userGuid);
                }
                catch (Google.Apis.Auth.OAuth2.Responses.TokenResponseException ex)
                {
                    try
                    {
                        TWS_Logger.CLogger.ErrorLog(this.filename, ex);
                        gAContacts = getContactsForUser(username, userGuid);
                    }
                    catch (Google.Apis.Auth.OAuth2.Responses.TokenResponseException ex2)
                    {
                        TWS_Logger.CLogger.ErrorLog(this.filename, ex2);
                        // Both token messages are kept so the log shows why each identity was
                        // refused.
                        throw new Exception(email + " - " + ex.Message + "\r\n" + username + " - " + ex2.Message);
                    }
                }
            }
            else
                throw new Exception("No Directory found");

            if (gAContacts != null && gAContacts.Length > 0)
            {
                jsonGooleContacts = JsonConvert.SerializeObject(gAContacts);
            }
            return jsonGooleContacts;
        }

        /// <summary>
        /// Logs and rethrows every exception except TokenResponseException, which is rethrown as is,
        /// so ConnectPrivate retries only on token errors.
        /// </summary>
        private GA_Contact[] getContactsForUser(string userEmail, string userGuid)
        {
            GA_Contact[] gAContacts = null;
            try
            {

                // The client is built once and reused, so the key path and domain of the first
                // call stick for later calls.
                if (_gAPI == null)
                    _gAPI = new GoogleApps(_jsonFilename, _directory.Domain, filename);

                // Urls are built only when a Urls or Customs field maps to "Url"; otherwise an
                // empty format turns URL building off.
                bool withUrl = (_directory.Fields.Urls != null && _directory.Fields.Urls.Any(u => u.Value == "Url")) || (_directory.Fields.Customs != null && _directory.Fields.Customs.Any(u => u.Value == "Url"));

                // Recupere les filtres du json
                _filterObj = JObject.Parse(_directory.Filter);

                // Create filter urls
                _urlFormat = _filterObj != null && _filterObj["UrlFormat"] != null ? (string)((JValue)_filterObj["UrlFormat"]).Value : "";

                // Photos are read only when a Picture field is configured.
                gAContacts = _gAPI.GetContacts(userEmail, userGuid, withUrl ? _urlFormat : "", !string.IsNullOrEmpty(_directory.Fields.Picture), _directory.PageSize);

                TWS_Logger.CLogger.InfoLog(this.filename, $"Try Synchro user {userGuid}/{userEmail} : result = {gAContacts?.Length} contacts");
            }
            catch (Exception ex)
            {
                if (ex is Google.Apis.Auth.OAuth2.Responses.TokenResponseException)
                    throw ex;
                TWS_Logger.CLogger.ErrorLog(this.filename, ex);
                throw;
            }
            return gAContacts;
        }

        #endregion

        public string ConnectPublic()
        {
            throw new NotSupportedException();
        }

        public void SetDirectory(CDirectory directory)
        {
            _directory = directory;
        }
    }
}
