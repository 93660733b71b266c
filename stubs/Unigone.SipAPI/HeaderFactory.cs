// Stand-in for Unigone.SipAPI (not served): HeaderFactory, which makes the headers the callers add
// to the requests and responses they build.
using System.Collections;
using Unigone.SipAPI.Sip.Address;
using Unigone.SipAPI.Sip.InternetData;

namespace Unigone.SipAPI.Sip.Header
{
    public class HeaderFactory
    {
        public SIPHeader createContentDispositionHeader(string disposition)
        {
            return new SIPHeader("Content-Disposition", disposition);
        }

        public Contact createContactHeader(SipAddress address)
        {
            Contact contact = new Contact(null);
            contact.setAddress(address);
            return contact;
        }

        public ContentType createContentTypeHeader(string type, string subType)
        {
            return new ContentType(type, subType);
        }

        public CSeq createCSeqHeader(int number, string method)
        {
            return new CSeq(number, method);
        }

        public MaxForwards createMaxForwardsHeader(int hops)
        {
            return new MaxForwards(hops);
        }

        /// <summary>Via: SIP/2.0/transport host:port;branch=...</summary>
        public Via createViaHeader(string host, int port, string transport, string branch)
        {
            return new Via("SIP/2.0/" + transport + " " + host + ":" + port + (branch != null ? ";branch=" + branch : ""));
        }

        /// <summary>The products, separated by spaces.</summary>
        public UserAgent createUserAgentHeader(ArrayList products)
        {
            return new UserAgent(string.Join(" ", products.ToArray()));
        }
    }
}
