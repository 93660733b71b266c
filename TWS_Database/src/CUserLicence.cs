using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CUserLicence

    /// <summary>
    /// Applications a user holds a licence for.
    /// </summary>
    [BsonIgnoreExtraElements]
    [DataContract]
    [CTargetDatabase(ETwsDatabase.TWS_ADMIN)]
    public class CUserLicence
    {
        #region Private Members

        private string _guid;
        private List<string> _applications;

        #endregion
        #region Public Properties

        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get { return _guid; } set { _guid = value; } }
        [DataMember]
        public List<string> Applications { get { return _applications; } set { _applications = value; } }

        #endregion

        /// <summary>
        /// Set when the applications changed since the record was read; not stored.
        /// </summary>
        [BsonIgnore]
        [IgnoreDataMember]
        public bool HasChanged { get; set; }
    }

    #endregion
}
