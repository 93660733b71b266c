using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CProviderInfos

    /// <summary>
    /// State of a CTI provider as returned by the toolkit.
    /// </summary>
    [BsonIgnoreExtraElements]
    [DataContract]
    public class CProviderInfos
    {
    }

    #endregion
}
