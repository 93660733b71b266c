using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    /// <summary>
    /// One field of a contact (phone, email, address, URL or custom): Key names the source field, Value holds the value.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CContactInfo
    {
        [DataMember]
        public string Key { get; set; }
        [DataMember]
        public string Label { get; set; }
        [DataMember]
        public EContactInfoType Type { get; set; }
        [DataMember]
        public string Value { get; set; }
        [DataMember]
        public string RawValue { get; set; }
        [DataMember]
        public string RedList { get; set; }
    }
}
