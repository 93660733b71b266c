using System;
using System.Text;

namespace TWS_Sockets
{
    /// <summary>
    /// Delimiters, keep-alive bytes and message helpers shared by the event server, its socket
    /// clients and the client's event manager.
    /// </summary>
    public class CDelimiter
    {
        /// <summary>
        /// Four bytes (CR LF CR LF) that start each length frame. In the zero-terminated framing
        /// the client puts them before the terminating 0x00, where XML and JSON readers take
        /// them for trailing white space.
        /// </summary>
        public static readonly byte[] STATICDELIMITER = new byte[] { 0x0D, 0x0A, 0x0D, 0x0A };

        /// <summary>Tail delimiter of the web feed framing (ZeroDelimiterSplitted).</summary>
        public static readonly byte[] ONEZERODELIMITER = new byte[] { 0x01, 0x00 };

        /// <summary>Keep-alive message the clients send every 30 seconds.</summary>
        public static readonly byte[] AUDITBUFFER = Encoding.ASCII.GetBytes("<TWS_Audit/>");

        /// <summary>
        /// The keep-alive as a zero-terminated server receives it from a client that puts the
        /// static delimiter before the terminator.
        /// </summary>
        public static readonly byte[] AUDITANDDELIMITERBUFFER = Concat(AUDITBUFFER, STATICDELIMITER);

        /// <summary>Start of heading (SOH) opening a text notice.</summary>
        public const char DEFAULTSTARTOFHEADINGCHARACTER = '\u0001';

        /// <summary>End of text (ETX) closing a text notice.</summary>
        public const char DEFAULTENDOFTEXTCHARACTER = '\u0003';

        /// <summary>Field separator of a text notice.</summary>
        public const string COMMAAPPEND = ",";

        /// <summary>Encoding name of the text messages.</summary>
        public const string MsgEncoding = "utf-8";

        private readonly byte[] m_bytes;

        private CDelimiter(byte[] bytes)
        {
            m_bytes = bytes;
        }

        public static implicit operator CDelimiter(byte[] bytes)
        {
            return bytes == null ? null : new CDelimiter(bytes);
        }

        /// <summary>
        /// The text between &lt;tokenGuid&gt; and &lt;/tokenGuid&gt; of a message (byte[] in
        /// MsgEncoding, or string); empty when absent.
        /// </summary>
        public static string GetTokenGuid(object message)
        {
            return GetElementText(message, "tokenGuid");
        }

        /// <summary>
        /// The text between &lt;mobileGuid&gt; and &lt;/mobileGuid&gt; of a message (byte[] in
        /// MsgEncoding, or string); empty when absent.
        /// </summary>
        public static string GetMobileGuid(object message)
        {
            return GetElementText(message, "mobileGuid");
        }

        private static string GetElementText(object message, string element)
        {
            string text = message as string;
            byte[] bytes = message as byte[];
            if (text == null && bytes != null)
            {
                text = Encoding.GetEncoding(MsgEncoding).GetString(bytes, 0, bytes.Length);
            }
            if (String.IsNullOrEmpty(text))
            {
                return String.Empty;
            }

            string open = "<" + element + ">";
            string close = "</" + element + ">";
            int start = text.IndexOf(open, StringComparison.Ordinal);
            if (start < 0)
            {
                return String.Empty;
            }
            start += open.Length;
            int end = text.IndexOf(close, start, StringComparison.Ordinal);
            return end < 0 ? String.Empty : text.Substring(start, end - start);
        }

        private static byte[] Concat(byte[] first, byte[] second)
        {
            byte[] result = new byte[first.Length + second.Length];
            Buffer.BlockCopy(first, 0, result, 0, first.Length);
            Buffer.BlockCopy(second, 0, result, first.Length, second.Length);
            return result;
        }
    }
}
