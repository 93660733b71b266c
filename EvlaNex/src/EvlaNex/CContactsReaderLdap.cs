/*
 * Reads contacts from an LDAP directory. Connect binds with the decrypted password, turning on SSL
 * when a parameter names this directory. OpenDatabase then runs a paged subtree search and keeps
 * every entry in memory. GetContacts walks those entries, setting m_ldapEntry before each
 * getCurrentContact call, and the overridden getFieldRawValue reads attribute values from that
 * entry. The calls must therefore come in the order Connect, OpenDatabase, GetContacts,
 * Disconnect. A subclass only supplies a preset directory template with field mappings.
 */
using Novell.Directory.Ldap;
using System;
using System.Collections.Generic;
using System.Linq;
using TWS_Database;
using SelleNia;
using TWS_Constants;
using TWS_Logger;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Novell.Directory.Ldap.Asn1;
using ContactsSupport;

namespace EvlaNex
{
    public class CContactsReaderLdap : CContactsReaderBase, IContactsReader
    {
        #region Variablen
        /// <summary>
        /// The same OID builds the request control and picks the matching control out of each
        /// search response.
        /// </summary>
        private string m_strPagedResultsOID;
        private LdapConnection m_ldapConnection;
        private int m_iSizeLimit;
        private int m_iPageSize;
        /// <summary>
        /// Null until OpenDatabase runs; while it is null, GetContacts yields nothing.
        /// </summary>
        private List<LdapEntry> m_liDatabase;
        /// <summary>
        /// The entry whose fields are being read; it is shared state between GetContacts and
        /// getFieldRawValue.
        /// </summary>
        private LdapEntry m_ldapEntry;
        #endregion

