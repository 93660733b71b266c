// Stand-in for the string table class StringLookup.StringLookup of an obfuscator, which is not in
// the repository. It decodes nothing: each call returns a placeholder that names the table and the
// index asked for. Code whose result rests on the hidden text gets this placeholder instead.
namespace StringLookup
{
    public static class StringLookup
    {
        public static string wLjXTP3gch(int index)
        {
            return "{StringLookup." + index + "}";
        }
    }
}
