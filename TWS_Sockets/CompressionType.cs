namespace TWS_Sockets
{
    /// <summary>
    /// Compression of each message's payload on a listener's or connector's connections.
    /// Applies to the length framing (DelimiterButeArray) only, where compressed bytes cannot
    /// clash with a delimiter.
    /// </summary>
    public enum CompressionType
    {
        None,
        /// <summary>GZip (System.IO.Compression.GZipStream).</summary>
        GZipStream,
        Gzip = GZipStream
    }
}
