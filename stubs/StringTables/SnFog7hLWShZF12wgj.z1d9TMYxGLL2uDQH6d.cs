// Stand-in for the string table class SnFog7hLWShZF12wgj.z1d9TMYxGLL2uDQH6d of an obfuscator,
// which is not in the repository. It decodes nothing: each call returns a placeholder that names
// the table and the index asked for. Code whose result rests on the hidden text gets this
// placeholder instead.
namespace SnFog7hLWShZF12wgj
{
    internal static class z1d9TMYxGLL2uDQH6d
    {
        public static string ttxXWr9xFm(int index)
        {
            return "{SnFog7hLWShZF12wgj.z1d9TMYxGLL2uDQH6d.ttxXWr9xFm." + index + "}";
        }
    }
}
