namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// Sends generic events to the event server (CGenericEventProvider).
    /// </summary>
    public interface IGenericEventProvider
    {
        bool IsConnected { get; }
        void sendGenericEvent(CGenericEvent genericEvent, bool keepIfDisconnected);
    }
}
