/*
 * Looks up contacts in a phone-directory service through a telephone-book manager and turns each
 * hit into a CContact through the base class's field mapping. GetContacts picks a search shape
 * from the Search text: text that looks like a number goes in as the last search argument, with
 * the dialing plan's external prefix cut off; otherwise the words fill name slots. Each result is
 * stored in currentltContact before the base class builds a contact, and getFieldRawValue answers
 * from that stored result. Template supplies the source field names for the mapping.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text.RegularExpressions;

using TWS_Constants;
using TWS_Database;
using SelleNia;
using TWS_Logger;
using SELDAREX_telephonbuch;

namespace EvlaNex
{
    public class CContactsReaderDasTelefonBuch : CContactsReaderBase, TWS_Interfaces.IContactsReader
    {
        #region Properties

        /// <summary>
        /// Set before enumerating GetContacts; a null value runs no search and yields nothing.
        /// </summary>
        public string Search { get; set; }
        /// <summary>
        /// Reset to zero only when enumeration of GetContacts starts, since that method is an
        /// iterator; then set to the number of hits.
        /// </summary>
        public int ResultCount { get; set; }

        #endregion

        #region Private members

        /// <summary>
        /// The result now being converted, overwritten on each step of GetContacts and read by
        /// getFieldRawValue.
        /// </summary>
        private CContactsDTB currentltContact;

        #endregion

        #region Public methods

        /// <summary>
        /// A new template on each get; its values are source field names, and the address value
        /// "inhaber_strasse" is composed specially in getFieldRawValue.
        /// </summary>
        public override CDirectory Template
        {
            get
            {
                CDirectory template = new CDirectory();
                template.Name = "TSTEILNEHMERVERZEICHNIS";
                template.ServerType = EDirectoryServerType.DASTELEFONBUCH;
                template.Fields = new CContact();
                template.Fields.Firstname = "inhaber_vorname";
                template.Fields.Lastname = "inhaber_nachname";
                template.Fields.Company = "inhaber_firma";
                template.Fields.Phones = new List<CContactInfo>()
                { 
                    new CContactInfo() { Key = "telefon_prefix", Type = EContactInfoType.PHONE, Label = "telefon_name", Value = "telefon_prefix" },
                    new CContactInfo() { Key = "telefon", Type = EContactInfoType.PHONE, Label = "telefon_name", Value = "telefon" },
                    new CContactInfo() { Key = "telefax_prefix", Type = EContactInfoType.FAX, Label = "telefon_name", Value = "telefax_prefix" }
                };
                template.Fields.Emails = new List<CContactInfo>()
                {
                    new CContactInfo() { Key = "email_name", Type = EContactInfoType.EMAIL, Label = "email_name", Value = "email" }
                };
                template.Fields.Urls = new List<CContactInfo>()
                {
                    new CContactInfo() { Key = "homepage_label", Type = EContactInfoType.URL, Label = "homepage_label", Value = "homepage" }
                };
                template.Fields.Addresses = new List<CContactInfo>()
                {
                    new CContactInfo() { Key = "address_name", Type = EContactInfoType.ADDRESS, Label = "address_name", Value = "inhaber_strasse" }
                };

                return template;
            }
        }

        /// <summary>
        /// Connect, OpenDatabase and Disconnect all throw; GetContacts initialises its own manager,
        /// so none of them has to run first.
        /// </summary>
        public void Connect()
        {
            throw new NotImplementedException();
        }

        public void OpenDatabase()
        {
            throw new NotImplementedException();
        }

        public IEnumerable<CContact> GetContacts()
        {
            CTelephonebuchManager rManager = new CTelephonebuchManager();

            int iPageSize = CContext.Controllers.Parameters.GetValue<int>("CONFIGMAXPHONEBOOKCONTACTSRESULTS", 100);

            // Each enumeration creates and initialises a fresh manager with the directory's
            // connection string.
            rManager.initialise(this._directory.ConnectionString);

            this.ResultCount = 0;

            CContactsDTB[] ltContact = null;

            string strSearch = this.Search;

            // The match may sit anywhere in the text and needs at least four characters that start
            // and end with a digit, so "Mueller 0301" counts as a phone search but "Tel 12" does
            // not.
            bool bPhoneSearch = strSearch != null && Regex.IsMatch(strSearch, @"[\d][\d \/\-]{2,}[\d]");

            try
            {
                if (bPhoneSearch)
                {
                    CDialingPlan objDialingPlan = CContext.Controllers.DialingPlan.GetByDomain(this._directory.DomainGuid, true);

                    // The prefix is cut only when the text begins with it: with prefix
                    // "0", "030 1234" becomes "30 1234". A search no longer than the prefix is
                    // passed on unchanged.
                    if (objDialingPlan != null && objDialingPlan.ExternalPrefix != null && strSearch.Length > objDialingPlan.ExternalPrefix.Length && strSearch.StartsWith(objDialingPlan.ExternalPrefix, StringComparison.Ordinal))
                    {
                        strSearch = strSearch.Substring(objDialingPlan.ExternalPrefix.Length);
                    }

                    // The number goes only in the last argument; all name slots stay empty.
                    ltContact = rManager.Search(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, strSearch);
                }
                else if (strSearch != null)
                {
                    // Split on single spaces keeps empty parts, so "Anna  Berg" yields three parts
                    // with an empty middle one and takes the three-word branch.
                    string[] arrSearch = strSearch.Split(' ');

                    if (arrSearch.Length == 1)
                    {
                        ltContact = rManager.Search(arrSearch[0], string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                    }
                    else if (arrSearch.Length == 2)
                    {
                        ltContact = rManager.Search(arrSearch[0], arrSearch[1], string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                    }
                    else if (arrSearch.Length == 3)
                    {
                        // The third word goes to the fourth argument, leaving the third empty.
                        ltContact = rManager.Search(arrSearch[0], arrSearch[1], string.Empty, arrSearch[2], string.Empty, string.Empty, string.Empty);
                    }
                    else
                    {
                        // Four or more words are passed whole as the first argument.
                        ltContact = rManager.Search(strSearch, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged and swallowed; ltContact stays null, so the enumeration
                // yields nothing and ResultCount stays zero.
                CLogger.ErrorLog(this.filename, ex);
            }

            if (ltContact != null && ltContact.Length > 0)
            {
                this.ResultCount = ltContact.Length;

                foreach (CContactsDTB currentContact in ltContact)
                {
                    // Must be set before the base class builds the contact, because
                    // getFieldRawValue reads this field.
                    this.currentltContact = currentContact;

                    CContact objCurrentContact = base.getCurrentContact();

                    // A new random lower-case GUID each time, so the same hit gets a different
                    // PersonGuid on every enumeration.
                    objCurrentContact.PersonGuid = Guid.NewGuid().ToString().ToLower();

                    yield return objCurrentContact;
                }
            }

            yield break;
        }

        protected override string getFieldRawValue(string fieldName, string fieldMap, CContact currentContact)
        {
            if (fieldName == "inhaber_strasse")
            {
                // Builds "Street Number", a line break, then "Zip City"; with every part empty
                // this is two spaces around a line break.
                string address = this.currentltContact.Street + " " + this.currentltContact.StreetNumber + System.Environment.NewLine + this.currentltContact.ZipCode + " " + this.currentltContact.City;

                // Trim drops outer spaces and line breaks, so an all-empty address becomes an
                // empty string and a missing city leaves no trailing space.
                return address.Trim();
            }


            // Every other field name is looked up by name on the current result.
            return getObjectFieldValue(this.currentltContact, fieldName);
        }

        public void Disconnect()
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
