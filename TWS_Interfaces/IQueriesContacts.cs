using TWS_Database;

namespace TWS_Interfaces
{
    /// <summary>
    /// Bulk updates on the contacts collection.
    /// </summary>
    public interface IQueriesContacts
    {
        /// <summary>Moves every contact of one directory to another directory.</summary>
        void SetContactsDirectoryGuid(string guidDirectory, string guidNewDirectory);

        /// <summary>Gives every contact of the directory the directory's priority.</summary>
        void SetContactsPriority(string guidDirectory, int priority);

        /// <summary>Adds a custom information to the contact.</summary>
        void SetCustom(string guidContact, CContactInfo custom);
    }
}
