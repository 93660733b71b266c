using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CUpdate

    /// <summary>
    /// Last change of a kind of data (What) for a parameter, read by the update controller.
    /// </summary>
    [BsonIgnoreExtraElements]
    [DataContract]
    [CTargetDatabase(ETwsDatabase.TWS_ADMIN)]
    public class CUpdate
    {
        #region Private Members

        private string _guid;
        private string _what;
        private string _parameter;
        private DateTime _when;

        #endregion
        #region Public Properties

        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get { return _guid; } set { _guid = value; } }
        [DataMember]
        public string What { get { return _what; } set { _what = value; } }
        [DataMember]
        public string Parameter { get { return _parameter; } set { _parameter = value; } }
        [DataMember]
        public DateTime When { get { return _when; } set { _when = value; } }

        #endregion
    }

    #endregion
}
