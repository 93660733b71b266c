/*
 * Defines the contract the host supplies. It turns a tel URI into a phone context and normalizes
 * numbers into SipCSTA or TWS form. It also provides the CSTA features response, forwards PDUs
 * either way as event args, and logs by level.
 */
using CSTAp3XMLEd3.Ed3;

namespace SipCSTA
{
    public interface ISipCSTANumberNormalizer
    {
        TWSCSTAPhoneContext GetTWSCSTAPhoneContext(string telURI);
        string GetSipCSTANormalizedNumber(TWSCSTAPhoneContext phoneContext, string number);
        string GetTWSCSTANormalizedNumber(TWSCSTAPhoneContext phoneContext, string number);
    }

    public interface ISipCSTATWSProxy : ISipCSTANumberNormalizer
    {
        GetCSTAFeaturesResponse GetCSTAFeaturesResponse();
        void SendSipCSTAPDU(SipCSTAEventArgs e);
        void SendTWSCSTAPDU(TWSCSTAEventArgs e);
        void log(int level, string message);
    }
}
