using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CPresenceHistoryResult

    /// <summary>
    /// Presence history line returned by the monitoring service.
    /// </summary>
    [BsonIgnoreExtraElements]
    [DataContract]
    public class CPresenceHistoryResult
    {
    }

    #endregion
}
