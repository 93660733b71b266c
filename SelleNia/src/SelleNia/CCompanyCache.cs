/*
 * Loads a CCompany by its Guid from the database on first request and caches it until a matching
 * update arrives.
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
    public class CCompanyCache : CCacheBase<CCompany>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CCompanyCache()
            : base()
        {
            // Both company updates and default-domain changes expire entries here.
            subscribeToUpdate(EUpdateWhat.Company, EUpdateWhat.CompanyDefaultDomain);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override CCompany getItem(string key)
        {
            return CContext.Database.Queryable<CCompany>().Where(c => c.Guid == key).FirstOrDefault();
        }
    }
}
