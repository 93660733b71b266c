// Stand-in for Unigone.Asn1RT.Type.Asn1OpenType, the runtime's open type (ANY / TYPE-IDENTIFIER
// value) which is not served. It holds either a value of any ASN.1 type or raw bytes.
namespace Unigone.Asn1RT.Type
{
    public class Asn1OpenType : Asn1Type
    {
        public Asn1Type Value { get; set; }

        public byte[] ByteArrayValue { get; set; }

        public override void SetValue(Asn1Type value)
        {
            Value = value;
            ByteArrayValue = null;
        }

        public void SetValue(byte[] value)
        {
            Value = null;
            ByteArrayValue = value;
        }

        internal override void WriteNode(Asn1Node node)
        {
            if (Value != null)
                node.Children.Add(Asn1Node.FromValue("Value", Value, typeof(Asn1Type)));
            else if (ByteArrayValue != null)
                node.Children.Add(Asn1Node.FromValue("ByteArrayValue", ByteArrayValue, typeof(byte[])));
        }

        internal override void ReadNode(Asn1Node node)
        {
            foreach (Asn1Node child in node.Children)
            {
                if (child.Name == "Value")
                    Value = (Asn1Type)child.ToValue(typeof(Asn1Type));
                else
                    ByteArrayValue = (byte[])child.ToValue(typeof(byte[]));
            }
        }
    }
}
