using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    /// <summary>
    /// Rule of a dialing plan: a number matching Pattern is rewritten as Value.
    /// </summary>
    [DataContract]
    public class CDialingPlanRule
    {
        [DataMember]
        public string Guid { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public int Priority { get; set; }
        [DataMember]
        public string Pattern { get; set; }
        [DataMember]
        public string Value { get; set; }
        [DataMember]
        public EDialingPlanRuleDirection Direction { get; set; }
        [DataMember]
        public EDialingPlanRuleType Type { get; set; }
    }
}
