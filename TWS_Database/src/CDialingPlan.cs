using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    /// <summary>
    /// Dialing plan of a domain: prefixes, internal numbers length and the rules that turn
    /// numbers into dialable ones.
    /// </summary>
    [DataContract]
    [BsonIgnoreExtraElements]
    [CTargetDatabase(ETwsDatabase.TWS_ADMIN)]
    public class CDialingPlan
    {
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get; set; }
        [DataMember]
        public string DomainGuid { get; set; }
        [DataMember]
        public string GuidPbxLink { get; set; }
        [DataMember]
        public int InternalLength { get; set; }
        [DataMember]
        public string InternalPattern { get; set; }
        [DataMember]
        public int InternalReverseLength { get; set; }
        [DataMember]
        public string InternationalPrefix { get; set; }
        [DataMember]
        public string LocalCountryPrefix { get; set; }
        [DataMember]
        public string ExternalPrefix { get; set; }
        [DataMember]
        public string Add { get; set; }
        [DataMember]
        public string Remove { get; set; }
        [DataMember]
        public List<CDialingPlanRule> DialingPlanRules { get; set; }
    }
}
