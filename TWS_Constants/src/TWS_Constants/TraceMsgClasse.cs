using System;

namespace TWS_Constants
{
    /// <summary>
    /// Trace formats of the VTI device's call handling (arguments as the callers pass them).
    /// </summary>
    public static class TraceMsgClasse
    {
        /// <summary>{0} telcom id, {1} device.</summary>
        public const String ACCEPT_OFFERING_CALL = "[{1}] AcceptOfferingCall telcom {0}";
        /// <summary>{0} device.</summary>
        public const String ACCEPT_OFFERING_CALL_WITH_FORWARD = "[{0}] AcceptOfferingCall with forward";
        /// <summary>{0} telcom id, {1} device, {2} forward number.</summary>
        public const String ACCEPT_OFFERING_CALL_WITH_FORWARD2 = "[{1}] AcceptOfferingCall telcom {0} forwarded to {2}";
        /// <summary>{0} device.</summary>
        public const String ACCEPT_OFFERING_CALL_WITH_FORWARD_KO = "[{0}] AcceptOfferingCall with forward failed";
        /// <summary>{0} device.</summary>
        public const String ACCEPT_OFFERING_CALL_WITH_FORWARD_KO_ACTION_FORWARD = "[{0}] AcceptOfferingCall with forward failed: forward action refused";
        /// <summary>{0} device.</summary>
        public const String ACCEPT_OFFERING_CALL_WITH_FORWARD_KO_IS_COMNUM = "[{0}] AcceptOfferingCall with forward failed: the forward number is the device's own";
        /// <summary>{0} device.</summary>
        public const String ACCEPT_OFFERING_CALL_WITH_FORWARD_KO_NO_CONNECTION = "[{0}] AcceptOfferingCall with forward failed: no connection";
    }
}
