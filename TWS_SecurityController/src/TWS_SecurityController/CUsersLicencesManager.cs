/*
 * Keeps, per user, the list of licenced applications the user may use, and checks these lists
 * against the available licence counts. Each public operation that changes data reloads the whole
 * CUserLicence table into m_UsersLicences with LoadCache, edits entries through GetOrCreateUser,
 * AddApplicationToUser or FillUser, which set HasChanged, and then writes the flagged entries with
 * SaveUsers. Grant operations add applications first and save only if CanAddUsers accepts every
 * count. Removals rebuild each affected user's list from the authorizations of the user and its
 * groups. Only applications listed by CLicencesManager are stored, and most methods catch and log
 * exceptions, returning false, null or nothing instead of throwing.
 */
namespace TWS_SecurityController
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;

    using TWS_Constants;
    using SelleNia;
    using TWS_Database;
    using TWS_Interfaces;
    using TWS_Logger;

    /// <summary>
    ///     Manage the list of users/applications assoications. This class uses <see cref="CLicencesManager" /> to
    ///     verify that come
    ///     applications are not licenced, avoiding the need to load users informations for applications that don't require
    ///     licences.
    /// </summary>
    public class CUsersLicencesManager
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanAddUsersToGroup(string[] guidsUsers, string guidGroup)
        {
            try
            {
                LoadCache();

                // Gives only the licenced applications authorized to the group. If the query fails
                // it returns null, the foreach below throws, and the catch makes the method return
                // false.
                var applications = GetApplicationsFromUsersGroup(guidGroup);

                bool can = true;

                foreach (var application in applications)
                {
                    // Users are added to the cached lists before the limit is checked, so the
                    // count in CanAddUsers already includes them. Because && short-circuits, once
                    // one application fails, the later ones are not checked, though their users
                    // are still added in memory.
                    foreach (var guidUser in guidsUsers)
                    {
                        AddApplicationToUser(guidUser, application);
                    }

                    can = can && CanAddUsers(application);
                }

                // Nothing is written when any limit is exceeded. The rejected additions stay only
                // in the cache, and the next LoadCache replaces them.
                if (can)
                {
                    SaveUsers();
                }

                return can;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanAddSomeonesToApplication(string[] guidsSomeones, string guidApplication)
        {
            try
            {
                // The guid is turned into the application short name, which is the form used by
                // LicencedApplications and by the stored user lists.
                string application = CTwsApplicationsGuids.Parse(guidApplication);

                // Applications that need no licence are accepted at once, without loading the
                // cache or touching any user.
                if (m_LicencesManager.LicencedApplications.Contains(application))
                {
                    LoadCache();

                    // Users that will be updated
                    foreach (var user in GetUsers(guidsSomeones))
                    {
                        AddApplicationToUser(user, application);
                    }

                    bool can = CanAddUsers(application);

                    if (can)
                    {
                        SaveUsers();
                    }

                    return can;
                }

                return true;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveUsersFromGroup(string[] guidsUsers, string guidGroup)
        {
            try
            {
                // Each list is rebuilt from the authorizations the database holds when this runs,
                // not by removing one application, so the result reflects the removal only as far
                // as the database already does.
                LoadCache();

                // Users that will be updated
                foreach (var guid in guidsUsers)
                {
                    string[] applications;
                    applications = GetApplicationsFromUser(guid);

                    // Replaces the whole cached list for the user, and marks it changed even if
                    // the content is the same.
                    FillUser(guid, applications);
                }

                SaveUsers();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveSomeonesFromApplication(string[] guidsSomeones, string guidApplication)
        {
            try
            {
                string application = CTwsApplicationsGuids.Parse(guidApplication);

                // Unlicenced applications were never stored in user lists, so there is nothing to
                // recompute for them.
                if (m_LicencesManager.LicencedApplications.Contains(application))
                {
                    LoadCache();

                    // Users that will be updated
                    foreach (var user in GetUsers(guidsSomeones))
                    {
                        string[] applications = GetApplicationsFromUser(user);

                        FillUser(user, applications);
                    }

                    SaveUsers();
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeleteGroups(string[] guidsGroups)
        {
            try
            {
                LoadCache();

                // Users that will be updated
                foreach (var user in GetUsers(guidsGroups))
                {
                    string[] applications = GetApplicationsFromUser(user);

                    FillUser(user, applications);
                }

                SaveUsers();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CanAddUsers(string shortApplicationName)
        {
            try
            {
                // Counts users whose cached list holds the application, including additions not
                // yet saved.
                int currentLicencesUsed = GetUsedLicences(shortApplicationName);

                int[] availableLicences = new CSecurityManagerSvc().GetAvailableLicences();

                // Audio and video licences are counted by used channels rather than by users.
                if (shortApplicationName == CTwsApplicationsShortNames.sAudioSourceShortName)
                {
                    currentLicencesUsed = CChannelLicencesManager.GetAudioChannelUsedCount();
                }

                if (shortApplicationName == CTwsApplicationsShortNames.sVideoSourceShortName)
                {
                    currentLicencesUsed = CChannelLicencesManager.GetVideoChannelUsedCount();
                }

                // The available licence array is read at the position of the application in
                // LicencedApplications, so the two lists must be in the same order. For example,
                // with LicencedApplications ["A","B"] and available [5,3], "B" has a limit of 3:
                // three holders pass and four fail. An application missing from the list gives
                // index -1, which throws and leads to false.
                return currentLicencesUsed <= availableLicences[CLicencesManager.Instance.LicencedApplications.IndexOf(shortApplicationName)];
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Returns the number of users which have the given application among their authorized applications.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetUsedLicences(string applicationShortName)
        {
            try
            {
                // Counts users, not occurrences, so an application listed twice for one user
                // counts once.
                return (from ul in m_UsersLicences where ul.Applications.Contains(applicationShortName) select ul).Count();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return -1;
            }
        }

        /// <summary>
        /// Returns the licenced applications the given group is authorized to.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string[] GetApplicationsFromUsersGroup(string guidGroup)
        {
            try
            {
                var applications = from authorization in CContext.Database.Queryable<CAuthorization>()
                                   where authorization.GuidWhatType == EGuidType.APPLICATION 
                                   && authorization.GuidWho == guidGroup
                                   select authorization.GuidWhat;
                // ToArray runs the query first, so CTwsApplicationsGuids.Parse runs in memory on
                // the fetched guids. The filter below then drops every application without a
                // licence.
                var result = applications.ToArray().Select(guid => CTwsApplicationsGuids.Parse(guid)).ToList();
                result.RemoveAll(a => !m_LicencesManager.LicencedApplications.Contains(a));
                return result.ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Returns the licenced applications the given user is authorized to, directly or through its groups.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string[] GetApplicationsFromUser(string guidUser)
        {
            try
            {
                var groupsGuids = CContext.Controllers.Admin.GetGroupsGuidsByUser(guidUser).ToList();

                // The user's own guid is added to its groups, so direct authorizations count as
                // well as inherited ones. An application granted both ways appears twice in the
                // result.
                groupsGuids.Add(guidUser);

                var applications = from authorization in CContext.Database.Queryable<CAuthorization>()
                                   where authorization.GuidWhatType == EGuidType.APPLICATION
                                   && groupsGuids.Contains(authorization.GuidWho)
                                   select authorization.GuidWhat;

                var result = applications.ToArray().Select(guid => CTwsApplicationsGuids.Parse(guid)).ToList();
                result.RemoveAll(a => !m_LicencesManager.LicencedApplications.Contains(a));
                return result.ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Filters a list of application guids for a user. A guid is removed only when its
        /// application is licenced and missing from the user's cached list; guids of unlicenced
        /// applications pass through unchanged. The cache is not reloaded here, and an unknown user
        /// is added with an empty list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] DropUnauthorizedApplications(string guidUser, string[] guidsApplications)
        {
            try
            {
                var user = GetOrCreateUser(guidUser);

                // Ensure authorized applications are in the same order as the licenced applications
                var authorizedApplications = new List<string>();

                foreach (var guid in CLicencesManager.Instance.LicencedApplications)
                {
                    if (user.Applications.Contains(guid))
                    {
                        // The cached lists hold short names, while the input holds guids, so each
                        // authorized name is turned back into a guid for the comparison below.
                        authorizedApplications.Add(CTwsApplicationsGuids.Get(guid));
                    }
                }

                List<string> result = new List<string>(guidsApplications);

                // For example, input [g1, g2] where g1 is a licenced application the user lacks
                // and g2 is unlicenced returns [g2].
                result.RemoveAll(guid => authorizedApplications.Contains(guid) == false &&
                    CLicencesManager.Instance.LicencedApplications.Contains(CTwsApplicationsGuids.Parse(guid)));

                return result.ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Returns the users among the given guids, plus the users of the given groups.
        /// </summary>
        /// <param name="guidsSomeones">Guids of users or groups.</param>
        /// <returns>The users guids.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string[] GetUsers(string[] guidsSomeones)
        {
            try
            {
                // Guids that match a contact are kept as users. Every other guid is treated as a
                // group and replaced by its members.
                List<string> result = (from contact in CContext.Database.Queryable<CContact>()
                                       where guidsSomeones.Contains(contact.Guid)
                                       select contact.Guid).ToList();

                foreach (var guidSomeone in guidsSomeones)
                {
                    if (!result.Contains(guidSomeone))
                    {
                        var users = CContext.Controllers.Admin.GetUsersGuidsByGroup(guidSomeone);
                        // A guid that is neither a contact nor a known group gives null and adds
                        // nothing. A user listed directly and also through a group appears twice
                        // in the result.
                        if (users != null)
                        {
                            result.AddRange(users);
                        }
                    }
                }

                return result.ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private CUserLicence GetOrCreateUser(string guidUser)
        {
            // Looks up the entry in the cache only, so it depends on LoadCache having run first.
            var user = m_UsersLicences.Where(ul => ul.Guid == guidUser).FirstOrDefault();

            if (user == null)
            {
                user = new CUserLicence();
                user.Guid = guidUser;
                user.Applications = new List<string>();
                // A new entry is flagged so SaveUsers writes it even if no application is added
                // afterwards.
                user.HasChanged = true;
                m_UsersLicences.Add(user);
            }

            return user;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddApplicationToUser(string guidUser, string shortApplicationName)
        {
            try
            {
                var user = GetOrCreateUser(guidUser);

                // Adding an application the user already has changes nothing and does not flag the
                // entry, so repeated grants cause no extra saves.
                if (user.Applications.Contains(shortApplicationName) == false)
                {
                    user.Applications.Add(shortApplicationName);
                    user.HasChanged = true;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FillUser(string guidUser, string[] applications)
        {
            try
            {
                var user = GetOrCreateUser(guidUser);

                // A null list, which the lookups return on failure, empties the user's
                // applications instead of keeping the previous ones.
                if (applications != null)
                {
                    user.Applications = new List<string>(applications);
                }
                else
                {
                    user.Applications = new List<string>();
                }

                user.HasChanged = true;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadCache()
        {
            try
            {
                // Replaces the whole cache, discarding unsaved in-memory changes. If the query
                // fails, the previous list is kept.
                m_UsersLicences = CContext.Database.Queryable<CUserLicence>().ToList();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SaveUsers()
        {
            try
            {
                // Only flagged entries are written, and each flag is cleared after its save. If a
                // save throws, the remaining entries stay flagged until the cache is reloaded.
                foreach (CUserLicence ul in (from ul in m_UsersLicences where ul.HasChanged select ul))
                {
                    CContext.Database.Save(ul);
                    ul.HasChanged = false;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        ///     Clean users associations (delete users/groups if they don't exist anymore, and update groups users lits)
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clean()
        {
            try
            {
                // Contacts that are users form the reference list for trimming group members and
                // licence records.
                string[] guidsUsers = (from contact in CContext.Database.Queryable<CContact>()
                                       where contact.IsUser
                                       select contact.Guid).ToArray();

                foreach (CGroup group in CContext.Database.Queryable<CGroup>().ToArray())
                {
                    if (group.UsersGuids != null && group.UsersGuids.Count > 0)
                    {
                        int previousCount = group.UsersGuids.Count;

                        // Intersect also removes duplicate guids, so a group with repeated members
                        // changes count and is saved. For example, members [u1,u2,u9] where u9 is
                        // no longer a user become [u1,u2], the count goes from 3 to 2, and the
                        // group is saved.
                        group.UsersGuids = group.UsersGuids.Intersect(guidsUsers).ToList();

                        if (group.UsersGuids.Count != previousCount)
                        {
                            CContext.Database.Save(group);
                        }
                    }
                }

                // Licence records whose guid is not a current user are selected in memory and
                // deleted in one call.
                string[] keysToDelete = (from ul in CContext.Database.Queryable<CUserLicence>()
                                         select ul.Guid).ToArray().Where(guid => guidsUsers.Contains(guid) == false).ToArray();

                if (keysToDelete != null && keysToDelete.Length > 0)
                {
                    CContext.Database.Delete<CUserLicence>(keysToDelete, 10000);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        #region Members

        /// <summary>Audio channels (recording server), counted by channels in use.</summary>
        public const string APPLICATION_AUDIO_CHANNEL = CTwsApplicationsBotsNames.AudioReceiver;
        /// <summary>Video channels (Vis), counted by channels in use.</summary>
        public const string APPLICATION_VIDEO_CHANNEL = CTwsApplicationsBotsNames.VIS;
        /// <summary>The server: counted as 1 when any user holds it.</summary>
        public const string APPLICATION_CONFIGURATION = "TWS-SRV";
        /// <summary>The directory cache service.</summary>
        public const string APPLICATION_OPERATION = "TWS-MSR";

        /// <summary>
        /// Created on first access, with no locking around the creation.
        /// </summary>
        public static CUsersLicencesManager Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (s_SingletonInstance == null)
                {
                    s_SingletonInstance = new CUsersLicencesManager();
                }

                return s_SingletonInstance;
            }
        }

        private static CUsersLicencesManager s_SingletonInstance;

        /// <summary>
        /// In-memory copy of the CUserLicence records. LoadCache replaces it, and SaveUsers writes
        /// back only the entries with HasChanged set.
        /// </summary>
        private List<CUserLicence> m_UsersLicences;
        private CLicencesManager m_LicencesManager;

        #endregion
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CUsersLicencesManager"/> class. 
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CUsersLicencesManager()
        {
            // The cache starts empty, so a method that skips LoadCache sees no stored users until
            // a public operation has loaded them.
            m_UsersLicences = new List<CUserLicence>();
            m_LicencesManager = CLicencesManager.Instance;
        }

        #endregion
    }
}
