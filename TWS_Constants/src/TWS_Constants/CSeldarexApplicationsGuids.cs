namespace TWS_Constants
{
    /// <summary>
    /// Older name of CTwsApplicationsGuids: same codes and guids.
    /// </summary>
    public class CSeldarexApplicationsGuids : CTwsApplicationsGuids
    {
    }
}
