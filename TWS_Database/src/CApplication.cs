using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;
using TWS_Constants;

namespace TWS_Database
{
    /// <summary>
    /// Application of the suite (server, client, web, alerter...), known by its Guid and short name.
    /// </summary>
    [DataContract]
    [BsonIgnoreExtraElements]
    [CTargetDatabase(ETwsDatabase.TWS_ADMIN)]
    public class CApplication
    {
        [BsonId(IdGenerator = typeof(CGuidGenerator))]
        [DataMember]
        public string Guid { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string ShortName { get; set; }

        #region Variables

        /// <summary>
        /// Short names of the applications; each one is also the name of its CTwsApplicationsGuids
        /// property and of its sounds folder.
        /// </summary>
        public static class Variables
        {
            public const string SERVER = "SRV";
            public const string ORDER = "CAL";
            public const string WEB = "PHP";
            public const string ALERT = "ALT";
            public const string USERMANAGER = "MSR";
            public const string AS = "MAL";
            public const string MSA = "REC";
            public const string RUL = "RUL";
            public const string ANNOUNCE = "CNF";
            public const string CONF = "CNV";
            public const string STAT = "STA";
            public const string STATEXTRACT = "STE";
            public const string VIP = "VIP";
            public const string VIS = "VIS";
            public const string OMK = "OMK";
            public const string EDY = "EDY";
            public const string MESSAGES = "POR";
            public const string CALL_COUNTER = "RCC";
            public const string TALK = "TLK";
            public const string NETVIEW = "NVW";
            public const string SMDR = "SMT";
        }

        /// <summary>
        /// States of an application that have their own default announcement.
        /// </summary>
        public static class States
        {
            public const string MAINTENANCE = "MAINTENANCE";
            public const string EMPTY_MEDIA = "EMPTY_MEDIA";
        }

        #endregion
    }
}
