/*
 * Holds one presence entry: ids linking it to a contact, an object and a user-presence record, two
 * status texts, a presence type, a summary, a privacy flag and a start and end time. Each value
 * sits in a private field behind a public property with a plain getter and setter, so no
 * validation or conversion happens here. The properties carry the data-contract attributes, while
 * binary serialization works on the private fields.
 */
using System;
using System.Runtime.Serialization;

using TWS_Constants;
using TWS_Database;

namespace Telvirex.TWS.GenericClass
{
    [Serializable]
    [DataContract]
    public class CGenericPresence
    {
        /// <summary>
        /// Unset fields keep language defaults: strings are null, the flag is false, the enum holds
        /// its zero value and both times are DateTime.MinValue.
        /// </summary>
        private string _guid;
        private string _contactGuid;
        private string _objectGuid;
        private string _statusBusy;
        private string _status;
        private EPresenceType _presenceType;
        private string _summary;
        private Boolean _isPrivate;
        /// <summary>
        /// Nothing ties the two times together; a TimeEnd earlier than TimeStart is stored as
        /// given.
        /// </summary>
        private DateTime _timeStart;
        private DateTime _timeEnd;
        /// <summary>
        /// Updated is kept as a string, not a DateTime, so its format is whatever the caller
        /// supplies.
        /// </summary>
        private string _updated;
        private string _uid;
        private string _userPresenceGuid;

        //------------------------------------------------------------
        [DataMember]
        public string Guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        //------------------------------------------------------------
        [DataMember]
        public string ContactGuid
        {
            get { return _contactGuid; }
            set { _contactGuid = value; }
        }
        //------------------------------------------------------------
        [DataMember]
        public string ObjectGuid
        {
            get { return _objectGuid; }
            set { _objectGuid = value; }
        }
        //------------------------------------------------------------
        [DataMember]
        public string StatusBusy
        {
            get { return _statusBusy; }
            set { _statusBusy = value; }
        }
        //------------------------------------------------------------
        [DataMember]
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }
        //------------------------------------------------------------
        [DataMember]
        public EPresenceType PresenceType
        {
            // Any enum value is stored as set, including a cast value outside the declared
            // members.
            get { return _presenceType; }
            set { _presenceType = value; }
        }
        //------------------------------------------------------------
        [DataMember]
        public string Summary
        {
            get { return _summary; }
            set { _summary = value; }
        }
        //------------------------------------------------------------
        [DataMember]
        public Boolean IsPrivate
        {
            get { return _isPrivate; }
            set { _isPrivate = value; }
        }
        //------------------------------------------------------------
        [DataMember]
        public DateTime TimeStart
        {
            get { return _timeStart; }
            set { _timeStart = value; }
        }
        //------------------------------------------------------------
        [DataMember]
        public DateTime TimeEnd
        {
            get { return _timeEnd; }
            set { _timeEnd = value; }
        }
        //------------------------------------------------------------
        [DataMember]
        public string Updated
        {
            get { return _updated; }
            set { _updated = value; }
        }
        //------------------------------------------------------------
        [DataMember]
        public string Uid
        {
            get { return _uid; }
            set { _uid = value; }
        }
        //------------------------------------------------------------
        [DataMember]
        public string UserPresenceGuid
        {
            // Each id property is independent; setting one never changes another.
            get { return _userPresenceGuid; }
            set { _userPresenceGuid = value; }
        }
    }
}
