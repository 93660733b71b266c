using System;
using System.Runtime.Serialization;

namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// Toolkit event of presences (CGenericEvent.genericPresenceEvent).
    /// </summary>
    [Serializable]
    [DataContract]
    public class CTLKPresenceEvent : CTLKGenericEvent
    {
        [DataMember(EmitDefaultValue = false)]
        public CGenericPresence[] genericPresences;
    }
}
