using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    /// <summary>
    /// Account of a user on a collaboration server (mail, calendar, CRM) and the state of its last synchronisation.
    /// </summary>
    [DataContract]
    [BsonIgnoreExtraElements]
    [CTargetDatabase(ETwsDatabase.TWS_COLLABORATION)]
    public class CCollaborationInfos
    {
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get; set; }
        [DataMember]
        public string UserGuid { get; set; }
        [DataMember]
        public EServerType ServerType { get; set; }
        [DataMember]
        public string Username { get; set; }
        [DataMember]
        public string Password { get; set; }
        [DataMember]
        public string Email { get; set; }
        [DataMember]
        public CLastSync LastSync { get; set; }

        /// <summary>
        /// Outcome of the last synchronisation; null while none has run.
        /// </summary>
        [DataContract]
        public class CLastSync
        {
            [DataMember]
            public bool? Successful { get; set; }
        }
    }
}
