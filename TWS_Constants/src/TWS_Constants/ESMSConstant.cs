using System;

namespace TWS_Constants
{
    /// <summary>
    /// Defines constant values for ESMS. 
    /// </summary>
    public class ESMSConstant
    {
        /// <summary>
        /// Defines unknown owner guid.
        /// </summary>
        public const String UNKNOWN_OWNER_GUID = "2D3962F2-ED5A-43E8-A8B9-F04D7B1D1B9B";
    }
}
