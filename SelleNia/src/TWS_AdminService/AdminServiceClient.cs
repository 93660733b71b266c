using System;
using System.Web;
using System.ServiceModel;
using System.Diagnostics;
using System.Configuration;
using System.IO;

using Telvirex.TWS.GenericClass;
using TWS_Database;
using TWS_Interfaces;
using TWS_Constants;
using TWS_Logger;

namespace TWS_AdminService
{
    [DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class AdminServiceClient : ClientBase<IAdminService>, IAdminService
    {
        #region constructors

        public AdminServiceClient()
        {
        }

        public AdminServiceClient(string endpointConfigurationName) :
            base(endpointConfigurationName)
        {
        }

        public AdminServiceClient(string endpointConfigurationName, string remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
        {
        }

        public AdminServiceClient(string endpointConfigurationName, EndpointAddress remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
        {
        }

        public AdminServiceClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) :
            base(binding, remoteAddress)
        {
        }

        #endregion

        #region devices

        /// <summary>
        /// Récupère les devices associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de devices</returns>
        public CDevice[] TWS_GetDevicesByDomain(string guidDomain)
        {
            return Channel.TWS_GetDevicesByDomain(guidDomain);
        }

        /// <summary>
        /// Récupère les devices associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de devices</returns>
        public System.Threading.Tasks.Task<CDevice[]> TWS_GetDevicesByDomainAsync(string guidDomain)
        {
            return Channel.TWS_GetDevicesByDomainAsync(guidDomain);
        }

        /// <summary>
        /// Sauvegarde un device
        /// </summary>
        /// <param name="device">Device à sauvegarder</param>
        /// <returns>Résultat contenant le device sauvegardé</returns>
        public CResult<CDevice> TWS_SaveDevice(TWS_Database.CDevice device)
        {
            return Channel.TWS_SaveDevice(device);
        }

        /// <summary>
        /// Sauvegarde un device
        /// </summary>
        /// <param name="device">Device à sauvegarder</param>
        /// <returns>Résultat contenant le device sauvegardé</returns>
        public System.Threading.Tasks.Task<CResult<CDevice>> TWS_SaveDeviceAsync(TWS_Database.CDevice device)
        {
            return Channel.TWS_SaveDeviceAsync(device);
        }

        #endregion

        #region licences

        public string TWS_GenerateLicencesReport()
        {
            return Channel.TWS_GenerateLicencesReport();
        }

        public System.Threading.Tasks.Task<string> TWS_GenerateLicencesReportAsync()
        {
            return Channel.TWS_GenerateLicencesReportAsync();
        }

        #endregion

        #region searchs

        /// <summary>
        /// Recherche les données miniminales autorisées
        /// </summary>
        /// <param name="guidWhoType">Type de l'utilisateur qui cherche</param>
        /// <param name="guidWho">Identifiant de l'utilisateur qui cherche</param>
        /// <param name="guidWhatTypes">Types des objets à rechercher</param>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Tableau d'objets mini</returns>
        public CMiniData[] TWS_GetAuthorizedMiniDataBySomeone(EGuidType guidWhoType, string guidWho, EGuidType[] guidWhatTypes, string guidDomain)
        {
            return Channel.TWS_GetAuthorizedMiniDataBySomeone(guidWhoType, guidWho, guidWhatTypes, guidDomain);
        }

        /// <summary>
        /// Recherche les données miniminales autorisées
        /// </summary>
        /// <param name="guidWhoType">Type de l'utilisateur qui cherche</param>
        /// <param name="guidWho">Identifiant de l'utilisateur qui cherche</param>
        /// <param name="guidWhatTypes">Types des objets à rechercher</param>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Tableau d'objets mini</returns>
        public System.Threading.Tasks.Task<CMiniData[]> TWS_GetAuthorizedMiniDataBySomeoneAsync(EGuidType guidWhoType, string guidWho, EGuidType[] guidWhatTypes, string guidDomain)
        {
            return Channel.TWS_GetAuthorizedMiniDataBySomeoneAsync(guidWhoType, guidWho, guidWhatTypes, guidDomain);
        } 

        #endregion

        #region users

        /// <summary>
        /// Récupère les utilisateurs d'un domaine
        /// </summary>
        /// <param name="domainGuid">Identifiant du domaine</param>
        /// <param name="page">Numéro de page</param>
        /// <param name="count">Nombre de résultats par page</param>
        /// <param name="sortBy">Champ pour le tri</param>
        /// <param name="sortDirection">Sens du tri</param>
        /// <param name="search">Champ de recherche</param>
        /// <returns>Résultat de recherche</returns>
        public CSearchResult TWS_GetUsers(string domainGuid, int page, int count, string sortBy, string sortDirection, string search)
        {
            return Channel.TWS_GetUsers(domainGuid, page, count, sortBy, sortDirection, search);
        }

        /// <summary>
        /// Récupère les utilisateurs d'un domaine
        /// </summary>
        /// <param name="domainGuid">Identifiant du domaine</param>
        /// <param name="page">Numéro de page</param>
        /// <param name="count">Nombre de résultats par page</param>
        /// <param name="sortBy">Champ pour le tri</param>
        /// <param name="sortDirection">Sens du tri</param>
        /// <param name="search">Champ de recherche</param>
        /// <returns>Résultat de recherche</returns>
        public System.Threading.Tasks.Task<CSearchResult> TWS_GetUsersAsync(string domainGuid, int page, int count, string sortBy, string sortDirection, string search)
        {
            return Channel.TWS_GetUsersAsync(domainGuid, page, count, sortBy, sortDirection, search);
        }

        /// <summary>
        /// Récupère les utilisateurs d'un domaine associés à un serveur de communication
        /// </summary>
        /// <param name="domainGuid">Identifiant du domaine</param>
        /// <param name="pbxLinkGuid">Identifiant du serveur de communication</param>
        /// <param name="page">Numéro de page</param>
        /// <param name="count">Nombre de résultats par page</param>
        /// <param name="sortBy">Champ de tri</param>
        /// <param name="sortDirection">Sens du tri</param>
        /// <param name="search">Champ de recherche</param>
        /// <returns>Résultat de recherche</returns>
        public CSearchResult TWS_GetUsersByPbxLink(string domainGuid, string pbxLinkGuid, int page, int count, string sortBy, string sortDirection, string search)
        {
            return Channel.TWS_GetUsersByPbxLink(domainGuid, pbxLinkGuid, page, count, sortBy, sortDirection, search);
        }

        /// <summary>
        /// Récupère les utilisateurs d'un domaine associés à un serveur de communication
        /// </summary>
        /// <param name="domainGuid">Identifiant du domaine</param>
        /// <param name="pbxLinkGuid">Identifiant du serveur de communication</param>
        /// <param name="page">Numéro de page</param>
        /// <param name="count">Nombre de résultats par page</param>
        /// <param name="sortBy">Champ de tri</param>
        /// <param name="sortDirection">Sens du tri</param>
        /// <param name="search">Champ de recherche</param>
        /// <returns>Résultat de recherche</returns>
        public System.Threading.Tasks.Task<CSearchResult> TWS_GetUsersByPbxLinkAsync(string domainGuid, string pbxLinkGuid, int page, int count, string sortBy, string sortDirection, string search)
        {
            return Channel.TWS_GetUsersByPbxLinkAsync(domainGuid, pbxLinkGuid, page, count, sortBy, sortDirection, search);
        }

        /// <summary>
        /// Récupère les utilisateurs d'un domaine associés à un type de serveur de communication
        /// </summary>
        /// <param name="domainGuid">Identifiant du domaine</param>
        /// <param name="pbxType">Type de serveur de communication</param>
        /// <param name="page">Numéro de page</param>
        /// <param name="count">Nombre de résultats par page</param>
        /// <param name="sortBy">Champ de tri</param>
        /// <param name="sortDirection">Sens du tri</param>
        /// <param name="search">Champ de recherche</param>
        /// <returns>Résultat de recherche</returns>
        public CSearchResult TWS_GetUsersByPbxType(string domainGuid, EPbxType pbxType, int page, int count, string sortBy, string sortDirection, string search)
        {
            return Channel.TWS_GetUsersByPbxType(domainGuid, pbxType, page, count, sortBy, sortDirection, search);
        }

        /// <summary>
        /// Récupère les utilisateurs d'un domaine associés à un type de serveur de communication
        /// </summary>
        /// <param name="domainGuid">Identifiant du domaine</param>
        /// <param name="pbxType">Type de serveur de communication</param>
        /// <param name="page">Numéro de page</param>
        /// <param name="count">Nombre de résultats par page</param>
        /// <param name="sortBy">Champ de tri</param>
        /// <param name="sortDirection">Sens du tri</param>
        /// <param name="search">Champ de recherche</param>
        /// <returns>Résultat de recherche</returns>
        public System.Threading.Tasks.Task<CSearchResult> TWS_GetUsersByPbxTypeAsync(string domainGuid, EPbxType pbxType, int page, int count, string sortBy, string sortDirection, string search)
        {
            return Channel.TWS_GetUsersByPbxTypeAsync(domainGuid, pbxType, page, count, sortBy, sortDirection, search);
        }

        /// <summary>
        /// Récupère les utilisateurs d'un domaine pour l'administration
        /// </summary>
        /// <param name="domainGuid">Identifiant du domaine</param>
        /// <param name="page">Numéro de page</param>
        /// <param name="count">Nombre de résultats par page</param>
        /// <param name="search">Champ de recherche</param>
        /// <returns>Résultat de recherche</returns>
        public CSearchResult TWS_GetUsersForAdmin(string domainGuid, int page, int count, string search)
        {
            return Channel.TWS_GetUsersForAdmin(domainGuid, page, count, search);
        }

        /// <summary>
        /// Récupère les utilisateurs d'un domaine pour l'administration
        /// </summary>
        /// <param name="domainGuid">Identifiant du domaine</param>
        /// <param name="page">Numéro de page</param>
        /// <param name="count">Nombre de résultats par page</param>
        /// <param name="search">Champ de recherche</param>
        /// <returns>Résultat de recherche</returns>
        public System.Threading.Tasks.Task<CSearchResult> TWS_GetUsersForAdminAsync(string domainGuid, int page, int count, string search)
        {
            return Channel.TWS_GetUsersForAdminAsync(domainGuid, page, count, search);
        }

        /// <summary>
        /// Récupère un utilisateur
        /// </summary>
        /// <param name="domainGuid">Identifiant du domaine</param>
        /// <param name="userGuid">Identifiant de l'utilisateur</param>
        /// <returns>Résultat contenant l'utilisateur</returns>
        public CResult<CContact> TWS_GetUser(string domainGuid, string userGuid)
        {
            return Channel.TWS_GetUser(domainGuid, userGuid);
        }

        /// <summary>
        /// Récupère un utilisateur
        /// </summary>
        /// <param name="domainGuid">Identifiant du domaine</param>
        /// <param name="userGuid">Identifiant de l'utilisateur</param>
        /// <returns>Résultat contenant l'utilisateur</returns>
        public System.Threading.Tasks.Task<CResult<CContact>> TWS_GetUserAsync(string domainGuid, string userGuid)
        {
            return Channel.TWS_GetUserAsync(domainGuid, userGuid);
        }

        /// <summary>
        /// Vérifie l'unicité d'un nom d'utilisateur
        /// </summary>
        /// <param name="userGuid">Identifiant de l'utilisateur</param>
        /// <param name="username">Nom d'utilisateur</param>
        /// <returns>Résultat booléen</returns>
        public CResult<bool> TWS_CheckUniqueUsername(string userGuid, string username)
        {
            return Channel.TWS_CheckUniqueUsername(userGuid, username);
        }

        /// <summary>
        /// Vérifie l'unicité d'un nom d'utilisateur
        /// </summary>
        /// <param name="userGuid">Identifiant de l'utilisateur</param>
        /// <param name="username">Nom d'utilisateur</param>
        /// <returns>Résultat booléen</returns>
        public System.Threading.Tasks.Task<CResult<bool>> TWS_CheckUniqueUsernameAsync(string userGuid, string username)
        {
            return Channel.TWS_CheckUniqueUsernameAsync(userGuid, username);
        }

        /// <summary>
        /// Vérifie l'unicité d'un numéro de poste
        /// </summary>
        /// <param name="userGuid">Identifiant de l'utilisateur</param>
        /// <param name="domainGuid">Identifiant du domaine</param>
        /// <param name="number">Numéro de poste</param>
        /// <returns>Résultat booléen</returns>
        public CResult<bool> TWS_CheckUniqueDeviceNumber(string userGuid, string domainGuid, string number)
        {
            return Channel.TWS_CheckUniqueDeviceNumber(userGuid, domainGuid, number);
        }

        /// <summary>
        /// Vérifie l'unicité d'un numéro de poste
        /// </summary>
        /// <param name="userGuid">Identifiant de l'utilisateur</param>
        /// <param name="domainGuid">Identifiant du domaine</param>
        /// <param name="number">Numéro de poste</param>
        /// <returns>Résultat booléen</returns>
        public System.Threading.Tasks.Task<CResult<bool>> TWS_CheckUniqueDeviceNumberAsync(string userGuid, string domainGuid, string number)
        {
            return Channel.TWS_CheckUniqueDeviceNumberAsync(userGuid, domainGuid, number);
        }

        /// <summary>
        /// Récupère un paramètre
        /// </summary>
        /// <param name="parameterName">Nom du paramètre</param>
        /// <param name="userGuid">Identifiant de l'utilisateur</param>
        /// <param name="domainGuid">Identifiant du domaine</param>
        /// <returns>Paramètre</returns>
        public CMiniParameter TWS_GetMiniParameter(string parameterName, string userGuid, string domainGuid)
        {
            return Channel.TWS_GetMiniParameter(parameterName, userGuid, domainGuid);
        }

        /// <summary>
        /// Récupère un paramètre
        /// </summary>
        /// <param name="parameterName">Nom du paramètre</param>
        /// <param name="userGuid">Identifiant de l'utilisateur</param>
        /// <param name="domainGuid">Identifiant du domaine</param>
        /// <returns>Paramètre</returns>
        public System.Threading.Tasks.Task<CMiniParameter> TWS_GetMiniParameterAsync(string parameterName, string userGuid, string domainGuid)
        {
            return Channel.TWS_GetMiniParameterAsync(parameterName, userGuid, domainGuid);
        }

        /// <summary>
        /// Récupère une valeur de paramètre
        /// </summary>
        /// <param name="parameterName">Nom du paramètre</param>
        /// <param name="defaultValue">Valeur par défaut</param>
        /// <param name="guidUserOrDomain">Identifiant de l'utilisateur ou du domaine s'il s'agit d'un paramètre de domaine</param>
        /// <param name="appShortName">Identifiant de l'application</param>
        /// <returns>Valeur de paramètre</returns>
        public string TWS_GetParameterValue(string parameterName, string defaultValue, string guidUserOrDomain, string appShortName)
        {
            return Channel.TWS_GetParameterValue(parameterName, defaultValue, guidUserOrDomain, appShortName);
        }

        /// <summary>
        /// Récupère une valeur de paramètre
        /// </summary>
        /// <param name="parameterName">Nom du paramètre</param>
        /// <param name="defaultValue">Valeur par défaut</param>
        /// <param name="guidUserOrDomain">Identifiant de l'utilisateur ou du domaine s'il s'agit d'un paramètre de domaine</param>
        /// <param name="appShortName">Identifiant de l'application</param>
        /// <returns>Valeur de paramètre</returns>
        public System.Threading.Tasks.Task<string> TWS_GetParameterValueAsync(string parameterName, string defaultValue, string guidUserOrDomain, string appShortName)
        {
            return Channel.TWS_GetParameterValueAsync(parameterName, defaultValue, guidUserOrDomain, appShortName);
        }

        /// <summary>
        /// Modifie un paramètre
        /// </summary>
        /// <param name="userGuid">Identifiant de l'utilisateur</param>
        /// <param name="miniParameter">Paramètre</param>
        /// <returns>Résultat</returns>
        public CResult TWS_SetMiniParameter(string userGuid, CMiniParameter miniParameter)
        {
            return Channel.TWS_SetMiniParameter(userGuid, miniParameter);
        }

        /// <summary>
        /// Modifie un paramètre
        /// </summary>
        /// <param name="userGuid">Identifiant de l'utilisateur</param>
        /// <param name="miniParameter">Paramètre</param>
        /// <returns>Résultat</returns>
        public System.Threading.Tasks.Task<CResult> TWS_SetMiniParameterAsync(string userGuid, CMiniParameter miniParameter)
        {
            return Channel.TWS_SetMiniParameterAsync(userGuid, miniParameter);
        }

        /// <summary>
        /// Crée une liste de contacts
        /// </summary>
        /// <param name="userGuid">Identifiant de l'utilisateur</param>
        /// <param name="contactsList">Liste de contacts</param>
        /// <returns>Résultat contenant la liste de contacts </returns>
        public CContactsList TWS_CreateContactsList(string userGuid, CContactsList contactsList)
        {
            return Channel.TWS_CreateContactsList(userGuid, contactsList);
        }

        /// <summary>
        /// Crée une liste de contacts
        /// </summary>
        /// <param name="userGuid">Identifiant de l'utilisateur</param>
        /// <param name="contactsList">Liste de contacts</param>
        /// <returns>Résultat contenant la liste de contacts </returns>
        public System.Threading.Tasks.Task<CContactsList> TWS_CreateContactsListAsync(string userGuid, CContactsList contactsList)
        {
            return Channel.TWS_CreateContactsListAsync(userGuid, contactsList);
        }

        /// <summary>
        /// Ajoute des personnes dans une liste de contacts
        /// </summary>
        /// <param name="userGuid">Identifiant de l'utilisateur</param>
        /// <param name="guidContactsList">Identifiant de la liste de contacts</param>
        /// <param name="guidPersons">Identifiant des personnes à ajouter</param>
        /// <returns>Résultat contenant les personnes ajoutées</returns>
        public CContact[] TWS_AddPersonsInContactsList(string userGuid, string guidContactsList, string[] guidPersons)
        {
            return Channel.TWS_AddPersonsInContactsList(userGuid, guidContactsList, guidPersons);
        }

        /// <summary>
        /// Ajoute des personnes dans une liste de contacts
        /// </summary>
        /// <param name="userGuid">Identifiant de l'utilisateur</param>
        /// <param name="guidContactsList">Identifiant de la liste de contacts</param>
        /// <param name="guidPersons">Identifiant des personnes à ajouter</param>
        /// <returns>Résultat contenant les personnes ajoutées</returns>
        public System.Threading.Tasks.Task<CContact[]> TWS_AddPersonsInContactsListAsync(string userGuid, string guidContactsList, string[] guidPersons)
        {
            return Channel.TWS_AddPersonsInContactsListAsync(userGuid, guidContactsList, guidPersons);
        }

        #endregion

        #region groups des bots

        /// <summary>
        /// Récupère un groupe de bots par son nom d'application
        /// </summary>
        /// <param name="applicationShortName">Nom court d'application</param>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Groupe de bots</returns>
        public CBotsGroup TWS_GetBotsGroupByApplicationShortName(string applicationShortName, string guidDomain)
        {
            return Channel.TWS_GetBotsGroupByApplicationShortName(applicationShortName, guidDomain);
        }

        /// <summary>
        /// Récupère un groupe de bots par son nom d'application
        /// </summary>
        /// <param name="applicationShortName">Nom court d'application</param>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Groupe de bots</returns>
        public System.Threading.Tasks.Task<CBotsGroup> TWS_GetBotsGroupByApplicationShortNameAsync(string applicationShortName, string guidDomain)
        {
            return Channel.TWS_GetBotsGroupByApplicationShortNameAsync(applicationShortName, guidDomain);
        }

        /// <summary>
        /// Sauvegarde un groupe de bots
        /// </summary>
        /// <param name="botsGroup">Groupe de bots</param>
        /// <returns>Résultat contenant le groupe de bots</returns>
        public CBotsGroup TWS_SaveBotsGroup(CBotsGroup botsGroup)
        {
            return Channel.TWS_SaveBotsGroup(botsGroup);
        }

        /// <summary>
        /// Sauvegarde un groupe de bots
        /// </summary>
        /// <param name="botsGroup">Groupe de bots</param>
        /// <returns>Résultat contenant le groupe de bots</returns>
        public System.Threading.Tasks.Task<CBotsGroup> TWS_SaveBotsGroupAsync(CBotsGroup botsGroup)
        {
            return Channel.TWS_SaveBotsGroupAsync(botsGroup);
        }

        /// <summary>
        /// Supprime des groupes de bots
        /// </summary>
        /// <param name="guidsBotsGroups">Liste des identifiants des groupes de bots</param>
        /// <returns>Nombre de suppressions</returns>
        public int TWS_DeleteBotsGroups(string[] guidsBotsGroups)
        {
            return Channel.TWS_DeleteBotsGroups(guidsBotsGroups);
        }

        /// <summary>
        /// Supprime des groupes de bots
        /// </summary>
        /// <param name="guidsBotsGroups">Liste des identifiants des groupes de bots</param>
        /// <returns>Nombre de suppressions</returns>
        public System.Threading.Tasks.Task<int> TWS_DeleteBotsGroupsAsync(string[] guidsBotsGroups)
        {
            return Channel.TWS_DeleteBotsGroupsAsync(guidsBotsGroups);
        }

        #endregion

        #region callback groups

        /// <summary>
        /// Récupère les groupes de rappel associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de groupes de rappel</returns>
        public CCallbackGroup[] TWS_GetCallbackGroupsByDomain(string guidDomain)
        {
            return Channel.TWS_GetCallbackGroupsByDomain(guidDomain);
        }

        /// <summary>
        /// Récupère les groupes de rappel associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de groupes de rappel</returns>
        public System.Threading.Tasks.Task<CCallbackGroup[]> TWS_GetCallbackGroupsByDomainAsync(string guidDomain)
        {
            return Channel.TWS_GetCallbackGroupsByDomainAsync(guidDomain);
        }

        /// <summary>
        /// Sauvegarde un groupe de rappel
        /// </summary>
        /// <param name="callbackGroup">Groupe de rappel à sauvegarder</param>
        /// <returns>Résultat contenant le groupe de rappel sauvegardé</returns>
        public CCallbackGroup TWS_SaveCallbackGroup(TWS_Database.CCallbackGroup callbackGroup)
        {
            return Channel.TWS_SaveCallbackGroup(callbackGroup);
        }

        /// <summary>
        /// Sauvegarde un groupe de rappel
        /// </summary>
        /// <param name="callbackGroup">Groupe de rappel à sauvegarder</param>
        /// <returns>Résultat contenant le groupe de rappel sauvegardé</returns>
        public System.Threading.Tasks.Task<CCallbackGroup> TWS_SaveCallbackGroupAsync(TWS_Database.CCallbackGroup callbackGroup)
        {
            return Channel.TWS_SaveCallbackGroupAsync(callbackGroup);
        }

        /// <summary>
        /// Supprime des groupes de rappel
        /// </summary>
        /// <param name="guidsCallbackGroups">Identifiants des groupes de rappel à supprimer</param>
        /// <returns>Résultat</returns>
        public int TWS_DeleteCallbackGroups(string[] guidsCallbackGroups)
        {
            return Channel.TWS_DeleteCallbackGroups(guidsCallbackGroups);
        }

        /// <summary>
        /// Supprime des groupes de rappel
        /// </summary>
        /// <param name="guidsCallbackGroups">Identifiants des groupes de rappel à supprimer</param>
        /// <returns>Résultat</returns>
        public System.Threading.Tasks.Task<int> TWS_DeleteCallbackGroupsAsync(string[] guidsCallbackGroups)
        {
            return Channel.TWS_DeleteCallbackGroupsAsync(guidsCallbackGroups);
        }

        #endregion

        #region collaborationServers

        /// <summary>
        /// Récupère les serveurs de collaboration associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de serveurs de collaboration</returns>
        public CCollaborationServer[] TWS_GetCollaborationServersByDomain(string guidDomain)
        {
            return Channel.TWS_GetCollaborationServersByDomain(guidDomain);
        }

        /// <summary>
        /// Récupère les serveurs de collaboration associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de serveurs de collaboration</returns>
        public System.Threading.Tasks.Task<CCollaborationServer[]> TWS_GetCollaborationServersByDomainAsync(string guidDomain)
        {
            return Channel.TWS_GetCollaborationServersByDomainAsync(guidDomain);
        }

        /// <summary>
        /// Récupère un serveur de collaboration
        /// </summary>
        /// <param name="guidCollaborationServer">Identifiant du serveur de collaboration</param>
        /// <returns>Serveur de collaboration</returns>
        public CCollaborationServer TWS_GetCollaborationServerByGuid(string guidCollaborationServer)
        {
            return Channel.TWS_GetCollaborationServerByGuid(guidCollaborationServer);
        }

        /// <summary>
        /// Récupère un serveur de collaboration
        /// </summary>
        /// <param name="guidCollaborationServer">Identifiant du serveur de collaboration</param>
        /// <returns>Serveur de collaboration</returns>
        public System.Threading.Tasks.Task<CCollaborationServer> TWS_GetCollaborationServerByGuidAsync(string guidCollaborationServer)
        {
            return Channel.TWS_GetCollaborationServerByGuidAsync(guidCollaborationServer);
        }

        /// <summary>
        /// Sauvegarde un serveur de collaboration
        /// </summary>
        /// <param name="collaborationServer">Serveur de collaboration à sauvegarder</param>
        /// <returns>Résultat contenant le serveur de collaboration sauvegardé</returns>
        public CCollaborationServer TWS_SaveCollaborationServer(CCollaborationServer collaborationServer)
        {
            return Channel.TWS_SaveCollaborationServer(collaborationServer);
        }

        /// <summary>
        /// Sauvegarde un serveur de collaboration
        /// </summary>
        /// <param name="collaborationServer">Serveur de collaboration à sauvegarder</param>
        /// <returns>Résultat contenant le serveur de collaboration sauvegardé</returns>
        public System.Threading.Tasks.Task<CCollaborationServer> TWS_SaveCollaborationServerAsync(CCollaborationServer collaborationServer)
        {
            return Channel.TWS_SaveCollaborationServerAsync(collaborationServer);
        }

        /// <summary>
        /// Supprime des serveurs de collaboration
        /// </summary>
        /// <param name="guidsCollaborationServers">Identifiants des serveurs de collaboration à supprimer</param>
        /// <returns>Nombre de serveurs de collaboration supprimés</returns>
        public int TWS_DeleteCollaborationServers(string[] guidsCollaborationServers)
        {
            return Channel.TWS_DeleteCollaborationServers(guidsCollaborationServers);
        }

        /// <summary>
        /// Supprime des serveurs de collaboration
        /// </summary>
        /// <param name="guidsCollaborationServers">Identifiants des serveurs de collaboration à supprimer</param>
        /// <returns>Nombre de serveurs de collaboration supprimés</returns>
        public System.Threading.Tasks.Task<int> TWS_DeleteCollaborationServersAsync(string[] guidsCollaborationServers)
        {
            return Channel.TWS_DeleteCollaborationServersAsync(guidsCollaborationServers);
        }

        #endregion

        #region intercom groups

        /// <summary>
        /// Récupère les groupes d'intercom associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de groupes d'intercom</returns>
        public CIntercomGroup[] TWS_GetIntercomGroupsByDomain(string guidDomain)
        {
            return Channel.TWS_GetIntercomGroupsByDomain(guidDomain);
        }

        /// <summary>
        /// Récupère les groupes d'intercom associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de groupes d'intercom</returns>
        public System.Threading.Tasks.Task<CIntercomGroup[]> TWS_GetIntercomGroupsByDomainAsync(string guidDomain)
        {
            return Channel.TWS_GetIntercomGroupsByDomainAsync(guidDomain);
        }

        /// <summary>
        /// Sauvegarde un groupe d'intercom
        /// </summary>
        /// <param name="intercomGroup">Groupe d'intercom à sauvegarder</param>
        /// <returns>Résultat contenant le groupe d'intercom sauvegardé</returns>
        public CIntercomGroup TWS_SaveIntercomGroup(TWS_Database.CIntercomGroup intercomGroup)
        {
            return Channel.TWS_SaveIntercomGroup(intercomGroup);
        }

        /// <summary>
        /// Sauvegarde un groupe d'intercom
        /// </summary>
        /// <param name="intercomGroup">Groupe d'intercom à sauvegarder</param>
        /// <returns>Résultat contenant le groupe d'intercom sauvegardé</returns>
        public System.Threading.Tasks.Task<CIntercomGroup> TWS_SaveIntercomGroupAsync(TWS_Database.CIntercomGroup intercomGroup)
        {
            return Channel.TWS_SaveIntercomGroupAsync(intercomGroup);
        }

        /// <summary>
        /// Supprime des groupes d'intercom
        /// </summary>
        /// <param name="guidsIntercomGroups">Identifiants des groupes d'intercom à supprimer</param>
        /// <returns>Résultat</returns>
        public int TWS_DeleteIntercomGroups(string[] guidsIntercomGroups)
        {
            return Channel.TWS_DeleteIntercomGroups(guidsIntercomGroups);
        }

        /// <summary>
        /// Supprime des groupes d'intercom
        /// </summary>
        /// <param name="guidsIntercomGroups">Identifiants des groupes d'intercom à supprimer</param>
        /// <returns>Résultat</returns>
        public System.Threading.Tasks.Task<int> TWS_DeleteIntercomGroupsAsync(string[] guidsIntercomGroups)
        {
            return Channel.TWS_DeleteIntercomGroupsAsync(guidsIntercomGroups);
        }

        #endregion

        #region mail server

        /// <summary>
        /// Récupère les serveurs de messagerie associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de serveurs de messagerie</returns>
        public CMailServer[] TWS_GetMailServersByDomain(string guidDomain)
        {
            return Channel.TWS_GetMailServersByDomain(guidDomain);
        }

        /// <summary>
        /// Récupère les serveurs de messagerie associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de serveurs de messagerie</returns>
        public System.Threading.Tasks.Task<CMailServer[]> TWS_GetMailServersByDomainAsync(string guidDomain)
        {
            return Channel.TWS_GetMailServersByDomainAsync(guidDomain);
        }

        /// <summary>
        /// Sauvegarde un serveur de messagerie
        /// </summary>
        /// <param name="mailServer">Serveur de messagerie à sauvegarder</param>
        /// <returns>Résultat contenant le serveur de messagerie sauvegardée</returns>
        public CMailServer TWS_SaveMailServer(CMailServer mailServer)
        {
            return Channel.TWS_SaveMailServer(mailServer);
        }

        /// <summary>
        /// Sauvegarde un serveur de messagerie
        /// </summary>
        /// <param name="mailServer">Serveur de messagerie à sauvegarder</param>
        /// <returns>Résultat contenant le serveur de messagerie sauvegardée</returns>
        public System.Threading.Tasks.Task<CMailServer> TWS_SaveMailServerAsync(CMailServer mailServer)
        {
            return Channel.TWS_SaveMailServerAsync(mailServer);
        }

        /// <summary>
        /// Supprime des serveurs de messagerie
        /// </summary>
        /// <param name="guidsMailServers">Identifiants des serveurs de messagerie à supprimer</param>
        /// <returns>Résultat</returns>
        public int TWS_DeleteMailServers(string[] guidsMailServers)
        {
            return Channel.TWS_DeleteMailServers(guidsMailServers);
        }

        /// <summary>
        /// Supprime des serveurs de messagerie
        /// </summary>
        /// <param name="guidsMailServers">Identifiants des serveurs de messagerie à supprimer</param>
        /// <returns>Résultat</returns>
        public System.Threading.Tasks.Task<int> TWS_DeleteMailServersAsync(string[] guidsMailServers)
        {
            return Channel.TWS_DeleteMailServersAsync(guidsMailServers);
        } 

        #endregion

        #region phone queues

        /// <summary>
        /// Récupère les files d'attente associées à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de files d'attente</returns>
        public CPhoneQueue[] TWS_GetPhoneQueuesByDomain(string guidDomain)
        {
            return Channel.TWS_GetPhoneQueuesByDomain(guidDomain);
        }

        /// <summary>
        /// Récupère les files d'attente associées à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de files d'attente</returns>
        public System.Threading.Tasks.Task<CPhoneQueue[]> TWS_GetPhoneQueuesByDomainAsync(string guidDomain)
        {
            return Channel.TWS_GetPhoneQueuesByDomainAsync(guidDomain);
        }

        /// <summary>
        /// Sauvegarde une file d'attente
        /// </summary>
        /// <param name="phoneQueue">File d'attente à sauvegarder</param>
        /// <returns>Résultat contenant la file d'attente sauvegardée</returns>
        public CPhoneQueue TWS_SavePhoneQueue(CPhoneQueue phoneQueue)
        {
            return Channel.TWS_SavePhoneQueue(phoneQueue);
        }

        /// <summary>
        /// Sauvegarde une file d'attente
        /// </summary>
        /// <param name="phoneQueue">File d'attente à sauvegarder</param>
        /// <returns>Résultat contenant la file d'attente sauvegardée</returns>
        public System.Threading.Tasks.Task<CPhoneQueue> TWS_SavePhoneQueueAsync(CPhoneQueue phoneQueue)
        {
            return Channel.TWS_SavePhoneQueueAsync(phoneQueue);
        }

        /// <summary>
        /// Supprime des files d'attente
        /// </summary>
        /// <param name="guidsPhoneQueues">Identifiants des files d'attente à supprimer</param>
        /// <returns>Résultat</returns>
        public int TWS_DeletePhoneQueues(string[] guidsPhoneQueues)
        {
            return Channel.TWS_DeletePhoneQueues(guidsPhoneQueues);
        }

        /// <summary>
        /// Supprime des files d'attente
        /// </summary>
        /// <param name="guidsPhoneQueues">Identifiants des files d'attente à supprimer</param>
        /// <returns>Résultat</returns>
        public System.Threading.Tasks.Task<int> TWS_DeletePhoneQueuesAsync(string[] guidsPhoneQueues)
        {
            return Channel.TWS_DeletePhoneQueuesAsync(guidsPhoneQueues);
        }

        #endregion

        #region scripts

        /// <summary>
        /// Récupère les scripts associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste des scripts</returns>
        public CScript[] TWS_GetScriptsByDomain(string guidDomain)
        {
            return Channel.TWS_GetScriptsByDomain(guidDomain);
        }

        /// <summary>
        /// Récupère les scripts associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste des scripts</returns>
        public System.Threading.Tasks.Task<CScript[]> TWS_GetScriptsByDomainAsync(string guidDomain)
        {
            return Channel.TWS_GetScriptsByDomainAsync(guidDomain);
        }

        /// <summary>
        /// Sauvegarde un script
        /// </summary>
        /// <param name="script">Script à sauvegarder</param>
        /// <returns>Résultat contenant le script sauvegardé</returns>
        public CScript TWS_SaveScript(CScript script)
        {
            return Channel.TWS_SaveScript(script);
        }

        /// <summary>
        /// Sauvegarde un script
        /// </summary>
        /// <param name="script">Script à sauvegarder</param>
        /// <returns>Résultat contenant le script sauvegardé</returns>
        public System.Threading.Tasks.Task<CScript> TWS_SaveScriptAsync(CScript script)
        {
            return Channel.TWS_SaveScriptAsync(script);
        }

        /// <summary>
        /// Supprime des scripts
        /// </summary>
        /// <param name="guidsScripts">Identifiants</param>
        /// <returns>Résultat</returns>
        public int TWS_DeleteScripts(string[] guidsScripts)
        {
            return Channel.TWS_DeleteScripts(guidsScripts);
        }

        /// <summary>
        /// Supprime des scripts
        /// </summary>
        /// <param name="guidsScripts">Identifiants</param>
        /// <returns>Résultat</returns>
        public System.Threading.Tasks.Task<int> TWS_DeleteScriptsAsync(string[] guidsScripts)
        {
            return Channel.TWS_DeleteScriptsAsync(guidsScripts);
        }

        #endregion

        #region sms providers

        /// <summary>
        /// Récupère les fournisseurs de sms associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de fournisseurs de sms</returns>
        public CSmsProvider[] TWS_GetSmsProvidersByDomain(string guidDomain)
        {
            return Channel.TWS_GetSmsProvidersByDomain(guidDomain);
        }

        /// <summary>
        /// Récupère les fournisseurs de sms associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de fournisseurs de sms</returns>
        public System.Threading.Tasks.Task<CSmsProvider[]> TWS_GetSmsProvidersByDomainAsync(string guidDomain)
        {
            return Channel.TWS_GetSmsProvidersByDomainAsync(guidDomain);
        }

        /// <summary>
        /// Sauvegarde un fournisseur de sms
        /// </summary>
        /// <param name="smsProvider">Fournisseur de sms à sauvegarder</param>
        /// <returns>Résultat contenant le fournisseur de sms sauvegardé</returns>
        public CSmsProvider TWS_SaveSmsProvider(CSmsProvider smsProvider)
        {
            return Channel.TWS_SaveSmsProvider(smsProvider);
        }

        /// <summary>
        /// Sauvegarde un fournisseur de sms
        /// </summary>
        /// <param name="smsProvider">Fournisseur de sms à sauvegarder</param>
        /// <returns>Résultat contenant le fournisseur de sms sauvegardé</returns>
        public System.Threading.Tasks.Task<CSmsProvider> TWS_SaveSmsProviderAsync(CSmsProvider smsProvider)
        {
            return Channel.TWS_SaveSmsProviderAsync(smsProvider);
        }

        /// <summary>
        /// Supprime des fournisseurs de sms
        /// </summary>
        /// <param name="guidsSmsProviders">Identifiants des fournisseurs de sms à supprimer</param>
        /// <returns>Résultat</returns>
        public int TWS_DeleteSmsProviders(string[] guidsSmsProviders)
        {
            return Channel.TWS_DeleteSmsProviders(guidsSmsProviders);
        }

        /// <summary>
        /// Supprime des fournisseurs de sms
        /// </summary>
        /// <param name="guidsSmsProviders">Identifiants des fournisseurs de sms à supprimer</param>
        /// <returns>Résultat</returns>
        public System.Threading.Tasks.Task<int> TWS_DeleteSmsProvidersAsync(string[] guidsSmsProviders)
        {
            return Channel.TWS_DeleteSmsProvidersAsync(guidsSmsProviders);
        }

        #endregion

        #region telenor links

        /// <summary>
        /// Récupère les connexions telenor associées à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de connexions telenor</returns>
        public CTelenorLink[] TWS_GetTelenorLinksByDomain(string guidDomain)
        {
            return Channel.TWS_GetTelenorLinksByDomain(guidDomain);
        }

        /// <summary>
        /// Récupère les connexions telenor associées à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de connexions telenor</returns>
        public System.Threading.Tasks.Task<CTelenorLink[]> TWS_GetTelenorLinksByDomainAsync(string guidDomain)
        {
            return Channel.TWS_GetTelenorLinksByDomainAsync(guidDomain);
        }

        /// <summary>
        /// Sauvegarde une connexion telenor
        /// </summary>
        /// <param name="telenorLink">Connexion telenor à sauvegarder</param>
        /// <returns>Résultat contenant la connexion telenor sauvegardée</returns>
        public CTelenorLink TWS_SaveTelenorLink(CTelenorLink telenorLink)
        {
            return Channel.TWS_SaveTelenorLink(telenorLink);
        }

        /// <summary>
        /// Sauvegarde une connexion telenor
        /// </summary>
        /// <param name="telenorLink">Connexion telenor à sauvegarder</param>
        /// <returns>Résultat contenant la connexion telenor sauvegardée</returns>
        public System.Threading.Tasks.Task<CTelenorLink> TWS_SaveTelenorLinkAsync(CTelenorLink telenorLink)
        {
            return Channel.TWS_SaveTelenorLinkAsync(telenorLink);
        }

        /// <summary>
        /// Supprime des connexions telenor
        /// </summary>
        /// <param name="guidsTelenorLinks">Identifiants des connexions telenor à supprimer</param>
        /// <returns>Résultat</returns>
        public int TWS_DeleteTelenorLinks(string[] guidsTelenorLinks)
        {
            return Channel.TWS_DeleteTelenorLinks(guidsTelenorLinks);
        }

        /// <summary>
        /// Supprime des connexions telenor
        /// </summary>
        /// <param name="guidsTelenorLinks">Identifiants des connexions telenor à supprimer</param>
        /// <returns>Résultat</returns>
        public System.Threading.Tasks.Task<int> TWS_DeleteTelenorLinksAsync(string[] guidsTelenorLinks)
        {
            return Channel.TWS_DeleteTelenorLinksAsync(guidsTelenorLinks);
        }

        #endregion

        #region directories A5000

        /// <summary>
        /// Récupère les serveurs d'annuaire A5000 associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de serveurs d'annuaire</returns>
        public CDirectoryServerA5000[] TWS_GetDirectoryServersA5000ByDomain(string guidDomain)
        {
            return Channel.TWS_GetDirectoryServersA5000ByDomain(guidDomain);
        }

        /// <summary>
        /// Récupère les serveurs d'annuaire A5000 associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de serveurs d'annuaire</returns>
        public System.Threading.Tasks.Task<CDirectoryServerA5000[]> TWS_GetDirectoryServersA5000ByDomainAsync(string guidDomain)
        {
            return Channel.TWS_GetDirectoryServersA5000ByDomainAsync(guidDomain);
        }

        /// <summary>
        /// Sauvegarde un serveur d'annuaire A5000
        /// </summary>
        /// <param name="directoryServerA5000">Serveur d'annuaire A5000 à sauvegarder</param>
        /// <returns>Résultat contenant le serveur d'annuaire A5000 sauvegardé</returns>
        public CDirectoryServerA5000 TWS_SaveDirectoryServerA5000(CDirectoryServerA5000 directoryServerA5000)
        {
            return Channel.TWS_SaveDirectoryServerA5000(directoryServerA5000);
        }

        /// <summary>
        /// Sauvegarde un serveur d'annuaire A5000
        /// </summary>
        /// <param name="directoryServerA5000">Serveur d'annuaire A5000 à sauvegarder</param>
        /// <returns>Résultat contenant le serveur d'annuaire A5000 sauvegardé</returns>
        public System.Threading.Tasks.Task<CDirectoryServerA5000> TWS_SaveDirectoryServerA5000Async(CDirectoryServerA5000 directoryServerA5000)
        {
            return Channel.TWS_SaveDirectoryServerA5000Async(directoryServerA5000);
        }

        /// <summary>
        /// Supprime des serveurs d'annuaire A5000
        /// </summary>
        /// <param name="guidsDirectoryServersA5000">Identifiants des serveurs d'annuaire A5000 à supprimer</param>
        /// <returns>Résultat</returns>
        public int TWS_DeleteDirectoryServersA5000(string[] guidsDirectoryServersA5000)
        {
            return Channel.TWS_DeleteDirectoryServersA5000(guidsDirectoryServersA5000);
        }

        /// <summary>
        /// Supprime des serveurs d'annuaire A5000
        /// </summary>
        /// <param name="guidsDirectoryServersA5000">Identifiants des serveurs d'annuaire A5000 à supprimer</param>
        /// <returns>Résultat</returns>
        public System.Threading.Tasks.Task<int> TWS_DeleteDirectoryServersA5000Async(string[] guidsDirectoryServersA5000)
        {
            return Channel.TWS_DeleteDirectoryServersA5000Async(guidsDirectoryServersA5000);
        }

        #endregion

        #region directories intelligate

        /// <summary>
        /// Récupère les serveurs d'annuaire Intelligate associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de serveurs d'annuaire</returns>
        public CDirectoryServerIntelligate[] TWS_GetDirectoryServersIntelligateByDomain(string guidDomain)
        {
            return Channel.TWS_GetDirectoryServersIntelligateByDomain(guidDomain);
        }

        /// <summary>
        /// Récupère les serveurs d'annuaire Intelligate associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de serveurs d'annuaire</returns>
        public System.Threading.Tasks.Task<CDirectoryServerIntelligate[]> TWS_GetDirectoryServersIntelligateByDomainAsync(string guidDomain)
        {
            return Channel.TWS_GetDirectoryServersIntelligateByDomainAsync(guidDomain);
        }

        /// <summary>
        /// Sauvegarde un serveur d'annuaire intelligate
        /// </summary>
        /// <param name="directoryServerIntelligate">Serveur d'annuaire intelligate à sauvegarder</param>
        /// <returns>Résultat contenant le serveur d'annuaire intelligate sauvegardé</returns>
        public CDirectoryServerIntelligate TWS_SaveDirectoryServerIntelligate(CDirectoryServerIntelligate directoryServerIntelligate)
        {
            return Channel.TWS_SaveDirectoryServerIntelligate(directoryServerIntelligate);
        }

        /// <summary>
        /// Sauvegarde un serveur d'annuaire intelligate
        /// </summary>
        /// <param name="directoryServerIntelligate">Serveur d'annuaire intelligate à sauvegarder</param>
        /// <returns>Résultat contenant le serveur d'annuaire intelligate sauvegardé</returns>
        public System.Threading.Tasks.Task<CDirectoryServerIntelligate> TWS_SaveDirectoryServerIntelligateAsync(CDirectoryServerIntelligate directoryServerIntelligate)
        {
            return Channel.TWS_SaveDirectoryServerIntelligateAsync(directoryServerIntelligate);
        }

        /// <summary>
        /// Supprime des serveurs d'annuaire Intelligate
        /// </summary>
        /// <param name="guidsDirectoryServersIntelligate">Identifiants des serveurs d'annuaire intelligate à supprimer</param>
        /// <returns>Résultat</returns>
        public int TWS_DeleteDirectoryServersIntelligate(string[] guidsDirectoryServersIntelligate)
        {
            return Channel.TWS_DeleteDirectoryServersIntelligate(guidsDirectoryServersIntelligate);
        }

        /// <summary>
        /// Supprime des serveurs d'annuaire Intelligate
        /// </summary>
        /// <param name="guidsDirectoryServersIntelligate">Identifiants des serveurs d'annuaire intelligate à supprimer</param>
        /// <returns>Résultat</returns>
        public System.Threading.Tasks.Task<int> TWS_DeleteDirectoryServersIntelligateAsync(string[] guidsDirectoryServersIntelligate)
        {
            return Channel.TWS_DeleteDirectoryServersIntelligateAsync(guidsDirectoryServersIntelligate);
        }

        #endregion

        #region rccconnections

        /// <summary>
        /// Récupère les connexions RCC associées à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de connexions RCC</returns>
        public CRccConnection[] TWS_GetRccConnectionsByDomain(string guidDomain)
        {
            return Channel.TWS_GetRccConnectionsByDomain(guidDomain);
        }

        /// <summary>
        /// Récupère les connexions RCC associées à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de connexions RCC</returns>
        public System.Threading.Tasks.Task<CRccConnection[]> TWS_GetRccConnectionsByDomainAsync(string guidDomain)
        {
            return Channel.TWS_GetRccConnectionsByDomainAsync(guidDomain);
        }

        /// <summary>
        /// Sauvegarde une connexion RCC
        /// </summary>
        /// <param name="rccConnection">Connexion RCC à sauvegarder</param>
        /// <returns>Résultat contenant la connexion RCC sauvegardée</returns>
        public CRccConnection TWS_SaveRccConnection(CRccConnection rccConnection)
        {
            return Channel.TWS_SaveRccConnection(rccConnection);
        }

        /// <summary>
        /// Sauvegarde une connexion RCC
        /// </summary>
        /// <param name="rccConnection">Connexion RCC à sauvegarder</param>
        /// <returns>Résultat contenant la connexion RCC sauvegardée</returns>
        public System.Threading.Tasks.Task<CRccConnection> TWS_SaveRccConnectionAsync(CRccConnection rccConnection)
        {
            return Channel.TWS_SaveRccConnectionAsync(rccConnection);
        }

        /// <summary>
        /// Supprime des connexions RCC
        /// </summary>
        /// <param name="guidsRccConnections">Identifiants des connexions RCC à supprimer</param>
        /// <returns>Résultat</returns>
        public int TWS_DeleteRccConnections(string[] guidsRccConnections)
        {
            return Channel.TWS_DeleteRccConnections(guidsRccConnections);
        }

        /// <summary>
        /// Supprime des connexions RCC
        /// </summary>
        /// <param name="guidsRccConnections">Identifiants des connexions RCC à supprimer</param>
        /// <returns>Résultat</returns>
        public System.Threading.Tasks.Task<int> TWS_DeleteRccConnectionsAsync(string[] guidsRccConnections)
        {
            return Channel.TWS_DeleteRccConnectionsAsync(guidsRccConnections);
        }

        #endregion

        #region emails configurations

        /// <summary>
        /// Récupère la configuration email associée à un domaine
        /// </summary>
        /// <param name="applicationShortName">Nom court d'application</param>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Configuration email</returns>
        public CEmailConfiguration TWS_GetEmailConfigurationByApplicationShortName(string applicationShortName, string guidDomain)
        {
            return Channel.TWS_GetEmailConfigurationByApplicationShortName(applicationShortName, guidDomain);
        }

        /// <summary>
        /// Récupère la configuration email associée à un domaine
        /// </summary>
        /// <param name="applicationShortName">Nom court d'application</param>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Configuration email</returns>
        public System.Threading.Tasks.Task<CEmailConfiguration> TWS_GetEmailConfigurationByApplicationShortNameAsync(string applicationShortName, string guidDomain)
        {
            return Channel.TWS_GetEmailConfigurationByApplicationShortNameAsync(applicationShortName, guidDomain);
        }

        /// <summary>
        /// Sauvegarde une configuration email
        /// </summary>
        /// <param name="emailConfiguration">Configuration email à sauvegarder</param>
        /// <returns>Résultat contenant la configuration email sauvegardée</returns>
        public CEmailConfiguration TWS_SaveEmailConfiguration(CEmailConfiguration emailConfiguration)
        {
            return Channel.TWS_SaveEmailConfiguration(emailConfiguration);
        }

        /// <summary>
        /// Sauvegarde une configuration email
        /// </summary>
        /// <param name="emailConfiguration">Configuration email à sauvegarder</param>
        /// <returns>Résultat contenant la configuration email sauvegardée</returns>
        public System.Threading.Tasks.Task<CEmailConfiguration> TWS_SaveEmailConfigurationAsync(CEmailConfiguration emailConfiguration)
        {
            return Channel.TWS_SaveEmailConfigurationAsync(emailConfiguration);
        }

        /// <summary>
        /// Supprime des configurations email
        /// </summary>
        /// <param name="guidsEmailConfigurations">Identifiants des configurations email à supprimer</param>
        /// <returns>Résultat</returns>
        public int TWS_DeleteEmailConfigurations(string[] guidsEmailConfigurations)
        {
            return Channel.TWS_DeleteEmailConfigurations(guidsEmailConfigurations);
        }

        /// <summary>
        /// Supprime des configurations email
        /// </summary>
        /// <param name="guidsEmailConfigurations">Identifiants des configurations email à supprimer</param>
        /// <returns>Résultat</returns>
        public System.Threading.Tasks.Task<int> TWS_DeleteEmailConfigurationsAsync(string[] guidsEmailConfigurations)
        {
            return Channel.TWS_DeleteEmailConfigurationsAsync(guidsEmailConfigurations);
        }

        #endregion

        #region params

        /// <summary>
        /// Récupère la valeur par défaut d'un paramètre
        /// </summary>
        /// <param name="parameterName">Nom du paramètre</param>
        /// <returns>Valeur</returns>
        public string TWS_GetParameterDefaultValue(string parameterName)
        {
            return Channel.TWS_GetParameterDefaultValue(parameterName);
        }

        /// <summary>
        /// Récupère la valeur par défaut d'un paramètre
        /// </summary>
        /// <param name="parameterName">Nom du paramètre</param>
        /// <returns>Valeur</returns>
        public System.Threading.Tasks.Task<string> TWS_GetParameterDefaultValueAsync(string parameterName)
        {
            return Channel.TWS_GetParameterDefaultValueAsync(parameterName);
        }

        /// <summary>
        /// Récupère les paramètres associées à une application
        /// </summary>
        /// <param name="applicationShortName">Nom court d'application</param>
        /// <returns>Liste des paramètres</returns>
        public CParameter[] TWS_GetParametersByApplication(string applicationShortName)
        {
            return Channel.TWS_GetParametersByApplication(applicationShortName);
        }

        /// <summary>
        /// Récupère les paramètres associées à une application
        /// </summary>
        /// <param name="applicationShortName">Nom court d'application</param>
        /// <returns>Liste des paramètres</returns>
        public System.Threading.Tasks.Task<CParameter[]> TWS_GetParametersByApplicationAsync(string applicationShortName)
        {
            return Channel.TWS_GetParametersByApplicationAsync(applicationShortName);
        }

        /// <summary>
        /// Sauvegarde un paramètre
        /// </summary>
        /// <param name="parameter">Paramètre à sauvegarder</param>
        /// <returns>Résultat contenant le paramètre sauvegardé</returns>
        public CParameter TWS_SaveParameter(TWS_Database.CParameter parameter)
        {
            return Channel.TWS_SaveParameter(parameter);
        }

        /// <summary>
        /// Sauvegarde un paramètre
        /// </summary>
        /// <param name="parameter">Paramètre à sauvegarder</param>
        /// <returns>Résultat contenant le paramètre sauvegardé</returns>
        public System.Threading.Tasks.Task<CParameter> TWS_SaveParameterAsync(TWS_Database.CParameter parameter)
        {
            return Channel.TWS_SaveParameterAsync(parameter);
        }

        /// <summary>
        /// Récupère les paramètres ciblés associées a un paramètre
        /// </summary>
        /// <param name="guidParameter">Identifiant du paramètre</param>
        /// <param name="guidDomain">Identifiant du domaine en cours</param>
        /// <returns>Liste de paramètres ciblés</returns>
        public CTargetedParameter[] TWS_GetTargetedParametersByParameter(string guidParameter, string guidDomain)
        {
            return Channel.TWS_GetTargetedParametersByParameter(guidParameter, guidDomain);
        }

        /// <summary>
        /// Récupère les paramètres ciblés associées a un paramètre
        /// </summary>
        /// <param name="guidParameter">Identifiant du paramètre</param>
        /// <param name="guidDomain">Identifiant du domaine en cours</param>
        /// <returns>Liste de paramètres ciblés</returns>
        public System.Threading.Tasks.Task<CTargetedParameter[]> TWS_GetTargetedParametersByParameterAsync(string guidParameter, string guidDomain)
        {
            return Channel.TWS_GetTargetedParametersByParameterAsync(guidParameter, guidDomain);
        }

        /// <summary>
        /// Sauvegarde un paramètre ciblé
        /// </summary>
        /// <param name="targetedParameter">Paramètre ciblé à sauvegarder</param>
        /// <returns>Résultat contenant le paramètre ciblé sauvegardé</returns>
        public CTargetedParameter TWS_SaveTargetedParameter(CTargetedParameter targetedParameter)
        {
            return Channel.TWS_SaveTargetedParameter(targetedParameter);
        }

        /// <summary>
        /// Sauvegarde un paramètre ciblé
        /// </summary>
        /// <param name="targetedParameter">Paramètre ciblé à sauvegarder</param>
        /// <returns>Résultat contenant le paramètre ciblé sauvegardé</returns>
        public System.Threading.Tasks.Task<CTargetedParameter> TWS_SaveTargetedParameterAsync(CTargetedParameter targetedParameter)
        {
            return Channel.TWS_SaveTargetedParameterAsync(targetedParameter);
        }

        /// <summary>
        /// Supprime des paramètres ciblés
        /// </summary>
        /// <param name="guidsTargetedParameters">Identifiants des paramètres ciblés à supprimer</param>
        /// <returns>Résultat</returns>
        public int TWS_DeleteTargetedParameters(string[] guidsTargetedParameters)
        {
            return Channel.TWS_DeleteTargetedParameters(guidsTargetedParameters);
        }

        /// <summary>
        /// Supprime des paramètres ciblés
        /// </summary>
        /// <param name="guidsTargetedParameters">Identifiants des paramètres ciblés à supprimer</param>
        /// <returns>Résultat</returns>
        public System.Threading.Tasks.Task<int> TWS_DeleteTargetedParametersAsync(string[] guidsTargetedParameters)
        {
            return Channel.TWS_DeleteTargetedParametersAsync(guidsTargetedParameters);
        }

        /// <summary>
        /// Modifie un paramètre à tous les membres d'un groupe
        /// </summary>
        /// <param name="guidGroup">Identifiant de groupe</param>
        /// <param name="miniParameter">Paramètre avec nouvelle valeur</param>
        /// <returns>Résultat</returns>
        public CResult TWS_SetParameterValueForParametersGroup(string guidGroup, CMiniParameter miniParameter)
        {
            return Channel.TWS_SetParameterValueForParametersGroup(guidGroup, miniParameter);
        }

        /// <summary>
        /// Modifie un paramètre à tous les membres d'un groupe
        /// </summary>
        /// <param name="guidGroup">Identifiant de groupe</param>
        /// <param name="miniParameter">Paramètre avec nouvelle valeur</param>
        /// <returns>Résultat</returns>
        public System.Threading.Tasks.Task<CResult> TWS_SetParameterValueForParametersGroupAsync(string guidGroup, CMiniParameter miniParameter)
        {
            return Channel.TWS_SetParameterValueForParametersGroupAsync(guidGroup, miniParameter);
        }

        /// <summary>
        /// Modifie les valeurs des paramètres pour un groupe
        /// </summary>
        /// <param name="guidGroup">Identifiant du groupe</param> 
        /// <param name="miniParameters">Paramètres avec les nouvelles valeurs</param>        
        /// <returns>Résultat</returns>
        public CResult TWS_SetParametersValuesForGroup(string guidGroup, CMiniParameter[] miniParameters)
        {
            return Channel.TWS_SetParametersValuesForGroup(guidGroup, miniParameters);
        }

        /// <summary>
        /// Modifie les valeurs des paramètres pour un groupe
        /// </summary>
        /// <param name="guidGroup">Identifiant du groupe</param> 
        /// <param name="miniParameters">Paramètres avec les nouvelles valeurs</param>        
        /// <returns>Résultat</returns>
        public System.Threading.Tasks.Task<CResult> TWS_SetParametersValuesForGroupAsync(string guidGroup, CMiniParameter[] miniParameters)
        {
            return Channel.TWS_SetParametersValuesForGroupAsync(guidGroup, miniParameters);
        } 

        #endregion

        #region admin functions

        /// <summary>
        /// Récupère la liste des services
        /// </summary>
        /// <returns>Tableau de service</returns>
        public CTwsService[] TWS_GetServicesStatus()
        {
            return Channel.TWS_GetServicesStatus();
        }

        /// <summary>
        /// Récupère la liste des services
        /// </summary>
        /// <returns>Tableau de service</returns>
        public System.Threading.Tasks.Task<CTwsService[]> TWS_GetServicesStatusAsync()
        {
            return Channel.TWS_GetServicesStatusAsync();
        }

        /// <summary>
        /// Démarre un service
        /// </summary>
        /// <param name="serviceName">Nom technique du service</param>
        /// <returns>Code résultat</returns>
        public int TWS_StartService(string serviceName)
        {
            return Channel.TWS_StartService(serviceName);
        }

        /// <summary>
        /// Démarre un service
        /// </summary>
        /// <param name="serviceName">Nom technique du service</param>
        /// <returns>Code résultat</returns>
        public System.Threading.Tasks.Task<int> TWS_StartServiceAsync(string serviceName)
        {
            return Channel.TWS_StartServiceAsync(serviceName);
        }

        /// <summary>
        /// Stoppe un service
        /// </summary>
        /// <param name="serviceName">Nom technique du service</param>
        /// <returns>Code résultat</returns>
        public int TWS_StopService(string serviceName)
        {
            return Channel.TWS_StopService(serviceName);
        }

        /// <summary>
        /// Stoppe un service
        /// </summary>
        /// <param name="serviceName">Nom technique du service</param>
        /// <returns>Code résultat</returns>
        public System.Threading.Tasks.Task<int> TWS_StopServiceAsync(string serviceName)
        {
            return Channel.TWS_StopServiceAsync(serviceName);
        }

        /// <summary>
        /// Déclare l'identifiant, le domaine et le mot de passe de l'administrateur
        /// </summary>
        /// <param name="username">Identifiant</param>
        /// <param name="domain">Domaine du compte</param>
        /// <param name="password">Mot de passe</param>
        public void TWS_SetLocalAdminUser(string username, string domain, string password)
        {
            Channel.TWS_SetLocalAdminUser(username, domain, password);
        }

        /// <summary>
        /// Déclare l'identifiant, le domaine et le mot de passe de l'administrateur
        /// </summary>
        /// <param name="username">Identifiant</param>
        /// <param name="domain">Domaine du compte</param>
        /// <param name="password">Mot de passe</param>
        public System.Threading.Tasks.Task TWS_SetLocalAdminUserAsync(string username, string domain, string password)
        {
            return Channel.TWS_SetLocalAdminUserAsync(username, domain, password);
        }

        /// <summary>
        /// Récupère le code d'identifiant de la clé
        /// </summary>
        /// <returns>Code d'identifiant de la clé</returns>
        public string TWS_GetDongleIdent()
        {
            return Channel.TWS_GetDongleIdent();
        }

        /// <summary>
        /// Récupère le code d'identifiant de la clé
        /// </summary>
        /// <returns>Code d'identifiant de la clé</returns>
        public System.Threading.Tasks.Task<string> TWS_GetDongleIdentAsync()
        {
            return Channel.TWS_GetDongleIdentAsync();
        }

        /// <summary>
        /// Enregistre le contenu au format texte dans le fichier de licences
        /// </summary>
        /// <param name="content">Contenu au format texte</param>
        /// <returns>Code résultat</returns>
        public int TWS_SaveLicenceFile(string content)
        {
            return Channel.TWS_SaveLicenceFile(content);
        }

        /// <summary>
        /// Enregistre le contenu au format texte dans le fichier de licences
        /// </summary>
        /// <param name="content">Contenu au format texte</param>
        /// <returns>Code résultat</returns>
        public System.Threading.Tasks.Task<int> TWS_SaveLicenceFileAsync(string content)
        {
            return Channel.TWS_SaveLicenceFileAsync(content);
        }

        /// <summary>
        /// Permet à l'administration de TWS de ne pas se déconnecter
        /// </summary>
        /// <returns>Code de résultat</returns>
        public int TWS_KeepSessionAlive()
        {
            return Channel.TWS_KeepSessionAlive();
        }

        /// <summary>
        /// Permet à l'administration de TWS de ne pas se déconnecter
        /// </summary>
        /// <returns>Code de résultat</returns>
        public System.Threading.Tasks.Task<int> TWS_KeepSessionAliveAsync()
        {
            return Channel.TWS_KeepSessionAliveAsync();
        }

        /// <summary>
        /// Permet de tester la connexion Remoting
        /// </summary>
        /// <returns>Valeur de résultat</returns>
        public int TWS_RemotingTest()
        {
            return Channel.TWS_RemotingTest();
        }

        /// <summary>
        /// Permet de tester la connexion Remoting
        /// </summary>
        /// <returns>Valeur de résultat</returns>
        public System.Threading.Tasks.Task<int> TWS_RemotingTestAsync()
        {
            return Channel.TWS_RemotingTestAsync();
        }

        /// <summary>
        /// Récupère le status des licences
        /// </summary>
        /// <returns>Tableau de licences avec status</returns>
        public CLicenceInfos[] TWS_GetLicencesStatus()
        {
            return Channel.TWS_GetLicencesStatus();
        }

        /// <summary>
        /// Récupère le status des licences
        /// </summary>
        /// <returns>Tableau de licences avec status</returns>
        public System.Threading.Tasks.Task<CLicenceInfos[]> TWS_GetLicencesStatusAsync()
        {
            return Channel.TWS_GetLicencesStatusAsync();
        }

        #endregion

        #region initialisations

        /// <summary>
        /// Récupère l'objet par défaut associé à un paramètre
        /// </summary>
        /// <param name="typeName">Type name du metadata d'objet</param>
        /// <param name="parameter">Paramètre du constructeur</param>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Objet par défaut</returns>
        public object TWS_GetDefaultObject(string typeName, string parameter, string guidDomain)
        {
            return Channel.TWS_GetDefaultObject(typeName, parameter, guidDomain);
        }

        /// <summary>
        /// Récupère l'objet par défaut associé à un paramètre
        /// </summary>
        /// <param name="typeName">Type name du metadata d'objet</param>
        /// <param name="parameter">Paramètre du constructeur</param>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Objet par défaut</returns>
        public System.Threading.Tasks.Task<object> TWS_GetDefaultObjectAsync(string typeName, string parameter, string guidDomain)
        {
            return Channel.TWS_GetDefaultObjectAsync(typeName, parameter, guidDomain);
        }

        /// <summary>
        /// Initialise les données par défaut dans une nouvelle base de donnée TWS
        /// </summary>
        /// <param name="variant">Variante d'initialisation</param>
        public int TWS_InitDefaultData(ETwsVariant variant)
        {
            return Channel.TWS_InitDefaultData(variant);
        }

        /// <summary>
        /// Initialise les données par défaut dans une nouvelle base de donnée TWS
        /// </summary>
        /// <param name="variant">Variante d'initialisation</param>
        public System.Threading.Tasks.Task<int> TWS_InitDefaultDataAsync(ETwsVariant variant)
        {
            return Channel.TWS_InitDefaultDataAsync(variant);
        }

        /// <summary>
        /// Récupère le chemin vers le ficier de configuration
        /// </summary>
        /// <returns>Chemin</returns>
        public string TWS_GetConfigPath()
        {
            return Channel.TWS_GetConfigPath();
        }

        /// <summary>
        /// Récupère le chemin vers le ficier de configuration
        /// </summary>
        /// <returns>Chemin</returns>
        public System.Threading.Tasks.Task<string> TWS_GetConfigPathAsync()
        {
            return Channel.TWS_GetConfigPathAsync();
        }

        /// <summary>
        /// Récupère la version de base de données en cours
        /// </summary>
        public string TWS_GetVersion()
        {
            return Channel.TWS_GetVersion();
        }

        /// <summary>
        /// Récupère la version de base de données en cours
        /// </summary>
        public System.Threading.Tasks.Task<string> TWS_GetVersionAsync()
        {
            return Channel.TWS_GetVersionAsync();
        }

        /// <summary>
        /// Récupère le menu backoffice
        /// </summary>
        /// <returns>Menu BackOffice</returns>
        public string TWS_GetAdminMenu()
        {
            return Channel.TWS_GetAdminMenu();
        }

        /// <summary>
        /// Récupère le menu backoffice
        /// </summary>
        /// <returns>Menu BackOffice</returns>
        public System.Threading.Tasks.Task<string> TWS_GetAdminMenuAsync()
        {
            return Channel.TWS_GetAdminMenuAsync();
        }

        #endregion

        #region quickconfig

        /// <summary>
        /// Crée une société, un domaine, un compte administrateur du domaine
        ///  et un trunk SIP
        /// </summary>
        /// <param name="companyName">Nom de la société</param>
        /// <param name="domainName">Nom du domaine</param>
        /// <param name="pbxType">Type de PBX</param>
        /// <param name="pbxIpAddress">Adresse IP du PBX</param>
        /// <param name="dialingPlanInternalLength">Longueur des numéros internes</param>
        /// <param name="dialingPlanLocalCountryPrefix">Préfixe téléphonique du pays</param>
        /// <param name="dialingPlanExternalPrefix">Préfixe de sortie (usuellement 0)</param>
        /// <param name="dialingPlanInternationalPrefix">Préfixe d'accès international</param>
        /// <param name="username">Nom de compte de l'administrateur du domaine</param>
        /// <param name="encryptedPassword">Mot de passe de l'administrateur crypté</param>
        public CQuickConfigResult TWS_RunQuickConfig(string companyName, string domainName, string pbxType, string pbxIpAddress,
            int dialingPlanInternalLength, string dialingPlanLocalCountryPrefix, string dialingPlanExternalPrefix,
            string dialingPlanInternationalPrefix, string username, string encryptedPassword)
        {
            return Channel.TWS_RunQuickConfig(companyName, domainName, pbxType, pbxIpAddress, dialingPlanInternalLength,
                dialingPlanLocalCountryPrefix, dialingPlanExternalPrefix, dialingPlanInternationalPrefix, username, encryptedPassword);
        }

        /// <summary>
        /// Crée une société, un domaine, un compte administrateur du domaine
        ///  et un trunk SIP
        /// </summary>
        /// <param name="companyName">Nom de la société</param>
        /// <param name="domainName">Nom du domaine</param>
        /// <param name="pbxType">Type de PBX</param>
        /// <param name="pbxIpAddress">Adresse IP du PBX</param>
        /// <param name="dialingPlanInternalLength">Longueur des numéros internes</param>
        /// <param name="dialingPlanLocalCountryPrefix">Préfixe téléphonique du pays</param>
        /// <param name="dialingPlanExternalPrefix">Préfixe de sortie (usuellement 0)</param>
        /// <param name="dialingPlanInternationalPrefix">Préfixe d'accès international</param>
        /// <param name="username">Nom de compte de l'administrateur du domaine</param>
        /// <param name="encryptedPassword">Mot de passe de l'administrateur crypté</param>
        public System.Threading.Tasks.Task<CQuickConfigResult> TWS_RunQuickConfigAsync(string companyName, string domainName, string pbxType, string pbxIpAddress,
            int dialingPlanInternalLength, string dialingPlanLocalCountryPrefix, string dialingPlanExternalPrefix,
            string dialingPlanInternationalPrefix, string username, string encryptedPassword)
        {
            return Channel.TWS_RunQuickConfigAsync(companyName, domainName, pbxType, pbxIpAddress, dialingPlanInternalLength,
                dialingPlanLocalCountryPrefix, dialingPlanExternalPrefix, dialingPlanInternationalPrefix, username, encryptedPassword);
        }

        #endregion

        #region miscs

        /// <summary>
        /// Récupère la liste des guids d'objets non autorisés à la navigation
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste des guids non autorisés à la navigation</returns>
        public string[] TWS_GetHiddenItems(string guidDomain)
        {
            return Channel.TWS_GetHiddenItems(guidDomain);
        }

        /// <summary>
        /// Récupère la liste des guids d'objets non autorisés à la navigation
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste des guids non autorisés à la navigation</returns>
        public System.Threading.Tasks.Task<string[]> TWS_GetHiddenItemsAsync(string guidDomain)
        {
            return Channel.TWS_GetHiddenItemsAsync(guidDomain);
        }

        /// <summary>
        /// Récupère les données minimales à partir d'un type et d'une liste de guids
        /// </summary>
        /// <param name="type">Type d'objet</param>
        /// <param name="guids">Identifiants</param>
        /// <returns>Tableau de données minimales</returns>
        public CMiniData[] TWS_GetMiniData(EGuidType type, string[] guids)
        {
            return Channel.TWS_GetMiniData(type, guids);
        }

        /// <summary>
        /// Récupère les données minimales à partir d'un type et d'une liste de guids
        /// </summary>
        /// <param name="type">Type d'objet</param>
        /// <param name="guids">Identifiants</param>
        /// <returns>Tableau de données minimales</returns>
        public System.Threading.Tasks.Task<CMiniData[]> TWS_GetMiniDataAsync(EGuidType type, string[] guids)
        {
            return Channel.TWS_GetMiniDataAsync(type, guids);
        }

        /// <summary>
        /// Récupère les miminal datas associées à un domaine
        /// </summary>
        /// <param name="guidTypes">Types d'objets</param>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Tableau d'objets miminales</returns>
        public CMiniData[] TWS_GetMiniDataByDomain(EGuidType[] guidTypes, string guidDomain)
        {
            return Channel.TWS_GetMiniDataByDomain(guidTypes, guidDomain);
        }

        /// <summary>
        /// Récupère les miminal datas associées à un domaine
        /// </summary>
        /// <param name="guidTypes">Types d'objets</param>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Tableau d'objets miminales</returns>
        public System.Threading.Tasks.Task<CMiniData[]> TWS_GetMiniDataByDomainAsync(EGuidType[] guidTypes, string guidDomain)
        {
            return Channel.TWS_GetMiniDataByDomainAsync(guidTypes, guidDomain);
        }

        /// <summary>
        /// Récupère les objets utilisant un numéro particulier
        /// </summary>
        /// <param name="deviceNumber">Numéro</param>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Tableau d'objets miminales</returns>
        public CMiniData[] TWS_GetDeviceUse(string deviceNumber, string guidDomain)
        {
            return Channel.TWS_GetDeviceUse(deviceNumber, guidDomain);
        }

        /// <summary>
        /// Récupère les objets utilisant un numéro particulier
        /// </summary>
        /// <param name="deviceNumber">Numéro</param>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Tableau d'objets miminales</returns>
        public System.Threading.Tasks.Task<CMiniData[]> TWS_GetDeviceUseAsync(string deviceNumber, string guidDomain)
        {
            return Channel.TWS_GetDeviceUseAsync(deviceNumber, guidDomain);
        }

        #endregion

        #region adminusers

        /// <summary>
        /// Récupère les comptes administrateurs
        /// </summary>
        /// <returns>Tableau de comptes administrateurs</returns>
        public CAdminUser[] TWS_GetAllAdminUsers()
        {
            return Channel.TWS_GetAllAdminUsers();
        }

        /// <summary>
        /// Récupère les comptes administrateurs
        /// </summary>
        /// <returns>Tableau de comptes administrateurs</returns>
        public System.Threading.Tasks.Task<CAdminUser[]> TWS_GetAllAdminUsersAsync()
        {
            return Channel.TWS_GetAllAdminUsersAsync();
        }

        /// <summary>
        /// Vérifie les informations d'identification d'un compte administrateurt
        /// </summary>
        /// <param name="username">Nom de compte</param>
        /// <param name="password">Mot de passe</param>
        /// <returns>Compte administrateur ou null</returns>
        public CAdminUser TWS_CheckAdminUser(string username, string password)
        {
            return Channel.TWS_CheckAdminUser(username, password);
        }

        /// <summary>
        /// Vérifie les informations d'identification d'un compte administrateurt
        /// </summary>
        /// <param name="username">Nom de compte</param>
        /// <param name="password">Mot de passe</param>
        /// <returns>Compte administrateur ou null</returns>
        public System.Threading.Tasks.Task<CAdminUser> TWS_CheckAdminUserAsync(string username, string password)
        {
            return Channel.TWS_CheckAdminUserAsync(username, password);
        }

        /// <summary>
        /// Sauvegarde un compte administrateur
        /// </summary>
        /// <param name="adminUser">Compte administrateur à sauvegarder</param>
        /// <returns>Compte administrateur sauvegardé</returns>
        public CAdminUser TWS_SaveAdminUser(CAdminUser adminUser)
        {
            return Channel.TWS_SaveAdminUser(adminUser);
        }

        /// <summary>
        /// Sauvegarde un compte administrateur
        /// </summary>
        /// <param name="adminUser">Compte administrateur à sauvegarder</param>
        /// <returns>Compte administrateur sauvegardé</returns>
        public System.Threading.Tasks.Task<CAdminUser> TWS_SaveAdminUserAsync(CAdminUser adminUser)
        {
            return Channel.TWS_SaveAdminUserAsync(adminUser);
        }

        /// <summary>
        /// Supprime des comptes administrateur
        /// </summary>
        /// <param name="guidsAdminUsers">Identifiant des comptes administrateurs à supprimer</param>
        /// <returns>Résultat</returns>
        public int TWS_DeleteAdminUsers(string[] guidsAdminUsers)
        {
            return Channel.TWS_DeleteAdminUsers(guidsAdminUsers);
        }

        /// <summary>
        /// Supprime des comptes administrateur
        /// </summary>
        /// <param name="guidsAdminUsers">Identifiant des comptes administrateurs à supprimer</param>
        /// <returns>Résultat</returns>
        public System.Threading.Tasks.Task<int> TWS_DeleteAdminUsersAsync(string[] guidsAdminUsers)
        {
            return Channel.TWS_DeleteAdminUsersAsync(guidsAdminUsers);
        }

        #endregion

        #region applications

        /// <summary>
        /// Récupère toutes les applications
        /// </summary>
        /// <returns>Tableau d'applications</returns>
        public CApplication[] TWS_GetAllApplications()
        {
            return Channel.TWS_GetAllApplications();
        }

        /// <summary>
        /// Récupère toutes les applications
        /// </summary>
        /// <returns>Tableau d'applications</returns>
        public System.Threading.Tasks.Task<CApplication[]> TWS_GetAllApplicationsAsync()
        {
            return Channel.TWS_GetAllApplicationsAsync();
        }

        /// <summary>
        /// Récupère une application par son nom court
        /// </summary>
        /// <param name="shortName">Nom court</param>
        /// <returns>Application</returns>
        public CApplication TWS_GetApplicationByShortName(string shortName)
        {
            return Channel.TWS_GetApplicationByShortName(shortName);
        }

        /// <summary>
        /// Récupère une application par son nom court
        /// </summary>
        /// <param name="shortName">Nom court</param>
        /// <returns>Application</returns>
        public System.Threading.Tasks.Task<CApplication> TWS_GetApplicationByShortNameAsync(string shortName)
        {
            return Channel.TWS_GetApplicationByShortNameAsync(shortName);
        }

        /// <summary>
        /// Sauvegarde une application
        /// </summary>
        /// <param name="application">Application à sauvegarder</param>
        /// <returns>Application sauvegardée</returns>
        public CApplication TWS_SaveApplication(CApplication application)
        {
            return Channel.TWS_SaveApplication(application);
        }

        /// <summary>
        /// Sauvegarde une application
        /// </summary>
        /// <param name="application">Application à sauvegarder</param>
        /// <returns>Application sauvegardée</returns>
        public System.Threading.Tasks.Task<CApplication> TWS_SaveApplicationAsync(CApplication application)
        {
            return Channel.TWS_SaveApplicationAsync(application);
        }

        /// <summary>
        /// Supprime des applications
        /// </summary>
        /// <param name="guidsApplications">Identifiants des applications à supprimer</param>
        /// <returns>Résultat</returns>
        public int TWS_DeleteApplications(string[] guidsApplications)
        {
            return Channel.TWS_DeleteApplications(guidsApplications);
        }

        /// <summary>
        /// Supprime des applications
        /// </summary>
        /// <param name="guidsApplications">Identifiants des applications à supprimer</param>
        /// <returns>Résultat</returns>
        public System.Threading.Tasks.Task<int> TWS_DeleteApplicationsAsync(string[] guidsApplications)
        {
            return Channel.TWS_DeleteApplicationsAsync(guidsApplications);
        }

        #endregion

        #region companies

        /// <summary>
        /// Récupère les sociétés
        /// </summary>
        /// <returns>Tableau de sociétés</returns>
        public CCompany[] TWS_GetAllCompanies()
        {
            return Channel.TWS_GetAllCompanies();
        }

        /// <summary>
        /// Récupère les sociétés
        /// </summary>
        /// <returns>Tableau de sociétés</returns>
        public System.Threading.Tasks.Task<CCompany[]> TWS_GetAllCompaniesAsync()
        {
            return Channel.TWS_GetAllCompaniesAsync();
        }

        /// <summary>
        /// Sauvegarde une société
        /// </summary>
        /// <param name="company">Société à sauvegarder</param>
        /// <returns>Société sauvegardée</returns>
        public CCompany TWS_SaveCompany(CCompany company)
        {
            return Channel.TWS_SaveCompany(company);
        }

        /// <summary>
        /// Sauvegarde une société
        /// </summary>
        /// <param name="company">Société à sauvegarder</param>
        /// <returns>Société sauvegardée</returns>
        public System.Threading.Tasks.Task<CCompany> TWS_SaveCompanyAsync(CCompany company)
        {
            return Channel.TWS_SaveCompanyAsync(company);
        }

        /// <summary>
        /// Supprime des sociétés
        /// </summary>
        /// <param name="guidsCompanies">Identifiants des sociétés à supprimer</param>
        /// <returns>Résultat</returns>
        public int TWS_DeleteCompanies(string[] guidsCompanies)
        {
            return Channel.TWS_DeleteCompanies(guidsCompanies);
        }

        /// <summary>
        /// Supprime des sociétés
        /// </summary>
        /// <param name="guidsCompanies">Identifiants des sociétés à supprimer</param>
        /// <returns>Résultat</returns>
        public System.Threading.Tasks.Task<int> TWS_DeleteCompaniesAsync(string[] guidsCompanies)
        {
            return Channel.TWS_DeleteCompaniesAsync(guidsCompanies);
        }

        /// <summary>
        /// Récupère la société par son identifiant
        /// </summary>
        /// <param name="guidCompany">Identifiant de société</param>
        /// <returns>Société</returns>
        public CCompany TWS_GetCompanyByGuid(string guidCompany)
        {
            return Channel.TWS_GetCompanyByGuid(guidCompany);
        }

        /// <summary>
        /// Récupère la société par son identifiant
        /// </summary>
        /// <param name="guidCompany">Identifiant de société</param>
        /// <returns>Société</returns>
        public System.Threading.Tasks.Task<CCompany> TWS_GetCompanyByGuidAsync(string guidCompany)
        {
            return Channel.TWS_GetCompanyByGuidAsync(guidCompany);
        } 

        #endregion

        #region domains

        /// <summary>
        /// Récupère les domaines associés à une société
        /// </summary>
        /// <param name="guidCompany">Identifiant de la société</param>
        /// <returns>Tableau de domaines</returns>
        public CDomain[] TWS_GetDomainsByCompany(string guidCompany)
        {
            return Channel.TWS_GetDomainsByCompany(guidCompany);
        }

        /// <summary>
        /// Récupère les domaines associés à une société
        /// </summary>
        /// <param name="guidCompany">Identifiant de la société</param>
        /// <returns>Tableau de domaines</returns>
        public System.Threading.Tasks.Task<CDomain[]> TWS_GetDomainsByCompanyAsync(string guidCompany)
        {
            return Channel.TWS_GetDomainsByCompanyAsync(guidCompany);
        }

        /// <summary>
        /// Crée un domaine
        /// </summary>
        /// <param name="domain">Domaine à sauvegarder</param>
        /// <param name="dialingPlanInternalLength">Longueur des numéros internes</param>
        /// <param name="dialingPlanLocalCountryPrefix">Préfixe téléphonique du pays</param>
        /// <param name="dialingPlanExternalPrefix">Préfixe de sortie (usuellement 0)</param>
        /// <param name="dialingPlanInternationalPrefix">Préfixe d'accès international</param>
        /// <returns>Domaine sauvegardé</returns>
        public CDomain TWS_CreateDomain(CDomain domain, int dialingPlanInternalLength, string dialingPlanLocalCountryPrefix,
            string dialingPlanExternalPrefix, string dialingPlanInternationalPrefix)
        {
            return Channel.TWS_CreateDomain(domain, dialingPlanInternalLength, dialingPlanLocalCountryPrefix,
                dialingPlanExternalPrefix, dialingPlanInternationalPrefix);
        }

        /// <summary>
        /// Crée un domaine
        /// </summary>
        /// <param name="domain">Domaine à sauvegarder</param>
        /// <param name="dialingPlanInternalLength">Longueur des numéros internes</param>
        /// <param name="dialingPlanLocalCountryPrefix">Préfixe téléphonique du pays</param>
        /// <param name="dialingPlanExternalPrefix">Préfixe de sortie (usuellement 0)</param>
        /// <param name="dialingPlanInternationalPrefix">Préfixe d'accès international</param>
        /// <returns>Domaine sauvegardé</returns>
        public System.Threading.Tasks.Task<CDomain> TWS_CreateDomainAsync(CDomain domain, int dialingPlanInternalLength, string dialingPlanLocalCountryPrefix,
            string dialingPlanExternalPrefix, string dialingPlanInternationalPrefix)
        {
            return Channel.TWS_CreateDomainAsync(domain, dialingPlanInternalLength, dialingPlanLocalCountryPrefix,
                dialingPlanExternalPrefix, dialingPlanInternationalPrefix);
        }

        /// <summary>
        /// Sauvegarde un domaine
        /// </summary>
        /// <param name="domain">Domaine à sauvegarder</param>
        /// <returns>Domaine sauvegardé</returns>
        public CDomain TWS_SaveDomain(CDomain domain)
        {
            return Channel.TWS_SaveDomain(domain);
        }

        /// <summary>
        /// Sauvegarde un domaine
        /// </summary>
        /// <param name="domain">Domaine à sauvegarder</param>
        /// <returns>Domaine sauvegardé</returns>
        public System.Threading.Tasks.Task<CDomain> TWS_SaveDomainAsync(CDomain domain)
        {
            return Channel.TWS_SaveDomainAsync(domain);
        }

        /// <summary>
        /// Supprime des domaines
        /// </summary>
        /// <param name="guidsDomains">Identifiants des domaines à supprimer</param>
        /// <returns>Résultat</returns>
        public int TWS_DeleteDomains(string[] guidsDomains)
        {
            return Channel.TWS_DeleteDomains(guidsDomains);
        }

        /// <summary>
        /// Supprime des domaines
        /// </summary>
        /// <param name="guidsDomains">Identifiants des domaines à supprimer</param>
        /// <returns>Résultat</returns>
        public System.Threading.Tasks.Task<int> TWS_DeleteDomainsAsync(string[] guidsDomains)
        {
            return Channel.TWS_DeleteDomainsAsync(guidsDomains);
        }

        #endregion

        #region tokens

        /// <summary>
        /// Récupère le token associé à un utilisateur
        /// </summary>
        /// <param name="guidUser">Identifiant de l'utilisateur</param>
        /// <returns>Token</returns>
        public CToken TWS_GetTokenByUser(string guidUser)
        {
            return Channel.TWS_GetTokenByUser(guidUser);
        }

        /// <summary>
        /// Récupère le token associé à un utilisateur
        /// </summary>
        /// <param name="guidUser">Identifiant de l'utilisateur</param>
        /// <returns>Token</returns>
        public System.Threading.Tasks.Task<CToken> TWS_GetTokenByUserAsync(string guidUser)
        {
            return Channel.TWS_GetTokenByUserAsync(guidUser);
        } 

        #endregion

        #region users

        /// <summary>
        /// Récupère un utilisateur a partir du numéro du poste associé
        /// </summary>
        /// <param name="deviceNumber">Numéro de poste</param>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Utilisateur</returns>
        public CContact TWS_GetUserByDeviceNumber(string deviceNumber, string guidDomain)
        {
            return Channel.TWS_GetUserByDeviceNumber(deviceNumber, guidDomain);
        }

        /// <summary>
        /// Récupère un utilisateur a partir du numéro du poste associé
        /// </summary>
        /// <param name="deviceNumber">Numéro de poste</param>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Utilisateur</returns>
        public System.Threading.Tasks.Task<CContact> TWS_GetUserByDeviceNumberAsync(string deviceNumber, string guidDomain)
        {
            return Channel.TWS_GetUserByDeviceNumberAsync(deviceNumber, guidDomain);
        }

        /// <summary>
        /// Récupère un utilisateur à partir du nom de compte de messagerie
        /// </summary>
        /// <param name="userName">Nom de compte de messagerie</param>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Utilisateur</returns>
        public CContact TWS_GetUserByUserName(string userName, string guidDomain)
        {
            return Channel.TWS_GetUserByUserName(userName, guidDomain);
        }

        /// <summary>
        /// Récupère un utilisateur à partir du nom de compte de messagerie
        /// </summary>
        /// <param name="userName">Nom de compte de messagerie</param>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Utilisateur</returns>
        public System.Threading.Tasks.Task<CContact> TWS_GetUserByUserNameAsync(string userName, string guidDomain)
        {
            return Channel.TWS_GetUserByUserNameAsync(userName, guidDomain);
        }

        /// <summary>
        /// Récupère les utilisateurs d'un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Tableau d'utilisateurs</returns>
        public CContact[] TWS_GetUsersByDomain(string guidDomain)
        {
            return Channel.TWS_GetUsersByDomain(guidDomain);
        }

        /// <summary>
        /// Récupère les utilisateurs d'un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Tableau d'utilisateurs</returns>
        public System.Threading.Tasks.Task<CContact[]> TWS_GetUsersByDomainAsync(string guidDomain)
        {
            return Channel.TWS_GetUsersByDomainAsync(guidDomain);
        }

        /// <summary>
        /// Récupère les utilisateurs d'un domaine associés à un serveur de communication
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <param name="guidPbxLink">Identifiant du serveur de communication</param>
        /// <returns>Tableau d'utilisateurs</returns>
        public CContact[] TWS_GetUsersByDomainAndPbxLink(string guidDomain, string guidPbxLink)
        {
            return Channel.TWS_GetUsersByDomainAndPbxLink(guidDomain, guidPbxLink);
        }

        /// <summary>
        /// Récupère les utilisateurs d'un domaine associés à un serveur de communication
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <param name="guidPbxLink">Identifiant du serveur de communication</param>
        /// <returns>Tableau d'utilisateurs</returns>
        public System.Threading.Tasks.Task<CContact[]> TWS_GetUsersByDomainAndPbxLinkAsync(string guidDomain, string guidPbxLink)
        {
            return Channel.TWS_GetUsersByDomainAndPbxLinkAsync(guidDomain, guidPbxLink);
        }

        /// <summary>
        /// Compte les utilisateurs associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Nombre d'utilisateurs</returns>
        public int TWS_CountUsersByDomain(string guidDomain)
        {
            return Channel.TWS_CountUsersByDomain(guidDomain);
        }

        /// <summary>
        /// Compte les utilisateurs associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Nombre d'utilisateurs</returns>
        public System.Threading.Tasks.Task<int> TWS_CountUsersByDomainAsync(string guidDomain)
        {
            return Channel.TWS_CountUsersByDomainAsync(guidDomain);
        }

        /// <summary>
        /// Sauvegarde un utilisateur
        /// </summary>
        /// <param name="user">Utilisateur</param>
        /// <returns>Résultat</returns>
        public CContact TWS_SaveUser(CContact user)
        {
            return Channel.TWS_SaveUser(user);
        }

        /// <summary>
        /// Sauvegarde un utilisateur
        /// </summary>
        /// <param name="user">Utilisateur</param>
        /// <returns>Résultat</returns>
        public System.Threading.Tasks.Task<CContact> TWS_SaveUserAsync(CContact user)
        {
            return Channel.TWS_SaveUserAsync(user);
        }

        /// <summary>
        /// Sauvegarde un contact
        /// </summary>
        /// <param name="contact">Contact</param>
        /// <returns>Résultat</returns>
        public CContact TWS_SaveContact(CContact contact)
        {
            return Channel.TWS_SaveContact(contact);
        }

        /// <summary>
        /// Sauvegarde un contact
        /// </summary>
        /// <param name="contact">Contact</param>
        /// <returns>Résultat</returns>
        public System.Threading.Tasks.Task<CContact> TWS_SaveContactAsync(CContact contact)
        {
            return Channel.TWS_SaveContactAsync(contact);
        }

        /// <summary>
        /// Supprime des utilisateurs
        /// </summary>
        /// <param name="guidsUsers">Identifiants des utilisateurs à supprimer</param>
        /// <returns>Résultat</returns>
        public int TWS_DeleteUsers(string[] guidsUsers)
        {
            return Channel.TWS_DeleteUsers(guidsUsers);
        }

        /// <summary>
        /// Supprime des utilisateurs
        /// </summary>
        /// <param name="guidsUsers">Identifiants des utilisateurs à supprimer</param>
        /// <returns>Résultat</returns>
        public System.Threading.Tasks.Task<int> TWS_DeleteUsersAsync(string[] guidsUsers)
        {
            return Channel.TWS_DeleteUsersAsync(guidsUsers);
        }

        /// <summary>
        /// Supprime les utilisateurs désactivés
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Nombre d'utilisateurs désactivés supprimés</returns>
        public int TWS_DeleteDisabledUsers(string guidDomain)
        {
            return Channel.TWS_DeleteDisabledUsers(guidDomain);
        }

        /// <summary>
        /// Supprime les utilisateurs désactivés
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Nombre d'utilisateurs désactivés supprimés</returns>
        public System.Threading.Tasks.Task<int> TWS_DeleteDisabledUsersAsync(string guidDomain)
        {
            return Channel.TWS_DeleteDisabledUsersAsync(guidDomain);
        }

        /// <summary>
        /// Désactive tous les utilisateurs
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Nombre d'utilisateurs désactivés</returns>
        public int TWS_DisableUsers(string guidDomain)
        {
            return Channel.TWS_DisableUsers(guidDomain);
        }

        /// <summary>
        /// Désactive tous les utilisateurs
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Nombre d'utilisateurs désactivés</returns>
        public System.Threading.Tasks.Task<int> TWS_DisableUsersAsync(string guidDomain)
        {
            return Channel.TWS_DisableUsersAsync(guidDomain);
        }

        /// <summary>
        /// Active tous les utilisateurs
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Nombre d'utilisateurs activés</returns>
        public int TWS_EnableUsers(string guidDomain)
        {
            return Channel.TWS_EnableUsers(guidDomain);
        }

        /// <summary>
        /// Active tous les utilisateurs
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Nombre d'utilisateurs activés</returns>
        public System.Threading.Tasks.Task<int> TWS_EnableUsersAsync(string guidDomain)
        {
            return Channel.TWS_EnableUsersAsync(guidDomain);
        }

        #endregion

        #region owners

        /// <summary>
        /// Récupère les groupes associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Tableau de groupes d'utilisateurs</returns>
        public CGroup[] TWS_GetGroupsByDomain(string guidDomain)
        {
            return Channel.TWS_GetGroupsByDomain(guidDomain);
        }

        /// <summary>
        /// Récupère les groupes associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Tableau de groupes d'utilisateurs</returns>
        public System.Threading.Tasks.Task<CGroup[]> TWS_GetGroupsByDomainAsync(string guidDomain)
        {
            return Channel.TWS_GetGroupsByDomainAsync(guidDomain);
        }

        /// <summary>
        /// Sauvegarde un groupe
        /// </summary>
        /// <param name="group">Groupe</param>
        /// <returns>Résultat</returns>
        public CGroup TWS_SaveGroup(CGroup group)
        {
            return Channel.TWS_SaveGroup(group);
        }

        /// <summary>
        /// Sauvegarde un groupe
        /// </summary>
        /// <param name="group">Groupe</param>
        /// <returns>Résultat</returns>
        public System.Threading.Tasks.Task<CGroup> TWS_SaveGroupAsync(CGroup group)
        {
            return Channel.TWS_SaveGroupAsync(group);
        }

        /// <summary>
        /// Supprime des groupes
        /// </summary>
        /// <param name="guidsGroups">Identifiants des groupes à supprimer</param>
        /// <returns>Résultat</returns>
        public int TWS_DeleteGroups(string[] guidsGroups)
        {
            return Channel.TWS_DeleteGroups(guidsGroups);
        }

        /// <summary>
        /// Supprime des groupes
        /// </summary>
        /// <param name="guidsGroups">Identifiants des groupes à supprimer</param>
        /// <returns>Résultat</returns>
        public System.Threading.Tasks.Task<int> TWS_DeleteGroupsAsync(string[] guidsGroups)
        {
            return Channel.TWS_DeleteGroupsAsync(guidsGroups);
        }

        /// <summary>
        /// Récupère les identifiants des utilisateurs d'un groupe
        /// </summary>
        /// <param name="guidGroup">Identifiant du groupe</param>
        /// <returns>Liste d'identifiants d'utilisateurs</returns>
        public string[] TWS_GetUsersGuidsByGroup(string guidGroup)
        {
            return Channel.TWS_GetUsersGuidsByGroup(guidGroup);
        }

        /// <summary>
        /// Récupère les identifiants des utilisateurs d'un groupe
        /// </summary>
        /// <param name="guidGroup">Identifiant du groupe</param>
        /// <returns>Liste d'identifiants d'utilisateurs</returns>
        public System.Threading.Tasks.Task<string[]> TWS_GetUsersGuidsByGroupAsync(string guidGroup)
        {
            return Channel.TWS_GetUsersGuidsByGroupAsync(guidGroup);
        }

        /// <summary>
        /// Récupère les identifiants des groupes d'un utilisateur
        /// </summary>
        /// <param name="guidUser">Identifiant de l'utilisateur</param>
        /// <returns>Liste d'identifiants de groupes</returns>
        public string[] TWS_GetGroupsGuidsByUser(string guidUser)
        {
            return Channel.TWS_GetGroupsGuidsByUser(guidUser);
        }

        /// <summary>
        /// Récupère les identifiants des groupes d'un utilisateur
        /// </summary>
        /// <param name="guidUser">Identifiant de l'utilisateur</param>
        /// <returns>Liste d'identifiants de groupes</returns>
        public System.Threading.Tasks.Task<string[]> TWS_GetGroupsGuidsByUserAsync(string guidUser)
        {
            return Channel.TWS_GetGroupsGuidsByUserAsync(guidUser);
        }

        /// <summary>
        /// Ajoute des utilisateurs a un groupe
        /// </summary>
        /// <param name="guidsUsers">Identifiants des utilisateurs</param>
        /// <param name="guidGroup">Identifiant du groupe</param>
        /// <returns>Résultat</returns>
        public int TWS_AddUsersToGroup(string[] guidsUsers, string guidGroup)
        {
            return Channel.TWS_AddUsersToGroup(guidsUsers, guidGroup);
        }

        /// <summary>
        /// Ajoute des utilisateurs a un groupe
        /// </summary>
        /// <param name="guidsUsers">Identifiants des utilisateurs</param>
        /// <param name="guidGroup">Identifiant du groupe</param>
        /// <returns>Résultat</returns>
        public System.Threading.Tasks.Task<int> TWS_AddUsersToGroupAsync(string[] guidsUsers, string guidGroup)
        {
            return Channel.TWS_AddUsersToGroupAsync(guidsUsers, guidGroup);
        }

        /// <summary>
        /// Ajoute un utilisateur à des groupes
        /// </summary>
        /// <param name="guidUser">Identifiant de l'utilisateur</param>
        /// <param name="guidsGroups">Identifiants des groupes</param>
        /// <returns>Résultat</returns>
        public int TWS_AddUserToGroups(string guidUser, string[] guidsGroups)
        {
            return Channel.TWS_AddUserToGroups(guidUser, guidsGroups);
        }

        /// <summary>
        /// Ajoute un utilisateur à des groupes
        /// </summary>
        /// <param name="guidUser">Identifiant de l'utilisateur</param>
        /// <param name="guidsGroups">Identifiants des groupes</param>
        /// <returns>Résultat</returns>
        public System.Threading.Tasks.Task<int> TWS_AddUserToGroupsAsync(string guidUser, string[] guidsGroups)
        {
            return Channel.TWS_AddUserToGroupsAsync(guidUser, guidsGroups);
        }

        /// <summary>
        /// Supprime des utilisateurs d'un groupe
        /// </summary>
        /// <param name="guidsUsers">Identifiants des utilisateurs</param>
        /// <param name="guidGroup">Identifiants du groupe</param>
        /// <returns>Résultat</returns>
        public int TWS_RemoveUsersFromGroup(string[] guidsUsers, string guidGroup)
        {
            return Channel.TWS_RemoveUsersFromGroup(guidsUsers, guidGroup);
        }

        /// <summary>
        /// Supprime des utilisateurs d'un groupe
        /// </summary>
        /// <param name="guidsUsers">Identifiants des utilisateurs</param>
        /// <param name="guidGroup">Identifiants du groupe</param>
        /// <returns>Résultat</returns>
        public System.Threading.Tasks.Task<int> TWS_RemoveUsersFromGroupAsync(string[] guidsUsers, string guidGroup)
        {
            return Channel.TWS_RemoveUsersFromGroupAsync(guidsUsers, guidGroup);
        }

        /// <summary>
        /// Supprimer un utilisateur des groupes
        /// </summary>
        /// <param name="guidUser">Identifiant d'un utilisateur</param>
        /// <param name="guidsGroups">Identifiants des groupes</param>
        /// <returns>Résultat</returns>
        public int TWS_RemoveUserFromGroups(string guidUser, string[] guidsGroups)
        {
            return Channel.TWS_RemoveUserFromGroups(guidUser, guidsGroups);
        }

        /// <summary>
        /// Supprimer un utilisateur des groupes
        /// </summary>
        /// <param name="guidUser">Identifiant d'un utilisateur</param>
        /// <param name="guidsGroups">Identifiants des groupes</param>
        /// <returns>Résultat</returns>
        public System.Threading.Tasks.Task<int> TWS_RemoveUserFromGroupsAsync(string guidUser, string[] guidsGroups)
        {
            return Channel.TWS_RemoveUserFromGroupsAsync(guidUser, guidsGroups);
        } 

        #endregion

        #region directories

        /// <summary>
        /// Récupère les annuaires d'import d'utilisateurs associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Tableau d'annuaires</returns>
        public CDirectory[] TWS_GetUserImportsByDomain(string guidDomain)
        {
            return Channel.TWS_GetUserImportsByDomain(guidDomain);
        }

        /// <summary>
        /// Récupère les annuaires d'import d'utilisateurs associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Tableau d'annuaires</returns>
        public System.Threading.Tasks.Task<CDirectory[]> TWS_GetUserImportsByDomainAsync(string guidDomain)
        {
            return Channel.TWS_GetUserImportsByDomainAsync(guidDomain);
        }

        /// <summary>
        /// Récupère les annuaires associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Tableau d'annuaires</returns>
        public CDirectory[] TWS_GetDirectoriesByDomain(string guidDomain)
        {
            return Channel.TWS_GetDirectoriesByDomain(guidDomain);
        }

        /// <summary>
        /// Récupère les annuaires associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Tableau d'annuaires</returns>
        public System.Threading.Tasks.Task<CDirectory[]> TWS_GetDirectoriesByDomainAsync(string guidDomain)
        {
            return Channel.TWS_GetDirectoriesByDomainAsync(guidDomain);
        }

        /// <summary>
        /// Récupère un annuaire à partir de son identifiant
        /// </summary>
        /// <param name="guidDirectory">Identifiant</param>
        /// <returns>Annuaire</returns>
        public CDirectory TWS_GetDirectoryByGuid(string guidDirectory)
        {
            return Channel.TWS_GetDirectoryByGuid(guidDirectory);
        }

        /// <summary>
        /// Récupère un annuaire à partir de son identifiant
        /// </summary>
        /// <param name="guidDirectory">Identifiant</param>
        /// <returns>Annuaire</returns>
        public System.Threading.Tasks.Task<CDirectory> TWS_GetDirectoryByGuidAsync(string guidDirectory)
        {
            return Channel.TWS_GetDirectoryByGuidAsync(guidDirectory);
        }

        /// <summary>
        /// Sauvegarde un annuaire
        /// </summary>
        /// <param name="directory">Annuaire</param>
        /// <returns>Résultat contenant l'annuaire</returns>
        public CDirectory TWS_SaveDirectory(CDirectory directory)
        {
            return Channel.TWS_SaveDirectory(directory);
        }

        /// <summary>
        /// Sauvegarde un annuaire
        /// </summary>
        /// <param name="directory">Annuaire</param>
        /// <returns>Résultat contenant l'annuaire</returns>
        public System.Threading.Tasks.Task<CDirectory> TWS_SaveDirectoryAsync(CDirectory directory)
        {
            return Channel.TWS_SaveDirectoryAsync(directory);
        }

        /// <summary>
        /// Sauvegarde un annuaire avec la source de données
        /// </summary>
        /// <param name="directory">Annuaire</param>
        /// <param name="dataFile">Fichier contenant les données</param>
        /// <param name="fileExtension">Extension de fichier</param>
        /// <returns>Résultat contenant l'annuaire sauvegardé</returns>
        public CDirectory TWS_SaveDirectoryWithSource(CDirectory directory, byte[] dataFile, string fileExtension)
        {
            return Channel.TWS_SaveDirectoryWithSource(directory, dataFile, fileExtension);
        }

        /// <summary>
        /// Sauvegarde un annuaire avec la source de données
        /// </summary>
        /// <param name="directory">Annuaire</param>
        /// <param name="dataFile">Fichier contenant les données</param>
        /// <param name="fileExtension">Extension de fichier</param>
        /// <returns>Résultat contenant l'annuaire sauvegardé</returns>
        public System.Threading.Tasks.Task<CDirectory> TWS_SaveDirectoryWithSourceAsync(CDirectory directory, byte[] dataFile, string fileExtension)
        {
            return Channel.TWS_SaveDirectoryWithSourceAsync(directory, dataFile, fileExtension);
        }

        /// <summary>
        /// Supprime des annuaires
        /// </summary>
        /// <param name="guidsDirectories">Identifiants des annuaires à supprimer</param>
        public int TWS_DeleteDirectories(string[] guidsDirectories)
        {
            return Channel.TWS_DeleteDirectories(guidsDirectories);
        }

        /// <summary>
        /// Supprime des annuaires
        /// </summary>
        /// <param name="guidsDirectories">Identifiants des annuaires à supprimer</param>
        public System.Threading.Tasks.Task<int> TWS_DeleteDirectoriesAsync(string[] guidsDirectories)
        {
            return Channel.TWS_DeleteDirectoriesAsync(guidsDirectories);
        }

        /// <summary>
        /// Teste la présence des fichiers Google Apps dans l'emplacement prévu
        /// </summary>
        /// <param name="guidDirectory">Identifiant de l'annuaire</param>
        /// <param name="domainGuid">Identifiant du domaine</param>
        /// <returns>Succès ou échec de la présence des fichiers</returns>
        public CResult<bool> TWS_GetGoogleAppsFile(string guidDirectory, string domainGuid)
        {
            return Channel.TWS_GetGoogleAppsFile(guidDirectory, domainGuid);
        }

        /// <summary>
        /// Teste la présence des fichiers Google Apps dans l'emplacement prévu
        /// </summary>
        /// <param name="guidDirectory">Identifiant de l'annuaire</param>
        /// <param name="domainGuid">Identifiant du domaine</param>
        /// <returns>Succès ou échec de la présence des fichiers</returns>
        public System.Threading.Tasks.Task<CResult<bool>> TWS_GetGoogleAppsFileAsync(string guidDirectory, string domainGuid)
        {
            return Channel.TWS_GetGoogleAppsFileAsync(guidDirectory, domainGuid);
        } 

        #endregion

        #region authorizations

        /// <summary>
        /// Récupère les données minimales autorisées à partir d'un objet
        /// </summary>
        /// <param name="guidWhatType">Type de l'ojet</param>
        /// <param name="guidWhat">Identifiant de l'objet</param>
        /// <param name="guidWhoTypes">Types d'utilisateurs</param>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Tableau de données minimales</returns>
        public CMiniData[] TWS_GetAuthorizedMiniDataBySomething(EGuidType guidWhatType, string guidWhat, EGuidType[] guidWhoTypes, string guidDomain)
        {
            return Channel.TWS_GetAuthorizedMiniDataBySomething(guidWhatType, guidWhat, guidWhoTypes, guidDomain);
        }

        /// <summary>
        /// Récupère les données minimales autorisées à partir d'un objet
        /// </summary>
        /// <param name="guidWhatType">Type de l'ojet</param>
        /// <param name="guidWhat">Identifiant de l'objet</param>
        /// <param name="guidWhoTypes">Types d'utilisateurs</param>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Tableau de données minimales</returns>
        public System.Threading.Tasks.Task<CMiniData[]> TWS_GetAuthorizedMiniDataBySomethingAsync(EGuidType guidWhatType, string guidWhat, EGuidType[] guidWhoTypes, string guidDomain)
        {
            return Channel.TWS_GetAuthorizedMiniDataBySomethingAsync(guidWhatType, guidWhat, guidWhoTypes, guidDomain);
        }

        /// <summary>
        /// Ajoute des autorisations
        /// </summary>
        /// <param name="authorizations">Tableau d'autorisations</param>
        /// <returns>Résultat</returns>
        public int TWS_AddAuthorizations(CAuthorization[] authorizations)
        {
            return Channel.TWS_AddAuthorizations(authorizations);
        }

        /// <summary>
        /// Ajoute des autorisations
        /// </summary>
        /// <param name="authorizations">Tableau d'autorisations</param>
        /// <returns>Résultat</returns>
        public System.Threading.Tasks.Task<int> TWS_AddAuthorizationsAsync(CAuthorization[] authorizations)
        {
            return Channel.TWS_AddAuthorizationsAsync(authorizations);
        }

        /// <summary>
        /// Supprime les autorisations faites aux utilisateurs ou groupes pour un objet
        /// </summary>
        /// <param name="guidsWho">Identifiants des utilisateurs ou groupes</param>
        /// <param name="guidWhat">Identifiant de l'objet</param>
        /// <param name="guidWhatType">Type d'objet</param>
        /// <returns>Résultat</returns>
        public int TWS_RemoveAuthorizations(string[] guidsWho, string guidWhat, EGuidType guidWhatType)
        {
            return Channel.TWS_RemoveAuthorizations(guidsWho, guidWhat, guidWhatType);
        }

        /// <summary>
        /// Supprime les autorisations faites aux utilisateurs ou groupes pour un objet
        /// </summary>
        /// <param name="guidsWho">Identifiants des utilisateurs ou groupes</param>
        /// <param name="guidWhat">Identifiant de l'objet</param>
        /// <param name="guidWhatType">Type d'objet</param>
        /// <returns>Résultat</returns>
        public System.Threading.Tasks.Task<int> TWS_RemoveAuthorizationsAsync(string[] guidsWho, string guidWhat, EGuidType guidWhatType)
        {
            return Channel.TWS_RemoveAuthorizationsAsync(guidsWho, guidWhat, guidWhatType);
        }

        /// <summary>
        /// Supprime des autorisations
        /// </summary>
        /// <param name="guidsAuthorizations">Identifiants des autorisations à supprimer</param>
        /// <returns>Nombre de suppressions</returns>
        public int TWS_DeleteAuthorizations(string[] guidsAuthorizations)
        {
            return Channel.TWS_DeleteAuthorizations(guidsAuthorizations);
        }

        /// <summary>
        /// Supprime des autorisations
        /// </summary>
        /// <param name="guidsAuthorizations">Identifiants des autorisations à supprimer</param>
        /// <returns>Nombre de suppressions</returns>
        public System.Threading.Tasks.Task<int> TWS_DeleteAuthorizationsAsync(string[] guidsAuthorizations)
        {
            return Channel.TWS_DeleteAuthorizationsAsync(guidsAuthorizations);
        }

        #endregion

        #region pbxlinks

        /// <summary>
        /// Récupère les serveurs de communication associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Tableau de serveurs de communication</returns>
        public CPbxLink[] TWS_GetPbxLinksByDomain(string guidDomain)
        {
            return Channel.TWS_GetPbxLinksByDomain(guidDomain);
        }

        /// <summary>
        /// Récupère les serveurs de communication associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Tableau de serveurs de communication</returns>
        public System.Threading.Tasks.Task<CPbxLink[]> TWS_GetPbxLinksByDomainAsync(string guidDomain)
        {
            return Channel.TWS_GetPbxLinksByDomainAsync(guidDomain);
        }

        /// <summary>
        /// Récupère les serveurs de communication associés à un domaine mais uniquement
        /// ceux correspondant à un type particulier de protocole TAPI Double IP
        /// </summary>
        public CPbxLink[] TWS_GetPbxLinksByProtocol(string guidDomain, EProtocol protocol)
        {
            return Channel.TWS_GetPbxLinksByProtocol(guidDomain, protocol);
        }

        /// <summary>
        /// Récupère les serveurs de communication associés à un domaine mais uniquement
        /// ceux correspondant à un type particulier de protocole TAPI Double IP
        /// </summary>
        public System.Threading.Tasks.Task<CPbxLink[]> TWS_GetPbxLinksByProtocolAsync(string guidDomain, EProtocol protocol)
        {
            return Channel.TWS_GetPbxLinksByProtocolAsync(guidDomain, protocol);
        }

        /// <summary>
        /// Sauvegarde un serveur de communication
        /// </summary>
        /// <param name="pbxLink">Serveur de communication</param>
        /// <returns>Résultat</returns>
        public CPbxLink TWS_SavePbxLink(CPbxLink pbxLink)
        {
            return Channel.TWS_SavePbxLink(pbxLink);
        }

        /// <summary>
        /// Sauvegarde un serveur de communication
        /// </summary>
        /// <param name="pbxLink">Serveur de communication</param>
        /// <returns>Résultat</returns>
        public System.Threading.Tasks.Task<CPbxLink> TWS_SavePbxLinkAsync(CPbxLink pbxLink)
        {
            return Channel.TWS_SavePbxLinkAsync(pbxLink);
        }

        /// <summary>
        /// Supprime des serveurs de communication
        /// </summary>
        /// <param name="guidsPbxLinks">Identifiants des serveurs de communication à supprimer</param>
        /// <returns>Résultat</returns>
        public int TWS_DeletePbxLinks(string[] guidsPbxLinks)
        {
            return Channel.TWS_DeletePbxLinks(guidsPbxLinks);
        }

        /// <summary>
        /// Supprime des serveurs de communication
        /// </summary>
        /// <param name="guidsPbxLinks">Identifiants des serveurs de communication à supprimer</param>
        /// <returns>Résultat</returns>
        public System.Threading.Tasks.Task<int> TWS_DeletePbxLinksAsync(string[] guidsPbxLinks)
        {
            return Channel.TWS_DeletePbxLinksAsync(guidsPbxLinks);
        }

        /// <summary>
        /// Récupère les noms d'utilisateurs associés a un serveur de communication
        /// </summary>
        /// <param name="guidPbxLink">Identifiant du serveur de communication</param>
        /// <returns>Tableau de noms de compte</returns>
        public string[] TWS_GetUsernamesUsedPbxLink(string guidPbxLink)
        {
            return Channel.TWS_GetUsernamesUsedPbxLink(guidPbxLink);
        }

        /// <summary>
        /// Récupère les noms d'utilisateurs associés a un serveur de communication
        /// </summary>
        /// <param name="guidPbxLink">Identifiant du serveur de communication</param>
        /// <returns>Tableau de noms de compte</returns>
        public System.Threading.Tasks.Task<string[]> TWS_GetUsernamesUsedPbxLinkAsync(string guidPbxLink)
        {
            return Channel.TWS_GetUsernamesUsedPbxLinkAsync(guidPbxLink);
        } 

        #endregion

        #region dialingplans

        /// <summary>
        /// Récupère le plan d'appel associé à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Plan d'appel</returns>
        public CDialingPlan TWS_GetDialingPlanByDomain(string guidDomain)
        {
            return Channel.TWS_GetDialingPlanByDomain(guidDomain);
        }

        /// <summary>
        /// Récupère le plan d'appel associé à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Plan d'appel</returns>
        public System.Threading.Tasks.Task<CDialingPlan> TWS_GetDialingPlanByDomainAsync(string guidDomain)
        {
            return Channel.TWS_GetDialingPlanByDomainAsync(guidDomain);
        }

        /// <summary>
        /// Récupère un plan d'appel
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <param name="guid">Identifiant du plan d'appel</param>
        /// <returns>Plan d'appel</returns>
        public CDialingPlan TWS_GetDialingPlan(string guidDomain, string guid)
        {
            return Channel.TWS_GetDialingPlan(guidDomain, guid);
        }

        /// <summary>
        /// Récupère un plan d'appel
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <param name="guid">Identifiant du plan d'appel</param>
        /// <returns>Plan d'appel</returns>
        public System.Threading.Tasks.Task<CDialingPlan> TWS_GetDialingPlanAsync(string guidDomain, string guid)
        {
            return Channel.TWS_GetDialingPlanAsync(guidDomain, guid);
        }

        /// <summary>
        /// Récupère les plans d'appels associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Tableau de plans d'appels</returns>
        public CDialingPlan[] TWS_GetDialingPlansByDomain(string guidDomain)
        {
            return Channel.TWS_GetDialingPlansByDomain(guidDomain);
        }

        /// <summary>
        /// Récupère les plans d'appels associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Tableau de plans d'appels</returns>
        public System.Threading.Tasks.Task<CDialingPlan[]> TWS_GetDialingPlansByDomainAsync(string guidDomain)
        {
            return Channel.TWS_GetDialingPlansByDomainAsync(guidDomain);
        }

        /// <summary>
        /// Sauvegarde un plan d'appel
        /// </summary>
        /// <param name="dialingPlan">Plan d'appel</param>
        /// <returns>Plan d'appel</returns>
        public CDialingPlan TWS_SaveDialingPlan(CDialingPlan dialingPlan)
        {
            return Channel.TWS_SaveDialingPlan(dialingPlan);
        }

        /// <summary>
        /// Sauvegarde un plan d'appel
        /// </summary>
        /// <param name="dialingPlan">Plan d'appel</param>
        /// <returns>Plan d'appel</returns>
        public System.Threading.Tasks.Task<CDialingPlan> TWS_SaveDialingPlanAsync(CDialingPlan dialingPlan)
        {
            return Channel.TWS_SaveDialingPlanAsync(dialingPlan);
        }

        /// <summary>
        /// Supprime des plans d'appel
        /// </summary>
        /// <param name="guidsDialingPlans">Identifiants des plans d'appel à supprimer</param>
        /// <returns>Résultat</returns>
        public int TWS_DeleteDialingPlans(string[] guidsDialingPlans)
        {
            return Channel.TWS_DeleteDialingPlans(guidsDialingPlans);
        }

        /// <summary>
        /// Supprime des plans d'appel
        /// </summary>
        /// <param name="guidsDialingPlans">Identifiants des plans d'appel à supprimer</param>
        /// <returns>Résultat</returns>
        public System.Threading.Tasks.Task<int> TWS_DeleteDialingPlansAsync(string[] guidsDialingPlans)
        {
            return Channel.TWS_DeleteDialingPlansAsync(guidsDialingPlans);
        }

        /// <summary>
        /// Importe les règles de conversion de numéro
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <param name="type">Type de règle de conversion</param>
        /// <param name="content">Contenu texte</param>
        /// <returns>Résultat</returns>
        public int TWS_ImportDialingPlanRules(string guidDomain, EDialingPlanRuleType type, string content)
        {
            return Channel.TWS_ImportDialingPlanRules(guidDomain, type, content);
        }

        /// <summary>
        /// Importe les règles de conversion de numéro
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <param name="type">Type de règle de conversion</param>
        /// <param name="content">Contenu texte</param>
        /// <returns>Résultat</returns>
        public System.Threading.Tasks.Task<int> TWS_ImportDialingPlanRulesAsync(string guidDomain, EDialingPlanRuleType type, string content)
        {
            return Channel.TWS_ImportDialingPlanRulesAsync(guidDomain, type, content);
        }

        /// <summary>
        /// Applique le modèle de plan d'appel en remplacement du modèle du domaine
        /// pour convertir le numéro
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <param name="guidDialingPlan">Identifiant du plan d'appel</param>
        /// <param name="number">Numéro à convertir</param>
        /// <param name="type">Type de conversion</param>
        /// <param name="direction">Direction de la conversion</param>
        /// <param name="useCache">Optimisation de la conversion</param>
        /// <returns>Résultat de la conversion</returns>
        public string TWS_NormalizeNumberByDialingPlan(string guidDomain, string guidDialingPlan, string number, EDialingPlanRuleType type,
            EDialingPlanRuleDirection direction, bool useCache)
        {
            return Channel.TWS_NormalizeNumberByDialingPlan(guidDomain, guidDialingPlan, number, type, direction, useCache);
        }

        /// <summary>
        /// Applique le modèle de plan d'appel en remplacement du modèle du domaine
        /// pour convertir le numéro
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <param name="guidDialingPlan">Identifiant du plan d'appel</param>
        /// <param name="number">Numéro à convertir</param>
        /// <param name="type">Type de conversion</param>
        /// <param name="direction">Direction de la conversion</param>
        /// <param name="useCache">Optimisation de la conversion</param>
        /// <returns>Résultat de la conversion</returns>
        public System.Threading.Tasks.Task<string> TWS_NormalizeNumberByDialingPlanAsync(string guidDomain, string guidDialingPlan, string number, EDialingPlanRuleType type,
            EDialingPlanRuleDirection direction, bool useCache)
        {
            return Channel.TWS_NormalizeNumberByDialingPlanAsync(guidDomain, guidDialingPlan, number, type, direction, useCache);
        }

        /// <summary>
        /// Exporte les règles de conversion de numéro
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <param name="type">Type de règle de conversion</param>
        /// <returns>Résultat</returns>
        public int TWS_ExportDialingPlanRules(string guidDomain, EDialingPlanRuleType type)
        {
            return Channel.TWS_ExportDialingPlanRules(guidDomain, type);
        }

        /// <summary>
        /// Exporte les règles de conversion de numéro
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <param name="type">Type de règle de conversion</param>
        /// <returns>Résultat</returns>
        public System.Threading.Tasks.Task<int> TWS_ExportDialingPlanRulesAsync(string guidDomain, EDialingPlanRuleType type)
        {
            return Channel.TWS_ExportDialingPlanRulesAsync(guidDomain, type);
        }

        #endregion
    }
}
