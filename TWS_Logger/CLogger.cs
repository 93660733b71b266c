using System;
using System.Runtime.CompilerServices;
using System.Text;
using Prironor.Trace;

namespace TWS_Logger
{
    /// <summary>
    /// Application logger. Every line goes to <see cref="ClTrace.WriteLine"/> with a level prefix;
    /// the trace output itself (file, syslog, console) is chosen by the TraceType, TraceFile,
    /// TraceMake and TraceLimit application settings that ClTrace reads.
    /// </summary>
    public static class CLogger
    {
        private static bool rightLog = true;
        private static bool rightErrorLog = true;

        /// <summary>
        /// When false, Info, Warn and Trace lines (and their *Log variants) are not written.
        /// </summary>
        public static bool RightLog
        {
            get { return rightLog; }
            set { rightLog = value; }
        }

        /// <summary>
        /// When false, Error lines (and ErrorLog) are not written.
        /// </summary>
        public static bool RightErrorLog
        {
            get { return rightErrorLog; }
            set { rightErrorLog = value; }
        }

        public static void Trace(string format, params object[] args)
        {
            if (rightLog)
                write("TRACE", null, Format(format, args));
        }

        /// <summary>
        /// Writes an INFO line. Called with no text, it logs the name of the calling member.
        /// </summary>
        public static void Info([CallerMemberName] string format = "", params object[] args)
        {
            if (rightLog)
                write("INFO", null, Format(format, args));
        }

        public static void Warn(string format, params object[] args)
        {
            if (rightLog)
                write("WARN", null, Format(format, args));
        }

        public static void Error(string format, params object[] args)
        {
            if (rightErrorLog)
                write("ERROR", null, Format(format, args));
        }

        public static void Error(Exception ex)
        {
            Error(ex, false);
        }

        /// <summary>
        /// Logs the exception's type, message and stack; with <paramref name="withInner"/> the
        /// inner exceptions follow, each with its own message and stack.
        /// </summary>
        public static void Error(Exception ex, bool withInner)
        {
            if (rightErrorLog)
                write("ERROR", null, Describe(ex, withInner));
        }

        public static void Error(Exception ex, string format, params object[] args)
        {
            if (rightErrorLog)
                write("ERROR", null, Format(format, args) + Environment.NewLine + Describe(ex, false));
        }

        /// <summary>
        /// Writes an INFO line tagged with <paramref name="filename"/>. Called with no text, it
        /// logs the name of the calling member.
        /// </summary>
        public static void InfoLog(string filename, [CallerMemberName] string format = "", params object[] args)
        {
            if (rightLog)
                write("INFO", filename, Format(format, args));
        }

        public static void WarnLog(string filename, string format, params object[] args)
        {
            if (rightLog)
                write("WARN", filename, Format(format, args));
        }

        public static void ErrorLog(string filename, string format, params object[] args)
        {
            if (rightErrorLog)
                write("ERROR", filename, Format(format, args));
        }

        public static void ErrorLog(string filename, Exception ex)
        {
            if (rightErrorLog)
                write("ERROR", filename, Describe(ex, false));
        }

        public static void ErrorLog(string filename, Exception ex, string format, params object[] args)
        {
            if (rightErrorLog)
                write("ERROR", filename, Format(format, args) + Environment.NewLine + Describe(ex, false));
        }

        /// <summary>
        /// Formats the message. Arguments that the text has no placeholder for are appended, so
        /// that calls such as Warn("Token check KO", errorMessage) keep their details.
        /// </summary>
        private static string Format(string format, object[] args)
        {
            if (format == null)
                format = string.Empty;
            if (args == null || args.Length == 0)
                return format;
            if (format.IndexOf('{') < 0)
                return format + " " + string.Join(" ", args);
            try
            {
                return string.Format(format, args);
            }
            catch (FormatException)
            {
                return format + " " + string.Join(" ", args);
            }
        }

        private static string Describe(Exception ex, bool withInner)
        {
            if (ex == null)
                return "(null exception)";
            StringBuilder sb = new StringBuilder();
            sb.Append(ex.GetType().FullName).Append(": ").Append(ex.Message);
            if (ex.StackTrace != null)
                sb.Append(Environment.NewLine).Append(ex.StackTrace);
            Exception inner = ex.InnerException;
            while (withInner && inner != null)
            {
                sb.Append(Environment.NewLine).Append("Inner ").Append(inner.GetType().FullName).Append(": ").Append(inner.Message);
                if (inner.StackTrace != null)
                    sb.Append(Environment.NewLine).Append(inner.StackTrace);
                inner = inner.InnerException;
            }
            return sb.ToString();
        }

        private static void write(string level, string source, string message)
        {
            string line = source == null
                ? "[" + level + "] " + message
                : "[" + level + "] [" + source + "] " + message;
            // The text goes in as an argument, so braces in the message are never parsed as
            // placeholders, neither for the file nor for syslog.
            ClTrace.WriteLine("{0}", line);
        }
    }
}
