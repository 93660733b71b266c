/*
 * Declares the administration operations a controller must provide over admin users, companies,
 * domains, groups, devices, directories, applications, bots groups, queues, scripts, servers,
 * links, callback and intercom groups, email settings and Windows services. Most entities follow
 * one pattern: a lookup by domain (or by company) returning an array, a Save taking one object and
 * returning a CResult of that type, and a Delete taking an array of guid strings and returning a
 * plain CResult. The domain guid scopes most lookups. IAdminService in this namespace exposes
 * parallel TWS_-prefixed operations, but there most saves return the bare object and most deletes
 * return an int.
 */
using System;
using System.Collections.Generic;
using TWS_Constants;
using TWS_Database;

namespace TWS_Interfaces
{
    /// <summary>
    /// Administration of the installation: companies, domains, groups, devices, directories,
    /// applications, PBX links, servers and Windows services.
    /// </summary>
    public interface IAdminController
    {
        /// <summary>
        /// Returns a CResult rather than a bare user, so a failed check is carried by the result
        /// object instead of by a null.
        /// </summary>
        CResult<CAdminUser> CheckAdminUser(string username, string password);
        CAdminUser[] GetAllAdminUsers();
        CResult<CAdminUser> SaveAdminUser(CAdminUser adminUser);
        CResult DeleteAdminUsers(string[] guidsAdminUsers);
        /// <summary>
        /// Returns nothing, unlike the CResult methods around it, so a caller cannot learn from
        /// this call whether the account was stored.
        /// </summary>
        void SetLocalAdminUser(string username, string domain, string password);

        CCompany[] GetCompanies();
        CResult<CCompany> GetCompanyByGuid(string guidCompany);
        CResult<CCompany> SaveCompany(CCompany company);
        CResult DeleteCompanies(string[] guidsCompanies);

        CDomain[] GetDomainsByCompany(string guidCompany);
        CResult<CDomain> SaveDomain(CDomain domain);
        /// <summary>
        /// Overload that also takes the four dialing-plan settings, the same values RunQuickConfig
        /// receives; the one-argument SaveDomain carries none of them.
        /// </summary>
        CResult<CDomain> SaveDomain(CDomain domain, int dialingPlanInternalLength, string dialingPlanLocalCountryPrefix, string dialingPlanExternalPrefix, string dialingPlanInternationalPrefix);
        CResult DeleteDomains(string[] guidsDomains);

        CGroup[] GetGroupsByDomain(string guidDomain);
        CResult<CGroup> SaveGroup(CGroup group);
        CResult DeleteGroups(string[] guidsGroups);
        string[] GetGroupsGuidsByUser(string guidUser);
        string[] GetUsersGuidsByGroup(string guidGroup);
        /// <summary>
        /// Membership is edited from both sides: AddUsersToGroup puts many users in one group,
        /// AddUserToGroups puts one user in many groups, and the two Remove methods below mirror
        /// them. GetGroupsGuidsByUser and GetUsersGuidsByGroup read the same relation in either
        /// direction.
        /// </summary>
        CResult AddUsersToGroup(string[] guidsUsers, string guidGroup);
        CResult AddUserToGroups(string guidUser, string[] guidsGroups);
        CResult RemoveUsersFromGroup(string[] guidsUsers, string guidGroup);
        CResult RemoveUserFromGroups(string guidUser, string[] guidsGroups);

        CDevice[] GetDevicesByDomain(string guidDomain);
        CDevice GetDeviceByNumber(string deviceNumber, string guidDomain);
        /// <summary>
        /// Overload that adds an EGuidType for the device's parent to the number and domain used
        /// for the lookup; both overloads return the CDevice directly, with no CResult.
        /// </summary>
        CDevice GetDeviceByNumber(string deviceNumber, string guidDomain, EGuidType deviceParent);
        /// <summary>
        /// Looks up by number and domain rather than by device guid, and returns lightweight
        /// CMiniData entries instead of full objects.
        /// </summary>
        CMiniData[] GetDeviceUse(string deviceNumber, string guidDomain);
        CResult<CDevice> SaveDevice(CDevice device);

        CDirectory[] GetDirectoriesByDomain(string guidDomain);
        CDirectory[] GetUserImportsByDomain(string guidDomain);
        CDirectory GetDirectoryByGuid(string guidDirectory);
        CResult<CDirectory> SaveDirectory(CDirectory directory);
        /// <summary>
        /// The source arrives as raw bytes plus an extension string, so the extension is the only
        /// format hint that travels with the data.
        /// </summary>
        CResult<CDirectory> SaveDirectoryWithSource(CDirectory directory, byte[] dataFile, string fileExtension);
        CResult DeleteDirectories(string[] guidsDirectories);
        CResult<bool> GetGoogleAppsFile(string guidDirectory, string domainGuid);

        CApplication[] GetAllApplications();
        CApplication GetApplicationByShortName(string applicationShortName);
        CResult<CApplication> SaveApplication(CApplication application);
        CResult DeleteApplications(string[] guidsApplications);

        CBotsGroup GetBotsGroupByApplicationShortName(string applicationShortName, string guidDomain);
        CResult<CBotsGroup> SaveBotsGroup(CBotsGroup botsGroup);
        CResult DeleteBotsGroups(string[] guidsBotsGroups);

