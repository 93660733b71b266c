using TWS_Constants;

namespace TWS_Interfaces
{
    /// <summary>
    /// Local settings of the desktop client.
    /// </summary>
    public interface ISettingsController
    {
        string Username { get; }
        string PhoneNumber { get; }
        string PbxIp { get; }
        EPbxType PbxType { get; }
        bool AuthDirOutlook { get; }
        bool AuthDirPbx { get; }
    }
}
