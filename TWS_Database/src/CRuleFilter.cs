using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CRuleFilter

    /// <summary>
    /// Filter of a rule: which person, number, list or phone type the rule applies to or excludes.
    /// </summary>
    [BsonIgnoreExtraElements]
    [Serializable]
    [DataContract]
    public class CRuleFilter
    {
        #region Private Members

        private ERuleSearchType _searchType;
        private ERuleFilterWhatType _whatType;
        private string _whatGuid;
        private string _guidPerson;
        private string _phoneNumber;
        private string _personPhoneType;

        #endregion
        #region Public Properties

        [DataMember]
        public ERuleSearchType SearchType { get { return _searchType; } set { _searchType = value; } }
        [DataMember]
        public ERuleFilterWhatType WhatType { get { return _whatType; } set { _whatType = value; } }
        [DataMember]
        public string WhatGuid { get { return _whatGuid; } set { _whatGuid = value; } }
        [DataMember]
        public string GuidPerson { get { return _guidPerson; } set { _guidPerson = value; } }
        [DataMember]
        public string PhoneNumber { get { return _phoneNumber; } set { _phoneNumber = value; } }
        [DataMember]
        public string PersonPhoneType { get { return _personPhoneType; } set { _personPhoneType = value; } }

        #endregion

        /// <summary>
        /// The person of GuidPerson, filled when the rules are loaded; not stored.
        /// </summary>
        [BsonIgnore]
        [field: NonSerialized]
        [DataMember]
        public CContact ContactFilter { get; set; }
    }

    #endregion
}
