using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CProfile

    /// <summary>
    /// Forwarding profile of a user and the rules it activates.
    /// </summary>
    [BsonIgnoreExtraElements]
    [Serializable]
    [DataContract]
    [CTargetDatabase(ETwsDatabase.TWS_USER)]
    public class CProfile
    {
        #region Private Members

        private string _guid;
        private string _userGuid;
        private string _name;
        private bool _isDefault;
        private string _answerNumber;
        private string _outNumber;
        private string _outSet;
        private List<string> _rulesGuids;
        private List<CRule> _rules;
        private List<CRule> _rulesDisabled;

        #endregion
        #region Public Properties

        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get { return _guid; } set { _guid = value; } }
        [DataMember]
        public string UserGuid { get { return _userGuid; } set { _userGuid = value; } }
        [DataMember]
        public string Name { get { return _name; } set { _name = value; } }
        [DataMember]
        public bool IsDefault { get { return _isDefault; } set { _isDefault = value; } }
        [DataMember]
        public string AnswerNumber { get { return _answerNumber; } set { _answerNumber = value; } }
        [DataMember]
        public string OutNumber { get { return _outNumber; } set { _outNumber = value; } }
        [DataMember]
        public string OutSet { get { return _outSet; } set { _outSet = value; } }
        [DataMember]
        public List<string> RulesGuids { get { return _rulesGuids; } set { _rulesGuids = value; } }
        [DataMember]
        public List<CRule> Rules { get { return _rules; } set { _rules = value; } }
        [DataMember]
        public List<CRule> RulesDisabled { get { return _rulesDisabled; } set { _rulesDisabled = value; } }

        #endregion
    }

    #endregion
}
