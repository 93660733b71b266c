// Stand-in for the string table class MessageStrings.Lookup of an obfuscator, which is not in the
// repository. It decodes nothing: each call returns a placeholder that names the table and the
// index asked for. Code whose result rests on the hidden text gets this placeholder instead.
namespace MessageStrings
{
    internal static class Lookup
    {
        public static string mPugBwbcaU(int index)
        {
            return "{MessageStrings.Lookup.mPugBwbcaU." + index + "}";
        }
    }
}
