using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    /// <summary>
    /// List of contacts made by a user, shown in the client.
    /// </summary>
    [DataContract]
    [BsonIgnoreExtraElements]
    [CTargetDatabase(ETwsDatabase.TWS_USER)]
    public class CContactsList
    {
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get; set; }
        [DataMember]
        public string OwnerGuid { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public int Position { get; set; }
        [DataMember]
        public string PublicIdentifier { get; set; }
        [DataMember]
        public string OwnerFirstname { get; set; }
        [DataMember]
        public string OwnerLastname { get; set; }
        [DataMember]
        public bool IsInCaller { get; set; }
    }
}
