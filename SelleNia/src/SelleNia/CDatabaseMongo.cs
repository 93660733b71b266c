using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using MongoDB.Bson;
using MongoDB.Bson.IO;
using MongoDB.Bson.Serialization;
using MongoDB.Bson.Serialization.Conventions;
using MongoDB.Bson.Serialization.Serializers;
using MongoDB.Driver;
using TWS_Constants;
using TWS_Database;
using TWS_Interfaces;

namespace SelleNia
{
    /// <summary>
    /// The data store on MongoDB: one collection per record class (named after the class), in the
    /// database that the class's CTargetDatabase attribute names.
    /// </summary>
    public class CDatabaseMongo : IDatabase
    {
        #region Constants

        /// <summary>AppSettings key of the connection string, used when none is given.</summary>
        public const string CONNECTION_STRING_KEY = "DatabaseConnectionString";

        /// <summary>Server used when neither the context nor the configuration names one.</summary>
        public const string DEFAULT_CONNECTION_STRING = "mongodb://127.0.0.1:27017";

        /// <summary>Database of the record classes that carry no CTargetDatabase attribute.</summary>
        private const ETwsDatabase DEFAULT_DATABASE = ETwsDatabase.TWS_ADMIN;

        private const int DEFAULT_BATCH_SIZE = 10000;

        #endregion

        #region Attributes

        private static readonly object _registrationLock = new object();
        private static bool _registered;

        // Field names some callers use for a field stored under another path, per record class.
        private static readonly Dictionary<Type, Dictionary<string, string>> _fieldAliases =
            new Dictionary<Type, Dictionary<string, string>>
            {
                { typeof(CContact), new Dictionary<string, string> { { "GuidDirectory", "DirectoryInfos.DirectoryGuid" } } }
            };

        private readonly ConcurrentDictionary<Type, object> _collections = new ConcurrentDictionary<Type, object>();
        private MongoClient _client;
        private IQueriesContacts _queriesContacts;

        #endregion

        #region Properties

        /// <summary>Connection string in use, after Initialize.</summary>
        public string ConnectionString { get; private set; }

