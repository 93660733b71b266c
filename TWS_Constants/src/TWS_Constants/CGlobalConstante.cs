namespace TWS_Constants
{
    /// <summary>
    /// A const is compiled into the assemblies that use it, so changing the GUID means rebuilding
    /// those callers.
    /// </summary>
    public class CGlobalConstante
    {
        /** user guid for unknown user */
        public const string unkownUserGuig = "98D3DCAB-2155-4ad9-88BA-97328ED70B74";
    }
}
