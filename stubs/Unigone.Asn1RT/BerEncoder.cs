// Stand-in for the BER encoder of the Unigone ASN.1 runtime (not served). It writes the plain
// type-length-value form of Asn1Node, not real BER: the stand-in PBX and the stand-in decoders
// read the same form, so a PDU sent is the PDU received.
using System.Collections.Generic;

namespace Unigone.Asn1RT
{
    public class BerEncoder : IEncoder
    {
        private readonly Dictionary<string, string> properties = new Dictionary<string, string>();

        public object Data { get; private set; }

        public void Encode(Type.Asn1Type value)
        {
            if (value == null)
                throw new Asn1Exception("Nothing to encode");
            Data = Asn1Node.FromTop(value).ToBytes();
        }

        /// <summary>Kept only; the stand-in form has no options.</summary>
        public void SetProperty(string propertySet, string property)
        {
            properties[propertySet] = property;
        }

        public string PROPERTYSET_1 { get { return "PROPERTYSET_1"; } }
        public string PROPERTYSET_1_PROP1_ON { get { return "PROP1_ON"; } }
        public string PROPERTYSET_1_PROP2_OFF { get { return "PROP2_OFF"; } }
        public string PROPERTYSET_2 { get { return "PROPERTYSET_2"; } }
        public string PROPERTYSET_2_PROP1_ENABLE2 { get { return "PROP1_ENABLE2"; } }
    }
}
