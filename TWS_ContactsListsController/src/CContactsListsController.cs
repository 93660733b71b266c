/*
 * Serves users' contacts lists and the people in them. Each token method resolves the user through
 * the tokens controller and then calls the user-based overload. Lists are ordered by Position.
 * Membership is stored on one CPersonalContact record per user and person, holding list Guids or
 * public identifiers. Reads collect those records and pass them to GetPersons, which keeps the
 * contacts the reader may see, picks one per person and attaches the personal information. Most
 * methods log errors and return null or a CResult with ErrorMessage. RemovePerson and the two
 * person setters let exceptions propagate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using TWS_Constants;
using SelleNia;
using TWS_Database;
using TWS_Interfaces;
using TWS_Logger;

namespace TWS_ContactsListsController
{
    /// <summary>
    /// Contacts lists of the users. A list is a CContactsList owned by a user; the people in it
    /// are the user's CPersonalContact records whose ContactsListsGuids hold the list's Guid (or
    /// the PublicIdentifier of a public list), which also keep the display name and default phone
    /// the user chose for the person.
    /// </summary>
    public class CContactsListsController : IContactsListsController
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CContactsListsController()
        {
        }

        #region Lists

        /// <summary>
        /// Lists of the user of the token, in their order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CContactsList[] Get(string guidToken)
        {
            string guidUser = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);
            return GetByUser(guidUser);
        }

        /// <summary>
        /// Lists of a user, in their order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CContactsList[] GetByUser(string guidUser)
        {
            try
            {
                // The owner filter runs in the database. Sorting by Position happens in memory,
                // and OrderBy is stable, so lists with equal positions keep database order. On
                // error this returns null, not an empty array.
                return CContext.Database.Queryable<CContactsList>()
                                        .Where(cl => cl.OwnerGuid == guidUser)
                                        .ToArray()
                                        .OrderBy(cl => cl.Position)
                                        .ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Public lists (those with a PublicIdentifier) of the users of the domain of the user of
        /// the token, with their owner's names.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CContactsList[] GetPublic(string guidToken)
        {
            CContact user = CContext.Controllers.Tokens.GetUserByToken(guidToken, true);
            try
            {
                // Public lists of every domain are read here; the owner lookup below keeps only
                // those of the caller's domain.
                CContactsList[] lists = CContext.Database.Queryable<CContactsList>()
                                                         .Where(cl => cl.PublicIdentifier != null && cl.PublicIdentifier != "")
                                                         .ToArray();

                string[] guidsOwners = lists.Select(cl => cl.OwnerGuid).Distinct().ToArray();
                // Owners are fetched by Guid in the database and then filtered in memory to the
                // caller's DomainGuid. A list whose owner is outside the domain has no entry and
                // is dropped below.
                Dictionary<string, CContact> owners = CContext.Database.Queryable<CContact>()
                                                                       .Where(c => guidsOwners.Contains(c.Guid))
                                                                       .ToArray()
                                                                       .Where(c => c.DomainGuid == user.DomainGuid)
                                                                       .ToDictionary(c => c.Guid);

                List<CContactsList> result = new List<CContactsList>();
                // Lists are sorted by Name, and those with a null or unmatched owner are left out.
                // The owner names are set on the returned objects only and are not saved.
                foreach (CContactsList list in lists.OrderBy(cl => cl.Name))
                {
                    CContact owner;
                    if (list.OwnerGuid != null && owners.TryGetValue(list.OwnerGuid, out owner))
                    {
                        list.OwnerFirstname = owner.Firstname;
                        list.OwnerLastname = owner.Lastname;
                        result.Add(list);
                    }
                }
                return result.ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Saves a list of the user of the token.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CContactsList Save(string guidToken, CContactsList contactsList)
        {
            CContact user = CContext.Controllers.Tokens.GetUserByToken(guidToken, true);
            return Save(user, contactsList);
        }

        /// <summary>
        /// Saves a list of the user: a new list goes after his other lists; a list of another
        /// user is not saved (null).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CContactsList Save(CContact user, CContactsList contactsList)
        {
            try
            {
                // A null user or list saves nothing and returns null.
                if (user == null || contactsList == null)
                    return null;

                if (!string.IsNullOrEmpty(contactsList.Guid))
                {
                    // A known Guid owned by someone else is refused. An unknown Guid is saved as a
                    // new list and placed last. A list the user already owns keeps the Position
                    // the caller sent.
                    CContactsList existing = CContext.Database.Queryable<CContactsList>().FirstOrDefault(cl => cl.Guid == contactsList.Guid);
                    if (existing != null && existing.OwnerGuid != user.Guid)
                        return null;
                    if (existing == null)
                        contactsList.Position = NextPosition(user.Guid);
                }
                else
                {
                    contactsList.Position = NextPosition(user.Guid);
                }

                // Owner and owner names always come from the user, so a caller cannot save a list
                // under another owner.
                contactsList.OwnerGuid = user.Guid;
                contactsList.OwnerFirstname = user.Firstname;
                contactsList.OwnerLastname = user.Lastname;

                CResult<CContactsList> result = CContext.Database.Save<CContactsList>(contactsList);
                result.ThrowIfError();

                // This falls back to the object passed in when the database returns no result
                // object.
                return result.Result ?? contactsList;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        private static int NextPosition(string guidUser)
        {
            CContactsList[] lists = CContext.Database.Queryable<CContactsList>().Where(cl => cl.OwnerGuid == guidUser).ToArray();
            // This returns the highest Position plus one, or 0 for a user with no list. For
            // positions 0, 1 and 4 it gives 5; gaps are not closed.
            return lists.Length == 0 ? 0 : lists.Max(cl => cl.Position) + 1;
        }

        /// <summary>
        /// Deletes lists of the user of the token and takes them out of his personal contacts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult Delete(string guidToken, string[] guidsContactsLists)
        {
            CResult result = new CResult();
            try
            {
                string guidUser = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);
                // Null or empty input returns an empty result with no error.
                if (guidsContactsLists == null || guidsContactsLists.Length == 0)
                    return result;

                // Only Guids of lists the user owns are kept; other requested Guids are ignored.
                // When none remain, an error message is returned.
                string[] guidsOwned = CContext.Database.Queryable<CContactsList>()
                                                       .Where(cl => cl.OwnerGuid == guidUser && guidsContactsLists.Contains(cl.Guid))
                                                       .Select(cl => cl.Guid)
                                                       .ToArray();
                if (guidsOwned.Length == 0)
                {
                    result.ErrorMessage = "Contacts list not found";
                    return result;
                }

                // Only the owner's own personal records are cleaned, and only records that lost a
                // key are saved. An exception here stops the loop before the delete, and records
                // already saved stay changed.
                foreach (CPersonalContact personalContact in GetPersonalContacts(guidUser))
                {
                    if (personalContact.ContactsListsGuids != null && personalContact.ContactsListsGuids.RemoveAll(g => guidsOwned.Contains(g)) > 0)
                        CContext.Database.Save<CPersonalContact>(personalContact).ThrowIfError();
                }

                // The result becomes the database's delete result, so its error state is what the
                // caller sees.
                result = CContext.Database.Delete<CContactsList>(guidsOwned);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Orders the lists of the user of the token as given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult SetPositions(string guidToken, string[] orderedGuidsContactsLists)
        {
            CResult result = new CResult();
            try
            {
                string guidUser = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);
                if (orderedGuidsContactsLists == null)
                    return result;

                CContactsList[] lists = GetByUser(guidUser);
                // A list's new Position is its index in the array. Unknown Guids still use up an
                // index: with ["a","x","b"] and x unknown, a gets 0 and b gets 2. Lists not named
                // keep their old Position.
                for (int position = 0; position < orderedGuidsContactsLists.Length; position++)
                {
                    CContactsList list = lists.FirstOrDefault(cl => cl.Guid == orderedGuidsContactsLists[position]);
                    // Only lists whose position changes are saved and counted in
                    // AffectedDocuments.
                    if (list != null && list.Position != position)
                    {
                        list.Position = position;
                        CContext.Database.Save<CContactsList>(list).ThrowIfError();
                        result.AffectedDocuments++;
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        #endregion
        #region People

        /// <summary>
        /// People in any list of the user of the token.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CContact[] GetPeople(string guidToken)
        {
            CContact user = CContext.Controllers.Tokens.GetUserByToken(guidToken, true);
            try
            {
                // Only records holding at least one list key count. Records that keep just a
                // display name or default phone are left out.
                CPersonalContact[] personalContacts = GetPersonalContacts(user.Guid)
                                                        .Where(pc => pc.ContactsListsGuids != null && pc.ContactsListsGuids.Count > 0)
                                                        .ToArray();
                return GetPersons(user, personalContacts);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// People of a list of the user of the token, or of a public list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CContact[] GetPeopleByContactsList(string guidToken, string guidContactsList)
        {
            string guidUser = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);
            return GetPeopleByContactsListByUser(guidUser, guidContactsList);
        }

        /// <summary>
        /// People of a list of the user, or of a public list (seen with its owner's personal
        /// information).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CContact[] GetPeopleByContactsListByUser(string guidUser, string guidContactsList)
        {
            try
            {
                // The user is read from the database by Guid; an unknown user or list gives an
                // empty array.
                CContact user = CContext.Database.Queryable<CContact>().FirstOrDefault(c => c.Guid == guidUser);
                CContactsList list = CContext.Database.Queryable<CContactsList>()
                                                      .FirstOrDefault(cl => cl.Guid == guidContactsList || cl.PublicIdentifier == guidContactsList);
                if (user == null || list == null)
                    return new CContact[0];

                // A non-owner can read a list only when it has a PublicIdentifier.
                bool isOwner = list.OwnerGuid == user.Guid;
                if (!isOwner && string.IsNullOrEmpty(list.PublicIdentifier))
                    return new CContact[0];

                // Members come only from the owner's records that hold the list Guid or its public
                // identifier. Visibility is still checked against the reading user in GetPersons.
                CPersonalContact[] personalContacts = GetPersonalContacts(list.OwnerGuid)
                                                        .Where(pc => pc.ContactsListsGuids != null &&
                                                                     (pc.ContactsListsGuids.Contains(list.Guid) ||
                                                                      (!string.IsNullOrEmpty(list.PublicIdentifier) && pc.ContactsListsGuids.Contains(list.PublicIdentifier))))
                                                        .ToArray();
                return GetPersons(user, personalContacts);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Puts a person in a list of the user of the token.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CContact AddPerson(string guidToken, string guidContactsList, string guidPerson)
        {
            CContact user = CContext.Controllers.Tokens.GetUserByToken(guidToken, true);
            return AddPerson(user, guidContactsList, guidPerson);
        }

        /// <summary>
        /// Puts a person in a list of the user (or a public list, by its identifier) and returns
        /// the person with the user's personal information; null when the list or the person is
        /// not found.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CContact AddPerson(CContact user, string guidContactsList, string guidPerson)
        {
            try
            {
                // A missing user, list key or person returns null before any query.
                if (user == null || string.IsNullOrEmpty(guidContactsList) || string.IsNullOrEmpty(guidPerson))
                    return null;

                CContactsList list = CContext.Database.Queryable<CContactsList>()
                                                      .FirstOrDefault(cl => cl.Guid == guidContactsList || cl.PublicIdentifier == guidContactsList);
                if (list == null || (list.OwnerGuid != user.Guid && string.IsNullOrEmpty(list.PublicIdentifier)))
                    return null;

                // The owner stores the list Guid, and any other user stores the PublicIdentifier.
                // If user U adds to public list "pub1" owned by V, U's record gets "pub1".
                string listKey = list.OwnerGuid == user.Guid ? list.Guid : list.PublicIdentifier;

                // The person must have at least one contact this user may see, or nothing is
                // stored.
                if (GetPersonContacts(user, guidPerson).Length == 0)
                    return null;

                CPersonalContact personalContact = GetOrCreatePersonalContact(user.Guid, guidPerson);
                // This check keeps each key at most once. When the key is already there, nothing
                // is saved and the stored record is returned.
                if (!personalContact.ContactsListsGuids.Contains(listKey))
                {
                    personalContact.ContactsListsGuids.Add(listKey);
                    CResult<CPersonalContact> saved = CContext.Database.Save<CPersonalContact>(personalContact);
                    saved.ThrowIfError();
                    personalContact = saved.Result ?? personalContact;
                }

                // The added person is returned with this user's personal information, or null when
                // GetPersons finds no visible contact.
                return GetPersons(user, new CPersonalContact[] { personalContact }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Takes a person out of a list of the user of the token: 0 when done, -1 when the person
        /// was not in the list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int RemovePerson(string guidToken, string guidContactsList, string guidPerson)
        {
            string guidUser = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);

            CPersonalContact personalContact = GetPersonalContact(guidUser, guidPerson);
            // The key is removed by exact string, so a public list added by a non-owner must be
            // named by its PublicIdentifier. This method has no try/catch, so token and database
            // exceptions reach the caller.
            if (personalContact == null || personalContact.ContactsListsGuids == null || !personalContact.ContactsListsGuids.Remove(guidContactsList))
                return -1;

            // The record is kept even when its key list is now empty, so the display name and
            // default phone survive.
            CContext.Database.Save<CPersonalContact>(personalContact).ThrowIfError();
            return 0;
        }

        /// <summary>
        /// Default phone the user of the token chose for a person: 0 when saved.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int SavePersonDefaultPhone(string guidToken, string guidPerson, string defaultPhone)
        {
            string guidUser = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);

            // A record is created when none exists, so a phone can be set for a person in no list.
            // Exceptions propagate to the caller.
            CPersonalContact personalContact = GetOrCreatePersonalContact(guidUser, guidPerson);
            personalContact.DefaultPhone = defaultPhone;
            CContext.Database.Save<CPersonalContact>(personalContact).ThrowIfError();
            return 0;
        }

        /// <summary>
        /// Display name the user of the token chose for a person: 0 when saved.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int SavePersonDisplayName(string guidToken, string guidPerson, string displayName)
        {
            string guidUser = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken, true);

            // Same as SavePersonDefaultPhone, but for DisplayName.
            CPersonalContact personalContact = GetOrCreatePersonalContact(guidUser, guidPerson);
            personalContact.DisplayName = displayName;
            CContext.Database.Save<CPersonalContact>(personalContact).ThrowIfError();
            return 0;
        }

        /// <summary>
        /// True when some user put the person in one of the lists (Guids or public identifiers).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsPersonInContactsLists(string guidPerson, string[] guidsContactsLists)
        {
            try
            {
                // Missing arguments give false without a query.
                if (string.IsNullOrEmpty(guidPerson) || guidsContactsLists == null || guidsContactsLists.Length == 0)
                    return false;

                // Records of every user are checked. A match on any given string, whether a Guid
                // or a public identifier, is enough.
                return CContext.Database.Queryable<CPersonalContact>()
                                        .Where(pc => pc.PersonGuid == guidPerson)
                                        .ToArray()
                                        .Any(pc => pc.ContactsListsGuids != null && pc.ContactsListsGuids.Intersect(guidsContactsLists).Any());
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return false;
            }
        }

        #endregion
        #region Helpers

        private static CPersonalContact[] GetPersonalContacts(string guidUser)
        {
            return CContext.Database.Queryable<CPersonalContact>().Where(pc => pc.OwnerGuid == guidUser).ToArray();
        }

        private static CPersonalContact GetPersonalContact(string guidUser, string guidPerson)
        {
            // The first record for the pair is used. GetOrCreatePersonalContact reuses it, so a
            // second one is not created.
            return CContext.Database.Queryable<CPersonalContact>().FirstOrDefault(pc => pc.OwnerGuid == guidUser && pc.PersonGuid == guidPerson);
        }

        private static CPersonalContact GetOrCreatePersonalContact(string guidUser, string guidPerson)
        {
            // A new record is not saved here; callers save it after changing it.
            CPersonalContact personalContact = GetPersonalContact(guidUser, guidPerson)
                                               ?? new CPersonalContact() { OwnerGuid = guidUser, PersonGuid = guidPerson };
            // The key list is never null after this, so callers can call Contains and Add on it
            // directly.
            if (personalContact.ContactsListsGuids == null)
                personalContact.ContactsListsGuids = new List<string>();
            return personalContact;
        }

        /// <summary>
        /// Contacts of a person that the user may see: those of his domain (or of no domain)
        /// outside the personal directories of other users.
        /// </summary>
        private static CContact[] GetPersonContacts(CContact user, string guidPerson)
        {
            return GetVisibleContacts(user, new string[] { guidPerson });
        }

        private static CContact[] GetVisibleContacts(CContact user, string[] guidsPeople)
        {
            // The database filters only by person. Visibility is checked in memory: the contact
            // has an empty or matching domain, and either no directory owner or this user as
            // owner.
            return CContext.Database.Queryable<CContact>()
                                    .Where(c => guidsPeople.Contains(c.PersonGuid))
                                    .ToArray()
                                    .Where(c => (string.IsNullOrEmpty(c.DomainGuid) || c.DomainGuid == user.DomainGuid) &&
                                                (c.DirectoryInfos == null || string.IsNullOrEmpty(c.DirectoryInfos.OwnerGuid) || c.DirectoryInfos.OwnerGuid == user.Guid))
                                    .ToArray();
        }

        /// <summary>
        /// One contact per person (a user first, then the directory of highest priority), with
        /// the user's personal information on it.
        /// </summary>
        private static CContact[] GetPersons(CContact user, CPersonalContact[] personalContacts)
        {
            string[] guidsPeople = personalContacts.Select(pc => pc.PersonGuid).Distinct().ToArray();
            // With no person Guids, this returns early without querying.
            if (guidsPeople.Length == 0)
                return new CContact[0];

            List<CContact> people = new List<CContact>();
            // A person with no visible contact is absent from the grouping, so that person is
            // dropped from the result.
            foreach (IGrouping<string, CContact> person in GetVisibleContacts(user, guidsPeople).GroupBy(c => c.PersonGuid))
            {
                // Users sort first because true sorts above false in descending order. Directory
                // contacts follow, lowest Priority first, and a contact without DirectoryInfos
                // counts as 0. With directory priorities 2 and 1 and no user, the priority-1
                // contact is returned.
                CContact contact = person.OrderByDescending(c => c.IsUser)
                                         .ThenBy(c => c.DirectoryInfos == null ? 0 : c.DirectoryInfos.Priority)
                                         .First();
                // The password is blanked on the returned object before it leaves the controller.
                if (contact.UserInfos != null)
                    contact.UserInfos.Password = string.Empty;

                // The first record for this person supplies the personal information.
                CPersonalContact personalInfo = personalContacts.First(pc => pc.PersonGuid == person.Key);
                contact.PersonalInfos = new CPersonalInfos()
                {
                    DisplayName = personalInfo.DisplayName,
                    DefaultPhone = personalInfo.DefaultPhone,
                    ContactsListsGuids = personalInfo.ContactsListsGuids == null ? new List<string>() : personalInfo.ContactsListsGuids.ToList()
                };
                people.Add(contact);
            }
            return people.ToArray();
        }

        #endregion
    }
}
