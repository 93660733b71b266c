using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CUserPresence

    /// <summary>
    /// Presence state defined by a user.
    /// </summary>
    [BsonIgnoreExtraElements]
    [DataContract]
    [CTargetDatabase(ETwsDatabase.TWS_USER)]
    public class CUserPresence
    {
        #region Private Members

        private string _guid;
        private string _userGuid;

        #endregion
        #region Public Properties

        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get { return _guid; } set { _guid = value; } }
        [DataMember]
        public string UserGuid { get { return _userGuid; } set { _userGuid = value; } }

        #endregion
    }

    #endregion
}
