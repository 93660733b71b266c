using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CMiniData

    /// <summary>
    /// Light reference to a record: its Guid, a label and the kind of record.
    /// </summary>
    [BsonIgnoreExtraElements]
    [Serializable]
    [DataContract]
    public class CMiniData
    {
        #region Private Members

        private string _guid;
        private string _label;
        private EGuidType _type;

        #endregion
        #region Public Properties

        [DataMember]
        public string Guid { get { return _guid; } set { _guid = value; } }
        [DataMember]
        public string Label { get { return _label; } set { _label = value; } }
        [DataMember]
        public EGuidType Type { get { return _type; } set { _type = value; } }
        /// <summary>The Guid under the name some callers read it by (not stored, not sent).</summary>
        [BsonIgnore]
        [IgnoreDataMember]
        [System.Xml.Serialization.XmlIgnore]
        public string key { get { return _guid; } set { _guid = value; } }

        #endregion
    }

    #endregion
}
