using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    /// <summary>
    /// Group of media devices (bots) that serve one application in a domain.
    /// </summary>
    [DataContract]
    [BsonIgnoreExtraElements]
    [CTargetDatabase(ETwsDatabase.TWS_ADMIN)]
    public class CBotsGroup
    {
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get; set; }
        [DataMember]
        public string DomainGuid { get; set; }
        [DataMember]
        public string ApplicationGuid { get; set; }
        [DataMember]
        public ECodec Codec { get; set; }
        [DataMember]
        public List<CDevice> Devices { get; set; } = new List<CDevice>();
    }
}
