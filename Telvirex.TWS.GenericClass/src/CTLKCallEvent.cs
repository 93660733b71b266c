using System;
using System.Runtime.Serialization;

namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// Toolkit event of a call: the calls (CGenericEvent.genericCallEvent).
    /// </summary>
    [Serializable]
    [DataContract]
    public class CTLKCallEvent : CTLKGenericEvent
    {
        [DataMember(EmitDefaultValue = false)]
        public CGenericCCo[] genericCCOs;
    }
}
