/*
 * Keeps two in-memory caches of who may reach what, both built from CAuthorization rows in the
 * database plus group membership from the admin controller, and answers lookups in both
 * directions: which users may use a given target, and which targets a given user may use. The
 * lookup methods fill the caches lazily while holding a lock on the instance. Update subscriptions
 * registered in the constructor empty them, and the public clear methods send those same update
 * signals. Adding or deleting authorizations changes the database and then clears both caches.
 * Presence filtering, application checks and a CSV licence report are built on these lookups, and
 * most methods log exceptions and return null, false or a CResult carrying ErrorMessage.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

using TWS_Constants;
using TWS_Logger;
using TWS_Database;
using SelleNia;
using TWS_Interfaces;

namespace TWS_AuthorizationsController
{
    /// <summary>
    /// The cached lookups lock on this instance while they read and fill the two dictionaries
    /// below, so concurrent lookups run one at a time.
    /// </summary>
    public class CAuthorizationsController : IAuthorizationsController
    {
        /// <summary>
        /// Users cache, keyed first by target type and then by target guid; each value is the array
        /// of user guids allowed on that target. Only the two-argument
        /// GetAuthorizedUsersGuidsBySomething fills it, and clearAuthorizationCache empties it
        /// either completely or one entry at a time.
        /// </summary>
        Dictionary<EGuidType, Dictionary<string, string[]>> authorizedUsers = new Dictionary<EGuidType, Dictionary<string, string[]>>();
        /// <summary>
        /// Inverse cache, keyed first by user guid and then by target type; each value is the array
        /// of target guids that user may reach. GetAuthorizedSomethingsGuidsByUser fills it, and
        /// clearAppLicencesCache can only empty it as a whole.
        /// </summary>
        Dictionary<string, Dictionary<EGuidType, string[]>> authorizedSomethings = new Dictionary<string, Dictionary<EGuidType, string[]>>();

        /// <summary>
        /// Requires CContext.Controllers.Update to exist when this object is built; after that,
        /// every AUTHORIZATIONS or APP_LICENCES update delivered by that controller reaches these
        /// caches.
        /// </summary>
        public CAuthorizationsController()
        {
            CContext.Controllers.Update.Subscribe(EUpdateWhat.AUTHORIZATIONS, clearAuthorizationCache);
            CContext.Controllers.Update.Subscribe(EUpdateWhat.APP_LICENCES, clearAppLicencesCache);
        }

        /// <summary>
        /// Payload rules: a null or blank string empties the whole users cache; a string such as
        /// "DEVICE;abc" removes only the entry authorizedUsers[DEVICE]["abc"]; any other string
        /// without ';' changes nothing. The inverse cache is never touched here.
        /// </summary>
        void clearAuthorizationCache(string s)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(s))
                    authorizedUsers.Clear();
                else if (s.Contains(';'))
                {
                    // Enum.Parse is case-sensitive and throws on an unknown type name; the catch
                    // below logs it and leaves the cache as it was. Any segments after the second
                    // ';' are ignored.
                    EGuidType type = (EGuidType)Enum.Parse(typeof(EGuidType), s.Split(';')[0]);
                    string guidSomething = s.Split(';')[1];
                    // A type or guid that is not in the cache is a no-op rather than an error.
                    if (authorizedUsers.ContainsKey(type) && authorizedUsers[type].ContainsKey(guidSomething))
                        authorizedUsers[type].Remove(guidSomething);
                }             
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        /// <summary>
        /// The payload is ignored, so every APP_LICENCES signal empties the entire user-to-targets
        /// cache.
        /// </summary>
        void clearAppLicencesCache(string s)
        {
            authorizedSomethings.Clear();
        }

        /// <summary>
        /// A null array does nothing; otherwise each guid sends its own update signal, so n guids
        /// produce n signals.
        /// </summary>
        public void ClearAuthorizedUsersCache(EGuidType type, string[] guidsSomethings)
        {
            if (guidsSomethings != null)
            {
                foreach (var item in guidsSomethings)
                    ClearAuthorizedUsersCache(type, item);
            }
        }

        public void ClearAuthorizedUsersCache(EGuidType type, string guidSomething)
        {
            // Clears nothing directly: the local entry goes away when the subscription made in the
            // constructor receives this signal. The payload must keep the "TYPE;guid" shape that
            // clearAuthorizationCache splits on ';'.
            CContext.Controllers.Update.SignalUpdate(EUpdateWhat.AUTHORIZATIONS, type.ToString() + ";" + guidSomething, true);
        }

        /// <summary>
        /// Empties both local caches first, so this instance is cleared even if sending a signal
        /// throws, and then signals both update kinds without a payload.
        /// </summary>
        public void ClearAuthorizationsCache()
        {
            try
            {
                // Passing null selects the full-clear branch of the callback.
                clearAuthorizationCache(null);
                clearAppLicencesCache(null);
                CContext.Controllers.Update.SignalUpdate(EUpdateWhat.AUTHORIZATIONS);
                CContext.Controllers.Update.SignalUpdate(EUpdateWhat.APP_LICENCES);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        /// <summary>
        /// Same as the three-argument overload with useCache set to true.
        /// </summary>
        public string[] GetAuthorizedSomethingsGuidsByUser(string guidUser, EGuidType guidSomethingsType)
        {
            return GetAuthorizedSomethingsGuidsByUser(guidUser, guidSomethingsType, true);
        }

        /// <summary>
        /// On a cache miss, collects GuidWhat from authorization rows whose GuidWho is the user or
        /// one of the user's groups and whose target type matches. DIRECTORY and SOCIAL_GROUP
        /// results are then adjusted further. The result is stored in the cache even when useCache
        /// is false, so that flag forces a refresh rather than bypassing the cache.
        /// </summary>
        public string[] GetAuthorizedSomethingsGuidsByUser(string guidUser, EGuidType guidSomethingsType, bool useCache)
        {
            // Monitor locks are re-entrant, so IsUserAuthorizedToApplication can hold this lock
            // and still call the lookups, which take it again on the same thread.
            lock (this)
            {
                try
                {
                    if (useCache)
                    {
                        // A hit returns the stored array instance itself, so callers must not
                        // modify it or they change the cache.
                        if (authorizedSomethings.ContainsKey(guidUser) && authorizedSomethings[guidUser].ContainsKey(guidSomethingsType))
                            return authorizedSomethings[guidUser][guidSomethingsType];
                    }

                    // A null group list makes AddRange throw; the catch then returns null and
                    // nothing is cached.
                    string[] guidsGroups = CContext.Controllers.Admin.GetGroupsGuidsByUser(guidUser);
                    List<string> guidsWhos = new List<string>();
                    guidsWhos.Add(guidUser);
                    guidsWhos.AddRange(guidsGroups);
                    // No Distinct is applied for most types, so a target granted both to the user
                    // and to one of the user's groups appears twice in the result.
                    var authorizations = CContext.Database.Queryable<CAuthorization>().Where(a => guidsWhos.Contains(a.GuidWho) && a.GuidWhatType == guidSomethingsType);
                    List<string> ret = authorizations.Select(a => a.GuidWhat).ToList();
                    if (guidSomethingsType == EGuidType.DIRECTORY)
                    {
                        // The user's own directory, taken from the contact's DirectoryInfos, is
                        // added when it is not blank and not already listed, so it is returned
                        // even without an explicit authorization row.
                        string guidDirectory = CContext.Database.Queryable<CContact>().Where(cont => cont.Guid == guidUser).Select(cont => cont.DirectoryInfos.DirectoryGuid).FirstOrDefault();
                        if (!string.IsNullOrWhiteSpace(guidDirectory) && !ret.Contains(guidDirectory))
                            ret.Add(guidDirectory);
                    }

                    // For SOCIAL_GROUP, each authorized guid is treated as a group and replaced by
                    // its members, and then the user is added. Example: ret [g1], g1 holds
                    // [u2,u3], user u1 gives [u2,u3,u1] after Distinct.
                    if (guidSomethingsType == EGuidType.SOCIAL_GROUP)
                    {
                        List<string> guidsAppsSups = new List<string>();
                        foreach (var appGuid in ret)
                        {
                            // If the admin controller returns null for a group, AddRange throws
                            // and the whole lookup returns null.
                            guidsAppsSups.AddRange(CContext.Controllers.Admin.GetUsersGuidsByGroup(appGuid));
                        }
                        guidsAppsSups.Add(guidUser);
                        ret = guidsAppsSups.Distinct().ToList();
                    }


                    // Creates the per-user dictionary on first use, then inserts or overwrites
                    // that type's entry.
                    if (!authorizedSomethings.ContainsKey(guidUser))
                        authorizedSomethings.Add(guidUser, new Dictionary<EGuidType, string[]>());

                    if (!authorizedSomethings[guidUser].ContainsKey(guidSomethingsType))
                        authorizedSomethings[guidUser].Add(guidSomethingsType, ret.ToArray());
                    else
                        authorizedSomethings[guidUser][guidSomethingsType] = ret.ToArray();
                    // On a miss the caller gets a fresh array separate from the cached one, while
                    // a later hit returns the cached instance.
                    return ret.ToArray();
                }
                catch (Exception e)
                {
                    CLogger.Error(e);
                    // A failed lookup is not cached, so the next call queries again.
                    return null;
                }
            }
        }

        /// <summary>
        /// Same as the three-argument overload with useCache set to true.
        /// </summary>
        public string[] GetAuthorizedUsersGuidsBySomething(string guidSomething, EGuidType guidSomethingType)
        {
            return GetAuthorizedUsersGuidsBySomething(guidSomething, guidSomethingType, true);
        }

        /// <summary>
        /// How users are found depends on the target type: DEVICE uses contacts that own the
        /// device, CONTACTS_LIST uses the owners of lists holding the contact, SOCIAL_GROUP uses an
        /// intersection described below, and any other type expands its authorization rows. The
        /// result is cached under [type][guid], overwriting any earlier entry.
        /// </summary>
        public string[] GetAuthorizedUsersGuidsBySomething(string guidSomething, EGuidType guidSomethingType, bool useCache)
        {
            lock (this)
            {
                try
                {
                    if (useCache)
                    {
                        if (authorizedUsers.ContainsKey(guidSomethingType) && authorizedUsers[guidSomethingType].ContainsKey(guidSomething))
                            return authorizedUsers[guidSomethingType][guidSomething];
                    }

                    List<string> users = new List<string>();
                    // DEVICE ignores authorization rows entirely: the users are the contacts whose
                    // Devices collection includes this guid.
                    if (guidSomethingType == EGuidType.DEVICE)
                    {
                        var contacts = CContext.Database.Queryable<CContact>().Where(contact => contact.Devices.Any(d => d.Guid == guidSomething));
                        string[] guidsUsers = contacts.Select(contact => contact.Guid).ToArray();
                        users.AddRange(guidsUsers);
                    }
                    else if (guidSomethingType == EGuidType.CONTACTS_LIST)
                    {
                        // Here guidSomething is treated as a contact guid. getContactsListsGuids
                        // returns null on error, and AddRange then throws, so the lookup returns
                        // null.
                        string[] guidsUsers = getContactsListsGuids(guidSomething);
                        users.AddRange(guidsUsers);
                    }
                    else if (guidSomethingType == EGuidType.SOCIAL_GROUP)
                    {
                        // Here guidSomething is a user. The method takes the groups the user
                        // belongs to, finds SOCIAL_GROUP authorizations targeting those groups,
                        // expands them to users and keeps only those who own a contacts list
                        // holding this user. Example: rows give [u2,u3], list owners are
                        // [u3,u4,u1], the intersection is [u3], and adding the user gives [u3,u1].
                        string[] guidsGroups = CContext.Controllers.Admin.GetGroupsGuidsByUser(guidSomething);
                        var authorizations = CContext.Database.Queryable<CAuthorization>().Where(a => guidsGroups.Contains(a.GuidWhat) && a.GuidWhatType == guidSomethingType);
                        var auths = authorizations.ToArray();
                        string[] guidsUsersGroups = getUsersGuids(auths);
                        string[] guidsUsersApps = getContactsListsGuids(guidSomething);
                        // Intersect keeps the order of the first sequence and drops repeated
                        // values.
                        string[] guids = guidsUsersGroups.Intersect(guidsUsersApps).ToArray();
                        users.AddRange(guids);
                        if (!users.Contains(guidSomething))
                            users.Add(guidSomething);
                    }
                    else
                    {
                        // Default branch: all rows targeting exactly this guid and type, with
                        // group rows expanded to their members by getUsersGuids.
                        var authorizations = CContext.Database.Queryable<CAuthorization>().Where(a => a.GuidWhat == guidSomething && a.GuidWhatType == guidSomethingType);
                        var auths = authorizations.ToArray();
                        string[] guidsUsers = getUsersGuids(auths);
                        users.AddRange(guidsUsers);
                    }

                    if (!authorizedUsers.ContainsKey(guidSomethingType))
                        authorizedUsers.Add(guidSomethingType, new Dictionary<string, string[]>());

                    if (authorizedUsers[guidSomethingType].ContainsKey(guidSomething))
                        authorizedUsers[guidSomethingType][guidSomething] = users.ToArray();
                    else
                        authorizedUsers[guidSomethingType].Add(guidSomething, users.ToArray());
                    return users.ToArray();
                }
                catch (Exception e)
                {
                    CLogger.Error(e);
                    return null;
                }
            }
        }

        /// <summary>
        /// Uses the same per-type branches but never reads or writes a cache. The SOCIAL_GROUP
        /// branch filters on GuidWhoDomainGuid, the default branch on GuidWhatDomainGuid, and the
        /// DEVICE and CONTACTS_LIST branches do not use guidDomain.
        /// </summary>
        public string[] GetAuthorizedUsersGuidsBySomething(string guidDomain, string guidSomething, EGuidType guidSomethingType)
        {
            // Takes the same instance lock even though no cache is involved, so it runs one at a
            // time with the cached lookups.
            lock (this)
            {
                try
                {
                    List<string> users = new List<string>();
                    if (guidSomethingType == EGuidType.DEVICE)
                    {
                        var contacts = CContext.Database.Queryable<CContact>().Where(contact => contact.Devices.Any(d => d.Guid == guidSomething));
                        string[] guidsUsers = contacts.Select(contact => contact.Guid).ToArray();
                        users.AddRange(guidsUsers);
                    }
                    else if (guidSomethingType == EGuidType.CONTACTS_LIST)
                    {
                        string[] guidsUsers = getContactsListsGuids(guidSomething);
                        users.AddRange(guidsUsers);
                    }
                    else if (guidSomethingType == EGuidType.SOCIAL_GROUP)
                    {
                        string[] guidsGroups = CContext.Controllers.Admin.GetGroupsGuidsByUser(guidSomething);
                        var authorizations = CContext.Database.Queryable<CAuthorization>().Where(a =>
                            guidsGroups.Contains(a.GuidWhat) &&
                            a.GuidWhatType == guidSomethingType &&
                            a.GuidWhoDomainGuid == guidDomain
                        );
                        var auths = authorizations.ToArray();
                        string[] guidsUsersGroups = getUsersGuids(auths);
                        string[] guidsUsersApps = getContactsListsGuids(guidSomething);
                        string[] guids = guidsUsersGroups.Intersect(guidsUsersApps).ToArray();
                        users.AddRange(guids);
                        if (!users.Contains(guidSomething))
                            users.Add(guidSomething);
                    }
                    else
                    {
                        var authorizations = CContext.Database.Queryable<CAuthorization>().Where(a => a.GuidWhat == guidSomething && a.GuidWhatType == guidSomethingType && a.GuidWhatDomainGuid == guidDomain);
                        var auths = authorizations.ToArray();
                        string[] guidsUsers = getUsersGuids(auths);
                        users.AddRange(guidsUsers);
                    }
                    return users.ToArray();
                }
                catch (Exception e)
                {
                    CLogger.Error(e);
                    return null;
                }
            }
        }



        /// <summary>
        /// Turns authorization rows into user guids: a CONTACT row adds its GuidWho, a GROUP row
        /// adds every member of that group, and any other who type is skipped. First-seen order is
        /// kept and duplicates are dropped. Example: [CONTACT u1, GROUP g1 holding u1,u2] gives
        /// [u1,u2]; null input gives an empty array, never null.
        /// </summary>
        string[] getUsersGuids(CAuthorization[] auths)
        {
            List<string> ret = new List<string>();

            if (auths != null)
            {
                foreach (var auth in auths)
                {
                    if (auth.GuidWhoType == EGuidType.CONTACT)
                    {
                        string userGuid = auth.GuidWho;
                        // List.Contains is a linear scan, so deduplication costs grows with the
                        // square of the number of users.
                        if (!ret.Contains(userGuid))
                            ret.Add(userGuid);
                    }
                    else if (auth.GuidWhoType == EGuidType.GROUP)
                    {
                        string groupGuid = auth.GuidWho;
                        // A null member list makes the foreach throw, and the exception reaches
                        // the caller's catch.
                        string[] usersGuids = CContext.Controllers.Admin.GetUsersGuidsByGroup(groupGuid);
                        foreach (var userGuid in usersGuids)
                        {
                            if (!ret.Contains(userGuid))
                                ret.Add(userGuid);
                        }

                    }
                }
            }
            return ret.ToArray();
        }

        /// <summary>
        /// Decides, per contact, whether its SOCIAL presences and its DEVICE presences count as
        /// authorized for guidUser, and logs each one judged unauthorized. Returns true unless an
        /// exception occurs, including when the input is null or empty.
        /// </summary>
        public bool DropUnauthorizedPresences(string guidUser, CContact[] contacts)
        {
            try
            {
                string[] guidsApps = null;
                string[] guidsAppsHere = null;
                if (contacts != null && contacts.Length > 0)
                {
                    // Pre-check so that no authorization lookup runs when no contact has a SOCIAL
                    // or DEVICE presence; a contact with null Presences counts as having none.
                    bool hasPresence = contacts.Any(c =>
                    {
                        if (c.Presences == null)
                            return false;
                        return c.Presences.ToList().Exists(p => p.Type == EPresenceType.SOCIAL) || c.Presences.ToList().Exists(p => p.Type == EPresenceType.DEVICE);
                    }
                    );
                    if (hasPresence)
                    {
                        // Cached lookup; for SOCIAL_GROUP this list already holds the members of
                        // the user's authorized groups plus the user.
                        guidsApps = GetAuthorizedSomethingsGuidsByUser(guidUser, EGuidType.SOCIAL_GROUP);
                        CLogger.Info("DROP_LOG_DEBUG:" + guidUser + ": guidsApps=" + (guidsApps != null ? guidsApps.Length.ToString() : "null"));

                        List<string> guidsUsersAppsHere = new List<string>();
                        // For every SUPERVISION target the user may reach, the users authorized on
                        // that target are collected and deduplicated into guidsAppsHere. If this
                        // lookup returns null, guidsAppsHere stays null and every DEVICE presence
                        // is judged unauthorized.
                        string[] guidsDirectories = GetAuthorizedSomethingsGuidsByUser(guidUser, EGuidType.SUPERVISION);
                        if (guidsDirectories != null)
                        {
                            foreach (var item in guidsDirectories)
                            {
                                string[] guidsUser = GetAuthorizedUsersGuidsBySomething(item, EGuidType.SUPERVISION);
                                if (guidsUser != null)
                                {
                                    guidsUsersAppsHere.AddRange(guidsUser);
                                }
                            }
                            guidsAppsHere = guidsUsersAppsHere.Distinct().ToArray();
                        }

                        foreach (var contact in contacts)
                        {
                            // Contacts that are null, have a blank guid or have no presences are
                            // skipped.
                            if (contact != null && !string.IsNullOrWhiteSpace(contact.Guid) && contact.Presences != null)
                            {
                                if (contact.Presences.ToList().Exists(p => p.Type == EPresenceType.SOCIAL))
                                {
                                    // A null allowed list counts the same as the contact not being
                                    // in it.
                                    if (guidsApps == null || !guidsApps.Contains(contact.Guid))
                                    {
                                        contact.Presences.ToList().RemoveAll(p => p.Type == EPresenceType.SOCIAL);
                                        CLogger.Info("DROP_LOG_DEBUG: remove social presence for " + contact.Firstname + " " + contact.Lastname);
                                    }
                                }
                                if (contact.Presences.ToList().Exists(p => p.Type == EPresenceType.DEVICE))
                                {
                                    if (guidsAppsHere == null || !guidsAppsHere.Contains(contact.Guid))
                                    {
                                        contact.Presences.ToList().RemoveAll(p => p.Type == EPresenceType.DEVICE);
                                        CLogger.Info("DROP_LOG_DEBUG: remove device presence for " + contact.Firstname + " " + contact.Lastname);
                                    }
                                }
                            }
                        }
                    }
                }
                // Also reached when no contact needed checking.
                return true;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// The user passes only when they appear in the cached user list for this APPLICATION
        /// target, which comes from the default branch: a direct CONTACT row or membership in an
        /// authorized group.
        /// </summary>
        public bool IsUserAuthorizedToApplication(string guidApp, string guidUser)
        {
            lock (this)
            {
                try
                {
                    string[] guidsUsers = GetAuthorizedUsersGuidsBySomething(guidApp, EGuidType.APPLICATION);
                    // Starting from an empty string means that a null lookup, no match and a blank
                    // guidUser all fall into the false branch below.
                    string guid = string.Empty;
                    if (guidsUsers != null)
                        guid = guidsUsers.FirstOrDefault(u => u == guidUser);
                    if (string.IsNullOrWhiteSpace(guid))
                    {
                        CLogger.Info("User {0} is not authorized to application {1}!", guidUser, guidApp);
                        return false;
                    }
                    return true;
                }
                catch (Exception e)
                {
                    CLogger.Error(e);
                    return false;
                }
            }
        }

        /// <summary>
        /// Checks client applications in the order returned by CTwsApplicationsGuids and stops at
        /// the first one that authorizes the user; an empty list gives false.
        /// </summary>
        public bool IsUserAuthorizedToClientApplications(string guidUser, bool allClickToCallApps)
        {
            bool ret = false;
            string[] apps = CTwsApplicationsGuids.GetClientApplications(allClickToCallApps);
            foreach (var guidApp in apps)
            {
                ret |= IsUserAuthorizedToApplication(guidApp, guidUser);
                if (ret)
                    break;
            }
            return ret;
        }
        /// <summary>
        /// Maps the person to its first contact flagged IsUser, then checks that contact guid
        /// against the RECORD targets of the requester. The lookup goes through
        /// CContext.Controllers.Authorizations, so it uses the instance registered there and that
        /// instance's cache. A person with no user contact gives false.
        /// </summary>
        public bool IsUserAuthorizedToCallLog(string guidUserRequester, string guidPerson)
        {
            try
            {
                var qContact = CContext.Database.Queryable<CContact>().Where(contact => contact.PersonGuid == guidPerson && contact.IsUser == true).Select(contact => contact.Guid);
                string guidContactUserListened = qContact.FirstOrDefault();
                string[] guidsUsers = CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(guidUserRequester, EGuidType.RECORD);
                return (guidsUsers != null && guidContactUserListened != null && guidsUsers.Contains(guidContactUserListened));
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return false;
            }
        }







        /// <summary>
        /// Runs one query for every listed who type within the domain, matched on
        /// GuidWhoDomainGuid, and then resolves each type's guids through Admin.GetMiniData.
        /// Results are grouped in the order of guidWhoTypes, and a type listed twice adds its data
        /// twice. Nothing is cached; a null type array, or a null GetMiniData result, ends in the
        /// catch and returns null.
        /// </summary>
        public TWS_Database.CMiniData[] GetAuthorizedMiniDataBySomething(EGuidType guidWhatType, string guidWhat, EGuidType[] guidWhoTypes, string guidDomain)
        {
            try
            {
                List<CMiniData> ret = new List<CMiniData>();
                var auths = CContext.Database.Queryable<CAuthorization>().Where(
                                                                                    a => a.GuidWhatType == guidWhatType &&
                                                                                    a.GuidWhat == guidWhat &&
                                                                                    guidWhoTypes.Contains(a.GuidWhoType) &&
                                                                                    a.GuidWhoDomainGuid == guidDomain
                                                                                ).ToArray();
                foreach (var guidWhoType in guidWhoTypes)
                {
                    string[] guidsWhos = auths.Where(a => a.GuidWhoType == guidWhoType).Select(a => a.GuidWho).ToArray();
                    CMiniData[] datas = CContext.Controllers.Admin.GetMiniData(guidWhoType, guidsWhos);
                    ret.AddRange(datas);
                }


                return ret.ToArray();
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Runs the licence check for every application first, and if any one fails it returns
        /// before anything is saved. It then saves each row that is not already stored, comparing
        /// on what, what type, who and who type, not on domains. A failed save throws and stops the
        /// loop; rows saved before the failure are not undone here, and the caches are not cleared
        /// in that case.
        /// </summary>
        public CResult AddAuthorizations(CAuthorization[] authorizations, bool skipLicencesCheck = false)
        {
            CResult ret = new CResult();
            try
            {
                if (!skipLicencesCheck)
                {
                    // Groups by application: three rows for app A and one for app B lead to two
                    // checks, with three and one who guids. Duplicate input rows and rows already
                    // in the database are still counted here.
                    var appsAutorizations = authorizations.Where(a => a.GuidWhatType == EGuidType.APPLICATION).GroupBy(a => a.GuidWhat).ToArray();
                    foreach (var appAutorization in appsAutorizations)
                    {
                        string guidApp = appAutorization.Key;
                        string[] guidsWho = appAutorization.Select(a => a.GuidWho).ToArray();

                        if (!CContext.Controllers.Security.CanAddSomeonesToApplication(guidsWho, guidApp))
                        {
                            // The error text is the enum member name, which lets callers compare
                            // it with EError.Not_Enough_Licences.
                            ret.ErrorMessage = EError.Not_Enough_Licences.ToString();
                            CLogger.Error("Can't add users to application " + CTwsApplicationsGuids.Parse(guidApp) + "! Needed for " + guidsWho.Length + " users.");
                            return ret;
                        }
                    }
                }

                foreach (var authorization in authorizations)
                {
                    var authorizationInDb = CContext.Database.Queryable<CAuthorization>().Where(a =>
                                                                                            a.GuidWhat == authorization.GuidWhat &&
                                                                                            a.GuidWhatType == authorization.GuidWhatType &&
                                                                                            a.GuidWho == authorization.GuidWho &&
                                                                                            a.GuidWhoType == authorization.GuidWhoType
                                                                                        ).FirstOrDefault();
                    if (authorizationInDb == null)
                        ((CResult)CContext.Database.Save(authorization)).ThrowIfError();
                }
                // Clears the local caches and signals both update kinds, so other subscribers drop
                // stale data too.
                ClearAuthorizationsCache();
            }
            catch (Exception e)
            {
                ret.ErrorMessage = e.Message;
                CLogger.Error(e);
            }
            return ret;
        }

        /// <summary>
        /// Deletes the matching rows through DeleteAuthorizations, which also clears the caches.
        /// For applications it then calls Security.RemoveSomeonesFromApplication with the full
        /// requested who list, including guids that had no matching row. If the delete fails,
        /// ThrowIfError jumps to the catch and the security call is skipped.
        /// </summary>
        public CResult RemoveAuthorizations(string[] guidsWho, string guidWhat, EGuidType guidWhatType)
        {
            CResult ret = new CResult();
            try
            {
                CAuthorization[] auths = CContext.Database.Queryable<CAuthorization>().Where(a =>
                                                                                    a.GuidWhatType == guidWhatType &&
                                                                                    a.GuidWhat == guidWhat &&
                                                                                    guidsWho.Contains(a.GuidWho)
                                                                                ).ToArray();

                string[] guatuthorized = auths.Select(a => a.Guid).ToArray();
                ret = DeleteAuthorizations(guatuthorized);
                ret.ThrowIfError();
                if (guidWhatType == EGuidType.APPLICATION)
                {
                    CContext.Controllers.Security.RemoveSomeonesFromApplication(guidsWho, guidWhat);
                }
            }
            catch (Exception e)
            {
                ret.ErrorMessage = e.Message;
                CLogger.Error(e);
            }
            return ret;
        }

        /// <summary>
        /// Removes every row targeting the given guids, whoever they grant; unlike the overload
        /// above, there is no security call even for APPLICATION.
        /// </summary>
        public CResult RemoveAuthorizations(string[] guidsWhat, EGuidType guidWhatType)
        {
            CResult ret = new CResult();
            try
            {
                var auths = CContext.Database.Queryable<CAuthorization>().Where(a =>
                                                                                    guidsWhat.Contains(a.GuidWhat) &&
                                                                                    a.GuidWhatType == guidWhatType
                                                                                ).ToArray();
                string[] guatuthorized = auths.Select(a => a.Guid).ToArray();
                ret = DeleteAuthorizations(guatuthorized);
                ret.ThrowIfError();
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                ret.ErrorMessage = e.Message;
            }
            return ret;
        }

        /// <summary>
        /// The caches are cleared once Delete returns, even if its result carries an error; if
        /// Delete throws, they are not cleared. An empty array still leads to a Delete call and a
        /// cache clear.
        /// </summary>
        public CResult DeleteAuthorizations(string[] guidsAuthorizations)
        {
            CResult ret = new CResult();
            try
            {
                ret = CContext.Database.Delete<CAuthorization>(guidsAuthorizations, 10000);
                ClearAuthorizationsCache();
            }
            catch (Exception e)
            {
                ret.ErrorMessage = e.Message;
                CLogger.Error(e);
            }
            return ret;
        }

        /// <summary>
        /// Resolves the contact to its person, gathers the list identifiers from that person's
        /// CPersonalContact entries, matches lists by either PublicIdentifier or Guid and returns
        /// their OwnerGuid values plus the contact itself, with duplicates removed. Returns null on
        /// error.
        /// </summary>
        private string[] getContactsListsGuids(string guidContact)
        {
            try
            {
                string guidPerson = CContext.Database.Queryable<CContact>().Where(cont => cont.Guid == guidContact).Select(c => c.PersonGuid).FirstOrDefault();
                // ToList runs before SelectMany, so the per-entry lists are flattened and
                // deduplicated in memory.
                string[] guidsPContactLists = CContext.Database.Queryable<CPersonalContact>().Where(pc => pc.PersonGuid == guidPerson && pc.ContactsListsGuids != null).Select(pc => pc.ContactsListsGuids).ToList().SelectMany(l => l).Distinct().ToArray();
                var contactLists = CContext.Database.Queryable<CContactsList>().Where(cl => guidsPContactLists.Contains(cl.PublicIdentifier) || guidsPContactLists.Contains(cl.Guid));
                var list = contactLists.Select(cl => cl.OwnerGuid).ToList();
                list.Add(guidContact);

                return list.Distinct().ToArray();
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Builds one CSV row per domain, with companies and domains sorted by name. Each row has
        /// company, domain, CContext.Variant and phone link, then one user count per application,
        /// one per directory pair and one presence flag per collaboration type. It appends the text
        /// to a file named from the current UTC time under DataPath's public directory and returns
        /// its URL, or null on error.
        /// </summary>
        public string GenerateLicencesReport()
        {
            try
            {
                // Fixes the order of the application columns; the header and every row use this
                // same order.
                string[] appsNames =
                {
                    CTwsApplicationsGuids.OMK,
                    CTwsApplicationsGuids.CAL,
                    CTwsApplicationsGuids.STA,
                    CTwsApplicationsGuids.STE,
                    CTwsApplicationsGuids.ALT,
                    CTwsApplicationsGuids.VIP,
                    CTwsApplicationsGuids.VIS,
                    CTwsApplicationsGuids.CNV,
                    CTwsApplicationsGuids.RUL,
                    CTwsApplicationsGuids.REC,
                    CTwsApplicationsGuids.CNF,
                    CTwsApplicationsGuids.TLK,
                    CTwsApplicationsGuids.SRV,
                    CTwsApplicationsGuids.RCC,
                };
                // Fixes the order of the directory columns; a DATABASE pair is headed by the
                // server type alone and any other pair by "SERVER-TYPE".
                KeyValuePair<EDirectoryServerType, EDirectoryType>[] directoryTypes =
                {
                    new KeyValuePair<EDirectoryServerType, EDirectoryType>(EDirectoryServerType.ALTERNATIV, EDirectoryType.DATABASE),
                    new KeyValuePair<EDirectoryServerType, EDirectoryType>(EDirectoryServerType.ALTERNATIV, EDirectoryType.LDAP),
                    new KeyValuePair<EDirectoryServerType, EDirectoryType>(EDirectoryServerType.ALTERNATIV_POO, EDirectoryType.DATABASE),
                    new KeyValuePair<EDirectoryServerType, EDirectoryType>(EDirectoryServerType.ALTERNATIV_POO, EDirectoryType.LDAP),
                    new KeyValuePair<EDirectoryServerType, EDirectoryType>(EDirectoryServerType.ALTERNATIV_PRE, EDirectoryType.DATABASE),
                    new KeyValuePair<EDirectoryServerType, EDirectoryType>(EDirectoryServerType.ALTERNATIV_PRE, EDirectoryType.LDAP),
                    new KeyValuePair<EDirectoryServerType, EDirectoryType>(EDirectoryServerType.CTWS, EDirectoryType.DATABASE),
                    new KeyValuePair<EDirectoryServerType, EDirectoryType>(EDirectoryServerType.CTWS, EDirectoryType.LDAP),
                    new KeyValuePair<EDirectoryServerType, EDirectoryType>(EDirectoryServerType.CTWS_POO, EDirectoryType.DATABASE),
                    new KeyValuePair<EDirectoryServerType, EDirectoryType>(EDirectoryServerType.CTWS_POO, EDirectoryType.LDAP),
                    new KeyValuePair<EDirectoryServerType, EDirectoryType>(EDirectoryServerType.CTWS_PRE, EDirectoryType.DATABASE),
                    new KeyValuePair<EDirectoryServerType, EDirectoryType>(EDirectoryServerType.ENOVAC, EDirectoryType.DATABASE),
                    new KeyValuePair<EDirectoryServerType, EDirectoryType>(EDirectoryServerType.GOOGLE, EDirectoryType.DATABASE),
                    new KeyValuePair<EDirectoryServerType, EDirectoryType>(EDirectoryServerType.MICROSOFT_AZURE, EDirectoryType.DATABASE),
                    new KeyValuePair<EDirectoryServerType, EDirectoryType>(EDirectoryServerType.HELIA, EDirectoryType.OAUTH2),
                    new KeyValuePair<EDirectoryServerType, EDirectoryType>(EDirectoryServerType.HELIA_POO, EDirectoryType.OAUTH2),
                    new KeyValuePair<EDirectoryServerType, EDirectoryType>(EDirectoryServerType.NEOSOFT, EDirectoryType.DATABASE),
                    new KeyValuePair<EDirectoryServerType, EDirectoryType>(EDirectoryServerType.NEOSOFT, EDirectoryType.LDAP),
                    new KeyValuePair<EDirectoryServerType, EDirectoryType>(EDirectoryServerType.OUTLOOK_IP, EDirectoryType.DATABASE),
                    new KeyValuePair<EDirectoryServerType, EDirectoryType>(EDirectoryServerType.OUTLOOK_LOCAL, EDirectoryType.DATABASE),
                };
                // Collaboration columns hold "1" when the domain has a server of that type and are
                // empty otherwise.
                EServerType[] collaborationTypes =
                {
                    EServerType.EMAIL,
                    EServerType.SMS,
                    EServerType.FAX,
                    EServerType.CALENDAR,
                    EServerType.WIKI,
                    EServerType.ERP_HOOK,
                };

                // Guids are lowered here, so the header lookup below finds a ShortName only when
                // the constant is already lower case; otherwise that header cell is empty.
                var qApp = CContext.Database.Queryable<CApplication>().Select(a => new CApplication() { Guid = a.Guid.ToLower(), Name = a.Name, ShortName = a.ShortName });
                var apps = qApp.ToArray();
                var companies = CContext.Controllers.Admin.GetCompanies();

                if (apps == null)
                    throw new CTwsException("No application !");
                if (companies == null)
                    throw new CTwsException("No company !");

                StringBuilder sb = new StringBuilder();
                // The trailing ';' here plus the leading ';' of each app cell leaves an empty
                // fourth header cell, lining up with the four leading data cells: company, domain,
                // CContext.Variant and phone link.
                sb.Append("company;domain;phone_server;");
                foreach (var appName in appsNames)
                {
                    sb.Append(";" + apps.Where(a => a.Guid == appName).Select(a => a.ShortName).FirstOrDefault());
                }
                foreach (var dirKvp in directoryTypes)
                {
                    if (dirKvp.Value == EDirectoryType.DATABASE)
                        sb.Append(";" + dirKvp.Key);
                    else
                        sb.Append(";" + dirKvp.Key + "-" + dirKvp.Value);
                }
                foreach (var coType in collaborationTypes)
                {
                    sb.Append(";" + coType);
                }
                sb.AppendLine();


                foreach (var company in companies.OrderBy(c => c.Name))
                {
                    CDomain[] domains = CContext.Controllers.Admin.GetDomainsByCompany(company.Guid);
                    // A company whose domain list is null contributes no rows.
                    if (domains == null) continue;

                    foreach (var domain in domains.OrderBy(d => d.Name))
                    {
                        // ';' is replaced with ':' so names cannot add extra columns.
                        string companyName = company.Name.Replace(";", ":");
                        string domainName = domain.Name.Replace(";", ":");
                        // Uses the first CSTA phone link of the domain as "ip:port". The
                        // cell is empty if there is none.
                        string endOfPhoneLink = CContext.Database.Queryable<CPbxLink>().Where(l => l.DomainGuid == domain.Guid && l.Protocol == EProtocol.CSTA).Select(l => l.Ip + ":" + l.Port).FirstOrDefault();
                        sb.Append(companyName + ";" + domainName + ";" + CContext.Variant + ";" + endOfPhoneLink);
                        // Loads all application authorizations of the domain once; each
                        // application column filters them in memory.
                        var guidAppsAuths = CContext.Database.Queryable<CAuthorization>().Where(
                            a => a.GuidWhatType == EGuidType.APPLICATION && a.GuidWhoDomainGuid == domain.Guid).ToArray();
                        foreach (var guidApp in appsNames)
                        {
                            string nb;

                            // CNF counts devices across bot groups that are not tied to VIS, and
                            // CNV counts those that are. Example: groups with 2 and 3 devices give
                            // "5"; no matching group gives an empty cell, while groups with no
                            // devices give "0".
                            if (guidApp == CTwsApplicationsGuids.CNF)
                            {
                                int[] nbs = CContext.Database.Queryable<CBotsGroup>().Where(bg => bg.DomainGuid == domain.Guid && bg.Devices != null && bg.ApplicationGuid != CTwsApplicationsGuids.VIS).Select(bg => bg.Devices.Count).ToArray();
                                nb = nbs.Length > 0 ? nbs.Sum().ToString() : "";
                            }
                            else if (guidApp == CTwsApplicationsGuids.CNV)
                            {
                                int[] nbs = CContext.Database.Queryable<CBotsGroup>().Where(bg => bg.DomainGuid == domain.Guid && bg.Devices != null && bg.ApplicationGuid == CTwsApplicationsGuids.VIS).Select(bg => bg.Devices.Count).ToArray();
                                nb = nbs.Length > 0 ? nbs.Sum().ToString() : "";
                            }
                            else
                            {
                                // Counts distinct users after group expansion, so a user
                                // authorized both directly and through a group is counted once.
                                var guidsWhos = getUsersGuids(guidAppsAuths.Where(a => a.GuidWhat == guidApp).ToArray());
                                nb = (guidsWhos == null) ? "0" : guidsWhos.Length.ToString();
                            }
                            sb.Append(";" + nb);
                        }

                        // CUSTOM and NONE directories are left out of the count.
                        CDirectory[] directories = CContext.Database.Queryable<CDirectory>().Where(d => d.DomainGuid == domain.Guid && d.Type != EDirectoryType.CUSTOM && d.Type != EDirectoryType.NONE).ToArray();
                        var guidDirAuths = CContext.Database.Queryable<CAuthorization>().Where(a => a.GuidWhatType == EGuidType.DIRECTORY && a.GuidWhoDomainGuid == domain.Guid).ToArray();
                        foreach (var directory in directoryTypes)
                        {
                            var dirs = directories.Where(d => d.ServerType == directory.Key && d.Type == directory.Value);
                            string[] guidsDirectories = dirs.Select(d => d.Guid).ToArray();

                            // An empty cell means the domain has no directory of that server and
                            // type pair; "0" means it has one but no authorized users.
                            if (guidsDirectories == null || guidsDirectories.Length == 0)
                                sb.Append(";");
                            else
                            {
                                // Users authorized on any directory of the pair are merged, so
                                // someone allowed on two such directories counts once.
                                string[] authsDir = getUsersGuids(guidDirAuths.Where(a => guidsDirectories.Contains(a.GuidWhat)).ToArray());
                                string nbUsersDir = authsDir == null ? "0" : authsDir.Length.ToString();
                                sb.Append(";" + nbUsersDir);
                            }
                        }

                        var guidColAuthss = CContext.Database.Queryable<CCollaborationServer>().Where(cs => cs.DomainGuid == domain.Guid).ToArray();
                        foreach (var coType in collaborationTypes)
                        {
                            if (guidColAuthss.FirstOrDefault(cs => cs.ServerType == coType) == null)
                                sb.Append(";");
                            else
                                sb.Append(";1");
                        }
                        sb.AppendLine();
                    }
                }
            

                // The file name is the UTC time in the DATE_VARIANT_FOR_UNIX_FILENAME format
                // followed by the CSV extension.
                string date = DateTime.UtcNow.ToString(CConstantsVariables.DATE_VARIANT_FOR_UNIX_FILENAME) + CConstantsVariables.EXTENSION_CSV;
                string pathDir = CContext.DataPath + Path.DirectorySeparatorChar + CConstantsVariables.PUBLIC_DIRECTORY_NAME;
                string urlDir = CContext.DataURL + CConstantsVariables.CHAR_SLASH + CConstantsVariables.PUBLIC_DIRECTORY_NAME + CConstantsVariables.CHAR_SLASH + date;
                // CreateDirectory does nothing if the directory already exists.
                Directory.CreateDirectory(pathDir);
                // AppendAllText creates the file or, if a report with the same name already
                // exists, appends to it.
                File.AppendAllText(pathDir + Path.DirectorySeparatorChar + date, sb.ToString());
                // The URL is built with '/' separators, while the local path uses the platform
                // separator.
                return urlDir;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }





    }
}
