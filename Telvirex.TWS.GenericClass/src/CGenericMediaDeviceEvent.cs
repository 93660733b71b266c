using System;
using System.Runtime.Serialization;

using TWS_Constants;

namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// Event of a media channel (play, record, DTMF, state change, conference): whether the action
    /// succeeded, what happened and the call it happened on.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CGenericMediaDeviceEvent
    {
        [DataMember]
        public Boolean _success;
        [DataMember]
        public EGenericMediaDeviceEventType _eventType;
        [DataMember]
        public CGenericCCo _cco;
        /// <summary>Kind of conference event, for an eGenMediaDeviceConferenceEvent.</summary>
        [DataMember]
        public EGenericConferenceEvent _confEvent;

        public CGenericMediaDeviceEvent()
        {
        }

        public CGenericMediaDeviceEvent(Boolean success, EGenericMediaDeviceEventType eventType, CGenericCCo cco)
        {
            _success = success;
            _eventType = eventType;
            _cco = cco;
        }
    }
}