        public IQueriesContacts QueriesContacts
        {
            get
            {
                if (_queriesContacts == null) _queriesContacts = new CQueriesContactsMongo(this);
                return _queriesContacts;
            }
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Opens the client. An empty connection string falls back to the AppSettings entry
        /// DatabaseConnectionString, then to the local server.
        /// </summary>
        public void Initialize(string connectionString)
        {
            RegisterConventions();

            if (string.IsNullOrWhiteSpace(connectionString))
                connectionString = ConfigurationManager.AppSettings[CONNECTION_STRING_KEY];
            if (string.IsNullOrWhiteSpace(connectionString))
                connectionString = DEFAULT_CONNECTION_STRING;

            ConnectionString = connectionString;
            _client = new MongoClient(connectionString);
            _collections.Clear();
        }

        /// <summary>
        /// Records keep loading when the stored documents hold fields the classes no longer have;
        /// dates come back as local times, as the callers compare them with DateTime.Now.
        /// </summary>
        private static void RegisterConventions()
        {
            lock (_registrationLock)
            {
                if (_registered) return;

                ConventionPack pack = new ConventionPack { new IgnoreExtraElementsConvention(true) };
                ConventionRegistry.Register("TWS_IgnoreExtraElements", pack, t => true);

                TryRegisterSerializer(typeof(DateTime), new DateTimeSerializer(DateTimeKind.Local));
                TryRegisterSerializer(typeof(Guid), new GuidSerializer(GuidRepresentation.Standard));

                _registered = true;
            }
        }

        private static void TryRegisterSerializer(Type type, IBsonSerializer serializer)
        {
            try
            {
                BsonSerializer.RegisterSerializer(type, serializer);
            }
            catch (BsonSerializationException)
            {
                // Already registered by the process: the existing serializer stays.
            }
        }

        #endregion

        #region Collections

        /// <summary>Name of the database of a record class, from its CTargetDatabase attribute.</summary>
        public static string GetDatabaseName(Type type)
        {
            CTargetDatabaseAttribute target = type.GetCustomAttribute<CTargetDatabaseAttribute>(true);
            return (target != null ? target.Database : DEFAULT_DATABASE).ToString();
        }

        /// <summary>Collection of a record class: named after the class, in its database.</summary>
        public IMongoCollection<T> GetCollection<T>()
        {
            if (_client == null) Initialize(null);

            return (IMongoCollection<T>)_collections.GetOrAdd(typeof(T), t =>
                _client.GetDatabase(GetDatabaseName(t)).GetCollection<T>(t.Name));
        }

        #endregion

        #region Queries

        public IQueryable<T> Queryable<T>()
        {
            return GetCollection<T>().AsQueryable();
        }

        #endregion

        #region Save / Update

        /// <summary>
        /// Inserts the record or replaces the stored one of the same Guid; a record without Guid
        /// gets a new one first. WasNew tells whether the record was inserted.
        /// </summary>
        public CResult<T> Save<T>(T item)
        {
            CResult<T> result = new CResult<T>();
            try
            {
                if (item == null) throw new ArgumentNullException("item");

                object id = GetOrCreateId(item);
                ReplaceOneResult replace = GetCollection<T>().ReplaceOne(IdFilter<T>(id), item, new ReplaceOptions { IsUpsert = true });

                result.Result = item;
                result.WasNew = replace.UpsertedId != null;
                result.AffectedDocuments = 1;
                result.Ok = true;
            }
            catch (Exception ex)
            {
                result.Result = item;
                result.Ok = false;
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>Replaces the stored record of the same Guid; fails when there is none.</summary>
        public CResult<T> Update<T>(T item)
        {
            CResult<T> result = new CResult<T>();
            try
            {
                if (item == null) throw new ArgumentNullException("item");

                object id = GetId(item);
                ReplaceOneResult replace = GetCollection<T>().ReplaceOne(IdFilter<T>(id), item);

                result.Result = item;
                result.AffectedDocuments = replace.IsModifiedCountAvailable ? replace.ModifiedCount : replace.MatchedCount;
                result.Ok = replace.MatchedCount > 0;
                if (!result.Ok) result.ErrorMessage = typeof(T).Name + " " + id + " not found.";
            }
            catch (Exception ex)
            {
                result.Result = item;
                result.Ok = false;
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>Sets one field (dotted path) of the record of the given Guid.</summary>
        public CResult Update<T>(string guid, string fieldPath, object value)
        {
            CResult result = new CResult();
            try
            {
                BsonDocument update = new BsonDocument("$set", new BsonDocument(ResolveField<T>(fieldPath), ToBsonValue(value)));
                UpdateResult updated = GetCollection<T>().UpdateOne(IdFilter<T>(guid), new BsonDocumentUpdateDefinition<T>(update));

                result.AffectedDocuments = updated.IsModifiedCountAvailable ? updated.ModifiedCount : updated.MatchedCount;
                result.Ok = updated.MatchedCount > 0;
                if (!result.Ok) result.ErrorMessage = typeof(T).Name + " " + guid + " not found.";
            }
            catch (Exception ex)
            {
                result.Ok = false;
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        #endregion

        #region Delete

        public CResult Delete<T>(T item)
        {
            CResult result = new CResult();
            try
            {
                if (item == null) throw new ArgumentNullException("item");
                result = DeleteWhere(IdFilter<T>(GetId(item)));
            }
            catch (Exception ex)
            {
                result.Ok = false;
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        public CResult Delete<T>(string guid)
        {
            return DeleteWhere(IdFilter<T>(guid));
        }

        public CResult Delete<T>(IEnumerable<string> guids, int batchSize = DEFAULT_BATCH_SIZE)
        {
            return DeleteIn<T>("_id", guids, batchSize);
        }

        public CResult Delete<T>(string fieldName, IEnumerable<string> values, int batchSize = DEFAULT_BATCH_SIZE)
        {
            return DeleteIn<T>(ResolveField<T>(fieldName), values, batchSize);
        }

        /// <summary>Deletes, batch by batch, the records whose field has one of the values.</summary>
        private CResult DeleteIn<T>(string field, IEnumerable<string> values, int batchSize)
        {
            CResult result = new CResult(true);
            try
            {
                List<string> all = values == null ? new List<string>() : values.Where(v => v != null).Distinct().ToList();
                if (batchSize <= 0) batchSize = DEFAULT_BATCH_SIZE;

                for (int start = 0; start < all.Count; start += batchSize)
                {
                    List<string> batch = all.GetRange(start, Math.Min(batchSize, all.Count - start));
                    DeleteResult deleted = GetCollection<T>().DeleteMany(Builders<T>.Filter.In(field, batch));
                    result.AffectedDocuments += deleted.IsAcknowledged ? deleted.DeletedCount : 0;
                }
            }
            catch (Exception ex)
            {
                result.Ok = false;
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        private CResult DeleteWhere<T>(FilterDefinition<T> filter)
        {
            CResult result = new CResult();
            try
            {
                DeleteResult deleted = GetCollection<T>().DeleteMany(filter);
                result.AffectedDocuments = deleted.IsAcknowledged ? deleted.DeletedCount : 0;
                result.Ok = true;
            }
            catch (Exception ex)
            {
                result.Ok = false;
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        #endregion

        #region Contacts and documents

        /// <summary>Enables or disables every user of the domain.</summary>
        public void SetEnableUsersByDomain(string guidDomain, bool enable)
        {
            GetCollection<CContact>().UpdateMany(
                c => c.DomainGuid == guidDomain && c.IsUser && c.UserInfos != null,
                Builders<CContact>.Update.Set(c => c.UserInfos.Enabled, enable));
        }

        /// <summary>
        /// Removes the TWS connection presences of every contact: nobody is connected to an event
        /// server that is starting.
        /// </summary>
        public CResult SetAllContactsOffline()
        {
            CResult result = new CResult();
            try
            {
                UpdateResult updated = GetCollection<CContact>().UpdateMany(
                    Builders<CContact>.Filter.ElemMatch(c => c.Presences, p => p.Type == EPresenceType.TWS),
                    Builders<CContact>.Update.PullFilter(c => c.Presences, p => p.Type == EPresenceType.TWS));

                result.AffectedDocuments = updated.IsModifiedCountAvailable ? updated.ModifiedCount : updated.MatchedCount;
                result.Ok = true;
            }
            catch (Exception ex)
            {
                result.Ok = false;
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Guid of the newest open chat document whose access list holds every given person, or
        /// null.
        /// </summary>
        public string GetCurrentConversationIdByPersonGuids(string[] personGuids)
        {
            if (personGuids == null || personGuids.Length == 0) return null;

            FilterDefinitionBuilder<CDocument> f = Builders<CDocument>.Filter;
            FilterDefinition<CDocument> filter = f.Eq(d => d.ActionType, EActionType.CHAT)
                & f.Eq(d => d.IsOpen, true)
                & f.All(d => d.Acls, personGuids.Where(p => !string.IsNullOrEmpty(p)).Distinct());

            return GetCollection<CDocument>().Find(filter)
                .SortByDescending(d => d.CreateOn)
                .Limit(1)
                .Project(d => d.Guid)
                .FirstOrDefault();
        }

        /// <summary>
        /// Newest documents of the action type that one of the access lists opens and that the user
        /// (or the person) is not denied. A Phone document is one that carries a phone number;
        /// onlyUnread keeps the documents still open.
        /// </summary>
        public List<CDocument> GetMyDocumentsByTypeWithAcls(string guidUser, string guidPerson, string[] acls, int documentType, int maxCount, EActionType actionType, bool onlyUnread)
        {
            FilterDefinitionBuilder<CDocument> f = Builders<CDocument>.Filter;
            List<string> allowed = (acls ?? new string[0]).Where(a => !string.IsNullOrEmpty(a)).Distinct().ToList();
            List<string> self = new[] { guidUser, guidPerson }.Where(a => !string.IsNullOrEmpty(a)).Distinct().ToList();

            FilterDefinition<CDocument> filter = f.Eq(d => d.ActionType, actionType) & f.AnyIn(d => d.Acls, allowed);
            if (self.Count > 0)
                filter &= f.Not(f.AnyIn(d => d.AclsDeny, self));
            if (documentType == (int)EDocumentType.Phone)
                filter &= f.Nin(d => d.ToPhone, new string[] { null, string.Empty });
            if (onlyUnread)
                filter &= f.Eq(d => d.IsOpen, true);

            IFindFluent<CDocument, CDocument> find = GetCollection<CDocument>().Find(filter).SortByDescending(d => d.CreateOn);
            if (maxCount > 0) find = find.Limit(maxCount);
            return find.ToList();
        }

        #endregion

        #region Helpers

        /// <summary>Filter on the id (the record's Guid).</summary>
        internal static FilterDefinition<T> IdFilter<T>(object id)
        {
            return Builders<T>.Filter.Eq("_id", id);
        }

        private static BsonMemberMap IdMemberMap(Type type)
        {
            BsonClassMap classMap = BsonClassMap.LookupClassMap(type);
            BsonMemberMap idMap = classMap.IdMemberMap;
            if (idMap == null) throw new InvalidOperationException(type.Name + " has no id member.");
            return idMap;
        }

        private static object GetId<T>(T item)
        {
            return IdMemberMap(item.GetType()).Getter(item);
        }

        /// <summary>Id of the record; an empty id is first replaced by a new one.</summary>
        private static object GetOrCreateId<T>(T item)
        {
            BsonMemberMap idMap = IdMemberMap(item.GetType());
            object id = idMap.Getter(item);
            IIdGenerator generator = idMap.IdGenerator ?? (idMap.MemberType == typeof(string) ? (IIdGenerator)CGuidGenerator.Instance : null);

            if (generator != null && generator.IsEmpty(id))
            {
                id = generator.GenerateId(null, item);
                idMap.Setter(item, id);
            }
            return id;
        }

        /// <summary>Stored path of a field name, through the aliases of the record class.</summary>
        private static string ResolveField<T>(string fieldName)
        {
            Dictionary<string, string> aliases;
            string path;
            if (fieldName != null && _fieldAliases.TryGetValue(typeof(T), out aliases) && aliases.TryGetValue(fieldName, out path))
                return path;
            return fieldName;
        }

        /// <summary>A value as the record class's serializers would store it.</summary>
        private static BsonValue ToBsonValue(object value)
        {
            if (value == null) return BsonNull.Value;

            BsonDocument holder = new BsonDocument();
            using (BsonDocumentWriter writer = new BsonDocumentWriter(holder))
            {
                writer.WriteStartDocument();
                writer.WriteName("v");
                BsonSerializer.Serialize(writer, value.GetType(), value);
                writer.WriteEndDocument();
            }
            return holder["v"];
        }

        #endregion
    }
}
