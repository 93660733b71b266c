// Stand-in for Unigone.Asn1RT.IEncoder (not served): the encoder interface the CSTA factories return.
namespace Unigone.Asn1RT
{
    public interface IEncoder
    {
        /// <summary>Encodes a value; the result is in Data.</summary>
        void Encode(Type.Asn1Type value);

        /// <summary>The bytes of the last Encode.</summary>
        object Data { get; }

        void SetProperty(string propertySet, string property);

        string PROPERTYSET_1 { get; }
        string PROPERTYSET_1_PROP1_ON { get; }
        string PROPERTYSET_1_PROP2_OFF { get; }
        string PROPERTYSET_2 { get; }
        string PROPERTYSET_2_PROP1_ENABLE2 { get; }
    }
}
