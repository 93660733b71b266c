using System;
using System.IO;
using Unigone.SipAPI.Sip.Message;
using Unigone.SipAPI.Sip.Parser;
using TWS_Logger;
using Prironor.Trace;

namespace TWS_LCSProxy
{
    /// <summary>
    /// Writes every SIP message the parser receives into a daily file, separate from the parser
    /// error file.
    /// </summary>
    public class CParserTrace : SIPParserTraceListener
    {
        /// <summary>
        /// This lock is distinct from the one in CParserExceptionTrace. Their files differ by the
        /// "IN" suffix, so they never share a file.
        /// </summary>
        private static System.Object objlock = new System.Object();

        private int nbtrace=0;
        private bool _isTracing;

        /// <summary>
        /// Constructeur chargé d'enregistrer les messages sip échangé dans un fichier journalier
        /// </summary>
        /// <param name="istracing"></param>
        public CParserTrace(bool istracing)
        {
            _isTracing = istracing;
        }

        /// <summary>
        /// Metode permettant d'enregistrer le message récu ou émis dans un fichier journalier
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
                    // The inout value is appended to the name, so "IN" gives a file such as
                    // d_M_yyyyIN.txt, kept apart from the error file.
                    filtrace = AppDomain.CurrentDomain.BaseDirectory + @"\" + "logs/rcc/" + DateTime.Now.ToShortDateString().Replace(@"/", @"_") + inout +".txt";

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
                    f.Close();
                    nbtrace++;
                }
                catch (Exception e)
                {
                    // Failures are logged and swallowed, so tracing can never interrupt message
                    // handling.
                    ClTrace.WriteLine(e.Message);
                }
            }
        }

        /// <summary>
        /// surcharge de la methode appelée par le SIPParser pour tracer le message sip reçu
        /// </summary>
        /// <param name="messageText"></param>
        public void handleTrace(string messageText)
        {
            // Only received messages reach this method, so the direction is fixed as incoming.
            printSipMessage(messageText, "IN");
        }
    } //~ class CParserTrace
} //~ namespace TWS_LCSProxy
