/*
 * Runs a subclass's cleanup job at configured times of day. Start creates the subclass and a timer
 * that ticks once a minute. On each tick the subclass's GetTime list is checked against the
 * current hour and minute, and on a match Clean runs on a new thread. One static lock, shared by
 * every subclass, lets only one Clean run at a time.
 */
using System;
using System.Timers;
using System.Threading;
using TWS_Logger;
using TWS_Interfaces;
using TWS_Constants;
using System.Configuration.Assemblies;

namespace Telvirex.TWS.Server.TWS_GenericServices.Lib
{
    public class CCleaner
    {
        protected string time = null;
        private static object _locker = new object();

        /// <summary>
        /// T needs a public parameterless constructor for Activator; if creation fails, the error
        /// is logged and no timer starts.
        /// </summary>
        public static void Start<T>() where T:CCleaner
        {
            try
            {
                CCleaner cleaner = (CCleaner)Activator.CreateInstance(typeof(T));
                // A 60000 ms interval ticks once per minute, the same resolution as the HH:mm
                // comparison.
                System.Timers.Timer t = new System.Timers.Timer(60000);
                t.Elapsed += new ElapsedEventHandler(cleaner.timer_Elapsed);
                t.Start();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            string time = this.GetTime();
            if(this.compareTime(time))
            {
                Thread thread = new Thread(new ThreadStart(this.onClean));
                thread.Start();
            }
        }

        private void onClean()
        {
            // _locker is static, so cleans from different subclasses wait for each other.
            lock (_locker)
            {
                CLogger.Info("Clean starting");
                Clean();
                CLogger.Info("Clean finished");
            }
        }

        /// <summary>
        /// Subclasses must override Clean and GetTime, since the base versions throw.
        /// </summary>
        public virtual void Clean()
        {
            throw new NotSupportedException();
        }

        public virtual string GetTime()
        {
            throw new NotSupportedException();
        }

        private bool compareTime(string time)
        {
            try
            {
                // For example, "02:00;14:30" matches at 14:30; entries that fail to parse are
                // skipped.
                string[] strtime = time.Split(new char[] { ';' });
                foreach (string timestr in strtime)
                {
                    DateTime timedate;
                    if (DateTime.TryParse(timestr, out timedate))
                    {
                        string test = timedate.ToString("HH:mm");
                        string current = DateTime.Now.ToString("HH:mm");
                        if (test == current) return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return false;
            }
        }
    }
}
