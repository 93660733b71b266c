using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CMiniPresence

    /// <summary>
    /// Presence of a user as returned by the toolkit: global value, label and type, with the presences it was computed from.
    /// </summary>
    [BsonIgnoreExtraElements]
    [DataContract]
    public class CMiniPresence
    {
        #region Private Members

        private string _username;
        private int _presenceValue;
        private string _presenceLabel;
        private EPresenceType _presenceType;
        private CMiniPresence[] _allPresences;

        #endregion
        #region Public Properties

        [DataMember]
        public string Username { get { return _username; } set { _username = value; } }
        [DataMember]
        public int PresenceValue { get { return _presenceValue; } set { _presenceValue = value; } }
        [DataMember]
        public string PresenceLabel { get { return _presenceLabel; } set { _presenceLabel = value; } }
        [DataMember]
        public EPresenceType PresenceType { get { return _presenceType; } set { _presenceType = value; } }
        [DataMember]
        public CMiniPresence[] AllPresences { get { return _allPresences; } set { _allPresences = value; } }

        #endregion

        /// <summary>
        /// StatusBusy value of an instant messaging presence that is available.
        /// </summary>
        public const string AVAILABLE = "Available";
    }

    #endregion
}
