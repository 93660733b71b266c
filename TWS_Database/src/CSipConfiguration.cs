using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CSipConfiguration

    /// <summary>
    /// SIP account of a device: proxy, credentials, transports, codecs and whether the server monitors it.
    /// </summary>
    [BsonIgnoreExtraElements]
    [Serializable]
    [DataContract]
    public class CSipConfiguration
    {
        #region Private Members

        private string _proxy;
        private int _proxyPort;
        private int _clientPort;
        private string _realm;
        private string _username;
        private string _password;
        private string _stun;
        private int _expireInterval;
        private bool _isMonitoredByServer;
        private EDtmfMethod _dtmfMethod;
        private ESipTransport _sipTransport;
        private EMediaTransport _mediaTransport;
        private ECodec[] _audioCodec;
        private EVideoCodec[] _videoCodec;

        #endregion
        #region Public Properties

        [DataMember]
        public string Proxy { get { return _proxy; } set { _proxy = value; } }
        [DataMember]
        public int ProxyPort { get { return _proxyPort; } set { _proxyPort = value; } }
        [DataMember]
        public int ClientPort { get { return _clientPort; } set { _clientPort = value; } }
        [DataMember]
        public string Realm { get { return _realm; } set { _realm = value; } }
        [DataMember]
        public string Username { get { return _username; } set { _username = value; } }
        [DataMember]
        public string Password { get { return _password; } set { _password = value; } }
        [DataMember]
        public string Stun { get { return _stun; } set { _stun = value; } }
        [DataMember]
        public int ExpireInterval { get { return _expireInterval; } set { _expireInterval = value; } }
        [DataMember]
        public bool IsMonitoredByServer { get { return _isMonitoredByServer; } set { _isMonitoredByServer = value; } }
        [DataMember]
        public EDtmfMethod DtmfMethod { get { return _dtmfMethod; } set { _dtmfMethod = value; } }
        [DataMember]
        public ESipTransport SipTransport { get { return _sipTransport; } set { _sipTransport = value; } }
        [DataMember]
        public EMediaTransport MediaTransport { get { return _mediaTransport; } set { _mediaTransport = value; } }
        [DataMember]
        public ECodec[] AudioCodec { get { return _audioCodec; } set { _audioCodec = value; } }
        [DataMember]
        public EVideoCodec[] VideoCodec { get { return _videoCodec; } set { _videoCodec = value; } }

        #endregion
    }

    #endregion
}
