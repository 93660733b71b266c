using System;

namespace TWS_Constants
{
    /// <summary>
    /// Identifiers and names of the sets of a device (a one-number device has a second set).
    /// </summary>
    public static class TraceMsgClasseGenericClass
    {
        /// <summary>First (main) set.</summary>
        public const String Msg0 = "0";

        /// <summary>Second set.</summary>
        public const String Msg1 = "1";
    }
}
