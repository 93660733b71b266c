/*
 * Declares the contract for a user's contacts lists and the people in them. Most operations are
 * keyed by token; some have twins keyed by user Guid or by the user's CContact record, and
 * IsPersonInContactsLists takes no user at all.
 */
using System;
using System.Collections.Generic;
using TWS_Constants;
using TWS_Database;

namespace TWS_Interfaces
{
    /// <summary>
    /// Personal contacts lists of a user (identified by token, by guid or by the user record).
    /// </summary>
    public interface IContactsListsController
    {
        CContactsList[] Get(string guidToken);
        CContactsList[] GetPublic(string guidToken);
        CContactsList[] GetByUser(string guidUser);
        CContactsList Save(string guidToken, CContactsList contactsList);
        /// <summary>
        /// Overload for callers that already hold the user record instead of a token.
        /// </summary>
        CContactsList Save(CContact user, CContactsList contactsList);
        CResult Delete(string guidToken, string[] guidsContactsLists);
        /// <summary>
        /// Takes all the list Guids as one array, so the new positions follow the array's order.
        /// </summary>
        CResult SetPositions(string guidToken, string[] orderedGuidsContactsLists);

        CContact[] GetPeople(string guidToken);
        CContact[] GetPeopleByContactsList(string guidToken, string guidContactsList);
        CContact[] GetPeopleByContactsListByUser(string guidUser, string guidContactsList);
        CContact AddPerson(string guidToken, string guidContactsList, string guidPerson);
        CContact AddPerson(CContact user, string guidContactsList, string guidPerson);
        /// <summary>
        /// RemovePerson and the two SavePerson methods return an int rather than a CResult.
        /// </summary>
        int RemovePerson(string guidToken, string guidContactsList, string guidPerson);
        int SavePersonDefaultPhone(string guidToken, string guidPerson, string defaultPhone);
        int SavePersonDisplayName(string guidToken, string guidPerson, string displayName);
        /// <summary>
        /// Checks one person against several lists in a single call.
        /// </summary>
        bool IsPersonInContactsLists(string guidPerson, string[] guidsContactsLists);
    }
}
