using System;
using System.Web;
using System.ServiceModel;

using TWS_Database;
using TWS_Constants;
using TWS_Interfaces;
using Telvirex.TWS.GenericClass;
using System.Windows.Forms;

namespace TWS_AdminService
{
    /// <summary>
    /// The namespace is part of every message this contract sends, so it has to stay identical to
    /// the namespace the service declares. If it differs, the service will not match the calls to
    /// its operations. Each blocking operation has a task-returning twin with the same name plus
    /// "Async" and the same parameter list. Any change to one must be made to both, and to the
    /// matching methods of AdminServiceClient.
    /// </summary>
    [ServiceContract(Namespace = "TWS_AdminService")]
    public interface IAdminService
    {
        #region devices

        /// <summary>
        /// Récupère les devices associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de devices</returns>
        [OperationContract]
        CDevice[] TWS_GetDevicesByDomain(string guidDomain);

        /// <summary>
        /// Récupère les devices associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de devices</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CDevice[]> TWS_GetDevicesByDomainAsync(string guidDomain);

        /// <summary>
        /// Sauvegarde un device
        /// </summary>
        /// <param name="device">Device à sauvegarder</param>
        /// <returns>Résultat contenant le device sauvegardé</returns>
        [OperationContract]
        CResult<CDevice> TWS_SaveDevice(TWS_Database.CDevice device);

        /// <summary>
        /// Sauvegarde un device
        /// </summary>
        /// <param name="device">Device à sauvegarder</param>
        /// <returns>Résultat contenant le device sauvegardé</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CResult<CDevice>> TWS_SaveDeviceAsync(TWS_Database.CDevice device);

        #endregion

        #region licences

        /// <summary>
        /// Takes no arguments and returns the report as a single string built by the service. The
        /// client gets no result code, so an empty or unexpected string is the only sign of a
        /// problem.
        /// </summary>
        [OperationContract]
        string TWS_GenerateLicencesReport();

        /// <summary>
        /// This is the task-based twin of TWS_GenerateLicencesReport. Its signature must stay in
        /// step with the blocking form so both calls reach the same service operation.
        /// </summary>
        [OperationContract]
        System.Threading.Tasks.Task<string> TWS_GenerateLicencesReportAsync();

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
        [OperationContract]
        CMiniData[] TWS_GetAuthorizedMiniDataBySomeone(EGuidType guidWhoType, string guidWho, EGuidType[] guidWhatTypes, string guidDomain); 

        /// <summary>
        /// Recherche les données miniminales autorisées
        /// </summary>
        /// <param name="guidWhoType">Type de l'utilisateur qui cherche</param>
        /// <param name="guidWho">Identifiant de l'utilisateur qui cherche</param>
        /// <param name="guidWhatTypes">Types des objets à rechercher</param>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Tableau d'objets mini</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CMiniData[]> TWS_GetAuthorizedMiniDataBySomeoneAsync(EGuidType guidWhoType, string guidWho, EGuidType[] guidWhatTypes, string guidDomain);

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
        [OperationContract]
        CSearchResult TWS_GetUsers(string domainGuid, int page, int count, string sortBy, string sortDirection, string search);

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
        [OperationContract]
        System.Threading.Tasks.Task<CSearchResult> TWS_GetUsersAsync(string domainGuid, int page, int count, string sortBy, string sortDirection, string search);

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
        [OperationContract]
        CSearchResult TWS_GetUsersByPbxLink(string domainGuid, string pbxLinkGuid, int page, int count, string sortBy, string sortDirection, string search);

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
        [OperationContract]
        System.Threading.Tasks.Task<CSearchResult> TWS_GetUsersByPbxLinkAsync(string domainGuid, string pbxLinkGuid, int page, int count, string sortBy, string sortDirection, string search);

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
        [OperationContract]
        CSearchResult TWS_GetUsersByPbxType(string domainGuid, EPbxType pbxType, int page, int count, string sortBy, string sortDirection, string search);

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
        [OperationContract]
        System.Threading.Tasks.Task<CSearchResult> TWS_GetUsersByPbxTypeAsync(string domainGuid, EPbxType pbxType, int page, int count, string sortBy, string sortDirection, string search);

        /// <summary>
        /// Récupère les utilisateurs d'un domaine pour l'administration
        /// </summary>
        /// <param name="domainGuid">Identifiant du domaine</param>
        /// <param name="page">Numéro de page</param>
        /// <param name="count">Nombre de résultats par page</param>
        /// <param name="search">Champ de recherche</param>
        /// <returns>Résultat de recherche</returns>
        [OperationContract]
        CSearchResult TWS_GetUsersForAdmin(string domainGuid, int page, int count, string search);

        /// <summary>
        /// Récupère les utilisateurs d'un domaine pour l'administration
        /// </summary>
        /// <param name="domainGuid">Identifiant du domaine</param>
        /// <param name="page">Numéro de page</param>
        /// <param name="count">Nombre de résultats par page</param>
        /// <param name="search">Champ de recherche</param>
        /// <returns>Résultat de recherche</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CSearchResult> TWS_GetUsersForAdminAsync(string domainGuid, int page, int count, string search);

        /// <summary>
        /// Récupère un utilisateur
        /// </summary>
        /// <param name="domainGuid">Identifiant du domaine</param>
        /// <param name="userGuid">Identifiant de l'utilisateur</param>
        /// <returns>Résultat contenant l'utilisateur</returns>
        [OperationContract]
        CResult<CContact> TWS_GetUser(string domainGuid, string userGuid);

        /// <summary>
        /// Récupère un utilisateur
        /// </summary>
        /// <param name="domainGuid">Identifiant du domaine</param>
        /// <param name="userGuid">Identifiant de l'utilisateur</param>
        /// <returns>Résultat contenant l'utilisateur</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CResult<CContact>> TWS_GetUserAsync(string domainGuid, string userGuid);

        /// <summary>
        /// Vérifie l'unicité d'un nom d'utilisateur
        /// </summary>
        /// <param name="userGuid">Identifiant de l'utilisateur</param>
        /// <param name="username">Nom d'utilisateur</param>
        /// <returns>Résultat booléen</returns>
        [OperationContract]
        CResult<bool> TWS_CheckUniqueUsername(string userGuid, string username);

        /// <summary>
        /// Vérifie l'unicité d'un nom d'utilisateur
        /// </summary>
        /// <param name="userGuid">Identifiant de l'utilisateur</param>
        /// <param name="username">Nom d'utilisateur</param>
        /// <returns>Résultat booléen</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CResult<bool>> TWS_CheckUniqueUsernameAsync(string userGuid, string username);

        /// <summary>
        /// Vérifie l'unicité d'un numéro de poste
        /// </summary>
        /// <param name="userGuid">Identifiant de l'utilisateur</param>
        /// <param name="domainGuid">Identifiant du domaine</param>
        /// <param name="number">Numéro de poste</param>
        /// <returns>Résultat booléen</returns>
        [OperationContract]
        CResult<bool> TWS_CheckUniqueDeviceNumber(string userGuid, string domainGuid, string number);

        /// <summary>
        /// Vérifie l'unicité d'un numéro de poste
        /// </summary>
        /// <param name="userGuid">Identifiant de l'utilisateur</param>
        /// <param name="domainGuid">Identifiant du domaine</param>
        /// <param name="number">Numéro de poste</param>
        /// <returns>Résultat booléen</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CResult<bool>> TWS_CheckUniqueDeviceNumberAsync(string userGuid, string domainGuid, string number);

        /// <summary>
        /// Récupère un paramètre
        /// </summary>
        /// <param name="parameterName">Nom du paramètre</param>
        /// <param name="userGuid">Identifiant de l'utilisateur</param>
        /// <param name="domainGuid">Identifiant du domaine</param>
        /// <returns>Paramètre</returns>
        [OperationContract]
        CMiniParameter TWS_GetMiniParameter(string parameterName, string userGuid, string domainGuid);

        /// <summary>
        /// Récupère un paramètre
        /// </summary>
        /// <param name="parameterName">Nom du paramètre</param>
        /// <param name="userGuid">Identifiant de l'utilisateur</param>
        /// <param name="domainGuid">Identifiant du domaine</param>
        /// <returns>Paramètre</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CMiniParameter> TWS_GetMiniParameterAsync(string parameterName, string userGuid, string domainGuid);

        /// <summary>
        /// Récupère une valeur de paramètre
        /// </summary>
        /// <param name="parameterName">Nom du paramètre</param>
        /// <param name="defaultValue">Valeur par défaut</param>
        /// <param name="guidUserOrDomain">Identifiant de l'utilisateur ou du domaine s'il s'agit d'un paramètre de domaine</param>
        /// <param name="appShortName">Identifiant de l'application</param>
        /// <returns>Valeur de paramètre</returns>
        [OperationContract]
        string TWS_GetParameterValue(string parameterName, string defaultValue, string guidUserOrDomain, string appShortName);

        /// <summary>
        /// Récupère une valeur de paramètre
        /// </summary>
        /// <param name="parameterName">Nom du paramètre</param>
        /// <param name="defaultValue">Valeur par défaut</param>
        /// <param name="guidUserOrDomain">Identifiant de l'utilisateur ou du domaine s'il s'agit d'un paramètre de domaine</param>
        /// <param name="appShortName">Identifiant de l'application</param>
        /// <returns>Valeur de paramètre</returns>
        [OperationContract]
        System.Threading.Tasks.Task<string> TWS_GetParameterValueAsync(string parameterName, string defaultValue, string guidUserOrDomain, string appShortName);

        /// <summary>
        /// Modifie un paramètre
        /// </summary>
        /// <param name="userGuid">Identifiant de l'utilisateur</param>
        /// <param name="miniParameter">Paramètre</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        CResult TWS_SetMiniParameter(string userGuid, CMiniParameter miniParameter);

        /// <summary>
        /// Modifie un paramètre
        /// </summary>
        /// <param name="userGuid">Identifiant de l'utilisateur</param>
        /// <param name="miniParameter">Paramètre</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CResult> TWS_SetMiniParameterAsync(string userGuid, CMiniParameter miniParameter);

        /// <summary>
        /// Crée une liste de contacts
        /// </summary>
        /// <param name="userGuid">Identifiant de l'utilisateur</param>
        /// <param name="contactsList">Liste de contacts</param>
        /// <returns>Résultat contenant la liste de contacts </returns>
        [OperationContract]
        CContactsList TWS_CreateContactsList(string userGuid, CContactsList contactsList);

        /// <summary>
        /// Crée une liste de contacts
        /// </summary>
        /// <param name="userGuid">Identifiant de l'utilisateur</param>
        /// <param name="contactsList">Liste de contacts</param>
        /// <returns>Résultat contenant la liste de contacts </returns>
        [OperationContract]
        System.Threading.Tasks.Task<CContactsList> TWS_CreateContactsListAsync(string userGuid, CContactsList contactsList);

