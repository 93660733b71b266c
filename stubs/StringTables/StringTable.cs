// Stand-in for the string table class StringTable (global namespace) of an obfuscator, which is not
// in the repository. It decodes nothing: each call returns a placeholder that names the table and
// the index asked for. Code whose result rests on the hidden text gets this placeholder instead.
internal static class StringTable
{
    public static string Get(int index)
    {
        return "{StringTable." + index + "}";
    }
}
