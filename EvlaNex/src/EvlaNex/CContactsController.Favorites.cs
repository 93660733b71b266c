/*
 * Lets a user list the people in a directory they are authorized for, and save or delete favorite
 * contacts in CSV-backed directories. Each method first fetches the directory GUIDs the user is
 * authorized for and refuses to act outside that set. Private directories are scoped to their
 * owner, while public ones are shared by all authorized users. Failures are logged; the save and
 * delete methods also return the error message in their result.
 */
namespace EvlaNex
{
    #region Using Directives
    using System;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using TWS_Constants;
    using SelleNia;
    using TWS_Database;
    using TWS_Interfaces;
    using TWS_Logger;
    #endregion
    public partial class CContactsController : IContactsController
    {
        /// <summary>
        /// Returns the contacts for the distinct people in the directory, or null when the user
        /// lacks access, the directory does not exist or an exception is caught.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CContact[] GetPeopleByDirectory(string guidUser, string guidDirectory)
        {
            var contacts = default(CContact[]);
            try
            {
                var authorizedDirectoriesGuids = CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(guidUser, EGuidType.Directory);
                if (authorizedDirectoriesGuids.Contains(guidDirectory)) {
                    var directory = CContext.Database.Queryable<CDirectory>().FirstOrDefault(x => x.Guid == guidDirectory);
                    if (directory != null)
                    {
                        var personsGuids = default(string[]);
                        // In a private directory only the entries owned by the requesting user
                        // count, so each user sees their own list.
                        if (directory.Type == EDirectoryType.Private)
                        {
                            // The first ToArray materializes the query, so Distinct runs in
                            // memory; two entries sharing one PersonGuid yield one GUID.
                            personsGuids = CContext.Database.Queryable<CContact>().Where(x => x.DirectoryInfos.DirectoryGuid == guidDirectory && x.DirectoryInfos.OwnerGuid == guidUser)
                                                                                  .Select(x => x.PersonGuid)
                                                                                  .ToArray().Distinct().ToArray();
                        }
                        else
                        {
                            personsGuids = CContext.Database.Queryable<CContact>().Where(x => x.DirectoryInfos.DirectoryGuid == guidDirectory)
                                                                                  .Select(x => x.PersonGuid)
                                                                                  .ToArray().Distinct().ToArray();
                        }
                        // An existing but empty directory still reaches GetPeople, here with an
                        // empty GUID array.
                        contacts = GetPeople(guidUser, personsGuids, null);
                        return contacts;
                    }
                }
                else
                {
                    CLogger.Warn("The user " + guidUser + " doesn't have the autorisation to get the contacts of the directory " + guidDirectory);
                }
            }
    	    catch (Exception exception)
    		{
    			CLogger.Error(exception);
    		}
            return null;
        }

        /// <summary>
        /// Saves a contact into a CSV directory the user is authorized for, setting its owner from
        /// the directory type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult<CContact> SaveFavorite(string guidToken, CContact contact)
        {
            var result = new CResult<CContact>();
            try {
                var userSource = CContext.Controllers.Tokens.GetUserByToken(guidToken, true);
                var authorizedDirectoriesGuids = CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(userSource.Guid, EGuidType.Directory);
                // A contact without DirectoryInfos, or aimed at an unauthorized directory, is
                // skipped and an empty result is returned.
                if (contact.DirectoryInfos != null && authorizedDirectoriesGuids.Contains(contact.DirectoryInfos.DirectoryGuid))
                {
                    var directory = CContext.Caches.Directory.Get(contact.DirectoryInfos.DirectoryGuid);
                    // Non-CSV or uncached directories are also skipped silently, with no error
                    // message set.
                    if (directory != null && directory.ServerType == EDirectoryServerType.Csv)
                    {
                        // Private directories get the caller as owner and public ones get no
                        // owner, overriding whatever the client sent; other types keep the sent
                        // owner.
                        if (directory.Type == EDirectoryType.Private)
                        {
                            contact.DirectoryInfos.OwnerGuid = userSource.Guid;
                        }
                        else if (directory.Type == EDirectoryType.Public)
                        {
                            contact.DirectoryInfos.OwnerGuid = null;
                        }
                        result = CContext.Controllers.Contacts.Save(contact, true);
                        // An error in the save result becomes an exception, so the catch block
                        // records its message on the result it returns.
                        result.ThrowIfError();
                    }
                }
            } catch (Exception ex) {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }
        
        /// <summary>
        /// Deletes a contact from a CSV directory when the user is authorized for that directory
        /// and may modify the contact.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult DeleteFavorite(string guidToken, string guidContact)
        {
            var result = new CResult();
            try {
                var userSource = CContext.Controllers.Tokens.GetUserByToken(guidToken, true);
                var authorizedDirectoriesGuids = CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(userSource.Guid, EGuidType.Directory);
                var contactToDelete = CContext.Database.Queryable<CContact>().Where(x => x.Guid == guidContact).FirstOrDefault();
                if (contactToDelete.DirectoryInfos != null && authorizedDirectoriesGuids.Contains(contactToDelete.DirectoryInfos.DirectoryGuid))
                {
                    var directory = CContext.Caches.Directory.Get(contactToDelete.DirectoryInfos.DirectoryGuid);
                    if (directory != null && directory.ServerType == EDirectoryServerType.Csv)
                    {
                        // Any authorized user may delete from a public directory, but in a private
                        // one only the contact's owner may; otherwise nothing is deleted and no
                        // error is set.
                        if (directory.Type == EDirectoryType.Public || (directory.Type == EDirectoryType.Private && contactToDelete.DirectoryInfos.OwnerGuid == userSource.Guid))
                        {
                            result = CContext.Controllers.Contacts.Delete(new string[]{guidContact}, false);
                            result.ThrowIfError();
                        }
                    }
                }
            } catch (Exception ex) {
                // The exception message becomes the error text returned to the caller.
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }
    }
}
