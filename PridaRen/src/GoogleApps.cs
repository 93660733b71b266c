/*
 * Reads one user's Google contacts through the People API and flattens them into GA_Contact
 * records. GetContacts works out a mail address for the user, loads the service-account key file,
 * acts as that user with read-only contact scope, and pages through the people/me connections.
 * Each page goes through getGoogleContacts, which keeps only persons with a CONTACT source and
 * copies the names, organization, phones, mails, optional URL and photo that belong to that
 * source. Token errors are logged briefly and rethrown; other failures are logged and give a null
 * result.
 */
using System;
using System.IO;
using System.Linq;
using Google.Apis.Services;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Collections.Generic;
using Google.Apis.Auth.OAuth2;
using Google.Apis.PeopleService.v1;
using Google.Apis.PeopleService.v1.Data;
using System.Text.RegularExpressions;

namespace PridaRen
{
    /// <summary>
    /// Flat record for one contact. CContactsReader.ConnectPrivate serializes an array of these to
    /// JSON, so the property names define the keys of that JSON.
    /// </summary>
    public class GA_Contact
    {
        /// <summary>
        /// Id of the person's CONTACT metadata source, as copied in getGoogleContacts.
        /// </summary>
        private string _id;
        /// <summary>
        /// Guid of the directory user the contacts were read for, copied onto every contact of the
        /// call.
        /// </summary>
        private string _ownerGuid;
        private string _lastname;
        private string _firstname;
        private string _organization;
        private string _phoneMobile;
        private string _phoneWork;
        private string _phoneHome;
        private string _phoneAssistant;
        private string _phoneStandard;
        private string _email1;
        private string _email2;
        /// <summary>
        /// Filled only when a URL format is passed, and holds that format with [-ContactId-]
        /// replaced by Id.
        /// </summary>
        private string _url;
        /// <summary>
        /// Photo URL stored as text, not image bytes; null when there is no photo or the URL is on
        /// the private s2 photos path.
        /// </summary>
        private string _photo;

        public string Id { get => _id; set => _id = value; }
        public string OwnerGuid { get => _ownerGuid; set => _ownerGuid = value; }
        public string Lastname { get => _lastname; set => _lastname = value; }
        public string Firstname { get => _firstname; set => _firstname = value; }
        public string Organization { get => _organization; set => _organization = value; }
        public string PhoneMobile { get => _phoneMobile; set => _phoneMobile = value; }
        public string PhoneWork { get => _phoneWork; set => _phoneWork = value; }
        public string PhoneHome { get => _phoneHome; set => _phoneHome = value; }
        public string PhoneAssistant { get => _phoneAssistant; set => _phoneAssistant = value; }
        public string PhoneStandard { get => _phoneStandard; set => _phoneStandard = value; }
        public string Email1 { get => _email1; set => _email1 = value; }
        public string Email2 { get => _email2; set => _email2 = value; }
        public string Url { get => _url; set => _url = value; }
        public string Photo { get => _photo; set => _photo = value; }
    }

    /// <summary>
    /// Holds only configuration: the key file path, the domain and the log name. A new credential
    /// and People service are built on every GetContacts call.
    /// </summary>
    public class GoogleApps
    {
        string _keyFilePath;
        string _domain;

        /// <summary>
        /// Log name. When it is empty, Info and Error write to the default log instead.
        /// </summary>
        private string _filename = "";
        /// <summary>
        /// Page-size bounds for GetContacts: a size of 0 selects the default, and any other value
        /// is clamped between min and max.
        /// </summary>
        private int _defaultTotalItems = 500;
        private int _maxTotalItems = 2000;
        private int _minTotalItems = 100;

        public GoogleApps(string keyFilePath, string domain, string filename = "")
        {
            _domain = domain;
            _keyFilePath = keyFilePath;
            _filename = filename;
            Info("domain : " + _domain);
            Info("keyFilePath : " + _keyFilePath);
        }

        /// <summary>
        /// Reads and deserializes the key file. On any failure it returns null and passes the error
        /// out through ex, wrapped with the same message and the original as inner exception.
        /// </summary>
        private JsonCredentialParameters GetJSONCred(string keyFilePath, out Exception ex)
        {
            ex = null;
            try
            {
                string json = System.IO.File.ReadAllText(keyFilePath);
                return JsonConvert.DeserializeObject<JsonCredentialParameters>(json);
            }
            catch (Exception exc)
            {
                ex = new Exception(exc.Message, exc);
            }
            return null;
        }

