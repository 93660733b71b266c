using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    /// <summary>
    /// Right granted to a who (user, group, domain...) on a what (application, feature, directory...).
    /// </summary>
    [DataContract]
    [BsonIgnoreExtraElements]
    [CTargetDatabase(ETwsDatabase.TWS_ADMIN)]
    public class CAuthorization
    {
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get; set; }
        [DataMember]
        public string GuidWho { get; set; }
        [DataMember]
        public EGuidType GuidWhoType { get; set; }
        [DataMember]
        public string GuidWhoDomainGuid { get; set; }
        [DataMember]
        public string GuidWhat { get; set; }
        [DataMember]
        public EGuidType GuidWhatType { get; set; }
        [DataMember]
        public string GuidWhatDomainGuid { get; set; }
    }
}
