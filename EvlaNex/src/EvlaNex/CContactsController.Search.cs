/*
 * Searches contacts through a full-text index, limited to the directories a user is authorized for
 * or the directories of an admin's domain. Matching contacts are loaded only when the hit count is
 * within the configured maximum result count; otherwise only the count is returned. The time spent
 * in the index and in the database is recorded on the result. For a user, a directory filter that
 * includes phone-book directories sends the search to an external reader instead of the index. The
 * shared `fullTextIndexer` does the indexing and searching, and `reverseIndex` collects across
 * calls which users found which external contacts. `ExtractKeywords` and `BuildReverseNumbers`
 * prepare keywords and normalized reverse-lookup numbers for a contact.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TWS_Interfaces;
using TWS_Database;
using TWS_Constants;
using TWS_Logger;
using SelleNia;
using Telvirex.TWS.GenericClass;

namespace EvlaNex
{
    /// <summary>
    /// Controller to manage contacts.
    /// </summary>
    public partial class CContactsController : IContactsController
    {
        /// <summary>
        /// Search people in managed database and in directories by authorization of current user.
        /// </summary>
        /// <param name="guidToken">Current user token.</param>
        /// <param name="search">Search term.</param>
        /// <param name="guidsDirectories">An optional directories guids filter to search only in the specified directories</param>
        /// <param name="onlyUsers">A value specifing if directory filter includes only users</param>
        /// <returns>List of search contacts.</returns>
        public CSearchResult SearchPeople(string guidToken, string search, string[] guidsDirectories = null, bool onlyUsers = false)
        {
            // Any failure, including a token that yields no user, is logged and turned into a null
            // result rather than thrown to the caller.
            try
            {
                CContact oUser = CContext.Controllers.Tokens.GetUserByToken(guidToken, true);

                // Both settings are read per user: 50 hits by default, and search-term conversion
                // off by default.
                int iMaxResultCount = CContext.Controllers.Parameters.GetValue<int>(TWS_Constants.ConstParameter.cCfgMaxResultCount, 50, oUser.Guid);
                bool blConvertSearch = CContext.Controllers.Parameters.GetValue<bool>(TWS_Constants.ConstParameter.cCfgConvertSearch, false, oUser.Guid);

                // Required authorized directories
                //
                string[] guidsAuthorizedDirectories = CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(
                    oUser.Guid, TWS_Constants.EGuidType.cDirectory);

                // An empty filter array is treated like no filter, so the search keeps every
                // authorized directory. Example: authorized {A, B, C} with filter {B, D} leaves
                // {B}.
                if (guidsDirectories != null && guidsDirectories.Length > 0)
                {
                    // Filter user allowed directories
                    //
                    guidsAuthorizedDirectories = guidsAuthorizedDirectories.Intersect(guidsDirectories).ToArray();

                    // Check existence of allowed directories in filter
                    //
                    CDirectory[] oDirectories = CContext.Database.Queryable<CDirectory>().Where(
                        d => guidsAuthorizedDirectories.Contains(d.Guid)
                        && (d.ServerType == EDirectoryServerType.cDasTelefonBuch || d.ServerType == EDirectoryServerType.cTwslDirectory)).ToArray();

                    // When any filtered and authorized directory is an external phone book, the
                    // whole search goes there and the full-text index is not consulted at all.
                    if (oDirectories != null && oDirectories.Length > 0)
                    {
                        return SearchExternalDirectories(search, oDirectories);
                    }
                }

                // Narrows the directory set to LDAP-user or Exchange directories. This applies on
                // top of any filter intersection made above.
                if (onlyUsers)
                {
                    guidsAuthorizedDirectories = CContext.Database.Queryable<CDirectory>().Where(
                        d => guidsAuthorizedDirectories.Contains(d.Guid)
                        && (d.Type == EDirectoryType.cLdapUser || d.ServerType == EDirectoryServerType.cExchange)).Select(d => d.Guid).ToArray();
                }

                // Full-text search
                //
                CSearchResult oResult = new CSearchResult();

                oResult.SearchValue = search;

                DateTime dtstart = DateTime.Now;

                // The flag argument is true whenever a filter array was passed, even an empty one.
                List<string> lstGuids = fullTextIndexer.Search(oUser.Guid, guidsAuthorizedDirectories, search, oUser.DomainGuid,
                    guidsDirectories != null, blConvertSearch);

                oResult.TimeIndex = (int)(DateTime.Now - dtstart).TotalMilliseconds;

                CContact[] oContacts = null;

                // Contacts are loaded only for small hit sets. Example: with a maximum of 50 and
                // 70 hits, `oContacts` stays null and only the count is reported.
                if (lstGuids.Count <= iMaxResultCount)
                {
                    oContacts = CContext.Controllers.Contacts.GetPeople(oUser.Guid, lstGuids.ToArray());
                }

                // Database time is the total time since the start minus the index time. Example:
                // 120 ms total with 40 ms in the index gives 80 ms.
                oResult.TimeDatabase = (int)(DateTime.Now - dtstart).TotalMilliseconds - oResult.TimeIndex;

                // Reverse index
                //
                if (oContacts != null)
                {
                    // Only contacts whose dictionary key marks an external contact guid, and that
                    // were last modified by the fixed system user guid, feed the reverse index.
                    // The index maps each external guid to the users whose searches returned it.
                    foreach (string externalContactGuid in
                        oContacts.Where(o => o.DictionaryKey == TWSContactKeys.cExternalContactGuid && o.LastModifiedUser == TWS_Constants.ConstGuid.cZallatiaUserGuid)
                            .Select(o => o.DictionaryValue))
                    {
                        // The first hit for an external guid creates its user list. Later hits
                        // append the current user's guid to that list.
                        if (!reverseIndex.ContainsKey(externalContactGuid))
                        {
                            reverseIndex.Add(externalContactGuid, new List<string>());
                        }

                        reverseIndex[externalContactGuid].Add(oUser.Guid);
                    }
                }

                if (oContacts != null)
                {
                    List<CContact> lstContacts = new List<CContact>(oContacts);

                    // Entries without a guid are dropped before dial-plan conversion and before
                    // counting.
                    lstContacts.RemoveAll(j => j.Guid == null);

                    lstContacts.ForEach(o => o = CContext.Controllers.DialingPlan.ConvertContact(o));

                    oContacts = lstContacts.ToArray();
                }

                // When contacts were loaded, the count is the loaded contacts after filtering.
                // Otherwise it is the raw number of index hits, so callers can see how many
                // matches were withheld.
                oResult.Count = oContacts == null ? lstGuids.Count : oContacts.Count();
                oResult.Results = oContacts;

                return oResult;
            }
            catch (Exception oErrorException)
            {
                CLogger.Error(oErrorException);

                return null;
            }
        }

        /// <summary>
        /// Search in authorized external directories.
        /// </summary>
        /// <param name="search"></param>
        /// <param name="oDirectories"></param>
        private CSearchResult SearchExternalDirectories(string search, CDirectory[] oDirectories)
        {
            // Errors from any directory reader are logged, and the caller gets null instead of
            // partial results.
            try
            {
                CSearchResult oResult = new CSearchResult();

                CContactsReaderDasTelefonBuch oReader;

                // Each phone-book directory adds its contacts and count to the result. Directories
                // of other server types are ignored here.
                foreach (CDirectory oDirectory in oDirectories)
                {
                    if (oDirectory.ServerType == EDirectoryServerType.cDasTelefonBuch)
                    {
                        // A new reader is created for each phone-book directory and configured
                        // with that directory and the search term before its contacts are read.
                        oReader = new CContactsReaderDasTelefonBuch();
                        oReader.Directory = oDirectory;
                        oReader.Search = search;


                        CContact[] oContacts = oReader.GetContacts().ToArray();
                        // `UpdateAllContacts` handles each directory's contacts before they are
                        // added to the combined result.
                        UpdateAllContacts(oContacts);

                        // Results are appended across directories. If no phone-book directory is
                        // present, `Results` stays null and `Count` stays 0.
                        oResult.Results = oResult.Results == null ? oContacts : oResult.Results.Concat(oContacts).ToArray();
                        // The count comes from the reader's own `ResultCount`, not from the length
                        // of the returned array.
                        oResult.Count += oReader.ResultCount;
                    }
                }

                return oResult;
            }
            catch (Exception oErrorException)
            {
                CLogger.Error(oErrorException);

                return null;
            }
        }

        /// <summary>
        /// Search in authorized contacts for an admin.
        /// </summary>
        /// <param name="guidDomain">Domain of admin.</param>
        /// <param name="search">Search term.</param>
        /// <param name="guidsDirectories">An optional directories guids filter to search only in the specified directories</param>
        /// <param name="onlyUsers">A value specifing if directory filter includes only users</param>
        /// <returns>List of search contacts.</returns>
        public CSearchResult SearchPeopleForAdmin(string guidDomain, string search, string[] guidsDirectories = null, bool onlyUsers = false)
        {
            try
            {
                // The maximum result count is read without a user, with 50 as the default.
                int iMaxResultCount = CContext.Controllers.Parameters.GetValue(ConstParameter.cCfgMaxResultCount, 50);

                // Authorized directories
                //
                string[] guidsAuthorizedDirectories = null;

                // No authorization lookup is made here; every directory of the admin's domain is
                // eligible, or only its Exchange and LDAP-user directories when `onlyUsers` is
                // set.
                if (onlyUsers)
                {
                    guidsAuthorizedDirectories = CContext.Database.Queryable<CDirectory>().Where(
                        d => d.DomainGuid == guidDomain
                        && (d.ServerType == EDirectoryServerType.cExchange || d.Type == EDirectoryType.cLdapUser)).Select(d => d.Guid).ToArray();
                }
                else
                {
                    guidsAuthorizedDirectories = CContext.Database.Queryable<CDirectory>().Where(
                        d => d.DomainGuid == guidDomain).Select(d => d.Guid).ToArray();
                }

                if (guidsDirectories != null && guidsDirectories.Length > 0)
                {
                    // Filter user allowed directories
                    //
                    guidsAuthorizedDirectories = guidsAuthorizedDirectories.Intersect(guidsDirectories).ToArray();
                }

                // Full-text search
                //
                CSearchResult oResult = new CSearchResult();

                DateTime dtstart = DateTime.Now;

                // The domain guid is passed in both the user position and the domain position, and
                // search-term conversion is always off for admins.
                List<string> lstGuids = fullTextIndexer.Search(guidDomain, guidsAuthorizedDirectories, search, guidDomain,
                    guidsDirectories != null, false);

                oResult.TimeIndex = (int)(DateTime.Now - dtstart).TotalMilliseconds;

                CContact[] aoContacts = null;

                if (lstGuids.Count <= iMaxResultCount)
                {
                    // Admin results skip the dial-plan conversion, the guid cleanup and the
                    // reverse-index bookkeeping that `SearchPeople` applies.
                    aoContacts = GetPeopleForAdmin(guidDomain, lstGuids.ToArray());
                }

                oResult.TimeDatabase = (int)(DateTime.Now - dtstart).TotalMilliseconds - oResult.TimeIndex;

                // As in `SearchPeople`, the count falls back to the number of index hits when the
                // list was too large to load.
                oResult.Count = aoContacts == null ? lstGuids.Count : aoContacts.Count();
                oResult.Results = aoContacts;

                return oResult;
            }
            catch (Exception oErrorException)
            {
                CLogger.Error(oErrorException);

                return null;
            }
        }

        /// <summary>
        /// Search in authorized users for an admin.
        /// </summary>
        /// <param name="guidDomain">Domain of admin.</param>
        /// <param name="search">Search term.</param>
        /// <returns>List of search contacts.</returns>
        public CSearchResult SearchUsersForAdmin(string guidDomain, string search)
        {
            try
            {
                int iMaxResultCount = CContext.Controllers.Parameters.GetValue(ConstParameter.cCfgMaxResultCount, 50);

                // Authorized directories
                //
                string[] guidsAuthorizedDirectories = null;

                // Only Exchange directories and LDAP-user directories of the domain are searched,
                // and no caller filter can narrow them.
                guidsAuthorizedDirectories = CContext.Database.Queryable<CDirectory>().Where(
                    d => d.DomainGuid == guidDomain
                    && (d.ServerType == EDirectoryServerType.cExchange || d.Type == EDirectoryType.cLdapUser)).Select(d => d.Guid).ToArray();

                // Full-text search
                //
                CSearchResult oResult = new CSearchResult();

                DateTime dtstart = DateTime.Now;

                List<string> lstGuids = fullTextIndexer.Search(guidDomain, guidsAuthorizedDirectories, search, guidDomain, false, false);

                oResult.TimeIndex = (int)(DateTime.Now - dtstart).TotalMilliseconds;
                // The count always holds the total number of hits, even when the guids are
                // withheld.
                oResult.Count = lstGuids.Count;

                // Only guids are returned here, never contact objects, and only when the hit count
                // is within the maximum.
                if (lstGuids.Count <= iMaxResultCount)
                {
                    oResult.ResultsGuids = lstGuids.ToArray();
                }

                return oResult;
            }
            catch (Exception oErrorException)
            {
                CLogger.Error(oErrorException);

                return null;
            }
        }

        /// <summary>
        /// Index a directory.
        /// </summary>
        /// <param name="guidDirectory">Guid of the directory</param>
        /// <returns>A result.</returns>
        public CResult IndexDirectory(string guidDirectory)
        {
            // Errors are reported through `ErrorMessage` on the returned result rather than
            // thrown. A result without a message means the indexer call returned normally.
            CResult oResult = new CResult();
            try
            {
                fullTextIndexer.Directory(guidDirectory);
            }
            catch (Exception oErrorException)
            {
                oResult.ErrorMessage = oErrorException.Message;

                CLogger.Error(oErrorException);
            }

            return oResult;
        }

        /// <summary>
        /// Index a contact.
        /// </summary>
        /// <param name="guidContact">Guid of the contact</param>
        /// <returns>A result.</returns>
        public CResult IndexContact(string guidContact)
        {
            // Errors are reported through `ErrorMessage` on the returned result, in the same way
            // as `IndexDirectory`.
            CResult oResult = new CResult();
            try
            {
                fullTextIndexer.Contact(guidContact);
            }
            catch (Exception oErrorException)
            {
                oResult.ErrorMessage = oErrorException.Message;

                CLogger.Error(oErrorException);
            }

            return oResult;
        }

        /// <summary>
        /// Split fields into distinct lowercase keywords.
        /// </summary>
        /// <param name="fields"></param>
        /// <returns></returns>
        private List<string> ExtractKeywords(params string[] fields)
        {
            List<string> lstPerson = new List<string>();

            try
            {
                // Null or empty fields are skipped. Each remaining field is lowercased and split
                // on space, hyphen, period, comma, semicolon, colon, asterisk and underscore.
                foreach (string oField in fields)
                {
                    if (!string.IsNullOrEmpty(oField))
                    {
                        string[] aoParts = oField.ToLower().Trim().Split(' ', '-', '.', ',', ';', ':', '*', '_');

                        foreach (string oPart in aoParts)
                        {
                            // Parts one character long or empty after trimming are dropped, and
                            // duplicates keep their first position. Example: "A. Smith" and
                            // "smith" yield only "smith".
                            if (oPart != null && oPart.Trim().Length > 1 && !lstPerson.Contains(oPart.Trim()))
                            {
                                lstPerson.Add(oPart.Trim());
                            }
                        }
                    }
                }
            }
            catch (Exception oErrorException)
            {
                // If an error occurs, the keywords gathered so far are still returned.
                CLogger.Error(oErrorException);
            }

            return lstPerson;
        }

        /// <summary>
        /// Set internal reverse numbers in contact.
        /// </summary>
        /// <param name="oContact"></param>
        private void BuildReverseNumbers(CContact oContact)
        {
            try
            {
                // Nothing happens when the contact has no phone list, so any existing reverse
                // numbers stay untouched in that case.
                if (oContact != null && oContact.Phones != null)
                {
                    if (oContact.DirectoryInfos == null)
                    {
                        oContact.DirectoryInfos = new CDirectoryInfos();
                    }

                    // The reverse list is rebuilt from scratch on every call, so repeated calls do
                    // not accumulate entries.
                    oContact.DirectoryInfos.Reverses = new List<string>();

                    foreach (CContactInfo oPhone in oContact.Phones)
                    {
                        if (oPhone != null && !string.IsNullOrWhiteSpace(oPhone.Value) && !string.IsNullOrWhiteSpace(oPhone.Key))
                        {
                            // Phones whose key starts with the directory key prefix are not used
                            // for reverse lookup.
                            if (!oPhone.Key.StartsWith(TWSContactKeys.cTwslDirectory))
                            {
                                // Fax numbers count only for contacts that have a company but no
                                // first or last name. Every other phone key counts regardless of
                                // name.
                                if (!oPhone.Key.StartsWith(TWSContactInfoKeys.cFax) ||
                                    (string.IsNullOrWhiteSpace(oContact.Firstname + oContact.Lastname) && !string.IsNullOrWhiteSpace(oContact.Company)))
                                {
                                    string reverse = CContext.Controllers.DialingPlan.NormalizeNumberForReverse(oContact.DomainGuid, oPhone.Value);

                                    // Normalized numbers that are blank or only one character long
                                    // are not stored.
                                    if (!string.IsNullOrWhiteSpace(reverse) && reverse.Length > 1)
                                    {
                                        oContact.DirectoryInfos.Reverses.Add(reverse);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception oErrorException)
            {
                CLogger.Error(oErrorException);
            }
        }
    }
}
