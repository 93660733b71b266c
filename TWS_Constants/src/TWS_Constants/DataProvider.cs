using System;

namespace TWS_Constants
{
    /// <summary>
    /// Classes (queues) of the generic message events.
    /// </summary>
    public static class DataProvider
    {
        /// <summary>Data exchanged with a client module (the SIP plug-in's commands).</summary>
        public const String QUEUE_DATA_EXCHANGE = "DATA_EXCHANGE";
    }
}
