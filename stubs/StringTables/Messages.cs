// Stand-in for the string table class Messages of an obfuscator, which is not in the repository.
// It decodes nothing: each call returns a placeholder that names the table and the index asked
// for. Code whose result rests on the hidden text gets this placeholder instead.
namespace App.Notifications
{
    internal static class Messages
    {
        public static string GetString(int index)
        {
            return "{Messages." + index + "}";
        }
    }
}
