// Stand-in for Unigone.SipAPI (not served): the Contact header.
namespace Unigone.SipAPI.Sip.InternetData
{
    public class Contact : Header.AddressParametersHeader
    {
        public Contact(string value) : base("Contact", value)
        {
        }
    }
}
