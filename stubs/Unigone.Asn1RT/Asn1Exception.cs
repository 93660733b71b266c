// Stand-in for Unigone.Asn1RT.Asn1Exception (not served): thrown by the stand-in encoders and
// decoders when a value cannot be written or read.
using System;

namespace Unigone.Asn1RT
{
    public class Asn1Exception : Exception
    {
        public Asn1Exception(string message) : base(message)
        {
        }

        public Asn1Exception(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
