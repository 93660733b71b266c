// Stand-in for Unigone.Asn1RT.Type.Asn1BitStringType, the runtime's BIT STRING (not served).
// Callers set and read single bits by index.
using System.Collections.Generic;
using System.Text;

namespace Unigone.Asn1RT.Type
{
    public class Asn1BitStringType : Asn1Type
    {
        private readonly List<bool> bits = new List<bool>();

        public bool this[int index]
        {
            get { return index < bits.Count && bits[index]; }
            set
            {
                while (bits.Count <= index)
                    bits.Add(false);
                bits[index] = value;
            }
        }

        public void SetValue(int value)
        {
            bits.Clear();
            for (int i = 0; value >> i != 0 && i < 32; i++)
                this[i] = ((value >> i) & 1) != 0;
        }

        public override void SetValue(Asn1Type value)
        {
            bits.Clear();
            Asn1BitStringType other = value as Asn1BitStringType;
            if (other != null)
                bits.AddRange(other.bits);
        }

        internal override void WriteNode(Asn1Node node)
        {
            StringBuilder text = new StringBuilder();
            foreach (bool bit in bits)
                text.Append(bit ? '1' : '0');
            node.Text = text.ToString();
        }

        internal override void ReadNode(Asn1Node node)
        {
            bits.Clear();
            foreach (char c in node.Text ?? "")
                bits.Add(c == '1');
        }
    }
}
