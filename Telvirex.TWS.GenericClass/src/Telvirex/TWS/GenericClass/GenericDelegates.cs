using System;

namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// Raised by a provider (or a monitor) with the provider id when it has been restarted.
    /// </summary>
    public delegate void RestartEvent(string id);

    /// <summary>
    /// Raised by a provider (or a monitor) with the provider id when its link went down.
    /// </summary>
    public delegate void DisconnectedEvent(string id);

    /// <summary>
    /// One message from a switch, handed on by a provider.
    /// </summary>
    public delegate void ProviderEventHandler(object sender, ProviderEventArgs e);

    /// <summary>
    /// Call state of a device, handed to a special action watching that device.
    /// </summary>
    public delegate void OnDeviceEventDelegate(CGenericCCo[] e);

    /// <summary>
    /// Message received from the event server: the raw text of the event, or a CGenericEvent.
    /// </summary>
    public delegate void OnEventDelegate(object objEvent);
}
