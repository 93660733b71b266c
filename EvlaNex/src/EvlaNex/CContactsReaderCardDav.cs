/*
 * Reads contacts from CardDAV address books on behalf of each user in the local database and
 * yields them as CContact objects. GetContacts chooses credentials per user, builds that user's
 * server URL from the directory's connection string, lists the address books and then fetches
 * every card one by one. Each fetched vCard is stored in _oCurrentContact before getCurrentContact
 * is called, and getFieldRawValue reads its values from that field. Template supplies the default
 * connection string and the default field mapping for this directory type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TWS_Database;
using SelleNia;
using Telvirex.TWS.GenericClass;
using TWS_Logger;
using TWS_Constants;
using TWS_Interfaces;

namespace EvlaNex
{
    public class CContactsReaderCardDav : CContactsReaderBase, IContactsReader
    {
        /// <summary>
        /// The vCard currently being converted, shared between GetContacts and getFieldRawValue; it
        /// is null until the first card has been fetched and is overwritten for each card.
        /// </summary>
        CardDav.Card.vCard _oCurrentContact;

        public void Connect()
        {

        }

        public void OpenDatabase()
        {
        }

        /// <summary>
        /// As an iterator, nothing here runs until the caller enumerates the result, and it yields
        /// nothing unless the directory type is CARDDAV_ALLUSERS.
        /// </summary>
        public IEnumerable<CContact> GetContacts()
        {
            // répertoire pour tous les utilisateurs
            if (_directory.Type == EDirectoryType.CARDDAV_ALLUSERS)
            {
                string _username = _directory.Username;
                string _password = CHelps.Uncrypt(_directory.Password);

                // Only users with a non-empty username are read, because that username is put into
                // the URL and into every log line.
                CContact[] users = CContext.Database.Queryable<CContact>().Where(ct => ct.IsUser == true && ct.UserInfos != null && ct.UserInfos.Username != null && ct.UserInfos.Username != "").ToArray();

                foreach (var user in users)
                {
                    // The user's own CardDAV collaboration credentials take precedence; the
                    // directory's shared credentials are used when no such record exists.
                    CCollaborationInfos colab = CContext.Database.Queryable<CCollaborationInfos>().Where(ufri => ufri.UserGuid == user.Guid && ufri.ServerType == (int)ECalendarServerType.CARDDAV).FirstOrDefault();

                    if (colab != null)
                    {
                        _username = colab.Username;
                        _password = CHelps.Uncrypt(colab.Password);
                    }
                    else
                    {
                        _username = _directory.Username;
                        _password = CHelps.Uncrypt(_directory.Password);
                    }

                    string url = _directory.ConnectionString;
                    url = url.Replace("{UserAtDomain}", user.UserInfos.Username);
                    if (user.Emails != null && user.Emails.Count > 0 && user.Emails[0] != null && !String.IsNullOrWhiteSpace(user.Emails[0].Value) && user.Emails[0].Value.Contains('@'))
                    {
                        string mailadr = user.Emails[0].Value;
                        url = url.Replace("{UserMail}", mailadr);
                        url = url.Replace("{UserMailPrefix}", mailadr.Remove(mailadr.IndexOf('@')));
                    }
                    CardDav.Response.CardDavResponse response = null;
					CardDav.Client client = null;
                    // A failure to connect is logged and leaves response null, so that user is
                    // skipped and the loop moves on to the next one.
                    try
                    {
                        CLogger.InfoLog(filename, user.UserInfos.Username + " Connecting to " + url + "  to get contacts[username = " + _username + ", passwordlength = " + _password.Length);
                        client = new CardDav.Client(url, _username, _password);
                        response = client.Get();
                    }
                    catch (Exception ex)
                    {
                        CLogger.ErrorLog(filename, user.UserInfos.Username + " Error connection: " + ex.Message);
                    }

                    if (response == null)
                    {
                        CLogger.InfoLog(filename, user.UserInfos.Username + " Response is null");
                        continue;
                    }

                    if (response.AddressBooks == null || response.AddressBooks.Count == 0)
                    {
                        CLogger.InfoLog(filename, user.UserInfos.Username + " no AddressBooks (found "+(response.AddressBooks == null?"null":""+response.AddressBooks.Count));
                        continue;
                    }
                    foreach (var addr in response.AddressBooks)
                    {
                        CLogger.InfoLog(filename, user.UserInfos.Username + " Looking for Addressbook " + addr.Url.ToString());
                        // The same client is re-pointed at each address book URL in turn;
                        // exceptions from these calls are not caught here, so they reach the
                        // enumerating caller and end the enumeration.
                        client.SetServer(addr.Url.ToString());
                        CardDav.Response.CardDavResponse bookResponse = client.Get();

                        foreach (var card in bookResponse.Cards)
                        {
                            // The card must be set as current before getCurrentContact runs, since
                            // field values are read from _oCurrentContact.
                            CardDav.Card.vCard vcard = client.GetVCard(card.Id);
                            _oCurrentContact = vcard;
                            CLogger.InfoLog(filename, user.UserInfos.Username + " Found Contact "+vcard.FormattedName);

                            CContact cct = getCurrentContact();
							// The yielded contact is tied to the user whose address book it came
							// from.
							cct.DirectoryInfos.OwnerGuid = user.Guid;
                            yield return cct;
                        }
                    }
                }
            }
        }

        public void Disconnect()
        {
        }


        /// <summary>
        /// The prefix of fieldMap selects the source. A Phones map returns the first phone whose
        /// NumberType text equals fieldName. An Addresses map returns the first address whose
        /// AddressType text equals fieldName. An Emails map treats fieldName as a zero-based index,
        /// so "1" gives the second email, while a non-numeric name parses to 0 and gives the first.
        /// Any other map reads the vCard property named fieldName. A blank fieldName, or a list
        /// with no match, falls back to the base implementation.
        /// </summary>
        protected override string getFieldRawValue(string fieldName, string fieldMap, CContact currentContact)
        {
            if (!string.IsNullOrWhiteSpace(fieldName))
            {
                if (fieldMap.StartsWith("Phones."))
                {
                    foreach (CardDav.Card.PhoneNumber p in _oCurrentContact.PhoneNumbers)
                    {
                        if (p.NumberType.ToString() == fieldName)
                        {
                            return p.Number;
                        }
                    }
                }
                else if (fieldMap.StartsWith("Addresses."))
                {
                    foreach (CardDav.Card.DeliveryAddress p in _oCurrentContact.Addresses)
                    {
                        if (p.AddressType.ToString() == fieldName)
                        {
                            // The four parts are joined with newlines even when some are empty, so
                            // a missing extended address leaves an empty line between street and
                            // postal code.
                            return p.Street + Environment.NewLine + p.ExtendedAddress + Environment.NewLine + p.PostalCode + Environment.NewLine + p.Locality;
                        }
                    }
                }
                else if (fieldMap.StartsWith("Emails.") || fieldMap.StartsWith("Addresses."))
                {
                    int index = -1;
                    // TryParse sets index to 0 when the text is not a number, overriding the -1
                    // above.
                    int.TryParse(fieldName, out index);

                    int i = 0;
                    foreach (CardDav.Card.EmailAddress p in _oCurrentContact.EmailAddresses)
                    {
                        if (index == i)
                        {
                            return p.Email;
                        }
                        i++;
                    }
                }
                else
                {
                    return getObjectPropertyValue<CardDav.Card.vCard>(_oCurrentContact, fieldName);
                }
            }

            return base.getFieldRawValue(fieldName, fieldMap, currentContact);
        }

		/// <summary>
		/// Starts from the base template and adds a URL with the {UserMailPrefix} placeholder. It
		/// also sets a Fields contact whose values name the source fields, while each Key names the
		/// entry it maps to.
		/// </summary>
		public override CDirectory Template
		{
			get
			{
				CDirectory tpl = base.Template;

#region variables servant aux sources récupérées
                tpl.ConnectionString = @"https://dav.example/owncloud/remote.php/carddav/addressbooks/{UserMailPrefix}/contacts";
                tpl.Fields = new CContact();

				tpl.Fields.DirectoryInfos = new CDirectoryInfos();
				tpl.Fields.DirectoryInfos.ExternalKey = "external_key";
				// These internal key names match the Value entries of the three email mappings
				// below.
				tpl.Fields.DirectoryInfos.InternalKeys = new List<string>(new string[] {"guid", "store", "foo"});
												
				tpl.Fields.Firstname = "firstname";
				tpl.Fields.Lastname = "lastname";
				tpl.Fields.Company = "company";
				tpl.Fields.Phones = new List<CContactInfo>();
					tpl.Fields.Phones.Add(new CContactInfo()
						{
							Key = "Telephone.Number",
							Label = "Telephone",
							Value = "work_phone",
							Type = EContactInfoType.BUSSINESS
						});
					tpl.Fields.Phones.Add(new CContactInfo()
						{
							Key = "Mobile.Number",
							Label = "Mobile",
							Value = "home_phone",
							Type = EContactInfoType.HOME
						});
					tpl.Fields.Phones.Add(new CContactInfo()
						{
							Key = "Fax.Number",
							Label = "Fax",
							Value = "work_fax",
							Type = EContactInfoType.BUSSINESS
						});
				tpl.Fields.Emails = new List<CContactInfo>();
					tpl.Fields.Emails.Add(new CContactInfo()
						{
							Key = "Primary.Value",
							Label = "Internet",
							Value = "guid",
							Type = EContactInfoType.NONE
						});
					tpl.Fields.Emails.Add(new CContactInfo()
						{
							Key = "Secondary.Value",
							Label = "Internet",
							Value = "store",
							Type = EContactInfoType.NONE
						});
					tpl.Fields.Emails.Add(new CContactInfo()
						{
							Key = "Tertiary.Value",
							Label = "Internet",
							Value = "foo",
							Type = EContactInfoType.NONE
						});

				tpl.Fields.Addresses = new List<CContactInfo>();
					tpl.Fields.Addresses.Add(new CContactInfo()
						{
							Key = "Telephone.Number",
							Label = "Telephone",
							Value = "work_phone",
							Type = EContactInfoType.OTHER
						});
					tpl.Fields.Addresses.Add(new CContactInfo()
						{
							Key = "Fax.Number",
							Label = "Fax",
							Value = "work_fax",
							Type = EContactInfoType.OTHER
						});
#endregion

				return tpl;
			}
		}

    }
}
