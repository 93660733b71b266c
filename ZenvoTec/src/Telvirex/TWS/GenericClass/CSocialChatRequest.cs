/*
 * Carries a chat room id, a room URL and a contact GUID as a data contract; the three public
 * fields marked DataMember are what gets serialized, and the three-argument constructor only
 * copies its arguments into them.
 */
using System.Runtime.Serialization;


namespace Telvirex.TWS.GenericClass
{
    [DataContract]
    public class CSocialChatRequest
    {
        [DataMember]
        public string roomId;

        [DataMember]
        public string roomUrl;

        [DataMember]
        public string contactGuid;

        public CSocialChatRequest()
        {

        }

        public CSocialChatRequest( string _roomId, string _roomUrl, string _contactGuid)
        {
            this.roomId = _roomId;
            this.roomUrl = _roomUrl;
            this.contactGuid = _contactGuid;
        }
    }
}
