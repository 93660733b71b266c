using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CMergedInfos

    /// <summary>
    /// Where a merged person comes from: the merged contacts, their directories and keys.
    /// </summary>
    [BsonIgnoreExtraElements]
    [Serializable]
    [DataContract]
    public class CMergedInfos
    {
        #region Private Members

        private List<string> _contactsGuids;
        private List<string> _directoriesGuids;
        private List<string> _directoriesNames;
        private List<string> _internalKeys;
        private int _priority;

        #endregion
        #region Constructors

        /// <summary>
        /// The lists start empty, so a merge can add to them.
        /// </summary>
        public CMergedInfos()
        {
            _contactsGuids = new List<string>();
            _directoriesGuids = new List<string>();
            _directoriesNames = new List<string>();
            _internalKeys = new List<string>();
        }

        #endregion
        #region Public Properties

        [DataMember]
        public List<string> ContactsGuids { get { return _contactsGuids; } set { _contactsGuids = value; } }
        [DataMember]
        public List<string> DirectoriesGuids { get { return _directoriesGuids; } set { _directoriesGuids = value; } }
        [DataMember]
        public List<string> DirectoriesNames { get { return _directoriesNames; } set { _directoriesNames = value; } }
        [DataMember]
        public List<string> InternalKeys { get { return _internalKeys; } set { _internalKeys = value; } }
        [DataMember]
        public int Priority { get { return _priority; } set { _priority = value; } }

        #endregion
    }

    #endregion
}
