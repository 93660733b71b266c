// Stand-in for the string table class LookupTable of an obfuscator, which is not in the
// repository. It decodes nothing: each call returns a placeholder that names the table and the
// index asked for. Code whose result rests on the hidden text gets this placeholder instead.
// The callers reach it without a namespace; the obfuscator's namespace, which one caller imports,
// is declared empty below.
internal static class LookupTable
{
    public static string r2yLwAAIYP(int index)
    {
        return "{LookupTable.r2yLwAAIYP." + index + "}";
    }
}

namespace PwfAjlSMHBo2kxAh2D
{
}