        /// <summary>
        /// Ajoute des personnes dans une liste de contacts
        /// </summary>
        /// <param name="userGuid">Identifiant de l'utilisateur</param>
        /// <param name="guidContactsList">Identifiant de la liste de contacts</param>
        /// <param name="guidPersons">Identifiant des personnes à ajouter</param>
        /// <returns>Résultat contenant les personnes ajoutées</returns>
        [OperationContract]
        CContact[] TWS_AddPersonsInContactsList(string userGuid, string guidContactsList, string[] guidPersons);

        /// <summary>
        /// Ajoute des personnes dans une liste de contacts
        /// </summary>
        /// <param name="userGuid">Identifiant de l'utilisateur</param>
        /// <param name="guidContactsList">Identifiant de la liste de contacts</param>
        /// <param name="guidPersons">Identifiant des personnes à ajouter</param>
        /// <returns>Résultat contenant les personnes ajoutées</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CContact[]> TWS_AddPersonsInContactsListAsync(string userGuid, string guidContactsList, string[] guidPersons);

        #endregion

        #region groups des bots

        /// <summary>
        /// Récupère un groupe de bots par son nom d'application
        /// </summary>
        /// <param name="applicationShortName">Nom court d'application</param>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Groupe de bots</returns>
        [OperationContract]
        CBotsGroup TWS_GetBotsGroupByApplicationShortName(string applicationShortName, string guidDomain);

        /// <summary>
        /// Récupère un groupe de bots par son nom d'application
        /// </summary>
        /// <param name="applicationShortName">Nom court d'application</param>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Groupe de bots</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CBotsGroup> TWS_GetBotsGroupByApplicationShortNameAsync(string applicationShortName, string guidDomain);

        /// <summary>
        /// Sauvegarde un groupe de bots
        /// </summary>
        /// <param name="botsGroup">Groupe de bots</param>
        /// <returns>Résultat contenant le groupe de bots</returns>
        [OperationContract]
        CBotsGroup TWS_SaveBotsGroup(CBotsGroup botsGroup);

        /// <summary>
        /// Sauvegarde un groupe de bots
        /// </summary>
        /// <param name="botsGroup">Groupe de bots</param>
        /// <returns>Résultat contenant le groupe de bots</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CBotsGroup> TWS_SaveBotsGroupAsync(CBotsGroup botsGroup);

        /// <summary>
        /// Supprime des groupes de bots
        /// </summary>
        /// <param name="guidsBotsGroups">Liste des identifiants des groupes de bots</param>
        /// <returns>Nombre de suppressions</returns>
        [OperationContract]
        int TWS_DeleteBotsGroups(string[] guidsBotsGroups);

        /// <summary>
        /// Supprime des groupes de bots
        /// </summary>
        /// <param name="guidsBotsGroups">Liste des identifiants des groupes de bots</param>
        /// <returns>Nombre de suppressions</returns>
        [OperationContract]
        System.Threading.Tasks.Task<int> TWS_DeleteBotsGroupsAsync(string[] guidsBotsGroups);

        #endregion

        #region callback groups

        /// <summary>
        /// Récupère les groupes de rappel associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de groupes de rappel</returns>
        [OperationContract]
        CCallbackGroup[] TWS_GetCallbackGroupsByDomain(string guidDomain);

        /// <summary>
        /// Récupère les groupes de rappel associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de groupes de rappel</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CCallbackGroup[]> TWS_GetCallbackGroupsByDomainAsync(string guidDomain);

        /// <summary>
        /// Sauvegarde un groupe de rappel
        /// </summary>
        /// <param name="callbackGroup">Groupe de rappel à sauvegarder</param>
        /// <returns>Résultat contenant le groupe de rappel sauvegardé</returns>
        [OperationContract]
        CCallbackGroup TWS_SaveCallbackGroup(TWS_Database.CCallbackGroup callbackGroup);

        /// <summary>
        /// Sauvegarde un groupe de rappel
        /// </summary>
        /// <param name="callbackGroup">Groupe de rappel à sauvegarder</param>
        /// <returns>Résultat contenant le groupe de rappel sauvegardé</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CCallbackGroup> TWS_SaveCallbackGroupAsync(TWS_Database.CCallbackGroup callbackGroup);

        /// <summary>
        /// Supprime des groupes de rappel
        /// </summary>
        /// <param name="guidsCallbackGroups">Identifiants des groupes de rappel à supprimer</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        int TWS_DeleteCallbackGroups(string[] guidsCallbackGroups);

        /// <summary>
        /// Supprime des groupes de rappel
        /// </summary>
        /// <param name="guidsCallbackGroups">Identifiants des groupes de rappel à supprimer</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        System.Threading.Tasks.Task<int> TWS_DeleteCallbackGroupsAsync(string[] guidsCallbackGroups);

        #endregion

        #region collaborationServers

        /// <summary>
        /// Récupère les serveurs de collaboration associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de serveurs de collaboration</returns>
        [OperationContract]
        CCollaborationServer[] TWS_GetCollaborationServersByDomain(string guidDomain);

        /// <summary>
        /// Récupère les serveurs de collaboration associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de serveurs de collaboration</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CCollaborationServer[]> TWS_GetCollaborationServersByDomainAsync(string guidDomain);

        /// <summary>
        /// Récupère un serveur de collaboration
        /// </summary>
        /// <param name="guidCollaborationServer">Identifiant du serveur de collaboration</param>
        /// <returns>Serveur de collaboration</returns>
        [OperationContract]
        CCollaborationServer TWS_GetCollaborationServerByGuid(string guidCollaborationServer);

        /// <summary>
        /// Récupère un serveur de collaboration
        /// </summary>
        /// <param name="guidCollaborationServer">Identifiant du serveur de collaboration</param>
        /// <returns>Serveur de collaboration</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CCollaborationServer> TWS_GetCollaborationServerByGuidAsync(string guidCollaborationServer);

        /// <summary>
        /// Sauvegarde un serveur de collaboration
        /// </summary>
        /// <param name="collaborationServer">Serveur de collaboration à sauvegarder</param>
        /// <returns>Résultat contenant le serveur de collaboration sauvegardé</returns>
        [OperationContract]
        CCollaborationServer TWS_SaveCollaborationServer(CCollaborationServer collaborationServer);

        /// <summary>
        /// Sauvegarde un serveur de collaboration
        /// </summary>
        /// <param name="collaborationServer">Serveur de collaboration à sauvegarder</param>
        /// <returns>Résultat contenant le serveur de collaboration sauvegardé</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CCollaborationServer> TWS_SaveCollaborationServerAsync(CCollaborationServer collaborationServer);

        /// <summary>
        /// Supprime des serveurs de collaboration
        /// </summary>
        /// <param name="guidsCollaborationServers">Identifiants des serveurs de collaboration à supprimer</param>
        /// <returns>Nombre de serveurs de collaboration supprimés</returns>
        [OperationContract]
        int TWS_DeleteCollaborationServers(string[] guidsCollaborationServers);

        /// <summary>
        /// Supprime des serveurs de collaboration
        /// </summary>
        /// <param name="guidsCollaborationServers">Identifiants des serveurs de collaboration à supprimer</param>
        /// <returns>Nombre de serveurs de collaboration supprimés</returns>
        [OperationContract]
        System.Threading.Tasks.Task<int> TWS_DeleteCollaborationServersAsync(string[] guidsCollaborationServers);

        #endregion

        #region intercom groups

        /// <summary>
        /// Récupère les groupes d'intercom associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de groupes d'intercom</returns>
        [OperationContract]
        CIntercomGroup[] TWS_GetIntercomGroupsByDomain(string guidDomain);

        /// <summary>
        /// Récupère les groupes d'intercom associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de groupes d'intercom</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CIntercomGroup[]> TWS_GetIntercomGroupsByDomainAsync(string guidDomain);

        /// <summary>
        /// Sauvegarde un groupe d'intercom
        /// </summary>
        /// <param name="intercomGroup">Groupe d'intercom à sauvegarder</param>
        /// <returns>Résultat contenant le groupe d'intercom sauvegardé</returns>
        [OperationContract]
        CIntercomGroup TWS_SaveIntercomGroup(TWS_Database.CIntercomGroup intercomGroup);

        /// <summary>
        /// Sauvegarde un groupe d'intercom
        /// </summary>
        /// <param name="intercomGroup">Groupe d'intercom à sauvegarder</param>
        /// <returns>Résultat contenant le groupe d'intercom sauvegardé</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CIntercomGroup> TWS_SaveIntercomGroupAsync(TWS_Database.CIntercomGroup intercomGroup);

        /// <summary>
        /// Supprime des groupes d'intercom
        /// </summary>
        /// <param name="guidsIntercomGroups">Identifiants des groupes d'intercom à supprimer</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        int TWS_DeleteIntercomGroups(string[] guidsIntercomGroups);

        /// <summary>
        /// Supprime des groupes d'intercom
        /// </summary>
        /// <param name="guidsIntercomGroups">Identifiants des groupes d'intercom à supprimer</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        System.Threading.Tasks.Task<int> TWS_DeleteIntercomGroupsAsync(string[] guidsIntercomGroups);

        #endregion

        #region mail server

        /// <summary>
        /// Récupère les serveurs de messagerie associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de serveurs de messagerie</returns>
        [OperationContract]
        CMailServer[] TWS_GetMailServersByDomain(string guidDomain);

        /// <summary>
        /// Récupère les serveurs de messagerie associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de serveurs de messagerie</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CMailServer[]> TWS_GetMailServersByDomainAsync(string guidDomain);

        /// <summary>
        /// Sauvegarde un serveur de messagerie
        /// </summary>
        /// <param name="mailServer">Serveur de messagerie à sauvegarder</param>
        /// <returns>Résultat contenant le serveur de messagerie sauvegardée</returns>
        [OperationContract]
        CMailServer TWS_SaveMailServer(CMailServer mailServer);

        /// <summary>
        /// Sauvegarde un serveur de messagerie
        /// </summary>
        /// <param name="mailServer">Serveur de messagerie à sauvegarder</param>
        /// <returns>Résultat contenant le serveur de messagerie sauvegardée</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CMailServer> TWS_SaveMailServerAsync(CMailServer mailServer);

        /// <summary>
        /// Supprime des serveurs de messagerie
        /// </summary>
        /// <param name="guidsMailServers">Identifiants des serveurs de messagerie à supprimer</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        int TWS_DeleteMailServers(string[] guidsMailServers); 

