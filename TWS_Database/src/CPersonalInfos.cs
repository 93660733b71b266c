using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CPersonalInfos

    /// <summary>
    /// Personal information of the current user on a contact, embedded in the contact sent to the client.
    /// </summary>
    [BsonIgnoreExtraElements]
    [Serializable]
    [DataContract]
    public class CPersonalInfos
    {
        #region Private Members

        private string _fullName;
        private string _displayName;
        private string _defaultPhone;
        private List<string> _contactsListsGuids;

        #endregion
        #region Public Properties

        [DataMember]
        public string FullName { get { return _fullName; } set { _fullName = value; } }
        [DataMember]
        public string DisplayName { get { return _displayName; } set { _displayName = value; } }
        [DataMember]
        public string DefaultPhone { get { return _defaultPhone; } set { _defaultPhone = value; } }
        [DataMember]
        public List<string> ContactsListsGuids { get { return _contactsListsGuids; } set { _contactsListsGuids = value; } }

        #endregion
    }

    #endregion
}
