namespace TWS_Interfaces
{
    /// <summary>
    /// Call control of the desktop client; held by the client context, no caller uses a member
    /// of it through the interface.
    /// </summary>
    public interface ICtiController
    {
    }
}