        /// <summary>
        /// Supprime des serveurs de messagerie
        /// </summary>
        /// <param name="guidsMailServers">Identifiants des serveurs de messagerie à supprimer</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        System.Threading.Tasks.Task<int> TWS_DeleteMailServersAsync(string[] guidsMailServers);

        #endregion

        #region phone queues

        /// <summary>
        /// Récupère les files d'attente associées à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de files d'attente</returns>
        [OperationContract]
        CPhoneQueue[] TWS_GetPhoneQueuesByDomain(string guidDomain);

        /// <summary>
        /// Récupère les files d'attente associées à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de files d'attente</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CPhoneQueue[]> TWS_GetPhoneQueuesByDomainAsync(string guidDomain);

        /// <summary>
        /// Sauvegarde une file d'attente
        /// </summary>
        /// <param name="phoneQueue">File d'attente à sauvegarder</param>
        /// <returns>Résultat contenant la file d'attente sauvegardée</returns>
        [OperationContract]
        CPhoneQueue TWS_SavePhoneQueue(CPhoneQueue phoneQueue);

        /// <summary>
        /// Sauvegarde une file d'attente
        /// </summary>
        /// <param name="phoneQueue">File d'attente à sauvegarder</param>
        /// <returns>Résultat contenant la file d'attente sauvegardée</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CPhoneQueue> TWS_SavePhoneQueueAsync(CPhoneQueue phoneQueue);

        /// <summary>
        /// Supprime des files d'attente
        /// </summary>
        /// <param name="guidsPhoneQueues">Identifiants des files d'attente à supprimer</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        int TWS_DeletePhoneQueues(string[] guidsPhoneQueues);

        /// <summary>
        /// Supprime des files d'attente
        /// </summary>
        /// <param name="guidsPhoneQueues">Identifiants des files d'attente à supprimer</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        System.Threading.Tasks.Task<int> TWS_DeletePhoneQueuesAsync(string[] guidsPhoneQueues);

        #endregion

        #region scripts

        /// <summary>
        /// Récupère les scripts associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste des scripts</returns>
        [OperationContract]
        CScript[] TWS_GetScriptsByDomain(string guidDomain);

        /// <summary>
        /// Récupère les scripts associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste des scripts</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CScript[]> TWS_GetScriptsByDomainAsync(string guidDomain);

        /// <summary>
        /// Sauvegarde un script
        /// </summary>
        /// <param name="script">Script à sauvegarder</param>
        /// <returns>Résultat contenant le script sauvegardé</returns>
        [OperationContract]
        CScript TWS_SaveScript(CScript script);

        /// <summary>
        /// Sauvegarde un script
        /// </summary>
        /// <param name="script">Script à sauvegarder</param>
        /// <returns>Résultat contenant le script sauvegardé</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CScript> TWS_SaveScriptAsync(CScript script);

        /// <summary>
        /// Supprime des scripts
        /// </summary>
        /// <param name="guidsScripts">Identifiants</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        int TWS_DeleteScripts(string[] guidsScripts);

        /// <summary>
        /// Supprime des scripts
        /// </summary>
        /// <param name="guidsScripts">Identifiants</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        System.Threading.Tasks.Task<int> TWS_DeleteScriptsAsync(string[] guidsScripts);

        #endregion

        #region sms providers

        /// <summary>
        /// Récupère les fournisseurs de sms associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de fournisseurs de sms</returns>
        [OperationContract]
        CSmsProvider[] TWS_GetSmsProvidersByDomain(string guidDomain);

        /// <summary>
        /// Récupère les fournisseurs de sms associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de fournisseurs de sms</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CSmsProvider[]> TWS_GetSmsProvidersByDomainAsync(string guidDomain);

        /// <summary>
        /// Sauvegarde un fournisseur de sms
        /// </summary>
        /// <param name="smsProvider">Fournisseur de sms à sauvegarder</param>
        /// <returns>Résultat contenant le fournisseur de sms sauvegardé</returns>
        [OperationContract]
        CSmsProvider TWS_SaveSmsProvider(CSmsProvider smsProvider);

        /// <summary>
        /// Sauvegarde un fournisseur de sms
        /// </summary>
        /// <param name="smsProvider">Fournisseur de sms à sauvegarder</param>
        /// <returns>Résultat contenant le fournisseur de sms sauvegardé</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CSmsProvider> TWS_SaveSmsProviderAsync(CSmsProvider smsProvider);

        /// <summary>
        /// Supprime des fournisseurs de sms
        /// </summary>
        /// <param name="guidsSmsProviders">Identifiants des fournisseurs de sms à supprimer</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        int TWS_DeleteSmsProviders(string[] guidsSmsProviders);

        /// <summary>
        /// Supprime des fournisseurs de sms
        /// </summary>
        /// <param name="guidsSmsProviders">Identifiants des fournisseurs de sms à supprimer</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        System.Threading.Tasks.Task<int> TWS_DeleteSmsProvidersAsync(string[] guidsSmsProviders);

        #endregion

        #region telenor links

        /// <summary>
        /// Récupère les connexions telenor associées à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de connexions telenor</returns>
        [OperationContract]
        CTelenorLink[] TWS_GetTelenorLinksByDomain(string guidDomain);

        /// <summary>
        /// Récupère les connexions telenor associées à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de connexions telenor</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CTelenorLink[]> TWS_GetTelenorLinksByDomainAsync(string guidDomain);

        /// <summary>
        /// Sauvegarde une connexion telenor
        /// </summary>
        /// <param name="telenorLink">Connexion telenor à sauvegarder</param>
        /// <returns>Résultat contenant la connexion telenor sauvegardée</returns>
        [OperationContract]
        CTelenorLink TWS_SaveTelenorLink(CTelenorLink telenorLink);

        /// <summary>
        /// Sauvegarde une connexion telenor
        /// </summary>
        /// <param name="telenorLink">Connexion telenor à sauvegarder</param>
        /// <returns>Résultat contenant la connexion telenor sauvegardée</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CTelenorLink> TWS_SaveTelenorLinkAsync(CTelenorLink telenorLink);

        /// <summary>
        /// Supprime des connexions telenor
        /// </summary>
        /// <param name="guidsTelenorLinks">Identifiants des connexions telenor à supprimer</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        int TWS_DeleteTelenorLinks(string[] guidsTelenorLinks);

        /// <summary>
        /// Supprime des connexions telenor
        /// </summary>
        /// <param name="guidsTelenorLinks">Identifiants des connexions telenor à supprimer</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        System.Threading.Tasks.Task<int> TWS_DeleteTelenorLinksAsync(string[] guidsTelenorLinks);

        #endregion

        #region directories A5000

        /// <summary>
        /// Récupère les serveurs d'annuaire A5000 associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de serveurs d'annuaire</returns>
        [OperationContract]
        CDirectoryServerA5000[] TWS_GetDirectoryServersA5000ByDomain(string guidDomain);

        /// <summary>
        /// Récupère les serveurs d'annuaire A5000 associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de serveurs d'annuaire</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CDirectoryServerA5000[]> TWS_GetDirectoryServersA5000ByDomainAsync(string guidDomain);

        /// <summary>
        /// Sauvegarde un serveur d'annuaire A5000
        /// </summary>
        /// <param name="directoryServerA5000">Serveur d'annuaire A5000 à sauvegarder</param>
        /// <returns>Résultat contenant le serveur d'annuaire A5000 sauvegardé</returns>
        [OperationContract]
        CDirectoryServerA5000 TWS_SaveDirectoryServerA5000(CDirectoryServerA5000 directoryServerA5000);

        /// <summary>
        /// Sauvegarde un serveur d'annuaire A5000
        /// </summary>
        /// <param name="directoryServerA5000">Serveur d'annuaire A5000 à sauvegarder</param>
        /// <returns>Résultat contenant le serveur d'annuaire A5000 sauvegardé</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CDirectoryServerA5000> TWS_SaveDirectoryServerA5000Async(CDirectoryServerA5000 directoryServerA5000);

        /// <summary>
        /// Supprime des serveurs d'annuaire A5000
        /// </summary>
        /// <param name="guidsDirectoryServersA5000">Identifiants des serveurs d'annuaire A5000 à supprimer</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        int TWS_DeleteDirectoryServersA5000(string[] guidsDirectoryServersA5000);

        /// <summary>
        /// Supprime des serveurs d'annuaire A5000
        /// </summary>
        /// <param name="guidsDirectoryServersA5000">Identifiants des serveurs d'annuaire A5000 à supprimer</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        System.Threading.Tasks.Task<int> TWS_DeleteDirectoryServersA5000Async(string[] guidsDirectoryServersA5000);

        #endregion

        #region directories intelligate

        /// <summary>
        /// Récupère les serveurs d'annuaire Intelligate associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de serveurs d'annuaire</returns>
        [OperationContract]
        CDirectoryServerIntelligate[] TWS_GetDirectoryServersIntelligateByDomain(string guidDomain);

        /// <summary>
        /// Récupère les serveurs d'annuaire Intelligate associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de serveurs d'annuaire</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CDirectoryServerIntelligate[]> TWS_GetDirectoryServersIntelligateByDomainAsync(string guidDomain);

        /// <summary>
        /// Sauvegarde un serveur d'annuaire intelligate
        /// </summary>
        /// <param name="directoryServerIntelligate">Serveur d'annuaire intelligate à sauvegarder</param>
        /// <returns>Résultat contenant le serveur d'annuaire intelligate sauvegardé</returns>
        [OperationContract]
        CDirectoryServerIntelligate TWS_SaveDirectoryServerIntelligate(CDirectoryServerIntelligate directoryServerIntelligate);

        /// <summary>
        /// Sauvegarde un serveur d'annuaire intelligate
        /// </summary>
        /// <param name="directoryServerIntelligate">Serveur d'annuaire intelligate à sauvegarder</param>
        /// <returns>Résultat contenant le serveur d'annuaire intelligate sauvegardé</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CDirectoryServerIntelligate> TWS_SaveDirectoryServerIntelligateAsync(CDirectoryServerIntelligate directoryServerIntelligate);

        /// <summary>
        /// Supprime des serveurs d'annuaire Intelligate
        /// </summary>
        /// <param name="guidsDirectoryServersIntelligate">Identifiants des serveurs d'annuaire intelligate à supprimer</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        int TWS_DeleteDirectoryServersIntelligate(string[] guidsDirectoryServersIntelligate);

        /// <summary>
        /// Supprime des serveurs d'annuaire Intelligate
        /// </summary>
        /// <param name="guidsDirectoryServersIntelligate">Identifiants des serveurs d'annuaire intelligate à supprimer</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        System.Threading.Tasks.Task<int> TWS_DeleteDirectoryServersIntelligateAsync(string[] guidsDirectoryServersIntelligate);

