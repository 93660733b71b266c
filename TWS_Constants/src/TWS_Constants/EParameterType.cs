namespace TWS_Constants
{
    /// <summary>
    /// Kind of a parameter (stored as int in the parameter records).
    /// </summary>
    public enum EParameterType
    {
        CLIENT,
        DISPLAY,
        EDITABLE
    }
}
