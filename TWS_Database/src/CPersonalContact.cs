using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CPersonalContact

    /// <summary>
    /// Personal information a user keeps on a person of the directory.
    /// </summary>
    [BsonIgnoreExtraElements]
    [DataContract]
    [CTargetDatabase(ETwsDatabase.TWS_CONTACTS)]
    public class CPersonalContact
    {
        #region Private Members

        private string _guid;
        private string _ownerGuid;
        private string _personGuid;
        private string _displayName;
        private string _defaultPhone;
        private List<string> _contactsListsGuids;

        #endregion
        #region Public Properties

        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get { return _guid; } set { _guid = value; } }
        [DataMember]
        public string OwnerGuid { get { return _ownerGuid; } set { _ownerGuid = value; } }
        [DataMember]
        public string PersonGuid { get { return _personGuid; } set { _personGuid = value; } }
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
