using System;

namespace ZenvoTec.Utils.CustomEventArgs
{
    /// <summary>
    /// A message from the event server or the local plug-in: its text, its kind and its source.
    /// </summary>
    public class GetMessageEventArgs : EventArgs
    {
        public string Message { get; set; }

        public EEventMessageType EventType { get; set; }

        public EEventSource EventSource { get; set; }
    }
}
