using System;

namespace TWS_Constants
{
    /// <summary>
    /// Fixed texts used as the application part of a generic message event.
    /// </summary>
    public static class EString
    {
        /// <summary>The message is the whole text of the event (no key/value parsing).</summary>
        public const String eAllText = "AllText";
    }
}
