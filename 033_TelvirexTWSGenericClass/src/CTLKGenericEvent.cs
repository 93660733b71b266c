using System;
using System.Runtime.Serialization;

namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// Event queued for a toolkit client and handed out by TWS_GetEvent.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CTLKGenericEvent
    {
    }
}
