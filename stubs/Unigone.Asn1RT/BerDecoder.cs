// Stand-in for the BER decoder of the Unigone ASN.1 runtime (not served). It reads the plain
// type-length-value form that BerEncoder writes.
namespace Unigone.Asn1RT
{
    public class BerDecoder : IDecoder
    {
        private int usedBytes;

        public void Decode(byte[] data, Type.Asn1Type value)
        {
            usedBytes = 0;
            int used;
            Asn1Node node = Asn1Node.FromBytes(data, out used);
            node.ReadTop(value);
            usedBytes = used;
        }

        public int UsedBytes()
        {
            return usedBytes;
        }

        public void SetProperty(string propertySet, string property)
        {
        }
    }
}
