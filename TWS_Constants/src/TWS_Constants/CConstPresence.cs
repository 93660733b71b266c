using System;

namespace TWS_Constants
{
    /// <summary>
    /// Values of the TWS presence status (StatusBusy).
    /// </summary>
    public static class CConstPresence
    {
        public const String STATUS_BUSY = "BUSY";
    }
}
