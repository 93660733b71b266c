using System;
using System.Collections.Generic;
using System.Linq;
using TWS_Constants;
using TWS_Interfaces;
using TWS_Database;
using TWS_Logger;
using SelleNia;

namespace EvlaNex
{
    /// <summary>
    /// Saving, deleting and reading contacts and people, reverse lookup of numbers, pictures,
    /// presences, directories and their synchronisation.
    /// </summary>
    public partial class CContactsController : IContactsController
    {
        #region Save and delete

        /// <summary>
        /// Saves the contact: a new contact gets a Guid and is its own person; the reverse numbers
        /// are rebuilt from its phones and the contact is indexed again.
        /// </summary>
        public CResult<CContact> Save(CContact contact, bool isAdmin)
        {
            CResult<CContact> result = new CResult<CContact>();
            try
            {
                if (string.IsNullOrWhiteSpace(contact.Guid))
                {
                    contact.Guid = Guid.NewGuid().ToString().ToLower();
                }
                if (string.IsNullOrWhiteSpace(contact.PersonGuid))
                {
                    contact.PersonGuid = contact.Guid;
                }
                if (contact.UserInfos != null && contact.UserInfos.Username != null)
                {
                    contact.UserInfos.Username = contact.UserInfos.Username.ToLower();
                }
                if (contact.CreatedOn == default(DateTime))
                {
                    contact.CreatedOn = DateTime.Now;
                }
                contact.UpdatedOn = DateTime.Now;

                BuildReverseNumbers(contact);

                result = CContext.Database.Save(contact);
                result.ThrowIfError();

                IndexContact(contact.Guid);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }

        public CResult Delete(string[] guidsContacts, bool isAdmin)
        {
            CResult result = new CResult();
            try
            {
                result = CContext.Database.Delete<CContact>(guidsContacts);
                foreach (string guidContact in guidsContacts)
                {
                    IndexContact(guidContact);
                }
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// Deletes the users of the domain that are disabled.
        /// </summary>
        public CResult DeleteDisabledUsers(string guidDomain)
        {
            string[] guids = CContext.Database.Queryable<CContact>()
                .Where(c => c.DomainGuid == guidDomain && c.IsUser && c.UserInfos.Enabled == false)
                .Select(c => c.Guid).ToArray();
            return Delete(guids, true);
        }

        #endregion

        #region Read

        public CContact[] GetByPerson(string guidUser, string guidPerson)
        {
            try
            {
                return CContext.Database.Queryable<CContact>()
                    .Where(c => c.PersonGuid == guidPerson && (c.DirectoryInfos.OwnerGuid == null || c.DirectoryInfos.OwnerGuid == guidUser))
                    .ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Reverse lookup: the number is normalised for the domain and compared with the reverse
        /// numbers of the contacts. With onlyUsers the users of the domain are searched; otherwise
        /// the people of the directories the user may see (guidUser is then required).
        /// </summary>
        public CContact[] GetByPhoneNumber(string phoneNumber, string guidDomain, bool onlyUsers, string guidUser = null)
        {
            try
            {
                CContact[] contacts = null;

                if (!string.IsNullOrWhiteSpace(guidDomain))
                {
                    phoneNumber = CContext.Controllers.DialingPlan.NormalizeNumberForReverse(guidDomain, phoneNumber);
                }

                if (onlyUsers && !string.IsNullOrEmpty(guidDomain))
                {
                    contacts = CContext.Database.Queryable<CContact>()
                        .Where(c => c.DirectoryInfos.Reverses.Contains(phoneNumber) && c.IsUser && c.DomainGuid == guidDomain)
                        .ToArray();
                }
                else if (!onlyUsers && !string.IsNullOrEmpty(guidUser))
                {
                    string[] guidsAuthorizedDirectories = CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(guidUser, EGuidType.Directory);

                    string[] guidsPeople = CContext.Database.Queryable<CContact>()
                        .Where(c => guidsAuthorizedDirectories.Contains(c.DirectoryInfos.DirectoryGuid)
                            && c.DirectoryInfos.Reverses.Contains(phoneNumber)
                            && (c.DirectoryInfos.OwnerGuid == null || c.DirectoryInfos.OwnerGuid == guidUser))
                        .Select(c => c.PersonGuid)
                        .ToArray().Distinct().ToArray();

                    contacts = GetPeople(guidUser, guidsPeople);
                }
                else
                {
                    throw new CTwsException("not_enough_information");
                }

                return contacts;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public CContact[] GetByUserName(string userName, string guidDomain, string guidUser)
        {
            string username = (userName ?? string.Empty).ToLower();
            return CContext.Database.Queryable<CContact>()
                .Where(c => c.IsUser && c.DomainGuid == guidDomain && c.UserInfos.Username == username)
                .ToArray();
        }

        public CContact GetUserByEmail(string email)
        {
            return CContext.Database.Queryable<CContact>()
                .Where(c => c.IsUser && c.Emails.Any(e => e.Value == email))
                .FirstOrDefault();
        }

        public CContact GetUserByUsername(string username)
        {
            string name = (username ?? string.Empty).ToLower();
            return CContext.Database.Queryable<CContact>()
                .Where(c => c.IsUser && c.UserInfos.Username == name)
                .FirstOrDefault();
        }

        public CContact GetContactOrSearchByPhoneNumber(string guidDomain, string guidUser, string guidContact, string phoneNumber)
        {
            if (!string.IsNullOrEmpty(guidContact))
            {
                CContact contact = GetPerson(guidUser, guidContact);
                if (contact != null)
                {
                    return contact;
                }
            }
            CContact[] contacts = GetByPhoneNumber(phoneNumber, guidDomain, false, guidUser);
            return contacts != null ? contacts.FirstOrDefault() : null;
        }

        public CContact GetPerson(string guidUser, string guidPerson)
        {
            CContact[] people = GetPeople(guidUser, new string[] { guidPerson });
            return people != null ? people.FirstOrDefault() : null;
        }

        /// <summary>
        /// The people of the given guids as the user sees them: their contacts in the directories
        /// the user may see (personal contacts of other users left out), merged by person, with
        /// the user's personal infos.
        /// </summary>
        public CContact[] GetPeople(string guidUser, string[] guidsPeople, CPersonalContact[] personalContacts = null)
        {
            try
            {
                string[] guidsAuthorizedDirectories = CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(guidUser, EGuidType.Directory);

                List<CContact> contacts = CContext.Database.Queryable<CContact>()
                    .Where(c => guidsPeople.Contains(c.PersonGuid) && guidsAuthorizedDirectories.Contains(c.DirectoryInfos.DirectoryGuid))
                    .ToList();

                contacts.RemoveAll(c => c.DirectoryInfos.OwnerGuid != null && c.DirectoryInfos.OwnerGuid != guidUser);

                CContact[] people = MergeContacts(contacts);
                ApplyUserContext(guidUser, people, personalContacts);
                return people;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        public CContact[] GetPeopleForAdmin(string guidUser, string[] guidsPeople)
        {
            try
            {
                List<CContact> contacts = CContext.Database.Queryable<CContact>()
                    .Where(c => guidsPeople.Contains(c.PersonGuid))
                    .ToList();
                return MergeContacts(contacts);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Fills the given contact with the person the number belongs to. The contact is left as
        /// it is (PersonGuid null) when no one is found.
        /// </summary>
        public void Resolve(ref CContact contact, string number, string guidUser, string guidDomain)
        {
            try
            {
                CContact[] found = GetByPhoneNumber(number, guidDomain, string.IsNullOrEmpty(guidUser), guidUser);
                CContact person = found != null ? found.FirstOrDefault() : null;
                if (person == null)
                {
                    return;
                }
                if (contact == null)
                {
                    contact = new CContact();
                }
                contact.Guid = person.Guid;
                contact.PersonGuid = person.PersonGuid;
                contact.DomainGuid = person.DomainGuid;
                contact.IsUser = person.IsUser;
                contact.IsProvider = person.IsProvider;
                contact.Firstname = person.Firstname;
                contact.Lastname = person.Lastname;
                contact.Company = person.Company;
                contact.Picture = person.Picture;
                contact.Phones = person.Phones;
                contact.Emails = person.Emails;
                contact.Addresses = person.Addresses;
                contact.Urls = person.Urls;
                contact.Customs = person.Customs;
                contact.Devices = person.Devices;
                contact.DirectoryInfos = person.DirectoryInfos;
                contact.UserInfos = person.UserInfos;
                contact.PersonalInfos = person.PersonalInfos;
                contact.MergedInfos = person.MergedInfos;
                contact.Presences = person.Presences;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Name of the contact as the user sees it: the user's display name for the person, or
        /// first and last name, or the company.
        /// </summary>
        public string ToString(string guidUser, string guidContact, int nameType, CContact contact)
        {
            if (contact == null && !string.IsNullOrEmpty(guidContact))
            {
                contact = GetPerson(guidUser, guidContact);
            }
            if (contact == null)
            {
                return string.Empty;
            }
            if (contact.PersonalInfos != null && !string.IsNullOrWhiteSpace(contact.PersonalInfos.DisplayName))
            {
                return contact.PersonalInfos.DisplayName;
            }
            string name = ((contact.Firstname ?? string.Empty) + " " + (contact.Lastname ?? string.Empty)).Trim();
            return string.IsNullOrEmpty(name) ? (contact.Company ?? string.Empty) : name;
        }

        /// <summary>
        /// Puts the user's personal infos (display name, default phone, lists) on the people.
        /// </summary>
        private void ApplyUserContext(string guidUser, CContact[] people, CPersonalContact[] personalContacts)
        {
            if (people == null)
            {
                return;
            }
            if (personalContacts == null)
            {
                string[] guidsPeople = people.Select(p => p.PersonGuid).ToArray();
                personalContacts = CContext.Database.Queryable<CPersonalContact>()
                    .Where(pc => pc.OwnerGuid == guidUser && guidsPeople.Contains(pc.PersonGuid))
                    .ToArray();
            }
            foreach (CContact person in people)
            {
                CPersonalContact personal = personalContacts.FirstOrDefault(pc => pc.PersonGuid == person.PersonGuid);
                if (personal != null)
                {
                    person.PersonalInfos = new CPersonalInfos
                    {
                        DisplayName = personal.DisplayName,
                        DefaultPhone = personal.DefaultPhone,
                        ContactsListsGuids = personal.ContactsListsGuids != null ? personal.ContactsListsGuids.ToList() : null
                    };
                }
            }
        }

        public CResult SetDefaultPhone(string guidToken, string guidPerson, string defaultPhoneKey)
        {
            CResult result = new CResult();
            try
            {
                CContact user = CContext.Controllers.Tokens.GetUserByToken(guidToken, true);
                CPersonalContact personal = CContext.Database.Queryable<CPersonalContact>()
                    .FirstOrDefault(pc => pc.OwnerGuid == user.Guid && pc.PersonGuid == guidPerson)
                    ?? new CPersonalContact { OwnerGuid = user.Guid, PersonGuid = guidPerson };
                personal.DefaultPhone = defaultPhoneKey;
                result = CContext.Database.Save(personal);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }

        #endregion

        #region Pictures

        public CContactPicture[] GetPictures(string guidUser, string guidPerson)
        {
            CContact[] contacts = GetByPerson(guidUser, guidPerson) ?? new CContact[0];
            string[] guids = contacts.Select(c => c.Guid).ToArray();
            return CContext.Database.Queryable<CContactPicture>().Where(p => guids.Contains(p.Guid)).ToArray();
        }

        /// <summary>
        /// Stores the picture under the contact's Guid and returns that Guid.
        /// </summary>
        public string SetPicture(string guidUser, string guidContact, CContactPicture picture)
        {
            picture.Guid = guidContact;
            CContext.Database.Save(picture).ThrowIfError();
            return picture.Guid;
        }

        #endregion

        #region Presences

        /// <summary>
        /// Sets the presence of the user: replaces the presence of the same application and login.
        /// </summary>
        public CResult SetPresence(string guidUser, CPresenceInfo presence, bool fromPbx)
        {
            CResult result = new CResult();
            try
            {
                CContact user = CContext.Database.Queryable<CContact>().FirstOrDefault(c => c.Guid == guidUser);
                if (user == null)
                {
                    throw new CTwsException("user_not_found");
                }
                List<CPresenceInfo> presences = user.Presences ?? new List<CPresenceInfo>();
                presences.RemoveAll(p => p != null && p.ApplicationGuid == presence.ApplicationGuid && p.Login == presence.Login);
                presences.Add(presence);
                result = CContext.Database.Update<CContact>(guidUser, "Presences", presences);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }

        public CResult<CPresenceInfo[]> GetContactActualPresence(string guidContact)
        {
            CResult<CPresenceInfo[]> result = new CResult<CPresenceInfo[]>();
            try
            {
                CContact contact = CContext.Database.Queryable<CContact>().FirstOrDefault(c => c.Guid == guidContact);
                result.Result = contact != null && contact.Presences != null ? contact.Presences.ToArray() : new CPresenceInfo[0];
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }

        public CCollaborationInfos GetCollaborationInfo(string guidUserOrConnection, EServerType serverType)
        {
            return CContext.Database.Queryable<CCollaborationInfos>()
                .FirstOrDefault(c => (c.UserGuid == guidUserOrConnection || c.Guid == guidUserOrConnection) && c.ServerType == serverType);
        }

        /// <summary>
        /// Records that the last connection with these infos failed.
        /// </summary>
        public void FailedConnectWithCollaborationInfo(CCollaborationInfos collaborationInfos, Exception exception)
        {
            CLogger.Error(exception);
            if (collaborationInfos == null)
            {
                return;
            }
            if (collaborationInfos.LastSync == null)
            {
                collaborationInfos.LastSync = new CCollaborationInfos.CLastSync();
            }
            collaborationInfos.LastSync.Successful = false;
            CContext.Database.Save(collaborationInfos);
        }

        #endregion

        #region Directories

        public CDirectory[] GetDirectories(string guidUser)
        {
            string[] guids = CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(guidUser, EGuidType.Directory);
            return CContext.Database.Queryable<CDirectory>().Where(d => guids.Contains(d.Guid)).ToArray();
        }

        /// <summary>
        /// Template of the directory settings of a server type, from its reader.
        /// </summary>
        public CDirectory GetDiretoryTemplate(EDirectoryServerType serverType)
        {
            IContactsReader reader = CContactsReaderBase.FromDirectory(new CDirectory { ServerType = serverType });
            CDirectory template = reader != null ? reader.Template : null;
            return template ?? new CDirectory { ServerType = serverType };
        }

        /// <summary>
        /// Reads the directory from its server and stores its contacts: contacts read are saved,
        /// contacts of the directory that the server no longer gives are deleted, and the
        /// directory is indexed again.
        /// </summary>
        public void SyncDirectory(string guidDirectory)
        {
            IContactsReader reader = null;
            try
            {
                CDirectory directory = CContext.Database.Queryable<CDirectory>().FirstOrDefault(d => d.Guid == guidDirectory);
                reader = directory != null ? CContactsReaderBase.FromDirectory(directory) : null;
                if (reader == null)
                {
                    CLogger.Warn("No reader for the directory " + guidDirectory);
                    return;
                }

                reader.Connect();
                reader.OpenDatabase();

                HashSet<string> read = new HashSet<string>();
                foreach (CContact contact in reader.GetContacts())
                {
                    if (contact == null)
                    {
                        continue;
                    }
                    if (string.IsNullOrWhiteSpace(contact.PersonGuid))
                    {
                        contact.PersonGuid = contact.Guid;
                    }
                    if (directory.Type == EDirectoryType.user)
                    {
                        contact.IsUser = true;
                    }
                    if (Save(contact, true).Ok)
                    {
                        read.Add(contact.Guid);
                    }
                }

                string[] gone = CContext.Database.Queryable<CContact>()
                    .Where(c => c.DirectoryInfos.DirectoryGuid == guidDirectory && c.DirectoryInfos.OwnerGuid == null)
                    .Select(c => c.Guid).ToArray()
                    .Where(g => !read.Contains(g)).ToArray();
                if (gone.Length > 0)
                {
                    CContext.Database.Delete<CContact>(gone);
                }

                IndexDirectory(guidDirectory);
                CLogger.Info("Directory " + guidDirectory + " synchronised: " + read.Count + " contacts");
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            finally
            {
                if (reader != null)
                {
                    try { reader.Disconnect(); } catch (Exception ex) { CLogger.Error(ex); }
                }
            }
        }

        #endregion
    }
}
