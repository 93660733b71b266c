namespace Unigone.PopcTwsCti
{
    /// <summary>
    /// Trace formats of the POPC call-control requests: {0} the device, {1} the number or call
    /// the request names.
    /// </summary>
    public static class CPopcTwsCtiPreWork
    {
        public const string C_PI = "[{0}] POPC make call {1}";
        public const string C_RC = "[{0}] POPC clear connection {1}";
        public const string C_RH = "[{0}] POPC retrieve held call {1}";
        public const string C_XF = "[{0}] POPC transfer {1}";
        public const string C_DC = "[{0}] POPC divert call {1}";
        public const string C_FA = "[{0}] POPC facility {1}";
        public const string C_RF = "[{0}] POPC forward {1}";
    }

    /// <summary>
    /// Event-log formats of the POPC call-control requests: {0} the device.
    /// </summary>
    public static class CPopcTwsCtiPre
    {
        public const string ECN_Communication_0195 = "[{0}] POPC make call: the request could not be sent";
        public const string ECN_Communication_0196 = "[{0}] POPC make call: the request could not be sent";
    }
}
