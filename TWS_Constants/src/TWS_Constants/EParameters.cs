using System;

namespace TWS_Constants
{
    /// <summary>
    /// Names of server parameters read through the parameters controller.
    /// </summary>
    public static class EParameters
    {
        /// <summary>Logs every SIP message the parser reads (bool).</summary>
        public const String EPARAM_SIP_PARSER_DEBUG_MODE = "SIP_PARSER_DEBUG_MODE";
    }
}
