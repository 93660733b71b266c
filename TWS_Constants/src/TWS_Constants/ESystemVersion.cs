namespace TWS_Constants
{
    /// <summary>
    /// Version of the system a client or a profile belongs to. Release values are the version
    /// times 1000 (4.1 = 4100), so ESystemVersionComparer can compare major versions by dividing
    /// by 1000; the sNNN spellings name the same releases.
    /// </summary>
    public enum ESystemVersion
    {
        WorkGroup = 1,
        TWSv4 = 4000,
        TWSv41 = 4100,
        TWSv42 = 4200,
        TWSv43 = 4300,
        TWSv5 = 5000,
        s400 = TWSv4,
        s410 = TWSv41,
        s420 = TWSv42,
        s430 = TWSv43,
        s500 = TWSv5,
        TWS50 = TWSv5,
        /// <summary>
        /// The current 4.3 client: BelmeRa's profile of a 4.3.x client is GetProfile(token), which
        /// passes TWS; the parameters controller answers the 4.x versions only.
        /// </summary>
        TWS = TWSv43
    }
}
