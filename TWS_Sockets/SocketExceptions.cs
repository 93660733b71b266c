using System;

namespace TWS_Sockets
{
    /// <summary>
    /// A message is longer than the host's maximum message size (or than the framing can carry).
    /// The connection stays usable: the message is skipped.
    /// </summary>
    public class MessageLengthException : Exception
    {
        public MessageLengthException(string message) : base(message) { }
    }

    /// <summary>
    /// A length frame does not start with the host's delimiter. The connection stays usable: the
    /// stream is searched for the next delimiter.
    /// </summary>
    public class BadDelimiterException : Exception
    {
        public BadDelimiterException(string message) : base(message) { }
    }
}
