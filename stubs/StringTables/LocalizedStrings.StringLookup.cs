// Stand-in for the string table class LocalizedStrings.StringLookup of an obfuscator, which is not
// in the repository. It decodes nothing: each call returns a placeholder that names the table and
// the index asked for. Code whose result rests on the hidden text gets this placeholder instead.
namespace LocalizedStrings
{
    internal static class StringLookup
    {
        public static string DsHyLvDxOg(int index)
        {
            return "{StringLookup.DsHyLvDxOg." + index + "}";
        }
    }
}
