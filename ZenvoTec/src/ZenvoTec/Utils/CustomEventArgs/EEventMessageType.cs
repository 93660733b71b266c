namespace ZenvoTec.Utils.CustomEventArgs
{
    /// <summary>
    /// Kind of a GetMessageEventArgs message.
    /// </summary>
    public enum EEventMessageType
    {
        INFORMATION,
        ERROR,
        CTI,
        XML,
        Message
    }
}
