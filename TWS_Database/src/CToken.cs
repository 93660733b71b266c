using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CToken

    /// <summary>
    /// Session token of a user: the user, its domain and when the token was delivered.
    /// </summary>
    [BsonIgnoreExtraElements]
    [DataContract]
    [CTargetDatabase(ETwsDatabase.TWS_USER)]
    public class CToken
    {
        #region Private Members

        private string _guid;
        private string _userGuid;
        private string _domainGuid;
        private DateTime _deliveryTime;

        #endregion
        #region Public Properties

        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get { return _guid; } set { _guid = value; } }
        [DataMember]
        public string UserGuid { get { return _userGuid; } set { _userGuid = value; } }
        [DataMember]
        public string DomainGuid { get { return _domainGuid; } set { _domainGuid = value; } }
        [DataMember]
        public DateTime DeliveryTime { get { return _deliveryTime; } set { _deliveryTime = value; } }

        #endregion
    }

    #endregion
}
