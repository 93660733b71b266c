// Stand-in for the string table class ResourceStrings.StringTable of an obfuscator, which is not in
// the repository. It decodes nothing: each call returns a placeholder that names the table and the
// index asked for. Code whose result rests on the hidden text gets this placeholder instead.
namespace ResourceStrings
{
    public static class StringTable
    {
        public static string AFphvT1ikI(int index)
        {
            return "{StringTable." + index + "}";
        }
    }
}
