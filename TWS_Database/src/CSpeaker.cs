using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CSpeaker

    /// <summary>
    /// Party of a call: who it is (person, user, company, phone, picture), the kind of party, why it joined and when.
    /// </summary>
    [BsonIgnoreExtraElements]
    [Serializable]
    [DataContract]
    public class CSpeaker
    {
        #region Private Members

        private string _userGuid;
        private string _personGuid;
        private string _firstname;
        private string _lastname;
        private string _company;
        private string _phone;
        private string _picture;
        private ESpeakerType _type;
        private ESpeakerCause _cause;
        private DateTime _on;

        #endregion
        #region Public Properties

        [DataMember]
        public string UserGuid { get { return _userGuid; } set { _userGuid = value; } }
        [DataMember]
        public string PersonGuid { get { return _personGuid; } set { _personGuid = value; } }
        [DataMember]
        public string Firstname { get { return _firstname; } set { _firstname = value; } }
        [DataMember]
        public string Lastname { get { return _lastname; } set { _lastname = value; } }
        [DataMember]
        public string Company { get { return _company; } set { _company = value; } }
        [DataMember]
        public string Phone { get { return _phone; } set { _phone = value; } }
        [DataMember]
        public string Picture { get { return _picture; } set { _picture = value; } }
        [DataMember]
        public ESpeakerType Type { get { return _type; } set { _type = value; } }
        [DataMember]
        public ESpeakerCause Cause { get { return _cause; } set { _cause = value; } }
        [DataMember]
        public DateTime On { get { return _on; } set { _on = value; } }

        #endregion
    }

    #endregion
}
