// Stand-in for Independentsoft.Sip.SipClient, the SIP client class of the Independentsoft SIP .NET
// library, which is not served. CGenericDevice only declares a field of this type and never uses it,
// so the stand-in has no members.
namespace Independentsoft.Sip
{
    public class SipClient
    {
    }
}
