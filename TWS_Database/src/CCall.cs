using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    /// <summary>
    /// Call carried by a call-log document: device, direction, times and the speakers met.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CCall
    {
        [DataMember]
        public string Guid { get; set; }
        [DataMember]
        public string Device { get; set; }
        [DataMember]
        public string UserGuid { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public int IncomingCall { get; set; }
        [DataMember]
        public int Success { get; set; }
        [DataMember]
        public DateTime TimeStart { get; set; }
        [DataMember]
        public DateTime TimeStart1 { get; set; }
        [DataMember]
        public DateTime TimeEnd { get; set; }
        [DataMember]
        public List<CSpeaker> Speakers { get; set; }
    }
}
