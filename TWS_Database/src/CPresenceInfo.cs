using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CPresenceInfo

    /// <summary>
    /// Presence of a contact for an application (calendar, telephony, mobile...).
    /// </summary>
    [BsonIgnoreExtraElements]
    [Serializable]
    [DataContract]
    public class CPresenceInfo
    {
        #region Private Members

        private string _applicationGuid;
        private string _userPresenceGuid;
        private string _login;
        private EPresenceType _type;
        private string _status;
        private string _statusBusy;
        private string _summary;
        private DateTime _start;
        private DateTime _end;
        private bool _isPrivate;

        #endregion
        #region Public Properties

        [DataMember]
        public string ApplicationGuid { get { return _applicationGuid; } set { _applicationGuid = value; } }
        [DataMember]
        public string UserPresenceGuid { get { return _userPresenceGuid; } set { _userPresenceGuid = value; } }
        [DataMember]
        public string Login { get { return _login; } set { _login = value; } }
        [DataMember]
        public EPresenceType Type { get { return _type; } set { _type = value; } }
        [DataMember]
        public string Status { get { return _status; } set { _status = value; } }
        [DataMember]
        public string StatusBusy { get { return _statusBusy; } set { _statusBusy = value; } }
        [DataMember]
        public string Summary { get { return _summary; } set { _summary = value; } }
        [DataMember]
        public DateTime Start { get { return _start; } set { _start = value; } }
        [DataMember]
        public DateTime End { get { return _end; } set { _end = value; } }
        [DataMember]
        public bool IsPrivate { get { return _isPrivate; } set { _isPrivate = value; } }
        /// <summary>Kind of state this entry carries; the toolkit service looks for SipState.</summary>
        [DataMember]
        public StateInfoType EKeyvalueType { get; set; }
        /// <summary>St and Tc are read by the toolkit service's busy filtering of outgoing calls.</summary>
        [DataMember]
        public string St { get; set; }
        [DataMember]
        public int Tc { get; set; }

        #endregion
    }

    #endregion
}
