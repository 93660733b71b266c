using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    /// <summary>
    /// Picture of a contact: image bytes and their format (jpg, png...).
    /// </summary>
    [DataContract]
    [BsonIgnoreExtraElements]
    [CTargetDatabase(ETwsDatabase.TWS_CONTACTS)]
    public class CContactPicture
    {
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get; set; }
        [DataMember]
        public byte[] Data { get; set; }
        [DataMember]
        public string ImageFormat { get; set; }
    }
}
