// Stand-in for Unigone.SipAPI (not served): AddressParametersHeader and the From and To headers,
// whose value is a name-address with parameters ("Bob" <sip:bob@host>;tag=1a2b).
using System.Collections.Generic;
using System.Text;
using Unigone.SipAPI.Sip.Address;

namespace Unigone.SipAPI.Sip.Header
{
    public class AddressParametersHeader : SIPHeader
    {
        private SipAddress address = new SipAddress();
        private readonly List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();

        public AddressParametersHeader(string name, string value) : base(name, null)
        {
            setValue(value);
        }

        /// <summary>A header of the given name with the address and parameters of another one.</summary>
        public AddressParametersHeader(string name, AddressParametersHeader other) : base(name, null)
        {
            if (other != null)
                setValue(other.getValue());
        }

        public SipAddress getAddress()
        {
            return address;
        }

        public void setAddress(SipAddress address)
        {
            this.address = address;
        }

        public string getParameter(string name)
        {
            foreach (KeyValuePair<string, string> parameter in parameters)
                if (string.Equals(parameter.Key, name, System.StringComparison.OrdinalIgnoreCase))
                    return parameter.Value;
            return null;
        }

        public void setParameter(string name, string value)
        {
            parameters.RemoveAll(p => string.Equals(p.Key, name, System.StringComparison.OrdinalIgnoreCase));
            parameters.Add(new KeyValuePair<string, string>(name, value));
        }

        public string getTag()
        {
            return getParameter("tag");
        }

        public void setTag(string tag)
        {
            setParameter("tag", tag);
        }

        public override string getValue()
        {
            StringBuilder text = new StringBuilder(address.ToString());
            foreach (KeyValuePair<string, string> parameter in parameters)
                text.Append(';').Append(parameter.Key).Append(parameter.Value != null ? "=" + parameter.Value : "");
            return text.ToString();
        }

        /// <summary>Parses a name-address (with angle brackets) or a bare URI; parameters after the
        /// address belong to the header.</summary>
        public override void setValue(string value)
        {
            parameters.Clear();
            value = (value ?? "").Trim();
            string rest;
            int open = value.IndexOf('<');
            int close = open >= 0 ? value.IndexOf('>', open) : -1;
            if (open >= 0 && close > open)
            {
                address = SipAddress.Parse(value.Substring(0, close + 1));
                rest = value.Substring(close + 1);
            }
            else
            {
                int semi = value.IndexOf(';');
                address = SipAddress.Parse(semi >= 0 ? value.Substring(0, semi) : value);
                rest = semi >= 0 ? value.Substring(semi) : "";
            }
            foreach (string part in rest.Split(';'))
            {
                string p = part.Trim();
                if (p.Length == 0)
                    continue;
                int eq = p.IndexOf('=');
                parameters.Add(new KeyValuePair<string, string>(eq >= 0 ? p.Substring(0, eq) : p, eq >= 0 ? p.Substring(eq + 1) : null));
            }
        }
    }

    public class From : AddressParametersHeader
    {
        public From(string value) : base("From", value)
        {
        }

        public From(AddressParametersHeader other) : base("From", other)
        {
        }
    }

    public class To : AddressParametersHeader
    {
        public To(string value) : base("To", value)
        {
        }

        public To(AddressParametersHeader other) : base("To", other)
        {
        }
    }
}
