using System;
using System.Runtime.Serialization;

namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// Event queued for a toolkit client and handed out by TWS_GetEvent: the fields of the
    /// CGenericEvent it comes from; the subclasses carry its payload (calls, supervision,
    /// presences).
    /// </summary>
    [Serializable]
    [DataContract]
    [KnownType(typeof(CTLKCallEvent))]
    [KnownType(typeof(CTLKConnectionSupervisionEvent))]
    [KnownType(typeof(CTLKPresenceEvent))]
    public class CTLKGenericEvent
    {
        [DataMember]
        public String eventType;
        [DataMember]
        public String userGuid;
        [DataMember]
        public String objectGuid;
        [DataMember]
        public String objectName;
    }
}
