/*
 * Loads a CCloudCompany by its Guid from the database on first request and caches it; entries are
 * dropped on CloudCompany or CloudCompanyStatus updates.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Caching;
using System.Web.Caching;
using TWS_Database;
using TWS_Constants; 
using System.Runtime.CompilerServices;

namespace SelleNia
{
    public class CCloudCompanyCache : CCacheBase<CCloudCompany>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CCloudCompanyCache()
            : base()
        {
            subscribeToUpdate(EUpdateWhat.CloudCompany, EUpdateWhat.CloudCompanyStatus);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override CCloudCompany getItem(string key)
        {
            // FirstOrDefault gives null when no record matches, and the base class does not store
            // null.
            return CContext.Database.Queryable<CCloudCompany>().Where(c => c.Guid == key).FirstOrDefault();
        }
    }
}
