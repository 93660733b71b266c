using System.Collections.Generic;
using System.Linq;
using TWS_Constants;
using TWS_Database;

namespace TWS_Interfaces
{
    /// <summary>
    /// The data store of the server: one collection per entity class, in the database its
    /// CTargetDatabase attribute names.
    /// </summary>
    public interface IDatabase
    {
        /// <summary>Opens the store; called once, before any other member.</summary>
        void Initialize(string connectionString);

        /// <summary>Query over the collection of T.</summary>
        IQueryable<T> Queryable<T>();

        /// <summary>Inserts or replaces the record (a record without Guid gets a new one).</summary>
        CResult<T> Save<T>(T item);

        /// <summary>Replaces the stored record of the same Guid.</summary>
        CResult<T> Update<T>(T item);

        /// <summary>Sets one field (dotted path) of the record of the given Guid.</summary>
        CResult Update<T>(string guid, string fieldPath, object value);

        /// <summary>Deletes the record.</summary>
        CResult Delete<T>(T item);

        /// <summary>Deletes the record of the given Guid.</summary>
        CResult Delete<T>(string guid);

        /// <summary>Deletes the records of the given Guids, in batches of at most batchSize.</summary>
        CResult Delete<T>(IEnumerable<string> guids, int batchSize = 10000);

        /// <summary>Deletes the records whose field has one of the given values, in batches.</summary>
        CResult Delete<T>(string fieldName, IEnumerable<string> values, int batchSize = 10000);

        /// <summary>Queries and bulk updates on the contacts.</summary>
        IQueriesContacts QueriesContacts { get; }

        /// <summary>Enables or disables every user of the domain.</summary>
        void SetEnableUsersByDomain(string guidDomain, bool enable);

        /// <summary>Marks every contact offline (presence reset when the event server starts).</summary>
        CResult SetAllContactsOffline();

        /// <summary>Conversation currently open between the given persons, or null.</summary>
        string GetCurrentConversationIdByPersonGuids(string[] personGuids);

        /// <summary>Documents of a user of one type, visible through the given access lists.</summary>
        List<CDocument> GetMyDocumentsByTypeWithAcls(string guidUser, string guidPerson, string[] acls, int documentType, int maxCount, EActionType actionType, bool onlyUnread);
    }
}
