/*
 * Reads contacts from the database for one domain or one directory and returns them as arrays for
 * the IContactsController interface. Three search settings are read from the parameters controller
 * once, when the controller is constructed. Both lookups pass their results through
 * UpdateAllContacts before returning them. A directory lookup also has the user context applied,
 * while a domain lookup sorts each contact's phones and may keep only particular contacts. Any
 * exception is logged, and the caller gets null instead of a partial result.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using TWS_Constants;
using TWS_Interfaces;
using TWS_Database;
using SelleNia;
using TWS_Logger;
using Telvirex.TWS.GenericClass;
using ContactOrdering;

namespace EvlaNex
{
    public partial class CContactsController : IContactsController
    {
        private CFullTextIndexer fullTextIndexer = new CFullTextIndexer();

        private bool m_AllowPhonesWithNoApp = false;
        private bool useCachedLookup = false;

        /// <summary>
        /// This default of 10000 is also the value passed as the fallback in the constructor's
        /// lookup of eMaxContactsBySearch.
        /// </summary>
        private int maxResults = 10000;

        private static object syncLock = new object();
        private static Dictionary<string, string> stringCache = new Dictionary<string, string>();
        private int currentIndex = -1;

        private Dictionary<string, List<string>> reverseIndex = new Dictionary<string, List<string>>();

        private Dictionary<string, List<object>> objectListsByKey = new Dictionary<string, List<object>>();

        private CGenericSocketClient socketClient;

        public CContactsController()
        {
            // Each setting is read once per instance, with the current field value or false passed
            // as the default, so later parameter changes do not reach an existing controller.
            m_AllowPhonesWithNoApp = CContext.Controllers.Parameters.GetValue(EParameterID.eSearchOnContactsWithoutPhonesApplicationEnabled, false);
            useCachedLookup = CContext.Controllers.Parameters.GetValue(EParameterID.eSearchIndirectSearchEnabled, false);
            maxResults = CContext.Controllers.Parameters.GetValue(EParameterID.eMaxContactsBySearch, maxResults);
        }

        #region DomainsController interface implementation

        /// <summary>
        /// Get all the contacts of a specified domain.
        /// (It should be the less used method in WS)
        /// </summary>
        /// <param name="guidDomain">The domain identifier.</param>
        /// <returns>The contacts of the specified domain.</returns>
        public CContact[] GetByDomain(string guidDomain, bool onlyUsers = false)
        {
            CContact[] aoResults = null;

            try
            {
                aoResults = null;
                // Both branches order by username; onlyUsers only adds the IsUser condition to the
                // domain filter.
                if (onlyUsers)
                {
                    aoResults = CContext.Database.Queryable<CContact>().Where(o => o.DomainGuid == guidDomain && o.IsUser).OrderBy(o => o.UserInfos.Username).ToArray();
                }
                else
                {
                    aoResults = CContext.Database.Queryable<CContact>().Where(o => o.DomainGuid == guidDomain).OrderBy(o => o.UserInfos.Username).ToArray();
                }

                //Reorder phones for local contacts to have multiple phones in the right order
                foreach (CContact oContact in aoResults)
                {
                    if (oContact != null
                        && oContact.Phones != null)
                    {
                        // Phones are sorted in place with ContactKeyComparer, and null contacts or
                        // null phone lists are skipped rather than failing the loop.
                        oContact.Phones.Sort(new ContactKeyComparer());
                    }
                }

                UpdateAllContacts(aoResults);

                // Unlike the constructor settings, this flag is read on every call. When it is
                // set, only contacts whose IsOurParticularContact returns true are kept, and this
                // filter runs after phones are sorted and contacts updated.
                bool bAllowParticularContactsOnly = CContext.Controllers.Parameters.GetValue<bool>(EParameterID.eSearchOnlyReturnWithOurParticularContacts, false);
                if( bAllowParticularContactsOnly && aoResults != null )
                {
                    aoResults = aoResults.Where(contact => contact.IsOurParticularContact()).ToArray();
                }
            }
            catch (Exception e)
            {
                // A failure in the query, sort, update or filter is logged, and null is returned
                // instead of whatever was built so far.
                CLogger.Error(e);
                aoResults = null;
            }
            return (aoResults);
        }

        /// <summary>
        /// Get all the contacts of a specified directory and a specified owner.
        /// </summary>
        /// <param name="guidUser">The user identifier.</param>
        /// <param name="guidDirectory">The directory identifier.</param>
        /// <returns>The contacts of the specified directory and the specified owner.</returns>
        public CContact[] GetByDirectory(string guidUser, string guidDirectory)
        {
            CContact[] aoResults = null;
            try
            {
                CDirectory oDirectory = CContext.Database.Queryable<CDirectory>().Where(o => o.Guid == guidDirectory).FirstOrDefault();
                aoResults = null;
                // For eUserDomainPublic directories only contacts owned by guidUser are returned;
                // for any other type, every contact in the directory is returned.
                if (oDirectory.Type == EDirectoryType.eUserDomainPublic)
                {
                    
                        aoResults = CContext.Database.Queryable<CContact>().Where(
                        o => o.DirectoryInfos.DirectoryGuid == guidDirectory
                            && (o.DirectoryInfos.OwnerGuid == guidUser)).ToArray();
                }
                else
                {
                    aoResults =
                        CContext.Database.Queryable<CContact>().Where(
                        o => o.DirectoryInfos.DirectoryGuid == guidDirectory).ToArray();
                }


                if (aoResults != null)
                {
                    UpdateAllContacts(aoResults);

                    // The user context is applied after the general update, with guidUser and null
                    // as the third argument. Unlike GetByDomain, this path does no phone sort and
                    // no particular-contacts filter.
                    ApplyUserContext(guidUser, aoResults, null);
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                aoResults = null;
            }
            return (aoResults);
        }

        #endregion
    }
}
