namespace Telvirex.TWS.Server.Properties
{
    /// <summary>
    /// Texts of the CTI monitor's traces and event-log entries (the resources of the assembly).
    /// </summary>
    internal static class Resources
    {
        /// <summary>{0} domain, {1} message, {2} source, {3} stack.</summary>
        internal const string EVT003 = "[{0}] decoding error: {1}\nSource => {2}\n{3}";

        /// <summary>{0} domain, {1} invoke id, {2} result type.</summary>
        internal const string APP_RESULT_PDU = "[{0}] result of request {1}: {2}";

        /// <summary>{0} domain, {1} message, {2} source, {3} stack.</summary>
        internal const string APP_ERROR_DOMAIN_MESSAGE = "[{0}] error: {1}\nSource => {2}\n{3}";
    }
}
