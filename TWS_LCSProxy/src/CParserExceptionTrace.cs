using System;
using System.IO;
using Unigone.SipAPI.Sip.Message;
using Unigone.SipAPI.Sip.Parser;
using TWS_Logger;
using Prironor.Trace;

namespace TWS_LCSProxy
{
    /// <summary>
    /// Writes the raw text of any message the SIP parser fails on into a daily file, whatever the
    /// tracing flag says.
    /// </summary>
    public class CParserExceptionTrace : SIPParserExceptionListener
    {
        /// <summary>
        /// The lock is static, so writes from all instances to the shared daily file are
        /// serialised.
        /// </summary>
        private static System.Object objlock=new System.Object();

        private int nbtrace=0;
        private bool _isTracing;

        /// <summary>
        /// Constructeur chargé d'enregistrer les messages erronés dans un fichier trace
        /// </summary>
        /// <param name="istracing"></param>
        public CParserExceptionTrace(bool istracing)
        {
            _isTracing =istracing;
        }

        /// <summary>
        /// Methode permettant d'enregistrer le message erroné en fichier
        /// </summary>
        /// <param name="mess"></param>
        /// <param name="inout"></param>
        public void printSipMessage(string mess, string inout)
        {
            TextWriter f;
            string filtrace;
            lock (objlock)
            {
                try
                {
                    // The short date follows the current culture and only slashes are replaced, so
                    // d/M/yyyy gives d_M_yyyy.txt, while other separators stay as they are. The
                    // logs/rcc folder must already exist.
                    filtrace = (AppDomain.CurrentDomain.BaseDirectory + @"\" + "logs/rcc/" + DateTime.Now.ToShortDateString().Replace(@"/", @"_") + ".txt");

                    // The first message of the day creates the file. Later ones append to it.
                    if (!File.Exists(filtrace))
                    {
                        f = File.CreateText(filtrace);
                    }
                    else
                    {
                        f = File.AppendText(filtrace);
                    }

                    f.WriteLine("==================================================================");
                    f.WriteLine("DateTime: {0}.{1} Length: {2} ({3})", DateTime.Now, DateTime.Now.Millisecond, mess.Length, inout);
                    f.WriteLine("==================================================================");
                    f.WriteLine(mess);
                    // The file is opened and closed on every message, so nothing stays locked
                    // between calls.
                    f.Close();
                    nbtrace++;
                }
                catch (Exception e)
                {
                    // Errors, including a null message or a missing folder, are only logged, so
                    // parsing goes on and that trace entry is lost.
                    ClTrace.WriteLine(e.Message);
                }
            }
        }

        /// <summary>
        /// Surcharge de la méthode appelée en cas d'erreur de parser pour tracer le message erroné dans un fichier journalier
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="sipMessage"></param>
        /// <param name="headerClass"></param>
        /// <param name="headerText"></param>
        /// <param name="messageText"></param>
        public void handleException(Exception ex, SIPMessage sipMessage, Type headerClass, string headerText, string messageText)
        {
            // Parser errors are always recorded as incoming, and the exception details are not
            // written.
            printSipMessage(messageText, "IN");
        }
    } //~ class CParserExceptionTrace
} //~ namespace TWS_LCSProxy
