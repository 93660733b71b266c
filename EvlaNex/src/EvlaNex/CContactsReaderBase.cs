using System;
using System.Collections.Generic;
using System.Linq;
using TWS_Constants;
using SelleNia;
using System.Data.SqlClient;
using System.Data;
using TWS_Database;
using TWS_Interfaces;
using TWS_Logger;
using System.Text.RegularExpressions;
using Telvirex.TWS.GenericClass;
using System.Net;
using System.Web;
using System.IO;
using System.Reflection;

using Zimbra.Contacts;
#if OUTLOOK
using OutlookContactsSync;
#endif

namespace EvlaNex
{
    public class CContactsReaderBase
    {

        protected string URL_PICTURE_PREFIX = "http://{0}/Tws/Ws/GetPrivateContactProperty.ashx?directory={1}&attribute=1&inline=1";
        protected string FILE_PICTURE_PREFIX = CContext.DataPath + Path.DirectorySeparatorChar + "Pictures" + Path.DirectorySeparatorChar;

        private string _ownerGuid;
        private List<Object> _contacts;
        protected CDirectory _directory;
        protected CDialingPlan _dialingPlan;
        protected String _companyName = null;
        protected CResult _lastError = new CResult();

        /// <summary>
        /// Name built as "&lt;reader type&gt;_&lt;directory&gt;[_&lt;owner&gt;]". It is empty when
        /// no directory is set.
        /// </summary>
        protected string filename
        {
            get
            {
                if (_directory != null)
                {
                    string result = GetType().Name + "_" + _directory.Name;
                    if (!string.IsNullOrWhiteSpace(_ownerGuid))
                    {
                        result += "_" + _ownerGuid;
                    }
                    return result;
                }

                return string.Empty;
            }
        }

        public string SourceContactsOwnerGuid
        {
            get { return _ownerGuid; }
            set { _ownerGuid = value; }
        }

        public List<Object> SourceContacts
        {
            get { return _contacts; }
            set { _contacts = value; }
        }

        protected String CompanyName
        {
            get
            {
                // The result is cached once found. A null result is not cached, so the lookup runs
                // again on the next read.
                if (_companyName == null)
                {
                    string companyGuid = CContext.Database.Queryable<CDomain>().Where(d => d.Guid == _directory.DomainGuid).Select(d => d.CompanyGuid).FirstOrDefault();
                    if (companyGuid != null)
                    {
                        _companyName = CContext.Database.Queryable<CCompany>().Where(c => c.Guid == companyGuid).Select(c => c.Name).FirstOrDefault();
                    }
                }
                return _companyName;
            }
        }

        /// <summary>
        /// Assigning a directory also loads its domain's dialing plan, which StripPlan depends on.
        /// Set this before reading contacts.
        /// </summary>
        public CDirectory Directory
        {
            set {
                _directory = value;
                if (_directory != null)
                {
                    _dialingPlan = CContext.Controllers.DialingPlan.GetByDomain(_directory.DomainGuid, true);
                }
            }
        }

        public CResult LastError
        {
            get { return _lastError; }
        }

