/*
 * Writes timestamped trace lines to one sink chosen by configuration: a named pipe opened through
 * kernel32, a rolling file, a UDP syslog endpoint on port 514, or the console. Errors go to the
 * Windows event log. The static constructor reads appSettings and calls Init, which opens the sink
 * for the TraceType. WriteLine formats each message under a lock on the type and, for files, first
 * calls ChangeStreamWriter so the file can roll by date or size and old files can be deleted. All
 * state is static, so the instance constructor, ReConnect and DisConnect reset or close the one
 * sink shared by every caller.
 */
using System;
using System.Web;
using System.Web.Mail;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections;
using System.Diagnostics;

namespace Prironor.Trace
{
	public class ClTrace
	{
		/// <summary>
		/// Flags passed to CreateFile: the pipe must already exist, and it is opened for writing
		/// only.
		/// </summary>
		const uint OPEN_EXISTING  = 0x00000003; 
		const uint GENERIC_WRITE  = 0x40000000; 
		/// <summary>
		/// Pipe handle returned by CreateFile; Init sets it to -1 before each attempt, and -1 means
		/// no pipe is open.
		/// </summary>
		static int handle;
		public static FileStream fs;
		public static StreamWriter sw;
		/// <summary>
		/// flgConnected gates the pipe, file or console branch of WriteLine, and flgSysLog gates
		/// the syslog branch on its own, so both can be active at once.
		/// </summary>
		static bool flgConnected;
		static bool flgSysLog;

		static string SysLogName;
		static string TraceType;
		static string traceFile;
		static string traceFileDir;
		/// <summary>
		/// Configured path after %CD% substitution; every rolled file name is built from it, while
		/// TraceFile holds the file currently open.
		/// </summary>
		static string TraceFileOriginal;
		static string TraceMake;
		/// <summary>
		/// Under DATE this is the number of daily files to keep; under SIZE it is the size in
		/// megabytes at which a new file starts.
		/// </summary>
		static int TraceLimit;
		/// <summary>
		/// Under SIZE this is the number of rolled files to keep; -1 means no limit.
		/// </summary>
		static int TraceLimitCount;
		static string MailBox;
		static string FromBox;
		static string Subject;
		static int fileCount;
		static string firstDate;
		static string curDate;
		/// <summary>
		/// Paths of files created since the last reset, oldest first; pruning deletes index 0.
		/// </summary>
		static ArrayList tabDate;
		/// <summary>
		/// Zero means no file has been opened since the last reset, which forces the first open and
		/// allows appending to an existing file.
		/// </summary>
		static int countAccess;
		/// <summary>
		/// The setter also derives traceFileDir as the text before the last backslash, e.g.
		/// "C:\logs\app.txt" gives "C:\logs"; a path with no backslash leaves the previous
		/// directory in place.
		/// </summary>
		private static string TraceFile
		{
			get	{return traceFile;}
			set 
			{
				traceFile = value;
				if (traceFile != null)
				{
					int index = traceFile.LastIndexOf("\\");
					if (index >= 0)
						traceFileDir = traceFile.Substring(0, traceFile.LastIndexOf("\\"));
				}
			}
		}

		static Socket syslogSocket = null;
		static IPEndPoint lcPoint;
		static int syslogFacility = 0;
		static int syslogLevel = 0;
		/// <summary>
		/// Syslog PRI value, computed as facility * 8 + level.
		/// </summary>
		static int syslogPriority = 0;
		static string syslogFilter = "Default";

