using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CRule

    /// <summary>
    /// Forwarding or presence rule of a user: when it applies (dates, hours, days, presence, callers) and where it forwards.
    /// </summary>
    [BsonIgnoreExtraElements]
    [Serializable]
    [DataContract]
    [CTargetDatabase(ETwsDatabase.TWS_USER)]
    public class CRule
    {
        #region Private Members

        private string _guid;
        private string _userGuid;
        private string _domainGuid;
        private string _applicationGuid;
        private string _applicationShortName;
        private string _name;
        private string _label;
        private string _publicIdentifier;
        private ERuleType _ruleType;
        private ERuleActivationState _activationState;
        private ECallDirectionType _callDirection;
        private int _priority;
        private DateTime _lastTimeModified;
        private bool _isRangeDateFiltered;
        private bool _isDateFiltered;
        private DateTime _dateStart;
        private DateTime _dateEnd;
        private bool _isHourFiltered;
        private int _timeStart;
        private int _timeEnd;
        private bool _isDayFiltered;
        private List<ERuleDaysOfWeek> _days;
        private EPresenceType _instantType;
        private int _instantEnum;
        private bool _isContactFiltered;
        private bool _isMediaFiltered;
        private string _guidOfRuleParameter;
        private List<CRuleFilter> _filters;
        private List<CRuleFilter> _filtersCommon;
        private List<CRuleFilter> _ruleFiltersInclude;
        private List<CRuleFilter> _ruleFiltersExclude;
        private EForwardType _forwardType;
        private EForwardTypeShort _forwardTypeShort;
        private EForwardTypeOrigin _forwardTypeOrigin;
        private string _forwardNumber;
        private string _forwardPersonGuid;
        private string _forwardPhoneType;
        private bool _forwardToVoiceMail;
        private string _forwardMediaFileGuid;
        private List<CMiniData> _adminAuthorizations;

        #endregion
        #region Public Properties

        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get { return _guid; } set { _guid = value; } }
        [DataMember]
        public string UserGuid { get { return _userGuid; } set { _userGuid = value; } }
        [DataMember]
        public string DomainGuid { get { return _domainGuid; } set { _domainGuid = value; } }
        [DataMember]
        public string ApplicationGuid { get { return _applicationGuid; } set { _applicationGuid = value; } }
        [DataMember]
        public string ApplicationShortName { get { return _applicationShortName; } set { _applicationShortName = value; } }
        [DataMember]
        public string Name { get { return _name; } set { _name = value; } }
        [DataMember]
        public string Label { get { return _label; } set { _label = value; } }
        [DataMember]
        public string PublicIdentifier { get { return _publicIdentifier; } set { _publicIdentifier = value; } }
        [DataMember]
        public ERuleType RuleType { get { return _ruleType; } set { _ruleType = value; } }
        [DataMember]
        public ERuleActivationState ActivationState { get { return _activationState; } set { _activationState = value; } }
        [DataMember]
        public ECallDirectionType CallDirection { get { return _callDirection; } set { _callDirection = value; } }
        [DataMember]
        public int Priority { get { return _priority; } set { _priority = value; } }
        [DataMember]
        public DateTime LastTimeModified { get { return _lastTimeModified; } set { _lastTimeModified = value; } }
        [DataMember]
        public bool IsRangeDateFiltered { get { return _isRangeDateFiltered; } set { _isRangeDateFiltered = value; } }
        [DataMember]
        public bool IsDateFiltered { get { return _isDateFiltered; } set { _isDateFiltered = value; } }
        [DataMember]
        public DateTime DateStart { get { return _dateStart; } set { _dateStart = value; } }
        [DataMember]
        public DateTime DateEnd { get { return _dateEnd; } set { _dateEnd = value; } }
        [DataMember]
        public bool IsHourFiltered { get { return _isHourFiltered; } set { _isHourFiltered = value; } }
        [DataMember]
        public int TimeStart { get { return _timeStart; } set { _timeStart = value; } }
        [DataMember]
        public int TimeEnd { get { return _timeEnd; } set { _timeEnd = value; } }
        [DataMember]
        public bool IsDayFiltered { get { return _isDayFiltered; } set { _isDayFiltered = value; } }
        [DataMember]
        public List<ERuleDaysOfWeek> Days { get { return _days; } set { _days = value; } }
        [DataMember]
        public EPresenceType InstantType { get { return _instantType; } set { _instantType = value; } }
        [DataMember]
        public int InstantEnum { get { return _instantEnum; } set { _instantEnum = value; } }
        [DataMember]
        public bool IsContactFiltered { get { return _isContactFiltered; } set { _isContactFiltered = value; } }
        [DataMember]
        public bool IsMediaFiltered { get { return _isMediaFiltered; } set { _isMediaFiltered = value; } }
        [DataMember]
        public string GuidOfRuleParameter { get { return _guidOfRuleParameter; } set { _guidOfRuleParameter = value; } }
        [DataMember]
        public List<CRuleFilter> Filters { get { return _filters; } set { _filters = value; } }
        [DataMember]
        public List<CRuleFilter> FiltersCommon { get { return _filtersCommon; } set { _filtersCommon = value; } }
        [DataMember]
        public List<CRuleFilter> RuleFiltersInclude { get { return _ruleFiltersInclude; } set { _ruleFiltersInclude = value; } }
        [DataMember]
        public List<CRuleFilter> RuleFiltersExclude { get { return _ruleFiltersExclude; } set { _ruleFiltersExclude = value; } }
        [DataMember]
        public EForwardType ForwardType { get { return _forwardType; } set { _forwardType = value; } }
        [DataMember]
        public EForwardTypeShort ForwardTypeShort { get { return _forwardTypeShort; } set { _forwardTypeShort = value; } }
        [DataMember]
        public EForwardTypeOrigin ForwardTypeOrigin { get { return _forwardTypeOrigin; } set { _forwardTypeOrigin = value; } }
        [DataMember]
        public string ForwardNumber { get { return _forwardNumber; } set { _forwardNumber = value; } }
        [DataMember]
        public string ForwardPersonGuid { get { return _forwardPersonGuid; } set { _forwardPersonGuid = value; } }
        [DataMember]
        public string ForwardPhoneType { get { return _forwardPhoneType; } set { _forwardPhoneType = value; } }
        [DataMember]
        public bool ForwardToVoiceMail { get { return _forwardToVoiceMail; } set { _forwardToVoiceMail = value; } }
        [DataMember]
        public string ForwardMediaFileGuid { get { return _forwardMediaFileGuid; } set { _forwardMediaFileGuid = value; } }
        [DataMember]
        public List<CMiniData> AdminAuthorizations { get { return _adminAuthorizations; } set { _adminAuthorizations = value; } }

        #endregion

        #region Not stored

        // The contacts and media files filled in for display are not stored, and they stay behind
        // when a rule goes over .NET Remoting (field: NonSerialized): the script service passes
        // rules by value to the rules web service.

        /// <summary>Start time of today's hour range (TimeStart), filled when the rules are loaded.</summary>
        [BsonIgnore]
        [DataMember]
        public DateTime TimeStartDate { get; set; }
        /// <summary>End time of today's hour range (TimeEnd), filled when the rules are loaded.</summary>
        [BsonIgnore]
        [DataMember]
        public DateTime TimeEndDate { get; set; }
        /// <summary>The person of ForwardPersonGuid, filled when the rules are loaded.</summary>
        [BsonIgnore]
        [field: NonSerialized]
        [DataMember]
        public CContact ForwardPerson { get; set; }
        /// <summary>The media file of ForwardMediaFileGuid, filled when the rules are loaded.</summary>
        [BsonIgnore]
        [field: NonSerialized]
        [DataMember]
        public CMediaFile ForwardMediaFile { get; set; }
        /// <summary>The person of GuidOfRuleParameter for a contact-filtered rule, filled when the rules are loaded.</summary>
        [BsonIgnore]
        [field: NonSerialized]
        [DataMember]
        public CContact ContactOfRule { get; set; }
        /// <summary>The media file of GuidOfRuleParameter for a media-filtered rule, filled when the rules are loaded.</summary>
        [BsonIgnore]
        [field: NonSerialized]
        [DataMember]
        public CMediaFile MediaFileOfRule { get; set; }
        /// <summary>Set when the rule has to be saved.</summary>
        [BsonIgnore]
        [IgnoreDataMember]
        public bool ToBeSaved { get; set; }
        /// <summary>Set when the rule has to be deleted.</summary>
        [BsonIgnore]
        [IgnoreDataMember]
        public bool ToBeDeleted { get; set; }

        #endregion
        #region Events

        /// <summary>
        /// Raised by LaunchAuthorizationRuleEvent for a rule whose authorizations change (for
        /// example when it is deleted); whoever handles authorizations subscribes to it.
        /// </summary>
        public static event Action<CRule, ERuleEventType> AuthorizationRuleEvent;

        /// <summary>
        /// Raises AuthorizationRuleEvent for this rule.
        /// </summary>
        public void LaunchAuthorizationRuleEvent(ERuleEventType eventType)
        {
            Action<CRule, ERuleEventType> handler = AuthorizationRuleEvent;
            if (handler != null)
                handler(this, eventType);
        }

        #endregion
    }

    #endregion
}