        #endregion

        #region rccconnections

        /// <summary>
        /// Récupère les connexions RCC associées à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de connexions RCC</returns>
        [OperationContract]
        CRccConnection[] TWS_GetRccConnectionsByDomain(string guidDomain);

        /// <summary>
        /// Récupère les connexions RCC associées à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste de connexions RCC</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CRccConnection[]> TWS_GetRccConnectionsByDomainAsync(string guidDomain);

        /// <summary>
        /// Sauvegarde une connexion RCC
        /// </summary>
        /// <param name="rccConnection">Connexion RCC à sauvegarder</param>
        /// <returns>Résultat contenant la connexion RCC sauvegardée</returns>
        [OperationContract]
        CRccConnection TWS_SaveRccConnection(CRccConnection rccConnection);

        /// <summary>
        /// Sauvegarde une connexion RCC
        /// </summary>
        /// <param name="rccConnection">Connexion RCC à sauvegarder</param>
        /// <returns>Résultat contenant la connexion RCC sauvegardée</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CRccConnection> TWS_SaveRccConnectionAsync(CRccConnection rccConnection);

        /// <summary>
        /// Supprime des connexions RCC
        /// </summary>
        /// <param name="guidsRccConnections">Identifiants des connexions RCC à supprimer</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        int TWS_DeleteRccConnections(string[] guidsRccConnections);

        /// <summary>
        /// Supprime des connexions RCC
        /// </summary>
        /// <param name="guidsRccConnections">Identifiants des connexions RCC à supprimer</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        System.Threading.Tasks.Task<int> TWS_DeleteRccConnectionsAsync(string[] guidsRccConnections);

        #endregion

        #region emails configurations

        /// <summary>
        /// Récupère la configuration email associée à un domaine
        /// </summary>
        /// <param name="applicationShortName">Nom court d'application</param>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Configuration email</returns>
        [OperationContract]
        CEmailConfiguration TWS_GetEmailConfigurationByApplicationShortName(string applicationShortName, string guidDomain);

        /// <summary>
        /// Récupère la configuration email associée à un domaine
        /// </summary>
        /// <param name="applicationShortName">Nom court d'application</param>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Configuration email</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CEmailConfiguration> TWS_GetEmailConfigurationByApplicationShortNameAsync(string applicationShortName, string guidDomain);

        /// <summary>
        /// Sauvegarde une configuration email
        /// </summary>
        /// <param name="emailConfiguration">Configuration email à sauvegarder</param>
        /// <returns>Résultat contenant la configuration email sauvegardée</returns>
        [OperationContract]
        CEmailConfiguration TWS_SaveEmailConfiguration(CEmailConfiguration emailConfiguration);

        /// <summary>
        /// Sauvegarde une configuration email
        /// </summary>
        /// <param name="emailConfiguration">Configuration email à sauvegarder</param>
        /// <returns>Résultat contenant la configuration email sauvegardée</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CEmailConfiguration> TWS_SaveEmailConfigurationAsync(CEmailConfiguration emailConfiguration);

        /// <summary>
        /// Supprime des configurations email
        /// </summary>
        /// <param name="guidsEmailConfigurations">Identifiants des configurations email à supprimer</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        int TWS_DeleteEmailConfigurations(string[] guidsEmailConfigurations);

        /// <summary>
        /// Supprime des configurations email
        /// </summary>
        /// <param name="guidsEmailConfigurations">Identifiants des configurations email à supprimer</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        System.Threading.Tasks.Task<int> TWS_DeleteEmailConfigurationsAsync(string[] guidsEmailConfigurations);

        #endregion

        #region params

        /// <summary>
        /// Récupère la valeur par défaut d'un paramètre
        /// </summary>
        /// <param name="parameterName">Nom du paramètre</param>
        /// <returns>Valeur</returns>
        [OperationContract]
        string TWS_GetParameterDefaultValue(string parameterName); 

        /// <summary>
        /// Récupère la valeur par défaut d'un paramètre
        /// </summary>
        /// <param name="parameterName">Nom du paramètre</param>
        /// <returns>Valeur</returns>
        [OperationContract]
        System.Threading.Tasks.Task<string> TWS_GetParameterDefaultValueAsync(string parameterName);

        /// <summary>
        /// Récupère les paramètres associées à une application
        /// </summary>
        /// <param name="applicationShortName">Nom court d'application</param>
        /// <returns>Liste des paramètres</returns>
        [OperationContract]
        CParameter[] TWS_GetParametersByApplication(string applicationShortName);

        /// <summary>
        /// Récupère les paramètres associées à une application
        /// </summary>
        /// <param name="applicationShortName">Nom court d'application</param>
        /// <returns>Liste des paramètres</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CParameter[]> TWS_GetParametersByApplicationAsync(string applicationShortName);

        /// <summary>
        /// Sauvegarde un paramètre
        /// </summary>
        /// <param name="parameter">Paramètre à sauvegarder</param>
        /// <returns>Résultat contenant le paramètre sauvegardé</returns>
        [OperationContract]
        CParameter TWS_SaveParameter(TWS_Database.CParameter parameter);

        /// <summary>
        /// Sauvegarde un paramètre
        /// </summary>
        /// <param name="parameter">Paramètre à sauvegarder</param>
        /// <returns>Résultat contenant le paramètre sauvegardé</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CParameter> TWS_SaveParameterAsync(TWS_Database.CParameter parameter);

        /// <summary>
        /// Récupère les paramètres ciblés associées a un paramètre
        /// </summary>
        /// <param name="guidParameter">Identifiant du paramètre</param>
        /// <param name="guidDomain">Identifiant du domaine en cours</param>
        /// <returns>Liste de paramètres ciblés</returns>
        [OperationContract]
        CTargetedParameter[] TWS_GetTargetedParametersByParameter(string guidParameter, string guidDomain);

        /// <summary>
        /// Récupère les paramètres ciblés associées a un paramètre
        /// </summary>
        /// <param name="guidParameter">Identifiant du paramètre</param>
        /// <param name="guidDomain">Identifiant du domaine en cours</param>
        /// <returns>Liste de paramètres ciblés</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CTargetedParameter[]> TWS_GetTargetedParametersByParameterAsync(string guidParameter, string guidDomain);

        /// <summary>
        /// Sauvegarde un paramètre ciblé
        /// </summary>
        /// <param name="targetedParameter">Paramètre ciblé à sauvegarder</param>
        /// <returns>Résultat contenant le paramètre ciblé sauvegardé</returns>
        [OperationContract]
        CTargetedParameter TWS_SaveTargetedParameter(CTargetedParameter targetedParameter);

        /// <summary>
        /// Sauvegarde un paramètre ciblé
        /// </summary>
        /// <param name="targetedParameter">Paramètre ciblé à sauvegarder</param>
        /// <returns>Résultat contenant le paramètre ciblé sauvegardé</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CTargetedParameter> TWS_SaveTargetedParameterAsync(CTargetedParameter targetedParameter);

        /// <summary>
        /// Supprime des paramètres ciblés
        /// </summary>
        /// <param name="guidsTargetedParameters">Identifiants des paramètres ciblés à supprimer</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        int TWS_DeleteTargetedParameters(string[] guidsTargetedParameters);

        /// <summary>
        /// Supprime des paramètres ciblés
        /// </summary>
        /// <param name="guidsTargetedParameters">Identifiants des paramètres ciblés à supprimer</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        System.Threading.Tasks.Task<int> TWS_DeleteTargetedParametersAsync(string[] guidsTargetedParameters);

        /// <summary>
        /// Modifie un paramètre à tous les membres d'un groupe
        /// </summary>
        /// <param name="guidGroup">Identifiant de groupe</param>
        /// <param name="miniParameter">Paramètre avec nouvelle valeur</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        CResult TWS_SetParameterValueForParametersGroup(string guidGroup, CMiniParameter miniParameter);

        /// <summary>
        /// Modifie un paramètre à tous les membres d'un groupe
        /// </summary>
        /// <param name="guidGroup">Identifiant de groupe</param>
        /// <param name="miniParameter">Paramètre avec nouvelle valeur</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CResult> TWS_SetParameterValueForParametersGroupAsync(string guidGroup, CMiniParameter miniParameter);

        /// <summary>
        /// Modifie les valeurs des paramètres pour un groupe
        /// </summary>
        /// <param name="guidGroup">Identifiant du groupe</param> 
        /// <param name="miniParameters">Paramètres avec les nouvelles valeurs</param>        
        /// <returns>Résultat</returns>
        [OperationContract]
        CResult TWS_SetParametersValuesForGroup(string guidGroup, CMiniParameter[] miniParameters); 

        /// <summary>
        /// Modifie les valeurs des paramètres pour un groupe
        /// </summary>
        /// <param name="guidGroup">Identifiant du groupe</param> 
        /// <param name="miniParameters">Paramètres avec les nouvelles valeurs</param>        
        /// <returns>Résultat</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CResult> TWS_SetParametersValuesForGroupAsync(string guidGroup, CMiniParameter[] miniParameters);

        #endregion

        #region admin functions

        /// <summary>
        /// Récupère la liste des services
        /// </summary>
        /// <returns>Tableau de service</returns>
        [OperationContract]
        CTwsService[] TWS_GetServicesStatus();

        /// <summary>
        /// Récupère la liste des services
        /// </summary>
        /// <returns>Tableau de service</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CTwsService[]> TWS_GetServicesStatusAsync();

        /// <summary>
        /// Démarre un service
        /// </summary>
        /// <param name="serviceName">Nom technique du service</param>
        /// <returns>Code résultat</returns>
        [OperationContract]
        int TWS_StartService(string serviceName);

        /// <summary>
        /// Démarre un service
        /// </summary>
        /// <param name="serviceName">Nom technique du service</param>
        /// <returns>Code résultat</returns>
        [OperationContract]
        System.Threading.Tasks.Task<int> TWS_StartServiceAsync(string serviceName);

        /// <summary>
        /// Stoppe un service
        /// </summary>
        /// <param name="serviceName">Nom technique du service</param>
        /// <returns>Code résultat</returns>
        [OperationContract]
        int TWS_StopService(string serviceName);

        /// <summary>
        /// Stoppe un service
        /// </summary>
        /// <param name="serviceName">Nom technique du service</param>
        /// <returns>Code résultat</returns>
        [OperationContract]
        System.Threading.Tasks.Task<int> TWS_StopServiceAsync(string serviceName);

        /// <summary>
        /// Déclare l'identifiant, le domaine et le mot de passe de l'administrateur
        /// </summary>
        /// <param name="username">Identifiant</param>
        /// <param name="domain">Domaine du compte</param>
        /// <param name="password">Mot de passe</param>
        [OperationContract]
        void TWS_SetLocalAdminUser(string username, string domain, string password);

