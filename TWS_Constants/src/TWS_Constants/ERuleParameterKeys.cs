using System;

namespace TWS_Constants
{
    /// <summary>
    /// Keys of the rule parameters kept in the rules' parameter cache.
    /// </summary>
    public static class ERuleParameterKeys
    {
        /// <summary>Number of days a forward on no answer stays set.</summary>
        public const String CFUN = "CFUN";

        /// <summary>Number of days a "do not call forward" authorisation stays set.</summary>
        public const String DNCFA = "DNCFA";
    }
}
