using System.Linq;
using TWS_Database;
using SelleNia;

namespace EmptyClass
{
    /// <summary>
    /// The recording servers configured for the domains.
    /// </summary>
    public static class CRecorderConfigManager
    {
        public static CRecorderConfig[] GetAllDomainServerToRecord()
        {
            return CContext.Database.Queryable<CRecorderConfig>().ToArray();
        }
    }
}
