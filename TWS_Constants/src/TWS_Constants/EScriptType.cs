namespace TWS_Constants
{
    /// <summary>
    /// Kind of script a device or a rule runs.
    /// </summary>
    public enum EScriptType
    {
        ALG,
        BAT,
        DLL,
        EasyScript,
        ExternalApplication,
        Imacros,
        PRO,
        TCL,
        Telephone,
        VBA
    }
}
