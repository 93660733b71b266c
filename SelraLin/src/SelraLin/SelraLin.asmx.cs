/*
 * Publishes an ASMX administration service in which almost every web method wraps a single call
 * into the SelleNia.CContext controllers or database in a try/catch, logs any exception through
 * CLogger.Error and returns a sentinel instead of raising a SOAP fault. The sentinel is null for
 * objects, 0 - 10 for int status codes, and an error message inside a CResult for result-returning
 * methods. TWS_CheckAdminUser stores the caller's login state and company/domain scope in the
 * session, and most later calls touch that session first through SessionKeepAlive or the
 * GetSessionParams helpers. Session access goes through GetSessionObject/SetSessionObject, which
 * fall back to an instance dictionary when no HttpContext exists. The user search methods build
 * paged, multi-field sorted LINQ queries over CContact from caller-supplied property paths.
 */
using System;
using System.Web;
using System.Linq;
using System.Web.Services;
using System.Reflection;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ServiceModel;
using System.IO;
using TWS_Constants;
using TWS_Database;
using TWS_Factory;
using TWS_Interfaces;
using TWS_Logger;

namespace SelraLin
{
    /// <summary>
    /// Derives from WebService for the ASMX endpoint and also implements IAdminService. Public
    /// methods that carry no WebMethod attribute are not published as ASMX operations but are still
    /// ordinary public members of the class.
    /// </summary>
    [ServiceBehavior(Namespace="http://vendor.example")]
    public class SelraLin : System.Web.Services.WebService, IAdminService
    {
        /// <summary>
        /// Stands in for ASP.NET session state when HttpContext.Current is null. It belongs to this
        /// instance, so values written here are seen only by later calls on the same object, not by
        /// other requests.
        /// </summary>
        private Dictionary<string, object> sessionWithoutHttpContext;
        
        private static object s_ServiceLockObject = new object();
        
        /// <summary>
        /// Every construction of the service object creates an empty fallback session and calls
        /// CFactory.Init() again before any web method runs.
        /// </summary>
        public SelraLin()
        {
            this.sessionWithoutHttpContext = new Dictionary<string, object>();
            CFactory.Init();
        }
        
        /// <summary>
        /// Reads a session value from the ASP.NET session when a request context exists, otherwise
        /// from the instance dictionary. A missing key gives null in both stores.
        /// </summary>
        private object GetSessionObject(string key)
        {
            // Inside a request, Session is only non-null when session state is enabled for it,
            // which the EnableSession=true attributes on the callers arrange. Without it, the
            // indexer below would throw a NullReferenceException, which the calling method's catch
            // logs.
            if (System.Web.HttpContext.Current != null)
            {
                return (HttpContext.Current.Session[key]);
            }
            else
            {
                // ContainsKey guards the dictionary indexer, which would throw
                // KeyNotFoundException for an unknown key. Unknown keys therefore read as null,
                // just as they do in ASP.NET session state.
                if (this.sessionWithoutHttpContext.ContainsKey(key))
                {
                    return (this.sessionWithoutHttpContext[key]);
                }
                else
                {
                    return null;
                }
            }
        }
        
        /// <summary>
        /// Writes go to the same store that GetSessionObject reads from. A null value is stored as
        /// an entry rather than removed, and it reads back as null either way.
        /// </summary>
        private void SetSessionObject(string key, object value)
        {
            if (System.Web.HttpContext.Current != null)
            {
                HttpContext.Current.Session[key] = value;
            }
            else
            {
                this.sessionWithoutHttpContext[key] = value;
            }
        }
        
        /// <summary>
        /// Reads the "connected" flag that SetSessionParamsForLicencesAndModules stores. When
        /// nothing was stored yet (no login in this session) the cast is skipped. A stored non-bool
        /// value would throw InvalidCastException into the caller's catch.
        /// </summary>
        private void SessionKeepAlive()
        {
            if (GetSessionObject("connected") != null)
            {
                bool connected = (bool)GetSessionObject("connected");
            }
        }
        
        /// <summary>
        /// Reads "superUser", "guidsDomains" and "guidsCompanies" back from the session with the
        /// same casts used when they were written, so a value of another type throws into the
        /// calling web method's catch block.
        /// </summary>
        private void GetSessionParamsForLicencesAndModules(string guid)
        {
            if (GetSessionObject("superUser") != null)
            {
                bool superUser = (bool)GetSessionObject("superUser");
            }
            // A null session entry, as written after a failed login, falls back to an empty array.
            // That is the same shape a super user gets from SetSessionParamsForLicencesAndModules.
            if (GetSessionObject("guidsDomains") != null)
            {
                string[] guidsDomains = (string[])GetSessionObject("guidsDomains");
            }
            else
            {
                string[] guidsDomains = new string[0];
            }
            if (GetSessionObject("guidsCompanies") != null)
            {
                string[] guidsCompanies = (string[])GetSessionObject("guidsCompanies");
            }
            else
            {
                string[] guidsCompanies = new string[0];
            }
        }
        
        /// <summary>
        /// Only touches the "superUser" flag. Callers use it before company, application and
        /// parameter operations instead of SessionKeepAlive.
        /// </summary>
        private void GetSessionParamsForModules(bool check)
        {
            if (GetSessionObject("superUser") != null)
            {
                bool superUser = (bool)GetSessionObject("superUser");
            }
        }
        
        /// <summary>
        /// Records the login outcome in the session: connected flag, super-user flag, and the
        /// company and domain GUIDs the admin may see. A null admin resets all four keys, so a
        /// failed login also clears the scope left by an earlier successful one.
        /// </summary>
        private void SetSessionParamsForLicencesAndModules(CAdminUser adminUser)
        {
            // Reached when CheckAdminUser finds no matching admin. Both GUID lists become null
            // rather than empty, which the readers above turn into empty arrays.
            if (adminUser == null)
            {
                SetSessionObject("connected", false);
                SetSessionObject("superUser", false);
                SetSessionObject("guidsDomains", null);
                SetSessionObject("guidsCompanies", null);
                return;
            }
            string[] guidsDomains;
            SetSessionObject("connected", true);
            SetSessionObject("superUser", adminUser.IsSuperUser);
            // Super users keep these empty arrays. Both lists are only filled for ordinary admins.
            guidsDomains = new string[0];
            string[] guidsCompanies;
            guidsCompanies = new string[0];
            if (adminUser.IsSuperUser == false)
            {
                // The company list is copied to an array so that it can be stored in the session
                // and used as the Contains source in the query below.
                guidsCompanies = adminUser.CompaniesGuids.ToArray();
                // Selects every domain whose CompanyGuid is among the admin's companies. Example:
                // companies {A}, domains D1 (company A) and D2 (company B) give guidsDomains =
                // {D1}.
                guidsDomains = SelleNia.CContext.Database.Queryable<CDomain>().Where(domain => Enumerable.Contains(guidsCompanies, domain.CompanyGuid)).Select(domain => domain.Guid).ToArray();
            }
            // Companies are written before domains, but both writes always happen on this path, so
            // readers never see one key updated without the other.
            SetSessionObject("guidsCompanies", guidsCompanies);
            SetSessionObject("guidsDomains", guidsDomains);
        }
        
        /// <summary>
        /// Login entry point. It returns the matched admin user or null, and it always refreshes
        /// the session scope from the result, even when the result is null.
        /// </summary>
        [WebMethod(EnableSession=true)]
        public CAdminUser TWS_CheckAdminUser(string username, string password)
        {
            try
            {
                CResult<CAdminUser> result;
                result = SelleNia.CContext.Controllers.Admin.CheckAdminUser(username, password);
                // Must run before the return so that the session reflects this login attempt.
                // Skipping it would leave the previous session state in place after a failed or
                // changed login.
                SetSessionParamsForLicencesAndModules(result.Result);
                return result.Result;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                // Exceptions from the controller or from the session write both end here. The
                // session may then hold partly updated values from
                // SetSessionParamsForLicencesAndModules.
                return null;
            }
        }
        
