// Stand-in for ExtendedXerDecoder, the XML decoder of the Unigone ASN.1 runtime used for CSTA-XML
// (not served). It reads the XML form ExtendedXerEncoder writes; element names match members
// without regard to case (so "callingDevice" fills CallingDevice) and XML namespaces are ignored.
using System;
using System.Text;
using System.Xml.Linq;

namespace Unigone.Asn1RT
{
    public class ExtendedXerDecoder : IDecoder
    {
        private int usedBytes;

        /// <summary>Kept for the callers; namespaces are always ignored.</summary>
        public bool IsIgnoringNamespace { get; set; }

        public void Decode(byte[] data, Type.Asn1Type value)
        {
            usedBytes = 0;
            XElement element;
            try
            {
                string text = Encoding.UTF8.GetString(data ?? new byte[0]).Trim('\0', ' ', '\r', '\n', '\uFEFF');
                if (text.StartsWith("<?xml?>"))
                    text = text.Substring(7);
                element = XElement.Parse(text);
            }
            catch (Exception ex)
            {
                throw new Asn1Exception("Not an XML PDU: " + ex.Message, ex);
            }
            Asn1Node.FromXElement(element).ReadTop(value);
            usedBytes = data.Length;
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
