/*
 * Runs a polling loop that, about once a minute, decides which directories to synchronize and
 * passes each one's Guid to CContext.Controllers.Contacts.SyncDirectory. Start blocks its calling
 * thread in that loop until Stop clears the shared static flag. Each pass builds an "HH:mm" string
 * and checks directories in three ways: by the SynchroTimespan interval, by a SynchroTimes value
 * equal to the current time, and by SynchroTimes "auto" at the configured nightly time. Each
 * candidate must also pass validDomain, which limits synchronization to the domains listed for
 * this server instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using SelleNia;
using TWS_Logger;
using Prironor.Trace;
using TWS_Interfaces;
using TWS_Constants;
using TWS_Database;
using System.Configuration;

namespace Telvirex.TWS.Server.TWS_GenericServices.TWS_DirectoryManager
{
    public class CDirectoryManagerSvc : MarshalByRefObject
    {
        /// <summary>
        /// Static, so it is shared by all instances; validDomain clears and refills it on each call
        /// that finds a domain list.
        /// </summary>
        static private List<string> domains = new List<string>();
        /// <summary>
        /// Static, so Stop on any instance ends a loop started by any other instance.
        /// </summary>
        private static bool _isStart;

        public void Start()
        {
            try
            {
                _isStart = true;

                CLogger.Info("Start");

                while (_isStart)
                {
                    DateTime dt = DateTime.Now;
                    // Pads to two digits, so 9:05 gives "09:05", the format compared against
                    // SynchroTimes and the nightly time parameter.
                    string hourString = dt.Hour < 10 ? "0" + dt.Hour.ToString() : dt.Hour.ToString();
                    string minuteString = dt.Minute < 10 ? "0" + dt.Minute.ToString() : dt.Minute.ToString();
                    string time = hourString + ":" + minuteString;
                    synchroDirectories(time);
                    // The loop sleeps until the start of the next minute after each pass, so each
                    // minute's time string is normally seen once.
                    DateTime next = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, 0).AddMinutes(1);
                    // The wait is measured from the current time, so a long pass shortens the
                    // sleep. If the pass ran past the next minute, no sleep happens and the next
                    // pass uses the new current minute.
                    TimeSpan wait = next - DateTime.Now;
                    if (wait > TimeSpan.Zero)
                        Thread.Sleep(wait);
                }
                CLogger.Info("Stopped");
            }
            catch (Exception ex)
            {
                // An exception that reaches here ends the loop, and Start returns without
                // restarting it.
                CLogger.Error(ex);
            }
        }

        public void Stop()
        {
            try
            {
                ClTrace.WriteLine("TWS_GenericServices.TWS_DirectoryManager.CDirectoryManagerSvc()->Stopping...");
                // Only clears the flag. The loop sees it after the current pass and sleep, so
                // stopping can take up to about a minute.
                _isStart = false;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, true);
            }
        }

        void synchroDirectories(string time)
        {
            try
            {
                CLogger.Info(time);
                DateTime start = DateTime.Now;

                // Defaults to "02:00". It matches only if the stored value uses the same
                // zero-padded "HH:mm" form.
                string timeSynchronizationDirectories = CContext.Controllers.Parameters.GetValue<string>("timeSynchronizationDirectories", "02:00");
                string frequencySynchronizationDirectories = CContext.Controllers.Parameters.GetValue<string>("frequencySynchronizationDirectories", "1");

                //Sychronization directories paramétrée got par défaut
                CDirectory[] synchroDirectories = CContext.Database.Queryable<CDirectory>().Where(d => d.SynchroTimespan > 0).ToArray();

                // A failure syncing one directory in the interval pass is logged and the pass goes
                // on. Any other failure is caught below, which ends the remaining passes for that
                // minute.
                if (synchroDirectories != null && synchroDirectories.Length > 0)
                {
                    foreach (CDirectory dir in synchroDirectories)
                    {
                        if (dir.Type == EDirectoryType.DISABLED || !validDomain(dir.Guid))
                            continue;

                        // Uses the start of this pass rather than the loop's time, but both
                        // normally fall in the same minute.
                        int mins = start.Minute;
                        double frequence = dir.SynchroTimespan / 60.0;

                        // frequence is above 1 for spans of more than 60, and only then is the
                        // count taken from minutes since midnight.
                        if (frequence > 1)
                            mins = start.Hour * 60 + start.Minute;

                        // With SynchroTimespan 15, frequence is 0.25, so the minute alone is
                        // tested and syncs run at :00, :15, :30 and :45. With 120, minutes since
                        // midnight are tested, giving 00:00, 02:00 and so on. With 45, only :00
                        // and :45 match, so the gaps are uneven.
                        if (mins % dir.SynchroTimespan == 0)
                        {
                            ClTrace.WriteLine("TWS_GenericServices.TWS_DirectoryManager.CDirectoryManagerSvc()->Start-{0}-{1}", dir.Guid, dir.Name);
                            try
                            {
                                CContext.Controllers.Contacts.SyncDirectory(dir.Guid);
                            }
                            catch (Exception ex)
                            {
                                CLogger.Error(ex, true);
                            }
                        }
                    }
                }

                //Synchronisation Horaire
                CDirectory[] results = CContext.Database.Queryable<CDirectory>().Where(d => d.SynchroTimes != null).ToArray<CDirectory>();

                if (results != null)
                {
                    foreach (CDirectory dir in results)
                    {
                        // SynchroTimes must equal the "HH:mm" string exactly. Entries set to
                        // "auto" never match here and are handled only by the nightly block.
                        if (dir.Type == EDirectoryType.DISABLED || dir.SynchroTimes != time)
                            continue;

                        if (validDomain(dir.Guid))
                        {
                            CLogger.Info("TWS_GenericServices.TWS_DirectoryManager.CDirectoryManagerSvc()->Start-{0}-{1}", dir.Guid.ToString(), dir.Name);
                            CContext.Controllers.Contacts.SyncDirectory(dir.Guid);
                        }
                    }
                }

                //Synchronisation nocturne si horaire correspondant
                if (timeSynchronizationDirectories == time)
                {
                    // Runs the same query as the hourly block again, then keeps only the
                    // directories whose SynchroTimes is "auto".
                    CDirectory[] results_auto = CContext.Database.Queryable<CDirectory>().Where(d => d.SynchroTimes != null).ToArray<CDirectory>();
                    ClTrace.WriteLine("TWS_GenericServices.TWS_DirectoryManager.CDirectoryManagerSvc()->Start-Synchro Auto");

                    if (results_auto != null)
                    {
                        foreach (CDirectory dir in results_auto)
                        {
                            if (dir.Type == EDirectoryType.DISABLED || dir.SynchroTimes != "auto")
                                continue;

                            if (validDomain(dir.Guid))
                            {
                                ClTrace.WriteLine("TWS_GenericServices.TWS_DirectoryManager.CDirectoryManagerSvc()->Start-{0}-{1}", dir.Guid.ToString(), dir.Name);
                                CContext.Controllers.Contacts.SyncDirectory(dir.Guid);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e, true);
            }
        }

        bool validDomain(string guid)
        {
            // If TWSInstance is not set in the app settings, every directory is accepted (see the
            // return at the end of this branch).
            string instance = ConfigurationManager.AppSettings["TWSInstance"];

            if (instance != null)
            {
                // The parameter key is "TWS_INSTANCE-" followed by the instance name. Its value is
                // a list of domain names separated by semicolons.
                string listDomains = CContext.Controllers.Parameters.GetValue("TWS_INSTANCE-" + instance, string.Empty);

                if (string.IsNullOrEmpty(listDomains))
                {
                    // With no domain list for the instance, this setting (default true) decides.
                    // When it is false, control falls through to the final return false.
                    bool syncAuto = CContext.Controllers.Parameters.GetValue<bool>("SynchroAutoIfNoInstance", true);

                    if (syncAuto) return true;
                }
                else if (!string.IsNullOrEmpty(listDomains) && listDomains.Length > 0)
                {
                    domains.Clear();
                    // Empty entries, as in "a;;b", are kept, but they can never match, because an
                    // empty domain name is rejected below.
                    foreach (string s in listDomains.Split(";".ToCharArray()))
                        domains.Add(s);

                    string domainName = string.Empty;
                    // If the directory is not in the cache, domainName stays empty and the method
                    // returns false.
                    CDirectory directory = CContext.Caches.Directory.Get(guid);
                    
                    if (directory != null)
                    {
                        domainName = CContext.Caches.Domain.Get(directory.DomainGuid).Name;
                    }

                    if (!string.IsNullOrEmpty(domainName))
                    {
                        foreach (string dName in domains)
                        {
                            // The comparison is exact and case-sensitive against the domain's
                            // Name.
                            if (dName == domainName) return true;
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return true;
            }

            return false;
        }
    }
}
