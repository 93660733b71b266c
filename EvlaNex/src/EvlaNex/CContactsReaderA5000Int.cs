/*
 * Reads contacts from a preset LDAP directory, changing only how pictures are fetched and which
 * defaults a new directory starts with. getFieldRawValue handles the field mapped as Picture. It
 * fills the configured host into the picture template, makes sure the template ends in shortcode,
 * appends a phone value of the contact plus a thumbnail crop, and passes the result to
 * downloadPicture. All other fields go to the base LDAP reader. Template starts from the base
 * template and sets connection, filter and the LDAP attribute names for each contact field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TWS_Constants;
using TWS_Database;
using Telvirex.TWS.GenericClass;
using TWS_Logger;

namespace EvlaNex
{
    public class CContactsReaderA5000Int : CContactsReaderLdap
    {
        /// <summary>
        /// For the Picture mapping, fieldName holds the picture address template rather than an
        /// attribute name. A null or blank template is handed to the base reader like any other
        /// field.
        /// </summary>
        protected override string getFieldRawValue(string fieldName, string fieldMap, CContact currentContact = null)
        {
            if ((fieldMap == "Picture") && (!String.IsNullOrWhiteSpace(fieldName)))
            {
                // Bilder holen
                if ((currentContact != null) && (currentContact.Phones != null))
                {
                    // Only entries whose key starts with Phone and that have a non-blank value are
                    // tried, in list order. The first download that does not throw decides the
                    // result.
                    foreach (CContactInfo phone in currentContact.Phones.Where(c => ((c.Key.StartsWith("Phone")) && (!String.IsNullOrWhiteSpace(c.Value)))))
                    {
                        try
                        {
                            // {HOST} durch tatsächlichen Hostnamen ersetzen, wichtig, falls Standort in DNS unterschiedlich
                            fieldName = fieldName.Replace("{HOST}", this._directory.Host);

                            // Prüfen ob die Bildsuche auf Shortcode endet,
                            // falls nicht wird automatisch Ende hinzugefügt
                            if (!fieldName.EndsWith(@"shortcode"))
                            {
                                fieldName += @"shortcode";
                            }

                            // Bild holen
                            string fieldNameValue = fieldName + phone.Value + @",fn:CropThumbnail(200,250)";
                            // For example, template AB{HOST}C with phone value 123 becomes AB,
                            // then the host, then Cshortcode123,fn:CropThumbnail(200,250).
                            // Whatever downloadPicture returns is passed back as is.
                            string result = downloadPicture(currentContact.Guid, fieldNameValue, "Picture", false);

                            // Bild vorhanden
                            return result;
                        }
                        catch (Exception ex)
                        {
                            // A failure for one phone is only logged, and the loop moves on to the
                            // next phone. If every attempt fails, or no phone qualifies, the
                            // method returns null.
                            CLogger.Error(ex);
                        }
                    }
                }

                // Kein Bild
                return null;
            }
            return base.getFieldRawValue(fieldName, fieldMap, currentContact);
        }

        public override CDirectory Template
        {
            get
            {
                CDirectory result = base.Template;

                result.Name = "A5000 Interamt";
                result.Host = "hub.interamt.de";
                result.Port = 389;
                result.ServerType = EDirectoryServerType.A5000Interamt;
                result.ConnectionString = "ldap://hub.interamt.de:389/OU=O00021503,C=DE";
                result.Username = "A5000";
                result.Password = "";
                result.Filter = "cn=*";

                // Fields maps each contact property to the LDAP attribute it is read from. It
                // replaces whatever mapping the base template set.
                result.Fields = new CContact();
                result.Fields.Firstname = "givenName";
                result.Fields.Lastname = "sn";
                result.Fields.Company = "ou";
                result.Fields.Picture = "labeledURI";
                result.Fields.Phones = new List<CContactInfo>();
                result.Fields.Phones.Add(new CContactInfo() { Key = @"PhoneHome", Label = "Home", Value = "homePhone", RedList = "", Type = EContactInfoType.PhoneFixedLine });
                result.Fields.Phones.Add(new CContactInfo() { Key = @"PhoneOffice", Label = "Office", Value = "telephoneNumber", RedList = "", Type = EContactInfoType.PhoneFixedLine });
                result.Fields.Phones.Add(new CContactInfo() { Key = @"PhoneMobile", Label = "Mobile", Value = "mobile", RedList = "", Type = EContactInfoType.PhoneFixedLine });
                result.Fields.Phones.Add(new CContactInfo() { Key = @"PhoneMobilePrivate", Label = "Mobile private", Value = "llmobile", RedList = "", Type = EContactInfoType.PhoneMobile });
                // PhoneOther sets no RedList, unlike the other phone entries.
                result.Fields.Phones.Add(new CContactInfo() { Key = @"PhoneOther", Label = "Other", Value = "homePhone", Type = EContactInfoType.PhoneFixedLine });
                result.Fields.Emails = new List<CContactInfo>();
                result.Fields.Emails.Add(new CContactInfo() { Key = @"EmailWork", Label = "Work", Value = "mail", Type = EContactInfoType.Email });
                result.Fields.DirectoryInfos = new CDirectoryInfos();
                // The distinguished name serves as the external key, and mail is the only internal
                // key.
                result.Fields.DirectoryInfos.ExternalKey = "dn";
                result.Fields.DirectoryInfos.InternalKeys = new List<string>(new string[] { "mail" });
                return result;
            }
        }
    }
}
