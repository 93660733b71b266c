// Stand-in for Unigone.SipAPI (a SIP parser library, not served): SIPHeader, one header field of a
// SIP message. Written from its callers (024, 037): a header is its name and its value text;
// the typed headers below parse and rebuild their value.
namespace Unigone.SipAPI.Sip.Header
{
    public class SIPHeader
    {
        private readonly string name;
        private string value;

        public SIPHeader(string name, string value)
        {
            this.name = name;
            this.value = value;
        }

        /// <summary>The header field name, e.g. "From".</summary>
        public string getName()
        {
            return name;
        }

        public virtual string getValue()
        {
            return value;
        }

        public virtual void setValue(string value)
        {
            this.value = value;
        }

        public override string ToString()
        {
            return name + ": " + getValue();
        }
    }

    /// <summary>A header whose value is used as it is (Content-Disposition, User-Agent, Require...).</summary>
    public class UserAgent : SIPHeader
    {
        public UserAgent(string value) : base("User-Agent", value)
        {
        }
    }

    public class MaxForwards : SIPHeader
    {
        public MaxForwards(int hops) : base("Max-Forwards", hops.ToString())
        {
        }
    }

    public class Via : SIPHeader
    {
        public Via(string value) : base("Via", value)
        {
        }
    }

    public class ContentType : SIPHeader
    {
        public ContentType(string type, string subType) : base("Content-Type", type + "/" + subType)
        {
        }
    }

    public class CallID : SIPHeader
    {
        public CallID(string callId) : base("Call-ID", callId)
        {
        }

        public string getCallId()
        {
            return getValue();
        }
    }

    /// <summary>CSeq: sequence number and method.</summary>
    public class CSeq : SIPHeader
    {
        public CSeq(string value) : base("CSeq", value)
        {
        }

        public CSeq(int number, string method) : base("CSeq", number + " " + method)
        {
        }

        public int getSeqNumber()
        {
            int number;
            int.TryParse((getValue() ?? "").Trim().Split(' ')[0], out number);
            return number;
        }

        public string getMethod()
        {
            string[] parts = (getValue() ?? "").Trim().Split(' ');
            return parts.Length > 1 ? parts[parts.Length - 1] : "";
        }
    }
}
