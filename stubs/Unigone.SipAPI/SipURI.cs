// Stand-in for Unigone.SipAPI (not served): SipURI (sip:user@host:port;param=value) and
// SipAddress (optional display name and a URI).
using System.Collections.Generic;
using System.Text;
using Unigone.SipAPI.Sip.InternetData;

namespace Unigone.SipAPI.Sip.Address
{
    public class SipURI : GenericURI
    {
        private string scheme = "sip";
        private string user;
        private string host;
        private int port;
        private readonly List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();

        public void setUser(string user) { this.user = user; }
        public string getUser() { return user; }
        public void setHost(string host) { this.host = host; }
        public string getHost() { return host; }
        public void setPort(int port) { this.port = port; }
        public int getPort() { return port; }

        public void setUriParm(string name, string value)
        {
            parameters.RemoveAll(p => p.Key == name);
            parameters.Add(new KeyValuePair<string, string>(name, value));
        }

        public void setMAddr(string address)
        {
            setUriParm("maddr", address);
        }

        public static new SipURI Parse(string text)
        {
            SipURI uri = new SipURI();
            text = (text ?? "").Trim();
            int colon = text.IndexOf(':');
            if (colon > 0)
            {
                uri.scheme = text.Substring(0, colon);
                text = text.Substring(colon + 1);
            }
            string[] parts = text.Split(';');
            string hostPart = parts[0];
            int at = hostPart.LastIndexOf('@');
            if (at >= 0)
            {
                uri.user = hostPart.Substring(0, at);
                hostPart = hostPart.Substring(at + 1);
            }
            int portColon = hostPart.LastIndexOf(':');
            int port;
            if (portColon >= 0 && int.TryParse(hostPart.Substring(portColon + 1), out port))
            {
                uri.port = port;
                hostPart = hostPart.Substring(0, portColon);
            }
            uri.host = hostPart;
            for (int i = 1; i < parts.Length; i++)
            {
                int eq = parts[i].IndexOf('=');
                if (parts[i].Length > 0)
                    uri.parameters.Add(new KeyValuePair<string, string>(eq >= 0 ? parts[i].Substring(0, eq) : parts[i], eq >= 0 ? parts[i].Substring(eq + 1) : null));
            }
            return uri;
        }

        public override string ToString()
        {
            StringBuilder text = new StringBuilder(scheme).Append(':');
            if (!string.IsNullOrEmpty(user))
                text.Append(user).Append('@');
            text.Append(host);
            if (port > 0)
                text.Append(':').Append(port);
            foreach (KeyValuePair<string, string> parameter in parameters)
                text.Append(';').Append(parameter.Key).Append(parameter.Value != null ? "=" + parameter.Value : "");
            return text.ToString();
        }
    }

    public class SipAddress
    {
        private string displayName;
        private GenericURI uri;

        public GenericURI getURI() { return uri; }
        public void setURI(GenericURI uri) { this.uri = uri; }
        public string getDisplayName() { return displayName; }
        public void setDisplayName(string displayName) { this.displayName = displayName; }

        /// <summary>"Name" &lt;uri&gt;, Name &lt;uri&gt; or a bare uri.</summary>
        public static SipAddress Parse(string text)
        {
            SipAddress address = new SipAddress();
            text = (text ?? "").Trim();
            int open = text.IndexOf('<');
            if (open >= 0)
            {
                int close = text.IndexOf('>', open);
                string name = text.Substring(0, open).Trim().Trim('"');
                address.displayName = name.Length > 0 ? name : null;
                address.uri = GenericURI.Parse(text.Substring(open + 1, (close > open ? close : text.Length) - open - 1));
            }
            else
                address.uri = GenericURI.Parse(text);
            return address;
        }

        public override string ToString()
        {
            return (displayName != null ? "\"" + displayName + "\" " : "") + "<" + uri + ">";
        }
    }
}