        /// <summary>
        /// Déclare l'identifiant, le domaine et le mot de passe de l'administrateur
        /// </summary>
        /// <param name="username">Identifiant</param>
        /// <param name="domain">Domaine du compte</param>
        /// <param name="password">Mot de passe</param>
        [OperationContract]
        System.Threading.Tasks.Task TWS_SetLocalAdminUserAsync(string username, string domain, string password);

        /// <summary>
        /// Récupère le code d'identifiant de la clé
        /// </summary>
        /// <returns>Code d'identifiant de la clé</returns>
        [OperationContract]
        string TWS_GetDongleIdent();

        /// <summary>
        /// Récupère le code d'identifiant de la clé
        /// </summary>
        /// <returns>Code d'identifiant de la clé</returns>
        [OperationContract]
        System.Threading.Tasks.Task<string> TWS_GetDongleIdentAsync();

        /// <summary>
        /// Enregistre le contenu au format texte dans le fichier de licences
        /// </summary>
        /// <param name="content">Contenu au format texte</param>
        /// <returns>Code résultat</returns>
        [OperationContract]
        int TWS_SaveLicenceFile(string content);

        /// <summary>
        /// Enregistre le contenu au format texte dans le fichier de licences
        /// </summary>
        /// <param name="content">Contenu au format texte</param>
        /// <returns>Code résultat</returns>
        [OperationContract]
        System.Threading.Tasks.Task<int> TWS_SaveLicenceFileAsync(string content);

        /// <summary>
        /// Permet à l'administration de TWS de ne pas se déconnecter
        /// </summary>
        /// <returns>Code de résultat</returns>
        [OperationContract]
        int TWS_KeepSessionAlive();

        /// <summary>
        /// Permet à l'administration de TWS de ne pas se déconnecter
        /// </summary>
        /// <returns>Code de résultat</returns>
        [OperationContract]
        System.Threading.Tasks.Task<int> TWS_KeepSessionAliveAsync();

        /// <summary>
        /// Permet de tester la connexion Remoting
        /// </summary>
        /// <returns>Valeur de résultat</returns>
        [OperationContract]
        int TWS_RemotingTest();

        /// <summary>
        /// Permet de tester la connexion Remoting
        /// </summary>
        /// <returns>Valeur de résultat</returns>
        [OperationContract]
        System.Threading.Tasks.Task<int> TWS_RemotingTestAsync();

        /// <summary>
        /// Récupère le status des licences
        /// </summary>
        /// <returns>Tableau de licences avec status</returns>
        [OperationContract]
        CLicenceInfos[] TWS_GetLicencesStatus();

        /// <summary>
        /// Récupère le status des licences
        /// </summary>
        /// <returns>Tableau de licences avec status</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CLicenceInfos[]> TWS_GetLicencesStatusAsync();

        #endregion

        #region initialisations

        /// <summary>
        /// Récupère l'objet par défaut associé à un paramètre
        /// </summary>
        /// <param name="typeName">Type name du metadata d'objet</param>
        /// <param name="parameter">Paramètre du constructeur</param>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Objet par défaut</returns>
        [OperationContract]
        object TWS_GetDefaultObject(string typeName, string parameter, string guidDomain);

        /// <summary>
        /// Récupère l'objet par défaut associé à un paramètre
        /// </summary>
        /// <param name="typeName">Type name du metadata d'objet</param>
        /// <param name="parameter">Paramètre du constructeur</param>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Objet par défaut</returns>
        [OperationContract]
        System.Threading.Tasks.Task<object> TWS_GetDefaultObjectAsync(string typeName, string parameter, string guidDomain);

        /// <summary>
        /// Initialise les données par défaut dans une nouvelle base de donnée TWS
        /// </summary>
        /// <param name="variant">Variante d'initialisation</param>
        [OperationContract]
        int TWS_InitDefaultData(ETwsVariant variant);

        /// <summary>
        /// Initialise les données par défaut dans une nouvelle base de donnée TWS
        /// </summary>
        /// <param name="variant">Variante d'initialisation</param>
        [OperationContract]
        System.Threading.Tasks.Task<int> TWS_InitDefaultDataAsync(ETwsVariant variant);

        /// <summary>
        /// Récupère le chemin vers le ficier de configuration
        /// </summary>
        /// <returns>Chemin</returns>
        [OperationContract]
        string TWS_GetConfigPath();

        /// <summary>
        /// Récupère le chemin vers le ficier de configuration
        /// </summary>
        /// <returns>Chemin</returns>
        [OperationContract]
        System.Threading.Tasks.Task<string> TWS_GetConfigPathAsync();

        /// <summary>
        /// Récupère la version de base de données en cours
        /// </summary>
        [OperationContract]
        string TWS_GetVersion();

        /// <summary>
        /// Récupère la version de base de données en cours
        /// </summary>
        [OperationContract]
        System.Threading.Tasks.Task<string> TWS_GetVersionAsync();

        /// <summary>
        /// Récupère le menu backoffice
        /// </summary>
        /// <returns>Menu BackOffice</returns>
        [OperationContract]
        string TWS_GetAdminMenu();

        /// <summary>
        /// Récupère le menu backoffice
        /// </summary>
        /// <returns>Menu BackOffice</returns>
        [OperationContract]
        System.Threading.Tasks.Task<string> TWS_GetAdminMenuAsync();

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
        [OperationContract]
        CQuickConfigResult TWS_RunQuickConfig(string companyName, string domainName, string pbxType, string pbxIpAddress,
            int dialingPlanInternalLength, string dialingPlanLocalCountryPrefix, string dialingPlanExternalPrefix,
            string dialingPlanInternationalPrefix, string username, string encryptedPassword);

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
        [OperationContract]
        System.Threading.Tasks.Task<CQuickConfigResult> TWS_RunQuickConfigAsync(string companyName, string domainName, string pbxType, string pbxIpAddress,
            int dialingPlanInternalLength, string dialingPlanLocalCountryPrefix, string dialingPlanExternalPrefix,
            string dialingPlanInternationalPrefix, string username, string encryptedPassword);

        #endregion

        #region miscs

        /// <summary>
        /// Récupère la liste des guids d'objets non autorisés à la navigation
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste des guids non autorisés à la navigation</returns>
        [OperationContract]
        string[] TWS_GetHiddenItems(string guidDomain);

        /// <summary>
        /// Récupère la liste des guids d'objets non autorisés à la navigation
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Liste des guids non autorisés à la navigation</returns>
        [OperationContract]
        System.Threading.Tasks.Task<string[]> TWS_GetHiddenItemsAsync(string guidDomain);

        /// <summary>
        /// Récupère les données minimales à partir d'un type et d'une liste de guids
        /// </summary>
        /// <param name="type">Type d'objet</param>
        /// <param name="guids">Identifiants</param>
        /// <returns>Tableau de données minimales</returns>
        [OperationContract]
        CMiniData[] TWS_GetMiniData(EGuidType type, string[] guids);

        /// <summary>
        /// Récupère les données minimales à partir d'un type et d'une liste de guids
        /// </summary>
        /// <param name="type">Type d'objet</param>
        /// <param name="guids">Identifiants</param>
        /// <returns>Tableau de données minimales</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CMiniData[]> TWS_GetMiniDataAsync(EGuidType type, string[] guids);

        /// <summary>
        /// Récupère les miminal datas associées à un domaine
        /// </summary>
        /// <param name="guidTypes">Types d'objets</param>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Tableau d'objets miminales</returns>
        [OperationContract]
        CMiniData[] TWS_GetMiniDataByDomain(EGuidType[] guidTypes, string guidDomain);

        /// <summary>
        /// Récupère les miminal datas associées à un domaine
        /// </summary>
        /// <param name="guidTypes">Types d'objets</param>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Tableau d'objets miminales</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CMiniData[]> TWS_GetMiniDataByDomainAsync(EGuidType[] guidTypes, string guidDomain);

        /// <summary>
        /// Récupère les objets utilisant un numéro particulier
        /// </summary>
        /// <param name="deviceNumber">Numéro</param>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Tableau d'objets miminales</returns>
        [OperationContract]
        CMiniData[] TWS_GetDeviceUse(string deviceNumber, string guidDomain);

        /// <summary>
        /// Récupère les objets utilisant un numéro particulier
        /// </summary>
        /// <param name="deviceNumber">Numéro</param>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Tableau d'objets miminales</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CMiniData[]> TWS_GetDeviceUseAsync(string deviceNumber, string guidDomain);

        #endregion

        #region adminusers

        /// <summary>
        /// Récupère les comptes administrateurs
        /// </summary>
        /// <returns>Tableau de comptes administrateurs</returns>
        [OperationContract]
        CAdminUser[] TWS_GetAllAdminUsers();

        /// <summary>
        /// Récupère les comptes administrateurs
        /// </summary>
        /// <returns>Tableau de comptes administrateurs</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CAdminUser[]> TWS_GetAllAdminUsersAsync();

        /// <summary>
        /// Vérifie les informations d'identification d'un compte administrateurt
        /// </summary>
        /// <param name="username">Nom de compte</param>
        /// <param name="password">Mot de passe</param>
        /// <returns>Compte administrateur ou null</returns>
        [OperationContract]
        CAdminUser TWS_CheckAdminUser(string username, string password);

        /// <summary>
        /// Vérifie les informations d'identification d'un compte administrateurt
        /// </summary>
        /// <param name="username">Nom de compte</param>
        /// <param name="password">Mot de passe</param>
        /// <returns>Compte administrateur ou null</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CAdminUser> TWS_CheckAdminUserAsync(string username, string password);

        /// <summary>
        /// Sauvegarde un compte administrateur
        /// </summary>
        /// <param name="adminUser">Compte administrateur à sauvegarder</param>
        /// <returns>Compte administrateur sauvegardé</returns>
        [OperationContract]
        CAdminUser TWS_SaveAdminUser(CAdminUser adminUser);

        /// <summary>
        /// Sauvegarde un compte administrateur
        /// </summary>
        /// <param name="adminUser">Compte administrateur à sauvegarder</param>
        /// <returns>Compte administrateur sauvegardé</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CAdminUser> TWS_SaveAdminUserAsync(CAdminUser adminUser);

        /// <summary>
        /// Supprime des comptes administrateur
        /// </summary>
        /// <param name="guidsAdminUsers">Identifiant des comptes administrateurs à supprimer</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        int TWS_DeleteAdminUsers(string[] guidsAdminUsers);

        /// <summary>
        /// Supprime des comptes administrateur
        /// </summary>
        /// <param name="guidsAdminUsers">Identifiant des comptes administrateurs à supprimer</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        System.Threading.Tasks.Task<int> TWS_DeleteAdminUsersAsync(string[] guidsAdminUsers);

