namespace TWS_LCSProxy
{
    /// <summary>
    /// Names of the parameters the gateway reads through the parameters controller.
    /// </summary>
    public static class gblConst
    {
        /// <summary>Boolean parameter: trace the SIP messages of the gateway.</summary>
        public const string TWS_TRACE_OK = "TWS_TRACE_OK";
    }
}
