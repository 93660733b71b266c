using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CScript

    /// <summary>
    /// Script run by the script service on an event.
    /// </summary>
    [BsonIgnoreExtraElements]
    [DataContract]
    [CTargetDatabase(ETwsDatabase.TWS_ADMIN)]
    public class CScript
    {
        #region Private Members

        private string _guid;
        private string _domainGuid;
        private string _applicationGuid;
        private string _name;
        private EScriptStartEvent _eventName;
        private EScriptType _type;
        private int _priority;
        private string _file;

        #endregion
        #region Public Properties

        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get { return _guid; } set { _guid = value; } }
        [DataMember]
        public string DomainGuid { get { return _domainGuid; } set { _domainGuid = value; } }
        [DataMember]
        public string ApplicationGuid { get { return _applicationGuid; } set { _applicationGuid = value; } }
        [DataMember]
        public string Name { get { return _name; } set { _name = value; } }
        [DataMember]
        public EScriptStartEvent EventName { get { return _eventName; } set { _eventName = value; } }
        [DataMember]
        public EScriptType Type { get { return _type; } set { _type = value; } }
        [DataMember]
        public int Priority { get { return _priority; } set { _priority = value; } }
        [DataMember]
        public string File { get { return _file; } set { _file = value; } }

        #endregion
    }

    #endregion
}