        #endregion

        #region applications

        /// <summary>
        /// Récupère toutes les applications
        /// </summary>
        /// <returns>Tableau d'applications</returns>
        [OperationContract]
        CApplication[] TWS_GetAllApplications();

        /// <summary>
        /// Récupère toutes les applications
        /// </summary>
        /// <returns>Tableau d'applications</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CApplication[]> TWS_GetAllApplicationsAsync();

        /// <summary>
        /// Récupère une application par son nom court
        /// </summary>
        /// <param name="shortName">Nom court</param>
        /// <returns>Application</returns>
        [OperationContract]
        CApplication TWS_GetApplicationByShortName(string shortName);

        /// <summary>
        /// Récupère une application par son nom court
        /// </summary>
        /// <param name="shortName">Nom court</param>
        /// <returns>Application</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CApplication> TWS_GetApplicationByShortNameAsync(string shortName);

        /// <summary>
        /// Sauvegarde une application
        /// </summary>
        /// <param name="application">Application à sauvegarder</param>
        /// <returns>Application sauvegardée</returns>
        [OperationContract]
        CApplication TWS_SaveApplication(CApplication application);

        /// <summary>
        /// Sauvegarde une application
        /// </summary>
        /// <param name="application">Application à sauvegarder</param>
        /// <returns>Application sauvegardée</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CApplication> TWS_SaveApplicationAsync(CApplication application);

        /// <summary>
        /// Supprime des applications
        /// </summary>
        /// <param name="guidsApplications">Identifiants des applications à supprimer</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        int TWS_DeleteApplications(string[] guidsApplications);

        /// <summary>
        /// Supprime des applications
        /// </summary>
        /// <param name="guidsApplications">Identifiants des applications à supprimer</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        System.Threading.Tasks.Task<int> TWS_DeleteApplicationsAsync(string[] guidsApplications);

        #endregion

        #region companies

        /// <summary>
        /// Récupère les sociétés
        /// </summary>
        /// <returns>Tableau de sociétés</returns>
        [OperationContract]
        CCompany[] TWS_GetAllCompanies();

        /// <summary>
        /// Récupère les sociétés
        /// </summary>
        /// <returns>Tableau de sociétés</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CCompany[]> TWS_GetAllCompaniesAsync();

        /// <summary>
        /// Sauvegarde une société
        /// </summary>
        /// <param name="company">Société à sauvegarder</param>
        /// <returns>Société sauvegardée</returns>
        [OperationContract]
        CCompany TWS_SaveCompany(CCompany company);

        /// <summary>
        /// Sauvegarde une société
        /// </summary>
        /// <param name="company">Société à sauvegarder</param>
        /// <returns>Société sauvegardée</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CCompany> TWS_SaveCompanyAsync(CCompany company);

        /// <summary>
        /// Supprime des sociétés
        /// </summary>
        /// <param name="guidsCompanies">Identifiants des sociétés à supprimer</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        int TWS_DeleteCompanies(string[] guidsCompanies);

        /// <summary>
        /// Supprime des sociétés
        /// </summary>
        /// <param name="guidsCompanies">Identifiants des sociétés à supprimer</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        System.Threading.Tasks.Task<int> TWS_DeleteCompaniesAsync(string[] guidsCompanies);

        /// <summary>
        /// Récupère la société par son identifiant
        /// </summary>
        /// <param name="guidCompany">Identifiant de société</param>
        /// <returns>Société</returns>
        [OperationContract]
        CCompany TWS_GetCompanyByGuid(string guidCompany); 

        /// <summary>
        /// Récupère la société par son identifiant
        /// </summary>
        /// <param name="guidCompany">Identifiant de société</param>
        /// <returns>Société</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CCompany> TWS_GetCompanyByGuidAsync(string guidCompany);

        #endregion

        #region domains

        /// <summary>
        /// Récupère les domaines associés à une société
        /// </summary>
        /// <param name="guidCompany">Identifiant de la société</param>
        /// <returns>Tableau de domaines</returns>
        [OperationContract]
        CDomain[] TWS_GetDomainsByCompany(string guidCompany);

        /// <summary>
        /// Récupère les domaines associés à une société
        /// </summary>
        /// <param name="guidCompany">Identifiant de la société</param>
        /// <returns>Tableau de domaines</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CDomain[]> TWS_GetDomainsByCompanyAsync(string guidCompany);

        /// <summary>
        /// Crée un domaine
        /// </summary>
        /// <param name="domain">Domaine à sauvegarder</param>
        /// <param name="dialingPlanInternalLength">Longueur des numéros internes</param>
        /// <param name="dialingPlanLocalCountryPrefix">Préfixe téléphonique du pays</param>
        /// <param name="dialingPlanExternalPrefix">Préfixe de sortie (usuellement 0)</param>
        /// <param name="dialingPlanInternationalPrefix">Préfixe d'accès international</param>
        /// <returns>Domaine sauvegardé</returns>
        [OperationContract]
        CDomain TWS_CreateDomain(CDomain domain, int dialingPlanInternalLength, string dialingPlanLocalCountryPrefix,
            string dialingPlanExternalPrefix, string dialingPlanInternationalPrefix);

        /// <summary>
        /// Crée un domaine
        /// </summary>
        /// <param name="domain">Domaine à sauvegarder</param>
        /// <param name="dialingPlanInternalLength">Longueur des numéros internes</param>
        /// <param name="dialingPlanLocalCountryPrefix">Préfixe téléphonique du pays</param>
        /// <param name="dialingPlanExternalPrefix">Préfixe de sortie (usuellement 0)</param>
        /// <param name="dialingPlanInternationalPrefix">Préfixe d'accès international</param>
        /// <returns>Domaine sauvegardé</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CDomain> TWS_CreateDomainAsync(CDomain domain, int dialingPlanInternalLength, string dialingPlanLocalCountryPrefix,
            string dialingPlanExternalPrefix, string dialingPlanInternationalPrefix);

        /// <summary>
        /// Sauvegarde un domaine
        /// </summary>
        /// <param name="domain">Domaine à sauvegarder</param>
        /// <returns>Domaine sauvegardé</returns>
        [OperationContract]
        CDomain TWS_SaveDomain(CDomain domain);

        /// <summary>
        /// Sauvegarde un domaine
        /// </summary>
        /// <param name="domain">Domaine à sauvegarder</param>
        /// <returns>Domaine sauvegardé</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CDomain> TWS_SaveDomainAsync(CDomain domain);

        /// <summary>
        /// Supprime des domaines
        /// </summary>
        /// <param name="guidsDomains">Identifiants des domaines à supprimer</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        int TWS_DeleteDomains(string[] guidsDomains);

        /// <summary>
        /// Supprime des domaines
        /// </summary>
        /// <param name="guidsDomains">Identifiants des domaines à supprimer</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        System.Threading.Tasks.Task<int> TWS_DeleteDomainsAsync(string[] guidsDomains);

        #endregion

        #region tokens

        /// <summary>
        /// Récupère le token associé à un utilisateur
        /// </summary>
        /// <param name="guidUser">Identifiant de l'utilisateur</param>
        /// <returns>Token</returns>
        [OperationContract]
        CToken TWS_GetTokenByUser(string guidUser); 

        /// <summary>
        /// Récupère le token associé à un utilisateur
        /// </summary>
        /// <param name="guidUser">Identifiant de l'utilisateur</param>
        /// <returns>Token</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CToken> TWS_GetTokenByUserAsync(string guidUser);

        #endregion

        #region users

        /// <summary>
        /// Récupère un utilisateur a partir du numéro du poste associé
        /// </summary>
        /// <param name="deviceNumber">Numéro de poste</param>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Utilisateur</returns>
        [OperationContract]
        CContact TWS_GetUserByDeviceNumber(string deviceNumber, string guidDomain);

        /// <summary>
        /// Récupère un utilisateur a partir du numéro du poste associé
        /// </summary>
        /// <param name="deviceNumber">Numéro de poste</param>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Utilisateur</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CContact> TWS_GetUserByDeviceNumberAsync(string deviceNumber, string guidDomain);

        /// <summary>
        /// Récupère un utilisateur à partir du nom de compte de messagerie
        /// </summary>
        /// <param name="userName">Nom de compte de messagerie</param>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Utilisateur</returns>
        [OperationContract]
        CContact TWS_GetUserByUserName(string userName, string guidDomain);

        /// <summary>
        /// Récupère un utilisateur à partir du nom de compte de messagerie
        /// </summary>
        /// <param name="userName">Nom de compte de messagerie</param>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Utilisateur</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CContact> TWS_GetUserByUserNameAsync(string userName, string guidDomain);

        /// <summary>
        /// Récupère les utilisateurs d'un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Tableau d'utilisateurs</returns>
        [OperationContract]
        CContact[] TWS_GetUsersByDomain(string guidDomain);

        /// <summary>
        /// Récupère les utilisateurs d'un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Tableau d'utilisateurs</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CContact[]> TWS_GetUsersByDomainAsync(string guidDomain);

        /// <summary>
        /// Récupère les utilisateurs d'un domaine associés à un serveur de communication
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <param name="guidPbxLink">Identifiant du serveur de communication</param>
        /// <returns>Tableau d'utilisateurs</returns>
        [OperationContract]
        CContact[] TWS_GetUsersByDomainAndPbxLink(string guidDomain, string guidPbxLink);

        /// <summary>
        /// Récupère les utilisateurs d'un domaine associés à un serveur de communication
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <param name="guidPbxLink">Identifiant du serveur de communication</param>
        /// <returns>Tableau d'utilisateurs</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CContact[]> TWS_GetUsersByDomainAndPbxLinkAsync(string guidDomain, string guidPbxLink);

        /// <summary>
        /// Compte les utilisateurs associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Nombre d'utilisateurs</returns>
        [OperationContract]
        int TWS_CountUsersByDomain(string guidDomain);

        /// <summary>
        /// Compte les utilisateurs associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Nombre d'utilisateurs</returns>
        [OperationContract]
        System.Threading.Tasks.Task<int> TWS_CountUsersByDomainAsync(string guidDomain);

        /// <summary>
        /// Sauvegarde un utilisateur
        /// </summary>
        /// <param name="user">Utilisateur</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        CContact TWS_SaveUser(CContact user);

        /// <summary>
        /// Sauvegarde un utilisateur
        /// </summary>
        /// <param name="user">Utilisateur</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CContact> TWS_SaveUserAsync(CContact user);

        /// <summary>
        /// Sauvegarde un contact
        /// </summary>
        /// <param name="contact">Contact</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        CContact TWS_SaveContact(CContact contact);

