using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CSmsProvider

    /// <summary>
    /// SMS provider of a domain.
    /// </summary>
    [BsonIgnoreExtraElements]
    [DataContract]
    [CTargetDatabase(ETwsDatabase.TWS_ADMIN)]
    public class CSmsProvider
    {
        #region Private Members

        private string _guid;
        private string _domainGuid;
        private string _host;
        private int _port;
        private string _username;
        private string _password;
        private string _aPI;

        #endregion
        #region Public Properties

        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get { return _guid; } set { _guid = value; } }
        [DataMember]
        public string DomainGuid { get { return _domainGuid; } set { _domainGuid = value; } }
        [DataMember]
        public string Host { get { return _host; } set { _host = value; } }
        [DataMember]
        public int Port { get { return _port; } set { _port = value; } }
        [DataMember]
        public string Username { get { return _username; } set { _username = value; } }
        [DataMember]
        public string Password { get { return _password; } set { _password = value; } }
        [DataMember]
        public string API { get { return _aPI; } set { _aPI = value; } }

        #endregion
    }

    #endregion
}
