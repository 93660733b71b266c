using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    /// <summary>
    /// What a client needs before logging on: whether the caller is a known user and the accepted authentication methods.
    /// </summary>
    [DataContract]
    public class CAutoConnectInfos
    {
        [DataMember]
        public bool IsUser { get; set; }
        [DataMember]
        public string AuthMethods { get; set; }
    }
}
