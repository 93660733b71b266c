// Stand-in for the string table class zdWdd3rrDUOUjdX7HV.StringDecoder of an obfuscator, which is not
// in the repository. It decodes nothing: each call returns a placeholder that names the table and the
// index asked for. Code whose result rests on the hidden text gets this placeholder instead.
namespace zdWdd3rrDUOUjdX7HV
{
    public static class StringDecoder
    {
        public static string MkSetJ7FlQ(int index)
        {
            return "{StringDecoder." + index + "}";
        }
    }
}
