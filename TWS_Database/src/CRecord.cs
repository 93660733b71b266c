using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CRecord

    /// <summary>
    /// Record data handled by the script service.
    /// </summary>
    [BsonIgnoreExtraElements]
    [DataContract]
    public class CRecord
    {
    }

    #endregion
}
