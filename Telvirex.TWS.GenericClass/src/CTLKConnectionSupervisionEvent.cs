using System;
using System.Runtime.Serialization;

namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// Toolkit event of a supervised connection (CGenericEvent.genericCallSupervisionEvent).
    /// </summary>
    [Serializable]
    [DataContract]
    public class CTLKConnectionSupervisionEvent : CTLKGenericEvent
    {
        [DataMember(EmitDefaultValue = false)]
        public CGenericConnectionSupervision genericConnectionSupervision;
    }
}
