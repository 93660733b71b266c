namespace ZenvoTec.Utils.CustomEventArgs
{
    /// <summary>
    /// Where a GetMessageEventArgs message comes from.
    /// </summary>
    public enum EEventSource
    {
        SERVER,
        PLUGIN,
        Client
    }
}
