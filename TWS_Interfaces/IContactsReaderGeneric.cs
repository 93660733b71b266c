using TWS_Database;

namespace TWS_Interfaces
{
    /// <summary>
    /// Contacts reader loaded from a plug-in assembly.
    /// </summary>
    public interface IContactsReaderGeneric
    {
        void SetDirectory(CDirectory directory);
        string ConnectPublic();
        string ConnectPrivate(string userGuid, string username, string email);
    }
}
