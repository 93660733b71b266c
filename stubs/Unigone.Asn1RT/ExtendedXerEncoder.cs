// Stand-in for ExtendedXerEncoder, the XML encoder of the Unigone ASN.1 runtime used for CSTA-XML
// (not served). It writes the XML form of Asn1Node: one element per member, named as the member,
// in the XML namespace the factory gives (the ECMA-323 one for CSTA-XML), UTF-8 without declaration.
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;

namespace Unigone.Asn1RT
{
    public class ExtendedXerEncoder : IEncoder
    {
        private readonly Dictionary<string, string> properties = new Dictionary<string, string>();
        private readonly XNamespace xmlNamespace;

        public ExtendedXerEncoder() : this(null)
        {
        }

        public ExtendedXerEncoder(string xmlNamespace)
        {
            this.xmlNamespace = xmlNamespace == null ? XNamespace.None : XNamespace.Get(xmlNamespace);
        }

        public object Data { get; private set; }

        public void Encode(Type.Asn1Type value)
        {
            if (value == null)
                throw new Asn1Exception("Nothing to encode");
            XElement element = Asn1Node.FromTop(value).ToXElement(xmlNamespace);
            Data = Encoding.UTF8.GetBytes(element.ToString(SaveOptions.DisableFormatting));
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
