using System;

namespace TWS_Constants
{
    /// <summary>
    /// Names of the device and CTI parameters read by the CTI servers.
    /// </summary>
    public static class ConstantParameters
    {
        /// <summary>Milliseconds to wait before answering a call automatically (int).</summary>
        public const String CFGDEV_WAIT_BEFORE_AUTOANSWER = "CFGDEV_WAIT_BEFORE_AUTOANSWER";

        /// <summary>Watchdog call of the PBX (OEM) is on for the user (bool).</summary>
        public const String CFGDEV_OEMWATCHDOG_CALL = "CFGDEV_OEMWATCHDOG_CALL";

        /// <summary>Divert a queued call with a pickup instead of a deflect (bool).</summary>
        public const String CFGDEV_DIVERT_QUEUECALL_AS_PICKUP = "CFGDEV_DIVERT_QUEUECALL_AS_PICKUP";

        /// <summary>Code dialled before a number to pass over the forwards (queues); same
        /// parameter as STWSMALParameter.BYPASSFORWARDCODE.</summary>
        public const String CFGDEV_BYPASS_FWD = "BYPASSFORWARDCODE";

        /// <summary>Resolve names of the parties of calls (bool).</summary>
        public const String CFGCTI_ISNAMESERVICEENABLE = "CFGCTI_ISNAMESERVICEENABLE";

        /// <summary>Resolve names in the background, without holding the event (bool).</summary>
        public const String CFGCTI_ISNAMESERVICEASYNC = "CFGCTI_ISNAMESERVICEASYNC";
    }
}
