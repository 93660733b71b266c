// Stand-in for the Unigone ASN.1 runtime's CHOICE base (not served). Setting or creating one
// alternative drops the one chosen before, so that IsX() tells which alternative is present.
namespace Unigone.Asn1RT.Type
{
    public class Asn1ChoiceType : Asn1Type
    {
        protected override void SetMember(string name, object value)
        {
            if (value != null)
                members.Clear();
            base.SetMember(name, value);
        }
    }
}
