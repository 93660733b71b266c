/*
 * Stores one reachability check as a MongoDB document: a Date and a Reachable flag under a Guid
 * id.
 */
using MongoDB.Bson.Serialization.Attributes;
using System;
using TWS_Constants;

namespace TWS_Database
{
    [CTargetDatabase(ETwsDatabase.technique)]
    [BsonIgnoreExtraElements]
    public class CCloudReachable
    {
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        public string Guid { get; set; }
        public DateTime Date { get; set; }
        public bool Reachable { get; set; }
    }


   
}