        CPhoneQueue[] GetPhoneQueuesByDomain(string guidDomain);
        CResult<CPhoneQueue> SavePhoneQueue(CPhoneQueue phoneQueue);
        CResult DeletePhoneQueues(string[] guidsPhoneQueues);

        CScript[] GetScriptsByDomain(string guidDomain);
        CResult<CScript> SaveScript(CScript script);
        CResult DeleteScripts(string[] guidsScripts);

        CCollaborationServer[] GetCollaborationServersByDomain(string guidDomain);
        CCollaborationServer GetCollaborationServerByGuid(string guidCollaborationServer);
        CResult<CCollaborationServer> SaveCollaborationServer(CCollaborationServer collaborationServer);
        CResult DeleteCollaborationServers(string[] guidsCollaborationServers);

        CIntercomGroup[] GetIntercomGroupsByDomain(string guidDomain);
        CResult<CIntercomGroup> SaveIntercomGroup(CIntercomGroup intercomGroup);
        CResult DeleteIntercomGroups(string[] guidsIntercomGroups);

        CMailServer[] GetMailServersByDomain(string guidDomain);
        CResult<CMailServer> SaveMailServer(CMailServer mailServer);
        CResult DeleteMailServers(string[] guidsMailServers);

        CSmsProvider[] GetSmsProvidersByDomain(string guidDomain);
        CResult<CSmsProvider> SaveSmsProvider(CSmsProvider smsProvider);
        CResult DeleteSmsProviders(string[] guidsSmsProviders);

        CPbxLink[] GetPbxLinksByDomain(string guidDomain);
        /// <summary>
        /// Takes the same domain scope as GetPbxLinksByDomain plus one EProtocol value to filter
        /// on.
        /// </summary>
        CPbxLink[] GetPbxLinksByProtocol(string guidDomain, EProtocol protocol);
        CResult<CPbxLink> SavePbxLink(CPbxLink pbxLink);
        CResult DeletePbxLinks(string[] guidsPbxLinks);
        CResult<string[]> GetUsernamesUsedPbxLink(string guidPbxLink);

        CTelenorLink[] GetTelenorLinksByDomain(string guidDomain);
        CResult<CTelenorLink> SaveTelenorLink(CTelenorLink telenorLink);
        CResult DeleteTelenorLinks(string[] guidsTelenorLinks);

        CCallbackGroup[] GetCallbackGroupsByDomain(string guidDomain);
        CResult<CCallbackGroup> SaveCallbackGroup(CCallbackGroup callbackGroup);
        CResult DeleteCallbackGroups(string[] guidsCallbackGroups);

        CDirectoryServerA5000[] GetDirectoryServersA5000ByDomain(string guidDomain);
        CResult<CDirectoryServerA5000> SaveDirectoryServerA5000(CDirectoryServerA5000 directoryServerA5000);
        CResult DeleteDirectoryServersA5000(string[] guidsDirectoryServersA5000);

        CDirectoryServerIntelligate[] GetDirectoryServersIntelligateByDomain(string guidDomain);
        CResult<CDirectoryServerIntelligate> SaveDirectoryServerIntelligate(CDirectoryServerIntelligate directoryServerIntelligate);
        CResult DeleteDirectoryServersIntelligate(string[] guidsDirectoryServersIntelligate);

        CRccConnection[] GetRccConnectionsByDomain(string guidDomain);
        CResult<CRccConnection> SaveRccConnection(CRccConnection rccConnection);
        CResult DeleteRccConnections(string[] guidsRccConnections);

        CEmailConfiguration GetEmailConfigurationByApplicationShortName(string applicationShortName, string guidDomain);
        CResult<CEmailConfiguration> SaveEmailConfiguration(CEmailConfiguration emailConfiguration);
        CResult DeleteEmailConfigurations(string[] guidsEmailConfigurations);

        /// <summary>
        /// One EGuidType applies to every guid in the array, so guids of different kinds need
        /// separate calls; GetMiniDataByDomain takes several types for one domain instead.
        /// </summary>
        CMiniData[] GetMiniData(EGuidType type, string[] guids);
        CMiniData[] GetMiniDataByDomain(EGuidType[] guidTypes, string guidDomain);
        string[] GetHiddenItems(string guidDomain);
        /// <summary>
        /// Returns a plain object selected by a type name string, so the caller must cast it to the
        /// type it named.
        /// </summary>
        object GetDefaultObject(string typeName, string parameter, string guidDomain);

        CConfigStandalone GetConfigStandalone();
        CResult<CConfigStandalone> SaveConfigStandalone(CConfigStandalone config);
        /// <summary>
        /// Takes the whole first-time setup in one call; the PBX type is passed as a string here,
        /// whereas user lookups in IAdminService use the EPbxType enum.
        /// </summary>
        CQuickConfigResult RunQuickConfig(string companyName, string domainName, string pbxType, string pbxIpAddress, int dialingPlanInternalLength, string dialingPlanLocalCountryPrefix, string dialingPlanExternalPrefix, string dialingPlanInternationalPrefix, string username, string encryptedPassword);
        /// <summary>
        /// Returns a bare int code rather than a CResult, like StartService and StopService below,
        /// so callers must check it by value.
        /// </summary>
        int InitDefaultData(ETwsVariant variant);

        /// <summary>
        /// Services are addressed by the name string passed to StartService and StopService, not by
        /// a guid like the other entities.
        /// </summary>
        CTwsService[] GetServicesStatus();
        int StartService(string serviceName);
        int StopService(string serviceName);
    }
}
