/*
 * Maps a CloudConnectDB MongoDB document holding a cloud user's token and start time; unknown
 * stored fields are ignored on read.
 */
using System;
using System.Web;
using System.ServiceProcess;
using System.Net.Mail;
//-----------------
using MongoDB.Bson;

using TWS_Constants;



namespace TWS_Database
    {
    [CTargetDatabase(ETwsDatabase.CloudConnectDB)]
    [MongoDB.Bson.Serialization.Attributes.BsonIgnoreExtraElements]
    public class CCloudSubscription
        {
        /// <summary>
        /// Stored as _id; CGuidGenerator supplies it when empty on insert.
        /// </summary>
        [MongoDB.Bson.Serialization.Attributes.BsonId(IdGenerator = typeof(CGuidGenerator))]
        public string CloudUserGuid { get; set; }
        public string Token { get; set; }
        public DateTime Start { get; set; }
        }
    }
