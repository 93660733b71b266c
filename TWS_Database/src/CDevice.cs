using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    /// <summary>
    /// Phone or media device of a domain, monitored through a PBX link or registered as a SIP account.
    /// </summary>
    [Serializable]
    [DataContract]
    [BsonIgnoreExtraElements]
    [CTargetDatabase(ETwsDatabase.TWS_ADMIN)]
    public class CDevice
    {
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get; set; }
        [DataMember]
        public string DomainGuid { get; set; }
        [DataMember]
        public string Number { get; set; }
        [DataMember]
        public string Pass { get; set; }
        [DataMember]
        public EDeviceType Type { get; set; }
        [DataMember]
        public EProtocol Protocole { get; set; }
        [DataMember]
        public EMediaProtocol MediaProtocole { get; set; }
        [DataMember]
        public string PbxLinkGuid { get; set; }
        [DataMember]
        public string PbxDomain { get; set; }
        [DataMember]
        public string Ip { get; set; }
        [DataMember]
        public int Cco { get; set; }
        [DataMember]
        public EGuidType Parent { get; set; }
        [DataMember]
        public string GuidDevice { get; set; }
        [DataMember]
        public bool IsOneNumber { get; set; }
        [DataMember]
        public string AdminUsername { get; set; }
        [DataMember]
        public string AdminPassword { get; set; }
        [DataMember]
        public CSipConfiguration SipConfiguration { get; set; }
    }
}
