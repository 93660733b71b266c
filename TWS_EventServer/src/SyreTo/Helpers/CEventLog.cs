/*
 * Appends event records as CSV lines to daily files in an eventLogs folder beside the entry
 * assembly. LogEvent checks the user or PO switch and builds the path and timestamp on the
 * caller's thread. It then queues LogInFile on a task. LogInFile applies a per-id filter that is
 * cached for TIMERINTERVALL milliseconds, and appends under a lock kept for each path. All state
 * is static and shared by every caller.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Runtime.Caching;
using System.Threading.Tasks;
using SelleNia;
using TWS_Logger;

namespace SyreTo.Helpers
{
    public class CEventLog
    {
        #region Properties

        /// <summary>
        /// Folder name joined to the entry assembly directory; LogEvent stores the resolved result
        /// in _eventLogFolderPath.
        /// </summary>
        private static string _eventLogFolder = "eventLogs";
        private static string _eventLogFolderPath;

        /// <summary>
        /// Process-wide memory cache holding per-client WriteEventLog flags under keys prefixed
        /// with writeEventLog.
        /// </summary>
        private static ObjectCache _eventFilterCache = System.Runtime.Caching.MemoryCache.Default;

        /// <summary>
        /// Lifetime in milliseconds of each cached filter flag; 10000 means a changed WriteEventLog
        /// parameter is seen within about 10 seconds.
        /// </summary>
        public static int TIMERINTERVALL = 10000;
        /// <summary>
        /// One lock object per full file path, so tasks writing the same file append one at a time
        /// while different files proceed in parallel; entries are only ever added.
        /// </summary>
        private static ConcurrentDictionary<string, object> _locks = new ConcurrentDictionary<string, object>();

        /// <summary>
        /// Null until the first LogEventToPO read; after that the value is kept for the life of the
        /// process, so this class does not see later parameter changes.
        /// </summary>
        private static bool? _logEventToPO = null;
        public static bool LogEventToPO
        {
            get
            {
                if (!_logEventToPO.HasValue)
                {
                    _logEventToPO = CContext.Controllers.Parameters
                                                        .GetValue<bool>("LogEventToPO",
                                                                     false,
                                                                     null,
                                                                     "DEV");
                }

                return _logEventToPO.HasValue && _logEventToPO.Value == true ?
                                                                       true :
                                                                       false;
            }
        }


        private static bool? _logEventToUser = null;
        public static bool LogEventToUser
        {
            get
            {
                if (!_logEventToUser.HasValue)
                {
                    _logEventToUser = CContext.Controllers.Parameters
                                                          .GetValue<bool>("LogEventsOnUsersConfiguration",
                                                                       false,
                                                                       null,
                                                                       "DEV");
                }

                return _logEventToUser.HasValue && _logEventToUser.Value == true ?
                                                                       true :
                                                                       false;
            }
        }

        private static bool? _logEventFilter = null;
        public static bool LogEventFilter
        {
            get
            {
                if (!_logEventFilter.HasValue)
                {
                    _logEventFilter = CContext.Controllers.Parameters
                                                          .GetValue<bool>("LogEventFilter",
                                                                       false,
                                                                       null,
                                                                       "DEV");
                }

                return _logEventFilter.HasValue && _logEventFilter.Value == true ?
                                                                       true :
                                                                       false;
            }
        }

        #endregion

        #region Filtering

        /// <summary>
        /// Returns whether records for a client may be written. With the filter off, it returns
        /// true for any input. With the filter on and a null or empty client, it returns false.
        /// Otherwise it returns the client's WriteEventLog parameter, served from cache until that
        /// entry expires.
        /// </summary>
        private static bool Filtering(string clientDescription)
        {
            bool result = !LogEventFilter;

            if (!string.IsNullOrEmpty(clientDescription) && LogEventFilter)
            {
                // Client-specific key: client C1 gives writeEventLogC1, so each client's flag
                // expires on its own.
                string writeKey = "writeEventLog" + clientDescription;

                if (!_eventFilterCache.Contains(writeKey))
                {
                    result = CContext.Controllers.Parameters
                                                 .GetValue<bool>("WriteEventLog",
                                                              false,
                                                              clientDescription,
                                                              "DEV");
                    // Absolute expiry TIMERINTERVALL ms from now; after that Contains fails and
                    // the parameter is read again.
                    _eventFilterCache.Add(writeKey,
                                          result,
                                          new DateTimeOffset(DateTime.Now.AddMilliseconds(TIMERINTERVALL)));
                }
                else
                {
                    result = (bool)_eventFilterCache.Get(writeKey);
                }
            }

            return result;
        }

        #endregion


        #region Logging Operations

        /// <summary>
        /// Batch entry point: wraps the payload in an Event element and logs it as a user event
        /// once per id, so each id gets its own file; null or empty arrays do nothing.
        /// </summary>
        public static void LogEvent(string[] ids,string eventType,string eventString)
        {
            if (ids != null && ids.Length > 0)
            {
                foreach (string id in ids)
                    LogEvent(true,id,eventType,"<Event>"+eventString+"</Event>");
            }
        }
        /// <summary>
        /// Writes nothing when the payload is empty or the matching user or PO switch is off. Path
        /// and timestamp are fixed here, before the task starts, so the record carries the call
        /// time; exceptions are logged, not thrown.
        /// </summary>
        public static void LogEvent(bool isUserNotPo,string id, string eventType, string eventString)
        {
            try
            {
                if (!string.IsNullOrEmpty(eventString))
                {
                    if (
                        (isUserNotPo && LogEventToUser) ||
                        (!isUserNotPo && LogEventToPO)
                        )
                    {
                        // Resolved once on first use; the code base URI is converted to a local
                        // path so Path can parse the entry assembly location.
                        if (string.IsNullOrEmpty(_eventLogFolderPath))
                        {
                            _eventLogFolderPath = Path.GetDirectoryName(
                              new Uri(Assembly.GetEntryAssembly()
                                      .GetName()
                                      .CodeBase).LocalPath);

                            _eventLogFolderPath = Path.Combine(_eventLogFolderPath,
                                                               _eventLogFolder);
                        }

                        if (!Directory.Exists(_eventLogFolderPath))
                        {
                            Directory.CreateDirectory(_eventLogFolderPath);
                        }

                        DateTime dt = DateTime.Now;
                        // Parts are joined without separators or padding: type Alarm, id C1, month
                        // 3, day 7 gives Alarm_C1_ followed by the year, then 37.csv.
                        string fileName = eventType + "_" + id + "_" + dt.Year + dt.Month + dt.Day + ".csv";

                        string fullFilePath = Path.Combine(_eventLogFolderPath, fileName);

                    
                        var tup = new Tuple<bool, string, DateTime, string, string>(isUserNotPo, fullFilePath, dt, id, eventString);

                        // Fire-and-forget: the caller does not wait, and write failures surface
                        // only through CLogger inside LogInFile.
                        Task.Factory.StartNew(() =>
                        {
                            LogInFile(tup);
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

     
        /// <summary>
        /// Task body: unpacks the tuple built by LogEvent, checks the filter for the id, then
        /// appends one line under that file's lock.
        /// </summary>
        public static void LogInFile(object state)
        {
            Tuple < bool, string, DateTime, string, string> tup =
                ((Tuple<bool, string, DateTime, string, string>)state);

            bool isUserNotPo= tup.Item1;
            string fullFilePath = tup.Item2;
            DateTime dt = tup.Item3;
            string id = tup.Item4;
            string eventString = tup.Item5;

            bool addKey = true;
            try
            {
                // The id doubles as the client description for filtering.
                if (Filtering(id) &&
                    !string.IsNullOrEmpty(fullFilePath))
                {
                    if (!_locks.ContainsKey(fullFilePath))
                    {
                        // TryAdd can lose a race with another task adding the same path; the
                        // ContainsKey fallback still finds that task's lock object.
                        addKey = _locks.TryAdd(fullFilePath, new object()) || _locks.ContainsKey(fullFilePath);
                    }

                    if (addKey)
                    {
                        // Every writer of this path shares this object, so lines from concurrent
                        // tasks in this process do not interleave.
                        lock (_locks[fullFilePath])
                        {
                            // Opens in append mode, creating the file if absent, and closes it
                            // after each line.
                            using (StreamWriter sw = new StreamWriter(fullFilePath, true))
                            {
                                // Columns are short date, long time, milliseconds, User or PO,
                                // then the payload; the date and time formats follow the current
                                // culture.
                                sw.WriteLine(dt.ToShortDateString() + "," +
                                    dt.ToLongTimeString() + "," +
                                    dt.Millisecond + "," +
                                    (isUserNotPo ? "User" : "PO") + "," +
                                    eventString);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
        #endregion
    }
}
