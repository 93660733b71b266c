using MongoDB.Driver;
using TWS_Database;
using TWS_Interfaces;

namespace SelleNia
{
    /// <summary>
    /// Bulk updates on the contacts collection of a CDatabaseMongo.
    /// </summary>
    public class CQueriesContactsMongo : IQueriesContacts
    {
        private readonly CDatabaseMongo _database;

        public CQueriesContactsMongo(CDatabaseMongo database)
        {
            _database = database;
        }

        /// <summary>Moves every contact of one directory to another directory.</summary>
        public void SetContactsDirectoryGuid(string guidDirectory, string guidNewDirectory)
        {
            _database.GetCollection<CContact>().UpdateMany(
                c => c.DirectoryInfos.DirectoryGuid == guidDirectory,
                Builders<CContact>.Update.Set(c => c.DirectoryInfos.DirectoryGuid, guidNewDirectory));
        }

        /// <summary>Gives every contact of the directory the directory's priority.</summary>
        public void SetContactsPriority(string guidDirectory, int priority)
        {
            _database.GetCollection<CContact>().UpdateMany(
                c => c.DirectoryInfos.DirectoryGuid == guidDirectory,
                Builders<CContact>.Update.Set(c => c.DirectoryInfos.Priority, priority));
        }

        /// <summary>Adds a custom information to the contact (creating its list of customs).</summary>
        public void SetCustom(string guidContact, CContactInfo custom)
        {
            IMongoCollection<CContact> contacts = _database.GetCollection<CContact>();
            FilterDefinitionBuilder<CContact> f = Builders<CContact>.Filter;

            UpdateResult pushed = contacts.UpdateOne(
                f.Eq(c => c.Guid, guidContact) & f.Type(c => c.Customs, MongoDB.Bson.BsonType.Array),
                Builders<CContact>.Update.Push(c => c.Customs, custom));

            if (pushed.MatchedCount == 0)
            {
                contacts.UpdateOne(
                    f.Eq(c => c.Guid, guidContact),
                    Builders<CContact>.Update.Set(c => c.Customs, new System.Collections.Generic.List<CContactInfo> { custom }));
            }
        }
    }
}
