using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    /// <summary>
    /// A5000 directory server of a domain.
    /// </summary>
    [DataContract]
    [BsonIgnoreExtraElements]
    [CTargetDatabase(ETwsDatabase.TWS_ADMIN)]
    public class CDirectoryServerA5000
    {
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get; set; }
        [DataMember]
        public string DomainGuid { get; set; }
        [DataMember]
        public string Ip { get; set; }
    }
}
