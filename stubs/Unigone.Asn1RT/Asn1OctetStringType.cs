// Stand-in for Unigone.Asn1RT.Type.Asn1OctetStringType, the runtime's OCTET STRING (not served).
namespace Unigone.Asn1RT.Type
{
    public class Asn1OctetStringType : Asn1Type
    {
        private byte[] m_Value;
        private readonly System.Action<byte[]> m_Store;

        public Asn1OctetStringType()
        {
        }

        /// <summary>A view of an OCTET STRING member: setting the value also stores it with the
        /// action given, so the member the view was taken from changes too.</summary>
        public Asn1OctetStringType(byte[] value, System.Action<byte[]> store)
        {
            m_Value = value;
            m_Store = store;
        }

        public byte[] ByteArrayValue
        {
            get { return m_Value; }
            set { m_Value = value; if (m_Store != null) m_Store(value); }
        }

        /// <summary>The value as hexadecimal text, null when there is none.</summary>
        public string HexStringValue
        {
            get { return m_Value == null ? null : Util.ByteArray.ByteArrayToHexString(m_Value, "", -1); }
        }

        public void SetHexStringValue(string value)
        {
            ByteArrayValue = value == null ? null : Util.ByteArray.HexStringToByteArray(value);
        }

        public void SetValue(byte[] value)
        {
            ByteArrayValue = value;
        }

        /// <summary>Text is kept as its UTF-8 bytes.</summary>
        public void SetValue(string value)
        {
            ByteArrayValue = value == null ? null : System.Text.Encoding.UTF8.GetBytes(value);
        }

        public override void SetValue(Asn1Type value)
        {
            Asn1OctetStringType other = value as Asn1OctetStringType;
            ByteArrayValue = other != null ? other.ByteArrayValue : null;
        }

        internal override void WriteNode(Asn1Node node)
        {
            node.Text = ByteArrayValue == null ? null : Util.ByteArray.ByteArrayToHexString(ByteArrayValue, "", -1);
        }

        internal override void ReadNode(Asn1Node node)
        {
            ByteArrayValue = node.Text == null ? null : Util.ByteArray.HexStringToByteArray(node.Text);
        }
    }
}
