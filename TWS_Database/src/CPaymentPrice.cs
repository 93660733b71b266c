using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CPaymentPrice

    /// <summary>
    /// Price of a product in a cloud payment.
    /// </summary>
    [BsonIgnoreExtraElements]
    [DataContract]
    public class CPaymentPrice
    {
        #region Private Members

        private EProducts _product;
        private string _designation;
        private double _realPrice;

        #endregion
        #region Public Properties

        [DataMember]
        public EProducts Product { get { return _product; } set { _product = value; } }
        [DataMember]
        public string Designation { get { return _designation; } set { _designation = value; } }
        [DataMember]
        public double RealPrice { get { return _realPrice; } set { _realPrice = value; } }

        #endregion
    }

    #endregion
}
