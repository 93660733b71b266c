/*
 * Stores a cloud domain as a MongoDB document with a Guid id filled through CGuidGenerator, a name
 * and the Guid of its owning company. Each property only reads and writes its backing field.
 */
using System;
using System.Runtime.Serialization;
using TWS_Constants;
using MongoDB.Bson.Serialization.Attributes;

namespace TWS_Database
{
    #region CCloudDomain

    /// <summary>
    /// Stored fields that have no matching property are skipped on read rather than causing an
    /// error.
    /// </summary>
    [BsonIgnoreExtraElements]
    [DataContract]
    [CTargetDatabase(ETwsDatabase.technique)]
    public class CCloudDomain
    {
        #region Private Members

        private string _guid;
        private string _name;
        private string _companyGuid;

        #endregion
        #region Public Properties
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get { return _guid; } set { _guid = value; } }
        [DataMember]
        public string Name { get { return _name; } set { _name = value; } }
        [DataMember]
        public string CompanyGuid { get { return _companyGuid; } set { _companyGuid = value; } }

        #endregion 
    }

    #endregion

}