        /// <summary>
        /// Sauvegarde un contact
        /// </summary>
        /// <param name="contact">Contact</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CContact> TWS_SaveContactAsync(CContact contact);

        /// <summary>
        /// Supprime des utilisateurs
        /// </summary>
        /// <param name="guidsUsers">Identifiants des utilisateurs à supprimer</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        int TWS_DeleteUsers(string[] guidsUsers);

        /// <summary>
        /// Supprime des utilisateurs
        /// </summary>
        /// <param name="guidsUsers">Identifiants des utilisateurs à supprimer</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        System.Threading.Tasks.Task<int> TWS_DeleteUsersAsync(string[] guidsUsers);

        /// <summary>
        /// Supprime les utilisateurs désactivés
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Nombre d'utilisateurs désactivés supprimés</returns>
        [OperationContract]
        int TWS_DeleteDisabledUsers(string guidDomain);

        /// <summary>
        /// Supprime les utilisateurs désactivés
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Nombre d'utilisateurs désactivés supprimés</returns>
        [OperationContract]
        System.Threading.Tasks.Task<int> TWS_DeleteDisabledUsersAsync(string guidDomain);

        /// <summary>
        /// Désactive tous les utilisateurs
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Nombre d'utilisateurs désactivés</returns>
        [OperationContract]
        int TWS_DisableUsers(string guidDomain);

        /// <summary>
        /// Désactive tous les utilisateurs
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Nombre d'utilisateurs désactivés</returns>
        [OperationContract]
        System.Threading.Tasks.Task<int> TWS_DisableUsersAsync(string guidDomain);

        /// <summary>
        /// Active tous les utilisateurs
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Nombre d'utilisateurs activés</returns>
        [OperationContract]
        int TWS_EnableUsers(string guidDomain);

        /// <summary>
        /// Active tous les utilisateurs
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Nombre d'utilisateurs activés</returns>
        [OperationContract]
        System.Threading.Tasks.Task<int> TWS_EnableUsersAsync(string guidDomain);

        #endregion

        #region owners

        /// <summary>
        /// Récupère les groupes associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Tableau de groupes d'utilisateurs</returns>
        [OperationContract]
        CGroup[] TWS_GetGroupsByDomain(string guidDomain);

        /// <summary>
        /// Récupère les groupes associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Tableau de groupes d'utilisateurs</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CGroup[]> TWS_GetGroupsByDomainAsync(string guidDomain);

        /// <summary>
        /// Sauvegarde un groupe
        /// </summary>
        /// <param name="group">Groupe</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        CGroup TWS_SaveGroup(CGroup group);

        /// <summary>
        /// Sauvegarde un groupe
        /// </summary>
        /// <param name="group">Groupe</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CGroup> TWS_SaveGroupAsync(CGroup group);

        /// <summary>
        /// Supprime des groupes
        /// </summary>
        /// <param name="guidsGroups">Identifiants des groupes à supprimer</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        int TWS_DeleteGroups(string[] guidsGroups);

        /// <summary>
        /// Supprime des groupes
        /// </summary>
        /// <param name="guidsGroups">Identifiants des groupes à supprimer</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        System.Threading.Tasks.Task<int> TWS_DeleteGroupsAsync(string[] guidsGroups);

        /// <summary>
        /// Récupère les identifiants des utilisateurs d'un groupe
        /// </summary>
        /// <param name="guidGroup">Identifiant du groupe</param>
        /// <returns>Liste d'identifiants d'utilisateurs</returns>
        [OperationContract]
        string[] TWS_GetUsersGuidsByGroup(string guidGroup);

        /// <summary>
        /// Récupère les identifiants des utilisateurs d'un groupe
        /// </summary>
        /// <param name="guidGroup">Identifiant du groupe</param>
        /// <returns>Liste d'identifiants d'utilisateurs</returns>
        [OperationContract]
        System.Threading.Tasks.Task<string[]> TWS_GetUsersGuidsByGroupAsync(string guidGroup);

        /// <summary>
        /// Récupère les identifiants des groupes d'un utilisateur
        /// </summary>
        /// <param name="guidUser">Identifiant de l'utilisateur</param>
        /// <returns>Liste d'identifiants de groupes</returns>
        [OperationContract]
        string[] TWS_GetGroupsGuidsByUser(string guidUser);

        /// <summary>
        /// Récupère les identifiants des groupes d'un utilisateur
        /// </summary>
        /// <param name="guidUser">Identifiant de l'utilisateur</param>
        /// <returns>Liste d'identifiants de groupes</returns>
        [OperationContract]
        System.Threading.Tasks.Task<string[]> TWS_GetGroupsGuidsByUserAsync(string guidUser);

        /// <summary>
        /// Ajoute des utilisateurs a un groupe
        /// </summary>
        /// <param name="guidsUsers">Identifiants des utilisateurs</param>
        /// <param name="guidGroup">Identifiant du groupe</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        int TWS_AddUsersToGroup(string[] guidsUsers, string guidGroup);

        /// <summary>
        /// Ajoute des utilisateurs a un groupe
        /// </summary>
        /// <param name="guidsUsers">Identifiants des utilisateurs</param>
        /// <param name="guidGroup">Identifiant du groupe</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        System.Threading.Tasks.Task<int> TWS_AddUsersToGroupAsync(string[] guidsUsers, string guidGroup);

        /// <summary>
        /// Ajoute un utilisateur à des groupes
        /// </summary>
        /// <param name="guidUser">Identifiant de l'utilisateur</param>
        /// <param name="guidsGroups">Identifiants des groupes</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        int TWS_AddUserToGroups(string guidUser, string[] guidsGroups);

        /// <summary>
        /// Ajoute un utilisateur à des groupes
        /// </summary>
        /// <param name="guidUser">Identifiant de l'utilisateur</param>
        /// <param name="guidsGroups">Identifiants des groupes</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        System.Threading.Tasks.Task<int> TWS_AddUserToGroupsAsync(string guidUser, string[] guidsGroups);

        /// <summary>
        /// Supprime des utilisateurs d'un groupe
        /// </summary>
        /// <param name="guidsUsers">Identifiants des utilisateurs</param>
        /// <param name="guidGroup">Identifiants du groupe</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        int TWS_RemoveUsersFromGroup(string[] guidsUsers, string guidGroup);

        /// <summary>
        /// Supprime des utilisateurs d'un groupe
        /// </summary>
        /// <param name="guidsUsers">Identifiants des utilisateurs</param>
        /// <param name="guidGroup">Identifiants du groupe</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        System.Threading.Tasks.Task<int> TWS_RemoveUsersFromGroupAsync(string[] guidsUsers, string guidGroup);

        /// <summary>
        /// Supprimer un utilisateur des groupes
        /// </summary>
        /// <param name="guidUser">Identifiant d'un utilisateur</param>
        /// <param name="guidsGroups">Identifiants des groupes</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        int TWS_RemoveUserFromGroups(string guidUser, string[] guidsGroups); 

        /// <summary>
        /// Supprimer un utilisateur des groupes
        /// </summary>
        /// <param name="guidUser">Identifiant d'un utilisateur</param>
        /// <param name="guidsGroups">Identifiants des groupes</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        System.Threading.Tasks.Task<int> TWS_RemoveUserFromGroupsAsync(string guidUser, string[] guidsGroups);

        #endregion

        #region directories

        /// <summary>
        /// Récupère les annuaires d'import d'utilisateurs associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Tableau d'annuaires</returns>
        [OperationContract]
        CDirectory[] TWS_GetUserImportsByDomain(string guidDomain);

        /// <summary>
        /// Récupère les annuaires d'import d'utilisateurs associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Tableau d'annuaires</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CDirectory[]> TWS_GetUserImportsByDomainAsync(string guidDomain);

        /// <summary>
        /// Récupère les annuaires associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Tableau d'annuaires</returns>
        [OperationContract]
        CDirectory[] TWS_GetDirectoriesByDomain(string guidDomain);

        /// <summary>
        /// Récupère les annuaires associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Tableau d'annuaires</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CDirectory[]> TWS_GetDirectoriesByDomainAsync(string guidDomain);

        /// <summary>
        /// Récupère un annuaire à partir de son identifiant
        /// </summary>
        /// <param name="guidDirectory">Identifiant</param>
        /// <returns>Annuaire</returns>
        [OperationContract]
        CDirectory TWS_GetDirectoryByGuid(string guidDirectory);

        /// <summary>
        /// Récupère un annuaire à partir de son identifiant
        /// </summary>
        /// <param name="guidDirectory">Identifiant</param>
        /// <returns>Annuaire</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CDirectory> TWS_GetDirectoryByGuidAsync(string guidDirectory);

        /// <summary>
        /// Sauvegarde un annuaire
        /// </summary>
        /// <param name="directory">Annuaire</param>
        /// <returns>Résultat contenant l'annuaire</returns>
        [OperationContract]
        CDirectory TWS_SaveDirectory(CDirectory directory);

        /// <summary>
        /// Sauvegarde un annuaire
        /// </summary>
        /// <param name="directory">Annuaire</param>
        /// <returns>Résultat contenant l'annuaire</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CDirectory> TWS_SaveDirectoryAsync(CDirectory directory);

        /// <summary>
        /// Sauvegarde un annuaire avec la source de données
        /// </summary>
        /// <param name="directory">Annuaire</param>
        /// <param name="dataFile">Fichier contenant les données</param>
        /// <param name="fileExtension">Extension de fichier</param>
        /// <returns>Résultat contenant l'annuaire sauvegardé</returns>
        [OperationContract]
        CDirectory TWS_SaveDirectoryWithSource(CDirectory directory, byte[] dataFile, string fileExtension);

        /// <summary>
        /// Sauvegarde un annuaire avec la source de données
        /// </summary>
        /// <param name="directory">Annuaire</param>
        /// <param name="dataFile">Fichier contenant les données</param>
        /// <param name="fileExtension">Extension de fichier</param>
        /// <returns>Résultat contenant l'annuaire sauvegardé</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CDirectory> TWS_SaveDirectoryWithSourceAsync(CDirectory directory, byte[] dataFile, string fileExtension);

        /// <summary>
        /// Supprime des annuaires
        /// </summary>
        /// <param name="guidsDirectories">Identifiants des annuaires à supprimer</param>
        /// <returns>Nombre de suppressions</returns>
        [OperationContract]
        int TWS_DeleteDirectories(string[] guidsDirectories);

        /// <summary>
        /// Supprime des annuaires
        /// </summary>
        /// <param name="guidsDirectories">Identifiants des annuaires à supprimer</param>
        /// <returns>Nombre de suppressions</returns>
        [OperationContract]
        System.Threading.Tasks.Task<int> TWS_DeleteDirectoriesAsync(string[] guidsDirectories);

