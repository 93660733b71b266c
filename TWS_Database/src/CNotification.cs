using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CNotification

    /// <summary>
    /// Notification sent to a user (unanswered calls, shared document...).
    /// </summary>
    [BsonIgnoreExtraElements]
    [DataContract]
    [CTargetDatabase(ETwsDatabase.TWS_COLLABORATION)]
    public class CNotification
    {
        #region Private Members

        private string _guid;
        private string _notifGuid;
        private string _ownerGuid;
        private string _toGuid;
        private string _rootDoc;
        private EActionType _actionType;
        private string _summary;
        private string _parameter;
        private DateTime _createdAt;
        private List<string> _acls;

        #endregion
        #region Public Properties

        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get { return _guid; } set { _guid = value; } }
        [DataMember]
        public string NotifGuid { get { return _notifGuid; } set { _notifGuid = value; } }
        [DataMember]
        public string OwnerGuid { get { return _ownerGuid; } set { _ownerGuid = value; } }
        [DataMember]
        public string ToGuid { get { return _toGuid; } set { _toGuid = value; } }
        [DataMember]
        public string RootDoc { get { return _rootDoc; } set { _rootDoc = value; } }
        [DataMember]
        public EActionType ActionType { get { return _actionType; } set { _actionType = value; } }
        [DataMember]
        public string Summary { get { return _summary; } set { _summary = value; } }
        [DataMember]
        public string Parameter { get { return _parameter; } set { _parameter = value; } }
        [DataMember]
        public DateTime CreatedAt { get { return _createdAt; } set { _createdAt = value; } }
        [DataMember]
        public List<string> Acls { get { return _acls; } set { _acls = value; } }

        #endregion
    }

    #endregion
}
