/*
 * Loads a CDirectory by its Guid from the database on first request and caches it until a matching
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
    public class CDirectoryCache : CCacheBase<CDirectory>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CDirectoryCache()
            : base()
        {
            // Changes to a directory or to its default user expire entries here.
            subscribeToUpdate(EUpdateWhat.Directory, EUpdateWhat.DirectoryDefaultUser);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override CDirectory getItem(string key)
        {
            return CContext.Database.Queryable<CDirectory>().Where(d => d.Guid == key).FirstOrDefault();
        }
    }
}
