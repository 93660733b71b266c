/*
 * Records one cloud API call as a MongoDB document. It holds the API and method, the cloud user
 * and container, the time, and an untyped Data payload.
 */
using MongoDB.Bson.Serialization.Attributes;
using System;
using TWS_Constants;

namespace TWS_Database
{
    [CTargetDatabase(ETwsDatabase.technique)]
    [BsonIgnoreExtraElements]
    public class CCloudLog
    {
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        public string Guid { get; set; }
        public string Api { get; set; }
        public string ApiMethod { get; set; }
        public string CloudUserEmail { get; set; }
        public string CloudUserGuid { get; set; }
        public string ContainerGuid { get; set; }
        public DateTime When { get; set; }
        public object Data { get; set; }
    }
}
