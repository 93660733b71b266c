using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    /// <summary>
    /// State of a device as a CTI monitor reports it.
    /// </summary>
    [DataContract]
    public class CDeviceInfos
    {
        [DataMember]
        public string State { get; set; }
    }
}
