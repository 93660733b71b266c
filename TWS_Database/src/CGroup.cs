using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    /// <summary>
    /// Group of users of a domain.
    /// </summary>
    [DataContract]
    [BsonIgnoreExtraElements]
    [CTargetDatabase(ETwsDatabase.TWS_ADMIN)]
    public class CGroup
    {
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get; set; }
        [DataMember]
        public string DomainGuid { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public EGuidType WhatType { get; set; }
        [DataMember]
        public List<string> UsersGuids { get; set; }
    }
}
