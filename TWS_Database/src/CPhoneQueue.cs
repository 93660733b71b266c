using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CPhoneQueue

    /// <summary>
    /// Phone queue (hunt group) of a domain and its device.
    /// </summary>
    [BsonIgnoreExtraElements]
    [DataContract]
    [CTargetDatabase(ETwsDatabase.TWS_ADMIN)]
    public class CPhoneQueue
    {
        #region Private Members

        private string _guid;
        private string _domainGuid;
        private string _name;
        private CDevice _device;

        #endregion
        #region Public Properties

        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get { return _guid; } set { _guid = value; } }
        [DataMember]
        public string DomainGuid { get { return _domainGuid; } set { _domainGuid = value; } }
        [DataMember]
        public string Name { get { return _name; } set { _name = value; } }
        [DataMember]
        public CDevice Device { get { return _device; } set { _device = value; } }

        #endregion
    }

    #endregion
}
