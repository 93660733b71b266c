/*
 * Pairs a cloud user Guid with a CContact. The contact field has no DataMember attribute, so
 * DataContract output carries only Guid, while MongoDB maps both public fields.
 */
using System;
using System.Runtime.Serialization;
using TWS_Constants;
using MongoDB.Bson.Serialization.Attributes;

namespace TWS_Database.Cloud
{
    [CTargetDatabase(ETwsDatabase.CloudManager)]
    [BsonIgnoreExtraElements]
    [DataContract]
    public class CCloudUser
    {
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid;
        public CContact contact;
    }
}
