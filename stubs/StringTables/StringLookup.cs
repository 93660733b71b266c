// Stand-in for the string table class StringTable.StringLookup of an obfuscator, which is not in
// the repository. It decodes nothing: each call returns a placeholder that names the table, the
// method and the index asked for. Code whose result rests on the hidden text gets this placeholder instead.
namespace StringTable
{
    public static class StringLookup
    {
        public static string GetString(int index)
        {
            return "{StringLookup.GetString." + index + "}";
        }

        public static string CgAyK2YAwF(int index)
        {
            return "{StringLookup.CgAyK2YAwF." + index + "}";
        }
    }
}
