/*
 * Exposes fixed setting-name strings as static read-only properties, each backed by a private
 * static field whose value equals the property's name. The struct has no instance members, so it
 * is used only through its type name. Nothing shown assigns the fields after initialization, so
 * each getter always returns its initial string.
 */
namespace TWS_Constants
{
    public struct STWSMALParameter
    {
        /// <summary>
        /// The three temporary-directory keys come first. Renaming a property leaves the string its
        /// callers receive unchanged, since the value lives in the field.
        /// </summary>
        private static string waveMALDirectoryTemp = "WaveMALDirectoryTemp";
        public static string WaveMALDirectoryTemp
        {
            get { return waveMALDirectoryTemp; }
        }

        private static string waveAnnMALDirectoryTemp = "WaveAnnMALDirectoryTemp";
        public static string WaveAnnMALDirectoryTemp
        {
            get { return waveAnnMALDirectoryTemp; }
        }

        private static string waveAnnRULDirectoryTemp = "WaveAnnRULDirectoryTemp";
        public static string WaveAnnRULDirectoryTemp
        {
            get { return waveAnnRULDirectoryTemp; }
        }

        /// <summary>
        /// Final-directory keys come in MAL and RUL pairs for Wave, Ann and URLAnn entries, and
        /// changing one string affects only that one key.
        /// </summary>
        private static string usersWaveMALFinalDirectory = "UsersWaveMALFinalDirectory";
        public static string UsersWaveMALFinalDirectory
        {
            get { return usersWaveMALFinalDirectory; }
        }

        private static string usersWaveRULFinalDirectory = "UsersWaveRULFinalDirectory";
        public static string UsersWaveRULFinalDirectory
        {
            get { return usersWaveRULFinalDirectory; }
        }

        private static string usersAnnMALFinalDirectory = "UsersAnnMALFinalDirectory";
        public static string UsersAnnMALFinalDirectory
        {
            get { return usersAnnMALFinalDirectory; }
        }

        private static string usersAnnRULFinalDirectory = "UsersAnnRULFinalDirectory";
        public static string UsersAnnRULFinalDirectory
        {
            get { return usersAnnRULFinalDirectory; }
        }

        private static string usersURLAnnMALFinalDirectory = "UsersURLAnnMALFinalDirectory";
        public static string UsersURLAnnMALFinalDirectory
        {
            get { return usersURLAnnMALFinalDirectory; }
        }

        private static string usersURLAnnRULFinalDirectory = "UsersURLAnnRULFinalDirectory";
        public static string UsersURLAnnRULFinalDirectory
        {
            get { return usersURLAnnRULFinalDirectory; }
        }

        /// <summary>
        /// From here on the stored strings are all upper case, and each matches its upper-case
        /// property name exactly.
        /// </summary>
        private static string mailMsgTimeMax = "MAILMSGTIMEMAX";
        public static string MAILMSGTIMEMAX
        {
            get { return mailMsgTimeMax; }
        }

        private static string mediaFileTypeEmail = "MEDIAFILETYPEEMAIL";
        public static string MEDIAFILETYPEEMAIL
        {
            get { return mediaFileTypeEmail; }
        }

        private static string mediaFileTypeStorage = "MEDIAFILETYPESTORAGE";
        public static string MEDIAFILETYPESTORAGE
        {
            get { return mediaFileTypeStorage; }
        }

        private static string bypassForwardCode = "BYPASSFORWARDCODE";
        public static string BYPASSFORWARDCODE
        {
            get { return bypassForwardCode; }
        }

        /// <summary>
        /// This is the last key. A new key follows the same pattern: a private static field plus a
        /// static property that only has a getter.
        /// </summary>
        private static string vmTWSFirst = "VMTWSFIRST";
        public static string VMTWSFIRST
        {
            get { return vmTWSFirst; }
        }
    }
}
