using TWS_Database;

namespace TWS_Interfaces
{
    /// <summary>
    /// Reader of the presences of a collaboration server (Exchange, Lotus, Zimbra...).
    /// </summary>
    public interface IPresencesReader
    {
        CCollaborationServer CollaborationServer { set; }
    }
}
