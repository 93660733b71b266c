using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    /// <summary>
    /// Mail sent by an application of a domain: sender, subject and HTML template.
    /// </summary>
    [DataContract]
    [BsonIgnoreExtraElements]
    [CTargetDatabase(ETwsDatabase.TWS_ADMIN)]
    public class CEmailConfiguration
    {
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get; set; }
        [DataMember]
        public string DomainGuid { get; set; }
        [DataMember]
        public string ApplicationGuid { get; set; }
        [DataMember]
        public string From { get; set; }
        [DataMember]
        public string Subject { get; set; }
        [DataMember]
        public string BodyFileName { get; set; }
        [DataMember]
        public string WebRoot { get; set; }
        [DataMember]
        public string WebDirectory { get; set; }
    }
}
