using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    /// <summary>
    /// One line of call statistics written when a call ends. Times are in seconds; the date
    /// columns are split out of TimeStart for grouping.
    /// </summary>
    [DataContract]
    [BsonIgnoreExtraElements]
    [CTargetDatabase(ETwsDatabase.TWS_STATS)]
    public class CCallHistory
    {
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get; set; }
        [DataMember]
        public string CallId { get; set; }
        [DataMember]
        public string UserGuid { get; set; }
        [DataMember]
        public int IncomingCall { get; set; }
        [DataMember]
        public int InternalCall { get; set; }
        [DataMember]
        public int DirectionCall { get; set; }
        [DataMember]
        public int Success { get; set; }
        [DataMember]
        public DateTime TimeStart { get; set; }
        [DataMember]
        public DateTime TimeStart1 { get; set; }
        [DataMember]
        public DateTime TimeEnd { get; set; }
        [DataMember]
        public int TimeTotal { get; set; }
        [DataMember]
        public int TimeRinging { get; set; }
        [DataMember]
        public int TimeSpeaking { get; set; }
        [DataMember]
        public int CallYear { get; set; }
        [DataMember]
        public int CallMonth { get; set; }
        [DataMember]
        public int CallDay { get; set; }
        [DataMember]
        public int CallDayOfMonth { get; set; }
        [DataMember]
        public int CallHour { get; set; }
        [DataMember]
        public int N { get; set; }
        [DataMember]
        public string ContactGuid { get; set; }
        [DataMember]
        public string ContactFirstName { get; set; }
        [DataMember]
        public string ContactLastName { get; set; }
        [DataMember]
        public string ContactCompanyName { get; set; }
        [DataMember]
        public string ContactPhoneNumber { get; set; }
        [DataMember]
        public string ContactPhoneType { get; set; }
        [DataMember]
        public string AlertingDevice { get; set; }
        [DataMember]
        public string CallingDevice { get; set; }
        [DataMember]
        public string CalledDevice { get; set; }
        [DataMember]
        public string AnsweringDevice { get; set; }
        [DataMember]
        public string LastRedirectionDevice { get; set; }
    }
}
