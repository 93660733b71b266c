// Stand-in for the string table class ES7OdgVMKvqE0RYQqU.JbuKGcBXbIi5LXfgiB of an obfuscator, which
// is not in the repository. It decodes nothing: each call returns a placeholder that names the
// table and the index asked for. Code whose result rests on the hidden text gets this placeholder.
namespace ES7OdgVMKvqE0RYQqU
{
    internal static class JbuKGcBXbIi5LXfgiB
    {
        public static string ukaTQhdGD9(int index)
        {
            return "{JbuKGcBXbIi5LXfgiB." + index + "}";
        }
    }
}
