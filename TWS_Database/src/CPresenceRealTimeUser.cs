using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CPresenceRealTimeUser

    /// <summary>
    /// Real-time presence statistics of a user.
    /// </summary>
    [BsonIgnoreExtraElements]
    [DataContract]
    public class CPresenceRealTimeUser
    {
    }

    #endregion
}
