using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CTargetedParameter

    /// <summary>
    /// Value of a parameter for a target (domain, group or user).
    /// </summary>
    [BsonIgnoreExtraElements]
    [DataContract]
    [CTargetDatabase(ETwsDatabase.TWS_ADMIN)]
    public class CTargetedParameter
    {
        #region Private Members

        private string _guid;
        private string _parameterGuid;
        private string _domainGuid;
        private string _guidWho;
        private EGuidType _guidWhoType;
        private string _value;

        #endregion
        #region Public Properties

        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get { return _guid; } set { _guid = value; } }
        [DataMember]
        public string ParameterGuid { get { return _parameterGuid; } set { _parameterGuid = value; } }
        [DataMember]
        public string DomainGuid { get { return _domainGuid; } set { _domainGuid = value; } }
        [DataMember]
        public string GuidWho { get { return _guidWho; } set { _guidWho = value; } }
        [DataMember]
        public EGuidType GuidWhoType { get { return _guidWhoType; } set { _guidWhoType = value; } }
        [DataMember]
        public string Value { get { return _value; } set { _value = value; } }

        #endregion

        /// <summary>
        /// Label of the target GuidWho, filled when the values are listed; not stored.
        /// </summary>
        [BsonIgnore]
        [DataMember]
        public string GuidWhoLabel { get; set; }
    }

    #endregion
}
