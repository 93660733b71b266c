using System;

namespace TWS_Constants
{
    /// <summary>
    /// Names of switches kept as server parameters and read through the parameters controller.
    /// </summary>
    public static class ECookieKeys
    {
        /// <summary>Ignore a second "delivered" event of the same call (bool).</summary>
        public const String ApplyDoubleDeliverEventCheck = "ApplyDoubleDeliverEventCheck";
    }
}