        /// <summary>
        /// Teste la présence des fichiers Google Apps dans l'emplacement prévu
        /// </summary>
        /// <param name="guidDirectory">Identifiant de l'annuaire</param>
        /// <param name="domainGuid">Identifiant du domaine</param>
        /// <returns>Succès ou échec de la présence des fichiers</returns>
        [OperationContract]
        CResult<bool> TWS_GetGoogleAppsFile(string guidDirectory, string domainGuid);

        /// <summary>
        /// Teste la présence des fichiers Google Apps dans l'emplacement prévu
        /// </summary>
        /// <param name="guidDirectory">Identifiant de l'annuaire</param>
        /// <param name="domainGuid">Identifiant du domaine</param>
        /// <returns>Succès ou échec de la présence des fichiers</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CResult<bool>> TWS_GetGoogleAppsFileAsync(string guidDirectory, string domainGuid);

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
        [OperationContract]
        CMiniData[] TWS_GetAuthorizedMiniDataBySomething(EGuidType guidWhatType, string guidWhat, EGuidType[] guidWhoTypes, string guidDomain);

        /// <summary>
        /// Récupère les données minimales autorisées à partir d'un objet
        /// </summary>
        /// <param name="guidWhatType">Type de l'ojet</param>
        /// <param name="guidWhat">Identifiant de l'objet</param>
        /// <param name="guidWhoTypes">Types d'utilisateurs</param>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Tableau de données minimales</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CMiniData[]> TWS_GetAuthorizedMiniDataBySomethingAsync(EGuidType guidWhatType, string guidWhat, EGuidType[] guidWhoTypes, string guidDomain);

        /// <summary>
        /// Ajoute des autorisations
        /// </summary>
        /// <param name="authorizations">Tableau d'autorisations</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        int TWS_AddAuthorizations(CAuthorization[] authorizations);

        /// <summary>
        /// Ajoute des autorisations
        /// </summary>
        /// <param name="authorizations">Tableau d'autorisations</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        System.Threading.Tasks.Task<int> TWS_AddAuthorizationsAsync(CAuthorization[] authorizations);

        /// <summary>
        /// Supprime les autorisations faites aux utilisateurs ou groupes pour un objet
        /// </summary>
        /// <param name="guidsWho">Identifiants des utilisateurs ou groupes</param>
        /// <param name="guidWhat">Identifiant de l'objet</param>
        /// <param name="guidWhatType">Type d'objet</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        int TWS_RemoveAuthorizations(string[] guidsWho, string guidWhat, EGuidType guidWhatType);

        /// <summary>
        /// Supprime les autorisations faites aux utilisateurs ou groupes pour un objet
        /// </summary>
        /// <param name="guidsWho">Identifiants des utilisateurs ou groupes</param>
        /// <param name="guidWhat">Identifiant de l'objet</param>
        /// <param name="guidWhatType">Type d'objet</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        System.Threading.Tasks.Task<int> TWS_RemoveAuthorizationsAsync(string[] guidsWho, string guidWhat, EGuidType guidWhatType);

        /// <summary>
        /// Supprime des autorisations
        /// </summary>
        /// <param name="guidsAuthorizations">Identifiants des autorisations à supprimer</param>
        /// <returns>Nombre de suppressions</returns>
        [OperationContract]
        int TWS_DeleteAuthorizations(string[] guidsAuthorizations); 

        /// <summary>
        /// Supprime des autorisations
        /// </summary>
        /// <param name="guidsAuthorizations">Identifiants des autorisations à supprimer</param>
        /// <returns>Nombre de suppressions</returns>
        [OperationContract]
        System.Threading.Tasks.Task<int> TWS_DeleteAuthorizationsAsync(string[] guidsAuthorizations);

        #endregion

        #region pbxlinks

        /// <summary>
        /// Récupère les serveurs de communication associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Tableau de serveurs de communication</returns>
        [OperationContract]
        CPbxLink[] TWS_GetPbxLinksByDomain(string guidDomain);

        /// <summary>
        /// Récupère les serveurs de communication associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Tableau de serveurs de communication</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CPbxLink[]> TWS_GetPbxLinksByDomainAsync(string guidDomain);

        /// <summary>
        /// Récupère les serveurs de communication associés à un domaine mais uniquement
        /// ceux correspondant à un type particulier de protocole TAPI Double IP
        /// </summary>
        [OperationContract]
        CPbxLink[] TWS_GetPbxLinksByProtocol(string guidDomain, EProtocol protocol);

        /// <summary>
        /// Récupère les serveurs de communication associés à un domaine mais uniquement
        /// ceux correspondant à un type particulier de protocole TAPI Double IP
        /// </summary>
        [OperationContract]
        System.Threading.Tasks.Task<CPbxLink[]> TWS_GetPbxLinksByProtocolAsync(string guidDomain, EProtocol protocol);

        /// <summary>
        /// Sauvegarde un serveur de communication
        /// </summary>
        /// <param name="pbxLink">Serveur de communication</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        CPbxLink TWS_SavePbxLink(CPbxLink pbxLink);

        /// <summary>
        /// Sauvegarde un serveur de communication
        /// </summary>
        /// <param name="pbxLink">Serveur de communication</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CPbxLink> TWS_SavePbxLinkAsync(CPbxLink pbxLink);

        /// <summary>
        /// Supprime des serveurs de communication
        /// </summary>
        /// <param name="guidsPbxLinks">Identifiants des serveurs de communication à supprimer</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        int TWS_DeletePbxLinks(string[] guidsPbxLinks);

        /// <summary>
        /// Supprime des serveurs de communication
        /// </summary>
        /// <param name="guidsPbxLinks">Identifiants des serveurs de communication à supprimer</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        System.Threading.Tasks.Task<int> TWS_DeletePbxLinksAsync(string[] guidsPbxLinks);

        /// <summary>
        /// Récupère les noms d'utilisateurs associés a un serveur de communication
        /// </summary>
        /// <param name="guidPbxLink">Identifiant du serveur de communication</param>
        /// <returns>Tableau de noms de compte</returns>
        [OperationContract]
        string[] TWS_GetUsernamesUsedPbxLink(string guidPbxLink);

        /// <summary>
        /// Récupère les noms d'utilisateurs associés a un serveur de communication
        /// </summary>
        /// <param name="guidPbxLink">Identifiant du serveur de communication</param>
        /// <returns>Tableau de noms de compte</returns>
        [OperationContract]
        System.Threading.Tasks.Task<string[]> TWS_GetUsernamesUsedPbxLinkAsync(string guidPbxLink);

        #endregion

        #region dialingplans

        /// <summary>
        /// Récupère le plan d'appel associé à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Plan d'appel</returns>
        [OperationContract]
        CDialingPlan TWS_GetDialingPlanByDomain(string guidDomain);

        /// <summary>
        /// Récupère le plan d'appel associé à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Plan d'appel</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CDialingPlan> TWS_GetDialingPlanByDomainAsync(string guidDomain);

        /// <summary>
        /// Récupère un plan d'appel
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <param name="guid">Identifiant du plan d'appel</param>
        /// <returns>Plan d'appel</returns>
        [OperationContract]
        CDialingPlan TWS_GetDialingPlan(string guidDomain, string guid); 

        /// <summary>
        /// Récupère un plan d'appel
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <param name="guid">Identifiant du plan d'appel</param>
        /// <returns>Plan d'appel</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CDialingPlan> TWS_GetDialingPlanAsync(string guidDomain, string guid);

        /// <summary>
        /// Récupère les plans d'appels associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Tableau de plans d'appels</returns>
        [OperationContract]
        CDialingPlan[] TWS_GetDialingPlansByDomain(string guidDomain);

        /// <summary>
        /// Récupère les plans d'appels associés à un domaine
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <returns>Tableau de plans d'appels</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CDialingPlan[]> TWS_GetDialingPlansByDomainAsync(string guidDomain);

        /// <summary>
        /// Sauvegarde un plan d'appel
        /// </summary>
        /// <param name="dialingPlan">Plan d'appel</param>
        /// <returns>Plan d'appel</returns>
        [OperationContract]
        CDialingPlan TWS_SaveDialingPlan(CDialingPlan dialingPlan);

        /// <summary>
        /// Sauvegarde un plan d'appel
        /// </summary>
        /// <param name="dialingPlan">Plan d'appel</param>
        /// <returns>Plan d'appel</returns>
        [OperationContract]
        System.Threading.Tasks.Task<CDialingPlan> TWS_SaveDialingPlanAsync(CDialingPlan dialingPlan);

        /// <summary>
        /// Supprime des plans d'appel
        /// </summary>
        /// <param name="guidsDialingPlans">Identifiants des plans d'appel à supprimer</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        int TWS_DeleteDialingPlans(string[] guidsDialingPlans);

        /// <summary>
        /// Supprime des plans d'appel
        /// </summary>
        /// <param name="guidsDialingPlans">Identifiants des plans d'appel à supprimer</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        System.Threading.Tasks.Task<int> TWS_DeleteDialingPlansAsync(string[] guidsDialingPlans);

        /// <summary>
        /// Importe les règles de conversion de numéro
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <param name="type">Type de règle de conversion</param>
        /// <param name="content">Contenu texte</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        int TWS_ImportDialingPlanRules(string guidDomain, EDialingPlanRuleType type, string content);

        /// <summary>
        /// Importe les règles de conversion de numéro
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <param name="type">Type de règle de conversion</param>
        /// <param name="content">Contenu texte</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        System.Threading.Tasks.Task<int> TWS_ImportDialingPlanRulesAsync(string guidDomain, EDialingPlanRuleType type, string content);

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
        [OperationContract]
        string TWS_NormalizeNumberByDialingPlan(string guidDomain, string guidDialingPlan, string number, EDialingPlanRuleType type,
            EDialingPlanRuleDirection direction, bool useCache);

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
        [OperationContract]
        System.Threading.Tasks.Task<string> TWS_NormalizeNumberByDialingPlanAsync(string guidDomain, string guidDialingPlan, string number, EDialingPlanRuleType type,
            EDialingPlanRuleDirection direction, bool useCache);

        /// <summary>
        /// Exporte les règles de conversion de numéro
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <param name="type">Type de règle de conversion</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        int TWS_ExportDialingPlanRules(string guidDomain, EDialingPlanRuleType type);

        /// <summary>
        /// Exporte les règles de conversion de numéro
        /// </summary>
        /// <param name="guidDomain">Identifiant du domaine</param>
        /// <param name="type">Type de règle de conversion</param>
        /// <returns>Résultat</returns>
        [OperationContract]
        System.Threading.Tasks.Task<int> TWS_ExportDialingPlanRulesAsync(string guidDomain, EDialingPlanRuleType type);

        #endregion
    }
}
