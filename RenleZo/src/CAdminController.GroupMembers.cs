/*
 * Manages group deletion and group membership, where each CGroup record holds its members as a
 * list of user guids in UsersGuids. Membership changes load groups from CContext.Database, edit
 * UsersGuids in memory and save the group. They then notify the other controllers: Security is
 * told about removals, and the Authorizations cache is cleared so permissions are recomputed from
 * the new membership. Deletion removes the authorizations and targeted parameters that reference
 * the groups, then the security data, then the group records, and finally signals an update. Each
 * method catches its own exceptions and logs them; failures come back as CResult.ErrorMessage, or
 * as a null array from the two lookups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TWS_Constants;
using SelleNia;
using TWS_Database;
using TWS_Interfaces;
using TWS_Logger;

namespace RenleZo
{
    /// <summary>
    /// Constains all administration functions (users, groups, permissions, parameters, ...)
    /// </summary>
    public partial class CAdminController:IAdminController
    {
        /// <summary>
        /// Delete one or several group(s)
        /// </summary>
        /// <param name="guidsGroups">guids of the groups to delete</param>
        /// <returns>the result of deletion</returns>
        public CResult DeleteGroups(string[] guidsGroups)
        {
            var result = new CResult();

            try
            {
                // Authorizations match when a group is the subject (GuidWho) or the object
                // (GuidWhat), so both rights held by the group and rights granted on it are
                // collected. Only their guids are kept, because the Authorizations controller
                // deletes by guid.
                var guidsAuthorizations = CContext.Database
                    .Queryable<CAuthorization>()
                    .Where(au => guidsGroups.Contains(au.GuidWho) || guidsGroups.Contains(au.GuidWhat))
                    .Select(au => au.Guid).ToArray();
                var guidsParameters = CContext.Database
                    .Queryable<CTargetedParameter>()
                    .Where(tp => guidsGroups.Contains(tp.GuidWho))
                    .Select(tp => tp.Guid).ToArray();

                // Dependent records are removed before the group records. The return values of
                // these three calls are not checked, so only an exception from one of them stops
                // the deletion before the groups themselves are deleted.
                CContext.Controllers.Authorizations.DeleteAuthorizations(guidsAuthorizations);
                CContext.Controllers.Parameters.DeleteTargetedParameters(guidsParameters);
                CContext.Controllers.Security.DeleteGroups(guidsGroups);
                
                // The database result replaces the empty result created above. ThrowIfError runs
                // before SignalUpdate, so if it throws, the catch block records the message and no
                // update is signalled.
                result = CContext.Database.Delete<CGroup>(guidsGroups, 10000);
                result.ThrowIfError();

                CContext.Controllers.Update.SignalUpdate(EUpdateWhat.Groups, guidsGroups);
            }
            catch (Exception ex)
            {
                // The message is written into whichever result is current: the initial one, or the
                // one returned by Delete if the failure came later.
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Get the users guids of a group
        /// </summary>
        /// <param name="guidGroup">the guid of the group</param>
        /// <returns>the guids of the users</returns>
        public string[] GetUsersGuidsByGroup(string guidGroup)
        {
            // Returns null both when the group is not found and when the query fails. It returns
            // an empty array when the group exists but has no members, so callers must treat null
            // separately.
            string[] guidsUsers = null;

            try
            {                
                var group = CContext.Database.Queryable<CGroup>().Where(g => g.Guid == guidGroup).FirstOrDefault();
                if (group != null)
                {
                    // The empty list is set only on the loaded object and is not saved here, so
                    // the stored record is unchanged.
                    if (group.UsersGuids == null)
                    {
                        group.UsersGuids = new List<string>();
                    }
                    guidsUsers = group.UsersGuids.ToArray();
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            return guidsUsers;
        }

        /// <summary>
        /// Get the groups guids in which a user is
        /// </summary>
        /// <param name="guidUser">the user</param>
        /// <returns>the guids of the groups</returns>
        public string[] GetGroupsGuidsByUser(string guidUser)
        {
            string[] guidsGroups = null;

            try
            {
                // Returns an empty array when the user is in no group, and null only when the
                // query throws.
                guidsGroups = CContext.Database.Queryable<CGroup>()
                    .Where(g => g.UsersGuids.Contains(guidUser)).Select(g => g.Guid).ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            return guidsGroups;
        }

        /// <summary>
        /// Add users to a group
        /// </summary>
        /// <param name="guidsUsers">guids of the users to add</param>
        /// <param name="guidGroup">guid of the group</param>
        /// <returns>the result of the operation</returns>
        public CResult AddUsersToGroup(string[] guidsUsers, string guidGroup)
        {
            var result = new CResult();

            try
            {
                // Check authorization
                if (!CContext.Controllers.Security.CanAddUsersToGroup(guidsUsers, guidGroup))
                {
                    // Access denial is reported as the EError name and returned before any group
                    // is loaded or saved.
                    result.ErrorMessage = EError.AccessDenied.ToString();
                    return result;
                }

                var group = CContext.Database.Queryable<CGroup>().Where(g => g.Guid == guidGroup).FirstOrDefault();
                // If no group has this guid, nothing is saved and the result carries no error, so
                // a missing group is indistinguishable from success.
                if (group != null)
                {
                    if (group.UsersGuids == null)
                    {
                        group.UsersGuids = new List<string>();
                    }
                    // The Contains check keeps members unique, and it also covers repeats inside
                    // guidsUsers because the list grows as it goes. For example, a group holding
                    // [A] given [A, B, B] ends with [A, B].
                    foreach (var guidUser in guidsUsers)
                    {
                        if (!group.UsersGuids.Contains(guidUser))
                        {
                            group.UsersGuids.Add(guidUser);
                        }
                    }

                    // The group is saved once after the loop, even when no user was new. The cache
                    // is then cleared so rights derived from membership include the added users.
                    CContext.Database.Save(group);

                    // Controllers
                    CContext.Controllers.Authorizations.ClearAuthorizationsCache();
                }
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Add user to several groups
        /// </summary>
        /// <param name="guidUser">guid of the user to add</param>
        /// <param name="guidsGroups">guids of the groups</param>
        /// <returns>the result of the operation</returns>
        public CResult AddUserToGroups(string guidUser, string[] guidsGroups)
        {
            var result = new CResult();

            try
            {
                // Check authorization
                var guidsUsers = new string[] { guidUser };
                // Every target group is checked before anything changes, so a single denied group
                // aborts the whole call with nothing saved.
                foreach (var guidGroup in guidsGroups)
                {
                    if (!CContext.Controllers.Security.CanAddUsersToGroup(guidsUsers, guidGroup))
                    {
                        result.ErrorMessage = EError.AccessDenied.ToString();
                        return result;
                    }
                }

                // Guids that match no group are skipped without error.
                var groups = CContext.Database.Queryable<CGroup>()
                    .Where(g => guidsGroups.Contains(g.Guid)).ToArray();
                if (groups != null)
                {
                    foreach (var group in groups)
                    {
                        if (group != null)
                        {
                            if (group.UsersGuids == null)
                            {
                                group.UsersGuids = new List<string>();
                            }
                            // A group is saved only when the user was actually added, so groups
                            // that already contain the user are not rewritten. The cache is still
                            // cleared once after the loop.
                            if (!group.UsersGuids.Contains(guidUser))
                            {
                                group.UsersGuids.Add(guidUser);
                                
                                CContext.Database.Save(group);
                            }
                        }                        
                    }

                    // Controllers
                    CContext.Controllers.Authorizations.ClearAuthorizationsCache();
                }
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Remove users from a group
        /// </summary>
        /// <param name="guidsUsers">guids of the users to remove</param>
        /// <param name="guidGroup">guid of the group</param>
        /// <returns>the result of the operation</returns>
        public CResult RemoveUsersFromGroup(string[] guidsUsers, string guidGroup)
        {
            var result = new CResult();

            try
            {
                var groups = new List<CGroup>();

                // A null guidGroup widens the operation to every group, removing the given users
                // from all memberships.
                if(guidGroup == null)
                {
                    groups = CContext.Database.Queryable<CGroup>().ToList();
                }
                else
                {
                    groups = CContext.Database.Queryable<CGroup>()
                    .Where(g => g.Guid == guidGroup).ToList();
                }
                
                if (groups != null)
                {
                    foreach (var group in groups)
                    {
                        if (group != null)
                        {
                            // This flag ensures that groups which lost no member are neither saved
                            // nor reported to Security.
                            var isModified = false;

                            if (group.UsersGuids == null)
                            {
                                group.UsersGuids = new List<string>();
                            }
                            foreach (var guidUser in guidsUsers)
                            {
                                if (group.UsersGuids.Contains(guidUser))
                                {
                                    // List.Remove drops only the first matching entry, so a guid
                                    // stored twice in UsersGuids would still be present once
                                    // afterwards.
                                    group.UsersGuids.Remove(guidUser);
                                    isModified = true;
                                }
                            }

                            // Security receives the full guidsUsers array for each changed group,
                            // including users who were never in that group.
                            if (isModified)
                            {
                                // Database
                                CContext.Database.Save(group);

                                // Controllers
                                CContext.Controllers.Security.RemoveUsersFromGroup(guidsUsers, group.Guid);
                                // The cache is cleared once for every modified group, so a null
                                // guidGroup touching many groups clears it many times.
                                CContext.Controllers.Authorizations.ClearAuthorizationsCache();
                            }                            
                        }
                    }                    
                }
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Remove user from several groups
        /// </summary>
        /// <param name="guidUser">guid of the user to remove</param>
        /// <param name="guidsGroups">guids of the groups</param>
        /// <returns>the result of the operation</returns>
        public CResult RemoveUserFromGroups(string guidUser, string[] guidsGroups)
        {
            var result = new CResult();

            try
            {
                // Same pattern as RemoveUsersFromGroup, but for one user across a chosen set of
                // groups.
                var groups = CContext.Database.Queryable<CGroup>()
                    .Where(g => guidsGroups.Contains(g.Guid)).ToArray();
                if (groups != null)
                {
                    foreach (var group in groups)
                    {
                        if (group != null)
                        {
                            if (group.UsersGuids == null)
                            {
                                group.UsersGuids = new List<string>();
                            }
                            // Only groups that actually contained the user are saved and reported
                            // to Security. The cache is cleared after the loop even when no group
                            // changed.
                            if (group.UsersGuids.Contains(guidUser))
                            {
                                group.UsersGuids.Remove(guidUser);
                                CContext.Database.Save(group);

                                // Controllers
                                var guidsUsers = new string[] { guidUser };                                
                                CContext.Controllers.Security.RemoveUsersFromGroup(guidsUsers, group.Guid);
                            }
                        }                        
                    }

                    // Controllers
                    CContext.Controllers.Authorizations.ClearAuthorizationsCache();
                }
            }
            catch (Exception ex)
            {
                // Groups saved before the failure keep their changes, because each save happens
                // inside the loop.
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }

            return result;
        }
    }
}
