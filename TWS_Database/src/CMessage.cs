using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CMessage

    /// <summary>
    /// Chat message kept in a document: author, picture, time and text.
    /// </summary>
    [BsonIgnoreExtraElements]
    [Serializable]
    [DataContract]
    public class CMessage
    {
        #region Private Members

        private string _userGuid;
        private string _firstname;
        private string _lastname;
        private string _picture;
        private DateTime _dateTime;
        private string _message;

        #endregion
        #region Public Properties

        [DataMember]
        public string UserGuid { get { return _userGuid; } set { _userGuid = value; } }
        [DataMember]
        public string Firstname { get { return _firstname; } set { _firstname = value; } }
        [DataMember]
        public string Lastname { get { return _lastname; } set { _lastname = value; } }
        [DataMember]
        public string Picture { get { return _picture; } set { _picture = value; } }
        [DataMember]
        public DateTime DateTime { get { return _dateTime; } set { _dateTime = value; } }
        [DataMember]
        public string Message { get { return _message; } set { _message = value; } }

        #endregion
    }

    #endregion
}
