using TWS_Database;

namespace TWS_Interfaces
{
    /// <summary>
    /// Call log export loaded from a plug-in assembly.
    /// </summary>
    public interface IGenericExportCallLog
    {
        void Export(CCallHistory callHistory, object element);
    }
}
