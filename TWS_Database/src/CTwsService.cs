using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    #region CTwsService

    /// <summary>
    /// Name and state of a server service.
    /// </summary>
    [BsonIgnoreExtraElements]
    [DataContract]
    public class CTwsService
    {
        #region Private Members

        private string _name;
        private System.ServiceProcess.ServiceControllerStatus _status;

        #endregion
        #region Public Properties

        [DataMember]
        public string Name { get { return _name; } set { _name = value; } }
        [DataMember]
        public System.ServiceProcess.ServiceControllerStatus Status { get { return _status; } set { _status = value; } }

        #endregion
    }

    #endregion
}
