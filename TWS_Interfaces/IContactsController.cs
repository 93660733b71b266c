/*
 * Declares the contract for contacts: saving and deleting them, looking them up by domain,
 * directory, phone number, user name or email, searching, turning a number into a contact,
 * favourites and default phones, pictures, presence, directories and their sync, and collaboration
 * connection details. Callers identify themselves in different ways from method to method, by user
 * Guid, by token or not at all, so each signature must be read for which identity it expects.
 */
using System;
using System.Collections.Generic;
using TWS_Constants;
using TWS_Database;

namespace TWS_Interfaces
{
    /// <summary>
    /// Contacts, users and directories: search, resolution of numbers, presences, pictures and
    /// synchronisation of the directories.
    /// </summary>
    public interface IContactsController
    {
        /// <summary>
        /// The caller states through isAdmin whether it acts as an administrator; it has no
        /// default.
        /// </summary>
        CResult<CContact> Save(CContact contact, bool isAdmin);
        CResult Delete(string[] guidsContacts, bool isAdmin);
        CResult DeleteDisabledUsers(string guidDomain);

        CContact[] GetByDomain(string guidDomain, bool onlyUsers = false);
        CContact[] GetByDirectory(string guidUser, string guidDirectory);
        CContact[] GetByPerson(string guidUser, string guidPerson);
        /// <summary>
        /// onlyUsers must be given here, unlike GetByDomain where it defaults to false; guidUser is
        /// optional and defaults to null.
        /// </summary>
        CContact[] GetByPhoneNumber(string phoneNumber, string guidDomain, bool onlyUsers, string guidUser = null);
        CContact[] GetByUserName(string userName, string guidDomain, string guidUser);
        CContact GetUserByEmail(string email);
        CContact GetUserByUsername(string username);
        /// <summary>
        /// Takes both a contact Guid and a phone number and returns a single contact, not an array.
        /// </summary>
        CContact GetContactOrSearchByPhoneNumber(string guidDomain, string guidUser, string guidContact, string phoneNumber);

        CContact GetPerson(string guidUser, string guidPerson);
        /// <summary>
        /// personalContacts defaults to null, so callers with no personal contacts can leave it
        /// out.
        /// </summary>
        CContact[] GetPeople(string guidUser, string[] guidsPeople, CPersonalContact[] personalContacts = null);
        CContact[] GetPeopleForAdmin(string guidUser, string[] guidsPeople);
        CContact[] GetPeopleByDirectory(string guidUser, string guidDirectory);
        /// <summary>
        /// Identifies the caller by token rather than user Guid; guidsDirectories defaults to null
        /// and onlyUsers to false.
        /// </summary>
        CSearchResult SearchPeople(string guidToken, string search, string[] guidsDirectories = null, bool onlyUsers = false);
        CSearchResult SearchUsersForAdmin(string guidDomain, string search);
        /// <summary>
        /// contact is passed by ref, so the implementation may replace the caller's reference
        /// itself, not only change its fields.
        /// </summary>
        void Resolve(ref CContact contact, string number, string guidUser, string guidDomain);
        /// <summary>
        /// nameType is a plain int chosen by the caller, and the full CContact is passed beside its
        /// Guid.
        /// </summary>
        string ToString(string guidUser, string guidContact, int nameType, CContact contact);

        /// <summary>
        /// This method, DeleteFavorite and SetDefaultPhone all identify the user by token, not by
        /// user Guid.
        /// </summary>
        CResult<CContact> SaveFavorite(string guidToken, CContact contact);
        CResult DeleteFavorite(string guidToken, string guidContact);
        CResult SetDefaultPhone(string guidToken, string guidPerson, string defaultPhoneKey);

        CContactPicture[] GetPictures(string guidUser, string guidPerson);
        /// <summary>
        /// Returns a plain string rather than a CResult.
        /// </summary>
        string SetPicture(string guidUser, string guidContact, CContactPicture picture);

        /// <summary>
        /// fromPbx tells the implementation whether the presence change came from the PBX.
        /// </summary>
        CResult SetPresence(string guidUser, CPresenceInfo presence, bool fromPbx);
        CResult<CPresenceInfo[]> GetContactActualPresence(string guidContact);

        CDirectory[] GetDirectories(string guidUser);
        CDirectory GetDiretoryTemplate(EDirectoryServerType serverType);
        void SyncDirectory(string guidDirectory);

        /// <summary>
        /// A single Guid may be either a user or a connection, with serverType naming the kind of
        /// server.
        /// </summary>
        CCollaborationInfos GetCollaborationInfo(string guidUserOrConnection, EServerType serverType);
        /// <summary>
        /// Receives the details and the exception of a connection attempt that failed.
        /// </summary>
        void FailedConnectWithCollaborationInfo(CCollaborationInfos collaborationInfos, Exception exception);
    }
}
