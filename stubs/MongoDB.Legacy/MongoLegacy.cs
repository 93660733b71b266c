// Stand-in for the legacy MongoDB C# driver 1.x API (MongoServer.Create, MongoDatabase, MongoCollection,
// SafeMode, MongoCredentials, the query builder Query and MongoCursor), which is not served. Only the
// members the code calls are here; they hand the work on to the served MongoDB.Driver 2.30.0.
using System;
using System.Collections;
using System.Collections.Generic;
using MongoDB.Bson;

namespace MongoDB.Driver
{
    /// <summary>Write concern of the 1.x driver; kept for the calls only.</summary>
    public class SafeMode
    {
        public static readonly SafeMode True = new SafeMode();
    }

    /// <summary>User and password of the 1.x driver; admin: authenticate against the admin database.</summary>
    public class MongoCredentials
    {
        public MongoCredentials(string username, string password, bool admin)
        {
            Username = username;
            Password = password;
            Admin = admin;
        }

        public string Username { get; private set; }
        public string Password { get; private set; }
        public bool Admin { get; private set; }
    }

    public class MongoServerSettings
    {
        public MongoServerAddress Server { get; set; }
        public SafeMode SafeMode { get; set; }
        public MongoCredentials DefaultCredentials { get; set; }
    }

    /// <summary>The server: a MongoClient of the 2.x driver (no credential when the user name is empty).</summary>
    public class MongoServer
    {
        private readonly MongoClient _client;

        private MongoServer(MongoClient client)
        {
            _client = client;
        }

        public static MongoServer Create(MongoServerSettings settings)
        {
            var clientSettings = new MongoClientSettings { Server = settings.Server };
            MongoCredentials credentials = settings.DefaultCredentials;
            if (credentials != null && !string.IsNullOrEmpty(credentials.Username))
            {
                clientSettings.Credential = MongoCredential.CreateCredential(credentials.Admin ? "admin" : null, credentials.Username, credentials.Password);
            }
            return new MongoServer(new MongoClient(clientSettings));
        }

        public MongoDatabase GetDatabase(string name)
        {
            return new MongoDatabase(_client.GetDatabase(name));
        }
    }

    public class MongoDatabase
    {
        private readonly IMongoDatabase _database;

        internal MongoDatabase(IMongoDatabase database)
        {
            _database = database;
        }

        public MongoCollection<T> GetCollection<T>(string name, SafeMode safeMode)
        {
            return new MongoCollection<T>(_database.GetCollection<T>(name));
        }
    }

    public class MongoCollection<T>
    {
        private readonly IMongoCollection<T> _collection;

        internal MongoCollection(IMongoCollection<T> collection)
        {
            _collection = collection;
        }

        public MongoCursor<T> Find(IMongoQuery query)
        {
            return new MongoCursor<T>(_collection, query.ToBsonDocument());
        }
    }

    /// <summary>Result of a find; the query runs when it is enumerated.</summary>
    public class MongoCursor<T> : IEnumerable<T>
    {
        private readonly IMongoCollection<T> _collection;
        private readonly BsonDocument _filter;
        private int _limit;

        internal MongoCursor(IMongoCollection<T> collection, BsonDocument filter)
        {
            _collection = collection;
            _filter = filter;
        }

        public MongoCursor<T> SetLimit(int limit)
        {
            _limit = limit;
            return this;
        }

        public IEnumerator<T> GetEnumerator()
        {
            IFindFluent<T, T> find = _collection.Find(new BsonDocumentFilterDefinition<T>(_filter));
            if (_limit > 0)
            {
                find = find.Limit(_limit);
            }
            return find.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>A query of the 1.x driver: a filter document.</summary>
    public interface IMongoQuery
    {
        BsonDocument ToBsonDocument();
    }

    public class QueryDocument : IMongoQuery
    {
        private readonly BsonDocument _document;

        public QueryDocument() : this(new BsonDocument())
        {
        }

        internal QueryDocument(BsonDocument document)
        {
            _document = document;
        }

        public BsonDocument ToBsonDocument()
        {
            return _document;
        }
    }
}

namespace MongoDB.Driver.Builders
{
    /// <summary>Query builder of the 1.x driver.</summary>
    public static class Query
    {
        public static IMongoQuery EQ(string name, BsonValue value)
        {
            return new QueryDocument(new BsonDocument(name, value));
        }

        public static IMongoQuery In(string name, IEnumerable<BsonValue> values)
        {
            return new QueryDocument(new BsonDocument(name, new BsonDocument("$in", new BsonArray(values))));
        }

        public static IMongoQuery Matches(string name, BsonRegularExpression regex)
        {
            return new QueryDocument(new BsonDocument(name, regex));
        }

        public static IMongoQuery And(params IMongoQuery[] queries)
        {
            return new QueryDocument(new BsonDocument("$and", new BsonArray(Array.ConvertAll(queries, q => (BsonValue)q.ToBsonDocument()))));
        }

        public static IMongoQuery Or(params IMongoQuery[] queries)
        {
            return new QueryDocument(new BsonDocument("$or", new BsonArray(Array.ConvertAll(queries, q => (BsonValue)q.ToBsonDocument()))));
        }
    }
}
