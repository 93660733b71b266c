using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CRccConnection

    /// <summary>
    /// Remote call control (OCS/Lync) connection of a domain.
    /// </summary>
    [BsonIgnoreExtraElements]
    [DataContract]
    [CTargetDatabase(ETwsDatabase.TWS_ADMIN)]
    public class CRccConnection
    {
        #region Private Members

        private string _guid;
        private string _domainGuid;
        private string _ocsIp;

        #endregion
        #region Public Properties

        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get { return _guid; } set { _guid = value; } }
        [DataMember]
        public string DomainGuid { get { return _domainGuid; } set { _domainGuid = value; } }
        [DataMember]
        public string OcsIp { get { return _ocsIp; } set { _ocsIp = value; } }

        #endregion
    }

    #endregion
}
