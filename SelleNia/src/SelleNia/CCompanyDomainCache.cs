/*
 * Resolves a domain guid to the company that owns it and caches that company under the domain
 * guid. It subscribes to domain and company update kinds because the stored result depends on
 * records of both types.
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
    public class CCompanyDomainCache : CCacheBase<CCompany>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CCompanyDomainCache()
            : base()
        {
            subscribeToUpdate(EUpdateWhat.Domain, EUpdateWhat.DomainDefaultUser, EUpdateWhat.Company, EUpdateWhat.CompanyDefaultDomain);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override CCompany getItem(string guidDomain)
        {
            // The first query reads only the domain's CompanyGuid; if no domain matches,
            // guidCompany is null and the company query runs with null.
            string guidCompany = CContext.Database.Queryable<CDomain>().Where(d => d.Guid == guidDomain).Select(d => d.CompanyGuid).FirstOrDefault();

            return CContext.Database.Queryable<CCompany>().Where(c => c.Guid == guidCompany).FirstOrDefault();
        }
    }
}
