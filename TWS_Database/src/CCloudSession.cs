/*
 * Stores a cloud session in MongoDB, keyed by its Token rather than a Guid. It carries the user,
 * container, company and domains the session covers, the offer, an embedded CCloudRole, the Start
 * and LastActivity times, and the cloud state.
 */
using System;
using TWS_Constants;
using MongoDB.Bson.Serialization.Attributes;

namespace TWS_Database
{
    #region CCloudSession

    [BsonIgnoreExtraElements]
    [CTargetDatabase(ETwsDatabase.technique)]
    public class CCloudSession
    {
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        public string Token { get; set; }
        public string Email { get; set; } 
        public string CloudUserGuid { get; set; }
        public string ContainerGuid { get; set; }
        public string CompanyGuid { get; set; }
        public string[] DomainsGuids { get; set; }
        public string Offer { get; set; }
        public CCloudRole Role { get; set; }
        public DateTime Start { get; set; }
        public DateTime LastActivity { get; set; }
        public ECloudState CloudState { get; set; }
    }

    #endregion
}
