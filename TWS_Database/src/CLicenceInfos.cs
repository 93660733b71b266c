using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CLicenceInfos

    /// <summary>
    /// Licence counts of an application.
    /// </summary>
    [BsonIgnoreExtraElements]
    [DataContract]
    public class CLicenceInfos
    {
        #region Private Members

        private string _application;
        private string _applicationName;
        private int _availableLicences;
        private int _usedLicences;
        private int _freeLicenced;

        #endregion
        #region Public Properties

        [DataMember]
        public string Application { get { return _application; } set { _application = value; } }
        [DataMember]
        public string ApplicationName { get { return _applicationName; } set { _applicationName = value; } }
        [DataMember]
        public int AvailableLicences { get { return _availableLicences; } set { _availableLicences = value; } }
        [DataMember]
        public int UsedLicences { get { return _usedLicences; } set { _usedLicences = value; } }
        [DataMember]
        public int FreeLicenced { get { return _freeLicenced; } set { _freeLicenced = value; } }

        #endregion
    }

    #endregion
}