        #region public void Connect()
        public void Connect()
        {
            // The stored password is encrypted, and only the decrypted form is passed to Bind.
            string strPassword = SelleNia.CHelps.Uncrypt(_directory.Password, null);

            // Create connection for directory
            m_ldapConnection = new LdapConnection();

            // Falls SSL konfiguriert
            string strSSL = SelleNia.CContext.Controllers.Parameters.GetValue("Port", "", _directory.DomainGuid, "LdapSsl");
            // SSL is enabled only when the parameter value equals this directory's name, and it
            // must be set before Connect to take effect.
            if (strSSL == _directory.Name)
            {
                m_ldapConnection.SecureSocketLayer = true;
            }

            // Connect Ldap
            m_ldapConnection.Connect(_directory.Host, _directory.Port);

            // Bind Ldap
            m_ldapConnection.Bind(_directory.Username, strPassword);
        }
        #endregion
        #region public void OpenDatabase()
        public void OpenDatabase()
        {
            // Replaces the constructor's default of 1000 with the configured size, so a directory
            // page size of 0 turns paging off.
            m_iPageSize = _directory.PageSize;
            m_iSizeLimit = _directory.SizeLimit;
            // An empty or whitespace filter falls back to matching every object.
            string filter = string.IsNullOrWhiteSpace(_directory.Filter) ? "(objectClass=*)" : _directory.Filter;

            // Read Database
            m_liDatabase = ReadDatabase(_directory.ConnectionString, filter);
        }
        #endregion
        #region private List<LdapEntry> ReadDatabase(string basedn, string filter)
        /// <summary>
        /// Repeats the search page by page. Each request carries the page size and the cookie from
        /// the previous response, and all pages are collected into one list. The loop ends when the
        /// response has no paged control or the cookie is empty.
        /// </summary>
        private List<LdapEntry> ReadDatabase(string basedn, string filter)
        {
            var liData = new List<LdapEntry>();
            // An empty cookie asks the server for the first page.
            var cookies = new Asn1OctetString(string.Empty);

            do
            {
                var pageSizeControl = new LdapSearchConstraints();

                // With a page size of 0 or less no paging control is sent.
                if (m_iPageSize > 0)
                {
                    var controlValue = new Asn1Sequence();
                    controlValue.add(new Asn1Integer(m_iPageSize));
                    controlValue.add(cookies);

                    Asn1Encoder asnEncoder = new LBEREncoder();
                    var encodeValue = controlValue.getEncoding(asnEncoder);

                    var pagedResultsControl = new LdapControl(m_strPagedResultsOID, false, encodeValue);
                    pageSizeControl.setControls(pagedResultsControl);
                }

                // Caps the number of results the search returns; the templates set 0.
                pageSizeControl.MaxResults = m_iSizeLimit;
                LdapSearchResults results = m_ldapConnection.Search(basedn, LdapConnection.SCOPE_SUB, filter, null, false, pageSizeControl);

                // Loop through the results
                int iErrorCount = 0;
                // Entries that throw are logged and skipped. After 100 failures on one page,
                // reading of that page stops; for example, 100 bad entries followed by good ones
                // return none of the good ones.
                while (results.hasMore() && (iErrorCount < 100))
                {
                    try
                    {
                        liData.Add(results.next());
                    }
                    catch (Exception ex)
                    {
                        iErrorCount++;
                        CLogger.ErrorLog(filename, ex);
                    }
                }

                // Get cookies
                if (results.ResponseControls != null)
                {
                    // The response value decodes as a sequence whose element at index 1 is the
                    // cookie for the next page.
                    LdapControl control = results.ResponseControls.FirstOrDefault(x => x.ID == m_strPagedResultsOID);
                    if (control == null)
                    {
                        cookies = null;
                    }
                    else
                    {
                        var responseControlValue = control.getValue();
                        var response = new LBERDecoder().decode(responseControlValue) as Asn1Sequence;
                        cookies = response.get_Renamed(1) as Asn1OctetString;
                    }
                }

            } while (cookies != null && !string.IsNullOrEmpty(cookies.stringValue()));

            return liData;
        }
        #endregion
        #region public IEnumerable<CContact> GetContacts()
        /// <summary>
        /// Lazy: m_ldapEntry changes only as the caller advances, so each contact must be built
        /// before the next one is requested.
        /// </summary>
        public IEnumerable<CContact> GetContacts()
        {
            if (m_liDatabase != null)
            {
                foreach (var entry in m_liDatabase)
                {
                    m_ldapEntry = entry;
                    yield return getCurrentContact(null);
                }
            }
        }
        #endregion
        #region private NamedValue ReadFieldKeys(string strFieldName)
        /// <summary>
        /// Splits a field name into an attribute name and an optional index. For example,
        /// "telephoneNumber[1]" gives name "telephoneNumber" and level 1, and "mail" gives level 0.
        /// The match is not anchored, so only the first run of allowed characters is kept:
        /// "Business Telephone Number" becomes "Business".
        /// </summary>
        private NamedValue ReadFieldKeys(string strFieldName)
        {
            string strFieldMap = @"([a-zA-Z0-9\.\-\&]+)\[?([0-9]*)\]?";
            NamedValue kLdapPath = new NamedValue();
            kLdapPath.SetLevel(0);
            kLdapPath.Name = strFieldName;
            if (Regex.IsMatch(kLdapPath.Name, strFieldMap))
            {
                Match theMatch = Regex.Match(kLdapPath.Name, strFieldMap);
                kLdapPath.Name = theMatch.Groups[1].Value;
                // The leading "0" makes an empty index group parse as 0.
                kLdapPath.SetLevel(int.Parse("0" + theMatch.Groups[2].Value));
            }

            return kLdapPath;
        }
        #endregion

