using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    /// <summary>
    /// Account of a contact on an outside system.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CExternalUserInfos
    {
        [DataMember]
        public EDirectoryServerType Type { get; set; }
    }
}
