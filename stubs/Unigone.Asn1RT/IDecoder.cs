// Stand-in for Unigone.Asn1RT.IDecoder (not served): the decoder interface the CSTA factories return.
namespace Unigone.Asn1RT
{
    public interface IDecoder
    {
        /// <summary>Decodes data into the value given, which the caller created empty.</summary>
        void Decode(byte[] data, Type.Asn1Type value);

        /// <summary>Number of bytes the last Decode read.</summary>
        int UsedBytes();

        void SetProperty(string propertySet, string property);
    }
}