        #region private string GetFieldRawValuePicture(LdapEntry currentLdapEntry, string fieldName, string strPictureGuid)
        /// <summary>
        /// First tries to decode the attribute's bytes as an image. On success it saves a JPEG
        /// named after the contact guid and returns a URL built from URL_PICTURE_PREFIX, the
        /// directory guid, the contact guid and the current ticks, so each call gives a different
        /// URL. If decoding fails, it returns the indexed string value when that is a well-formed
        /// URI, and otherwise null.
        /// </summary>
        private string GetFieldRawValuePicture(LdapEntry currentLdapEntry, string fieldName, string strPictureGuid)
        {
            try
            {
                NamedValue kLdapPath = ReadFieldKeys(fieldName);
                var att = currentLdapEntry.getAttribute(kLdapPath.Name);
                if (att != null && att.StringValueArray.Length > kLdapPath.GetLevel())
                {
                    try
                    {
                        // The image comes from the attribute's byte value whatever index was
                        // requested.
                        using (var img = Image.FromStream(new MemoryStream((byte[])(Array)att.ByteValue)))
                        {
                            string fPic = Path.Combine(FILE_PICTURE_PREFIX, strPictureGuid + "." + "jpg");
                            string uPic = string.Format(URL_PICTURE_PREFIX, "[-ServerName-]", _directory.Guid) + strPictureGuid + "." + DateTime.UtcNow.Ticks;

                            img.Save(fPic, ImageFormat.Jpeg);
                            return uPic;
                        }
                    }
                    catch
                    {
                    }

                    string s = att.StringValueArray[kLdapPath.GetLevel()];
                    // Accepts both relative and absolute forms.
                    if (Uri.IsWellFormedUriString(s, UriKind.RelativeOrAbsolute))
                    {
                        return s;
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                CLogger.ErrorLog(filename, ex);
                return null;
            }

            return null;
        }
        #endregion
        #region protected override string getFieldRawValue(string fieldName, string fieldMap, CContact currentContact)
        private string GetFieldRawValue(LdapEntry currentLdapEntry, string strFieldName, string strFieldMap, CContact currentContact)
        {
            // A field map containing "$file" marks a picture field; other fields are returned as
            // plain strings.
            if (strFieldMap.Contains("$file"))
            {
                // The contact's guid is created once, in lower case, and names both the saved file
                // and its URL; later picture fields of the same contact reuse it.
                if (string.IsNullOrWhiteSpace(currentContact.Guid))
                {
                    currentContact.Guid = Guid.NewGuid().ToString().ToLower();
                }
                return GetFieldRawValuePicture(currentLdapEntry, strFieldName, currentContact.Guid);

            }
            else
            {
                return GetFieldRawValueDatabase(currentLdapEntry, strFieldName);
            }
        }

        /// <summary>
        /// Returns the value at the parsed index, or null if the attribute is missing or has too
        /// few values; errors are logged and also give null.
        /// </summary>
        private string GetFieldRawValueDatabase(LdapEntry currentLdapEntry, string fieldName)
        {
            try
            {
                NamedValue kLdapPath = ReadFieldKeys(fieldName);
                var att = currentLdapEntry.getAttribute(kLdapPath.Name);
                if (att != null && att.StringValueArray.Length > kLdapPath.GetLevel())
                {
                    return att.StringValueArray[kLdapPath.GetLevel()];
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                CLogger.ErrorLog(filename, ex);
                return null;
            }
        }
        /// <summary>
        /// For a dotted name such as "contact[1].mail", it searches below the current entry's DN
        /// with the filter "objectclass=contact", takes the second result and reads "mail" from it.
        /// Only the first two dot-separated parts are used. Any failure is logged and the value
        /// stays null.
        /// </summary>
        protected override string getFieldRawValue(string fieldName, string fieldMap, TWS_Database.CContact currentContact)
        {
            string strValue = null;
            try
            {
                if (fieldName.Contains("."))
                {
                    string strSubEntryKeyValue = fieldName.Split('.')[0];
                    fieldName = fieldName.Split('.')[1];

                    NamedValue kLdapPath = ReadFieldKeys(strSubEntryKeyValue);
                    // This sub-search uses the same page size and size limit as the main read.
                    var subDatabase = ReadDatabase(m_ldapEntry.DN, "objectclass=" + kLdapPath.Name);
                    if (subDatabase != null && subDatabase.Count > kLdapPath.GetLevel())
                    {
                        strValue = GetFieldRawValue(subDatabase[kLdapPath.GetLevel()], fieldName, fieldMap, currentContact);
                    }
                }
                else
                {
                    strValue = GetFieldRawValue(m_ldapEntry, fieldName, fieldMap, currentContact);
                }
            }
            catch (Exception ex)
            {
                CLogger.ErrorLog(filename, ex);
            }

            return strValue;
        }
        #endregion

        #region public void Disconnect()
        /// <summary>
        /// A failure is logged and kept in _lastError rather than thrown.
        /// </summary>
        public void Disconnect()
        {
            try
            {
                m_ldapConnection.Disconnect();
            }
            catch (Exception ex)
            {
                CLogger.ErrorLog(filename, ex);
                _lastError.ErrorMessage = ex.Message;
            }
        }
        #endregion
        #region Public override CDirectory Template

        /// <summary>
        /// Liefert Templatestruktur
        /// </summary>
        public override CDirectory Template
        {
            get
            {
                CDirectory kDir = new CDirectory();

                kDir.Host = @"ldap://directory.example";
                kDir.Port = 389;
                kDir.Filter = "(objectClass=person)";
                // Zero page size and size limit mean the search runs without a paging control and
                // with a limit of 0.
                kDir.PageSize = 0;
                kDir.SizeLimit = 0;

                return kDir;
            }
        }
        #endregion

        #region public CContactsReaderLdap()
        /// <summary>
        /// The page size set here holds only until OpenDatabase replaces it with the directory's
        /// setting.
        /// </summary>
        public CContactsReaderLdap() : base()
        {
            m_strPagedResultsOID = "1.2.840.113556.1.4.319";
            m_iPageSize = 1000;
        }
        #endregion
    }

    /// <summary>
    /// Differs from its base only in the template, which adds server type, base DN, credentials and
    /// a preset field map.
    /// </summary>
    public class CContactsReaderA5000Ext : CContactsReaderLdap
    {
        #region Public override CDirectory Template
        /// <summary>
        /// Liefert Templatestruktur
        /// </summary>
        public override CDirectory Template
        {
            get
            {
                // Starts from the base template, so the paging defaults of 0 carry over.
                CDirectory kDir = base.Template;

                kDir.Name = "A5000 (LDAP Ext)";
                kDir.Host = @"ldap://directory.example";
                kDir.Port = 389;
                kDir.ServerType = EDirectoryServerType.A5000;

                kDir.ConnectionString = "ou=data,dc=localhost,dc=com";
                kDir.Username = "cn=admin";
                kDir.Password = "a";
                kDir.Filter = "(objectClass=person)";

                // These entries are the field map that the base contact reader uses to fill each
                // contact.
                kDir.Fields = new CContact();
                kDir.Fields.Firstname = "%givenName";
                kDir.Fields.Lastname = "%sn";
                kDir.Fields.Company = "%Company";
                kDir.Fields.Phones = new List<CContactInfo>();
                kDir.Fields.Phones.Add(new CContactInfo() { Key = "%telephoneNumber", Label = "Business", Value = "%Business Telephone Number", RedList = "INT", Type = EContactInfoType.PHONE_WORK });
                kDir.Fields.Phones.Add(new CContactInfo() { Key = "%homephone", Label = "Home", Value = "%Home Telephone Number", RedList = "INT", Type = EContactInfoType.PHONE_HOME });
                kDir.Fields.Phones.Add(new CContactInfo() { Key = "%mobile", Label = "mobile", Value = "%Mobile Number", Type = EContactInfoType.PHONE_WORK });
                kDir.Fields.Emails = new List<CContactInfo>();
                kDir.Fields.Emails.Add(new CContactInfo() { Key = "%mail", Label = "email", Value = "%email", Type = EContactInfoType.EMAIL });
                kDir.Fields.DirectoryInfos = new CDirectoryInfos();
                kDir.Fields.DirectoryInfos.ExternalKey = "%cnt";
                // The email field is the only internal key.
                kDir.Fields.DirectoryInfos.InternalKeys = new List<string>(new string[] { "%email" });

                return kDir;
            }
        }
        #endregion

        #region public CContactsReaderA5000Ext()
        public CContactsReaderA5000Ext() : base()
        {

        }
        #endregion
    }
}
