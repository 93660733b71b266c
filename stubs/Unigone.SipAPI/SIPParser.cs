// Stand-in for Unigone.SipAPI (not served): SIPParser and its listener interfaces. Reads one SIP
// message at a time from a stream: the request line ("INVITE sip:... SIP/2.0") or status line
// ("SIP/2.0 200 OK"), the headers (folded lines joined, compact names expanded) and the body of
// Content-Length bytes. A header that cannot be read is passed to the exception listener and kept
// as plain text; the trace listener gets the text of each message read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Unigone.SipAPI.Sip.Header;
using Unigone.SipAPI.Sip.InternetData;
using Unigone.SipAPI.Sip.Message;

namespace Unigone.SipAPI.Sip.Parser
{
    public interface SIPParserExceptionListener
    {
        void handleException(Exception ex, SIPMessage sipMessage, System.Type headerClass, string headerText, string messageText);
    }

    public interface SIPParserTraceListener
    {
        void handleTrace(string messageText);
    }

    public class SIPParser
    {
        private SIPParserExceptionListener exceptionListener;
        private SIPParserTraceListener traceListener;

        private int bufferCapacity = 16 * 1024;
        private int inputBufferCapacity = 16 * 1024;

        /// <summary>Largest message the parser accepts (kept; the stand-in reads any length).</summary>
        public void setBufferCapacity(int capacity)
        {
            bufferCapacity = capacity;
        }

        /// <summary>Size of the parser's input buffer (kept; the stand-in reads line by line).</summary>
        public void setInputBufferCapacity(int capacity)
        {
            inputBufferCapacity = capacity;
        }

        public void setExceptionListener(SIPParserExceptionListener listener)
        {
            exceptionListener = listener;
        }

        /// <summary>Sets the listener that gets the text of each message read.</summary>
        public void setExceptionListener(SIPParserTraceListener listener)
        {
            traceListener = listener;
        }

        /// <summary>Reads the next message; IOException when the stream ends.</summary>
        public SIPMessage parse(Stream stream)
        {
            List<string> lines = new List<string>();
            string line;
            do
            {
                line = ReadLine(stream);
            } while (line.Length == 0);   // keep-alive CRLFs between messages
            while (line.Length > 0)
            {
                if ((line[0] == ' ' || line[0] == '\t') && lines.Count > 0)
                    lines[lines.Count - 1] += " " + line.Trim();
                else
                    lines.Add(line);
                line = ReadLine(stream);
            }
            StringBuilder text = new StringBuilder(string.Join("\r\n", lines)).Append("\r\n\r\n");
            SIPMessage message = CreateMessage(lines[0]);
            for (int i = 1; i < lines.Count; i++)
            {
                int colon = lines[i].IndexOf(':');
                try
                {
                    if (colon <= 0)
                        throw new FormatException("Header without a colon: " + lines[i]);
                    message.addHeader(CreateHeader(lines[i].Substring(0, colon).Trim(), lines[i].Substring(colon + 1).Trim()));
                }
                catch (Exception ex)
                {
                    if (exceptionListener != null)
                        exceptionListener.handleException(ex, message, typeof(SIPHeader), lines[i], text.ToString());
                }
            }
            SIPHeader length = message.getHeader("Content-Length");
            int contentLength = 0;
            if (length != null)
                int.TryParse(length.getValue(), out contentLength);
            if (contentLength > 0)
            {
                byte[] body = new byte[contentLength];
                int read = 0;
                while (read < contentLength)
                {
                    int n = stream.Read(body, read, contentLength - read);
                    if (n <= 0)
                        throw new IOException("Stream closed inside a SIP message body");
                    read += n;
                }
                message.setContent(body, null);
                text.Append(Encoding.UTF8.GetString(body));
            }
            if (traceListener != null)
                traceListener.handleTrace(text.ToString());
            return message;
        }

        /// <summary>Parses a whole message held in memory.</summary>
        public SIPMessage parse(byte[] data)
        {
            return parse(new MemoryStream(data));
        }

        private static SIPMessage CreateMessage(string firstLine)
        {
            string[] parts = firstLine.Split(new[] { ' ' }, 3);
            if (parts[0].StartsWith("SIP/"))
            {
                SIPResponse response = new SIPResponse();
                int code;
                if (parts.Length < 2 || !int.TryParse(parts[1], out code))
                    throw new FormatException("Bad status line: " + firstLine);
                response.setStatusCode(code);
                if (parts.Length > 2)
                    response.setReasonPhrase(parts[2]);
                return response;
            }
            if (parts.Length < 3 || !parts[2].StartsWith("SIP/"))
                throw new FormatException("Bad request line: " + firstLine);
            SIPRequest request = new SIPRequest();
            request.setMethod(parts[0]);
            request.setRequestURI(GenericURI.Parse(parts[1]));
            return request;
        }

        /// <summary>The typed header for a name (full or compact form), else a plain one.</summary>
        internal static SIPHeader CreateHeader(string name, string value)
        {
            switch (name.ToLowerInvariant())
            {
                case "f": case "from": return new From(value);
                case "t": case "to": return new To(value);
                case "m": case "contact": return new Contact(value);
                case "i": case "call-id": return new CallID(value);
                case "cseq": return new CSeq(value);
                case "v": case "via": return new Via(value);
                case "l": case "content-length": return new SIPHeader("Content-Length", value);
                case "c": case "content-type":
                    int slash = value.IndexOf('/');
                    return slash > 0 ? new ContentType(value.Substring(0, slash), value.Substring(slash + 1)) : new SIPHeader("Content-Type", value);
                case "max-forwards":
                    int hops;
                    return int.TryParse(value, out hops) ? new MaxForwards(hops) : new SIPHeader("Max-Forwards", value);
                default: return new SIPHeader(name, value);
            }
        }

        private static string ReadLine(Stream stream)
        {
            List<byte> bytes = new List<byte>();
            while (true)
            {
                int b = stream.ReadByte();
                if (b < 0)
                    throw new IOException("Stream closed");
                if (b == '\n')
                    break;
                if (b != '\r')
                    bytes.Add((byte)b);
            }
            return Encoding.UTF8.GetString(bytes.ToArray());
        }
    }
}
