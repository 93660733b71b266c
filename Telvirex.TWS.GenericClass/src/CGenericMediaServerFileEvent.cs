/*
 * Reports an action on a media server file as two public strings: the media device ID and the
 * action.
 */
using System;
using System.Runtime.Serialization;
using TWS_Constants;

namespace Telvirex.TWS.GenericClass
{
    [Serializable]
    [DataContract]
    public class CGenericMediaServerFileEvent
    {
        [DataMember]
        public String action;
        [DataMember]
        public String mediaDeviceId;

        /// <summary>
        /// The device ID comes first in the parameter list, although the fields are assigned in the
        /// opposite order.
        /// </summary>
        public CGenericMediaServerFileEvent(String _mediaDeviceId, String _action)
        {
            action = _action;
            mediaDeviceId = _mediaDeviceId;
        }

        public CGenericMediaServerFileEvent()
        {
        }
    }
}
