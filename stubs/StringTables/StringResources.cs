// Stand-in for the string table class StringResources of an obfuscator, which is not in the
// repository. It decodes nothing: each call returns a placeholder that names the table and the
// index asked for. Code whose result rests on the hidden text gets this placeholder instead.
public static class StringResources
{
    public static string wLjXTP3gch(int index)
    {
        return "{StringResources." + index + "}";
    }
}
