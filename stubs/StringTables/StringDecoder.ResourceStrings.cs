// Stand-in for the string table class StringDecoder.ResourceStrings of an obfuscator, which is not
// in the repository. It decodes nothing: each call returns a placeholder that names the table and
// the index asked for. Code whose result rests on the hidden text gets this placeholder instead.
namespace StringDecoder
{
    internal static class ResourceStrings
    {
        public static string GetString(int index)
        {
            return "{StringDecoder.ResourceStrings." + index + "}";
        }
    }
}
