using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CQuickConfigResult

    /// <summary>
    /// Result of the quick configuration of a new installation.
    /// </summary>
    [BsonIgnoreExtraElements]
    [DataContract]
    public class CQuickConfigResult
    {
    }

    #endregion
}
