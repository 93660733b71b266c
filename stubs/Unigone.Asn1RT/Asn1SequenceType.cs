// Stand-in for the Unigone ASN.1 runtime's SEQUENCE/SET base (not served). The generated CSTA
// classes whose callers read and write named members derive from it.
namespace Unigone.Asn1RT.Type
{
    public class Asn1SequenceType : Asn1Type
    {
    }
}
