using zdWdd3rrDUOUjdX7HV;

namespace TWS_SecurityController
{
    /// <summary>
    /// The security service's settings.
    /// </summary>
    public static class CSecurityService
    {
        /// <summary>
        /// Name of the licence file in ConfigPath. SaveLicenceFile writes it and then re-initialises
        /// LicenseManager so that the new content applies, so it is the file LicenseManager reads.
        /// </summary>
        public static string LicenceFileName
        {
            get { return StringDecoder.MkSetJ7FlQ(0x00000390); }
        }
    }
}
