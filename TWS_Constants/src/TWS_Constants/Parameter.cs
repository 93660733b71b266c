using System;

namespace TWS_Constants
{
    /// <summary>
    /// Names of the parameters of the server's scheduled tasks.
    /// </summary>
    public static class Parameter
    {
        /// <summary>Times ("HH:mm;HH:mm") at which statistics and call history are cleaned.</summary>
        public const String CRON_CLEAN_STATS = "CRON_CLEAN_STATS";

        /// <summary>Days of call history kept (int).</summary>
        public const String NOMBRE_JOURS_Historique = "NOMBRE_JOURS_Historique";

        /// <summary>Days documents are kept (int).</summary>
        public const String DOCUMENT_DAY_PERIOD = "DOCUMENT_DAY_PERIOD";

        /// <summary>Folder of the recorded videos.</summary>
        public const String VIDEOS_DIRECTORY = "VIDEOS_DIRECTORY";

        /// <summary>Check that the suite's services run and start them (bool).</summary>
        public const String CHECK_SERVICES = "CHECK_SERVICES";
    }
}
