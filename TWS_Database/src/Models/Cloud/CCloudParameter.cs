/*
 * Holds one named setting with its current and default values, an app short name, a category and a
 * type, all as strings. Unlike the other documents here, Guid has neither a BsonId attribute nor a
 * generator.
 */
using MongoDB.Bson.Serialization.Attributes;
using System;
using System.Runtime.Serialization;
using TWS_Constants;

namespace TWS_Database.Models.Cloud
{
    [CTargetDatabase(ETwsDatabase.technique)]
    [BsonIgnoreExtraElements]
    [DataContract]
    public class CCloudParameter
    {
        [DataMember]
        public string Guid { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Value { get; set; }
        [DataMember]
        public string DefaultValue { get; set; }
        [DataMember]
        public string AppShortName { get; set; }
        [DataMember]
        public string Category { get; set; }
        [DataMember]
        public string Type { get; set; }

    }
}
