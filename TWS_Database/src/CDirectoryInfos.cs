using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    /// <summary>
    /// Where a contact comes from: its directory, its key there and, for a personal contact, its owner.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CDirectoryInfos
    {
        [DataMember]
        public string DirectoryGuid { get; set; }
        [DataMember]
        public string DirectoryName { get; set; }
        [DataMember]
        public int Priority { get; set; }
        [DataMember]
        public string ExternalKey { get; set; }
        [DataMember]
        public string OwnerGuid { get; set; }
        [DataMember]
        public List<string> InternalKeys { get; set; }
        [DataMember]
        public List<string> Reverses { get; set; }

        /// <summary>
        /// Priority of the directory the contact comes from.
        /// </summary>
        [BsonIgnore]
        [IgnoreDataMember]
        [System.Xml.Serialization.XmlIgnore]
        public int DirectoryPriority { get { return Priority; } set { Priority = value; } }
    }
}
