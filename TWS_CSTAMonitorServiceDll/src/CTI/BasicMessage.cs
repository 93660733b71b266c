using System;
using System.Collections.Generic;
using System.Text;

namespace Telvirex.TWS.Server.CTI
{
    /// <summary>
    /// One message of the FreeSWITCH event socket: the header lines ("Name: value") before the
    /// blank line, and the body. A "text/event-plain" body holds the event's own header lines,
    /// URL-encoded, which GetEventheader reads.
    /// </summary>
    public class BasicMessage
    {
        private readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, string> m_EventHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly string m_Text;

        public BasicMessage(byte[] data)
        {
            m_Text = Encoding.UTF8.GetString(data ?? new byte[0]);
            string text = m_Text.Replace("\r\n", "\n");
            int end = text.IndexOf("\n\n", StringComparison.Ordinal);
            string head = end >= 0 ? text.Substring(0, end) : text;
            Body = end >= 0 ? text.Substring(end + 2) : string.Empty;
            ReadLines(head, m_Headers, false);
            if (ContenType == "text/event-plain")
                ReadLines(Body, m_EventHeaders, true);
        }

        private static void ReadLines(string text, Dictionary<string, string> table, bool decode)
        {
            foreach (string line in text.Split('\n'))
            {
                int colon = line.IndexOf(':');
                if (colon <= 0)
                    continue;
                string value = line.Substring(colon + 1).Trim();
                table[line.Substring(0, colon).Trim()] = decode ? Uri.UnescapeDataString(value) : value;
            }
        }

        /// <summary>Content-Type header of the message.</summary>
        public string ContenType
        {
            get { string value; return m_Headers.TryGetValue("Content-Type", out value) ? value : null; }
        }

        public string Body { get; private set; }

        /// <summary>An event header of a plain event, null when absent.</summary>
        public string GetEventheader(string name)
        {
            string value;
            return m_EventHeaders.TryGetValue(name, out value) ? value : null;
        }

        /// <summary>Number of the channel's device: the user part of the channel name
        /// ("sofia/internal/1001@host" gives "1001").</summary>
        public string Device
        {
            get
            {
                string name = GetEventheader("Channel-Name");
                if (name == null)
                    return null;
                string[] parts = name.Split('/');
                string user = parts[parts.Length - 1];
                int at = user.IndexOf('@');
                return at >= 0 ? user.Substring(0, at) : user;
            }
        }

        public string ChannelCallUUID { get { return GetEventheader("Channel-Call-UUID"); } }

        public string CallerCallerIDNumber { get { return GetEventheader("Caller-Caller-ID-Number"); } }

        public string CallerDestinationNumber { get { return GetEventheader("Caller-Destination-Number"); } }

        public override string ToString()
        {
            return m_Text;
        }
    }

    /// <summary>
    /// Names of FreeSWITCH events the provider subscribes to.
    /// </summary>
    public enum EventName
    {
        ChannelState
    }

    /// <summary>
    /// Helpers for the event socket's names.
    /// </summary>
    public static class MessageParser
    {
        /// <summary>"ChannelState" gives "CHANNEL_STATE".</summary>
        public static string ToUpperWithUnderscores(string name)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < name.Length; i++)
            {
                if (i > 0 && char.IsUpper(name[i]))
                    sb.Append('_');
                sb.Append(char.ToUpperInvariant(name[i]));
            }
            return sb.ToString();
        }
    }
}