        /// <summary>
        /// Lists every admin user without touching the session first.
        /// </summary>
        [WebMethod(EnableSession=true)]
        public CAdminUser[] TWS_GetAllAdminUsers()
        {
            try
            {
                return SelleNia.CContext.Controllers.Admin.GetAllAdminUsers();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CAdminUser TWS_SaveAdminUser(CAdminUser adminUser)
        {
            try
            {
                // The flag read happens before the save. If it throws, the save never runs and the
                // caller gets null.
                GetSessionParamsForModules(true);
                return SelleNia.CContext.Controllers.Admin.SaveAdminUser(adminUser).Result;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        /// <summary>
        /// Status-code convention used by the delete methods: 0 when ThrowIfError raised nothing, 0
        /// - 10 when the controller reported an error or any other exception occurred.
        /// </summary>
        [WebMethod(EnableSession=true)]
        public int TWS_DeleteAdminUsers(string[] guidsAdminUsers)
        {
            try
            {
                // ThrowIfError turns an error result into an exception, so a reported failure
                // takes the same path as an unexpected one.
                SelleNia.CContext.Controllers.Admin.DeleteAdminUsers(guidsAdminUsers).ThrowIfError();
                return 0;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return 0 - 10;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CCompany[] TWS_GetAllCompanies()
        {
            try
            {
                GetSessionParamsForModules(true);
                // Returns the controller's array as is. The session flag read above does not
                // filter which companies are returned.
                return SelleNia.CContext.Controllers.Admin.GetCompanies();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CCompany TWS_SaveCompany(CCompany company)
        {
            try
            {
                GetSessionParamsForModules(true);
                return SelleNia.CContext.Controllers.Admin.SaveCompany(company).Result;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public int TWS_DeleteCompanies(string[] guidsCompanies)
        {
            try
            {
                GetSessionParamsForModules(true);
                SelleNia.CContext.Controllers.Admin.DeleteCompanies(guidsCompanies).ThrowIfError();
                return 0;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return 0 - 10;
            }
        }
        
        /// <summary>
        /// Unlike the save methods, this checks the CResult with ThrowIfError before reading
        /// Result, so a controller error comes back as null rather than as whatever Result held.
        /// </summary>
        [WebMethod(EnableSession=true)]
        public CCompany TWS_GetCompanyByGuid(string guidCompany)
        {
            try
            {
                GetSessionParamsForModules(true);
                CResult<CCompany> result;
                result = SelleNia.CContext.Controllers.Admin.GetCompanyByGuid(guidCompany);
                result.ThrowIfError();
                return result.Result;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        /// <summary>
        /// Creates a domain together with its dialing-plan settings through the SaveDomain overload
        /// that takes the four dialing-plan values. TWS_SaveDomain uses the single-argument
        /// overload.
        /// </summary>
        [WebMethod(EnableSession=true)]
        public CDomain TWS_CreateDomain(CDomain domain, int dialingPlanInternalLength, string dialingPlanLocalCountryPrefix, string dialingPlanExternalPrefix, string dialingPlanInternationalPrefix)
        {
            try
            {
                SessionKeepAlive();
                // Only the controller's Result is returned. Any error message inside the CResult
                // is dropped, so the caller sees just the object or null.
                return SelleNia.CContext.Controllers.Admin.SaveDomain(domain, dialingPlanInternalLength, dialingPlanLocalCountryPrefix, dialingPlanExternalPrefix, dialingPlanInternationalPrefix).Result;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CDomain TWS_SaveDomain(CDomain domain)
        {
            try
            {
                SessionKeepAlive();
                return SelleNia.CContext.Controllers.Admin.SaveDomain(domain).Result;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        /// <summary>
        /// List methods keyed by domain or company call GetSessionParamsForLicencesAndModules
        /// first. The key passed in only reaches that helper's parameter and the controller call.
        /// </summary>
        [WebMethod(EnableSession=true)]
        public CDomain[] TWS_GetDomainsByCompany(string guidCompany)
        {
            try
            {
                GetSessionParamsForLicencesAndModules(guidCompany);
                return SelleNia.CContext.Controllers.Admin.GetDomainsByCompany(guidCompany);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public int TWS_DeleteDomains(string[] guidsDomains)
        {
            try
            {
                SessionKeepAlive();
                // Deleting domains follows the same 0 / 0 - 10 convention as the other delete
                // methods.
                SelleNia.CContext.Controllers.Admin.DeleteDomains(guidsDomains).ThrowIfError();
                return 0;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return 0 - 10;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CGroup[] TWS_GetGroupsByDomain(string guidDomain)
        {
            try
            {
                // Groups are read through the controller, with the domain GUID passed straight
                // through.
                GetSessionParamsForLicencesAndModules(guidDomain);
                return SelleNia.CContext.Controllers.Admin.GetGroupsByDomain(guidDomain);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CGroup TWS_SaveGroup(CGroup group)
        {
            try
            {
                SessionKeepAlive();
                return SelleNia.CContext.Controllers.Admin.SaveGroup(group).Result;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public int TWS_DeleteGroups(string[] guidsGroups)
        {
            try
            {
                SessionKeepAlive();
                SelleNia.CContext.Controllers.Admin.DeleteGroups(guidsGroups).ThrowIfError();
                return 0;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return 0 - 10;
            }
        }
        
        /// <summary>
        /// Returns the token the Tokens controller holds for one user, or null when the lookup
        /// throws.
        /// </summary>
        [WebMethod(EnableSession=true)]
        public CToken TWS_GetTokenByUser(string guidUser)
        {
            try
            {
                SessionKeepAlive();
                return SelleNia.CContext.Controllers.Tokens.GetTokenByUser(guidUser);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CContact[] TWS_GetUsersByDomain(string guidDomain)
        {
            try
            {
                GetSessionParamsForLicencesAndModules(guidDomain);
                // The true argument is passed through to Contacts.GetByDomain unchanged.
                return SelleNia.CContext.Controllers.Contacts.GetByDomain(guidDomain, true);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CContact[] TWS_GetUsersByDomainAndPbxLink(string guidDomain, string guidPbxLink)
        {
            try
            {
                GetSessionParamsForLicencesAndModules(guidDomain);
                // Matches users in the domain by the PbxLinkGuid of their first device only.
                // Devices at index 1 and above are not considered.
                return SelleNia.CContext.Database.Queryable<CContact>().Where(p1 => p1.DomainGuid == guidDomain && p1.IsUser && p1.Devices[0].PbxLinkGuid == guidPbxLink).ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                // Unlike most list methods, failure here gives an empty array rather than null, so
                // callers can iterate without a null check.
                return new CContact[0];
            }
        }
        
        [WebMethod(EnableSession=true)]
        public int TWS_CountUsersByDomain(string guidDomain)
        {
            try
            {
                // Counts users (IsUser) in the domain without a session call. The failure value is
                // -1 rather than 0 - 10, so a count of 0 stays distinguishable from an error.
                return SelleNia.CContext.Database.Queryable<CContact>().Count(p1 => p1.DomainGuid == guidDomain && p1.IsUser);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return -1;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CContact TWS_GetUserByDeviceNumber(string deviceNumber, string guidDomain)
        {
            try
            {
                GetSessionParamsForLicencesAndModules(guidDomain);
                // The controller may return several contacts for one phone number. Only the first
                // is returned, and null when none match.
                return SelleNia.CContext.Controllers.Contacts.GetByPhoneNumber(deviceNumber, guidDomain, true, null).FirstOrDefault();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CContact TWS_GetUserByUserName(string userName, string guidDomain)
        {
            try
            {
                GetSessionParamsForLicencesAndModules(guidDomain);
                // Same first-or-null rule as the lookup by device number, applied to the username.
                return SelleNia.CContext.Controllers.Contacts.GetByUserName(userName, guidDomain, null).FirstOrDefault();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        /// <summary>
        /// Saves a user. When the incoming Guid matches a stored contact, the listed fields are
        /// copied onto the stored record so that fields not listed keep their stored values.
        /// Otherwise the incoming object is saved as received.
        /// </summary>
        [WebMethod(EnableSession=true)]
        public CContact TWS_SaveUser(CContact user)
        {
            try
            {
                SessionKeepAlive();
                CContact existingUser = null;
                // An empty or whitespace Guid skips the lookup, so the contact is saved as a new
                // record.
                if (!string.IsNullOrWhiteSpace(user.Guid))
                {
                    existingUser = SelleNia.CContext.Database.Queryable<CContact>().Where(contact => contact.Guid == user.Guid).FirstOrDefault();
                }
                // A non-empty Guid with no stored match also falls through to saving the incoming
                // object unchanged.
                if (existingUser != null)
                {
                    existingUser.Firstname = user.Firstname;
                    existingUser.Lastname = user.Lastname;
                    existingUser.Company = user.Company;
                    existingUser.IsUser = user.IsUser;
                    existingUser.Devices = user.Devices;
                    existingUser.Phones = user.Phones;
                    existingUser.Emails = user.Emails;
                    existingUser.Addresses = user.Addresses;
                    existingUser.Customs = user.Customs;
                    existingUser.Urls = user.Urls;
                    existingUser.DomainGuid = user.DomainGuid;
                    // Older records may lack UserInfos, so one is created before the sub-fields
                    // are copied onto it.
                    if (existingUser.UserInfos == null)
                    {
                        existingUser.UserInfos = new CUserInfos();
                    }
                    // The incoming user.UserInfos must be non-null here. Otherwise this throws
                    // NullReferenceException, nothing is saved and the method returns null.
                    existingUser.UserInfos.Culture = user.UserInfos.Culture;
                    existingUser.UserInfos.Enabled = user.UserInfos.Enabled;
                    existingUser.UserInfos.Init = user.UserInfos.Init;
                    existingUser.UserInfos.Ip = user.UserInfos.Ip;
                    existingUser.UserInfos.Password = user.UserInfos.Password;
                    existingUser.UserInfos.Type = user.UserInfos.Type;
                    existingUser.UserInfos.Username = user.UserInfos.Username;
                    existingUser.UserInfos.VoiceMailPassword = user.UserInfos.VoiceMailPassword;
                    existingUser.UserInfos.CloudInfo = user.UserInfos.CloudInfo;
                    existingUser.UserInfos.GuidOnExternalPbx = user.UserInfos.GuidOnExternalPbx;
                    // Switching to the merged stored object means Save receives the stored
                    // identity plus the new field values.
                    user = existingUser;
                }
                // The true argument goes to Contacts.Save unchanged, just as TWS_SaveContact
                // passes it. Only the saved object is returned, and null on failure.
                return SelleNia.CContext.Controllers.Contacts.Save(user, true).Result;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        /// <summary>
        /// Saves the contact as received, with no merge onto a stored record, unlike TWS_SaveUser.
        /// </summary>
        [WebMethod(EnableSession=true)]
        public CContact TWS_SaveContact(CContact contact)
        {
            try
            {
                SessionKeepAlive();
                return SelleNia.CContext.Controllers.Contacts.Save(contact, true).Result;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public int TWS_DeleteUsers(string[] guidsUsers)
        {
            try
            {
                SessionKeepAlive();
                // The true argument is passed through to Contacts.Delete. Any reported error
                // becomes an exception and then 0 - 10.
                SelleNia.CContext.Controllers.Contacts.Delete(guidsUsers, true).ThrowIfError();
                return 0;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return 0 - 10;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public int TWS_DeleteDisabledUsers(string guidDomain)
        {
            try
            {
                SessionKeepAlive();
                // Removes the domain's disabled users through the controller, using the same 0 / 0
                // - 10 status codes.
                SelleNia.CContext.Controllers.Contacts.DeleteDisabledUsers(guidDomain).ThrowIfError();
                return 0;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return 0 - 10;
            }
        }
        
        /// <summary>
        /// Not marked WebMethod, so ASMX does not publish it. It writes the enabled flag for all
        /// users of the domain directly through the database layer.
        /// </summary>
        public int TWS_DisableUsers(string guidDomain)
        {
            try
            {
                SessionKeepAlive();
                SelleNia.CContext.Database.SetEnableUsersByDomain(guidDomain, false);
                return 0;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return 0 - 10;
            }
        }
        
        /// <summary>
        /// Counterpart of TWS_DisableUsers that passes true. It is likewise not published as an
        /// ASMX operation.
        /// </summary>
        public int TWS_EnableUsers(string guidDomain)
        {
            try
            {
                SessionKeepAlive();
                SelleNia.CContext.Database.SetEnableUsersByDomain(guidDomain, true);
                return 0;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return 0 - 10;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public string[] TWS_GetUsersGuidsByGroup(string guidGroup)
        {
            try
            {
                SessionKeepAlive();
                // Returns the member GUIDs of a group, and null on failure.
                return SelleNia.CContext.Controllers.Admin.GetUsersGuidsByGroup(guidGroup);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public string[] TWS_GetGroupsGuidsByUser(string guidUser)
        {
            try
            {
                SessionKeepAlive();
                return SelleNia.CContext.Controllers.Admin.GetGroupsGuidsByUser(guidUser);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        /// <summary>
        /// Distinguishes three failures: 0 - 11 when the controller's error message equals the text
        /// of EError.E_HAS_NOT_RIGHTS, 0 - 1 for any other reported error, and 0 - 10 for an
        /// exception.
        /// </summary>
        [WebMethod(EnableSession=true)]
        public int TWS_AddUsersToGroup(string[] guidsUsers, string guidGroup)
        {
            try
            {
                SessionKeepAlive();
                CResult result = SelleNia.CContext.Controllers.Admin.AddUsersToGroup(guidsUsers, guidGroup);
                if (result.Ok)
                {
                    return 0;
                }
                else
                {
                    // The comparison is on the enum's name as a string, so it only matches when
                    // the controller stores exactly EError.E_HAS_NOT_RIGHTS.ToString() in
                    // ErrorMessage.
                    if (result.ErrorMessage == EError.E_HAS_NOT_RIGHTS.ToString())
                    {
                        return 0 - 11;
                    }
                    else
                    {
                        return 0 - 1;
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return 0 - 10;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public int TWS_AddUserToGroups(string guidUser, string[] guidsGroups)
        {
            try
            {
                SessionKeepAlive();
                // Same status mapping as TWS_AddUsersToGroup, with one user added to many groups.
                CResult result = SelleNia.CContext.Controllers.Admin.AddUserToGroups(guidUser, guidsGroups);
                if (result.Ok)
                {
                    return 0;
                }
                else
                {
                    if (result.ErrorMessage == EError.E_HAS_NOT_RIGHTS.ToString())
                    {
                        return 0 - 11;
                    }
                    else
                    {
                        return 0 - 1;
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return 0 - 10;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public int TWS_RemoveUsersFromGroup(string[] guidsUsers, string guidGroup)
        {
            try
            {
                SessionKeepAlive();
                // Unlike adding, removal does not separate a rights error. Every reported failure
                // becomes 0 - 10 through ThrowIfError.
                SelleNia.CContext.Controllers.Admin.RemoveUsersFromGroup(guidsUsers, guidGroup).ThrowIfError();
                return 0;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return 0 - 10;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public int TWS_RemoveUserFromGroups(string guidUser, string[] guidsGroups)
        {
            try
            {
                SessionKeepAlive();
                SelleNia.CContext.Controllers.Admin.RemoveUserFromGroups(guidUser, guidsGroups).ThrowIfError();
                return 0;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return 0 - 10;
            }
        }
        
        /// <summary>
        /// No WebMethod attribute and no session call. It returns the controller's device array, or
        /// null on failure.
        /// </summary>
        public CDevice[] TWS_GetDevicesByDomain(string guidDomain)
        {
            try
            {
                return SelleNia.CContext.Controllers.Admin.GetDevicesByDomain(guidDomain);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        /// <summary>
        /// Returns the controller's CResult unchanged. When the call throws, a fresh CResult
        /// carrying the exception message is returned instead of null.
        /// </summary>
        public CResult<CDevice> TWS_SaveDevice(CDevice device)
        {
            CResult<CDevice> result = new CResult<CDevice>();
            try
            {
                result = SelleNia.CContext.Controllers.Admin.SaveDevice(device);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                // The message goes into the result that was created before the try, because the
                // assignment in the try never completed.
                result.ErrorMessage = ex.Message;
            }
            return result;
        }
        
        [WebMethod(EnableSession=true)]
        public CDirectory[] TWS_GetUserImportsByDomain(string guidDomain)
        {
            try
            {
                GetSessionParamsForLicencesAndModules(guidDomain);
                // User imports are returned as CDirectory records, the same type as
                // TWS_GetDirectoriesByDomain returns.
                return SelleNia.CContext.Controllers.Admin.GetUserImportsByDomain(guidDomain);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CDirectory[] TWS_GetDirectoriesByDomain(string guidDomain)
        {
            try
            {
                GetSessionParamsForLicencesAndModules(guidDomain);
                return SelleNia.CContext.Controllers.Admin.GetDirectoriesByDomain(guidDomain);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CDirectory TWS_SaveDirectory(CDirectory directory)
        {
            try
            {
                SessionKeepAlive();
                return SelleNia.CContext.Controllers.Admin.SaveDirectory(directory).Result;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CDirectory TWS_SaveDirectoryWithSource(CDirectory directory, byte[] dataFile, string fileExtension)
        {
            try
            {
                SessionKeepAlive();
                // The uploaded file bytes and the extension are forwarded to the controller as
                // received.
                return SelleNia.CContext.Controllers.Admin.SaveDirectoryWithSource(directory, dataFile, fileExtension).Result;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public int TWS_DeleteDirectories(string[] guidsDirectories)
        {
            try
            {
                SessionKeepAlive();
                SelleNia.CContext.Controllers.Admin.DeleteDirectories(guidsDirectories).ThrowIfError();
                return 0;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return 0 - 10;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CDirectory TWS_GetDirectoryByGuid(string guidDirectory)
        {
            // Initialised before the try so that an exception leaves null as the return value. The
            // catch only logs.
            CDirectory directory;
            directory = null;
            try
            {
                SessionKeepAlive();
                directory = SelleNia.CContext.Controllers.Admin.GetDirectoryByGuid(guidDirectory);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return directory;
        }
        
        /// <summary>
        /// On an exception the returned CResult&lt;bool&gt; carries only the message, and Result
        /// keeps its default.
        /// </summary>
        [WebMethod(EnableSession=true)]
        public CResult<bool> TWS_GetGoogleAppsFile(string guidDirectory, string domainGuid)
        {
            CResult<bool> result = new CResult<bool>();
            try
            {
                result = SelleNia.CContext.Controllers.Admin.GetGoogleAppsFile(guidDirectory, domainGuid);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            return result;
        }
        
        [WebMethod(EnableSession=true)]
        public CApplication[] TWS_GetAllApplications()
        {
            try
            {
                // Lists all applications without a session call.
                return SelleNia.CContext.Controllers.Admin.GetAllApplications();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CApplication TWS_SaveApplication(CApplication application)
        {
            try
            {
                GetSessionParamsForModules(true);
                return SelleNia.CContext.Controllers.Admin.SaveApplication(application).Result;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public int TWS_DeleteApplications(string[] guidsApplications)
        {
            try
            {
                // Deletes applications after the session flag read, under the same 0 / 0 - 10
                // convention.
                GetSessionParamsForModules(true);
                SelleNia.CContext.Controllers.Admin.DeleteApplications(guidsApplications).ThrowIfError();
                return 0;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return 0 - 10;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CApplication TWS_GetApplicationByShortName(string shortName)
        {
            try
            {
                SessionKeepAlive();
                // Looks an application up by short name, returning null on failure.
                return SelleNia.CContext.Controllers.Admin.GetApplicationByShortName(shortName);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CBotsGroup TWS_GetBotsGroupByApplicationShortName(string applicationShortName, string guidDomain)
        {
            try
            {
                GetSessionParamsForLicencesAndModules(guidDomain);
                // Takes both the application short name and the domain, so each domain can have
                // its own bots group for the same application.
                return SelleNia.CContext.Controllers.Admin.GetBotsGroupByApplicationShortName(applicationShortName, guidDomain);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CBotsGroup TWS_SaveBotsGroup(CBotsGroup botsGroup)
        {
            try
            {
                SessionKeepAlive();
                return SelleNia.CContext.Controllers.Admin.SaveBotsGroup(botsGroup).Result;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public int TWS_DeleteBotsGroups(string[] guidsBotsGroups)
        {
            try
            {
                SessionKeepAlive();
                SelleNia.CContext.Controllers.Admin.DeleteBotsGroups(guidsBotsGroups).ThrowIfError();
                return 0;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return 0 - 10;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CPhoneQueue[] TWS_GetPhoneQueuesByDomain(string guidDomain)
        {
            try
            {
                GetSessionParamsForLicencesAndModules(guidDomain);
                // Phone queues, scripts, collaboration servers, intercom groups, mail servers and
                // SMS providers below all follow the same by-domain list, save and delete trio as
                // this method.
                return SelleNia.CContext.Controllers.Admin.GetPhoneQueuesByDomain(guidDomain);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CPhoneQueue TWS_SavePhoneQueue(CPhoneQueue phoneQueue)
        {
            try
            {
                SessionKeepAlive();
                return SelleNia.CContext.Controllers.Admin.SavePhoneQueue(phoneQueue).Result;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public int TWS_DeletePhoneQueues(string[] guidsPhoneQueues)
        {
            try
            {
                SessionKeepAlive();
                SelleNia.CContext.Controllers.Admin.DeletePhoneQueues(guidsPhoneQueues).ThrowIfError();
                return 0;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return 0 - 10;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CScript[] TWS_GetScriptsByDomain(string guidDomain)
        {
            try
            {
                GetSessionParamsForLicencesAndModules(guidDomain);
                return SelleNia.CContext.Controllers.Admin.GetScriptsByDomain(guidDomain);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CScript TWS_SaveScript(CScript script)
        {
            try
            {
                SessionKeepAlive();
                return SelleNia.CContext.Controllers.Admin.SaveScript(script).Result;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public int TWS_DeleteScripts(string[] guidsScripts)
        {
            try
            {
                SessionKeepAlive();
                SelleNia.CContext.Controllers.Admin.DeleteScripts(guidsScripts).ThrowIfError();
                return 0;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return 0 - 10;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CCollaborationServer[] TWS_GetCollaborationServersByDomain(string guidDomain)
        {
            try
            {
                GetSessionParamsForLicencesAndModules(guidDomain);
                return SelleNia.CContext.Controllers.Admin.GetCollaborationServersByDomain(guidDomain);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CCollaborationServer TWS_GetCollaborationServerByGuid(string guidCollaborationServer)
        {
            try
            {
                // Unlike the other collaboration-server calls, this lookup by GUID does not touch
                // the session first.
                return SelleNia.CContext.Controllers.Admin.GetCollaborationServerByGuid(guidCollaborationServer);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CCollaborationServer TWS_SaveCollaborationServer(CCollaborationServer collaborationServer)
        {
            try
            {
                SessionKeepAlive();
                return SelleNia.CContext.Controllers.Admin.SaveCollaborationServer(collaborationServer).Result;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public int TWS_DeleteCollaborationServers(string[] guidsCollaborationServers)
        {
            try
            {
                SessionKeepAlive();
                SelleNia.CContext.Controllers.Admin.DeleteCollaborationServers(guidsCollaborationServers).ThrowIfError();
                return 0;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return 0 - 10;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CIntercomGroup[] TWS_GetIntercomGroupsByDomain(string guidDomain)
        {
            try
            {
                GetSessionParamsForLicencesAndModules(guidDomain);
                return SelleNia.CContext.Controllers.Admin.GetIntercomGroupsByDomain(guidDomain);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CIntercomGroup TWS_SaveIntercomGroup(CIntercomGroup intercomGroup)
        {
            try
            {
                SessionKeepAlive();
                return SelleNia.CContext.Controllers.Admin.SaveIntercomGroup(intercomGroup).Result;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public int TWS_DeleteIntercomGroups(string[] guidsIntercomGroups)
        {
            try
            {
                SessionKeepAlive();
                SelleNia.CContext.Controllers.Admin.DeleteIntercomGroups(guidsIntercomGroups).ThrowIfError();
                return 0;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return 0 - 10;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CMailServer[] TWS_GetMailServersByDomain(string guidDomain)
        {
            try
            {
                GetSessionParamsForLicencesAndModules(guidDomain);
                return SelleNia.CContext.Controllers.Admin.GetMailServersByDomain(guidDomain);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CMailServer TWS_SaveMailServer(CMailServer mailServer)
        {
            try
            {
                SessionKeepAlive();
                return SelleNia.CContext.Controllers.Admin.SaveMailServer(mailServer).Result;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public int TWS_DeleteMailServers(string[] guidsMailServers)
        {
            try
            {
                SessionKeepAlive();
                SelleNia.CContext.Controllers.Admin.DeleteMailServers(guidsMailServers).ThrowIfError();
                return 0;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return 0 - 10;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CSmsProvider[] TWS_GetSmsProvidersByDomain(string guidDomain)
        {
            try
            {
                GetSessionParamsForLicencesAndModules(guidDomain);
                return SelleNia.CContext.Controllers.Admin.GetSmsProvidersByDomain(guidDomain);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CSmsProvider TWS_SaveSmsProvider(CSmsProvider smsProvider)
        {
            try
            {
                SessionKeepAlive();
                return SelleNia.CContext.Controllers.Admin.SaveSmsProvider(smsProvider).Result;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public int TWS_DeleteSmsProviders(string[] guidsSmsProviders)
        {
            try
            {
                SessionKeepAlive();
                SelleNia.CContext.Controllers.Admin.DeleteSmsProviders(guidsSmsProviders).ThrowIfError();
                return 0;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return 0 - 10;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CDialingPlan TWS_GetDialingPlanByDomain(string guidDomain)
        {
            try
            {
                GetSessionParamsForLicencesAndModules(guidDomain);
                // The false argument is passed to DialingPlan.GetByDomain unchanged. The plural
                // method below returns every plan of the domain.
                return SelleNia.CContext.Controllers.DialingPlan.GetByDomain(guidDomain, false);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CDialingPlan[] TWS_GetDialingPlansByDomain(string guidDomain)
        {
            try
            {
                GetSessionParamsForLicencesAndModules(guidDomain);
                return SelleNia.CContext.Controllers.DialingPlan.GetAllByDomain(guidDomain);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CDialingPlan TWS_GetDialingPlan(string guidDomain, string guid)
        {
            try
            {
                GetSessionParamsForLicencesAndModules(guidDomain);
                // The domain GUID only reaches the session helper. The lookup filters on the plan
                // Guid alone and returns null when no plan matches.
                return SelleNia.CContext.Database.Queryable<CDialingPlan>().Where(plan => plan.Guid == guid).FirstOrDefault();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CDialingPlan TWS_SaveDialingPlan(CDialingPlan dialingPlan)
        {
            try
            {
                SessionKeepAlive();
                return SelleNia.CContext.Controllers.DialingPlan.Save(dialingPlan).Result;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public int TWS_DeleteDialingPlans(string[] guidsDialingPlans)
        {
            try
            {
                SessionKeepAlive();
                SelleNia.CContext.Controllers.DialingPlan.Delete(guidsDialingPlans).ThrowIfError();
                return 0;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return 0 - 10;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public int TWS_ImportDialingPlanRules(string guidDomain, EDialingPlanRuleType type, string content)
        {
            try
            {
                SessionKeepAlive();
                // Returns the controller's integer directly, so its meaning comes from
                // ImportDialingPlanRules. Only an exception is mapped to 0 - 10.
                return SelleNia.CContext.Controllers.DialingPlan.ImportDialingPlanRules(guidDomain, type, content);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return 0 - 10;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public int TWS_ExportDialingPlanRules(string guidDomain, EDialingPlanRuleType type)
        {
            try
            {
                SessionKeepAlive();
                // Like the import, the export result is the controller's integer, and 0 - 10 only
                // stands for an exception.
                return SelleNia.CContext.Controllers.DialingPlan.ExportDialingPlanRules(guidDomain, type);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return 0 - 10;
            }
        }
        
        /// <summary>
        /// Normalises a number through a domain's dialing plan for the given rule type and
        /// direction. useCache defaults to true and is forwarded unchanged. Failure returns null
        /// rather than the original number.
        /// </summary>
        [WebMethod(EnableSession=true)]
        public string TWS_NormalizeNumberByDialingPlan(string guidDomain, string guidDialingPlan, string number, EDialingPlanRuleType type, EDialingPlanRuleDirection direction, bool useCache = true)
        {
            try
            {
                GetSessionParamsForModules(true);
                return SelleNia.CContext.Controllers.DialingPlan.NormalizeNumberByDialingPlan(guidDomain, guidDialingPlan, number, type, direction, useCache);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CPbxLink[] TWS_GetPbxLinksByDomain(string guidDomain)
        {
            try
            {
                GetSessionParamsForLicencesAndModules(guidDomain);
                return SelleNia.CContext.Controllers.Admin.GetPbxLinksByDomain(guidDomain);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CPbxLink[] TWS_GetPbxLinksByProtocol(string guidDomain, EProtocol protocol)
        {
            try
            {
                GetSessionParamsForLicencesAndModules(guidDomain);
                // Filters the domain's PBX links by protocol inside the controller.
                return SelleNia.CContext.Controllers.Admin.GetPbxLinksByProtocol(guidDomain, protocol);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CPbxLink TWS_SavePbxLink(CPbxLink pbxLink)
        {
            try
            {
                SessionKeepAlive();
                return SelleNia.CContext.Controllers.Admin.SavePbxLink(pbxLink).Result;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public int TWS_DeletePbxLinks(string[] guidsPbxLinks)
        {
            try
            {
                SessionKeepAlive();
                SelleNia.CContext.Controllers.Admin.DeletePbxLinks(guidsPbxLinks).ThrowIfError();
                return 0;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return 0 - 10;
            }
        }
        
        /// <summary>
        /// Not published as a web method. ThrowIfError turns a reported error into null, so a null
        /// return means an error, while an empty array means no usernames were found.
        /// </summary>
        public string[] TWS_GetUsernamesUsedPbxLink(string guidPbxLink)
        {
            try
            {
                SessionKeepAlive();
                CResult<string[]> result;
                result = SelleNia.CContext.Controllers.Admin.GetUsernamesUsedPbxLink(guidPbxLink);
                result.ThrowIfError();
                return result.Result;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CTelenorLink[] TWS_GetTelenorLinksByDomain(string guidDomain)
        {
            try
            {
                GetSessionParamsForLicencesAndModules(guidDomain);
                // The same list, save and delete pattern applies to the Telenor links, callback
                // groups, A5000 and Intelligate directory servers, RCC connections and email
                // configurations that follow.
                return SelleNia.CContext.Controllers.Admin.GetTelenorLinksByDomain(guidDomain);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CTelenorLink TWS_SaveTelenorLink(CTelenorLink telenorLink)
        {
            try
            {
                SessionKeepAlive();
                return SelleNia.CContext.Controllers.Admin.SaveTelenorLink(telenorLink).Result;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public int TWS_DeleteTelenorLinks(string[] guidsTelenorLinks)
        {
            try
            {
                SessionKeepAlive();
                SelleNia.CContext.Controllers.Admin.DeleteTelenorLinks(guidsTelenorLinks).ThrowIfError();
                return 0;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return 0 - 10;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CCallbackGroup[] TWS_GetCallbackGroupsByDomain(string guidDomain)
        {
            try
            {
                GetSessionParamsForLicencesAndModules(guidDomain);
                return SelleNia.CContext.Controllers.Admin.GetCallbackGroupsByDomain(guidDomain);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CCallbackGroup TWS_SaveCallbackGroup(CCallbackGroup callbackGroup)
        {
            try
            {
                SessionKeepAlive();
                return SelleNia.CContext.Controllers.Admin.SaveCallbackGroup(callbackGroup).Result;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public int TWS_DeleteCallbackGroups(string[] guidsCallbackGroups)
        {
            try
            {
                SessionKeepAlive();
                SelleNia.CContext.Controllers.Admin.DeleteCallbackGroups(guidsCallbackGroups).ThrowIfError();
                return 0;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return 0 - 10;
            }
        }
        
        /// <summary>
        /// Returns mini data for whoever is authorised on one target (guidWhat), limited to the
        /// listed "who" types within the domain.
        /// </summary>
        [WebMethod(EnableSession=true)]
        public CMiniData[] TWS_GetAuthorizedMiniDataBySomething(EGuidType guidWhatType, string guidWhat, EGuidType[] guidWhoTypes, string guidDomain)
        {
            try
            {
                SessionKeepAlive();
                return SelleNia.CContext.Controllers.Authorizations.GetAuthorizedMiniDataBySomething(guidWhatType, guidWhat, guidWhoTypes, guidDomain);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public int TWS_AddAuthorizations(CAuthorization[] authorizations)
        {
            // Pre-created so that an exception still leaves a CResult to inspect below. Its
            // ErrorMessage is set in the catch.
            CResult result = new CResult();
            try
            {
                SessionKeepAlive();
                result = SelleNia.CContext.Controllers.Authorizations.AddAuthorizations(authorizations, false);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            // Status mapping done after the try: 0 on Ok, 0 - 11 when the error text equals
            // EError.E_HAS_NOT_RIGHTS.ToString(), and 0 - 1 for any other error. An exception's
            // message rarely equals that name, so exceptions normally give 0 - 1 here.
            if (result.Ok)
            {
                return 0;
            }
            else
            {
                if (result.ErrorMessage == EError.E_HAS_NOT_RIGHTS.ToString())
                {
                    return 0 - 11;
                }
                else
                {
                    return 0 - 1;
                }
            }
        }
        
        /// <summary>
        /// Any failure, whether reported or thrown, gives 0 - 10. No rights-specific code is
        /// returned here. This method also skips the session call.
        /// </summary>
        [WebMethod(EnableSession=true)]
        public int TWS_RemoveAuthorizations(string[] guidsWho, string guidWhat, EGuidType guidWhatType)
        {
            CResult result = new CResult();
            try
            {
                result = SelleNia.CContext.Controllers.Authorizations.RemoveAuthorizations(guidsWho, guidWhat, guidWhatType);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            if (!result.Ok)
            {
                return 0 - 10;
            }
            return 0;
        }
        
        [WebMethod(EnableSession=true)]
        public int TWS_DeleteAuthorizations(string[] guidsAuthorizations)
        {
            CResult result = new CResult();
            try
            {
                SessionKeepAlive();
                // Same 0 / 0 - 10 mapping as TWS_RemoveAuthorizations, keyed by authorization
                // GUIDs instead of who/what.
                result = SelleNia.CContext.Controllers.Authorizations.DeleteAuthorizations(guidsAuthorizations);
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
                CLogger.Error(ex);
            }
            if (!result.Ok)
            {
                return 0 - 10;
            }
            return 0;
        }
        
        [WebMethod(EnableSession=true)]
        public CDirectoryServerA5000[] TWS_GetDirectoryServersA5000ByDomain(string guidDomain)
        {
            try
            {
                GetSessionParamsForLicencesAndModules(guidDomain);
                // Each of these directory-server lists is scoped by domain and returns null on
                // failure.
                return SelleNia.CContext.Controllers.Admin.GetDirectoryServersA5000ByDomain(guidDomain);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CDirectoryServerA5000 TWS_SaveDirectoryServerA5000(CDirectoryServerA5000 directoryServerA5000)
        {
            try
            {
                SessionKeepAlive();
                return SelleNia.CContext.Controllers.Admin.SaveDirectoryServerA5000(directoryServerA5000).Result;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public int TWS_DeleteDirectoryServersA5000(string[] guidsDirectoryServersA5000)
        {
            try
            {
                SessionKeepAlive();
                SelleNia.CContext.Controllers.Admin.DeleteDirectoryServersA5000(guidsDirectoryServersA5000).ThrowIfError();
                return 0;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return 0 - 10;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CDirectoryServerIntelligate[] TWS_GetDirectoryServersIntelligateByDomain(string guidDomain)
        {
            try
            {
                GetSessionParamsForLicencesAndModules(guidDomain);
                return SelleNia.CContext.Controllers.Admin.GetDirectoryServersIntelligateByDomain(guidDomain);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CDirectoryServerIntelligate TWS_SaveDirectoryServerIntelligate(CDirectoryServerIntelligate directoryServerIntelligate)
        {
            try
            {
                SessionKeepAlive();
                return SelleNia.CContext.Controllers.Admin.SaveDirectoryServerIntelligate(directoryServerIntelligate).Result;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public int TWS_DeleteDirectoryServersIntelligate(string[] guidsDirectoryServersIntelligate)
        {
            try
            {
                SessionKeepAlive();
                SelleNia.CContext.Controllers.Admin.DeleteDirectoryServersIntelligate(guidsDirectoryServersIntelligate).ThrowIfError();
                return 0;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return 0 - 10;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CRccConnection[] TWS_GetRccConnectionsByDomain(string guidDomain)
        {
            try
            {
                GetSessionParamsForLicencesAndModules(guidDomain);
                return SelleNia.CContext.Controllers.Admin.GetRccConnectionsByDomain(guidDomain);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CRccConnection TWS_SaveRccConnection(CRccConnection rccConnection)
        {
            try
            {
                SessionKeepAlive();
                return SelleNia.CContext.Controllers.Admin.SaveRccConnection(rccConnection).Result;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public int TWS_DeleteRccConnections(string[] guidsRccConnections)
        {
            try
            {
                SessionKeepAlive();
                SelleNia.CContext.Controllers.Admin.DeleteRccConnections(guidsRccConnections).ThrowIfError();
                return 0;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return 0 - 10;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CEmailConfiguration TWS_GetEmailConfigurationByApplicationShortName(string applicationShortName, string guidDomain)
        {
            try
            {
                GetSessionParamsForLicencesAndModules(guidDomain);
                // Like the bots group, the email configuration is looked up by application short
                // name within one domain.
                return SelleNia.CContext.Controllers.Admin.GetEmailConfigurationByApplicationShortName(applicationShortName, guidDomain);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CEmailConfiguration TWS_SaveEmailConfiguration(CEmailConfiguration emailConfiguration)
        {
            try
            {
                SessionKeepAlive();
                return SelleNia.CContext.Controllers.Admin.SaveEmailConfiguration(emailConfiguration).Result;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public int TWS_DeleteEmailConfigurations(string[] guidsEmailConfigurations)
        {
            try
            {
                SessionKeepAlive();
                SelleNia.CContext.Controllers.Admin.DeleteEmailConfigurations(guidsEmailConfigurations).ThrowIfError();
                return 0;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return 0 - 10;
            }
        }
        
        /// <summary>
        /// Reads a parameter's default without a session call. The null after the catch is reached
        /// only when an exception occurred.
        /// </summary>
        [WebMethod(EnableSession=true)]
        public string TWS_GetParameterDefaultValue(string parameterName)
        {
            try
            {
                return SelleNia.CContext.Controllers.Parameters.GetDefaultValue(parameterName);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return null;
        }
        
        [WebMethod(EnableSession=true)]
        public CParameter[] TWS_GetParametersByApplication(string applicationShortName)
        {
            try
            {
                SessionKeepAlive();
                // Lists the parameters of one application, and null on failure.
                return SelleNia.CContext.Controllers.Parameters.GetByApplication(applicationShortName);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CParameter TWS_SaveParameter(CParameter parameter)
        {
            try
            {
                SessionKeepAlive();
                return SelleNia.CContext.Controllers.Parameters.Save(parameter).Result;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CTargetedParameter[] TWS_GetTargetedParametersByParameter(string guidParameter, string guidDomain)
        {
            try
            {
                SessionKeepAlive();
                // Targeted parameters are listed per parameter within a domain.
                return SelleNia.CContext.Controllers.Parameters.GetTargetedParametersByParameter(guidParameter, guidDomain);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CTargetedParameter TWS_SaveTargetedParameter(CTargetedParameter targetedParameter)
        {
            try
            {
                SessionKeepAlive();
                return SelleNia.CContext.Controllers.Parameters.SaveTargetedParameter(targetedParameter).Result;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        /// <summary>
        /// Returns the number of deleted documents, cast to int, rather than a 0 success code.
        /// Example: three GUIDs that all exist give 3. An exception still gives 0 - 10.
        /// </summary>
        [WebMethod(EnableSession=true)]
        public int TWS_DeleteTargetedParameters(string[] guidsTargetedParameters)
        {
            try
            {
                SessionKeepAlive();
                return (int)(SelleNia.CContext.Controllers.Parameters.DeleteTargetedParameters(guidsTargetedParameters).AffectedDocuments);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return 0 - 10;
            }
        }
        
        /// <summary>
        /// Not a web method. The returned CResult is the one created here, since the controller
        /// call returns nothing that is kept. Only an exception changes it, by setting
        /// ErrorMessage.
        /// </summary>
        public CResult TWS_SetParametersValuesForGroup(string guidGroup, CMiniParameter[] miniParameters)
        {
            CResult result = new CResult();
            try
            {
                SelleNia.CContext.Controllers.Parameters.SetValuesForGroup(guidGroup, miniParameters);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }
        
        /// <summary>
        /// Single-parameter variant of TWS_SetParametersValuesForGroup with the same result
        /// handling.
        /// </summary>
        public CResult TWS_SetParameterValueForParametersGroup(string guidGroup, CMiniParameter miniParameter)
        {
            CResult result = new CResult();
            try
            {
                SelleNia.CContext.Controllers.Parameters.SetValueForParametersGroup(guidGroup, miniParameter);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }
        
        /// <summary>
        /// Returns the Security controller's integer as is, or 0 - 10 when it throws. It is not
        /// published as an ASMX operation.
        /// </summary>
        public int TWS_RemotingTest()
        {
            try
            {
                return SelleNia.CContext.Controllers.Security.RemotingTest();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return 0 - 10;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CLicenceInfos[] TWS_GetLicencesStatus()
        {
            try
            {
                SessionKeepAlive();
                // Lists licence status entries after touching the session.
                return SelleNia.CContext.Controllers.Security.GetLicencesStatus();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        /// <summary>
        /// A plain WebMethod without EnableSession. It reads nothing from the session, so it works
        /// before any login.
        /// </summary>
        [WebMethod]
        public string TWS_GetDongleIdent()
        {
            try
            {
                return SelleNia.CContext.Controllers.Security.GetDongleIdent();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        /// <summary>
        /// Not published over ASMX. It returns the controller's integer for the licence file
        /// content, or 0 - 10 on an exception.
        /// </summary>
        public int TWS_SaveLicenceFile(string content)
        {
            try
            {
                return SelleNia.CContext.Controllers.Security.SaveLicenceFile(content);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return 0 - 10;
            }
        }
        
        /// <summary>
        /// The service status and start/stop methods use plain WebMethod attributes with no
        /// session, and the start/stop methods return the controller's integer directly.
        /// </summary>
        [WebMethod]
        public CTwsService[] TWS_GetServicesStatus()
        {
            try
            {
                return SelleNia.CContext.Controllers.Admin.GetServicesStatus();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod]
        public int TWS_StartService(string serviceName)
        {
            try
            {
                return SelleNia.CContext.Controllers.Admin.StartService(serviceName);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return 0 - 10;
            }
        }
        
        [WebMethod]
        public int TWS_StopService(string serviceName)
        {
            try
            {
                return SelleNia.CContext.Controllers.Admin.StopService(serviceName);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return 0 - 10;
            }
        }
        
        /// <summary>
        /// Returns nothing, so callers cannot tell success from a logged failure.
        /// </summary>
        [WebMethod]
        public void TWS_SetLocalAdminUser(string username, string domain, string password)
        {
            try
            {
                SelleNia.CContext.Controllers.Admin.SetLocalAdminUser(username, domain, password);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
        
        [WebMethod]
        public string TWS_GetConfigPath()
        {
            try
            {
                // A failure reading the configuration path is logged and turned into null.
                return SelleNia.CContext.ConfigPath;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod]
        public string TWS_GetAdminMenu()
        {
            try
            {
                // Reads adminmenu.json from the configuration folder, joining the path with the
                // platform's separator. A missing file or unreadable folder throws, and the method
                // returns null.
                return System.IO.File.ReadAllText(SelleNia.CContext.ConfigPath + Path.DirectorySeparatorChar + "adminmenu.json");
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod]
        public string TWS_GetVersion()
        {
            try
            {
                // Same file read as the admin menu, for version.json.
                return System.IO.File.ReadAllText(SelleNia.CContext.ConfigPath + Path.DirectorySeparatorChar + "version.json");
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod]
        public string[] TWS_GetHiddenItems(string guidDomain)
        {
            try
            {
                return SelleNia.CContext.Controllers.Admin.GetHiddenItems(guidDomain);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                // Failure gives an empty array, so callers treat an error the same as having no
                // hidden items.
                return new string[0];
            }
        }
        
        /// <summary>
        /// Not a web method. First throws when the GUID does not belong to a user contact, which
        /// ends in null without saving anything.
        /// </summary>
        public CContactsList TWS_CreateContactsList(string userGuid, CContactsList contactsList)
        {
            try
            {
                CContact user;
                user = SelleNia.CContext.Database.Queryable<CContact>().First(contact => contact.Guid == userGuid && contact.IsUser == true);
                return SelleNia.CContext.Controllers.ContactsLists.Save(user, contactsList);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        /// <summary>
        /// Adds several persons to one contacts list for a user, collecting the contacts the
        /// controller returns.
        /// </summary>
        public CContact[] TWS_AddPersonsInContactsList(string userGuid, string guidContactsList, string[] guidPersons)
        {
            try
            {
                List<CContact> addedContacts = new List<CContact>();
                CContact user;
                // The owning user is resolved once before the loop. If it is missing, First throws
                // and nothing is added.
                user = SelleNia.CContext.Database.Queryable<CContact>().First(contact => contact.Guid == userGuid && contact.IsUser == true);
                foreach (string guidPerson in guidPersons)
                {
                    CContact added = SelleNia.CContext.Controllers.ContactsLists.AddPerson(user, guidContactsList, guidPerson);
                    // Persons for which AddPerson returns null are skipped. Example: three GUIDs
                    // with one null result give a two-element array.
                    if (added != null)
                    {
                        addedContacts.Add(added);
                    }
                }
                return addedContacts.ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public int TWS_InitDefaultData(ETwsVariant variant)
        {
            try
            {
                // The variant is forwarded to InitDefaultData, and its integer is returned as the
                // status.
                return SelleNia.CContext.Controllers.Admin.InitDefaultData(variant);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return 0 - 10;
            }
        }
        
        /// <summary>
        /// Exists only to touch the session. It returns 0, or 0 - 10 if reading the "connected"
        /// flag throws.
        /// </summary>
        [WebMethod(EnableSession=true)]
        public int TWS_KeepSessionAlive()
        {
            try
            {
                SessionKeepAlive();
                return 0;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return 0 - 10;
            }
        }
        
        [WebMethod]
        public object TWS_GetDefaultObject(string typeName, string parameter, string guidDomain)
        {
            try
            {
                // The type name, parameter and domain are passed straight to the controller.
                // Callers get back a plain object, or null on failure.
                return SelleNia.CContext.Controllers.Admin.GetDefaultObject(typeName, parameter, guidDomain);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CMiniData[] TWS_GetMiniData(EGuidType type, string[] guids)
        {
            try
            {
                SessionKeepAlive();
                // Resolves mini data for the given GUIDs of one type.
                return SelleNia.CContext.Controllers.Admin.GetMiniData(type, guids);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CMiniData[] TWS_GetMiniDataByDomain(EGuidType[] guidTypes, string guidDomain)
        {
            try
            {
                SessionKeepAlive();
                return SelleNia.CContext.Controllers.Admin.GetMiniDataByDomain(guidTypes, guidDomain);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CMiniData[] TWS_GetDeviceUse(string deviceNumber, string guidDomain)
        {
            try
            {
                // Looks up what uses a device number in a domain, without a session call.
                return SelleNia.CContext.Controllers.Admin.GetDeviceUse(deviceNumber, guidDomain);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public CQuickConfigResult TWS_RunQuickConfig(string companyName, string domainName, string pbxType, string pbxIpAddress, int dialingPlanInternalLength, string dialingPlanLocalCountryPrefix, string dialingPlanExternalPrefix, string dialingPlanInternationalPrefix, string username, string encryptedPassword)
        {
            try
            {
                SessionKeepAlive();
                // The password arrives already encrypted and is forwarded as received, together
                // with the PBX and dialing-plan settings.
                return SelleNia.CContext.Controllers.Admin.RunQuickConfig(companyName, domainName, pbxType, pbxIpAddress, dialingPlanInternalLength, dialingPlanLocalCountryPrefix, dialingPlanExternalPrefix, dialingPlanInternationalPrefix, username, encryptedPassword);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        [WebMethod(EnableSession=true)]
        public string TWS_GenerateLicencesReport()
        {
            try
            {
                // Returns the licences report text, or null on failure.
                return SelleNia.CContext.Controllers.Authorizations.GenerateLicencesReport();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        /// <summary>
        /// Inverse of TWS_GetAuthorizedMiniDataBySomething: for one "who" it returns mini data for
        /// every target it is authorised on, limited to the requested target types and the domain.
        /// </summary>
        [WebMethod(EnableSession=true)]
        public CMiniData[] TWS_GetAuthorizedMiniDataBySomeone(EGuidType guidWhoType, string guidWho, EGuidType[] guidWhatTypes, string guidDomain)
        {
            try
            {
                List<CMiniData> miniData = new List<CMiniData>();
                CAuthorization[] authorizations;
                // A single query fetches all matching authorizations, which are then split by
                // target type in memory instead of querying once per type.
                authorizations = SelleNia.CContext.Database.Queryable<CAuthorization>().Where(auth => auth.GuidWhoType == guidWhoType && auth.GuidWho == guidWho && Enumerable.Contains(guidWhatTypes, auth.GuidWhatType) && auth.GuidWhoDomainGuid == guidDomain).ToArray();
                EGuidType[] whatTypes;
                whatTypes = guidWhatTypes;
                for (int index = 0; index < whatTypes.Length; index++)
                {
                    EGuidType guidWhatType;
                    guidWhatType = whatTypes[index];
                    // Example: guidWhatTypes [Group, Application] with authorizations on G1, G2
                    // and A1 gives one GetMiniData call for [G1, G2] and one for [A1], appended in
                    // the order of guidWhatTypes.
                    string[] guids = Enumerable.Where(authorizations, auth => auth.GuidWhatType == guidWhatType).Select(auth => auth.GuidWhat).ToArray();
                    CMiniData[] data = SelleNia.CContext.Controllers.Admin.GetMiniData(guidWhatType, guids);
                    miniData.AddRange(data);
                }
                return miniData.ToArray();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        /// <summary>
        /// Returns one page of a domain's users, optionally narrowed by a free-text search and
        /// sorted by a comma-separated list of CContact property paths. sortBy must be non-null,
        /// and each path must name existing properties, or the call returns null.
        /// </summary>
        [WebMethod(EnableSession=true)]
        public CSearchResult TWS_GetUsers(string domainGuid, int page, int count, string sortBy, string sortDirection, string search)
        {
            try
            {
                CSearchResult searchResult;
                searchResult = new CSearchResult();
                // This total counts all users in the domain. When a search is given, the whole
                // searchResult is replaced below, so Count then comes from SearchUsersForAdmin.
                searchResult.Count = SelleNia.CContext.Database.Queryable<CContact>().Count(c => c.DomainGuid == domainGuid && c.IsUser == true);
                IQueryable<CContact> query;
                query = SelleNia.CContext.Database.Queryable<CContact>().Where(c => c.DomainGuid == domainGuid && c.IsUser == true);
                if (!string.IsNullOrWhiteSpace(search))
                {
                    // The search runs through the Contacts controller, and only the GUIDs it
                    // returns are used to filter the query.
                    searchResult = SelleNia.CContext.Controllers.Contacts.SearchUsersForAdmin(domainGuid, search);
                    // With no result GUIDs, the controller's own result is returned as is,
                    // skipping sorting and paging.
                    if (searchResult.ResultsGuids == null)
                    {
                        return searchResult;
                    }
                    // The lambda captures the new searchResult object, and the query is translated
                    // only when ToArray runs below.
                    query = query.Where(c => Enumerable.Contains(searchResult.ResultsGuids, c.Guid));
                }
                ParameterExpression parameter;
                parameter = Expression.Parameter(typeof(CContact));
                bool firstOrdering;
                firstOrdering = false;
                string[] sortFields;
                // Example: "Lastname,UserInfos.Username" splits into two sort fields. Fields are
                // applied in the order given.
                sortFields = sortBy.Split(new char[] { ',' });
                // Enabled users come first in every result. Because the query is already ordered,
                // each sort field below is added with ThenBy or ThenByDescending as a secondary
                // key.
                query = (query.OrderByDescending(c => c.UserInfos.Enabled));
                foreach (string sortField in sortFields)
                {
                    string[] propertyPath = sortField.Split(new char[] { '.' });
                    MemberExpression propertyExpression;
                    // Each dotted segment becomes a nested member access. "UserInfos.Username"
                    // builds c.UserInfos.Username. An unknown name makes Expression.Property or
                    // GetProperty fail, and the method returns null.
                    propertyExpression = Expression.Property(parameter, propertyPath[0]);
                    PropertyInfo propertyInfo;
                    propertyInfo = typeof(CContact).GetProperty(propertyPath[0]);
                    for (int index = 1; index < propertyPath.Length; index++)
                    {
                        propertyInfo = propertyInfo.PropertyType.GetProperty(propertyPath[index]);
                        propertyExpression = Expression.Property(propertyExpression, propertyInfo);
                    }
                    Expression<Func<CContact, object>> keySelector;
                    // The property is boxed to object so that one key-selector type covers string,
                    // bool and numeric properties.
                    keySelector = Expression.Lambda<Func<CContact, object>>(Expression.Convert(propertyExpression, typeof(object)), parameter);
                    // Only "desc", in any letter case, sorts descending. Anything else, including
                    // null, sorts ascending. The chosen direction applies to all fields.
                    if (string.IsNullOrWhiteSpace(sortDirection) == false && sortDirection.ToLower() == "desc")
                    {
                        if (firstOrdering)
                        {
                            query = query.OrderByDescending(keySelector);
                        }
                        else 
                        {
                            // firstOrdering is false throughout, so this ThenBy branch is the one
                            // taken, and the cast holds because OrderByDescending on Enabled
                            // produced an IOrderedQueryable.
                            query = ((IOrderedQueryable<CContact>)query).ThenByDescending(keySelector);
                        }
                    }
                    else 
                    {
                        if (firstOrdering)
                        {
                            query = query.OrderBy(keySelector);
                        }
                        else 
                        {
                            query = ((IOrderedQueryable<CContact>)query).ThenBy(keySelector);
                        }
                    }
                    firstOrdering = false;
                }
                int skip;
                // Pages are 1-based: page 1 skips 0. Page 3 with count 20 skips 40 and takes 20.
                // Page 0 or a negative page is treated as page 1.
                skip = (page <= 0 ? 0 : ((page - 1)) * count);
                query = query.Skip(skip).Take(count);
                searchResult.Results = query.ToArray();
                // An empty page, including one past the last result, reports Count 0 even though
                // earlier pages held users.
                if (searchResult.Results.Length == 0)
                {
                    searchResult.Count = 0;
                }
                return searchResult;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        /// <summary>
        /// Same search, sort and paging flow as TWS_GetUsers, additionally limited to users whose
        /// first device uses the given PBX link.
        /// </summary>
        [WebMethod(EnableSession=true)]
        public CSearchResult TWS_GetUsersByPbxLink(string domainGuid, string pbxLinkGuid, int page, int count, string sortBy, string sortDirection, string search)
        {
            try
            {
                CSearchResult searchResult;
                searchResult = new CSearchResult();
                // The total applies the same first-device PBX link filter as the query, so it
                // counts only users on this link.
                searchResult.Count = SelleNia.CContext.Database.Queryable<CContact>().Count(c => c.DomainGuid == domainGuid && c.IsUser == true && c.Devices[0].PbxLinkGuid == pbxLinkGuid);
                IQueryable<CContact> query;
                query = SelleNia.CContext.Database.Queryable<CContact>().Where(c => c.DomainGuid == domainGuid && c.IsUser == true && c.Devices[0].PbxLinkGuid == pbxLinkGuid);
                if (!string.IsNullOrWhiteSpace(search))
                {
                    searchResult = SelleNia.CContext.Controllers.Contacts.SearchUsersForAdmin(domainGuid, search);
                    if (searchResult.ResultsGuids == null)
                    {
                        return searchResult;
                    }
                    query = query.Where(c => Enumerable.Contains(searchResult.ResultsGuids, c.Guid));
                }
                ParameterExpression parameter;
                parameter = Expression.Parameter(typeof(CContact));
                bool firstOrdering;
                firstOrdering = false;
                string[] sortFields;
                sortFields = sortBy.Split(new char[] { ',' });
                query = (query.OrderByDescending(c => c.UserInfos.Enabled));
                foreach (string sortField in sortFields)
                {
                    string[] propertyPath = sortField.Split(new char[] { '.' });
                    MemberExpression propertyExpression;
                    propertyExpression = Expression.Property(parameter, propertyPath[0]);
                    PropertyInfo propertyInfo;
                    propertyInfo = typeof(CContact).GetProperty(propertyPath[0]);
                    for (int index = 1; index < propertyPath.Length; index++)
                    {
                        propertyInfo = propertyInfo.PropertyType.GetProperty(propertyPath[index]);
                        propertyExpression = Expression.Property(propertyExpression, propertyInfo);
                    }
                    Expression<Func<CContact, object>> keySelector;
                    keySelector = Expression.Lambda<Func<CContact, object>>(Expression.Convert(propertyExpression, typeof(object)), parameter);
                    if (string.IsNullOrWhiteSpace(sortDirection) == false && sortDirection.ToLower() == "desc")
                    {
                        if (firstOrdering)
                        {
                            query = query.OrderByDescending(keySelector);
                        }
                        else 
                        {
                            query = ((IOrderedQueryable<CContact>)query).ThenByDescending(keySelector);
                        }
                    }
                    else 
                    {
                        if (firstOrdering)
                        {
                            query = query.OrderBy(keySelector);
                        }
                        else 
                        {
                            query = ((IOrderedQueryable<CContact>)query).ThenBy(keySelector);
                        }
                    }
                    firstOrdering = false;
                }
                int skip;
                skip = (page <= 0 ? 0 : ((page - 1)) * count);
                query = query.Skip(skip).Take(count);
                searchResult.Results = query.ToArray();
                if (searchResult.Results.Length == 0)
                {
                    searchResult.Count = 0;
                }
                return searchResult;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        /// <summary>
        /// Not a web method. It pages users whose first device belongs to any PBX link of the given
        /// PBX type in the domain, otherwise following TWS_GetUsers.
        /// </summary>
        public CSearchResult TWS_GetUsersByPbxType(string domainGuid, EPbxType pbxType, int page, int count, string sortBy, string sortDirection, string search)
        {
            try
            {
                CSearchResult searchResult;
                searchResult = new CSearchResult();
                IEnumerable<string> pbxLinkGuids;
                // The link GUIDs come from the controller's array and are filtered in memory. The
                // sequence is lazy and is enumerated again by Any and by the queries below.
                pbxLinkGuids = SelleNia.CContext.Controllers.Admin.GetPbxLinksByDomain(domainGuid).Where(link => link.PbxType == pbxType).Select(link => link.Guid);
                // When the domain has no link of this type, an empty result with Count 0 comes
                // back without querying contacts.
                if (Enumerable.Any(pbxLinkGuids) == false)
                {
                    searchResult.Count = 0;
                    searchResult.Results = new CContact[0];
                    return searchResult;
                }
                // Example: links L1 and L2 of the type give a count of users whose first device's
                // PbxLinkGuid is L1 or L2.
                searchResult.Count = SelleNia.CContext.Database.Queryable<CContact>().Count(c => c.DomainGuid == domainGuid && c.IsUser == true && Enumerable.Contains(pbxLinkGuids, c.Devices[0].PbxLinkGuid));
                IQueryable<CContact> query;
                query = SelleNia.CContext.Database.Queryable<CContact>().Where(c => c.DomainGuid == domainGuid && c.IsUser == true && Enumerable.Contains(pbxLinkGuids, c.Devices[0].PbxLinkGuid));
                if (!string.IsNullOrWhiteSpace(search))
                {
                    searchResult = SelleNia.CContext.Controllers.Contacts.SearchUsersForAdmin(domainGuid, search);
                    if (searchResult.ResultsGuids == null)
                    {
                        return searchResult;
                    }
                    query = query.Where(c => Enumerable.Contains(searchResult.ResultsGuids, c.Guid));
                }
                ParameterExpression parameter;
                parameter = Expression.Parameter(typeof(CContact));
                bool firstOrdering;
                firstOrdering = false;
                string[] sortFields;
                sortFields = sortBy.Split(new char[] { ',' });
                query = (query.OrderByDescending(c => c.UserInfos.Enabled));
                foreach (string sortField in sortFields)
                {
                    string[] propertyPath = sortField.Split(new char[] { '.' });
                    MemberExpression propertyExpression;
                    propertyExpression = Expression.Property(parameter, propertyPath[0]);
                    PropertyInfo propertyInfo;
                    propertyInfo = typeof(CContact).GetProperty(propertyPath[0]);
                    for (int index = 1; index < propertyPath.Length; index++)
                    {
                        propertyInfo = propertyInfo.PropertyType.GetProperty(propertyPath[index]);
                        propertyExpression = Expression.Property(propertyExpression, propertyInfo);
                    }
                    Expression<Func<CContact, object>> keySelector;
                    keySelector = Expression.Lambda<Func<CContact, object>>(Expression.Convert(propertyExpression, typeof(object)), parameter);
                    if (string.IsNullOrWhiteSpace(sortDirection) == false && sortDirection.ToLower() == "desc")
                    {
                        if (firstOrdering)
                        {
                            query = query.OrderByDescending(keySelector);
                        }
                        else 
                        {
                            query = ((IOrderedQueryable<CContact>)query).ThenByDescending(keySelector);
                        }
                    }
                    else 
                    {
                        if (firstOrdering)
                        {
                            query = query.OrderBy(keySelector);
                        }
                        else 
                        {
                            query = ((IOrderedQueryable<CContact>)query).ThenBy(keySelector);
                        }
                    }
                    firstOrdering = false;
                }
                int skip;
                skip = (page <= 0 ? 0 : ((page - 1)) * count);
                query = query.Skip(skip).Take(count);
                searchResult.Results = query.ToArray();
                if (searchResult.Results.Length == 0)
                {
                    searchResult.Count = 0;
                }
                return searchResult;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        /// <summary>
        /// Pages a domain's users ordered by username, with a search that also matches on
        /// PersonGuid. It uses no caller-chosen sort.
        /// </summary>
        [WebMethod(EnableSession=true)]
        public CSearchResult TWS_GetUsersForAdmin(string domainGuid, int page, int count, string search)
        {
            try
            {
                CSearchResult searchResult;
                searchResult = new CSearchResult();
                searchResult.Count = SelleNia.CContext.Database.Queryable<CContact>().Count(c => c.DomainGuid == domainGuid && c.IsUser == true);
                IQueryable<CContact> query;
                query = SelleNia.CContext.Database.Queryable<CContact>().Where(c => c.DomainGuid == domainGuid && c.IsUser == true);
                if (!string.IsNullOrWhiteSpace(search))
                {
                    searchResult = SelleNia.CContext.Controllers.Contacts.SearchUsersForAdmin(domainGuid, search);
                    if (searchResult.ResultsGuids == null)
                    {
                        return searchResult;
                    }
                    // A contact matches when either its own Guid or its PersonGuid is among the
                    // search result GUIDs.
                    query = query.Where(c => (Enumerable.Contains(searchResult.ResultsGuids, c.Guid) || Enumerable.Contains(searchResult.ResultsGuids, c.PersonGuid)));
                }
                // A requested page size of exactly 200 is replaced by the "maxresults" parameter,
                // which defaults to 500. Example: page 2 with count 200 and no override skips 500
                // and takes 500.
                if (count == 200)
                {
                    count = SelleNia.CContext.Controllers.Parameters.GetValue<int>("maxresults", 500, null, null);
                }
                // Sorting by username gives a stable order for Skip/Take, so the same page number
                // returns the same slice between calls.
                query = query.OrderBy(c => c.UserInfos.Username);
                int skip;
                skip = (page <= 0 ? 0 : ((page - 1)) * count);
                query = query.Skip(skip).Take(count);
                searchResult.Results = query.ToArray();
                if (searchResult.Results.Length == 0)
                {
                    searchResult.Count = 0;
                }
                return searchResult;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
        
        /// <summary>
        /// Wraps the lookup in a CResult. A missing user, another domain or a non-user contact
        /// makes First throw, so ErrorMessage is set and Result stays at its default.
        /// </summary>
        [WebMethod(EnableSession=true)]
        public CResult<CContact> TWS_GetUser(string domainGuid, string userGuid)
        {
            CResult<CContact> result;
            result = new CResult<CContact>();
            try
            {
                result.Result = SelleNia.CContext.Database.Queryable<CContact>().First(p1 => p1.Guid == userGuid && p1.DomainGuid == domainGuid && p1.IsUser == true);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }
        
        [WebMethod(EnableSession=true)]
        public CResult<bool> TWS_CheckUniqueUsername(string userGuid, string username)
        {
            CResult<bool> result;
            result = new CResult<bool>();
            try
            {
                int matches;
                // Only the input is trimmed and lowercased; the stored Username is compared as
                // stored. Excluding userGuid lets a user keep its own name. Example: " Bob " is
                // compared as "bob", and no other match sets Result true. A null username throws,
                // and its message goes into ErrorMessage.
                matches = SelleNia.CContext.Database.Queryable<CContact>().Count(c => c.Guid != userGuid && c.UserInfos.Username == username.Trim().ToLower());
                result.Result = matches == 0;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }
        
        /// <summary>
        /// Result is true when no other contact in the domain has this number on its first device.
        /// </summary>
        [WebMethod(EnableSession=true)]
        public CResult<bool> TWS_CheckUniqueDeviceNumber(string userGuid, string domainGuid, string number)
        {
            CResult<bool> result;
            result = new CResult<bool>();
            try
            {
                IQueryable<CContact> contacts;
                // Filters in the database on domain, excluded user and non-null Devices. The
                // device-number comparison then runs in memory over every contact returned.
                contacts = SelleNia.CContext.Database.Queryable<CContact>().Where(c => c.Guid != userGuid && c.Devices != null && c.DomainGuid == domainGuid);
                int duplicates;
                duplicates = 0;
                foreach (CContact contact in contacts)
                {
                    // Only Devices[0] is compared, with exact, case-sensitive string equality. The
                    // Count check avoids indexing an empty list.
                    if (contact.Devices.Count > 0 && contact.Devices[0].Number == number)
                    {
                        duplicates = duplicates + 1;
                    }
                }
                result.Result = duplicates == 0;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }
        
        [WebMethod(EnableSession=true)]
        public CMiniParameter TWS_GetMiniParameter(string parameterName, string userGuid, string domainGuid)
        {
            // No try/catch here, so an exception from the controller reaches the ASMX caller as a
            // SOAP fault instead of a logged null.
            return SelleNia.CContext.Controllers.Parameters.GetParameter(parameterName, userGuid, domainGuid);
        }
        
        [WebMethod(EnableSession=true)]
        public string TWS_GetParameterValue(string parameterName, string defaultValue, string guidUserOrDomain, string appShortName)
        {
            // Forwards the default value and the user-or-domain and application keys unchanged.
            // Exceptions likewise propagate uncaught.
            return SelleNia.CContext.Controllers.Parameters.GetValue(parameterName, defaultValue, guidUserOrDomain, appShortName);
        }
        
        [WebMethod(EnableSession=true)]
        public CResult TWS_SetMiniParameter(string userGuid, CMiniParameter miniParameter)
        {
            CResult result;
            result = new CResult();
            // The CResult is created before the call and nothing from SetParameter is copied into
            // it. An exception propagates instead of being recorded.
            SelleNia.CContext.Controllers.Parameters.SetParameter(userGuid, miniParameter);
            return result;
        }
        
        [WebMethod(EnableSession=true)]
        public CResult<CParameter[]> TWS_AllParameters()
        {
            CResult<CParameter[]> result;
            result = new CResult<CParameter[]>();
            try
            {
                // On an exception the error is logged, but ErrorMessage is not set. The caller
                // gets the CResult with Result at its default.
                result.Result = SelleNia.CContext.Controllers.Parameters.GetAll();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return result;
        }
    }
}
