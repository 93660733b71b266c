using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    /// <summary>
    /// Administrator account of the admin console; a super user manages every company.
    /// </summary>
    [DataContract]
    [BsonIgnoreExtraElements]
    [CTargetDatabase(ETwsDatabase.TWS_ADMIN)]
    public class CAdminUser
    {
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get; set; }
        [DataMember]
        public string Username { get; set; }
        [DataMember]
        public string Password { get; set; }
        [DataMember]
        public bool IsSuperUser { get; set; }
        [DataMember]
        public List<string> CompaniesGuids { get; set; }
        [BsonIgnore]
        [DataMember]
        public List<CMiniData> CompaniesList { get; set; }
    }
}