		// Constructor static
		static ClTrace()
		{
			TraceLimitCount = -1;
			countAccess = 0;
			flgConnected = false;
			flgSysLog = false;
			tabDate = new ArrayList();
			try
			{
				TraceType = ConfigurationSettings.AppSettings["TraceType"];
				TraceMake = ConfigurationSettings.AppSettings["TraceMake"];
				TraceFile = ConfigurationSettings.AppSettings["TraceFile"];
				if (ConfigurationSettings.AppSettings["TraceFacility"] != null)
					syslogFacility  = Convert.ToInt32(ConfigurationSettings.AppSettings["TraceFacility"]);
				if (ConfigurationSettings.AppSettings["TraceLevel"] != null)
					syslogLevel = Convert.ToInt32(ConfigurationSettings.AppSettings["TraceLevel"]);
				// %CD% expands to the application base directory, so "%CD%trace.log" lands beside
				// the binaries; assigning through the property recomputes traceFileDir.
				if (TraceFile != null)
					TraceFile = TraceFile.Replace("%CD%", AppDomain.CurrentDomain.BaseDirectory);
				// Example: facility 16 and level 6 give priority 134.
				syslogPriority = (syslogFacility*8) + syslogLevel;

				TraceFileOriginal = TraceFile;
				if (TraceMake == null || TraceMake == "")
					TraceMake = "SIZE";
				try
				{
					if (ConfigurationSettings.AppSettings["TraceLimit"] != null)
					{
						// TraceLimit has the form "limit;count": "10;5" gives TraceLimit 10 and
						// TraceLimitCount 5, "10" leaves the count at -1, and a non-numeric part
						// falls into the catch, which resets both.
						String[] splitTraceLimit = ConfigurationSettings.AppSettings["TraceLimit"].Split(";".ToCharArray());	
						TraceLimit = (splitTraceLimit.Length > 0) ? Convert.ToInt32(splitTraceLimit[0]) : 0;
						TraceLimitCount = (splitTraceLimit.Length > 1) ? Convert.ToInt32(splitTraceLimit[1]) : -1;
					}
					else
					{
						TraceLimit = 0;
						TraceLimitCount = -1;
					}
				}
				catch
				{
					TraceLimit = 0;
					TraceLimitCount = -1;
				}

                try
                {
                    MailBox  = ConfigurationSettings.AppSettings["MailBox"];
                    FromBox  = ConfigurationSettings.AppSettings["FromBox"];                    
                    Subject  = ConfigurationSettings.AppSettings["Subject"];
                }
                catch
                {
                    MailBox  = "";
                    Subject  = "";
                }
				// Init runs last because ChangeStreamWriter relies on TraceMake and the limits
				// read above.
				Init(TraceType,TraceFile,ConfigurationSettings.AppSettings["EventLog"]);
			}
			catch(System.Exception ex)
			{
				// Failures are sent to the event log so the type initializer itself never throws.
				ClTraceEvt.WriteEvt("Exception: {0}\n{1}\n{2}",EventLogEntryType.Error,ex.Message,ex.Source,ex.StackTrace);
			}
		}