        /// <summary>
        /// Lists the distinct source field names the readers must fetch, with option suffixes
        /// removed. Only the first device's number is included.
        /// </summary>
        protected List<string> GetFields()
        {
            List<string> fields = new List<string>();

            //===== Specifics fields =====
            // Firstname
            if (!string.IsNullOrEmpty(_directory.Fields.Firstname))
                fields.Add(getFieldName(_directory.Fields.Firstname));
 
            // Lastname
            if (!string.IsNullOrEmpty(_directory.Fields.Lastname))
                fields.Add(getFieldName(_directory.Fields.Lastname));

            // Company
            if (!string.IsNullOrEmpty(_directory.Fields.Company))
                fields.Add(getFieldName(_directory.Fields.Company));

            // Picture
            if (!string.IsNullOrEmpty(_directory.Fields.Picture))
                fields.Add(getFieldName(_directory.Fields.Picture));

            // Phones
            if (_directory.Fields.Phones != null)
                foreach (CContactInfo phone in _directory.Fields.Phones)
                    if (!string.IsNullOrEmpty(phone.Value))
                        fields.Add(getFieldName(phone.Value));

            // Emails
            if (_directory.Fields.Emails != null)
                foreach (CContactInfo email in _directory.Fields.Emails)
                    if (!string.IsNullOrEmpty(email.Value))
                        fields.Add(getFieldName(email.Value));

            // Addresses
            if (_directory.Fields.Addresses != null)
                foreach (CContactInfo address in _directory.Fields.Addresses)
                    if (!string.IsNullOrEmpty(address.Value))
                        fields.Add(getFieldName(address.Value));

            // Urls
            if (_directory.Fields.Urls != null)
                foreach (CContactInfo url in _directory.Fields.Urls)
                    if (!string.IsNullOrEmpty(url.Value))
                        fields.Add(getFieldName(url.Value));

            // Customs
            if (_directory.Fields.Customs != null)
                foreach (CContactInfo custom in _directory.Fields.Customs)
                    if (!string.IsNullOrEmpty(custom.Value))
                        fields.Add(getFieldName(custom.Value));

            // Directory Infos
            if (_directory.Fields.DirectoryInfos != null)
            {
                if (!string.IsNullOrEmpty(_directory.Fields.DirectoryInfos.ExternalKey))
                    fields.Add(getFieldName(_directory.Fields.DirectoryInfos.ExternalKey));
                if (_directory.Fields.DirectoryInfos.InternalKeys != null)
                    foreach (String internalKey in _directory.Fields.DirectoryInfos.InternalKeys)
                        if (!string.IsNullOrEmpty(internalKey))
                            fields.Add(getFieldName(internalKey));
            }

            // Userinfos
            if (_directory.Fields.UserInfos != null)
                if (!string.IsNullOrEmpty(_directory.Fields.UserInfos.Username))
                    fields.Add(getFieldName(_directory.Fields.UserInfos.Username));

            if (_directory.Fields.Devices != null && _directory.Fields.Devices.Count > 0)
                if (!string.IsNullOrEmpty(_directory.Fields.Devices[0].Number))
                    fields.Add(getFieldName(_directory.Fields.Devices[0].Number));

            return fields;
        }

        /// <summary>
        /// Configured fields have the form "name|options". Example: "tel|u" gives the name "tel"
        /// and the options "u".
        /// </summary>
        protected string getFieldName(string field)
        {
            if (!string.IsNullOrEmpty(field) && field.Contains("|"))
                return field.Split('|')[0];
            else
                return field;
        }

        protected string getFieldOptions(string field)
        {
            // Only the text between the first and second '|' is returned as options.
            if (!string.IsNullOrEmpty(field) && field.Contains("|"))
                return field.Split('|')[1];
            return null;
        }

        /// <summary>
        /// Subclasses return the value read from the source. The base returns null, so every mapped
        /// field is empty here.
        /// </summary>
        protected virtual string getFieldRawValue(string fieldName, string fieldMap, CContact currentContact)
        {
            return null;
        }

        /// <summary>
        /// Returns the text "true" or "false", not a bool. Matching is case-insensitive against a
        /// fixed set of words, and null gives "false".
        /// </summary>
        protected string isRedList(string fieldValue)
        {
            string result = "false";

            if (fieldValue != null)
            {
                fieldValue = fieldValue.ToLower();
                if (fieldValue == "true" ||
                        fieldValue == "yes" ||
                        fieldValue == "ok" ||
                        fieldValue == "x" ||
                        fieldValue == "on" ||
                        fieldValue == "1" ||
                        fieldValue == "redlist")
                    result = "true";
            }

            return result;
        }

