/*
 * Routes timestamped trace lines to one of four sinks chosen by the TraceType setting: a named
 * pipe, a rotating file, the console, or a UDP syslog endpoint. All state is static and shared.
 * The static constructor, the instance constructor and ReConnect each load settings or reset
 * counters, then call Init to open the sink. For files, WriteLine calls ChangeStreamWriter before
 * each write so that date or size rotation happens first. Failures are reported through ClTraceEvt
 * rather than thrown, and SendMail mails one message to the configured mailbox.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Collections;
using System.Text;
using System.Runtime.InteropServices;
using System.Configuration;
using System.Diagnostics;
using System.Security.Permissions;
using System.Web.Mail;

namespace Prironor.Trace
{
    public class ClTrace
    {
        /// <summary>
        /// P/Invoke declarations used only for the named-pipe sink; CreateFile returns the raw
        /// handle as an int, with -1 meaning the open failed.
        /// </summary>
        public class Win32
        {
            [DllImport("kernel32", SetLastError = true)]
            public static extern int CreateFile(
            string filename,
            uint desiredAccess,
            uint shareMode,
            uint attributes,
            uint creationDisposition,
            uint flagsAndAttributes,
            uint templateFile
            );

            [DllImport("kernel32", SetLastError = true)]
            public static extern int CloseHandle(
            IntPtr Handle
            );
        }

        /// <summary>
        /// Win32 values: open only an object that already exists, with write access.
        /// </summary>
        const uint OPEN_EXISTING = 3;
        const uint GENERIC_WRITE = 0x40000000;

        /// <summary>
        /// Pipe handle from CreateFile, kept so DisConnect can close it.
        /// </summary>
        private static int handle;
        /// <summary>
        /// Current output stream and writer; each file rotation replaces them, and WriteLine writes
        /// through sw directly.
        /// </summary>
        public static FileStream fs;
        public static StreamWriter sw;

        /// <summary>
        /// flgConnected gates pipe, file and console output in WriteLine; flgSysLog separately
        /// gates the syslog copy, so one message can go to both.
        /// </summary>
        private static bool flgConnected = false;
        private static bool flgSysLog = false;

        private static string SysLogName;

        /// <summary>
        /// NAMEPIPE, FILE, SYSLOG or CONSOLE; after Init any other value leaves both output flags
        /// false, so WriteLine writes nothing.
        /// </summary>
        private static string TraceType;
        private static string traceFile;
        /// <summary>
        /// Setting the path also takes traceFileDir from the text before the last backslash, e.g.
        /// "logs\app.txt" gives "logs"; a path without a backslash leaves traceFileDir as it was.
        /// </summary>
        private static string TraceFile
        {
            set
            {
                traceFile = value;
                if (traceFile != null)
                {
                    int i = traceFile.LastIndexOf("\\");
                    if (i >= 0)
                    {
                        traceFileDir = traceFile.Substring(0, traceFile.LastIndexOf("\\"));
                    }
                }
            }
            get
            {
                return traceFile;
            }
        }
        private static string traceFileDir;
        /// <summary>
        /// Configured path before any date or time suffix; every rotated name is built from it, so
        /// suffixes never pile up.
        /// </summary>
        private static string TraceFileOriginal;
        /// <summary>
        /// DATE or SIZE selects the rotation rule for FILE output; any other value means one
        /// truncated file.
        /// </summary>
        private static string TraceMake;

        /// <summary>
        /// From the TraceLimit setting "a;b": with DATE, a is how many dated files to keep; with
        /// SIZE, a is the size in megabytes that starts a new file and b is how many files to keep.
        /// Zero or -1 turns that limit off.
        /// </summary>
        private static int TraceLimit;
        private static int TraceLimitCount = -1;
        private static string MailBox;
        private static string FromBox;
        private static string Subject;

        private static int fileCount;
        /// <summary>
        /// Zero until the first file open in this process; SIZE and plain modes use it to force
        /// that first open, and DefineStreamWriter_OC uses it to choose between appending and
        /// truncating.
        /// </summary>
        private static int countAccess = 0;

        /// <summary>
        /// yyyy_MM_dd of the current DATE file, where null forces a new file; tabDate lists the
        /// files opened in this process, oldest first, so the oldest can be deleted once the limit
        /// is passed.
        /// </summary>
        private static string firstDate;
        private static string curDate;
        private static ArrayList tabDate = new ArrayList();

        /// <summary>
        /// UDP socket and target endpoint for syslog, set by StartSysLog.
        /// </summary>
        private static Socket s = null;
        private static IPEndPoint lcPoint;

        /// <summary>
        /// WriteLine takes this lock first and typeof(ClTrace) second; SendMail takes only the
        /// latter.
        /// </summary>
        private static object lockTrace = new object();

        static ClTrace()
        {
            try
            {
                TraceType = System.Configuration.ConfigurationSettings.AppSettings["TraceType"];
                TraceMake = System.Configuration.ConfigurationSettings.AppSettings["TraceMake"];
                TraceFile = System.Configuration.ConfigurationSettings.AppSettings["TraceFile"];
                TraceFileOriginal = TraceFile;
                try
                {
                    // A missing TraceLimit setting throws on Split and falls back to no limits;
                    // "5" gives TraceLimit 5 and TraceLimitCount -1, while "5;10" gives 5 and 10.
                    String[] vsSplit = ConfigurationSettings.AppSettings["TraceLimit"].Split(';');
                    TraceLimit = (vsSplit.Length > 0) ? Convert.ToInt32(vsSplit[0]) : 0;
                    TraceLimitCount = (vsSplit.Length > 1) ? Convert.ToInt32(vsSplit[1]) : -1;
                }
                catch
                {
                    TraceLimit = 0;
                    TraceLimitCount = -1;
                }
                try
                {
                    MailBox = System.Configuration.ConfigurationSettings.AppSettings["MailBox"];
                    FromBox = System.Configuration.ConfigurationSettings.AppSettings["FromBox"];
                    Subject = System.Configuration.ConfigurationSettings.AppSettings["Subject"];
                }
                catch
                {
                    MailBox = "";
                    Subject = "";
                }
                // Init runs last because it reads the values set above, including TraceMake and
                // TraceFileOriginal through ChangeStreamWriter.
                Init(TraceType, TraceFile, System.Configuration.ConfigurationSettings.AppSettings["EventLog"]);
            }
            catch (System.Exception e)
            {
                ClTraceEvt.WriteEvt("Exception: {0}\n{1}\n{2}", EventLogEntryType.Error, e.Message, e.Source, e.StackTrace);
            }
        }
        /// <summary>
        /// Reinitialises the shared static state with the given type and path. TraceMake and the
        /// limits keep the values read by the static constructor, which has already run.
        /// </summary>
        public ClTrace(string traceType, string traceFile, string eventLog)
        {
            flgConnected = false;
            flgSysLog = false;
            tabDate = new ArrayList();
            curDate = null;
            countAccess = 0;
            try
            {
                TraceType = traceType;
                TraceFile = traceFile;
                TraceFileOriginal = TraceFile;
                Init(TraceType, TraceFile, eventLog);
            }
            catch (System.Exception e)
            {
                ClTraceEvt.WriteEvt("Exception: {0}\n{1}\n{2}", EventLogEntryType.Error, e.Message, e.Source, e.StackTrace);
            }
        }
        /// <summary>
        /// Opens the sink for traceType. Each type test stands alone, so an unknown type opens
        /// nothing. For SYSLOG, the traceFile argument carries the IP address and eventLog the
        /// name.
        /// </summary>
        private static void Init(string traceType, string traceFile, string eventLog)
        {
            try
            {
                TraceType = traceType;
                TraceFile = traceFile;
                if (TraceType == "NAMEPIPE")
                {
                    // Connects to a pipe that must already be served by another process; if none
                    // is listening, the handle is -1, flgConnected stays false and later writes
                    // are dropped.
                    handle = Win32.CreateFile("\\\\.\\pipe\\trace", GENERIC_WRITE, 0, 0, OPEN_EXISTING, 0, 0);
                    if (handle != -1)
                    {
                        flgConnected = true;
                        fs = new FileStream(new IntPtr(handle), FileAccess.Write);
                        sw = new StreamWriter(fs, System.Text.Encoding.ASCII);
                        sw.AutoFlush = true;
                        // Written only after flgConnected is set, because WriteLine drops messages
                        // while it is false.
                        WriteLine("Open Trace");
                    }
                }
                if (TraceType == "FILE")
                {
                    // In DATE and SIZE modes, this first call opens the file at once, because
                    // curDate is null or countAccess is zero.
                    ChangeStreamWriter();
                }
                if (TraceType == "SYSLOG")
                {
                    string EventLog = eventLog;
                    StartSysLog(TraceFile, EventLog);
                }
                if (TraceType == "CONSOLE")
                {
                    flgConnected = true;
                }
            }
            catch (System.Exception e)
            {
                ClTraceEvt.WriteEvt("Exception: {0}\n{1}\n{2}", EventLogEntryType.Error, e.Message, e.Source, e.StackTrace);
            }
        }
        /// <summary>
        /// Runs before every file write. DATE rolls when the day changes; SIZE rolls when the open
        /// file reaches TraceLimit MB; any other mode opens the file once, truncating it.
        /// </summary>
        private static void ChangeStreamWriter()
        {
            DateTime now = DateTime.Now;
            if (TraceType == "FILE")
            {
                if (TraceMake == "DATE")
                {
                    Boolean change = false;
                    int index;
                    if (curDate != null)
                    {
                        // curDate and the new date string have the same length, so IndexOf finds a
                        // match only when they are equal; a change of calendar day therefore opens
                        // a new dated file.
                        index = curDate.IndexOf(GetShortStringWithDateTime(now));
                        change = (index < 0);
                    }
                    if ((curDate == null) || change)
                    {
                        curDate = GetShortStringWithDateTime(now);
                        ChangeFileName(now);
                        DefineStreamWriter_OC();
                    }
                    // Only one file is removed per call, so an excess shrinks one write at a time.
                    // Files from earlier processes are not in tabDate and are not removed here.
                    if ((TraceLimit > 0) && (tabDate.Count > TraceLimit))
                    {
                        if (File.Exists((string)tabDate[0]))
                        {
                            File.Delete((string)tabDate[0]);
                        }
                        tabDate.RemoveAt(0);
                    }
                }
                else if (TraceMake == "SIZE")
                {
                    // Rotates on the first write, or once the open file reaches the limit:
                    // TraceLimit 5 means 5 * 1024 * 1024 = 5242880 bytes.
                    if ((countAccess == 0) || ((TraceLimit > 0) && (sw.BaseStream.Length >= (TraceLimit * 1024 * 1024))))
                    {
                        ChangeFileName(now);
                        DefineStreamWriter_OC();
                    }
                    // Same pruning as DATE, but bounded by the second TraceLimit value.
                    if ((TraceLimitCount > 0) && (tabDate.Count > TraceLimitCount))
                    {
                        if (File.Exists((string)tabDate[0]))
                        {
                            File.Delete((string)tabDate[0]);
                        }
                        tabDate.RemoveAt(0);
                    }
                }
                else
                {
                    // FileMode.Create truncates, so the file is opened once and kept open.
                    if (countAccess == 0)
                    {
                        countAccess++;
                        DefineStreamWriter_C();
                    }
                }
            }
        }
        /// <summary>
        /// Closes the current stream and opens TraceFile. On the first open in the process, an
        /// existing file is reopened and appended to behind a separator line. Every later open is a
        /// rotation to a fresh name and truncates.
        /// </summary>
        private static void DefineStreamWriter_OC()
        {
            // The post-increment makes countAccess nonzero here, which stops SIZE mode from
            // reopening the file on every write.
            bool fileAccess = (((countAccess++) == 0) && (File.Exists(TraceFile)));

            if (fs != null)
            {
                fs.Close();
            }

            // Creates the log directory on demand, so the configured folder need not exist
            // beforehand.
            if (traceFileDir != null && traceFileDir != "" && !Directory.Exists(traceFileDir))
            {
                Directory.CreateDirectory(traceFileDir);
            }

            if (fileAccess)
            {
                fs = new FileStream(TraceFile, FileMode.OpenOrCreate, FileAccess.ReadWrite);
            }
            else
            {
                fs = new FileStream(TraceFile, FileMode.Create, FileAccess.Write);
            }
            if (fs != null)
            {
                // Set before the separator lines, since WriteLine drops output while the flag is
                // false. Those nested WriteLine calls re-enter locks this thread already holds,
                // which Monitor allows. Their ChangeStreamWriter call sees curDate or countAccess
                // already updated, so it does not reopen the file.
                flgConnected = true;
                sw = new StreamWriter(fs, System.Text.Encoding.ASCII);
                if (fileAccess)
                {
                    sw.BaseStream.Seek(0, SeekOrigin.End);
                    WriteLine("--------------------------------");
                    WriteLine("Open trace on new process");
                }
                sw.AutoFlush = true;
            }
        }
        /// <summary>
        /// Opens TraceFile truncated for plain FILE mode, with no append and no separator.
        /// </summary>
        private static void DefineStreamWriter_C()
        {
            if (fs != null)
            {
                fs.Close();
            }
            if (traceFileDir != null && traceFileDir != "" && !Directory.Exists(traceFileDir))
            {
                Directory.CreateDirectory(traceFileDir);
            }
            fs = new FileStream(TraceFile, FileMode.Create, FileAccess.Write);
            if (fs != null)
            {
                flgConnected = true;
                sw = new StreamWriter(fs, System.Text.Encoding.ASCII);
                sw.AutoFlush = true;
            }
        }
        /// <summary>
        /// Builds yyyy_MM_dd__HH_mm_ss with each part padded to two digits and Hour in 0-23; for
        /// example, 9:05:07 gives 09_05_07 as the time part. SIZE names use it, so each rotation
        /// gets a distinct name unless two happen within one second.
        /// </summary>
        private static string GetStringWithDateTime(DateTime date)
        {
            string d, m, y, h, mn, s;
            d = date.Day.ToString();
            m = date.Month.ToString();
            y = date.Year.ToString();
            h = date.Hour.ToString();
            mn = date.Minute.ToString();
            s = date.Second.ToString();
            if (d.Length == 1)
            {
                d = "0" + d;
            }
            if (m.Length == 1)
            {
                m = "0" + m;
            }
            if (y.Length == 1)
            {
                y = "0" + y;
            }
            if (h.Length == 1)
            {
                h = "0" + h;
            }
            if (mn.Length == 1)
            {
                mn = "0" + mn;
            }
            if (s.Length == 1)
            {
                s = "0" + s;
            }
            return y + "_" + m + "_" + d + "__" + h + "_" + mn + "_" + s;
        }
        /// <summary>
        /// Date only, yyyy_MM_dd; used both for DATE file names and for the day-change test.
        /// </summary>
        private static string GetShortStringWithDateTime(DateTime date)
        {
            string d, m, y;
            d = date.Day.ToString();
            m = date.Month.ToString();
            y = date.Year.ToString();
            if (d.Length == 1)
            {
                d = "0" + d;
            }
            if (m.Length == 1)
            {
                m = "0" + m;
            }
            if (y.Length == 1)
            {
                y = "0" + y;
            }
            return y + "_" + m + "_" + d;
        }
        /// <summary>
        /// Inserts "_" plus strDate before the last dot of the original path: "trace.log" with "X"
        /// gives "trace_X.log", and "trace" with no dot gives "trace_X".
        /// </summary>
        private static string GetFileNameWithDate(string strDate)
        {
            string fileName;
            int index = TraceFileOriginal.LastIndexOf(".");
            if (index < 0)
            {
                index = TraceFileOriginal.Length;
            }
            fileName = TraceFileOriginal.Substring(0, index) + "_" + strDate + TraceFileOriginal.Substring(index, TraceFileOriginal.Length - index);
            return fileName;
        }
        /// <summary>
        /// Builds the same name as GetFileNameWithDate; SIZE mode passes the full timestamp.
        /// </summary>
        private static string GetFileNameS(string strDate)
        {
            string fileName;
            int index = TraceFileOriginal.LastIndexOf(".");
            if (index < 0)
            {
                index = TraceFileOriginal.Length;
            }
            fileName = TraceFileOriginal.Substring(0, index) + "_" + strDate + TraceFileOriginal.Substring(index, TraceFileOriginal.Length - index);
            return fileName;
        }
        /// <summary>
        /// Replaces TraceFile with a name derived from TraceFileOriginal and records it in tabDate
        /// for pruning. A null or empty path, or a mode other than DATE or SIZE, leaves it
        /// unchanged.
        /// </summary>
        private static void ChangeFileName(DateTime now)
        {
            if (TraceType == "FILE" && TraceFile != null && TraceFile != string.Empty)
            {
                if (TraceMake == "DATE")
                {
                    TraceFile = GetFileNameWithDate(GetShortStringWithDateTime(now));
                    tabDate.Add(TraceFile);
                    fileCount++;
                }
                else if (TraceMake == "SIZE")
                {
                    TraceFile = GetFileNameS(GetStringWithDateTime(now));
                    tabDate.Add(TraceFile);
                }
            }
        }

        /// <summary>
        /// Port 514 is the standard syslog UDP port. IPAddress.Parse needs a literal address and
        /// throws otherwise; when called through Init, that exception is caught and logged.
        /// </summary>
        public static void StartSysLog(string Ip, string Name)
        {
            SysLogName = Name;
            s = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            lcPoint = new IPEndPoint(IPAddress.Parse(Ip), 514);
            flgSysLog = true;
            WriteLine("Start SysLog: {0}", Ip);
        }
        public static void StopSysLog()
        {
            flgSysLog = false;
            WriteLine("Stop SysLog");
        }
        /// <summary>
        /// Only sets the flag and opens no stream, so pipe or file output goes to whatever writer
        /// an earlier Init left.
        /// </summary>
        public static void Connect()
        {
            flgConnected = true;
        }
        /// <summary>
        /// Clears rotation state, rereads the settings from configuration and reopens through Init.
        /// With DATE or SIZE this starts a fresh file list, so files named before the call are no
        /// longer pruned.
        /// </summary>
        public static void ReConnect()
        {
            flgConnected = false;
            flgSysLog = false;
            tabDate = new ArrayList();
            curDate = null;
            countAccess = 0;

            TraceType = System.Configuration.ConfigurationSettings.AppSettings["TraceType"];
            TraceFile = System.Configuration.ConfigurationSettings.AppSettings["TraceFile"];
            TraceMake = System.Configuration.ConfigurationSettings.AppSettings["TraceMake"];
            TraceFileOriginal = TraceFile;
            try
            {
                String[] vsSplit = ConfigurationSettings.AppSettings["TraceLimit"].Split(';');
                TraceLimit = (vsSplit.Length > 0) ? Convert.ToInt32(vsSplit[0]) : 0;
                TraceLimitCount = (vsSplit.Length > 1) ? Convert.ToInt32(vsSplit[1]) : -1;
            }
            catch
            {
                TraceLimit = 0;
                TraceLimitCount = -1;
            }
            try
            {
                MailBox = System.Configuration.ConfigurationSettings.AppSettings["MailBox"];
                Subject = System.Configuration.ConfigurationSettings.AppSettings["Subject"];
            }
            catch
            {
                MailBox = "";
                Subject = "";
            }
            try
            {
                Init(TraceType, TraceFile, System.Configuration.ConfigurationSettings.AppSettings["EventLog"]);
            }
            catch (System.Exception e)
            {
                ClTraceEvt.WriteEvt("Exception: {0}\n{1}\n{2}", EventLogEntryType.Error, e.Message, e.Source, e.StackTrace);
            }
        }
        /// <summary>
        /// Clears both flags first, so later WriteLine calls write nothing, then releases what the
        /// current type holds.
        /// </summary>
        public static void DisConnect()
        {
            flgConnected = false;
            flgSysLog = false;
            if (TraceType == "NAMEPIPE")
            {
                Win32.CloseHandle(new IntPtr(handle));
            }
            if (TraceType == "FILE")
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }
            if (TraceType == "SYSLOG")
            {
                StopSysLog();
            }

        }
        /// <summary>
        /// Sends one UDP datagram of ASCII text with a fixed "&lt;0&gt;" priority prefix; nothing
        /// is sent until StartSysLog has created the socket.
        /// </summary>
        public static void WriteSyslog(string e)
        {
            try
            {
                string msg = "<0> :" + e;
                byte[] bt = System.Text.Encoding.ASCII.GetBytes(msg);
                if (s != null)
                {
                    s.SendTo(bt, 0, bt.Length, SocketFlags.None, lcPoint);
                }
            }
            catch (System.Exception ex)
            {
                ClTraceEvt.WriteEvt("Exception: {0}\n{1}\n{2}", EventLogEntryType.Error, ex.Message, ex.Source, ex.StackTrace);
            }
        }
        /// <summary>
        /// Formats, timestamps and writes one message. The pipe gets it without a newline, FILE
        /// gets a line after any rotation, and every other type with flgConnected set prints to the
        /// console. With null or empty args the format string is used as is, so braces in it are
        /// not parsed.
        /// </summary>
        public static void WriteLine(string strFormat, params object[] args)
        {
            string strMessage;
            lock (lockTrace)
            {
                try
                {
                    if (flgConnected == true)
                    {
                        lock (typeof(ClTrace))
                        {
                            if (args == null)
                            {
                                strMessage = System.DateTime.Now + " - " + strFormat;
                            }
                            else if (args.Length > 0)
                            {
                                strMessage = System.DateTime.Now + " - " + String.Format(strFormat, args);
                            }
                            else
                            {
                                strMessage = System.DateTime.Now + " - " + strFormat;
                            }
                            if (TraceType == "NAMEPIPE")
                            {
                                sw.Write(strMessage);
                                sw.Flush();
                            }
                            else if (TraceType == "FILE")
                            {
                                ChangeStreamWriter();
                                sw.WriteLine(strMessage);
                                sw.Flush();
                            }
                            else
                            {
                                Console.WriteLine(strMessage);
                            }
                        }
                    }
                    // Syslog gets the message without the timestamp, and it is passed through
                    // String.Format even when no arguments were given.
                    if (flgSysLog == true)
                    {
                        lock (typeof(ClTrace))
                        {
                            WriteSyslog(String.Format(strFormat, args));
                        }
                    }
                }
                catch (System.Exception e)
                {
                    ClTraceEvt.WriteEvt("Exception: {0}\n{1}\n{2}", EventLogEntryType.Error, e.Message, e.Source, e.StackTrace);
                }
            }
        }

        /// <summary>
        /// Does nothing unless the MailBox setting exists; the sender falls back to "Trace" when
        /// FromBox is absent.
        /// </summary>
        public static void SendMail(string strFormat, params object[] args)
        {
            if (MailBox == null)
            {
                return;
            }
            string failMessage = null;
            lock (typeof(ClTrace))
            {
                try
                {
                    string strMessage = System.DateTime.Now + " - " + String.Format(strFormat, args);

                    System.Web.Mail.MailMessage mm = new System.Web.Mail.MailMessage();
                    if (FromBox != null)
                    {
                        mm.From = FromBox;
                    }
                    else
                    {
                        mm.From = "Trace";
                    }
                    mm.To = MailBox;
                    mm.Subject = Subject;
                    mm.Priority = MailPriority.Low;
                    mm.BodyFormat = MailFormat.Text;
                    mm.Body = strMessage;
                    System.Web.Mail.SmtpMail.Send(mm);
                }
                catch (System.Exception e)
                {
                    ClTraceEvt.WriteEvt("Exception: {0}\n{1}\n{2}", EventLogEntryType.Error, e.Message, e.Source, e.StackTrace);
                    failMessage = e.Message;
                }
            }
            // Traced only after the typeof(ClTrace) lock is released, so this thread never holds
            // that lock while WriteLine takes lockTrace, which is the reverse of WriteLine's own
            // lock order.
            if (failMessage != null)
            {
                ClTrace.WriteLine("ClTrace->SendMail->Exception: {0}", failMessage);
            }
        }
    }
}
