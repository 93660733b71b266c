using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CUserProfile

    /// <summary>
    /// Everything a client needs at login: the user, parameters, contacts lists, people, profiles, phone queues and presences.
    /// </summary>
    [BsonIgnoreExtraElements]
    [DataContract]
    public class CUserProfile
    {
        #region Private Members

        private CContact _user;
        private CMiniParameter[] _parameters;
        private CContactsList[] _contactsLists;
        private CContact[] _people;
        private CProfile[] _profiles;
        private CPhoneQueue[] _phoneQueues;
        private string[] _collaborationGuids;
        private EPbxType _pbxType;
        private string[] _authorizedApplications;
        private CUserPresence[] _userPresences;

        #endregion
        #region Public Properties

        [DataMember]
        public CContact User { get { return _user; } set { _user = value; } }
        [DataMember]
        public CMiniParameter[] Parameters { get { return _parameters; } set { _parameters = value; } }
        [DataMember]
        public CContactsList[] ContactsLists { get { return _contactsLists; } set { _contactsLists = value; } }
        [DataMember]
        public CContact[] People { get { return _people; } set { _people = value; } }
        [DataMember]
        public CProfile[] Profiles { get { return _profiles; } set { _profiles = value; } }
        [DataMember]
        public CPhoneQueue[] PhoneQueues { get { return _phoneQueues; } set { _phoneQueues = value; } }
        [DataMember]
        public string[] CollaborationGuids { get { return _collaborationGuids; } set { _collaborationGuids = value; } }
        [DataMember]
        public EPbxType PbxType { get { return _pbxType; } set { _pbxType = value; } }
        [DataMember]
        public string[] AuthorizedApplications { get { return _authorizedApplications; } set { _authorizedApplications = value; } }
        [DataMember]
        public CUserPresence[] UserPresences { get { return _userPresences; } set { _userPresences = value; } }

        #endregion
    }

    #endregion
}
