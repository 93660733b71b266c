// Stand-in for the INTEGER and ENUMERATED value types of the Unigone ASN.1 runtime (not served).
namespace Unigone.Asn1RT.Type
{
    public class Asn1IntegerType : Asn1Type
    {
        public long LongValue { get; set; }
        public int IntValue { get { return (int)LongValue; } }
        public void SetValue(long value) { LongValue = value; }
        public override string PrintableValue { get { return LongValue.ToString(System.Globalization.CultureInfo.InvariantCulture); } }
        public override void SetValue(Asn1Type value) { Asn1IntegerType other = value as Asn1IntegerType; LongValue = other != null ? other.LongValue : 0; }
        internal override void WriteNode(Asn1Node node) { node.Text = PrintableValue; }
        internal override void ReadNode(Asn1Node node) { LongValue = long.Parse(node.Text ?? "0", System.Globalization.CultureInfo.InvariantCulture); }
    }
    public class Asn1EnumeratedType : Asn1Type
    {
        public int IntValue { get; set; }
        public void SetValue(long value) { IntValue = (int)value; }
        public override string PrintableValue { get { return IntValue.ToString(System.Globalization.CultureInfo.InvariantCulture); } }
        public override void SetValue(Asn1Type value) { Asn1EnumeratedType other = value as Asn1EnumeratedType; IntValue = other != null ? other.IntValue : 0; }
        internal override void WriteNode(Asn1Node node) { node.Text = PrintableValue; }
        internal override void ReadNode(Asn1Node node) { IntValue = int.Parse(node.Text ?? "0", System.Globalization.CultureInfo.InvariantCulture); }
    }
}
namespace Unigone.Asn1RT.Controller { internal class ControllerMarker { } }