        /// <summary>
        /// Returns an empty array when no well-formed address can be built and null after a
        /// non-token failure. It rethrows TokenResponseException so the caller can retry with
        /// another user name. size is the page size of each request and does not cap the total
        /// number of contacts.
        /// </summary>
        public GA_Contact[] GetContacts(string username, string guidOwner, string urlformat, bool getPhoto, int size)
        {

            // Anchored with \A and \Z, so the whole string must be a single address; it is matched
            // case-insensitively below.
            string EmailPattern =
             @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z";

            try
            {


                List<GA_Contact> returnVal = new List<GA_Contact>();

                //try get correct username
                string usernameTry = username;
                bool mailCoherent = Regex.IsMatch(usernameTry, EmailPattern, RegexOptions.IgnoreCase);
                Info("Try(" + mailCoherent.ToString() + ") Synchro user mail " + usernameTry);

                if (!mailCoherent)
                {
                    usernameTry = username + "@" + _domain;
                    mailCoherent = Regex.IsMatch(usernameTry, EmailPattern, RegexOptions.IgnoreCase);
                    Info("Try(" + mailCoherent.ToString() + ") Synchro user mail " + usernameTry);
                }


                if (mailCoherent)
                {
                    var scopes = new string[] {
                        PeopleServiceService.Scope.ContactsReadonly,
                    };

                    // read JSON
                    Exception ex;
                    // The catch in GetJSONCred always sets ex, so the second message covers a key
                    // file whose content deserializes to null.
                    JsonCredentialParameters jsonCrendiantial = GetJSONCred(_keyFilePath, out ex);
                    if (jsonCrendiantial == null)
                    {
                        if (ex != null)
                            throw ex;
                        else
                            throw new Exception("Can't get JSON credentials file");
                    }

                    // The User property makes the credential act as usernameTry, so people/me
                    // below resolves to that user's own contacts.
                    var credential = new ServiceAccountCredential(new ServiceAccountCredential.Initializer(jsonCrendiantial.ClientEmail)
                    {
                        Scopes = scopes,
                        User = usernameTry
                    }.FromPrivateKey(jsonCrendiantial.PrivateKey));

                    var service = new PeopleServiceService(new Google.Apis.Services.BaseClientService.Initializer()
                    {
                        HttpClientInitializer = credential,
                        ApplicationName = "SELDAREX for GSuite Contact Sync",
                    });

                    PeopleResource.ConnectionsResource.ListRequest listRequest = service.People.Connections.List("people/me");
                    // metadata is requested because getGoogleContacts uses it to match every field
                    // to the person's CONTACT source.
                    listRequest.PersonFields = "names,emailAddresses,phoneNumbers,photos,organizations,metadata";
                    listRequest.SortOrder = PeopleResource.ConnectionsResource.ListRequest.SortOrderEnum.LASTMODIFIEDDESCENDING;
                    // Clamp examples: 0 gives 500, 50 gives 100, 3000 gives 2000 and 700 stays
                    // 700. A negative size also becomes 100.
                    listRequest.PageSize = size == 0 ? _defaultTotalItems : (_minTotalItems > size ? _minTotalItems : (size > _maxTotalItems ? _maxTotalItems : size));

                    int result = 0;
                    string nextPageToken = "";
                    // result starts at 0, so the first page is always fetched. An empty page sets
                    // result to -1, after which only a non-empty page token keeps the loop going.
                    // With pages of 500, 500 and 120 contacts and tokens on the first two, the
                    // loop runs three times and result ends at 1120.
                    while (result == 0 || !string.IsNullOrEmpty(nextPageToken))
                    {
                        listRequest.PageToken = nextPageToken;
                        ListConnectionsResponse connectionsResponse = listRequest.Execute();
                        if (connectionsResponse.Connections != null && connectionsResponse.Connections.Count > 0)
                        {
                            result += connectionsResponse.Connections.Count;
                            returnVal.AddRange(getGoogleContacts(connectionsResponse.Connections.ToArray(), guidOwner, urlformat, getPhoto));
                        }
                        else
                            result = -1;
                        nextPageToken = connectionsResponse.NextPageToken;
                    }
                }
                // This line is also reached when no address matched, which returns an empty array.
                return returnVal.ToArray();
            }
            catch (Exception ex)
            {
                // Token errors get a message-only log and are rethrown for the caller's fallback.
                // Anything else is logged in full and swallowed, so the method returns null.
                if (ex is Google.Apis.Auth.OAuth2.Responses.TokenResponseException)
                {
                    Error(ex, true);
                    throw ex;
                }
                else
                {
                    Error(ex, false);
                }
            }
            return null;
        }

