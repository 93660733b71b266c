// Stand-in for the string table class CONSTANTS of an obfuscator, which is not in the repository.
// It decodes nothing: each call returns a placeholder that names the table and the index asked for.
// Code whose result rests on the hidden text gets this placeholder instead.
internal static class CONSTANTS
{
    public static string bKOCCGXwaOFps(int index)
    {
        return "{CONSTANTS." + index + "}";
    }
}
