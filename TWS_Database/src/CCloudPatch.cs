/*
 * Tracks a named patch as a MongoDB document with an Apply flag and an ApplyDate. All four members
 * are also DataContract-serialized.
 */
using System;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    [DataContract]
    [CTargetDatabase(ETwsDatabase.technique)]
    [BsonIgnoreExtraElements]
    public class CCloudPatch
    {
        [DataMember]
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        public string Guid { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public bool Apply { get; set; }
        [DataMember]
        public DateTime ApplyDate { get; set; }
    }
}
