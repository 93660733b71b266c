/*
 * Caches, per company guid, the guids of that company's CCloudDomain records; entries expire only
 * on CloudCompanyStatus updates.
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
    public class CDomainsByCompanyCache : CCacheBase<string[]>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CDomainsByCompanyCache()
            : base()
        {
            subscribeToUpdate(EUpdateWhat.CloudCompanyStatus);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override string[] getItem(string guidCompany)
        {
            // ToArray returns an empty array, not null, for a company with no domains, so that
            // empty result is stored and not queried again.
            return CContext.Database.Queryable<CCloudDomain>().Where(d => d.CompanyGuid == guidCompany).Select(d => d.Guid).ToArray();
        }
    }
}
