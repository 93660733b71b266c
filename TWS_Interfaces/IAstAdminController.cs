namespace TWS_Interfaces
{
    /// <summary>
    /// Built by the factory and held by the context; no caller uses a member of it.
    /// </summary>
    public interface IAstAdminController
    {
    }
}