        /// <summary>
        /// Converts one page of persons. A person without Names or without a CONTACT source is
        /// skipped. An exception while converting one person is logged and drops only that person.
        /// </summary>
        private GA_Contact[] getGoogleContacts(Person[] gPersons, string guidOwner, string urlformat, bool getPhoto)
        {
            List<GA_Contact> returnVals = new List<GA_Contact>();
            foreach (var gPerson in gPersons)
            {
                try
                {
                    if (gPerson.Names != null)
                    {
                        // The CONTACT source is the key used to pick, from each field that can
                        // hold values from several sources, only the values that belong to this
                        // contact entry.
                        Source personSource = null;
                        GA_Contact returnVal = new GA_Contact();

                        // get google contact source id
                        if (gPerson.Metadata != null && gPerson.Metadata.Sources != null && gPerson.Metadata.Sources.Count > 0)
                            personSource = gPerson.Metadata.Sources.FirstOrDefault(s => s.Type == "CONTACT");


                        if (personSource != null)
                        {
                            returnVal.Id = personSource.Id;
                            returnVal.OwnerGuid = guidOwner;


                            // This lookup and every one below keep only entries whose metadata
                            // source has the same type and id as personSource.
                            var name = gPerson.Names?.FirstOrDefault(n => n.Metadata != null && n.Metadata.Source != null && n.Metadata.Source.Type == personSource.Type && n.Metadata.Source.Id == personSource.Id);
                            if (name != null)
                            {
                                returnVal.Lastname = name.FamilyName;
                                returnVal.Firstname = name.GivenName;
                            }

                            var organization = gPerson.Organizations?.FirstOrDefault(n => n.Metadata != null && n.Metadata.Source != null && n.Metadata.Source.Type == personSource.Type && n.Metadata.Source.Id == personSource.Id);
                            if (organization != null)
                            {
                                returnVal.Organization = organization.Name;
                            }

                            var phoneNumbers = gPerson.PhoneNumbers?.Where(n => n.Metadata != null && n.Metadata.Source != null && n.Metadata.Source.Type == personSource.Type && n.Metadata.Source.Id == personSource.Id)?.ToArray();
                            if (phoneNumbers != null)
                            {
                                foreach (PhoneNumber phoneNumber in phoneNumbers)
                                {
                                    // mobile always sets PhoneMobile, work sets PhoneWork and home
                                    // sets PhoneHome. A workMobile entry passes both Any checks
                                    // itself, so it fills PhoneMobile if that is empty, else
                                    // PhoneWork if empty, else is treated like other. For example,
                                    // [workMobile A, mobile B] ends with PhoneMobile B and
                                    // PhoneWork empty.
                                    if (phoneNumber.Type == "mobile" || (string.IsNullOrEmpty(returnVal.PhoneMobile) && phoneNumber.Type == "workMobile" && phoneNumbers.Any(n => n.Type != "mobile")))
                                    {
                                        returnVal.PhoneMobile = phoneNumber.Value;
                                    }
                                    else if (phoneNumber.Type == "work" || (string.IsNullOrEmpty(returnVal.PhoneWork) && phoneNumber.Type == "workMobile" && phoneNumbers.Any(n => n.Type != "work")))
                                    {
                                        returnVal.PhoneWork = phoneNumber.Value;
                                    }
                                    else if (phoneNumber.Type == "home")
                                    {
                                        returnVal.PhoneHome = phoneNumber.Value;
                                    }
                                    else if (phoneNumber.Type == "other" || phoneNumber.Type == "workMobile")
                                    {
                                        // The first other number goes to PhoneAssistant, the
                                        // second to PhoneStandard, and any further ones are
                                        // dropped.
                                        if (string.IsNullOrEmpty(returnVal.PhoneAssistant))
                                            returnVal.PhoneAssistant = phoneNumber.Value;
                                        else if (string.IsNullOrEmpty(returnVal.PhoneStandard))
                                            returnVal.PhoneStandard = phoneNumber.Value;
                                    }
                                }
                            }

                            // Entries typed Obsolete are excluded. The first remaining address
                            // goes to Email1, the second to Email2, and any more are dropped.
                            var emails = gPerson.EmailAddresses?.Where(n => n.Type != "Obsolete" && n.Metadata != null && n.Metadata.Source != null && n.Metadata.Source.Type == personSource.Type && n.Metadata.Source.Id == personSource.Id)?.ToArray();
                            if (emails != null)
                            {
                                foreach (var mail in emails)
                                {
                                    if (string.IsNullOrEmpty(returnVal.Email1))
                                    {
                                        returnVal.Email1 = mail.Value;
                                    }
                                    else if (string.IsNullOrEmpty(returnVal.Email2))
                                    {
                                        returnVal.Email2 = mail.Value;
                                    }
                                }
                            }

                            // urlformat is empty unless the caller asked for URLs, so otherwise
                            // Url stays null.
                            if (!string.IsNullOrEmpty(urlformat))
                            {
                                returnVal.Url = buildContactUrl(urlformat, returnVal);
                            }


                            if (getPhoto)
                            {
                                // Photos are looked up only when getPhoto is set, and only the URL
                                // is kept.
                                var photo = gPerson.Photos?.FirstOrDefault(n => n.Metadata != null && n.Metadata.Source != null && n.Metadata.Source.Type == personSource.Type && n.Metadata.Source.Id == personSource.Id);
                                if (photo != null)
                                {
                                    returnVal.Photo = getGoogleContactPhoto(photo.Url);
                                }
                            }

                            returnVals.Add(returnVal);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Error(ex);
                }
            }

            return returnVals.ToArray();
        }


        /// <summary>
        /// Replaces [-ContactId-] in the format with the contact's Id. With no Id the format is
        /// returned unchanged, and if an exception occurs it is logged and the format is returned
        /// without the replacement.
        /// </summary>
        private string buildContactUrl(string urlformat, GA_Contact contact)
        {
            string returnVal = "";
            string contactId = "";
            try
            {
                returnVal = urlformat;

                if (contact != null && !string.IsNullOrEmpty(contact.Id))
                {
                    if (string.IsNullOrEmpty(contactId))
                        contactId = contact.Id;
                    returnVal = returnVal.Replace("[-ContactId-]", contactId);
                }
            }
            catch (Exception ex)
            {
                Error(ex);
            }

            return returnVal;
        }

        /// <summary>
        /// A URL on the private s2 photos path gives null, and any other URL is returned unchanged.
        /// A null url throws inside the try; the exception is logged and null is returned.
        /// </summary>
        private string getGoogleContactPhoto(string url)
        {
            string returnVal = null;

            try
            {

                if (url.IndexOf("https://www.google.com/s2/photos/private") >= 0)
                    return null;

                returnVal = url;
            }
            catch (Exception ex)
            {
                Error(ex);
            }
            return returnVal;
        }
        /// <summary>
        /// Writes to the log named by _filename when the constructor was given one, and to the
        /// default log otherwise.
        /// </summary>
        public void Info(string message)
        {
            if (string.IsNullOrEmpty(_filename))
                TWS_Logger.CLogger.Info(message);
            else
                TWS_Logger.CLogger.InfoLog(_filename, message);
        }
        /// <summary>
        /// With isshort set, only the message is logged, which is how token errors are reported;
        /// otherwise the whole exception is logged.
        /// </summary>
        public void Error(Exception ex, bool isshort = false)
        {
            if (string.IsNullOrEmpty(_filename))
            {
                if (isshort)
                    TWS_Logger.CLogger.Error(ex.Message);
                else
                    TWS_Logger.CLogger.Error(ex);
            }
            else
            {
                if (isshort)
                    TWS_Logger.CLogger.ErrorLog(_filename, ex.Message);
                else
                    TWS_Logger.CLogger.ErrorLog(_filename, ex);
            }
        }
    }
}
