/*
 * Applies a single-user standalone setup in one pass. Under SyncRoot it makes sure a company, a
 * domain and the domain's dialing plan exist, then sets up the PBX links, one user contact with
 * one device, the domain's directories, the install and user parameters and the user's
 * authorizations. It then reads the setup back with GetConfigStandalone. Each step reuses the
 * first existing record of its kind and creates one only when none exists, so a second run updates
 * the same records. Later steps depend on Guids returned by earlier saves (domain, links, contact,
 * directories), so the order of the steps matters.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

using TWS_Constants;
using SelleNia;
using TWS_Database;
using TWS_Logger;

#endregion

namespace RenleZo
{
    public partial class CAdminController
    {
        #region IAdminController Members

        /// <summary>
        /// NoInlining stops the JIT from inlining this method into its callers. The whole body sits
        /// in one try, so every failure ends up in the returned result instead of reaching the
        /// caller. That includes a null config, which fails at the first config.PbxType read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CResult<CConfigStandalone> SaveConfigStandalone(CConfigStandalone config)
        {
            // Result is set only after every step succeeds, and ErrorMessage only in the catch.
            CResult<CConfigStandalone> result = new CResult<CConfigStandalone>();

            try
            {
                // The lock covers every read and write of the setup, so two concurrent calls of
                // this method run one after the other. They cannot both see an empty company list
                // and both create a DEFAULT company, and they cannot mix their link and directory
                // saves. GetConfigStandalone runs after the lock is released.
                lock (SyncRoot)
                {
                    // Cisco Unified CM selects the TwsAdmin variant and every other PBX type the
                    // Tws variant. This runs before any of the lookups below.
                    InitDefaultData(config.PbxType == EPbxType.CISCO_UNIFIED_CM ? ETwsVariant.TwsAdmin : ETwsVariant.Tws);

                    CCompany company = null;
                    CDomain domain = null;

                    // Get Company
                    // ---------------------------------------------------------------------
                    CCompany[] companies = GetCompanies();
                    // A null array counts as a failed lookup and aborts the whole setup. An empty
                    // array only means no company exists yet, and the code falls through to
                    // creating one.
                    if (companies == null)
                    {
                        throw new CTwsException("Erreur interne se produit lors de la récupération des sociétés.");
                    }
                    else if (companies.Length > 0)
                    {
                        // Only the first company is ever used; any others are left as they are.
                        company = companies[0];
                    }

                    // Create default Company if not exist
                    // ---------------------------------------------------------------------
                    if (company == null)
                    {
                        company = new CCompany();
                        company.Name = "DEFAULT";

                        // The saved copy is taken from the result, so the company.Guid used for
                        // the domain lookup below is the one SaveCompany returned.
                        CResult<CCompany> resultCompany = SaveCompany(company);
                        resultCompany.ThrowIfError();

                        company = resultCompany.Result;
                    }

                    // Get Domain
                    // ---------------------------------------------------------------------
                    CDomain[] domains = GetDomainsByCompany(company.Guid);
                    // As with companies, null aborts the setup and an empty array leads to a new
                    // DEFAULT domain.
                    if (domains == null)
                    {
                        throw new CTwsException("Erreur interne se produit lors de la récupération des domaines pour la société '" + company.Name + "'.");
                    }
                    else if (domains.Length > 0)
                    {
                        // Only the first domain of the company is used.
                        domain = domains[0];
                    }

                    // Create default Domain if not exist
                    // ---------------------------------------------------------------------
                    if (domain == null)
                    {
                        domain = new CDomain();
                        domain.Name = "DEFAULT";
                        domain.CompanyGuid = company.Guid;
                        
                        // A new domain is saved along with the dialing values from config. The
                        // dialing plan is still loaded and overwritten below, so an existing
                        // domain ends up with the same values.
                        var resultDomain = SaveDomain(domain, config.InternalLength, config.LocalCountryPrefix, config.ExternalPrefix, config.InternationalPrefix);
                        resultDomain.ThrowIfError();
                        domain = resultDomain.Result;
                    }

                    // Save Dialing Plan for configured Domain
                    // ---------------------------------------------------------------------
                    CDialingPlan dialingPlan = CContext.Controllers.DialingPlan.GetByDomain(domain.Guid, false);
                    // The plan must already exist for the domain, whether the domain was just
                    // created or found. A null plan aborts the setup.
                    if (dialingPlan == null)
                    {
                        throw new CTwsException("Erreur interne se produit lors de la récupération du plan de numérotation pour le domaine '" + domain.Name + "'.");
                    }

                    // The plan always takes config's dialing values and the domain Guid, so an
                    // existing plan is overwritten field by field.
                    dialingPlan.InternalLength = config.InternalLength;
                    dialingPlan.LocalCountryPrefix = config.LocalCountryPrefix;
                    dialingPlan.ExternalPrefix = config.ExternalPrefix;
                    dialingPlan.InternationalPrefix = config.InternationalPrefix;
                    dialingPlan.DomainGuid = domain.Guid;

                    // Rules are replaced only when config supplies them; a null list keeps the
                    // rules already stored on the plan.
                    if (config.DialingPlanRules != null)
                        dialingPlan.DialingPlanRules = config.DialingPlanRules;

                    var resultDialingPlan = CContext.Controllers.DialingPlan.Save(dialingPlan);
                    resultDialingPlan.ThrowIfError();
                    dialingPlan = resultDialingPlan.Result;

                    // Check PbxLink
                    // ---------------------------------------------------------------------
                    CPbxLink pbxLinkPhone = null;
                    CPbxLink pbxLinkTapi = null;
                    // A soft phone needs no PBX link, so both links stay null and the device below
                    // gets no PbxLinkGuid.
                    if (config.IsSoftPhone == false)
                    {
                        CPbxLink[] pbxLinks = GetPbxLinksByDomain(domain.Guid);
                        // A null array aborts the setup; an empty one means both links below are
                        // created new.
                        if (pbxLinks == null)
                        {
                            throw new CTwsException("Erreur interne se produit lors de la récupération des liaisons de type PBX pour le domaine '" + domain.Name + "'.");
                        }

                        // Save TAPI link
                        // ---------------------------------------------------------
                        if (config.PbxType == EPbxType.CISCO_UNIFIED_CM)
                        {
                            // Reuses the domain's first TAPI link or builds a new one. The
                            // assignments below overwrite any stored values either way.
                            pbxLinkTapi = pbxLinks.FirstOrDefault(x => x.Protocol == EProtocol.TAPI);
                            if (pbxLinkTapi == null)
                            {
                                pbxLinkTapi = new CPbxLink();
                            }

                            pbxLinkTapi.Ip = config.PbxIp;
                            pbxLinkTapi.Port = config.PbxPort;
                            pbxLinkTapi.PbxType = config.PbxType;
                            // Inside this branch PbxType is CISCO_UNIFIED_CM, so the protocol set
                            // here is TAPI.
                            pbxLinkTapi.Protocol = (config.PbxType == EPbxType.CISCO_UNIFIED_CM ? EProtocol.TAPI : EProtocol.UIP);
                            pbxLinkTapi.SiteGrappe = "DEFAULT";
                            // Capacity 250 and Audit 5000 are fixed here and set again on the
                            // phone link below.
                            pbxLinkTapi.Capacity = 250;
                            pbxLinkTapi.Audit = 5000;
                            pbxLinkTapi.PbxDomain = config.PbxDomain;
                            pbxLinkTapi.DomainGuid = domain.Guid;

                            var tapiLinkSaved = SavePbxLink(pbxLinkTapi);
                            tapiLinkSaved.ThrowIfError();
                            pbxLinkTapi = tapiLinkSaved.Result;
                        }

                        // Save default link
                        // ---------------------------------------------------------
                        pbxLinkPhone = pbxLinks.FirstOrDefault(x => x.Protocol == EProtocol.UIP || x.Protocol == EProtocol.CISCO_JTAPI || x.Protocol == EProtocol.AVAYA_SOAP || x.Protocol == EProtocol.IPOFFICE_HELIOS);
                        // The phone link matches any of four protocols, so an existing JTAPI,
                        // Avaya SOAP or IP Office link is reused and then switched to UIP below.
                        if (pbxLinkPhone == null)
                        {
                            pbxLinkPhone = new CPbxLink();
                        }

                        pbxLinkPhone.Ip = config.PbxIp;

                        // For Cisco, config.PbxPort goes to the TAPI link and the phone link gets
                        // the fixed port 3211. For every other PBX type, the phone link takes
                        // PbxPort.
                        if (config.PbxType == EPbxType.CISCO_UNIFIED_CM)
                            pbxLinkPhone.Port = 3211;
                        else
                            pbxLinkPhone.Port = config.PbxPort;

                        pbxLinkPhone.PbxType = config.PbxType;
                        pbxLinkPhone.Protocol = EProtocol.UIP;
                        // Only the phone link carries the PBX username and password; the TAPI link
                        // gets neither here.
                        pbxLinkPhone.Username = config.PbxUser;
                        pbxLinkPhone.Password = config.PbxPassword;
                        pbxLinkPhone.Capacity = 250;
                        pbxLinkPhone.Audit = 5000;
                        pbxLinkPhone.PbxDomain = config.PbxDomain;
                        pbxLinkPhone.DomainGuid = domain.Guid;

                        CResult<CPbxLink> phoneLinkSaved = SavePbxLink(pbxLinkPhone);
                        phoneLinkSaved.ThrowIfError();
                        pbxLinkPhone = phoneLinkSaved.Result;
                    }

                    // Check User
                    // -----------------------------------------------------------------
                    CContact[] users = CContext.Controllers.Contacts.GetByDomain(domain.Guid, true);
                    // The contacts are fetched with the second argument true. A null array aborts
                    // the setup, and an empty one leads to a new contact below.
                    if (users == null)
                    {
                        throw new CTwsException("Erreur interne se produit lors de la récupération des utilisateurs pour le domaine '" + domain.Name + "'.");
                    }

                    // Check Directory
                    // -----------------------------------------------------------------
                    string directoryGuid = ((from c in CContext.Database.Queryable<CDirectory>() where c.DomainGuid == domain.Guid && c.ServerType == EDirectoryServerType.TLPHONE select c.Guid)).FirstOrDefault<string>();
                    // The domain must already have a TLPHONE directory, found by querying the
                    // database directly. Its Guid becomes the contact's directory and part of the
                    // phone entry key, so without it the setup aborts before the contact is saved.
                    if (directoryGuid == null)
                    {
                        throw new CTwsException("Erreur interne se produit lors de la récupération d'annuaire téléphone pour l'utilisateur '" + config.Username + "'.");
                    }

                    // Create Default Contact
                    // -----------------------------------------------------------------
                    CContact contact = (users.Length > 0 ? users[0] : new CContact());
                    // The domain's first contact is reused as the single user, so a second run
                    // renames that contact instead of adding another. Lastname and Username both
                    // take config.Username.
                    contact.Lastname = config.Username;
                    contact.IsUser = true;
                    contact.DomainGuid = domain.Guid;

                    // Each sub-object is created only when missing, so its fields can be set below
                    // without null checks.
                    if (contact.UserInfos == null)
                        contact.UserInfos = new CUserInfos();

                    if (contact.DirectoryInfos == null)
                        contact.DirectoryInfos = new CDirectoryInfos();

                    if (contact.Phones == null)
                        contact.Phones = new List<CContactInfo>();

                    if (contact.Devices == null)
                        contact.Devices = new List<CDevice>();

                    // UserInfos
                    contact.DirectoryInfos.DirectoryGuid = directoryGuid;
                    // The user is enabled on every run, even if it had been disabled.
                    contact.UserInfos.Enabled = true;
                    contact.UserInfos.Username = config.Username;

                    // Phone
                    CDevice phone = null;
                    // Only the first device is configured; a contact with several devices keeps
                    // the others unchanged.
                    if (contact.Devices.Count > 0)
                    {
                        phone = contact.Devices[0];
                    }
                    else
                    {
                        phone = new CDevice();
                        // A new device gets a lowercase GUID string as its Guid before it is added
                        // to the contact.
                        phone.Guid = Guid.NewGuid().ToString().ToLower();
                        contact.Devices.Add(phone);
                    }

                    phone.Number = config.PhoneNumber;
                    phone.Pass = config.PhonePassword;
                    phone.Cco = 3;
                    phone.PbxDomain = config.PbxDomain;
                    if (config.IsSoftPhone == false)
                    {
                        // For Cisco the device points to the TAPI link, otherwise to the phone
                        // link. Neither is null here, because this branch runs only when the
                        // matching link was saved above.
                        phone.PbxLinkGuid = (config.PbxType == EPbxType.CISCO_UNIFIED_CM ? pbxLinkTapi.Guid : pbxLinkPhone.Guid);
                    }

                    // The protocol follows the link choice: SIP for a soft phone, TAPI for Cisco,
                    // and UIP for every other PBX type.
                    if (config.IsSoftPhone == true)
                    {
                        phone.Protocole = EProtocol.SIP;
                    }
                    else
                    {
                        phone.Protocole = (config.PbxType == EPbxType.CISCO_UNIFIED_CM ? EProtocol.TAPI : EProtocol.UIP);
                    }

                    phone.MediaProtocole = EMediaProtocol.RTP;
                    phone.Type = (config.IsSoftPhone == true ? EDeviceType.DEVICE_SIP : EDeviceType.DEVICE_UNIFIED);
                    phone.DomainGuid = domain.Guid;
                    phone.Ip = config.Ip;

                    // A soft phone gets a new SipConfiguration object on every run, so any SIP
                    // settings the device held before are replaced, not merged.
                    if (config.IsSoftPhone == true)
                    {
                        phone.SipConfiguration = new CSipConfiguration();

                        phone.SipConfiguration.DtmfMethod = config.ModeDTMF;
                        phone.SipConfiguration.ExpireInterval = 120;

                        phone.SipConfiguration.IsMonitoredByServer = false;

                        // Records whether the TLS branch already chose the port, so the parse
                        // below is skipped. Example: TLS with PortProxySip "5060" gives ProxyPort
                        // 5061. TLS with "5070" parses to 5070, and no TLS with "5060" parses to
                        // 5060.
                        bool useTlsDefaultPort = false;
                        if (config.UseTLS == true)
                        {
                            // With TLS, both media and SIP signalling use secure transport.
                            // Without it, media uses RTP_AVP and SIP uses UDP.
                            phone.SipConfiguration.MediaTransport = EMediaTransport.SECURE;
                            phone.SipConfiguration.SipTransport = ESipTransport.TLS;

                            if (config.PortProxySip == "5060")
                            {
                                phone.SipConfiguration.ProxyPort = 5061;
                                useTlsDefaultPort = true;
                            }
                        }
                        else
                        {
                            phone.SipConfiguration.MediaTransport = EMediaTransport.RTP_AVP;
                            phone.SipConfiguration.SipTransport = ESipTransport.UDP;
                        }

                        phone.SipConfiguration.Password = config.UserPasswordSip;
                        phone.SipConfiguration.Proxy = config.ProxySip;
                        // int.Parse throws on a null or non-numeric port string. The catch turns
                        // that into ErrorMessage, and the company, domain, dialing plan and links
                        // saved before this point stay saved.
                        if (!useTlsDefaultPort)
                            phone.SipConfiguration.ProxyPort = int.Parse(config.PortProxySip);
                        phone.SipConfiguration.Realm = config.Realm;
                        phone.SipConfiguration.Stun = config.ServerSTUN;
                        phone.SipConfiguration.Username = config.UserSip;

                        // Video offers only H263p. Without video, VideoCodec is set to null, not
                        // to an empty array.
                        if (config.UseVideo == true)
                        {
                            List<EVideoCodec> videoCodec = new List<EVideoCodec>();
                            videoCodec.Add(EVideoCodec.H263p);
                            phone.SipConfiguration.VideoCodec = videoCodec.ToArray();
                        }
                        else
                        {
                            phone.SipConfiguration.VideoCodec = null;
                        }
                        
                        // The list order is the codec order: [G711A, G711U] by default, or [G729,
                        // G711A, G711U] when UseG729 puts G729 at the front.
                        List<ECodec> audioCodec = new List<ECodec>();
                        audioCodec.Add(ECodec.G711A);
                        audioCodec.Add(ECodec.G711U);

                        if (config.UseG729)
                            audioCodec.Insert(0, ECodec.G729);

                        phone.SipConfiguration.AudioCodec = audioCodec.ToArray();
                    }

                    // Phone Telephone
                    contact.Phones.Clear();
                    // The contact's phone entries are cleared and replaced by one TELEPHONE entry.
                    // Its Key is "Tel" followed by the TLPHONE directory Guid, and it holds the
                    // same number as the device.
                    contact.Phones.Add(new CContactInfo() { Key = "Tel" + directoryGuid, Label = "TELEPHONE", Type = EContactInfoType.Telephone, Value = config.PhoneNumber });

                    // contact is replaced with the saved copy, so the contact.Guid used for
                    // parameters and authorizations below comes from the save result, including
                    // for a new contact.
                    CResult<CContact> contactSaved = CContext.Controllers.Contacts.Save(contact, true);
                    contactSaved.ThrowIfError();
                    contact = contactSaved.Result;

                    // Check Default Directories
                    // -----------------------------------------------------------------
                    CDirectory[] directories = GetDirectoriesByDomain(domain.Guid);

                    CDirectory directoryTapi = null;
                    CDirectory directoryDSML = null;
                    CDirectory directoryLocalPrivate = null;
                    CDirectory directoryGlobalPrivate = null;

                    // A null array aborts the setup; an empty one means each directory below is
                    // created new.
                    if (directories == null)
                    {
                        throw new CTwsException("Erreur interne se produit lors de la récupération des annuaires pour le domaine '" + domain.Name + "'.");
                    }

                    // Save directory PBX TAPI 
                    // -------------------------------------------------------------
                    if (config.PbxType == EPbxType.CISCO_UNIFIED_CM)
                    {
                        // Save directory PBX TAPI 
                        // ---------------------------------------------------------
                        directoryTapi = directories.Where(x => x.ServerType == EDirectoryServerType.TAPI).FirstOrDefault();
                        if (directoryTapi == null)
                        {
                            // A missing TAPI directory is built from the TAPI template through
                            // CTools.CopyObject. It then gets the PBX host, the domain and the
                            // directory password.
                            directoryTapi = CTools.CopyObject<CDirectory, CDirectory>(CContext.Controllers.Contacts.GetDiretoryTemplate(EDirectoryServerType.TAPI));
                        }

                        directoryTapi.Type = EDirectoryType.READ_ONLY;
                        directoryTapi.Host = config.PbxIp;
                        directoryTapi.DomainGuid = domain.Guid;
                        // The Picture field mapping is blanked only for the TAPI directory.
                        directoryTapi.Fields.Picture = string.Empty;
                        directoryTapi.Password = config.PbxDirectoryPassword;

                        CResult<CDirectory> tapiDirectorySaved = SaveDirectory(directoryTapi);
                        tapiDirectorySaved.ThrowIfError();
                        directoryTapi = tapiDirectorySaved.Result;

                        // Save directory PBX WEB
                        // ---------------------------------------------------------
                        directoryDSML = directories.Where(x => x.ServerType == EDirectoryServerType.CUCM_AXL).FirstOrDefault();
                        // The CUCM_AXL directory is held in directoryDSML. Like the TAPI directory
                        // it is set up only for Cisco, so for other PBX types both stay null and
                        // get no authorization below.
                        if (directoryDSML == null)
                        {
                            directoryDSML = CTools.CopyObject<CDirectory, CDirectory>(CContext.Controllers.Contacts.GetDiretoryTemplate(EDirectoryServerType.CUCM_AXL));
                        }

                        directoryDSML.Type = EDirectoryType.READ_ONLY;
                        directoryDSML.Host = config.PbxIp;
                        directoryDSML.DomainGuid = domain.Guid;
                        directoryDSML.Password = config.PbxDirectoryPassword;

                        CResult<CDirectory> dsmlDirectorySaved = SaveDirectory(directoryDSML);
                        dsmlDirectorySaved.ThrowIfError();
                        directoryDSML = dsmlDirectorySaved.Result;
                    }

                    // Save directory XML PRIVATE
                    // ---------------------------------------------------------
                    directoryLocalPrivate = directories.Where(x => x.ServerType == EDirectoryServerType.XML_PRIVATE).FirstOrDefault();
                    if (directoryLocalPrivate == null)
                    {
                        // The XML_PRIVATE directory is set up for every PBX type, soft phones
                        // included, always as a writable directory.
                        directoryLocalPrivate = CTools.CopyObject<CDirectory, CDirectory>(CContext.Controllers.Contacts.GetDiretoryTemplate(EDirectoryServerType.XML_PRIVATE));
                    }

                    directoryLocalPrivate.Type = EDirectoryType.WRITABLE;
                    directoryLocalPrivate.DomainGuid = domain.Guid;

                    CResult<CDirectory> localPrivateDirectorySaved = SaveDirectory(directoryLocalPrivate);
                    localPrivateDirectorySaved.ThrowIfError();
                    directoryLocalPrivate = localPrivateDirectorySaved.Result;

                    // Save directory XML PRIVATE GLOBAL
                    // ---------------------------------------------------------
                    directoryGlobalPrivate = directories.Where(x => x.ServerType == EDirectoryServerType.XML_PRIVATE_GLOBAL).FirstOrDefault();
                    if (directoryGlobalPrivate == null)
                    {
                        // The global private directory has no template: a new one is a bare
                        // CDirectory. Its name and server type are therefore set here on every
                        // run.
                        directoryGlobalPrivate = new CDirectory();
                    }

                    directoryGlobalPrivate.Name = "Annuaire XML Privé Commun";
                    directoryGlobalPrivate.ServerType = EDirectoryServerType.XML_PRIVATE_GLOBAL;
                    directoryGlobalPrivate.Type = EDirectoryType.WRITABLE;
                    directoryGlobalPrivate.DomainGuid = domain.Guid;

                    CResult<CDirectory> globalPrivateDirectorySaved = SaveDirectory(directoryGlobalPrivate);
                    globalPrivateDirectorySaved.ThrowIfError();
                    directoryGlobalPrivate = globalPrivateDirectorySaved.Result;

                    // Change default config parameters.
                    // ------------------------------------------------------------
                    CContext.Controllers.Parameters.SetValueForInstall(TWS_Constants.CTwsParameters.BOOL_ACTIVATE_ENABLE_PDU_TRACE, config.IsActivateTracePdu);
                    CContext.Controllers.Parameters.SetValueForInstall(TWS_Constants.CTwsParameters.BOOL_DELETE_ENABLE_TRACES_ON_REBOOT, config.IsActivateTracePdu);

                    // The remaining parameters are stored per user under the saved contact's Guid.
                    CContext.Controllers.Parameters.SetValueForUser(TWS_Constants.CTwsParameters.STR_REF_COMMERCIALE, contact.Guid, config.CommandRef);
                    CContext.Controllers.Parameters.SetValueForUser(TWS_Constants.CTwsParameters.INT_ALERT_EXPIRATION_DATE, contact.Guid, config.DayLeft);
                    CContext.Controllers.Parameters.SetValueForUser(TWS_Constants.CTwsParameters.BOOL_OUTLOOK_SYNCHRONIZATION_AT_STARTUP, contact.Guid, config.IsAutoSyncOutlook);
                    CContext.Controllers.Parameters.SetValueForUser(TWS_Constants.CTwsParameters.BOOL_OUTLOOK_SYNCHRONIZATION_ONLY, contact.Guid, config.IsManualSyncOutlook);

                    CContext.Controllers.Parameters.SetValueForUser(TWS_Constants.CTwsParameters.STR_LICENSE_ID, contact.Guid, config.LicenseId);
                    CContext.Controllers.Parameters.SetValueForUser(TWS_Constants.CTwsParameters.STR_SERIAL_NUMBER, contact.Guid, config.SerialNumber);
                    CContext.Controllers.Parameters.SetValueForUser(TWS_Constants.CTwsParameters.STR_UTILISATION, contact.Guid, config.UtilisationType);
                    CContext.Controllers.Parameters.SetValueForUser(TWS_Constants.CTwsParameters.BOOL_AUTO_CONNECT_TO_SERVER, contact.Guid, config.IsAutoConnect);

                    // Call history integration is switched off and the forward number cleared on
                    // every run, whatever config holds.
                    CContext.Controllers.Parameters.SetValueForUser(TWS_Constants.CTwsParameters.BOOL_USE_CALLHISTORY_INTEGRATION, contact.Guid, false);

                    CContext.Controllers.Parameters.SetValueForUser(TWS_Constants.CTwsParameters.STR_FORWARD_NUMBER, contact.Guid, string.Empty);
                    // Force forward is set to false only for AVAYA_S8700; for other PBX types its
                    // stored value is left alone.
                    if (config.PbxType == EPbxType.AVAYA_S8700)
                    {
                        CContext.Controllers.Parameters.SetValueForUser(TWS_Constants.CTwsParameters.BOOL_FORCE_FORWARD, contact.Guid, false);
                    }

                    // Set Authorizations
                    // ---------------------------------------------------------------
                    List<CAuthorization> authorizations = new List<CAuthorization>();

                    // Authorize user
                    // ---------------------------------------------------------
                    CAuthorization authorization1 = new CAuthorization();
                    // The first authorization is always added. It grants the contact the CAL
                    // application as a WHAT_AWAY item and, unlike the directory grants, sets no
                    // GuidWhatDomainGuid.
                    authorization1.GuidWhat = CTwsApplicationsGuids.CAL;
                    authorization1.GuidWhatType = EGuidType.WHAT_AWAY;

                    authorization1.GuidWho = contact.Guid;
                    authorization1.GuidWhoType = EGuidType.WHO_CONTACT;
                    authorization1.GuidWhoDomainGuid = domain.Guid;
                    authorizations.Add(authorization1);

                    // Authorize directory TAPI
                    // ---------------------------------------------------------
                    if (directoryTapi != null)
                    {
                        // Each directory grant has the same shape: the directory Guid as a
                        // WHAT_CONTAINER in the domain, granted to the contact. The null checks
                        // drop grants for directories that were not set up, so a non-Cisco setup
                        // gets no TAPI or CUCM_AXL grant.
                        CAuthorization authorization2 = new CAuthorization();
                        authorization2.GuidWhat = directoryTapi.Guid;
                        authorization2.GuidWhatType = EGuidType.WHAT_CONTAINER;
                        authorization2.GuidWhatDomainGuid = domain.Guid;

                        authorization2.GuidWho = contact.Guid;
                        authorization2.GuidWhoType = EGuidType.WHO_CONTACT;
                        authorization2.GuidWhoDomainGuid = domain.Guid;
                        authorizations.Add(authorization2);
                    }

                    // Authorize directory DSML
                    // ---------------------------------------------------------
                    if (directoryDSML != null)
                    {
                        CAuthorization authorization3 = new CAuthorization();
                        authorization3.GuidWhat = directoryDSML.Guid;
                        authorization3.GuidWhatType = EGuidType.WHAT_CONTAINER;
                        authorization3.GuidWhatDomainGuid = domain.Guid;

                        authorization3.GuidWho = contact.Guid;
                        authorization3.GuidWhoType = EGuidType.WHO_CONTACT;
                        authorization3.GuidWhoDomainGuid = domain.Guid;
                        authorizations.Add(authorization3);
                    }

                    // Authorize directory XML_PRIVATE
                    // ---------------------------------------------------------
                    if (directoryLocalPrivate != null)
                    {
                        CAuthorization authorization4 = new CAuthorization();
                        authorization4.GuidWhat = directoryLocalPrivate.Guid;
                        authorization4.GuidWhatType = EGuidType.WHAT_CONTAINER;
                        authorization4.GuidWhatDomainGuid = domain.Guid;

                        authorization4.GuidWho = contact.Guid;
                        authorization4.GuidWhoType = EGuidType.WHO_CONTACT;
                        authorization4.GuidWhoDomainGuid = domain.Guid;
                        authorizations.Add(authorization4);
                    }

                    // Authorize directory XML_PRIVATE_GLOBAL
                    // ---------------------------------------------------------
                    if (directoryGlobalPrivate != null)
                    {
                        CAuthorization authorization5 = new CAuthorization();
                        authorization5.GuidWhat = directoryGlobalPrivate.Guid;
                        authorization5.GuidWhatType = EGuidType.WHAT_CONTAINER;
                        authorization5.GuidWhatDomainGuid = domain.Guid;

                        authorization5.GuidWho = contact.Guid;
                        authorization5.GuidWhoType = EGuidType.WHO_CONTACT;
                        authorization5.GuidWhoDomainGuid = domain.Guid;
                        authorizations.Add(authorization5);
                    }

                    // Authorize directory XML_EXTERNAL
                    // ---------------------------------------------------------
                    string directoryGuidXmlExternal = ((from c in CContext.Database.Queryable<CDirectory>() where c.ServerType == EDirectoryServerType.XML_EXTERNAL && c.Type == EDirectoryType.WRITABLE select c.Guid)).FirstOrDefault<string>();
                    string directoryGuidXmlInternal = ((from c in CContext.Database.Queryable<CDirectory>() where c.ServerType == EDirectoryServerType.XML_EXTERNAL && c.Type == EDirectoryType.READ_ONLY select c.Guid)).FirstOrDefault<string>();

                    // Both XML_EXTERNAL lookups search every domain, not only this one. The first
                    // writable one is granted here and the first read-only one below, each only if
                    // found, so the list holds between one and seven grants.
                    if (directoryGuidXmlExternal != null)
                    {
                        CAuthorization authorization6 = new CAuthorization();
                        authorization6.GuidWhat = directoryGuidXmlExternal;
                        authorization6.GuidWhatType = EGuidType.WHAT_CONTAINER;
                        authorization6.GuidWhatDomainGuid = domain.Guid;

                        authorization6.GuidWho = contact.Guid;
                        authorization6.GuidWhoType = EGuidType.WHO_CONTACT;
                        authorization6.GuidWhoDomainGuid = domain.Guid;
                        authorizations.Add(authorization6);
                    }

                    if (directoryGuidXmlInternal != null)
                    {
                        CAuthorization authorization7 = new CAuthorization();
                        authorization7.GuidWhat = directoryGuidXmlInternal;
                        authorization7.GuidWhatType = EGuidType.WHAT_CONTAINER;
                        authorization7.GuidWhatDomainGuid = domain.Guid;

                        authorization7.GuidWho = contact.Guid;
                        authorization7.GuidWhoType = EGuidType.WHO_CONTACT;
                        authorization7.GuidWhoDomainGuid = domain.Guid;
                        authorizations.Add(authorization7);
                    }

                    // Save Authorizations
                    // ------------------------------------------------------------
                    CContext.Controllers.Authorizations.AddAuthorizations(authorizations.ToArray(), true);
                }

                // Runs after the lock is released and is reached only when every step above
                // succeeded.
                result.Result = GetConfigStandalone();
            }
            catch (Exception ex)
            {
                // Logs the exception and returns its message. Result stays unset, and nothing
                // saved before the failure is undone here.
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }

            return result;
        }

        #endregion
    }
}
