using System;

namespace TWS_Constants
{
    /// <summary>
    /// Names of the call supervision parameters read by the event server.
    /// </summary>
    public static class cnst
    {
        public const String Callsupervision_AUTO_DOMAIN_AUTORIZATION = "Callsupervision_AUTO_DOMAIN_AUTORIZATION";
        public const String Callsupervision_AUTORISATION = "Callsupervision_AUTORISATION";
    }
}
