/*
 * Describes a Start–End range tied to a domain through DomainGuid, stored in MongoDB and
 * DataContract-serialized. Start and End are plain strings, so this class performs no ordering or
 * overlap checks; Taken is a separate flag.
 */
using System;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region  CCloudSDARange

    [BsonIgnoreExtraElements]
    [DataContract]
    [CTargetDatabase(ETwsDatabase.technique)]
    public class CCloudSDARange
    {
        [DataMember]
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        public string Guid { get; set; }
        [DataMember]
        public string Start { get; set; }
        [DataMember]
        public string End { get; set; }
        [DataMember]
        public bool Taken { get; set; }
        [DataMember]
        public string DomainGuid { get; set; }
    }

    #endregion
}
