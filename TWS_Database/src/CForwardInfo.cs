using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    /// <summary>
    /// Call forwardings of a device: immediate, on no answer and on busy, each with its external
    /// and internal variant. Count is the number of forwardings the PBX reported.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CForwardInfo
    {
        [DataMember]
        public string Imm { get; set; }
        [DataMember]
        public string ImmExt { get; set; }
        [DataMember]
        public string ImmInt { get; set; }
        [DataMember]
        public string NoAns { get; set; }
        [DataMember]
        public string NoAnsExt { get; set; }
        [DataMember]
        public string NoAnsInt { get; set; }
        [DataMember]
        public string Busy { get; set; }
        [DataMember]
        public string BusyExt { get; set; }
        [DataMember]
        public string BusyInt { get; set; }
        [DataMember]
        public int Count { get; set; }
        [DataMember]
        public string PersonnalNumber { get; set; }
        [DataMember]
        public bool IsSoftPhone { get; set; }
        [DataMember]
        public bool IsUpdated { get; set; }
    }
}
