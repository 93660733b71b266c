// Stand-in for the string table class Cryptography.CipherUtilities of an obfuscator, which is not in
// the repository. It decodes nothing: each call returns a placeholder that names the table and the
// index asked for. Code whose result rests on the hidden text gets this placeholder instead.
namespace Cryptography
{
    internal static class CipherUtilities
    {
        public static string ReadEmbeddedText(int index)
        {
            return "{CipherUtilities." + index + "}";
        }
    }
}
