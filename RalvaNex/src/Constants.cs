namespace TWS_GenericServicesClass.DataContracts
{
    /// <summary>
    /// Names the rule engine's event clients announce to the event server.
    /// </summary>
    internal static class Constants
    {
        /// <summary>
        /// Name token of the client that sends the rule state notifications.
        /// </summary>
        public const string Client_UpdaterApplication = "TWS_UpdaterApplication";
    }
}