        /// <summary>
        /// Options follow the first '|' in the field and are split on ','. Only the first character
        /// of each option selects the action, and the actions run in the order written. Example:
        /// "mail|l,h" lower-cases the value, then replaces it with its MD5 hash. Nothing runs when
        /// the value is null or empty, which also keeps 'm' from indexing an empty string.
        /// </summary>
        protected string applyFieldOptions(string field, string fieldValue, ref EContactInfoType contactInfoType, Boolean label = false)
        {
            string options = getFieldOptions(field);
            if (!string.IsNullOrEmpty(options))
            {
                if (!string.IsNullOrEmpty(fieldValue))
                {
                    foreach (string option in options.Split(','))
                    {
                        switch (option.First())
                        {
                            case 'a':
                                contactInfoType = EContactInfoType.pager;
                                break;
                            case 'h':
                                fieldValue = CHelps.Md5Hash(fieldValue);
                                break;
                            case 'i':
                                contactInfoType = EContactInfoType.fax;
                                break;
                            case 'l':
                                fieldValue = fieldValue.ToLower();
                                break;
                            case 'm':
                                fieldValue = fieldValue[0].ToString().ToUpper() + fieldValue.Substring(1).ToLower();
                                break;
                            // 'p' re-parses the whole field rather than the single option, after
                            // turning "\," into ",". It keeps at most three parts: the name with
                            // the option, the format pattern, and an optional regex filter.
                            // Example: "tel|p,00{0},^[1-9]" gives the pattern "00{0}" and the
                            // filter "^[1-9]", so "41223" becomes "0041223" and "0223" is left as
                            // it is.
                            case 'p':
                                field = field.Replace("\\,", ",");
                                char[] cs = ",".ToCharArray();
                                string[] fieldOptions = field.Split(cs, 3);
                                String pattern = fieldOptions.Length > 1 ? fieldOptions[1] : null;
                                String filter = fieldOptions.Length > 2 ? fieldOptions[2] : null;
                                // With a filter, the pattern is applied only when the value
                                // matches. A value that fails the filter passes through unchanged.
                                if (filter != null)
                                {
                                    Regex r = new Regex(filter);
                                    if (!r.IsMatch(fieldValue)) break;
                                    fieldValue = string.Format(pattern, fieldValue);
                                }
                                else if (pattern != null)
                                {
                                    fieldValue = string.Format(pattern, fieldValue);
                                }
                                break;
                            case 'u':
                                fieldValue = fieldValue.ToUpper();
                                break;
                            // This only changes the value in label mode. In every other mode the
                            // option has no effect.
                            case 'L':
                                if (option.ToLower().StartsWith("label:"))
                                {
                                    if (label)
                                    {
                                        fieldValue = option.Substring("label:".Length);
                                    }
                                }
                                break;
                        }
                    }
                }
            }
            return fieldValue;
        }


        protected string getFieldValue(string field, string fieldMap, CContact currentContact, Boolean raw = false, Boolean label = false)
        {
            EContactInfoType eContactInfoType = EContactInfoType.unknow;
            if (!label)
            {
                return getFieldValue(field, fieldMap, currentContact, ref eContactInfoType, raw);
            }
            else
            {
                return getFieldValueForLabel(field, fieldMap, currentContact, ref eContactInfoType);
            }
        }

        protected string getFieldValue(string field, string fieldMap, CContact currentContact, ref EContactInfoType contactInfoType, Boolean raw = false)
        {
            string value = null;
            if (!string.IsNullOrEmpty(field))
            {
                string fieldName = getFieldName(field);
                value = getFieldRawValue(fieldName, fieldMap, currentContact);

                if (!raw)
                {
                    value = applyFieldOptions(field, value, ref contactInfoType);
                }
            }
            else if (fieldMap == "company" && _directory.Type == EDirectoryType.user) // For USER set Company with the company name
            {
                value = CompanyName;
            }

            return value;
        }

