/*
 * Base for scheduled server tasks. Start<T> creates the task, runs it at once if LaunchOnStarted
 * is true, and then checks every minute whether to run it again. A run happens when the current
 * local HH:mm matches one of the semicolon-separated times from GetTime, or on every tick when
 * IsRepeatable is true. Each run calls Clean on its own thread under one static lock.
 */
using System;
using System.Threading;
using TWS_Logger;

namespace Telvirex.TWS.Server.TWS_GenericServices.Lib
{
    public abstract class CTask
    {
        public abstract bool IsRepeatable { get; }
        public abstract bool LaunchOnStarted { get; }
        public abstract void Clean();
        public abstract string GetTime();
       
        /// <summary>
        /// The lock is static on the base class, so it is shared by every subclass. Only one Clean
        /// runs at a time across all task types, and overlapping runs wait.
        /// </summary>
        private static object Locker=new object();
        protected string time;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
        public static void Start<T>() where T : CTask
        {
            try
            {
                // T must have a public parameterless constructor. If creation fails, the error is
                // logged and no timer is started.
                var instance = (CTask)Activator.CreateInstance(typeof (T));
                if (instance.LaunchOnStarted)
                {
                    var t = new Thread(instance.Iterate);
                    t.Start();
                }
                // The timer fires every 60000 ms, which is one minute and matches the minute
                // granularity of IsInTheTime.
                var timer = new System.Timers.Timer(60000);
                timer.Elapsed += instance.Timer_Elapsed;
                timer.Start();
            }
            catch (Exception ex)
            {

                CLogger.Error(ex);
            }
            
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
        private void Timer_Elapsed(object sender,System.Timers.ElapsedEventArgs args)
        {
            var time = GetTime();
            // GetTime is read again on every tick, so a changed time parameter takes effect
            // without a restart.
            if (IsInTheTime(time) || IsRepeatable)
            {
                var t = new Thread(Iterate);
                t.Start();
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
        private void Iterate()
        {
            lock (Locker)
            {
                CLogger.Info("=== INIT ===");
                Clean();
                CLogger.Info("=== END ===");
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
        private bool IsInTheTime(string hoursparam)
        {

            try
            {
                if (string.IsNullOrWhiteSpace(hoursparam))
                    return false;
                // Example: for "02:30;14:00" at local 14:00, the second entry formats as "14:00"
                // and matches. Entries that fail to parse are skipped.
                var hours = hoursparam.Split(';');
                foreach (var hour in hours)
                {
                    DateTime time;
                    if (DateTime.TryParse(hour, out time))
                    {
                        var t = time.ToString("HH:mm");
                        var n = DateTime.Now.ToString("HH:mm");
                        if (t == n)
                        {
                            return true;
                        }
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
