using System;

namespace TWS_Constants
{
    /// <summary>
    /// Names of domain parameters read by the toolkit web service.
    /// </summary>
    public static class CTWSParameters
    {
        /// <summary>Refuse transfers to a busy user when the transfer is not appropriate (bool).</summary>
        public const String DOM_INAPPROPRIATE_BUSY_FILTERING = "DOM_INAPPROPRIATE_BUSY_FILTERING";
    }
}
