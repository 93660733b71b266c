using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CUserInfos

    /// <summary>
    /// User part of a contact: login, culture, state and telephony settings.
    /// </summary>
    [BsonIgnoreExtraElements]
    [Serializable]
    [DataContract]
    public class CUserInfos
    {
        #region Private Members

        private string _username;
        private string _password;
        private string _voiceMailPassword;
        private string _culture;
        private bool _enabled;
        private string _ip;
        private bool _init;
        private string _cloudInfo;
        private string _guidOnExternalPbx;
        private string _activeProfileGuid;
        private EUserType _type;

        #endregion
        #region Public Properties

        [DataMember]
        public string Username { get { return _username; } set { _username = value; } }
        [DataMember]
        public string Password { get { return _password; } set { _password = value; } }
        [DataMember]
        public string VoiceMailPassword { get { return _voiceMailPassword; } set { _voiceMailPassword = value; } }
        [DataMember]
        public string Culture { get { return _culture; } set { _culture = value; } }
        [DataMember]
        public bool Enabled { get { return _enabled; } set { _enabled = value; } }
        [DataMember]
        public string Ip { get { return _ip; } set { _ip = value; } }
        [DataMember]
        public bool Init { get { return _init; } set { _init = value; } }
        [DataMember]
        public string CloudInfo { get { return _cloudInfo; } set { _cloudInfo = value; } }
        [DataMember]
        public string GuidOnExternalPbx { get { return _guidOnExternalPbx; } set { _guidOnExternalPbx = value; } }
        [DataMember]
        public string ActiveProfileGuid { get { return _activeProfileGuid; } set { _activeProfileGuid = value; } }
        [DataMember]
        public EUserType Type { get { return _type; } set { _type = value; } }

        #endregion
    }

    #endregion
}
