namespace SytaTec
{
    public partial class SytaTec
    {
        /// <summary>
        /// Destination that NormalizeNumber treats like an empty one (the user's voice mail).
        /// </summary>
        private const string TWS_Nothing = "TWS_Nothing";
    }

    /// <summary>
    /// Presence values read by the busy filtering of TWS_MakeCallByDefaultDevice
    /// (CPresenceInfo.St and CPresenceInfo.StatusBusy).
    /// </summary>
    internal static class RaldaNo
    {
        public const string STATUS_CONTACT_WORKING = "working";
        public const string CONTACT_OCCUPIED = "occupied";
    }
}
