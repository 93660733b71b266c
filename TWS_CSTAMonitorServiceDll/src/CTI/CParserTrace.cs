/*
 * Two SIP parser listeners append raw SIP message text to a log file named by the current day.
 * CParserExceptionTrace is called back when parsing fails, and CParserTrace when the parser
 * reports a trace. Both route into the same printSipMessage logic, which builds the file name,
 * opens or creates the file, writes a framed header and the message, then closes it. Each instance
 * writes its id into every header, so entries from different listeners can be told apart.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using TWS_Logger;
using Prironor.Trace;
using Unigone.SipAPI.Sip.Header;
using Unigone.SipAPI.Sip.InternetData;
using Unigone.SipAPI.Sip.Message;
using Unigone.SipAPI.Sip.Parser;

namespace Telvirex.TWS.Server.CTI
{
    public class CParserExceptionTrace : SIPParserExceptionListener
    {
        /// <summary>
        /// Static, so all instances of this class share one lock and their appends to the day's
        /// file are serialized.
        /// </summary>
        private static object lockObj = new Object();
        int counter = 0;
        bool trace;
        string id;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CParserExceptionTrace(string szId, bool istracing)
        {
            trace = istracing;
            id = szId;
        }

        public void printSipMessage(string mess, string inout)
        {
            lock (lockObj)
            {
                try
                {
                    TextWriter tw;
                    // The file name uses the culture's short date with slashes turned into
                    // underscores. A d/M/yyyy culture therefore gives d_M_yyyy followed by
                    // LogSipMessage.txt, inside LOGS under the base directory.
                    string szPathFile = AppDomain.CurrentDomain.BaseDirectory +
"LOGS/" + DateTime.Now.ToShortDateString().Replace("/", "_") + "LogSipMessage.txt";

                    // Crée un fichier pour écrire dans le journal.
                    if (!File.Exists(szPathFile))
                    {
                        tw = File.CreateText(szPathFile);
                    }
                    else
                    {
                        tw = File.AppendText(szPathFile);
                    }

                    tw.WriteLine("----------------------------------------------");
                    // mess is dereferenced here, so a null message throws and lands in the catch
                    // before anything is written.
                    tw.WriteLine("{0}:{1} len={2} / {3} / {4}", DateTime.Now, DateTime.Now.Millisecond, mess.Length, id, inout);
                    tw.WriteLine("----------------------------------------------");
                    tw.WriteLine(mess);
                    tw.Close();
                    counter++;
                }
                catch (Exception e)
                {
                    // Errors such as a missing LOGS folder are written through ClTrace and
                    // swallowed. Exceptions raised inside the try never reach the parser callback.
                    ClTrace.WriteLine(e.Message);
                }
            }
        }
        /// <summary>
        /// Only the raw message text is logged, tagged INPUT. The exception, the parsed message,
        /// the header class and the header text are ignored.
        /// </summary>
        public void handleException(Exception ex, SIPMessage sipMessage, System.Type headerClass, string headerText, string messageText)
        {
            printSipMessage(messageText, "INPUT");
        }
    }
    public class CParserTrace : SIPParserTraceListener
    {
        private static object lockObj = new Object();

        int counter = 0;
        bool trace;
        string id;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CParserTrace(string szId, bool istracing)
        {
            trace = istracing;
            id = szId;
        }

        public void printSipMessage(string mess, string inout)
        {
            lock (lockObj)
            {
                try
                {
                    TextWriter tw;
                    string szPathFile = AppDomain.CurrentDomain.BaseDirectory +
"LOGS/" + DateTime.Now.ToShortDateString().Replace("/", "_") + "LogSipMessage.txt";

                    // Crée un fichier pour écrire dans le journal.
                    if (!File.Exists(szPathFile))
                    {
                        tw = File.CreateText(szPathFile);
                    }
                    else
                    {
                        tw = File.AppendText(szPathFile);
                    }

                    tw.WriteLine("----------------------------------------------");
                    tw.WriteLine("{0}:{1} len={2} / {3} / {4}", DateTime.Now, DateTime.Now.Millisecond, mess.Length, id, inout);
                    tw.WriteLine("----------------------------------------------");
                    tw.WriteLine(mess);
                    tw.Close();
                    counter++;
                }
                catch (Exception e)
                {
                    ClTrace.WriteLine(e.Message);
                }
            }
        }
        /// <summary>
        /// Uses the same format and file as the exception listener and is also tagged INPUT, but it
        /// takes its own class's static lock.
        /// </summary>
        public void handleTrace(string messageText)
        {
            printSipMessage(messageText, "INPUT");
        }
    }
}
