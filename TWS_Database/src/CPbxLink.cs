using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CPbxLink

    /// <summary>
    /// Link to a PBX of a domain: type, protocol and address.
    /// </summary>
    [BsonIgnoreExtraElements]
    [DataContract]
    [CTargetDatabase(ETwsDatabase.TWS_ADMIN)]
    public class CPbxLink
    {
        #region Private Members

        private string _guid;
        private string _domainGuid;
        private EPbxType _pbxType;
        private EProtocol _protocol;
        private string _ip;
        private int _port;
        private string _pbxDomain;
        private string _siteGrappe;
        private int _capacity;
        private int _audit;
        private string _username;
        private string _password;
        private bool _initDeviceConfiguration;

        #endregion
        #region Public Properties

        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get { return _guid; } set { _guid = value; } }
        [DataMember]
        public string DomainGuid { get { return _domainGuid; } set { _domainGuid = value; } }
        [DataMember]
        public EPbxType PbxType { get { return _pbxType; } set { _pbxType = value; } }
        [DataMember]
        public EProtocol Protocol { get { return _protocol; } set { _protocol = value; } }
        [DataMember]
        public string Ip { get { return _ip; } set { _ip = value; } }
        [DataMember]
        public int Port { get { return _port; } set { _port = value; } }
        [DataMember]
        public string PbxDomain { get { return _pbxDomain; } set { _pbxDomain = value; } }
        [DataMember]
        public string SiteGrappe { get { return _siteGrappe; } set { _siteGrappe = value; } }
        [DataMember]
        public int Capacity { get { return _capacity; } set { _capacity = value; } }
        [DataMember]
        public int Audit { get { return _audit; } set { _audit = value; } }
        [DataMember]
        public string Username { get { return _username; } set { _username = value; } }
        [DataMember]
        public string Password { get { return _password; } set { _password = value; } }
        [DataMember]
        public bool InitDeviceConfiguration { get { return _initDeviceConfiguration; } set { _initDeviceConfiguration = value; } }

        #endregion
    }

    #endregion
}
