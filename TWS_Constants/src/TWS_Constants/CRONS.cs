using System;

namespace TWS_Constants
{
    /// <summary>
    /// Default run times of the scheduled tasks: a ';'-separated list of "HH:mm" local times,
    /// checked once a minute.
    /// </summary>
    public static class CRONS
    {
        /// <summary>Every day (whatever the day of week, month and year) at 03:00.</summary>
        public const String JOUR_SEMAINE_MOIS_ANNEE = "03:00";
    }
}
