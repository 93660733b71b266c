/*
 * Writes Windows event log entries filtered by a configured level. The static constructor reads
 * EventLog, EventSource and EventLevel, registers the source under that log if it is missing, and
 * keeps one EventLog object. Without an EventLog setting that object stays null and every entry is
 * dropped. Both WriteEvt overloads map the entry type to an importance and write only when it does
 * not exceed the level. Their own failures go to ClTrace.WriteLine, while ClTrace reports its
 * failures here.
 */
using System;
using System.Net.Sockets;
using System.Configuration;
using System.Diagnostics;
using System.Security.Permissions;
using System.Web.Mail;

namespace Prironor.Trace
{
    public class ClTraceEvt
    {
        static private EventLog m_EvtLog = null;
        static private string Source = null;
        static private string Name = null;
        /// <summary>
        /// Highest importance that gets written: Information 0, Warning 1, Error 2, FailureAudit 3,
        /// and 0 for any other type. A missing or non-numeric EventLevel gives 0, so only types
        /// mapped to 0 pass.
        /// </summary>
        static int Level = 0;
        static private object lockEvtTrace = new object();

        static ClTraceEvt()
        {
            try
            {
                Name = System.Configuration.ConfigurationSettings.AppSettings["EventLog"];
                Source = System.Configuration.ConfigurationSettings.AppSettings["EventSource"];
                string s = System.Configuration.ConfigurationSettings.AppSettings["EventLevel"];
                if (s == null)
                {
                    Level = 0;
                }
                else
                {
                    try { Level = Convert.ToInt32(s); }
                    catch { Level = 0; }
                }
                if (Name != null)
                {
                    if (Source == null)
                    {
                        // The source name defaults to the log name.
                        Source = Name;
                    }
                    // CreateEventSource registers Source under the Name log; the check keeps a
                    // later start from registering it a second time.
                    if (!EventLog.SourceExists(Source))
                    {
                        EventLog.CreateEventSource(Source, Name);
                    }
                    m_EvtLog = new EventLog();
                    m_EvtLog.Source = Source;
                }
            }
            catch (System.Exception e)
            {
                ClTrace.WriteLine("Exception: {0}", e.Message);
            }
        }
        public static void WriteEvt(string strFormat, EventLogEntryType type, params object[] args)
        {
            string strMessage;

            lock (lockEvtTrace)
            {
                try
                {
                    int importance = 0;
                    switch (type)
                    {
                        case EventLogEntryType.Information: importance = 0; break;
                        case EventLogEntryType.Warning: importance = 1; break;
                        case EventLogEntryType.Error: importance = 2; break;
                        case EventLogEntryType.FailureAudit: importance = 3; break;
                        default: importance = 0; break;
                    }
                    // Example: with Level 1, a Warning (1) is written and an Error (2) is skipped.
                    if (importance <= Level)
                    {
                        strMessage = String.Format(strFormat, args);
                        if (m_EvtLog != null)
                        {
                            m_EvtLog.WriteEntry(strMessage, type);
                        }
                    }
                }
                catch (System.Exception e)
                {
                    ClTrace.WriteLine("Exception: {0}", e.Message);
                }
            }
        }
        /// <summary>
        /// Same filtering, but also passes an event id, category 0 and raw binary data to
        /// WriteEntry.
        /// </summary>
        public static void WriteEvt(string strFormat, EventLogEntryType type, int id, byte[] data, params object[] args)
        {
            string strMessage;
            lock (lockEvtTrace)
            {
                try
                {
                    int importance = 0;
                    switch (type)
                    {
                        case EventLogEntryType.Information: importance = 0; break;
                        case EventLogEntryType.Warning: importance = 1; break;
                        case EventLogEntryType.Error: importance = 2; break;
                        case EventLogEntryType.FailureAudit: importance = 3; break;
                        default: importance = 0; break;
                    }
                    if (importance <= Level)
                    {
                        strMessage = String.Format(strFormat, args);
                        if (m_EvtLog != null)
                        {
                            m_EvtLog.WriteEntry(strMessage, type, id, 0, data);
                        }
                    }
                }
                catch (System.Exception e)
                {
                    ClTrace.WriteLine("Exception: {0}", e.Message);
                }
            }
        }
    }
}
