// Stand-in for PopcV3 (not served): the forward types of module MODULEPOPC that the VTI device's
// forwarding answer builds. See MODULEPOPC.cs.
namespace PopcV3.MODULEPOPC
{
    /// <summary>Forward data of an answer that forwards the call.</summary>
    public class ForwardInfo : Unigone.Asn1RT.Type.Asn1SequenceType
    {
        /// <summary>The forward parameters (a CHOICE; the device sends the delayed form).</summary>
        public class _forwardParams : Unigone.Asn1RT.Type.Asn1ChoiceType
        {
            public ForwardParams._delayedForward delayedForward()
            {
                return GetMember<ForwardParams._delayedForward>("delayedForward");
            }
        }
    }

    public class ForwardParams : Unigone.Asn1RT.Type.Asn1SequenceType
    {
        /// <summary>Delay before the call is forwarded, in seconds.</summary>
        public class _delayedForward : Unigone.Asn1RT.Type.Asn1IntegerType
        {
        }
    }
}
