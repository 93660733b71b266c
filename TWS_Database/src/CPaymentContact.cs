using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CPaymentContact

    /// <summary>
    /// Billing contact of a cloud payment.
    /// </summary>
    [BsonIgnoreExtraElements]
    [DataContract]
    public class CPaymentContact
    {
    }

    #endregion
}
