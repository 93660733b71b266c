using System;

namespace TWS_Constants
{
    /// <summary>
    /// Licences of the suite.
    /// </summary>
    public static class CLicence
    {
        /// <summary>
        /// Applications licenced per user, by the short name the licence lists and
        /// CTwsApplicationsGuids.Parse gives. They follow the order of the application codes, the
        /// media channel applications (recording server, Vis) apart.
        /// </summary>
        public static class UserLicenceType
        {
            public const String Configuration = "TWS-CAL";
            public const String Operation = "TWS-ALT";
            public const String Monitoring = "TWS-PHP";
            public const String Datawarehouse = "TWS-VIP";
            public const String SFIPlusVision = "TWS-MAL";
            public const String SFIPlusMaps = "TWS-RUL";
            public const String SFIPlusColorAndAspect = "TWS-STA";
            public const String SFIPlusPrint = "TWS-STE";
            public const String SFIPlusAction = "TWS-OMK";
            public const String SFIPlusAudioOut = "TWS-CNV";
            public const String SFIPlusReporting = "TWS-CNF";
            public const String SFIPlusPrediction = "TWS-TLK";
            public const String SurferButton = "TWS-POR";
            public const String CWU = "TWS-NVW";
            public const String Metron = "TWS-EDY";
            public const String AreaSelectAndComputationInMap = "TWS-RCC";
        }
    }
}
