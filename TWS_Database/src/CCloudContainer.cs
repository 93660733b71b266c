/*
 * Describes a cloud container as a MongoDB document that is also DataContract-serialized. It links
 * a name, a TWS server and a creation date to the companies and domains it groups, which are
 * referenced by their Guid strings.
 */
using System;
using System.Runtime.Serialization;
using TWS_Constants;
using MongoDB.Bson.Serialization.Attributes;

namespace TWS_Database
{
    [DataContract]
    [BsonIgnoreExtraElements]
    [CTargetDatabase(ETwsDatabase.technique)]
    public class CCloudContainer
    {
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string TwsServer { get; set; }
        [DataMember]
        public string[] CompaniesGuids { get; set; }
        [DataMember]
        public string[] DomainsGuids { get; set; }
        [DataMember]
        public DateTime CreateOn { get; set; }
    }
}
