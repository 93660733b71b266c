/*
 * Caches CRules objects under keys built by GetID, with a one-minute timer that evicts stale
 * entries. Add stores a value and starts the timer. Each tick drops entries whose LastUpdate is
 * over a minute old unless KeepRulesInCacheWhileAdminUpdateOrMultiUpdates is set, and a tick that
 * finds the cache empty stops the timer.
 */
using System.Collections.Concurrent;
using System.Linq;
using TWS_Database;
using System.Timers;

namespace RalvaNex
{
    public class CRulesCache : ConcurrentDictionary<string, CRules>
    {
        private static Timer t;

        private static CRulesCache _instance;
        public static CRulesCache Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CRulesCache();
                }
                return _instance;
            }
        }

        public CRulesCache() : base ()
        {
            t = new Timer();
            t.Elapsed += t_Elapsed;
            t.Interval = 60000;
            t.Enabled = false;
        }

        

        public void Add(string key, CRules value)
        {
            lock (this)
            {
                // TryAdd leaves an existing entry untouched, so adding under a key already present
                // keeps the older CRules.
                TryAdd(key, value);
            }

            lock (t)
            {
                if (!t.Enabled)
                {
                    t.Start();
                }
            }
        }

        private void t_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (this.Count > 0)
            {
                lock (this)
                {
                    var now = System.DateTime.Now;
                    // Example: LastUpdate at T and a tick at T+90 s give 1.5 minutes, so the entry
                    // is removed unless its keep flag is true; flagged entries stay regardless of
                    // age.
                    var tBeenRemoved = 
                        (from entry in this where ((entry.Value.KeepRulesInCacheWhileAdminUpdateOrMultiUpdates== false) && (now - entry.Value.LastUpdate).TotalMinutes > 1 )select entry.Key).ToList();
                    tBeenRemoved.ForEach(a => { try { CRules r= null; TryRemove(a, out r); } catch (System.Exception ee) { TWS_Logger.CLogger.Error(ee); } });
                }
            }
            else if (t.Enabled)
            {
                lock (t)
                {
                    t.Stop();
                }
            }          
        }

        public static string GetID(string appGuid, string guidUser)
        {
            // Joins the parts with '~', so "a" and "b" give "a~b".
            return appGuid + "~" + guidUser;
        }
    }
}
