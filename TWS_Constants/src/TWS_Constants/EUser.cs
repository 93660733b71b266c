namespace TWS_Constants
{
    /// <summary>
    /// Names of the local administrator's install parameters (callers use their ToString() text).
    /// </summary>
    public enum EUser
    {
        LocalAdminDomain,
        LocalAdminPassword,
        LocalAdminUser
    }
}
