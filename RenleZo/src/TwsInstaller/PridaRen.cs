namespace TwsInstaller
{
    /// <summary>
    /// How a parameter written by the installer depends on the directories (the value stored in
    /// CParameter.ParameterType).
    /// </summary>
    internal static class PridaRen
    {
        public const int NotDirectoryDependent = 0;
        public const int DirectoryDependent = 1;
        public const int FullyDirectoryDependent = 2;
    }
}
