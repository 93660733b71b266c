// Stand-in for Unigone.SipAPI (not served): GenericURI, any URI of a SIP message (sip:, tel:...),
// kept as its text.
namespace Unigone.SipAPI.Sip.InternetData
{
    public class GenericURI
    {
        private readonly string text;

        public GenericURI(string text)
        {
            this.text = text;
        }

        protected GenericURI()
        {
        }

        /// <summary>A sip: or sips: URI is parsed into a SipURI; any other is kept as text.</summary>
        public static GenericURI Parse(string text)
        {
            text = (text ?? "").Trim();
            if (text.StartsWith("sip:") || text.StartsWith("sips:"))
                return Address.SipURI.Parse(text);
            return new GenericURI(text);
        }

        public override string ToString()
        {
            return text;
        }
    }
}