		/// <summary>
		/// Replaces the shared sink for all callers; TraceMake, the limits and the mail settings
		/// keep the values set by the static constructor.
		/// </summary>
		public ClTrace(string traceType,string traceFile,string eventLog)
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
				Init(TraceType,TraceFile,eventLog);
			}
			catch(System.Exception ex)
			{
				ClTraceEvt.WriteEvt("Exception: {0}\n{1}\n{2}",EventLogEntryType.Error,ex.Message,ex.Source,ex.StackTrace);
			}
		}

		/// <summary>
		/// The type checks are independent, and an unrecognised TraceType opens nothing.
		/// flgConnected is not cleared here, so callers reset it first.
		/// </summary>
		private static void  Init(string traceType,string traceFile,string eventLog)
		{
			try
			{
				TraceType = traceType;
				TraceFile = traceFile;
				handle = -1;

				// For a pipe, TraceFile holds a server name, e.g. "srv1" gives \\srv1\pipe\trace;
				// an empty value targets the local machine.
				if (TraceType == "NAMEPIPE")
				{
					if (TraceFile != null && TraceFile != string.Empty)
						handle = Win32.CreateFile(@"\\" + TraceFile + @"\pipe\" + "trace", GENERIC_WRITE, 0, 0, OPEN_EXISTING, 0, 0);
					else
						handle = Win32.CreateFile(@"\\.\pipe\" + "trace", GENERIC_WRITE, 0, 0, OPEN_EXISTING, 0, 0);

					// If the pipe cannot be opened, flgConnected stays false and WriteLine drops
					// the text that would go to the pipe.
					if (handle != -1)
					{
						flgConnected = true;
						fs = new FileStream(new IntPtr(handle), FileAccess.Write);
						sw = new StreamWriter(fs, Encoding.ASCII);
						sw.AutoFlush = true;
						WriteLine("Open Trace");
					}
				}

				if (TraceType == "FILE")
				{
					ChangeStreamWriter();
				}

				// For syslog, TraceFile must hold an IP address, and the EventLog setting becomes
				// the tag written into each message.
				if (TraceType == "SYSLOG")
				{
					string myName = eventLog;
					StartSysLog(TraceFile,myName);
				}

				if (TraceType == "CONSOLE")
				{
					flgConnected = true;
				}
			}
			catch(System.Exception ex)
			{
				ClTraceEvt.WriteEvt("Exception: {0}\n{1}\n{2}",EventLogEntryType.Error,ex.Message,ex.Source,ex.StackTrace);
			}
		}

		/// <summary>
		/// Runs before every file write and decides whether a new file must be opened and whether
		/// the oldest tracked file must be deleted.
		/// </summary>
		private static void ChangeStreamWriter()
		{
			DateTime now = DateTime.Now;
			
			if (TraceType == "FILE")
			{
				if (TraceMake == "DATE")
				{
					bool dateChange = false;
					if ( curDate != null ) 
					{
						// The current day is compared as yyyy_MM_dd text, so the first write on a
						// new day opens a new file.
						int index = curDate.IndexOf(GetShortStringWithDateTime(now));
						dateChange = (index < 0);
					}

					if (curDate == null || dateChange)
					{
						curDate = GetShortStringWithDateTime(now);
						ChangeFileName(now);
						DefineStreamWriter_OC();
					}

					// At most one file is deleted per call. Example: with TraceLimit 3, opening
					// the fourth daily file leaves four entries, and the oldest is deleted and
					// removed from the list.
					if ( TraceLimit > 0 ) 
					{
						if (tabDate.Count > TraceLimit) 
						{
							if (File.Exists((String)tabDate[0]))
							{
								File.Delete((String)tabDate[0]);
							}
							tabDate.RemoveAt(0);
						}
					}
				}
				else if (TraceMake == "SIZE")
				{
					// Example: with TraceLimit 10, a new file starts once the open stream reaches
					// 10485760 bytes; TraceLimit 0 never rolls by size.
					if (countAccess == 0 || ((TraceLimit > 0) && (sw.BaseStream.Length >= (TraceLimit*1024*1024))))
					{
						ChangeFileName(now);
						DefineStreamWriter_OC();
					}

					if ( TraceLimitCount > 0 ) 
					{
						if (tabDate.Count > TraceLimitCount) 
						{
							if (File.Exists((String)tabDate[0]))
							{
								File.Delete((String)tabDate[0]);
							}
							tabDate.RemoveAt(0);
						}
					}
				}
				else
				{
					// Any other TraceMake value writes to a single file at TraceFile, truncated on
					// first use and never rolled.
					if (countAccess == 0)
					{
						countAccess++;
						DefineStreamWriter_C();
					}
				}
			}
		}

		private static void DefineStreamWriter_OC()
		{
			// The append choice applies only to the first open since a reset, and the
			// post-increment marks that open as done. Under DATE this reopens today's file if it
			// already exists.
			bool appendOption = (countAccess++ == 0 && File.Exists(TraceFile));
			if ( fs != null )
				fs.Close();
			if (!string.IsNullOrEmpty(traceFileDir) && !Directory.Exists(traceFileDir))
				Directory.CreateDirectory(traceFileDir);
			// OpenOrCreate keeps the existing contents, and the seek below moves writing to the
			// end.
			if (appendOption)
				fs = new FileStream(TraceFile, FileMode.OpenOrCreate, FileAccess.ReadWrite);    
			else
				fs = new FileStream(TraceFile, FileMode.Create, FileAccess.Write);
			if (fs != null)
			{
				flgConnected = true;
				sw = new StreamWriter(fs, Encoding.ASCII);
				if (appendOption) {
					sw.BaseStream.Seek(0L, SeekOrigin.End);
					// This calls WriteLine from inside WriteLine's lock, which the same thread can
					// re-enter. countAccess is already non-zero at this point, so
					// ChangeStreamWriter does not open the file again.
					WriteLine("--------------------------------");
					WriteLine("Open trace on new process");
				}
				sw.AutoFlush = true;
			}
		}

		/// <summary>
		/// Always truncates; it is used only for the non-rolling file mode.
		/// </summary>
		private static void DefineStreamWriter_C()
		{
			if ( fs != null )
				fs.Close();
			if (!string.IsNullOrEmpty(traceFileDir) && !Directory.Exists(traceFileDir))
				Directory.CreateDirectory(traceFileDir);
			fs = new FileStream(TraceFile, FileMode.Create, FileAccess.Write);    
			if (fs != null)
			{
				flgConnected = true;
				sw = new StreamWriter(fs, Encoding.ASCII);
				sw.AutoFlush = true;
			}
		}

		/// <summary>
		/// Builds yyyy_MM_dd__HH_mm_ss with each part padded to two digits, e.g. month 3, hour 9
		/// and minute 5 become "03", "09" and "05".
		/// </summary>
		private static string GetStringWithDateTime(DateTime date)
		{
			string day = date.Day.ToString();
			string month = date.Month.ToString();
			string year = date.Year.ToString();
			string hour = date.Hour.ToString();
			string minute = date.Minute.ToString();
			string second = date.Second.ToString();

			if (day.Length == 1)
				day = "0" + day;
			if (month.Length == 1)
				month = "0" + month;
			if (year.Length == 1)
				year = "0" + year;
			if (hour.Length == 1)
				hour = "0" + hour;
			if (minute.Length == 1)
				minute = "0" + minute;
			if (second.Length == 1)
				second = "0" + second;

			return year + "_" + month + "_" + day + "__" + hour + "_" + minute + "_" + second;
		}

		private static string GetShortStringWithDateTime(DateTime date)
		{
			string day = date.Day.ToString();
			string month = date.Month.ToString();
			string year = date.Year.ToString();

			if (day.Length == 1)
				day = "0" + day;
			if (month.Length == 1)
				month = "0" + month;
			if (year.Length == 1)
				year = "0" + year;
			return year + "_" + month + "_" + day; 
		}

		/// <summary>
		/// Inserts "_" plus the date before the last dot, e.g. "app.txt" and "X" give "app_X.txt";
		/// a name with no dot gets the suffix at the end.
		/// </summary>
		private static string GetFileNameWithDate(string strDate)
		{
			string dateFile;
			int index = TraceFileOriginal.LastIndexOf(".");
			if (index < 0)
				index = TraceFileOriginal.Length;
			dateFile = TraceFileOriginal.Substring(0, index) + "_" + strDate + TraceFileOriginal.Substring(index, TraceFileOriginal.Length - index);
			return dateFile;
		}

		private static string GetFileNameS(string strDate)
		{
			string sizeFile;
			int index = TraceFileOriginal.LastIndexOf(".");
			if (index < 0)
				index = TraceFileOriginal.Length;
			sizeFile = TraceFileOriginal.Substring(0, index) + "_" + strDate + TraceFileOriginal.Substring(index, TraceFileOriginal.Length - index);
			return sizeFile;
		}

		/// <summary>
		/// Setting TraceFile also recomputes traceFileDir, and the new path is recorded so pruning
		/// can delete it later.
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
		/// IPAddress.Parse accepts only a literal address; the datagram socket sends to the
		/// standard syslog port 514. Because the flag is set first, the announcement below also
		/// goes to syslog.
		/// </summary>
		public static void StartSysLog(string Ip, string Name)
		{
			SysLogName = Name;
			syslogSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
			lcPoint = new IPEndPoint(IPAddress.Parse(Ip),514);
			syslogFilter = Name;
			flgSysLog = true;
			WriteLine("Start SysLog: {0}", Ip);	
		}

		/// <summary>
		/// Only clears the flag, so WriteSyslog is no longer reached from WriteLine.
		/// </summary>
		public static void StopSysLog()
		{
			flgSysLog = false;
			WriteLine("Stop SysLog");	
		}		

 		/// <summary>
 		/// Only re-enables the WriteLine sink branch; no stream, socket or pipe is opened.
 		/// </summary>
 		public static void Connect()
		{
			flgConnected = true;
		}

		/// <summary>
		/// Rereads configuration and reopens the sink. Unlike the static constructor, a missing
		/// TraceMake is not defaulted to SIZE, and FromBox, TraceFacility and TraceLevel are not
		/// reread.
		/// </summary>
		public static void ReConnect()
		{
			flgConnected = false;
			flgSysLog = false;
			// A new list means files created before the reset are no longer pruned.
			tabDate = new ArrayList();
			curDate = null;
			countAccess = 0;
			TraceType = ConfigurationSettings.AppSettings["TraceType"];
			TraceFile = ConfigurationSettings.AppSettings["TraceFile"];
			if (TraceFile != null)
				TraceFile = TraceFile.Replace("%CD%", AppDomain.CurrentDomain.BaseDirectory);
			TraceMake = ConfigurationSettings.AppSettings["TraceMake"];
			TraceFileOriginal = TraceFile;
			try
			{
				// A missing TraceLimit key throws here, and the catch falls back to 0 and -1.
				String[] splitTraceLimit = ConfigurationSettings.AppSettings["TraceLimit"].Split(";".ToCharArray());	
				TraceLimit = (splitTraceLimit.Length > 0) ? Convert.ToInt32(splitTraceLimit[0]) : 0;
				TraceLimitCount = (splitTraceLimit.Length > 1) ? Convert.ToInt32(splitTraceLimit[1]) : -1;
			}
			catch
			{
				TraceLimit = 0;
				TraceLimitCount = -1;
			}
            try
            {
                MailBox  = ConfigurationSettings.AppSettings["MailBox"];
                Subject  = ConfigurationSettings.AppSettings["Subject"];
            }
            catch
            {
                MailBox  = "";
                Subject  = "";
            }
			try
			{
				Init(TraceType,TraceFile,ConfigurationSettings.AppSettings["EventLog"]);
			}
			catch(System.Exception ex)
			{
				ClTraceEvt.WriteEvt("Exception: {0}\n{1}\n{2}",EventLogEntryType.Error,ex.Message,ex.Source,ex.StackTrace);
			}
		}

		/// <summary>
		/// Clears both flags first, so later WriteLine calls write nothing until Connect, ReConnect
		/// or Init runs again.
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
				if ( fs != null )
					fs.Close();
			}
			
			if (TraceType == "SYSLOG")
			{
				StopSysLog();
			}
		}

		public static void WriteSyslog(string e)
		{
			try
			{
				// Produces a message such as "<134>Mmm dd HH:mm:ss tag text" and sends it as a
				// single ASCII datagram.
				string strTrace = String.Format("<{0}>{1} {2} {3}",syslogPriority,DateTime.Now.ToString("MMM dd HH:mm:ss"),syslogFilter,e);
				Byte[] message = Encoding.ASCII.GetBytes(strTrace);
				if (syslogSocket != null)
					syslogSocket.SendTo(message,0,message.Length,SocketFlags.None,lcPoint);
			}
			catch(System.Exception ex)
			{
				ClTraceEvt.WriteEvt("Exception: {0}\n{1}\n{2}",EventLogEntryType.Error,ex.Message,ex.Source,ex.StackTrace);
			}
		}
		/// <summary>
		/// WriteLine to trace file with a trace level; every level is written.
		/// </summary>
		public static void WriteLine(int level, string strFormat, params object[] args)
		{
			WriteLine(strFormat, args);
		}
		/// <summary>
		/// WriteLine to trace file.
		/// </summary>
		/// <param name="strFormat"></param>
		/// <param name="args"></param>
		public static void WriteLine(string strFormat,params object[] args)
		{
			string tMsg;
			try
			{
				if (flgConnected)
				{
					// Locking on the type object serialises writes across threads, because the
					// writer and the rolling state are static.
					lock (typeof(ClTrace))
					{
						// With no arguments, strFormat is written literally, so WriteLine("a {0}")
						// writes "a {0}" without a format error.
						if ( args == null ) 
						{
							tMsg = DateTime.Now + " - " + strFormat;
						}
						else if ( args.Length > 0 )
						{
							tMsg = DateTime.Now + " - " + string.Format(strFormat,args);
						}
						else
						{
							tMsg = DateTime.Now + " - " + strFormat;
						}
						// The pipe gets no newline; any type other than NAMEPIPE or FILE that has
						// flgConnected set goes to the console.
						if (TraceType == "NAMEPIPE")
						{
							sw.Write(tMsg);
							sw.Flush();
						}
						else if (TraceType == "FILE")
						{
							ChangeStreamWriter();
							sw.WriteLine(tMsg);
							sw.Flush();
						}
						else
							Console.WriteLine(tMsg);
					}
				}

				if (flgSysLog)
				{
					lock (typeof(ClTrace))
					{
						// No timestamp is added here because WriteSyslog builds its own header.
						WriteSyslog(string.Format(strFormat,args));
					}
				}
			}
			catch(System.Exception ex)
			{
				// Failures go to the event log in two entries: the message and source, then the
				// format string and stack trace.
				ClTraceEvt.WriteEvt("Exception: {0}\n{1}",EventLogEntryType.Error,ex.Message,ex.Source);
				ClTraceEvt.WriteEvt("Exception: {0}\n{1}",EventLogEntryType.Error,strFormat,ex.StackTrace);
			}
		}

		/// <summary>
		/// SendMail to wslog admin.
		/// </summary>
		/// <param name="strFormat"></param>
		/// <param name="args"></param>
		public static void SendMail(string strFormat,params object[] args)
		{
            string tMsg;
            MailMessage mail;
			if (MailBox != null)
			{
				lock (typeof(ClTrace))
				{
					try
					{
						tMsg = DateTime.Now + " - " + string.Format(strFormat,args);

						mail = new MailMessage();
						if ( FromBox != null )
							mail.From = FromBox;
						else
							mail.From = "Trace";
						mail.To = MailBox;
						mail.Subject = Subject;
						mail.Priority = MailPriority.Low;
						mail.BodyFormat = MailFormat.Text;
						mail.Body = tMsg;

						SmtpMail.Send(mail);
					}
					catch(System.Exception ex)
					{
						ClTraceEvt.WriteEvt("Exception: {0}\n{1}\n{2}",EventLogEntryType.Error,ex.Message,ex.Source,ex.StackTrace);
						// The lock held here can be re-entered by WriteLine on the same thread.
						ClTrace.WriteLine("ClTrace->SendMail->Exception: {0}",ex.Message);
					}
				}
			}
		}


		/// <summary>
		/// CreateFile is declared to return an int, which Init compares against -1 before wrapping
		/// it in a FileStream.
		/// </summary>
		public class Win32
		{
			[DllImport("kernel32", SetLastError=true)]
			public extern static int CreateFile( 
				string  filename,    
				uint    desiredAccess, 
				uint    shareMode,  
				uint    attributes, 
				uint    creationDisposition, 
				uint    flagsAndAttributes,
				uint    templateFile);
			[DllImport("kernel32", SetLastError=true)]
			public extern static int CloseHandle(IntPtr Handle);
		}
	}

	/// <summary>
	/// Writes to the Windows event log the entries whose severity rank does not exceed the
	/// configured EventLevel.
	/// </summary>
	public class ClTraceEvt
	{
		static EventLog m_EvtLog;	
		static string Source;
		static string Name;
		static int Level;

		/// <summary>
		/// A missing or non-numeric EventLevel gives 0. Without an EventLog name, m_EvtLog stays
		/// null and WriteEvt writes nothing.
		/// </summary>
		static ClTraceEvt()
		{
			m_EvtLog  = null;
			Source = null;
			Name = null;
			Level = 0;
			try
			{
				Name = System.Configuration.ConfigurationSettings.AppSettings["EventLog"];
				Source = System.Configuration.ConfigurationSettings.AppSettings["EventSource"];

				string level = System.Configuration.ConfigurationSettings.AppSettings["EventLevel"];
				if ( level == null )
					Level = 0;
				else
				{
					try
					{
						Level = Convert.ToInt32(level);
					}
					catch
					{ 
						Level = 0; 
					}
				}

				if (Name != null) 
				{
					// The source defaults to the log name and is registered on first use; if that
					// fails, the catch reports through ClTrace and m_EvtLog stays null.
					if (Source == null)
						Source = Name;
					if (!EventLog.SourceExists(Source))
						EventLog.CreateEventSource(Source,Name);
					m_EvtLog  = new EventLog();	
					m_EvtLog.Source = Source;
				}
			}
			catch(System.Exception ex)
			{
				ClTrace.WriteLine("Exception: {0}",ex.Message);
			}
		}

		public static void WriteEvt(string strFormat, EventLogEntryType type, params object[] args)
		{
			string tMsg;
			int n = 0;
			try
			{
				// Ranks Information 0, Warning 1, Error 2 and FailureAudit 3; any other type keeps
				// rank 0.
				switch(type)
				{
					case EventLogEntryType.Information:
						n = 0;break;
					case EventLogEntryType.Warning:
						n = 1;break;
					case EventLogEntryType.Error:
						n = 2;break;
					case EventLogEntryType.FailureAudit:
						n = 3;break;
					default:break;
				}

				// Example: with Level 0 only rank-0 entries are written, so the Error entries that
				// ClTrace sends need EventLevel 2 or higher.
				if (n > Level)
					return;

				tMsg = string.Format(strFormat,args);

				if (m_EvtLog != null)
					m_EvtLog.WriteEntry(tMsg,type);
			}
			catch(System.Exception ex)
			{
				ClTrace.WriteLine("Exception: {0}",ex.Message);
			}
		}

		/// <summary>
		/// Same filtering as the overload above, but it also passes an event id and raw data, with
		/// category 0.
		/// </summary>
		public static void WriteEvt(string strFormat,EventLogEntryType type,int id,byte[] data,params object[] args)
		{
			string tMsg;
			int n = 0;
			try
			{
				switch(type)
				{
					case EventLogEntryType.Information:
						n = 0;break;
					case EventLogEntryType.Warning:
						n = 1;break;
					case EventLogEntryType.Error:
						n = 2;break;
					case EventLogEntryType.FailureAudit:
						n = 3;break;
					default:break;
				}
				if (n > Level)
					return;

				tMsg = string.Format(strFormat,args);

				if (m_EvtLog != null)
					m_EvtLog.WriteEntry(tMsg,type,id,0,data);
			}
			catch(System.Exception ex)
			{
				ClTrace.WriteLine("Exception: {0}",ex.Message);
			}
		}
	}
}
