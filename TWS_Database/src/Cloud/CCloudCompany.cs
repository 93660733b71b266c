/*
 * Represents a cloud company document tagged with ETwsDatabase.CloudManager. It holds contact
 * names, a password, server names, edition, option, dates, an active flag and its TWS domain list
 * as public fields. Only Email goes through a property, and that property lowercases every
 * assignment, including values set while reading from storage or deserializing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using TWS_Constants;
using MongoDB.Bson.Serialization.Attributes;

namespace TWS_Database.Cloud
{
    [CTargetDatabase(ETwsDatabase.CloudManager)]
    [BsonIgnoreExtraElements]
    [DataContract]
    public class CCloudCompany
    {
        #region Private members

        private string _email;

        #endregion
        #region Public members

        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid;
        [DataMember]
        public List<string> TwsDomains;
        [DataMember]
        public string Name;
        [DataMember]
        public string Country;
        [DataMember]
        public string Lastname;
        [DataMember]
        public string Firstname;
        [DataMember]
        public string Password;
        [DataMember]
        public string KamailioServer;
        [DataMember]
        public string TwsServer;
        [DataMember]
        public string CloudEdition;
        [DataMember]
        public string CloudOption;
        /// <summary>
        /// Because EmitDefaultValue is false, a CreatedOn or EndOn still at DateTime.MinValue is
        /// left out of DataContract output. Because IsRequired is false, incoming data may omit
        /// either field.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public DateTime CreatedOn;
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public DateTime EndOn;
        [DataMember]
        public bool isActive;
        /// <summary>
        /// Stored lowercased so comparisons ignore case. Assigning null stores
        /// null.
        /// </summary>
        [DataMember]
        public string Email { get { return _email; } set { _email = value == null ? null : value.ToLower(); } }

        #endregion
    }
}
