namespace TWS_Constants
{
    /// <summary>
    /// Socket settings shared by the TCP links to the PBXs.
    /// </summary>
    public static class Constant
    {
        /// <summary>Send and receive buffer size of a PBX TCP link, in bytes.</summary>
        public const int BufferSize = 8192;
    }
}
