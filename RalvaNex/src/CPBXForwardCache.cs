/*
 * Tracks string keys with the time each was first added, so callers can tell recently seen keys
 * apart. Add records a key and starts a 2-second timer. RemoveKey drops a key only once it is
 * older than 500 ms. Each tick purges keys older than one second, and a tick that finds the cache
 * empty stops the timer.
 */
using System.Collections.Generic;
using System.Linq;
using System.Timers;

using TWS_Database;

namespace RalvaNex
{
    public class CPBXForwardCache : Dictionary<string, System.DateTime>
    {
        private static Timer t;

        private static CPBXForwardCache _instance;
        public static CPBXForwardCache Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CPBXForwardCache();
                }
                return _instance;
            }
        }

        public CPBXForwardCache()
            : base()
        {
            t = new Timer();
            t.Elapsed += t_Elapsed;
            // Sweep period; with the one-second age limit in t_Elapsed, an untouched key lives
            // between about 1 and 3 seconds depending on when it lands relative to a tick.
            t.Interval = 2000;
            t.Enabled = false;
        }

        public void Add(string key)
        {
            lock (this)
            {
                // A duplicate key keeps its first timestamp, so re-adding it does not extend its
                // life.
                if (!this.ContainsKey(key))
                {
                    base.Add(key, System.DateTime.Now);
                }
            }

            lock (t)
            {
                if (!t.Enabled)
                {
                    t.Start();
                }
            }
        }


        public void RemoveKey(string key)
        {
            lock (this)
            {
                if (this.ContainsKey(key))
                {
                    // Example: a key added at T stays after a call at T+300 ms and is removed by a
                    // call at T+600 ms.
                    if ((System.DateTime.Now - this[key]).TotalMilliseconds > 500)
                    {
                        this.Remove(key);
                    }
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
                    var tBeenRemoved = (from entry in this where (now - entry.Value).TotalMilliseconds > 1000 select entry.Key).ToList();
                    tBeenRemoved.ForEach(a => { try { this.Remove(a); } catch (System.Exception ee) { TWS_Logger.CLogger.Error(ee); } });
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



    }
}