        /// <summary>
        /// In label mode the value handed to applyFieldOptions is fieldMap, not a value read from
        /// the source. A result wrapped in braces, such as "{title}", is treated as another source
        /// field name and read raw. A field without options gives a null label.
        /// </summary>
        protected string getFieldValueForLabel(string field, string fieldMap, CContact currentContact, ref EContactInfoType contactInfoType)
        {
            string value = null;
            if (!string.IsNullOrEmpty(field))
            {
                string fieldName = getFieldName(field);
                string fieldOptions = getFieldOptions(field);
                if (!string.IsNullOrWhiteSpace(fieldOptions))
                {
                    value = applyFieldOptions(field, fieldMap, ref contactInfoType, true);
                    // Braces are removed one at a time: the closing one first, then the opening
                    // one.
                    if (value.StartsWith("{") && value.EndsWith("}"))
                    {
                        value = value.Substring(0, value.Length - 1);
                        value = value.Substring(1);
                        value = getFieldRawValue(value, fieldMap, currentContact);
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// Walks a dotted path such as "Name.First". A segment that is not found is skipped, so the
        /// walk stays on the current object instead of failing.
        /// </summary>
        protected string getObjectPropertyValue(object obj, string propertyName)
        {
            String[] fields = propertyName.Split('.');
            object objValue = obj;
            foreach (string field in fields)
            {
                PropertyInfo propertyInfo = objValue.GetType().GetProperty(field);
                if (propertyInfo != null)
                {                    
                    objValue = propertyInfo.GetValue(objValue, null);
                }
            }
            if (objValue != null)
            {
                return objValue.ToString();
            }
            return null;
        }

        /// <summary>
        /// Same walk as getObjectPropertyValue, but over public fields.
        /// </summary>
        protected string getObjectFieldValue(object obj, string fieldName)
        {
            String[] fields = fieldName.Split('.');
            object objValue = obj;
            foreach (string field in fields)
            {
                FieldInfo fieldInfo = objValue.GetType().GetField(field);
                if (fieldInfo != null)
                {
                    objValue = fieldInfo.GetValue(objValue);
                }
            }
            if (objValue != null)
            {
                return objValue.ToString();
            }
            return null;
        }

        /// <summary>
        /// Saves the picture under Pictures as "&lt;contact&gt;_p.&lt;ext&gt;" and returns the web
        /// URL for it. It returns null and logs if any step fails.
        /// </summary>
        protected string downloadPicture(string guidContact, string url, string pictureExtension, Boolean useCredentials = false)
        {
            string picturePath;
            try
            {
                picturePath = FILE_PICTURE_PREFIX + guidContact + "_p." + pictureExtension;

                WebClient wc = new WebClient();
                if (useCredentials)
                {
                    String domainname = null;
                    String username = _directory.Username;
                    String password = CHelps.Uncrypt(_directory.Password);

                    if (username.Contains(@"\"))
                    {
                        domainname = username.Split('\\')[0];
                        username = username.Split('\\')[1];
                    }
                    else if (username.Contains("@"))
                    {
                        domainname = username.Split('@')[1];
                        username = username.Split('@')[0];
                    }

                    if (string.IsNullOrWhiteSpace(domainname))
                        wc.Credentials = new NetworkCredential(username, password);
                    else
                        wc.Credentials = new NetworkCredential(username, password, domainname);    
                }
                wc.DownloadFile(url, picturePath);

                // The host placeholder is left for the client to fill; the current UTC ticks are
                // appended so that each download returns a distinct URL.
                picturePath = string.Format(URL_PICTURE_PREFIX, "[-ServerName-]", _directory.Guid) + guidContact + "_p." + pictureExtension + "&ticks=" + DateTime.UtcNow.Ticks;
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex + "Can't download Picture (" + url + ")" );
                picturePath = null;
            }
            return picturePath;
        }

        /// <summary>
        /// Null means the reader cannot give a count.
        /// </summary>
        virtual public int? CountContacts()
        {
            return null;
        }

        /// <summary>
        /// Builds one contact from the current source record. It returns null after logging if any
        /// step throws, so callers must handle a null result.
        /// </summary>
        protected CContact getCurrentContact(string ownerGuid = null)
        {
            try
            {
                string externalKey = null;
                if (_directory.Fields.DirectoryInfos != null)
                    if (!string.IsNullOrEmpty(_directory.Fields.DirectoryInfos.ExternalKey))
                        externalKey = getFieldValue(_directory.Fields.DirectoryInfos.ExternalKey, "directoryInfos.externalKey", null);

                // Search EXIST CONTACT
                CContact existingContact = null;
                CContact currentContact = new CContact();
                currentContact.IsNew = true;
                // An existing contact is looked up only when an external key is configured and
                // yields a value. Otherwise the result is always a new contact with a fresh Guid.
                if (externalKey != null)
                {
                    // User directories match by lower-cased username within the domain, and fall
                    // back to the external key only when the username is blank. Other directories
                    // match by external key within this directory, narrowed to the owner when one
                    // is given.
                    if (_directory.Type == EDirectoryType.user)
                    {
                        string username = getFieldValue(_directory.Fields.UserInfos.Username, "userInfos.username", currentContact);
                        if (string.IsNullOrWhiteSpace(username))
                        {
                            existingContact = CContext.Database.Queryable<CContact>().Where(c => c.IsUser == true && c.DomainGuid == _directory.DomainGuid && c.DirectoryInfos.ExternalKey == externalKey).Select(c => new CContact() { Guid = c.Guid, PersonGuid = c.PersonGuid, Picture = c.Picture, CreatedOn = c.CreatedOn, Devices = c.Devices, UserInfos = c.UserInfos, Presences = c.Presences, ExternalUserInfos = c.ExternalUserInfos, PersonalInfos = c.PersonalInfos }).FirstOrDefault();
                        }
                        else
                        {
                            username = username.ToLower();
                            existingContact = CContext.Database.Queryable<CContact>().Where(c => c.IsUser == true && c.DomainGuid == _directory.DomainGuid && c.UserInfos.Username == username).Select(c => new CContact() { Guid = c.Guid, PersonGuid = c.PersonGuid, Picture = c.Picture, CreatedOn = c.CreatedOn, Devices = c.Devices, UserInfos = c.UserInfos, Presences = c.Presences, ExternalUserInfos = c.ExternalUserInfos, PersonalInfos = c.PersonalInfos }).FirstOrDefault();
                        }
                    }
                    else if (string.IsNullOrWhiteSpace(ownerGuid))
                    {
                        existingContact = CContext.Database.Queryable<CContact>().Where(c => c.DirectoryInfos.DirectoryGuid == _directory.Guid && c.DirectoryInfos.ExternalKey == externalKey).Select(c => new CContact() { Guid = c.Guid, PersonGuid = c.PersonGuid, Picture = c.Picture, CreatedOn = c.CreatedOn, Devices = c.Devices, UserInfos = c.UserInfos, Presences = c.Presences, ExternalUserInfos = c.ExternalUserInfos, PersonalInfos = c.PersonalInfos }).FirstOrDefault();
                    }
                    else
                    {
                        existingContact = CContext.Database.Queryable<CContact>().Where(c => c.DirectoryInfos.DirectoryGuid == _directory.Guid && c.DirectoryInfos.ExternalKey == externalKey && c.DirectoryInfos.OwnerGuid == ownerGuid).Select(c => new CContact() { Guid = c.Guid, PersonGuid = c.PersonGuid, Picture = c.Picture, CreatedOn = c.CreatedOn, Devices = c.Devices, UserInfos = c.UserInfos, Presences = c.Presences, ExternalUserInfos = c.ExternalUserInfos, PersonalInfos = c.PersonalInfos }).FirstOrDefault();
                    }
                }

                // Identity and user-specific data are carried over from the stored contact so that
                // a re-import keeps the same Guid, person, presences and settings. The rest of the
                // record is rebuilt from the source.
                if (existingContact != null)
                {
                    currentContact.IsNew = false;
                    currentContact.Guid = existingContact.Guid;
                    currentContact.PersonGuid = existingContact.PersonGuid;
                    currentContact.Picture = existingContact.Picture;
                    currentContact.CreatedOn = existingContact.CreatedOn;
                    currentContact.UserInfos = existingContact.UserInfos;
                    currentContact.Presences = existingContact.Presences;
                    currentContact.ExternalUserInfos = existingContact.ExternalUserInfos;
                    currentContact.PersonalInfos = existingContact.PersonalInfos;
                    currentContact.Devices = existingContact.Devices;
                }
                if (string.IsNullOrWhiteSpace(currentContact.Guid))
                    currentContact.Guid = Guid.NewGuid().ToString().ToLower();
                currentContact.DomainGuid = _directory.DomainGuid;
                currentContact.Firstname = getFieldValue(_directory.Fields.Firstname, "firstname", currentContact);
                currentContact.Lastname = getFieldValue(_directory.Fields.Lastname, "lastname", currentContact);
                currentContact.Company = getFieldValue(_directory.Fields.Company, "company", currentContact);
                currentContact.DirectoryInfos = new CDirectoryInfos();
                currentContact.DirectoryInfos.DirectoryGuid = _directory.Guid;
                currentContact.DirectoryInfos.Priority = _directory.Priority;

                // UserInfos
                if (_directory.Fields.UserInfos != null)
                {
                    // Existing UserInfos are reused, so a stored Culture wins over the directory
                    // default. Username, Init and Enabled are always overwritten.
                    if (currentContact.UserInfos == null)
                    {
                        currentContact.UserInfos = new CUserInfos();
                    }
                    currentContact.UserInfos.Username = getFieldValue(_directory.Fields.UserInfos.Username, "userInfos.username", currentContact);
                    currentContact.UserInfos.Init = _directory.Fields.UserInfos.Init;
                    if (string.IsNullOrWhiteSpace(currentContact.UserInfos.Culture))
                    {
                        currentContact.UserInfos.Culture = _directory.Fields.UserInfos.Culture;
                    }
                    currentContact.UserInfos.Enabled = true;

                    currentContact.IsUser = _directory.Type == EDirectoryType.user ? true : false;
                    if (!string.IsNullOrWhiteSpace(currentContact.UserInfos.Username))
                    {
                        currentContact.UserInfos.Username = currentContact.UserInfos.Username.ToLower();
                    }
                }

                // Directories infos
                if (_directory.Fields.DirectoryInfos != null)
                {
                    currentContact.DirectoryInfos.ExternalKey = getFieldValue(_directory.Fields.DirectoryInfos.ExternalKey, "directoryInfos.externalKey", currentContact);
                    currentContact.DirectoryInfos.InternalKeys = new List<string>();
                }

                // Main device
                if (_directory.Fields.Devices != null && _directory.Fields.Devices.Count > 0)
                {
                    // Device 0 of the directory fields is a template. It is copied so that the
                    // shared directory configuration is not mutated, and it gets a new Guid each
                    // time.
                    CDevice mainDevice = CTools.CopyObject<CDevice, CDevice>(_directory.Fields.Devices[0]);
                    mainDevice.Guid = Guid.NewGuid().ToString().ToLower();
                    mainDevice.Number = getFieldValue(_directory.Fields.Devices[0].Number, "devices[].number", currentContact);
                    mainDevice.DomainGuid = _directory.DomainGuid;

                    // Stripping needs _dialingPlan, which is loaded when Directory is assigned.
                    // Numbers no longer than InternalLength are kept as they are.
                    if (_directory.UseDialingPlan && mainDevice.Number != null && mainDevice.Number.Length > _dialingPlan.InternalLength)
                    {
                        mainDevice.Number = StripPlan(mainDevice.Number);
                    }

                    if (mainDevice.SipConfiguration == null)
                    {
                        mainDevice.SipConfiguration = new CSipConfiguration();
                    }
                    mainDevice.SipConfiguration.IsMonitoredByServer = true;

                    if (mainDevice.Protocole == EProtocol.sip)
                    {
                        mainDevice.SipConfiguration.Username = mainDevice.Number;
                    }

                    // Stored devices are replaced only when there are none, or when the source
                    // number is non-blank and differs from the first stored number. This keeps the
                    // existing device Guid and its settings across re-imports.
                    if (currentContact.Devices == null || currentContact.Devices.Count == 0 || (!string.IsNullOrWhiteSpace(mainDevice.Number) && currentContact.Devices[0].Number != mainDevice.Number))
                    {
                        currentContact.Devices = new List<CDevice>();
                        currentContact.Devices.Add(mainDevice);    
                    }
                }

                // Phones
                currentContact.Phones = new List<CContactInfo>();
                if (_directory.Fields.Phones != null)
                {
                    foreach (CContactInfo phone in _directory.Fields.Phones)
                    {
                        CContactInfo rphone = new CContactInfo();

                        rphone.Key = phone.Key;
                        rphone.Value = getFieldValue(phone.Value, "phones." + rphone.Key, currentContact);
                        // Raw is read with no options applied. It decides whether the entry is
                        // kept, so an entry whose options produce an empty Value is still stored.
                        rphone.RawValue = getFieldValue(phone.Value, "phones." + rphone.Key, currentContact, true);
                        rphone.RedList = isRedList(getFieldValue(phone.RedList, "phones.redList-" + phone.Key, currentContact));
                        rphone.Label = getFieldValue(phone.Value, "phones." + rphone.Key, currentContact, false, true);

                        // Only keys beginning with "phone" are stripped by the dialing plan.
                        // RawValue always keeps the unstripped number.
                        if (phone.Key != null && phone.Key.StartsWith("phone") && _directory.UseDialingPlan && rphone.Value != null && rphone.Value.Length > _dialingPlan.InternalLength)
                        {
                            rphone.Value = StripPlan(rphone.Value);
                        }

                        if (!string.IsNullOrEmpty(rphone.RawValue))
                            currentContact.Phones.Add(rphone);
                    }
                }

                // Emails
                currentContact.Emails = new List<CContactInfo>();
                if (_directory.Fields.Emails != null)
                {
                    foreach (CContactInfo email in _directory.Fields.Emails)
                    {
                        CContactInfo remail = new CContactInfo();

                        remail.Key = email.Key;
                        remail.Value = getFieldValue(email.Value, "emails." + remail.Key, currentContact);
                        remail.RawValue = getFieldValue(email.Value, "emails." + remail.Key, currentContact, true);
                        remail.Label = getFieldValue(email.Value, "emails." + remail.Key, currentContact, false, true);

                        // An email is kept only when its raw value is non-empty and passes
                        // CTools.IsValidEmail.
                        if (!string.IsNullOrEmpty(remail.RawValue))
                            if (CTools.IsValidEmail(remail.RawValue))
                                currentContact.Emails.Add(remail);
                    }
                }

                // Addresses
                currentContact.Addresses = new List<CContactInfo>();
                if (_directory.Fields.Addresses != null)
                {
                    foreach (CContactInfo address in _directory.Fields.Addresses)
                    {
                        CContactInfo raddress = new CContactInfo();

                        raddress.Key = address.Key;
                        raddress.Value = getFieldValue(address.Value, "addresses." + raddress.Key, currentContact);
                        raddress.RawValue = getFieldValue(address.Value, "addresses." + raddress.Key, currentContact, true);
                        raddress.Label = getFieldValue(address.Value, "addresses." + raddress.Key, currentContact, false, true);

                        if (!string.IsNullOrEmpty(raddress.RawValue))
                            currentContact.Addresses.Add(raddress);
                    }
                }

                // Urls
                currentContact.Urls = new List<CContactInfo>();
                if (_directory.Fields.Urls != null)
                {
                    foreach (CContactInfo url in _directory.Fields.Urls)
                    {
                        CContactInfo rurl = new CContactInfo();

                        rurl.Key = url.Key;
                        rurl.Value = getFieldValue(url.Value, "urls." + rurl.Key, currentContact);
                        rurl.RawValue = getFieldValue(url.Value, "urls." + rurl.Key, currentContact, true);
                        rurl.Label = getFieldValue(url.Value, "urls." + rurl.Key, currentContact, false, true);

                        // Value and RawValue are each capped at 2048 characters before the entry
                        // is stored.
                        if (!string.IsNullOrEmpty(rurl.Value))
                            if (rurl.Value.Length > 2048)
                                rurl.Value = rurl.Value.Substring(0, 2048);

                        if (!string.IsNullOrEmpty(rurl.RawValue))
                            if (rurl.RawValue.Length > 2048)
                                rurl.RawValue = rurl.RawValue.Substring(0, 2048);

                        if (!string.IsNullOrEmpty(rurl.RawValue))
                            currentContact.Urls.Add(rurl);
                    }
                }

                // Customs
                currentContact.Customs = new List<CContactInfo>();
                if (_directory.Fields.Customs != null)
                {
                    foreach (CContactInfo custom in _directory.Fields.Customs)
                    {
                        CContactInfo rcustom = new CContactInfo();
                        // Customs use the ref overload so that the 'a' and 'i' options can set the
                        // info type to pager or fax.
                        EContactInfoType eContactInfoType = EContactInfoType.unknow;

                        rcustom.Key = custom.Key;
                        rcustom.Value = getFieldValue(custom.Value, "customs." + rcustom.Key, currentContact, ref eContactInfoType);
                        rcustom.RawValue = getFieldValue(custom.Value, "customs." + rcustom.Key, currentContact, true);
                        rcustom.Type = eContactInfoType;

                        if (!string.IsNullOrEmpty(rcustom.RawValue))
                            currentContact.Customs.Add(rcustom);
                    }
                }

                // Url photo
                String pictureUrl = getFieldValue(_directory.Fields.Picture, "picture", currentContact);
                // A picture URL over 2048 characters is dropped and becomes an empty string rather
                // than being cut short.
                if (!string.IsNullOrEmpty(pictureUrl) && pictureUrl.Length > 2048)
                    pictureUrl = "";
                // For user directories an existing picture is kept. Other directories always take
                // the source value, even when it is empty.
                if (string.IsNullOrWhiteSpace(currentContact.Picture) || _directory.Type != TWS_Constants.EDirectoryType.user)
                    currentContact.Picture = pictureUrl;

                // The phone count is logged before empty lists become null. This order avoids
                // reading Count on a null list.
                CLogger.Info(currentContact.Firstname + " " + currentContact.Lastname + " (" + currentContact.Phones.Count + " phone numbers)");
                // Empty collections are stored as null rather than as empty lists.
                if (currentContact.Phones.Count == 0) currentContact.Phones = null;
                if (currentContact.Emails.Count == 0) currentContact.Emails = null;
                if (currentContact.Addresses.Count == 0) currentContact.Addresses = null;
                if (currentContact.Urls.Count == 0) currentContact.Urls = null;
                if (currentContact.Customs.Count == 0) currentContact.Customs = null;

                return currentContact;
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// The "ws-dialing-plan" parameter is a '|'-separated list of "type:pattern:replacement"
        /// actions, applied in order. "filter" joins every regex match. For example, "filter:\d:"
        /// turns "+41 22 555" into "4122555". "replace" is a Regex.Replace. Each action needs all
        /// three ':' parts, even when the replacement is empty.
        /// </summary>
        private string StripPlan(string number)
        {
            string result = CContext.Controllers.Parameters.GetValue("ws-dialing-plan", "", null, null);
            if (!string.IsNullOrWhiteSpace(result))
            {
                string[] actions = result.Split('|');
                foreach (string action in actions)
                {
                    string[] parts = action.Split(':');
                    string type = parts[0];
                    string pattern = parts[1];
                    string replacement = parts[2];
                    switch (type)
                    {
                        case "filter":
                            String filteredNumber = string.Empty;
                            MatchCollection filteredMatches = Regex.Matches(number, pattern);
                            foreach (Match m in filteredMatches)
                            {
                                filteredNumber = filteredNumber + m.Value;
                            }
                            number = filteredNumber;
                            break;
                        case "replace":
                            number = Regex.Replace(number, pattern, replacement);
                            break;
                    }
                }
            }
            else
            {
                number = number.Substring(number.Length - _dialingPlan.InternalLength);
            }
            return number;
        }

        /// <summary>
        /// Default directory settings, with priority 1. TemplatePrivate returns the same unless it
        /// is overridden.
        /// </summary>
        virtual public CDirectory Template
        {
            get
            {
                CDirectory template = new CDirectory();
                template.Priority = 1;

                return template;
            }
        }

        virtual public CDirectory TemplatePrivate
        {
            get {
                return Template;
            }
        }

        /// <summary>
        /// Picks a reader from the server type and binds the directory to it. Unknown types return
        /// null. Lotus and Salesforce also return null for types other than personal or global.
        /// </summary>
        public static IContactsReader FromDirectory(CDirectory directory)
        {
            IContactsReader user = null;
            switch (directory.ServerType)
            {
                case EDirectoryServerType.databaseSqlServer:
                    user = new CContactsReaderSqlServer();
                    break;

                case EDirectoryServerType.databaseOdbc:
                    user = new CContactsReaderOdbc();
                    break;

#if EXCHANGE
                case EDirectoryServerType.exchange2010WebServices:
                    user = new CContactsReaderExchange2010();
                    break;

#endif
                case EDirectoryServerType.tws:
                    user = new CContactsReaderTws();
                    break;

#if EXCHANGE
                case EDirectoryServerType.exchangeWebDav:
                    user = new CContactsReaderExchange();
                    break;

#endif
                case EDirectoryServerType.ldapServer:
                    user = new CContactsReaderLdap();
                    break;

                case EDirectoryServerType.activeDirectory:
                    user = new CContactsReaderActiveDirectory();
                    break;

                case EDirectoryServerType.abc5000BackupInt:
                    user = new CContactsReaderA5000Int();
                    break;

                case EDirectoryServerType.abc5000BackupExt:
                    user = new CContactsReaderA5000Ext();
                    break;

#if LOTUS
                case EDirectoryServerType.lotusBackup:
                    if (directory.Type == EDirectoryType.personal)
                    {
                        user = new CContactsReaderLotusPrivate();
                    }
                    else if (directory.Type == EDirectoryType.global)
                    {
                        user = new CContactsReaderLotusPublic();
                    }
                    break;
#endif
#if GOOGLEAPPS
                case EDirectoryServerType.googleContactsApps:
                    user = new CContactsReaderGoogleApps();
                    break;
#endif
                case EDirectoryServerType.zimbra:
                    user = new ZimbraContactsReader();
                    break;
#if OUTLOOK
                case EDirectoryServerType.outlook:
                    user = new OutlookContactsReader();
                    break;
#endif
                case EDirectoryServerType.dasTelefonbuch:
                    user = new CContactsReaderDasTelefonBuch();
                    break;
#if CARDDAV
                case EDirectoryServerType.cardDAV:
                    user = new CContactsReaderCardDav();
                    break;
#endif
#if SALESFORCE
                case EDirectoryServerType.salesForce:
                    if (directory.Type == EDirectoryType.global)
                    {
                        user = new CContactsReaderSalesforcePublic();
                    }
                    else if (directory.Type == EDirectoryType.personal)
                    {
                        user = new CContactsReaderSalesforcePrivate();
                    }
                    break;
#endif
                case EDirectoryServerType.genericParser:
                    user = new CContactsReaderGeneric();
                    break;
            }

            if (user != null)
            {
                user.Directory = directory;
            }

            return user;
        }
    }
}
