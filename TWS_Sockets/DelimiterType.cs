namespace TWS_Sockets
{
    /// <summary>
    /// How messages are cut out of the TCP stream and framed on send.
    /// </summary>
    public enum DelimiterType
    {
        /// <summary>
        /// Length framing: delimiter bytes, then three bytes big-endian holding the total frame
        /// length (delimiter and length bytes included), then the payload (compressed when the
        /// listener or connector asks for it).
        /// </summary>
        DelimiterButeArray,
        /// <summary>Same framing as DelimiterButeArray.</summary>
        StaticDelimiter = DelimiterButeArray,
        /// <summary>Same framing as DelimiterButeArray.</summary>
        StaticLength = DelimiterButeArray,
        /// <summary>Same framing as DelimiterButeArray.</summary>
        String = DelimiterButeArray,
        /// <summary>
        /// Zero-terminated messages: a message is every byte up to a single 0x00, which is dropped
        /// on receive and appended on send. The delimiter argument is not used.
        /// </summary>
        DelimiterString,
        /// <summary>Same framing as DelimiterString.</summary>
        ZeroDelimiterSplittedStreamReader = DelimiterString,
        /// <summary>
        /// Tail framing: a message is every byte up to the delimiter bytes, which are dropped on
        /// receive and appended on send.
        /// </summary>
        ZeroDelimiterSplitted,
        /// <summary>
        /// Switch event socket: a message is a header block ending with the delimiter bytes,
        /// followed by as many body bytes as its Content-Length header says; it is raised whole.
        /// Sent bytes go out as given.
        /// </summary>
        dtEventSocket
    }
}
