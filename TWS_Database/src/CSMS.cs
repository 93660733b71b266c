using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CSMS

    /// <summary>
    /// SMS part of a document: number, direction, provider ids and answer code.
    /// </summary>
    [BsonIgnoreExtraElements]
    [Serializable]
    [DataContract]
    public class CSMS
    {
        #region Private Members

        private string _toNumber;
        private ESMSDirectionType _direction;
        private DateTime _sentOn;
        private string _smsId;
        private string _statusCode;
        private string _answerCode;

        #endregion
        #region Public Properties

        [DataMember]
        public string ToNumber { get { return _toNumber; } set { _toNumber = value; } }
        [DataMember]
        public ESMSDirectionType direction { get { return _direction; } set { _direction = value; } }
        [DataMember]
        public DateTime sentOn { get { return _sentOn; } set { _sentOn = value; } }
        [DataMember]
        public string smsId { get { return _smsId; } set { _smsId = value; } }
        [DataMember]
        public string statusCode { get { return _statusCode; } set { _statusCode = value; } }
        [DataMember]
        public string answerCode { get { return _answerCode; } set { _answerCode = value; } }

        #endregion
    }

    #endregion
}
