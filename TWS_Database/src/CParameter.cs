using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CParameter

    /// <summary>
    /// Definition of a parameter: application, category, name, type and default value.
    /// </summary>
    [BsonIgnoreExtraElements]
    [DataContract]
    [CTargetDatabase(ETwsDatabase.TWS_ADMIN)]
    public class CParameter
    {
        #region Private Members

        private string _guid;
        private string _applicationGuid;
        private string _category;
        private string _name;
        private string _type;
        private int _level;
        private string _defaultValue;
        private EInstallType _installType;
        private string _v4Name;
        private int _parameterType;
        private string _baseOnGuid;

        #endregion
        #region Public Properties

        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get { return _guid; } set { _guid = value; } }
        [DataMember]
        public string ApplicationGuid { get { return _applicationGuid; } set { _applicationGuid = value; } }
        [DataMember]
        public string Category { get { return _category; } set { _category = value; } }
        [DataMember]
        public string Name { get { return _name; } set { _name = value; } }
        [DataMember]
        public string Type { get { return _type; } set { _type = value; } }
        [DataMember]
        public int Level { get { return _level; } set { _level = value; } }
        [DataMember]
        public string DefaultValue { get { return _defaultValue; } set { _defaultValue = value; } }
        [DataMember]
        public EInstallType InstallType { get { return _installType; } set { _installType = value; } }
        [DataMember]
        public string V4Name { get { return _v4Name; } set { _v4Name = value; } }
        [DataMember]
        public int ParameterType { get { return _parameterType; } set { _parameterType = value; } }
        [DataMember]
        public string BaseOnGuid { get { return _baseOnGuid; } set { _baseOnGuid = value; } }

        #endregion
    }

    #endregion
}
