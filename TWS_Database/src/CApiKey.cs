/*
 * Holds an API key record stored in MongoDB and exchanged through DataContract serialization. Guid
 * through CountRequest are persisted, while validation, server and request-context members are
 * kept out of storage. Callers set ErrorMessage to mark the key as failed; IsValid reads that
 * state, and ThrowIfError turns it into a CTwsException.
 */
using MongoDB.Bson.Serialization.Attributes;
using System;
using System.Runtime.Serialization;
using TWS_Constants;

namespace TWS_Database
{
    [DataContract]
    [CTargetDatabase(ETwsDatabase.technique)]
    [BsonIgnoreExtraElements]
    public class CApiKey
    {
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get; set; }
        [DataMember]
        public DateTime CreatedAt { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public string Key { get; set; }
        [DataMember]
        public string CompanyGuid { get; set; }
        [DataMember]
        public string AdminUserGuid { get; set; }
        [DataMember]
        public int CountRequest { get; set; }
        [BsonIgnore]
        [DataMember]
        public bool IsValid { get { return string.IsNullOrWhiteSpace(ErrorMessage); } set { } }
        [BsonIgnore]
        [DataMember]
        public string ErrorMessage { get; set; }
        [BsonIgnore]
        [DataMember]
        public string ServerName { get; set; }
        /// <summary>
        /// App, Type, Scope and TimeReference are neither stored nor serialized, so they exist only
        /// in memory.
        /// </summary>
        [BsonIgnore]
        [IgnoreDataMember]
        public string App { get; set; }
        [IgnoreDataMember]
        [BsonIgnore]
        public EApiKeyType Type { get; set; }
        [IgnoreDataMember]
        [BsonIgnore]
        public EApiKeyScope Scope { get; set; }
        [BsonIgnore]
        [IgnoreDataMember]
        public DateTime TimeReference { get; set; }


        public void ThrowIfError()
        {
            if (!string.IsNullOrEmpty(ErrorMessage))
                throw new CTwsException(ErrorMessage);
        }
    }


}
