using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CSyncResult

    /// <summary>
    /// Result of a directory synchronisation.
    /// </summary>
    [BsonIgnoreExtraElements]
    [DataContract]
    public class CSyncResult
    {
    }

    #endregion
}
