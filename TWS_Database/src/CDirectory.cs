using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    /// <summary>
    /// Directory of a domain: the server contacts are read from (LDAP, database, file, PBX...),
    /// how to reach it, when to synchronise it, and Fields, the contact that maps its fields.
    /// </summary>
    [DataContract]
    [BsonIgnoreExtraElements]
    [CTargetDatabase(ETwsDatabase.TWS_ADMIN)]
    public class CDirectory
    {
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get; set; }
        [DataMember]
        public string DomainGuid { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public EDirectoryType Type { get; set; }
        [DataMember]
        public EDirectoryServerType ServerType { get; set; }
        [DataMember]
        public int Priority { get; set; }
        [DataMember]
        public string Host { get; set; }
        [DataMember]
        public int Port { get; set; }
        [DataMember]
        public string Domain { get; set; }
        [DataMember]
        public string Username { get; set; }
        [DataMember]
        public string Password { get; set; }
        [DataMember]
        public string Token { get; set; }
        [DataMember]
        public string ConnectionString { get; set; }
        [DataMember]
        public string Database { get; set; }
        [DataMember]
        public string Table { get; set; }
        [DataMember]
        public string Filter { get; set; }
        [DataMember]
        public int PageSize { get; set; }
        [DataMember]
        public int SizeLimit { get; set; }
        [DataMember]
        public bool Syncable { get; set; }
        [DataMember]
        public string SynchroTimes { get; set; }
        [DataMember]
        public int SynchroTimespan { get; set; }
        [DataMember]
        public bool UseDialingPlan { get; set; }
        [DataMember]
        public bool IsBroadSoftPerso { get; set; }
        [DataMember]
        public CContact Fields { get; set; }
    }
}
