/*
 * Describes an application's request to filter events: which application, its token, the filter
 * command, and optionally the event types and user GUIDs the command applies to. The object only
 * carries data, with no checks on how the arrays and the command are combined.
 */
using System;
using System.Runtime.Serialization;
using TWS_Constants;

namespace Telvirex.TWS.GenericClass
{
    [Serializable]
    [DataContract]
    public class CGenericApplicationEvent
    {
        private EApplication _app;
        private string _tokenGuid;
        private EFilterEventCommand _command;
        private EEventType[] _eventTypes;
        private string[] _userGuids;
        [DataMember]
        public EApplication App
        {
            get { return _app; }
            set { _app = value; }
        }
        [DataMember]
        public string TokenGuid
        {
            get { return _tokenGuid; }
            set { _tokenGuid = value; }
        }
        [DataMember]
        public EFilterEventCommand Command
        {
            get { return _command; }
            set { _command = value; }
        }
        /// <summary>
        /// With EmitDefaultValue false, a null array is left out of the data-contract output, so a
        /// reader sees a missing member rather than an explicit nil.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public EEventType[] EventTypes
        {
            get { return _eventTypes; }
            set { _eventTypes = value; }
        }
        [DataMember(EmitDefaultValue = false)]
        public string[] UserGuids
        {
            get { return _userGuids; }
            set { _userGuids = value; }
        }
    }
}
