using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CPresenceRealTime

    /// <summary>
    /// Real-time presence statistics of a domain.
    /// </summary>
    [BsonIgnoreExtraElements]
    [DataContract]
    public class CPresenceRealTime
    {
    }

    #endregion
}
