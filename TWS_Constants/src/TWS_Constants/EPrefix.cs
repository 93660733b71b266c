using System;

namespace TWS_Constants
{
    /// <summary>
    /// Prefixes put before an identifier to make a second key for the same object.
    /// </summary>
    public static class EPrefix
    {
        /// <summary>Key of the twin of a call (transfer) in the calls table.</summary>
        public const String cTT = "TT";
    }
}
