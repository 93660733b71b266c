using System;
using System.Collections.Concurrent;
using TWS_Constants;
using TWS_Logger;

namespace TWS_Stats
{
    /// <summary>
    /// Presence history of the users as the event server sees it: a user is online from the
    /// moment one of its connections identifies itself until that connection is closed. The
    /// start of each open period is kept per user and application; a closed period is written to
    /// the log with its length.
    /// </summary>
    public static class CStatsManager
    {
        private static readonly ConcurrentDictionary<string, DateTime> m_OnlineSince = new ConcurrentDictionary<string, DateTime>();

        /// <summary>
        /// Forgets every open period, as at the start of the event server when no user is connected.
        /// </summary>
        public static void ResetStatsPresenceHistory()
        {
            m_OnlineSince.Clear();
        }

        /// <summary>
        /// Opens (isOnline) or closes the presence period of a user for an application.
        /// </summary>
        public static void SetStatsPresenceHistory(string userGuid, bool isOnline, EApplication application)
        {
            if (string.IsNullOrEmpty(userGuid))
                return;

            string key = application + "|" + userGuid;
            if (isOnline)
            {
                m_OnlineSince.TryAdd(key, DateTime.Now);
            }
            else
            {
                DateTime since;
                if (m_OnlineSince.TryRemove(key, out since))
                {
                    CLogger.Info("Presence history #0 #1: online from #2 for #3 s", application.ToString(), userGuid, since.ToString("yyyy-MM-dd HH:mm:ss"), (int)(DateTime.Now - since).TotalSeconds);
                }
            }
        }
    }
}
