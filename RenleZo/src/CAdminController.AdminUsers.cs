/*
 * Provides administrative create, read, update and delete operations for admin users, phone
 * queues, scripts and collaboration servers, all stored through CContext.Database. Every public
 * method wraps its work in a try/catch that logs the exception with CLogger. Methods returning a
 * CResult copy the exception message into ErrorMessage, while the array and single-object getters
 * return null instead. Admin login checks a time-windowed digest of the stored password rather
 * than the password itself, and seeds a superuser when the admin table is empty. Phone queue saves
 * and deletes also keep bound groups, authorizations and update signals in step with the stored
 * records.
 */
using System;
using System.Linq;
using TWS_Constants;
using TWS_Database;
using SelleNia;
using TWS_Interfaces;
using TWS_Logger;


namespace RenleZo
{
    public partial class CAdminController : IAdminController
    {
        /// <summary>
        /// Passed as the attempts argument to every Database.Delete call in this file.
        /// </summary>
        const int MAX_DELETION_ATTEMPTS = 10000;

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CResult<CAdminUser> CheckAdminUser(string username, string password)
        {
            // On success Result is set, and on a wrong password or an exception ErrorMessage is
            // set; an unknown username in a non-empty table returns neither.
            CResult<CAdminUser> resCheckPass = new CResult<CAdminUser>();
            try
            {
                bool bUserFound = false;
                CAdminUser adminUser = CContext.Database.Queryable<CAdminUser>().FirstOrDefault(au => au.Username == username);
                if (adminUser == null)
                {
                    // The first account is seeded only when no admin users exist at all, and then
                    // the lookup is retried. The retry succeeds only if the caller asked for the
                    // seeded username; otherwise the table is no longer empty, so the retry
                    // returns the empty result.
                    if (CContext.Database.Queryable<CAdminUser>().ToArray().Length == 0)
                    {
                        CAdminUser aa = new CAdminUser() { Username = "su", Password = "su", IsSuperUser = true };
                        SaveAdminUser(aa);
                        return CheckAdminUser(username, password);
                    }
                }
                else
                {
                    // Rounds the current UTC time down to a five-minute slot with seconds cleared,
                    // so 14:37:52 becomes 14:35:00, giving a past slot of 14:30 and a future slot
                    // of 14:40.
                    DateTime dtNow = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.UtcNow.Day, DateTime.UtcNow.Hour, DateTime.UtcNow.Minute - (DateTime.UtcNow.Minute % 5), 0, DateTimeKind.Utc);
                    DateTime dtPast = dtNow.AddMinutes(-5);
                    DateTime dtFuture = dtNow.AddMinutes(5);
                    // The format puts hour and minute first, then the date, then the month again;
                    // the caller must build exactly the same string for its digest to match.
                    string strNow = dtNow.ToString("HH:mm yyyy-MM-dd MM");
                    string strPast = dtPast.ToString("HH:mm yyyy-MM-dd MM");
                    string strFuture = dtFuture.ToString("HH:mm yyyy-MM-dd MM");

                    // The caller sends the CTools.md5 value of the stored password concatenated
                    // with a slot string, not the password itself.
                    string sha1Now = CTools.md5(adminUser.Password + strNow);
                    string sha1Past = CTools.md5(adminUser.Password + strPast);
                    string sha1Future = CTools.md5(adminUser.Password + strFuture);

                    // Because the previous, current and next slots are all accepted, a digest
                    // built for slot S matches while the server's slot is S-5, S or S+5, which is
                    // fifteen minutes of server time.
                    if (password == sha1Now || password == sha1Past || password == sha1Future)
                    {
                        bUserFound = true;
                    }
                    if (bUserFound)
                    {
                        // Company mini data is attached only after a successful check, looked up
                        // from the user's own company guids.
                        adminUser.CompaniesList = GetMiniData(EGuidType.Company, adminUser.CompaniesGuids).ToList();
                        resCheckPass.Result = adminUser;
                    }
                    else
                    {
                        resCheckPass.ErrorMessage = "Username or password not correct";
                    }
                }
            }
            catch (Exception ex)
            {
                resCheckPass.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return resCheckPass;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CAdminUser[] GetAllAdminUsers()
        {
            // Stays null if the first query throws; if a later step throws, the loaded users are
            // returned without CompaniesList filled.
            CAdminUser[] adminUsers = null;
            try
            {
                adminUsers = CContext.Database.Queryable<CAdminUser>().ToArray();
                // Collects the distinct company guids of all users so GetMiniData runs once
                // instead of once per user; users whose CompaniesGuids is null are skipped.
                var companiesGuids = adminUsers.Where(x => x.CompaniesGuids != null).SelectMany(a => a.CompaniesGuids).Distinct().ToArray();
                var companiesMiniData = GetMiniData(EGuidType.Company, companiesGuids.ToArray());
                foreach (var adminUser in adminUsers)
                {
                    // Each user gets the subset of the shared mini data whose key is among its own
                    // guids, so a user with no guids gets an empty list.
                    adminUser.CompaniesList = companiesMiniData.Where(x => adminUser.CompaniesGuids != null && adminUser.CompaniesGuids.Contains(x.key)).ToList();
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return adminUsers;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CResult<CAdminUser> SaveAdminUser(CAdminUser adminUser)
        {
            CResult<CAdminUser> ret = new CResult<CAdminUser>();
            try
            {
                // Save returns its own CResult, which replaces ret. CompaniesList is filled
                // afterwards so callers see company data without making another call.
                ret = CContext.Database.Save(adminUser);
                if (ret.Result != null && ret.Result.CompaniesGuids != null)
                {
                    ret.Result.CompaniesList = GetMiniData(EGuidType.Company, ret.Result.CompaniesGuids.ToArray()).ToList();
                }
            }
            catch (Exception ex)
            {
                ret.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return ret;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CResult DeleteAdminUsers(String[] guidsAdminUsers)
        {
            CResult res = new CResult();
            try
            {
                // Deletes by guid only; unlike DeletePhoneQueues, no related authorizations,
                // signals or bound groups are touched.
                res = CContext.Database.Delete<CAdminUser>(guidsAdminUsers, MAX_DELETION_ATTEMPTS);
            }
            catch (Exception ex)
            {
                res.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return res;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CPhoneQueue[] GetPhoneQueuesByDomain(string guidDomain)
        {
            CPhoneQueue[] phoneQueues = null;
            try
            {
                // Returns an empty array when no queue has this domain, and null when the query
                // throws.
                phoneQueues = CContext.Database.Queryable<CPhoneQueue>().Where(x => x.DomainGuid == guidDomain).ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return phoneQueues;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CResult<CPhoneQueue> SavePhoneQueue(CPhoneQueue phoneQueue)
        {
            CResult<CPhoneQueue> ret = new CResult<CPhoneQueue>();
            try
            {
                if (String.IsNullOrEmpty(phoneQueue.DomainGuid))
                {
                    throw new CTwsException("Managing domain must be specified.");
                }
                if (String.IsNullOrEmpty(phoneQueue.Name))
                {
                    throw new CTwsException("Name must be specified.");
                }
                // Names must be unique within a domain. The Guid comparison excludes the queue
                // itself, so re-saving an existing queue under its own name passes.
                if (CContext.Database.Queryable<CPhoneQueue>().Where(x => x.Name == phoneQueue.Name
                    && x.DomainGuid == phoneQueue.DomainGuid && x.Guid != phoneQueue.Guid).FirstOrDefault() != null)
                {
                    throw new CTwsException("PhoneQueue name already exists.");
                }
                ret = CContext.Database.Save(phoneQueue);
                if (ret.Result != null)
                {
                    // WasNew selects the created or updated signal, letting listeners tell an
                    // insert from an edit.
                    CContext.Controllers.Update.SignalUpdate(ret.WasNew ? EUpdateWhat.PhoneQueueCreated : EUpdateWhat.PhoneQueueUpdated, ret.Result.Guid, true);
                }
                // ThrowIfError turns a failed bound group save into an exception, so ret then
                // carries an error message even though the queue itself is already stored.
                SaveBoundGroup(ret.Result.Guid, EGuidType.PhoneQueue, ret.Result.Name, ret.Result.DomainGuid).ThrowIfError();
            }
            catch (Exception ex)
            {
                ret.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return ret;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CResult DeletePhoneQueues(String[] guidsPhoneQueues)
        {
            CResult res = new CResult();
            try
            {
                // Authorizations that refer to a queue from either side, as GuidWhat or GuidWho,
                // are removed before the queues themselves.
                var authorizations = CContext.Database.Queryable<CAuthorization>()
                          .Where(x => guidsPhoneQueues.Contains(x.GuidWhat) || guidsPhoneQueues.Contains(x.GuidWho));
                var guids = authorizations.Select(x => x.Guid).ToArray();
                CContext.Controllers.Authorizations.DeleteAuthorizations(guids);
                res = CContext.Database.Delete<CPhoneQueue>(guidsPhoneQueues, MAX_DELETION_ATTEMPTS);
                // If the queue delete failed, execution jumps to the catch here, so no update
                // signal is sent and no bound groups are removed.
                res.ThrowIfError();
                // Listeners are told about the deletion before the bound groups are removed.
                CContext.Controllers.Update.SignalUpdate(EUpdateWhat.PhoneQueueDeleted, guidsPhoneQueues);
                DeleteBoundGroups(guidsPhoneQueues, EGuidType.PhoneQueue).ThrowIfError();
            }
            catch (Exception ex)
            {
                res.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return res;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CScript[] GetScriptsByDomain(string guidDomain)
        {
            CScript[] scripts = null;
            try
            {
                // Returns an empty array when no script has this domain, and null when the query
                // throws.
                scripts = CContext.Database.Queryable<CScript>().Where(x => x.DomainGuid == guidDomain).ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return scripts;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CResult<CScript> SaveScript(CScript script)
        {
            CResult<CScript> ret = new CResult<CScript>();
            try
            {
                // Only the domain is required for scripts; unlike phone queues, there is no name
                // or uniqueness check and no update signal.
                if (String.IsNullOrEmpty(script.DomainGuid))
                {
                    throw new CTwsException("Managing domain must be specified.");
                }
                ret = CContext.Database.Save(script);
            }
            catch (Exception ex)
            {
                ret.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return ret;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CResult DeleteScripts(String[] guidsScripts)
        {
            CResult res = new CResult();
            try
            {
                // Deletes by guid only with the shared attempt limit; the result from Delete is
                // returned as it stands.
                res = CContext.Database.Delete<CScript>(guidsScripts, MAX_DELETION_ATTEMPTS);
            }
            catch (Exception ex)
            {
                res.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return res;
        }

        #region Collaboration Servers

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CCollaborationServer[] GetCollaborationServersByDomain(string guidDomain)
        {
            CCollaborationServer[] collaborationServers = null;
            try
            {
                // Returns an empty array when no server has this domain, and null when the query
                // throws.
                collaborationServers = CContext.Database.Queryable<CCollaborationServer>().Where(x => x.DomainGuid == guidDomain).ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return collaborationServers;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CCollaborationServer GetCollaborationServerByGuid(string guidCollaborationServer)
        {
            CCollaborationServer collaborationServer = null;
            try
            {
                // Returns null both when no server has this guid and when the query throws.
                collaborationServer = CContext.Database.Queryable<CCollaborationServer>().FirstOrDefault(x => x.Guid == guidCollaborationServer);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return collaborationServer;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CResult<CCollaborationServer> SaveCollaborationServer(CCollaborationServer collaborationServer)
        {
            CResult<CCollaborationServer> ret = new CResult<CCollaborationServer>();
            try
            {
                // Follows the same rule as scripts: a server must belong to a domain before it is
                // saved.
                if (String.IsNullOrEmpty(collaborationServer.DomainGuid))
                {
                    throw new CTwsException("Managing domain must be specified.");
                }
                ret = CContext.Database.Save(collaborationServer);
            }
            catch (Exception ex)
            {
                ret.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return ret;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CResult DeleteCollaborationServers(String[] guidsCollaborationServers)
        {
            CResult res = new CResult();
            try
            {
                // Deletes by guid only with the shared attempt limit; no authorizations, update
                // signals or bound groups are handled here.
                res = CContext.Database.Delete<CCollaborationServer>(guidsCollaborationServers, MAX_DELETION_ATTEMPTS);
            }
            catch (Exception ex)
            {
                res.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return res;
        }

        #endregion
    }
}
