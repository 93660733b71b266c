using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CPonctualTransaction

    /// <summary>
    /// One-off transaction of a cloud payment.
    /// </summary>
    [BsonIgnoreExtraElements]
    [DataContract]
    public class CPonctualTransaction
    {
    }

    #endregion
}
