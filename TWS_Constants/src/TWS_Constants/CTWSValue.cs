using System;

namespace TWS_Constants
{
    /// <summary>
    /// Fixed texts put in records shown by the client.
    /// </summary>
    public static class CTWSValue
    {
        /// <summary>Summary of the notification of a new voice mail.</summary>
        public const String CLIENT_OVERVIEW_VOICEMAIL = "VOICEMAIL";
    }
}
