using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    /// <summary>
    /// Document of a user's history: call, SMS, voice mail, fax, note... Acls list who may read it;
    /// follow-up documents hang under their root.
    /// </summary>
    [Serializable]
    [DataContract]
    [BsonIgnoreExtraElements]
    [CTargetDatabase(ETwsDatabase.TWS_COLLABORATION)]
    public class CDocument
    {
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get; set; }
        [DataMember]
        public string OwnerGuid { get; set; }
        [DataMember]
        public string OwnerFirstName { get; set; }
        [DataMember]
        public string OwnerLastName { get; set; }
        [DataMember]
        public string OwnerPicture { get; set; }
        [DataMember]
        public string ToGuid { get; set; }
        [DataMember]
        public string ToFirstName { get; set; }
        [DataMember]
        public string ToLastName { get; set; }
        [DataMember]
        public string ToPicture { get; set; }
        [DataMember]
        public string ToPhone { get; set; }
        [DataMember]
        public EActionType ActionType { get; set; }
        [DataMember]
        public DateTime CreateOn { get; set; }
        [DataMember]
        public string Subject { get; set; }
        [DataMember]
        public string Text { get; set; }
        [DataMember]
        public bool IsOpen { get; set; }
        [DataMember]
        public string RootGuid { get; set; }
        [DataMember]
        public List<CDocument> ChildDocuments { get; set; }
        [DataMember]
        public List<string> Acls { get; set; }
        [DataMember]
        public List<string> AclsDeny { get; set; }
        [DataMember]
        public CCall Call { get; set; }
        [DataMember]
        public CSMS Sms { get; set; }
        [DataMember]
        public CMediaFile MediaFile { get; set; }
        [DataMember]
        public List<CMessage> Messages { get; set; }
    }
}
