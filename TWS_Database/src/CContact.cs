using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CContact

    /// <summary>
    /// Person record: a user of the domain (IsUser, with UserInfos and Devices) or a contact read
    /// from a directory (DirectoryInfos). Contacts of several directories that are the same person
    /// share one PersonGuid; a merged person keeps the merge in MergedInfos.
    /// A directory also keeps a CContact as its field map (CDirectory.Fields).
    /// </summary>
    [BsonIgnoreExtraElements]
    [Serializable]
    [DataContract]
    [CTargetDatabase(ETwsDatabase.TWS_CONTACTS)]
    public class CContact
    {
        #region Constructors

        /// <summary>
        /// The field lists, the presences, the user infos and the merge infos start empty, so callers
        /// may fill them with collection initializers and a merge can add to them.
        /// </summary>
        public CContact()
        {
            Phones = new List<CContactInfo>();
            Emails = new List<CContactInfo>();
            Addresses = new List<CContactInfo>();
            Urls = new List<CContactInfo>();
            Customs = new List<CContactInfo>();
            Presences = new List<CPresenceInfo>();
            UserInfos = new CUserInfos();
            MergedInfos = new CMergedInfos();
            DirectoryInfos = new CDirectoryInfos();
        }

        #endregion
        #region Public Properties

        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get; set; }
        [DataMember]
        public string PersonGuid { get; set; }
        [DataMember]
        public string DomainGuid { get; set; }
        [DataMember]
        public bool IsUser { get; set; }
        [DataMember]
        public bool IsProvider { get; set; }
        [DataMember]
        public string Firstname { get; set; }
        [DataMember]
        public string Lastname { get; set; }
        [DataMember]
        public string Company { get; set; }
        [DataMember]
        public string Picture { get; set; }
        [DataMember]
        public string Photo { get; set; }
        [DataMember]
        public List<CContactInfo> Phones { get; set; }
        [DataMember]
        public List<CContactInfo> Emails { get; set; }
        [DataMember]
        public string IsDefaultEmail { get; set; }
        [DataMember]
        public List<CContactInfo> Addresses { get; set; }
        [DataMember]
        public List<CContactInfo> Urls { get; set; }
        [DataMember]
        public List<CContactInfo> Customs { get; set; }
        [DataMember]
        public List<CDevice> Devices { get; set; }
        [DataMember]
        public CDirectoryInfos DirectoryInfos { get; set; }
        [DataMember]
        public CUserInfos UserInfos { get; set; }
        [DataMember]
        public CPersonalInfos PersonalInfos { get; set; }
        [DataMember]
        public CMergedInfos MergedInfos { get; set; }
        [DataMember]
        public List<CExternalUserInfos> ExternalUserInfos { get; set; }
        [DataMember]
        public List<CPresenceInfo> Presences { get; set; }
        [DataMember]
        public DateTime CreatedOn { get; set; }
        [DataMember]
        public DateTime UpdatedOn { get; set; }
        [DataMember]
        public string DictionaryKey { get; set; }
        [DataMember]
        public string DictionaryValue { get; set; }
        [DataMember]
        public string LastModifiedUser { get; set; }

        /// <summary>
        /// Set while a directory synchronisation runs: true for a contact not yet in the database.
        /// </summary>
        [BsonIgnore]
        [IgnoreDataMember]
        public bool IsNew { get; set; }

        /// <summary>
        /// Priority of the merge this person comes from (MergedInfos.Priority), 0 without merge.
        /// </summary>
        [BsonIgnore]
        [IgnoreDataMember]
        public int Priority { get { return MergedInfos != null ? MergedInfos.Priority : 0; } }

        #endregion
        #region Public Methods

        /// <summary>
        /// True for a personal contact, one that belongs to a user (DirectoryInfos.OwnerGuid set)
        /// rather than to a shared directory.
        /// </summary>
        public bool IsOurParticularContact()
        {
            return DirectoryInfos != null && !string.IsNullOrEmpty(DirectoryInfos.OwnerGuid);
        }

        #endregion
    }

    #endregion
}
