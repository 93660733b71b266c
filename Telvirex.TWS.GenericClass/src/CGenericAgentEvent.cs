/*
 * Carries the state of one agent as five plain strings (ID, device, group, state and cause) so it
 * can cross a serialization boundary. It is marked both [Serializable] and [DataContract], so
 * binary and data-contract serializers can each handle it, and each property simply reads or
 * writes its backing field.
 */
using System;
using System.Runtime.Serialization;
using TWS_Logger;
using TWS_Constants;

namespace Telvirex.TWS.GenericClass
{
    [Serializable]
    [DataContract]
    public class CGenericAgentEvent
    {
        private string _agentID;
        private string _agentDevice;
        private string _agentGroup;
        private string _agentState;
        private string _cause;
        [DataMember]
        public string AgentID
        {
            get { return _agentID; }
            set { _agentID = value; }
        }
        [DataMember]
        public string AgentDevice
        {
            get { return _agentDevice; }
            set { _agentDevice = value; }
        }
        [DataMember]
        public string AgentGroup
        {
            get { return _agentGroup; }
            set { _agentGroup = value; }
        }
        [DataMember]
        public string AgentState
        {
            get { return _agentState; }
            set { _agentState = value; }
        }

        [DataMember]
        public string Cause
        {
            get { return _cause; }
            set { _cause = value; }
        }
        /// <summary>
        /// Sets nothing, so all five strings stay null until a caller or a deserializer assigns
        /// them.
        /// </summary>
        public CGenericAgentEvent()
        { 
        }
    }
}
