/*
 * Loads a CDomain by its Guid from the database on first request and caches it until a matching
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
    public class CDomainCache : CCacheBase<CDomain>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CDomainCache()
            : base()
        {
            // Changes to a domain or to its default user expire entries here.
            subscribeToUpdate(EUpdateWhat.Domain, EUpdateWhat.DomainDefaultUser);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override CDomain getItem(string key)
        {
            return CContext.Database.Queryable<CDomain>().Where(d => d.Guid == key).FirstOrDefault();
        }
    }
}
