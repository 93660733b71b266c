/*
 * Seeds a telephony server's database with default applications, parameters, announcements and
 * per-domain records, and writes the local server name into XML config files. InstallVariant runs
 * a fixed sequence. Stored applications are read into m_appIndexedByShortName, merged with a
 * built-in list and saved. Stored parameters are then read into m_parameterIndexedByName, merged
 * with built-in definitions (including XML-serialized default objects and entries from
 * EmailConfiguration.xml) and saved, and after that default announcements and sound files are
 * registered. InstallDomain builds one domain's dialing plan, email settings, scripts, directories
 * and groups, reading the variant back from the VARIANT parameter that InstallParameters stores.
 * The int-returning public methods log any exception and return -10, or 0 when they finish.
 */
namespace TwsInstaller
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using TWS_Logger;
    using SelleNia;
    using System.Linq;
    using TWS_Database;
    using TWS_Constants;
    using System.Net;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Xml.Linq;
    using Strings = StringTable.StringLookup;

    /// <summary>
    /// Per-run state is the chosen variant and the two merge indexes. InstallVariant clears both
    /// indexes before filling them, so one instance can run it more than once without mixing
    /// passes.
    /// </summary>
    internal class SystemInstaller
    {
        /// <summary>
        /// Set at the start of InstallVariant or InstallDomain and read by the builders to choose
        /// application names, email senders and client executables.
        /// </summary>
        private ETwsVariant m_eVariant;
        /// <summary>
        /// Applications keyed by ShortName. Stored applications are indexed first and built-ins are
        /// merged onto them, so exactly one object per short name reaches SaveApplications.
        /// </summary>
        private Dictionary<string, CApplication> m_appIndexedByShortName;
        /// <summary>
        /// Parameters keyed by Name, merged the same way: stored records first, built-in
        /// definitions second. SaveParameters writes every value held here.
        /// </summary>
        private Dictionary<string, CParameter> m_parameterIndexedByName;

        /// <summary>
        /// Folder name that InstallParameters appends to CContext.DataPath for two recording
        /// parameters. In this class it is only concatenated.
        /// </summary>
        private string m_strGuidAudioFolder;
        /// <summary>
        /// Relative file path appended to CContext.DataPath for one recording parameter.
        /// </summary>
        private string m_strAnnounceXpertFile;
        /// <summary>
        /// Relative file path appended to a fixed web-root prefix for one recording parameter.
        /// </summary>
        private string m_strMsgXpertFile;
        /// <summary>
        /// Cache behind AudioPath; stays null until AudioPath is first read.
        /// </summary>
        private string m_strAudioPath;
        /// <summary>
        /// Cache behind WebSvcUrl; stays null until WebSvcUrl is first read.
        /// </summary>
        private string m_strWebSvcUrl;

        /// <summary>
        /// Loaded from a stored parameter at the start of InstallVariant. While true, each merge
        /// also copies DefaultValue onto the indexed parameter. InstallVariant writes the stored
        /// flag back as false after a pass that throws nothing.
        /// </summary>
        private bool m_bUpdateV4ParameterValue;

        /// <summary>
        /// Only containers and file-name constants are set here. The variant and both cached paths
        /// are filled later, so any install method can be the first one called.
        /// </summary>
        public SystemInstaller()
        {
            this.m_appIndexedByShortName = new Dictionary<string, CApplication>();
            this.m_parameterIndexedByName = new Dictionary<string, CParameter>();

            this.m_strGuidAudioFolder = "{59D85051-1255-4ea3-9248-1BE56BEA5f04}";
            this.m_strAnnounceXpertFile = "Audio\\Warning Over Time.mp3";
            this.m_strMsgXpertFile = "Audio\\transfert.mp3";
        }

        /// <summary>
        /// Reads CContext.DataPath on first use and caches it. A null or blank value is not kept,
        /// so the context is read again on the next access. Callers append "/" and a file name, so
        /// the value is used as a folder.
        /// </summary>
        private string AudioPath
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.m_strAudioPath))
                {
                    this.m_strAudioPath = CContext.DataPath;
                }
                return this.m_strAudioPath;
            }
        }

        /// <summary>
        /// Same lazy caching as AudioPath, over CContext.DataURL. The media helpers append a route
        /// and a query such as "/Audio?MediaGuid=" plus a file name to build each record's URL.
        /// </summary>
        private string WebSvcUrl
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.m_strWebSvcUrl))
                {
                    this.m_strWebSvcUrl = CContext.DataURL;
                }
                return this.m_strWebSvcUrl;
            }
        }

        /// <summary>
        /// Runs the server-level pass in a fixed order. Applications are saved before any parameter
        /// work. Parameters are saved before media registration. If any step throws, later steps
        /// are skipped, records saved by earlier steps remain, the flag parameter is not cleared
        /// and -10 is returned.
        /// </summary>
        public int InstallVariant(ETwsVariant eVariant)
        {
            try
            {
                this.m_eVariant = eVariant;
                int rowsNum = 1;
                // Read before the merges, because UpdateParameterWithExistingAttributes checks
                // this flag for every parameter merged in this pass.
                this.m_bUpdateV4ParameterValue = CContext.Controllers.Parameters.GetValue<bool>(Strings.CgAyK2YAwF(4438), false);

                if (rowsNum != 0)
                {
                    // Clearing first stops a second call on the same instance from merging into
                    // objects left over from the previous pass.
                    this.m_appIndexedByShortName.Clear();
                    this.InstallExistingApplications();
                    this.InstallApplications();
                    // Once this returns, applications are stored even if the parameter steps below
                    // fail.
                    this.SaveApplications();

                    // Same three-step pattern for parameters: index stored records, merge built-in
                    // definitions, then one save loop over the index.
                    this.m_parameterIndexedByName.Clear();
                    this.InstallExistingParameters();
                    this.InstallParameters();
                    this.SaveParameters();

                    // Media registration needs AudioPath and WebSvcUrl. Each helper adds a record
                    // only when its source file exists under AudioPath, so absent files are
                    // skipped without error.
                    this.AddDefaultParentAnnoucement();
                    this.AddDefaultParentUserAnnoucement();
                    this.InstallApplicationSounds();
                    this.InstallXpert();

                    // This step is reached only if no earlier step threw. SaveApplications and
                    // SaveParameters log their own errors and pass them on, so a failure there also
                    // stops the flag from being cleared.
                    CContext.Controllers.Parameters.SetValueForInstall(Strings.CgAyK2YAwF(4438), false);
                }

                return 0;
            }
            catch (Exception exp)
            {
                CLogger.Error(exp);
                // -10 is the failure code shared by this class's int-returning methods. The
                // exception is only logged.
                return -10;
            }
        }

        /// <summary>
        /// Builds one domain's defaults in order with no rollback in this method. If a step throws,
        /// records saved by earlier steps stay and -10 is returned.
        /// </summary>
        public int InstallDomain(string domainGuid, int dialingPlanSize, string firstName, string lastName, string mobilePhoneNumber)
        {
            try
            {
                // InstallParameters stores VARIANT as the enum member's name, so it reads back as
                // the same ETwsVariant value.
                this.m_eVariant = CContext.Controllers.Parameters.GetValue<ETwsVariant>("VARIANT");

                CContext.Controllers.DialingPlan.CreateDefault(domainGuid, dialingPlanSize, firstName, lastName, mobilePhoneNumber);
                this.InstallEmailConfiguration(domainGuid);
                this.InstallScripts(domainGuid);
                this.InstallVipNumbers(domainGuid);

                this.InstallDirectories(domainGuid);
                this.InstallMWIDirectory(domainGuid);
                this.InstallGroups(domainGuid);
                this.InstallIntercomGroups(domainGuid);

                return 0;
            }
            catch (Exception exp)
            {
                CLogger.Error(exp);
                return -10;
            }
        }

        /// <summary>
        /// Saves three email configurations for the domain, one per application Guid. They share
        /// body file, web root and directory, and only the first two share a subject. The sender is
        /// chosen by variant: one variant gets one sender address and every other variant gets the
        /// other.
        /// </summary>
        private void InstallEmailConfiguration(string domainGuid)
        {
            string emailFrom = this.m_eVariant == ETwsVariant.NetPhone
                ? "support@vendor.example"
                : "alerts@vendor.example";

            CEmailConfiguration conf = new CEmailConfiguration();
            conf.Subject = "TWS ANNUAIRE";
            conf.From = emailFrom;
            conf.BodyFileName = "ActuAnnuaire.htm";
            conf.WebRoot = "c:\\inetpub\\wwwroot\\";
            conf.WebDirectory = "templates";
            conf.DomainGuid = domainGuid;
            conf.ApplicationGuid = CTwsApplicationsGuids.MAL;

            CContext.Controllers.Admin.SaveEmailConfiguration(conf);

            // A new object for each save, so no field carries over from the previous
            // configuration.
            conf = new CEmailConfiguration();
            conf.Subject = "TWS ANNUAIRE";
            conf.From = emailFrom;
            conf.BodyFileName = "ActuAnnuaire.htm";
            conf.WebRoot = "c:\\inetpub\\wwwroot\\";
            conf.WebDirectory = "templates";
            conf.DomainGuid = domainGuid;
            conf.ApplicationGuid = CTwsApplicationsGuids.RUL;

            CContext.Controllers.Admin.SaveEmailConfiguration(conf);

            conf = new CEmailConfiguration();
            conf.Subject = "TWS Recording";
            conf.From = emailFrom;
            conf.BodyFileName = "ActuAnnuaire.htm";
            conf.WebRoot = "c:\\inetpub\\wwwroot\\";
            conf.WebDirectory = "templates";
            conf.DomainGuid = domainGuid;
            conf.ApplicationGuid = CTwsApplicationsGuids.REC;

            CContext.Controllers.Admin.SaveEmailConfiguration(conf);
        }

        /// <summary>
        /// Saves two telephone scripts for the domain, both started on ProcessTransfer with
        /// priority 1, one per application Guid. No lookup of existing scripts is made here.
        /// </summary>
        private void InstallScripts(string domainGuid)
        {
            CScript script = new CScript();
            script.ApplicationGuid = CTwsApplicationsGuids.MAL;
            script.DomainGuid = domainGuid;
            script.EventName = EScriptStartEvent.ProcessTransfer;
            script.Name = "ACTALERTE ANNUAIRE";
            script.Priority = 1;
            script.Type = EScriptType.Telephone;

            CContext.Controllers.Admin.SaveScript(script);

            script = new CScript();
            script.ApplicationGuid = CTwsApplicationsGuids.RUL;
            script.DomainGuid = domainGuid;
            script.EventName = EScriptStartEvent.ProcessTransfer;
            script.Name = "SCHEDULER ANNUAIRE";
            script.Priority = 1;
            script.Type = EScriptType.Telephone;

            CContext.Controllers.Admin.SaveScript(script);
        }

        private void InstallMWIDirectory(string domainGuid)
        {
        }

        private void InstallVipNumbers(string domainGuid)
        {
        }

        /// <summary>
        /// Builds the field template for a directory: 2 address, 5 phone, 2 email and 2 URL slots.
        /// Only phone keys take the argument as a suffix, so with "abc" the mobile key is
        /// "MobilePhoneabc", while keys such as "Adresse1" or "EMail1" are the same in every
        /// directory. The "Addresses = { ... }" form calls Add on the collection the getter
        /// returns; a null collection would throw NullReferenceException.
        /// </summary>
        private CContact NewContact(string phone)
        {
            CContact fieldsDefinition = new CContact
            {
                Addresses = {
                                                       new CContactInfo
                                                           {
                                                               Key = "Adresse1",
                                                               Label = "Adresses",
                                                               Type = EContactInfoType.Address
                                                           },
                                                       new CContactInfo
                                                           {
                                                               Key = "Adresse2",
                                                               Label = "Adresses",
                                                               Type = EContactInfoType.Address
                                                           }
                                                   },
                Phones = {
                                                     new CContactInfo
                                                         {
                                                             Key = "MobilePhone" + phone,
                                                             Label = "Mobile",
                                                             Type = EContactInfoType.Mobile
                                                         },
                                                     new CContactInfo
                                                         {
                                                             Key = "WorkPhone" + phone,
                                                             Label = "Travail",
                                                             Type = EContactInfoType.Phone
                                                         },
                                                     new CContactInfo
                                                         {
                                                             Key = "HomePhone" + phone,
                                                             Label = "Domicile",
                                                             Type = EContactInfoType.Phone
                                                         },
                                                     new CContactInfo
                                                         {
                                                             Key = "FaxPhone" + phone,
                                                             Label = "Fax",
                                                             Type = EContactInfoType.Phone
                                                         },
                                                     new CContactInfo
                                                         {
                                                             Key = "PagerPhone" + phone,
                                                             Label = "BP",
                                                             Type = EContactInfoType.Phone
                                                         }
                                                 },
                Emails = {
                                                     new CContactInfo
                                                         {
                                                             Key = "EMail1",
                                                             Label = "Courriels",
                                                             Type = EContactInfoType.Email
                                                         },
                                                     new CContactInfo
                                                         {
                                                             Key = "EMail2",
                                                             Label = "Courriels",
                                                             Type = EContactInfoType.Email
                                                         }
                                                 },
                Urls = {
                                                    new CContactInfo
                                                        {
                                                            Key = "URL1",
                                                            Label = "Pages Personnelles",
                                                            Type = EContactInfoType.URL
                                                        },
                                                    new CContactInfo
                                                        {
                                                            Key = "URL2",
                                                            Label = "Pages Personnelles",
                                                            Type = EContactInfoType.URL
                                                        }
                                                }
            };

            return fieldsDefinition;
        }

        /// <summary>
        /// Creates or updates three directories for the domain. Each is looked up by server type,
        /// directory type and domain. A match keeps its Guid, Priority and Name; otherwise a new
        /// lower-case Guid, priority 1 and a fixed name are used. Either way Fields, Syncable and
        /// the type fields are reset and the object is saved, so a second run saves the same Guids
        /// again.
        /// </summary>
        private void InstallDirectories(string domainGuid)
        {
            // A fresh query for each lookup. FirstOrDefault yields null when nothing matches, and
            // null leads to creation.
            var ctx = CContext.Database.Queryable<CDirectory>();
            CDirectory ldapDir = (from d in ctx
                                  where (d.ServerType == EDirectoryServerType.LDAPServer) && (d.Type == EDirectoryType.LDAPsServer) && (d.DomainGuid == domainGuid)
                                  select d).FirstOrDefault();

            if (ldapDir == null)
            {
                ldapDir = new CDirectory();
                // Guid.ToString gives the hyphenated 36-character form and ToLower makes it
                // lower-case. NewContact then embeds this value in every phone key.
                ldapDir.Guid = Guid.NewGuid().ToString().ToLower();
                ldapDir.Priority = 1;
                ldapDir.Name = "Annuaire LDAP";
            }

            ldapDir.Type = EDirectoryType.LDAPsServer;
            ldapDir.ServerType = EDirectoryServerType.LDAPServer;
            // Fields is rebuilt even for an existing directory, so any field slots it held before
            // are replaced by the NewContact template.
            ldapDir.Fields = this.NewContact(ldapDir.Guid);
            ldapDir.Syncable = false;
            ldapDir.DomainGuid = domainGuid;

            CContext.Controllers.Admin.SaveDirectory(ldapDir);

            ctx = CContext.Database.Queryable<CDirectory>();
            CDirectory globalDir = (from d in ctx
                                    where (d.ServerType == EDirectoryServerType.LDAPServer) && (d.Type == EDirectoryType.RepertoireGlobal) && (d.DomainGuid == domainGuid)
                                    select d).FirstOrDefault();

            if (globalDir == null)
            {
                globalDir = new CDirectory();
                globalDir.Guid = Guid.NewGuid().ToString().ToLower();
                globalDir.Priority = 1;
                globalDir.Name = "Annuaire Global";
            }

            globalDir.Type = EDirectoryType.RepertoireGlobal;
            globalDir.ServerType = EDirectoryServerType.LDAPServer;
            globalDir.Fields = this.NewContact(globalDir.Guid);
            globalDir.Syncable = false;
            globalDir.DomainGuid = domainGuid;

            CContext.Controllers.Admin.SaveDirectory(globalDir);

            ctx = CContext.Database.Queryable<CDirectory>();
            // This lookup differs from the previous one only by ServerType, so the two global
            // directories of a domain stay separate records.
            CDirectory souscDir = (from d in ctx
                                   where (d.ServerType == EDirectoryServerType.A5000BASE_DE_DONNEE) && (d.Type == EDirectoryType.RepertoireGlobal) && (d.DomainGuid == domainGuid)
                                   select d).FirstOrDefault();

            if (souscDir == null)
            {
                souscDir = new CDirectory();
                souscDir.Guid = Guid.NewGuid().ToString().ToLower();
                souscDir.Priority = 1;
                souscDir.Name = "Sous Groupe ldap Global";
            }

            souscDir.Type = EDirectoryType.RepertoireGlobal;
            souscDir.ServerType = EDirectoryServerType.A5000BASE_DE_DONNEE;
            souscDir.Fields = this.NewContact(souscDir.Guid);
            souscDir.Syncable = false;
            souscDir.DomainGuid = domainGuid;

            CContext.Controllers.Admin.SaveDirectory(souscDir);
        }

        /// <summary>
        /// Seeds two groups only when the domain has no groups at all (null or empty array). If any
        /// group exists, nothing is added, even when neither of these two is among them.
        /// </summary>
        private void InstallGroups(string domainGuid)
        {
            CGroup[] groups = CContext.Controllers.Admin.GetGroupsByDomain(domainGuid);
            if ((groups == null) || (groups.Length == 0))
            {
                // WhatType is left at its default for the operator group; only the line group is
                // marked EGuidType.Line.
                CGroup group = new CGroup();
                group.DomainGuid = domainGuid;
                group.Name = "Group Operator";

                CGroup groupLine = new CGroup();
                groupLine.DomainGuid = domainGuid;
                groupLine.Name = "Lines";
                groupLine.WhatType = EGuidType.Line;

                CContext.Controllers.Admin.SaveGroup(group);
                CContext.Controllers.Admin.SaveGroup(groupLine);
            }
        }

        /// <summary>
        /// No lookup is made: each call saves a group with a fresh Guid, so running InstallDomain
        /// again for a domain saves another group with the same name.
        /// </summary>
        private void InstallIntercomGroups(string domainGuid)
        {
            CIntercomGroup group = new CIntercomGroup();
            group.Guid = Guid.NewGuid().ToString().ToLower();
            group.Name = "IP DEFAULT INTERCOM";
            group.DomainGuid = domainGuid;

            CContext.Controllers.Admin.SaveIntercomGroup(group);
        }

        /// <summary>
        /// Creates a new instance of any type with install defaults for the types listed here;
        /// other types come back as plain Activator instances. key matters only for
        /// CCollaborationServer. If construction throws (for example MissingMethodException when
        /// there is no public parameterless constructor), the error is logged and null is returned.
        /// The values here are independent of those InstallDevices and InstallGestionFile store.
        /// </summary>
        public static object CreateTypedEntity(Type type, string key)
        {
            try
            {
                object entity = Activator.CreateInstance(type);

                if (type == typeof(CContact))
                {
                    (entity as CContact).UserInfos = new CUserInfos();
                    (entity as CContact).UserInfos.Enabled = true;
                }
                else if (type == typeof(CPbxLink))
                {
                    (entity as CPbxLink).Ip = Strings.CgAyK2YAwF(6198);
                    (entity as CPbxLink).SiteGrappe = "site1";
                    (entity as CPbxLink).Capacity = 500;
                    (entity as CPbxLink).Audit = 5000;
                }
                else if (type == typeof(CDirectoryServerIntelligate))
                {
                    (entity as CDirectoryServerIntelligate).Ip = Strings.CgAyK2YAwF(6198);
                }
                else if (type == typeof(CDirectoryServerA5000))
                {
                    (entity as CDirectoryServerA5000).Ip = Strings.CgAyK2YAwF(6198);
                }
                else if (type == typeof(CSmsProvider))
                {
                    (entity as CSmsProvider).Port = 2775;
                }
                else if (type == typeof(CDevice))
                {
                    (entity as CDevice).Cco = 1;
                    (entity as CDevice).Protocole = EProtocol.UDP;
                    (entity as CDevice).MediaProtocole = EMediaProtocol.AUTO;
                }
                else if (type == typeof(CBotsGroup))
                {
                    (entity as CBotsGroup).Codec = ECodec.AUTO;
                }
                else if (type == typeof(CCollaborationServer))
                {
                    // key is compared with EServerType member names, so "ExchangeServer" selects
                    // the second branch. Any other key, including null, leaves the server at its
                    // constructor values.
                    CCollaborationServer server = entity as CCollaborationServer;
                    if (key == EServerType.CazaRealtimeServer.ToString())
                    {
                        server.ServerName = Strings.CgAyK2YAwF(6216);
                        server.ServerType = EServerType.CazaRealtimeServer;
                        server.MsDomain = Strings.CgAyK2YAwF(6282);
                    }
                    else if (key == EServerType.ExchangeServer.ToString())
                    {
                        server.ServerName = Strings.CgAyK2YAwF(6310);
                        server.ServerType = EServerType.ExchangeServer;
                        server.MsDomain = string.Empty;
                    }
                    else if (key == EServerType.Ovise.ToString())
                    {
                        server.ServerName = string.Empty;
                        server.ServerType = EServerType.Ovise;
                        server.MsDomain = string.Empty;
                    }
                    else if (key == EServerType.LDAPServer.ToString())
                    {
                        server.ServerName = "LDAP Server";
                        server.ServerType = EServerType.LDAPServer;
                        server.MsDomain = string.Empty;
                    }
                }

                return entity;
            }
            catch (Exception exp)
            {
                // Logged and swallowed, so the caller receives null instead of an exception and
                // must check for it.
                CLogger.Error(exp);
                return null;
            }
        }

        /// <summary>
        /// Stores one default object of each device-related type as a parameter holding its XML
        /// form. Called from InstallParameters, so these entries go through the same merge and the
        /// same SaveParameters loop.
        /// </summary>
        private void InstallDevices()
        {
            // These values are separate from CreateTypedEntity's, which sets Capacity 500 and
            // leaves Port, PbxType and Protocol unset. Changing one does not change the other.
            CPbxLink pbx = new CPbxLink();
            pbx.Ip = Strings.CgAyK2YAwF(6198);
            pbx.Capacity = 250;
            pbx.Audit = 5000;
            pbx.Port = 3199;
            pbx.SiteGrappe = "site1";
            pbx.PbxType = EPbxType.CA2000;
            pbx.Protocol = EProtocol.UDP;
            this.SaveDatabaseObject(pbx);

            CDirectoryServerIntelligate dir = new CDirectoryServerIntelligate();
            dir.Ip = Strings.CgAyK2YAwF(6198);
            this.SaveDatabaseObject(dir);

            CDirectoryServerA5000 a5k = new CDirectoryServerA5000();
            a5k.Ip = Strings.CgAyK2YAwF(6198);
            this.SaveDatabaseObject(a5k);

            CSmsProvider smsp = new CSmsProvider();
            smsp.Port = 2775;
            this.SaveDatabaseObject(smsp);

            CDevice dev = new CDevice();
            dev.Cco = 1;
            dev.Protocole = EProtocol.UDP;
            dev.MediaProtocole = EMediaProtocol.AUTO;
            this.SaveDatabaseObject(dev);
        }

        /// <summary>
        /// Default contact and line-group objects, stored by SaveDatabaseObject under the names
        /// DefaultCContact and DefaultCBotsGroup.
        /// </summary>
        private void InstallGestionFile()
        {
            CContact user = new CContact();
            user.UserInfos = new CUserInfos();
            user.UserInfos.Culture = "";
            user.UserInfos.Enabled = true;

            this.SaveDatabaseObject(user);

            CBotsGroup linegroup = new CBotsGroup();
            linegroup.Codec = ECodec.AUTO;

            this.SaveDatabaseObject(linegroup);
        }

        /// <summary>
        /// Four default servers of the same type. Passing the EServerType name as key gives each
        /// its own parameter name, such as DefaultCCollaborationServer.Ovise, so they don't
        /// overwrite one another in the index.
        /// </summary>
        private void InstallCollaborationServers()
        {
            CCollaborationServer inst = new CCollaborationServer();
            inst.ServerName = "Accord";
            inst.ServerType = EServerType.CazaRealtimeServer;
            inst.MsDomain = Strings.CgAyK2YAwF(6560);
            this.SaveDatabaseObject<CCollaborationServer>(EServerType.CazaRealtimeServer.ToString(), inst);

            CCollaborationServer exch = new CCollaborationServer();
            exch.ServerName = "Office";
            exch.ServerType = EServerType.ExchangeServer;
            exch.MsDomain = string.Empty;
            this.SaveDatabaseObject<CCollaborationServer>(EServerType.ExchangeServer.ToString(), exch);

            CCollaborationServer ovise = new CCollaborationServer();
            ovise.ServerName = string.Empty;
            ovise.ServerType = EServerType.Ovise;
            ovise.MsDomain = string.Empty;
            this.SaveDatabaseObject<CCollaborationServer>(EServerType.Ovise.ToString(), ovise);

            CCollaborationServer ldapSrv = new CCollaborationServer();
            ldapSrv.ServerName = "LDAP Server";
            ldapSrv.ServerType = EServerType.LDAPServer;
            ldapSrv.MsDomain = string.Empty;
            this.SaveDatabaseObject<CCollaborationServer>(EServerType.LDAPServer.ToString(), ldapSrv);
        }

        /// <summary>
        /// Key-less form: the parameter name is "Default" followed by the type name only.
        /// </summary>
        private void SaveDatabaseObject<T>(T obj)
        {
            this.SaveDatabaseObject<T>(null, obj);
        }

        /// <summary>
        /// Serializes obj to an XML string and stores it as the default value of a parameter with
        /// no application, no category, an empty type and level 0, so InstallParameter creates no
        /// sub-parameters. With T = CPbxLink and key null the name is "DefaultCPbxLink"; with key
        /// "Ovise" it gets ".Ovise" appended. T is the static type, so an object passed as its base
        /// type is named after the base.
        /// </summary>
        private void SaveDatabaseObject<T>(string key, T obj)
        {
            // The XmlSerializer constructor throws InvalidOperationException when T cannot be
            // serialized, and that ends InstallVariant with -10. StringWriter reports UTF-16, so
            // the XML declaration in the stored text says utf-16.
            XmlSerializer serial = new XmlSerializer(typeof(T));
            StringBuilder builder = new StringBuilder();
            StringWriter w = new StringWriter(builder);
            serial.Serialize(w, obj);
            string objName = "Default";
            objName += key == null || key == string.Empty ? typeof(T).Name : typeof(T).Name + "." + key;

            this.InstallParameter(null, null, objName, builder.ToString(), string.Empty, 0);
        }

        /// <summary>
        /// Seeds the index from every stored parameter before any built-in definition is merged. A
        /// second stored parameter with the same name does not add an entry; it only overwrites the
        /// first one's attributes.
        /// </summary>
        private void InstallExistingParameters()
        {
            foreach (var param in CContext.Controllers.Parameters.GetAll())
            {
                this.UpdateParameterWithExistingAttributes(param);
            }

            return;
        }

        /// <summary>
        /// Merges param into the index by Name. A new name indexes the incoming object itself. For
        /// a known name the indexed object is kept, with its Guid, Name and (unless
        /// m_bUpdateV4ParameterValue is true) its DefaultValue. Its other listed attributes are
        /// overwritten from param. So when a built-in definition meets a stored record, the record
        /// keeps its value but takes the definition's metadata.
        /// </summary>
        private void UpdateParameterWithExistingAttributes(CParameter param)
        {
            // Null parameters and blank names are dropped here, so the index never holds a blank
            // key and such parameters are never saved.
            if ((param == null) || string.IsNullOrWhiteSpace(param.Name))
            {
                return;
            }

            string key = param.Name;
            if (this.m_parameterIndexedByName.ContainsKey(key))
            {
                this.m_parameterIndexedByName[key].ApplicationGuid = param.ApplicationGuid;
                this.m_parameterIndexedByName[key].Category = param.Category;
                this.m_parameterIndexedByName[key].Type = param.Type;
                this.m_parameterIndexedByName[key].Level = param.Level;
                this.m_parameterIndexedByName[key].BaseOnGuid = param.BaseOnGuid;
                this.m_parameterIndexedByName[key].ParameterType = param.ParameterType;
                this.m_parameterIndexedByName[key].V4Name = param.V4Name;
                // Only with the flag set does a definition's default replace the stored value;
                // otherwise values already in the database survive the reinstall.
                if (this.m_bUpdateV4ParameterValue)
                {
                    this.m_parameterIndexedByName[key].DefaultValue = param.DefaultValue;
                }
                this.m_parameterIndexedByName[key].InstallType = param.InstallType;

                // Runs on every merge of this name, not only when DefaultValue changed.
                // String.Replace swaps every occurrence of "S932" for a string-table value; the
                // null check skips a missing value.
                if ((key == "DEFAULT_PHONE_DEVICE") && (this.m_parameterIndexedByName[key].DefaultValue != null))
                {
                    this.m_parameterIndexedByName[key].DefaultValue = this.m_parameterIndexedByName[key].DefaultValue.Replace("S932", Strings.CgAyK2YAwF(2120));
                }
            }
            else
            {
                // The incoming object is stored as is, so later merges of the same name change
                // this very instance.
                this.m_parameterIndexedByName.Add(key, param);
            }
        }

        /// <summary>
        /// Same as SaveApplications: the first exception is logged, the remaining parameters are
        /// skipped, and the exception is passed on to the caller.
        /// </summary>
        private void SaveParameters()
        {
            // Dictionary enumeration order is not defined, so parameters and their sub-parameters
            // may be saved in any order relative to each other.
            try
            {
                foreach (var param in this.m_parameterIndexedByName.Values)
                {
                    CContext.Controllers.Parameters.Save(param);
                }
            }
            catch (Exception exp)
            {
                CLogger.Error(exp);
                throw;
            }
        }

        /// <summary>
        /// Merges 21 built-in applications. Stored applications were indexed first, so for a known
        /// short name only the Name is refreshed here and the stored Guid stays. An unknown short
        /// name is added with the Guid given below. Names are the variant's enum name plus a
        /// suffix: a member named V with " server" gives "V server".
        /// </summary>
        private void InstallApplications()
        {
            CApplication application = new CApplication();
            application.Guid = CTwsApplicationsGuids.SRV;
            application.Name = this.m_eVariant.ToString() + " server";
            application.ShortName = CApplication.Variables.SERVER;
            this.UpdateApplicationWithExistingAttributes(application);

            CApplication application1 = new CApplication();
            application1.Guid = CTwsApplicationsGuids.CAL;
            application1.Name = this.m_eVariant.ToString() + " client";
            application1.ShortName = CApplication.Variables.ORDER;
            this.UpdateApplicationWithExistingAttributes(application1);

            CApplication application2 = new CApplication();
            application2.Guid = CTwsApplicationsGuids.PHP;
            application2.Name = this.m_eVariant.ToString() + " intranet";
            application2.ShortName = CApplication.Variables.WEB;
            this.UpdateApplicationWithExistingAttributes(application2);

            CApplication application3 = new CApplication();
            application3.Guid = CTwsApplicationsGuids.ALT;
            application3.Name = this.m_eVariant.ToString() + " Alert Notification Server";
            application3.ShortName = CApplication.Variables.ALERT;
            this.UpdateApplicationWithExistingAttributes(application3);

            CApplication application4 = new CApplication();
            application4.Guid = CTwsApplicationsGuids.MSR;
            application4.Name = this.m_eVariant.ToString() + " Directory Cache Service";
            application4.ShortName = CApplication.Variables.USERMANAGER;
            this.UpdateApplicationWithExistingAttributes(application4);

            CApplication application5 = new CApplication();
            application5.Guid = CTwsApplicationsGuids.MAL;
            application5.Name = this.m_eVariant.ToString() + " Alert Service";
            application5.ShortName = CApplication.Variables.AS;
            this.UpdateApplicationWithExistingAttributes(application5);

            CApplication application6 = new CApplication();
            application6.Guid = CTwsApplicationsGuids.REC;
            application6.Name = this.m_eVariant.ToString() + " Recording Server";
            application6.ShortName = CApplication.Variables.MSA;
            this.UpdateApplicationWithExistingAttributes(application6);

            CApplication application7 = new CApplication();
            application7.Guid = CTwsApplicationsGuids.RUL;
            application7.Name = this.m_eVariant.ToString() + " Scheduler";
            application7.ShortName = CApplication.Variables.RUL;
            this.UpdateApplicationWithExistingAttributes(application7);

            CApplication application8 = new CApplication();
            application8.Guid = CTwsApplicationsGuids.CNF;
            application8.Name = this.m_eVariant.ToString() + " Announcement";
            application8.ShortName = CApplication.Variables.ANNOUNCE;
            this.UpdateApplicationWithExistingAttributes(application8);

            CApplication application9 = new CApplication();
            application9.Guid = CTwsApplicationsGuids.CNV;
            application9.Name = this.m_eVariant.ToString() + " Conference";
            application9.ShortName = CApplication.Variables.CONF;
            this.UpdateApplicationWithExistingAttributes(application9);

            CApplication application10 = new CApplication();
            application10.Guid = CTwsApplicationsGuids.STA;
            application10.Name = this.m_eVariant.ToString() + " statistics";
            application10.ShortName = CApplication.Variables.STAT;
            this.UpdateApplicationWithExistingAttributes(application10);

            CApplication application11 = new CApplication();
            application11.Guid = CTwsApplicationsGuids.STE;
            application11.Name = this.m_eVariant.ToString() + " Statistics Extractor";
            application11.ShortName = CApplication.Variables.STATEXTRACT;
            this.UpdateApplicationWithExistingAttributes(application11);

            CApplication application12 = new CApplication();
            application12.Guid = CTwsApplicationsGuids.VIP;
            application12.Name = this.m_eVariant.ToString() + " Vips";
            application12.ShortName = CApplication.Variables.VIP;
            this.UpdateApplicationWithExistingAttributes(application12);

            CApplication application13 = new CApplication();
            application13.Guid = CTwsApplicationsGuids.VIS;
            application13.Name = this.m_eVariant.ToString() + " Vis";
            application13.ShortName = CApplication.Variables.VIS;
            this.UpdateApplicationWithExistingAttributes(application13);

            CApplication application14 = new CApplication();
            application14.Guid = CTwsApplicationsGuids.OMK;
            application14.Name = this.m_eVariant.ToString() + " OVIS Module Key";
            application14.ShortName = CApplication.Variables.OMK;
            this.UpdateApplicationWithExistingAttributes(application14);

            CApplication application15 = new CApplication();
            application15.Guid = CTwsApplicationsGuids.EDY;
            application15.Name = this.m_eVariant.ToString() + " Event Directory";
            application15.ShortName = CApplication.Variables.EDY;
            this.UpdateApplicationWithExistingAttributes(application15);

            CApplication application16 = new CApplication();
            application16.Guid = CTwsApplicationsGuids.POR;
            // This name ignores the variant's name and starts with a space; the variant only picks
            // which of the two texts is used.
            application16.Name = this.m_eVariant == ETwsVariant.NetPhone ? " Received Messages" : " Porter";
            application16.ShortName = CApplication.Variables.MESSAGES;
            this.UpdateApplicationWithExistingAttributes(application16);

            CApplication application17 = new CApplication();
            application17.Guid = CTwsApplicationsGuids.RCC;
            application17.Name = this.m_eVariant.ToString() + " Call Counter";
            application17.ShortName = CApplication.Variables.CALL_COUNTER;
            this.UpdateApplicationWithExistingAttributes(application17);

            CApplication application18 = new CApplication();
            application18.Guid = CTwsApplicationsGuids.TLK;
            application18.Name = this.m_eVariant.ToString() + " Talk";
            application18.ShortName = CApplication.Variables.TALK;
            this.UpdateApplicationWithExistingAttributes(application18);

            CApplication application19 = new CApplication();
            application19.Guid = CTwsApplicationsGuids.NVW;
            application19.Name = this.m_eVariant.ToString() + " Network View Server";
            application19.ShortName = CApplication.Variables.NETVIEW;
            this.UpdateApplicationWithExistingAttributes(application19);

            CApplication application20 = new CApplication();
            application20.Guid = CTwsApplicationsGuids.SMT;
            application20.Name = this.m_eVariant.ToString() + " SMDR";
            application20.ShortName = CApplication.Variables.SMDR;
            this.UpdateApplicationWithExistingAttributes(application20);
        }

        /// <summary>
        /// Indexes every stored application by short name before the built-ins. Two stored
        /// applications with the same short name leave one entry, whose Name comes from the later
        /// one.
        /// </summary>
        private void InstallExistingApplications()
        {
            foreach (var app in CContext.Controllers.Admin.GetAllApplications())
            {
                this.UpdateApplicationWithExistingAttributes(app);
            }

            return;
        }

        /// <summary>
        /// For a known short name only Name is copied; every other attribute of the indexed object
        /// is left as it was. A null ShortName makes the Dictionary throw ArgumentNullException,
        /// which ends InstallVariant with -10.
        /// </summary>
        private void UpdateApplicationWithExistingAttributes(CApplication application)
        {
            if (this.m_appIndexedByShortName.ContainsKey(application.ShortName))
            {
                this.m_appIndexedByShortName[application.ShortName].Name = application.Name;
            }
            else
            {
                this.m_appIndexedByShortName.Add(application.ShortName, application);
            }
        }

        /// <summary>
        /// Errors are logged and the loop stops. Applications after the failing one are not saved,
        /// and the exception is passed on to the caller.
        /// </summary>
        private void SaveApplications()
        {
            try
            {
                foreach (var app in this.m_appIndexedByShortName.Values)
                {
                    CContext.Controllers.Admin.SaveApplication(app);
                }
            }
            catch (Exception exp)
            {
                CLogger.Error(exp);
                throw;
            }
        }

        public int CheckInstallation()
        {
            try
            {
                return 0;
            }
            catch (Exception exp)
            {
                CLogger.Error(exp);
                return -10;
            }
        }

        /// <summary>
        /// Writes the local server name into one XML config file. It first tries a path built from
        /// the parent of ConfigPath plus three string-table segments, and if that file does not
        /// exist, a fixed fallback path. If neither exists, or the XPath finds no node, nothing is
        /// written and 0 is returned.
        /// </summary>
        public int UpdateServerNameInConfig()
        {
            try
            {
                // Directory.GetParent returns null for a root path; the ToString call then throws
                // NullReferenceException and the method returns -10.
                string parentFolder = Directory.GetParent(CContext.ConfigPath).ToString();
                string serverName = CHelps.GetServerName(false);
                // Segments are joined with the platform separator, so parent P with segments a, b
                // and c becomes P\a\b\c on Windows.
                string separator = Path.DirectorySeparatorChar.ToString();

                string configFile = string.Join(separator, new string[] { parentFolder, Strings.CgAyK2YAwF(7672), Strings.CgAyK2YAwF(7694), Strings.CgAyK2YAwF(7716) });
                if (!File.Exists(configFile))
                {
                    configFile = Strings.CgAyK2YAwF(7740);
                }

                if (File.Exists(configFile))
                {
                    XmlDocument doc = new XmlDocument();
                    // With a null XmlResolver, Load does not fetch external DTDs or entities that
                    // the file refers to.
                    doc.XmlResolver = null;
                    doc.Load(configFile);
                    XmlNode node = doc.SelectSingleNode(Strings.CgAyK2YAwF(7882));
                    if (node != null)
                    {
                        // Setting Value works on attribute and text nodes; on an element node
                        // XmlNode throws InvalidOperationException, which the catch turns into
                        // -10.
                        node.Value = serverName;
                        doc.Save(configFile);
                    }
                }

                return 0;
            }
            catch (Exception exp)
            {
                CLogger.Error(exp);
                return -10;
            }
        }

        /// <summary>
        /// Applies the same server-name update to two files whose paths share most string-table
        /// segments and differ in the first and seventh. A file that does not exist is skipped
        /// without error.
        /// </summary>
        public int UpdateConfigFiles()
        {
            try
            {
                string parentFolder = Directory.GetParent(CContext.ConfigPath).ToString();
                string serverName = CHelps.GetServerName(false);
                string separator = Path.DirectorySeparatorChar.ToString();

                string firstFile = string.Join(separator, new string[]
                {
                    parentFolder, Strings.CgAyK2YAwF(7936), Strings.CgAyK2YAwF(7968), Strings.CgAyK2YAwF(7998),
                    Strings.CgAyK2YAwF(8030), Strings.CgAyK2YAwF(8050), Strings.CgAyK2YAwF(7694),
                    Strings.CgAyK2YAwF(8072), Strings.CgAyK2YAwF(8090), Strings.CgAyK2YAwF(8100)
                });
                string secondFile = string.Join(separator, new string[]
                {
                    parentFolder, Strings.CgAyK2YAwF(8126), Strings.CgAyK2YAwF(7968), Strings.CgAyK2YAwF(7998),
                    Strings.CgAyK2YAwF(8030), Strings.CgAyK2YAwF(8050), Strings.CgAyK2YAwF(7694),
                    Strings.CgAyK2YAwF(8150), Strings.CgAyK2YAwF(8090), Strings.CgAyK2YAwF(8100)
                });

                foreach (string configFile in new string[] { firstFile, secondFile })
                {
                    if (File.Exists(configFile))
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.XmlResolver = null;
                        doc.Load(configFile);
                        XmlNode firstNode = doc.SelectSingleNode(Strings.CgAyK2YAwF(8166));
                        XmlNode secondNode = doc.SelectSingleNode(Strings.CgAyK2YAwF(8206));
                        // Both nodes must match. If only one does, the file is left unchanged
                        // rather than half updated.
                        if (firstNode != null && secondNode != null)
                        {
                            firstNode.Value = serverName;
                            secondNode.Value = serverName;
                            doc.Save(configFile);
                        }
                    }
                }

                return 0;
            }
            catch (Exception exp)
            {
                CLogger.Error(exp);
                return -10;
            }
        }

        /// <summary>
        /// Registers four audio files from AudioPath by name. The first three take their rate from
        /// file size and fall back to the client application Guid; the last uses a fixed 2300 and
        /// the server application Guid.
        /// </summary>
        private void InstallXpert()
        {
            this.AddWavFile("Warning_Over_Time", ".mp3", 0, "");
            this.AddWavFile("transfert", ".mp3", 0, "");
            this.AddWavFile("mailbox_vocal", ".mp3", 0, "");
            this.AddWavFile("Attente", ".wav", 2300, CTwsApplicationsGuids.SRV);
        }

        /// <summary>
        /// Registers AudioPath/name+extension as a media record called name, unless one already
        /// exists. A record whose Path no longer exists on disk is deleted and recreated, but only
        /// when the local file exists, so a stale record is never removed without a replacement.
        /// The lookup is by name only, so a record with the same name and another extension counts
        /// as present.
        /// </summary>
        private void AddWavFile(String name,
                                String extension = ".mp3",
                                int bitrate = 0,
                                String appGuid = "")
        {
            FileInfo file;
            CResult<CMediaFile> media;

            // InstallXpert's first three calls pass an empty appGuid and get the client Guid; the
            // fourth passes the server Guid, which is used as given.
            String appGuidToUse = String.IsNullOrWhiteSpace(appGuid) ? CTwsApplicationsGuids.CAL : appGuid;
            file = new FileInfo(this.AudioPath + "/" + name + extension);
            media = CContext.Controllers.MediaFiles.GetTelvirexMediaByName(name, "", "");
            if (((media != null) && (media.Result != null)) 
            && (!File.Exists(media.Result.Path)) && (file.Exists))
            {
                // The delete happens before the add below. If AddTelvirexMedia then throws, the
                // old record is already gone.
                CContext.Controllers.MediaFiles.DeleteMedia(media.Result.Guid);
                media = null;
            }

            if ((media == null) || (media.Result == null))
            {
                if (file.Exists)
                {
                    // With bitrate 0 the value is file.Length * 8 / 128 in long arithmetic, then
                    // narrowed: a 160,000-byte file gives 1,280,000 / 128 = 10,000.
                    // Convert.ToInt32 throws OverflowException for files above about 34 GB, which
                    // is int.MaxValue * 16 bytes.
                    CContext.Controllers.MediaFiles.AddTelvirexMedia( appGuidToUse
                                                                   , name
                                                                   , file.FullName
                                                                   , this.WebSvcUrl + "/Audio?MediaGuid=" + name + extension
                                                                   , bitrate == 0 ? Convert.ToInt32(file.Length * 8 / 128) : bitrate);
                }
            }
        }

        /// <summary>
        /// Makes sure three default announcements exist under the MAL application Guid: the default
        /// slot, the MAINTENANCE slot and the EMPTY_MEDIA slot, each backed by one file in
        /// AudioPath. Each slot follows AddWavFile's rule: a record whose file is gone is deleted
        /// only if the local file exists, and a new one is saved only if the local file exists. One
        /// CMediaFile object is reused for all three saves.
        /// </summary>
        private void AddDefaultParentAnnoucement()
        {
            FileInfo file = null;
            CResult<CMediaFile> media = null;
            CMediaFile newMedia = null;

            newMedia = new CMediaFile();
            newMedia.ApplicationGuid = CTwsApplicationsGuids.MAL;
            newMedia.Name = "Nom du média";
            newMedia.MediaType = EMediaTWSType.Announcement;
            newMedia.DateStart = DateTime.MinValue;
            newMedia.DateEnd = DateTime.MinValue;

            file = new FileInfo(this.AudioPath + "/Warning_Over_Time.mp3");
            // The default slot is looked up with an empty state and true, and removed with its own
            // delete call. The other two slots are looked up by state with false and removed by
            // Guid.
            media = CContext.Controllers.MediaFiles.GetDefaultTELVIREXAnnouncement(String.Empty, "", true);
            if ((media != null) && (media.Result != null)
            && (!File.Exists(media.Result.Path)) && (file.Exists))
            {
                CContext.Controllers.MediaFiles.DeleteDefaultTELVIREXAnnouncement();
                media = null;
            }

            if ((media == null) || (media.Result == null))
            {
                if (file.Exists)
                {
                    newMedia.Guid = String.Empty;
                    newMedia.Path = file.FullName;
                    // Same size-based formula as AddWavFile: a 48,000-byte file gives 384,000 /
                    // 128 = 3,000.
                    newMedia.Duration = Convert.ToInt32(file.Length * 8 / 128);
                    newMedia.URL = this.WebSvcUrl + "/Audio?MediaGuid=Warning_Over_Time.mp3";
                    CContext.Controllers.MediaFiles.SaveAnnouncement(String.Empty, String.Empty, newMedia, null);
                }
            }

            file = new FileInfo(this.AudioPath + "/transfert.mp3");
            media = CContext.Controllers.MediaFiles.GetDefaultTELVIREXAnnouncement(String.Empty, CApplication.States.MAINTENANCE, false);
            if ((media != null)
             && (media.Result != null)
             && (!File.Exists(media.Result.Path))
             && (file.Exists))
            {
                CContext.Controllers.MediaFiles.DeleteMedia(media.Result.Guid);
                media = null;
            }

            if ((media == null) || (media.Result == null))
            {
                if (file.Exists)
                {
                    // Guid is reset before each save because the object is reused. State is set
                    // here and again in the third block, while the first save leaves State at
                    // whatever a new CMediaFile holds.
                    newMedia.Guid = String.Empty;
                    newMedia.Path = file.FullName;
                    newMedia.Duration = Convert.ToInt32(file.Length * 8 / 128);
                    newMedia.URL = this.WebSvcUrl + "/Audio?MediaGuid=transfert.mp3";
                    newMedia.State = CApplication.States.MAINTENANCE;
                    CContext.Controllers.MediaFiles.SaveAnnouncement(String.Empty, String.Empty, newMedia, null);
                }
            }

            file = new FileInfo(this.AudioPath + "/mailbox_vocal.mp3");
            media = CContext.Controllers.MediaFiles.GetDefaultTELVIREXAnnouncement(String.Empty, CApplication.States.EMPTY_MEDIA, false);
            if ((media != null)
             && (media.Result != null)
             && (!File.Exists(media.Result.Path))
             && (file.Exists))
            {
                CContext.Controllers.MediaFiles.DeleteMedia(media.Result.Guid);
                media = null;
            }

            if ((media == null) || (media.Result == null))
            {
                if (file.Exists)
                {
                    newMedia.Guid = String.Empty;
                    newMedia.Path = file.FullName;
                    newMedia.Duration = Convert.ToInt32(file.Length * 8 / 128);
                    newMedia.URL = this.WebSvcUrl + "/Audio?MediaGuid=mailbox_vocal.mp3";
                    newMedia.State = CApplication.States.EMPTY_MEDIA;
                    CContext.Controllers.MediaFiles.SaveAnnouncement(String.Empty, String.Empty, newMedia, null);
                }
            }
        }

        /// <summary>
        /// Same three slots and rules as AddDefaultParentAnnoucement, but through the user
        /// announcement lookup and delete calls, and with URLs on the AudioUser route instead of
        /// Audio. The same local files back both sets.
        /// </summary>
        private void AddDefaultParentUserAnnoucement()
        {
            FileInfo file = null;
            CResult<CMediaFile> media = null;
            CMediaFile newMedia = null;

            newMedia = new CMediaFile();
            newMedia.ApplicationGuid = CTwsApplicationsGuids.MAL;
            newMedia.Name = "Nom du média";
            newMedia.MediaType = EMediaTWSType.Announcement;
            newMedia.DateStart = DateTime.MinValue;
            newMedia.DateEnd = DateTime.MinValue;

            file = new FileInfo(this.AudioPath + "/Warning_Over_Time.mp3");
            media = CContext.Controllers.MediaFiles.GetDefaultUserTELVIREXAnnouncement(String.Empty, "", true);
            if ((media != null) && (media.Result != null)
            && (!File.Exists(media.Result.Path)) && (file.Exists))
            {
                // The default user slot is likewise removed with its own delete call rather than
                // by Guid.
                CContext.Controllers.MediaFiles.DeleteDefaultUserTELVIREXAnnouncement();
                media = null;
            }

            if ((media == null) || (media.Result == null))
            {
                if (file.Exists)
                {
                    newMedia.Guid = String.Empty;
                    newMedia.Path = file.FullName;
                    newMedia.Duration = Convert.ToInt32(file.Length * 8 / 128);
                    newMedia.URL = this.WebSvcUrl + "/AudioUser?MediaGuid=Warning_Over_Time.mp3";
                    CContext.Controllers.MediaFiles.SaveAnnouncement(String.Empty, String.Empty, newMedia, null);
                }
            }

            file = new FileInfo(this.AudioPath + "/transfert.mp3");
            media = CContext.Controllers.MediaFiles.GetDefaultUserTELVIREXAnnouncement(String.Empty, CApplication.States.MAINTENANCE, false);
            if ((media != null)
             && (media.Result != null)
             && (!File.Exists(media.Result.Path))
             && (file.Exists))
            {
                CContext.Controllers.MediaFiles.DeleteMedia(media.Result.Guid);
                media = null;
            }

            if ((media == null) || (media.Result == null))
            {
                if (file.Exists)
                {
                    newMedia.Guid = String.Empty;
                    newMedia.Path = file.FullName;
                    newMedia.Duration = Convert.ToInt32(file.Length * 8 / 128);
                    newMedia.URL = this.WebSvcUrl + "/AudioUser?MediaGuid=transfert.mp3";
                    newMedia.State = CApplication.States.MAINTENANCE;
                    CContext.Controllers.MediaFiles.SaveAnnouncement(String.Empty, String.Empty, newMedia, null);
                }
            }

            file = new FileInfo(this.AudioPath + "/mailbox_vocal.mp3");
            media = CContext.Controllers.MediaFiles.GetDefaultUserTELVIREXAnnouncement(String.Empty, CApplication.States.EMPTY_MEDIA, false);
            if ((media != null)
             && (media.Result != null)
             && (!File.Exists(media.Result.Path))
             && (file.Exists))
            {
                CContext.Controllers.MediaFiles.DeleteMedia(media.Result.Guid);
                media = null;
            }

            if ((media == null) || (media.Result == null))
            {
                if (file.Exists)
                {
                    newMedia.Guid = String.Empty;
                    newMedia.Path = file.FullName;
                    newMedia.Duration = Convert.ToInt32(file.Length * 8 / 128);
                    newMedia.URL = this.WebSvcUrl + "/AudioUser?MediaGuid=mailbox_vocal.mp3";
                    newMedia.State = CApplication.States.EMPTY_MEDIA;
                    CContext.Controllers.MediaFiles.SaveAnnouncement(String.Empty, String.Empty, newMedia, null);
                }
            }
        }

        /// <summary>
        /// Registers AudioPath/appShortName/name.wav under the Guid that CTwsApplicationsGuids.Get
        /// returns for the short name, with AddWavFile's delete-and-recreate rule. The URL repeats
        /// the subfolder, so short name A and name n give MediaGuid=A/n.wav. The rate always comes
        /// from file size, and the name-only lookup ignores the folder.
        /// </summary>
        private void AddWavFileToApplication(String appShortName,
                                             String name)
        {
            FileInfo file = new FileInfo(this.AudioPath + "/" + appShortName + "/" + name + ".wav");
            CResult<CMediaFile> media = CContext.Controllers.MediaFiles.GetTelvirexMediaByName(name, "", "");
            if ((media != null) && (media.Result != null)
             && (!File.Exists(media.Result.Path)) && (file.Exists))
            {
                CContext.Controllers.MediaFiles.DeleteMedia(media.Result.Guid);
                media = null;
            }

            if ((media == null) || (media.Result == null))
            {
                if (file.Exists)
                {
                    CContext.Controllers.MediaFiles.AddTelvirexMedia(CTwsApplicationsGuids.Get(appShortName)
                                                                     , name
                                                                     , file.FullName
                                                                     , this.WebSvcUrl + "/Audio?MediaGuid=" + appShortName + "/" + name + ".wav"
                                                                     , Convert.ToInt32(file.Length * 8 / 128));
                }
            }
        }

        /// <summary>
        /// Registers 35 sounds: two under the ANNOUNCE short name, two under RUL and 31 under AS.
        /// Each number is a string-table index whose lookup gives the sound name. A sound with no
        /// .wav in its application's folder is skipped by AddWavFileToApplication.
        /// </summary>
        private void InstallApplicationSounds()
        {
            this.AddWavFileToApplication(CApplication.Variables.ANNOUNCE, Strings.CgAyK2YAwF(9920));
            this.AddWavFileToApplication(CApplication.Variables.ANNOUNCE, Strings.CgAyK2YAwF(9968));
            this.AddWavFileToApplication(CApplication.Variables.RUL, Strings.CgAyK2YAwF(10060));
            this.AddWavFileToApplication(CApplication.Variables.RUL, Strings.CgAyK2YAwF(10134));

            // String-table indices only. Adding or removing an alert sound means editing this
            // array.
            int[] alertSounds =
            {
                10210, 10262, 10302, 10382, 10452, 10518, 10588, 10646, 10702, 10774,
                10834, 10956, 11030, 11094, 11156, 11214, 11276, 11326, 11382, 11446,
                11502, 11590, 11674, 11722, 11772, 11842, 11914, 11986, 12058, 12136,
                12210
            };
            foreach (int sound in alertSounds)
            {
                this.AddWavFileToApplication(CApplication.Variables.AS, Strings.CgAyK2YAwF(sound));
            }
        }

        /// <summary>
        /// Reads EmailConfiguration.xml from ConfigPath and turns each child of the root into a
        /// parameter. Children are matched by local name, so namespaces are ignored, and a missing
        /// child yields null (or 0 for Port) through FirstOrDefault. XDocument.Load throws if the
        /// file is absent, which aborts InstallParameters before SaveParameters runs, so no
        /// parameter of the pass is saved.
        /// </summary>
        private void InstallAdminEmailConfiguration()
        {
            XDocument doc = XDocument.Load(CContext.ConfigPath + Path.DirectorySeparatorChar + "EmailConfiguration.xml");

            foreach (var e in doc.Root.Elements())
            {
                // The element's text goes through CTwsApplicationsGuids.Get, the same mapping
                // AddWavFileToApplication uses for short names.
                String app = e.Elements().Where(el => el.Name.LocalName == "ApplicationGuid").Select(el => CTwsApplicationsGuids.Get(el.Value)).FirstOrDefault();
                String bodyFileName = e.Elements().Where(el => el.Name.LocalName == "BodyFileName").Select(el => el.Value).FirstOrDefault();
                String from = e.Elements().Where(el => el.Name.LocalName == "From").Select(el => el.Value).FirstOrDefault();
                String webRoot = e.Elements().Where(el => el.Name.LocalName == "WebRoot").Select(el => el.Value).FirstOrDefault() ?? string.Empty;
                // An empty or blank Port gives 0. Any other text that is not an integer makes
                // int.Parse throw FormatException, which ends the whole run with -10.
                int port = e.Elements().Where(el => el.Name.LocalName == "Port").Select(el => (string.IsNullOrWhiteSpace(el.Value) ? 0 : int.Parse(el.Value))).FirstOrDefault();
                String subject = e.Elements().Where(el => el.Name.LocalName == "Subject").Select(el => el.Value).FirstOrDefault();
                String webDirectory = e.Elements().Where(el => el.Name.LocalName == "WebDirectory" && el.Value != null).Select(el => el.Value).FirstOrDefault();
                EInstallType installType = default(EInstallType);
                // The install type is parsed from the WebDirectory element's text. If that text
                // names no EInstallType member, or is null, TryParse leaves default(EInstallType).
                // Enum.TryParse also accepts numeric text.
                Enum.TryParse<EInstallType>(webDirectory, out installType);
                String toAddress = e.Elements().Where(el => el.Name.LocalName == "ToAddress" && el.Value != null).Select(el => el.Value).FirstOrDefault();
                String cc = e.Elements().Where(el => el.Name.LocalName == "CC" && el.Value != null).Select(el => el.Value).FirstOrDefault();
                String bcc = e.Elements().Where(el => el.Name.LocalName == "BCC" && el.Value != null).Select(el => el.Value).FirstOrDefault();

                // Entries with a blank From are skipped, because From becomes the parameter name
                // and a blank name would be dropped by the merge anyway.
                if (!string.IsNullOrWhiteSpace(from))
                {
                    // Arguments are positional. From becomes the name, BodyFileName the category,
                    // Subject the default value, WebRoot the type and Port the level, and
                    // ToAddress, CC and BCC fill the three V4 name slots. A non-empty BodyFileName
                    // therefore also creates the _WEBROOT and _TO_ADDRESS sub-parameters.
                    this.InstallParameter(app, bodyFileName, from, subject, webRoot, port, installType, toAddress, cc, bcc);
                }
            }
        }


        /// <summary>
        /// Builds a parameter from its arguments and merges it into the index. When category is
        /// non-empty, two STRING children named name + "_WEBROOT" and name + "_TO_ADDRESS" are
        /// merged as well, both linked to the parent through BaseOnGuid; name "X" gives "X_WEBROOT"
        /// and "X_TO_ADDRESS". Nothing is saved here: SaveParameters writes the index later.
        /// </summary>
        private void InstallParameter(String app,
                                      String category,
                                      String name,
                                      String defaultValue,
                                      String type = "",
                                      int level = 0,
                                      EInstallType installType = default(EInstallType),
                                      String v4Name = null,
                                      String v4WebRootName = null,
                                      String v4ToAddressName = null)
        {
            CParameter param = new CParameter();
            param.ApplicationGuid = app;
            param.Category = category;
            param.Name = name;
            param.Type = type;
            param.Level = level;
            param.DefaultValue = defaultValue;
            param.InstallType = installType;
            param.V4Name = v4Name;
            param.ParameterType = PridaRen.NotDirectoryDependent;
            // This Guid is kept only when no parameter with this name is indexed yet. Otherwise
            // the sub-parameters take the Guid of the parameter already indexed under this name.
            param.Guid = Guid.NewGuid().ToString();

            this.UpdateParameterWithExistingAttributes(param);

            if (!string.IsNullOrEmpty(category))
            {
                CParameter storedParam;
                // After the merge above, any non-blank name is indexed, so parentGuid is the
                // indexed parameter's Guid, which is a stored record's Guid when one existed. A
                // null or blank name is never indexed and falls back to the new Guid.
                string parentGuid = (name != null && this.m_parameterIndexedByName.TryGetValue(name, out storedParam)) ? storedParam.Guid : param.Guid;

                CParameter subParam = new CParameter();
                subParam.ApplicationGuid = app;
                subParam.Category = category;
                subParam.Name = name + "_WEBROOT";
                subParam.Type = "STRING";
                subParam.Level = level;
                // Both children start from the same string-table value. When merged onto existing
                // children, the stored value stays unless m_bUpdateV4ParameterValue is set.
                subParam.DefaultValue = Strings.CgAyK2YAwF(5382);
                subParam.InstallType = installType;
                subParam.BaseOnGuid = parentGuid;
                subParam.V4Name = v4WebRootName;
                // The children differ in ParameterType: FullyDirectoryDependent here,
                // DirectoryDependent for the address child, while the parent is
                // NotDirectoryDependent.
                subParam.ParameterType = PridaRen.FullyDirectoryDependent;

                this.UpdateParameterWithExistingAttributes(subParam);

                CParameter subSubParam = new CParameter();
                subSubParam.ApplicationGuid = app;
                subSubParam.Category = category;
                subSubParam.Name = name + "_TO_ADDRESS";
                subSubParam.Type = "STRING";
                subSubParam.Level = level;
                subSubParam.DefaultValue = Strings.CgAyK2YAwF(5382);
                subSubParam.InstallType = installType;
                subSubParam.BaseOnGuid = parentGuid;
                subSubParam.V4Name = v4ToAddressName;
                subSubParam.ParameterType = PridaRen.DirectoryDependent;

                this.UpdateParameterWithExistingAttributes(subSubParam);
            }
        }

        /// <summary>
        /// Installe les paramètres définies dans le serveur
        /// </summary>
        private void InstallParameters()
        {
            /* A01 : Base */
            this.InstallParameter(null, null, "DATA_PATH", CContext.DataPath, string.Empty, 1);
            // Stored as the enum member's name; InstallDomain reads it back as ETwsVariant.
            this.InstallParameter(null, null, "VARIANT", this.m_eVariant.ToString(), string.Empty, 1);
            // Stores the local host name returned by Dns.GetHostName, not a resolved address.
            this.InstallParameter(null, null, "SERVER_IP", Dns.GetHostName(), string.Empty, 1);
            // The default-object parameters are merged into the same index between the base
            // entries and the client entries, and are saved with everything else by
            // SaveParameters.
            this.InstallDevices();
            this.InstallGestionFile();
            this.InstallCollaborationServers();

            /* A03c : Client */
            this.InstallParameter(CTwsApplicationsGuids.CAL, null, "CLIENT", this.m_eVariant == ETwsVariant.TelvirexTWS ? "CaldeTra.Windows.TWS.exe" : string.Empty, string.Empty, 1);
            // CLIENT is non-empty for only one variant. SLP_CLIENT picks between two executables
            // by variant and is typed STRING, unlike the entries above with an empty type.
            this.InstallParameter(CTwsApplicationsGuids.CAL, null, "SLP_CLIENT", this.m_eVariant == ETwsVariant.NetPhone ? "CaldeTra.Windows.WallPhone.exe" : "CaldeTra.Windows.TWS.exe", "STRING", 1);

            // The first recording value joins a fixed web-root prefix to m_strMsgXpertFile; the
            // next three join CContext.DataPath instead.
            this.InstallParameter(CTwsApplicationsGuids.REC, null, Strings.CgAyK2YAwF(5532), "c:\\inetpub\\wwwroot\\" + this.m_strMsgXpertFile, string.Empty, 0);
            // These values are built by plain concatenation, so DataPath must end with a separator
            // for them to form paths: "D:\Data\" followed by the folder name gives a path inside
            // D:\Data.
            this.InstallParameter(CTwsApplicationsGuids.REC, null, Strings.CgAyK2YAwF(5574), CContext.DataPath + this.m_strGuidAudioFolder, string.Empty, 0);
            this.InstallParameter(CTwsApplicationsGuids.REC, null, Strings.CgAyK2YAwF(5614), CContext.DataPath + this.m_strAnnounceXpertFile, string.Empty, 0);
            // This entry has the same value as the second one and differs only by its string-table
            // name.
            this.InstallParameter(CTwsApplicationsGuids.REC, null, Strings.CgAyK2YAwF(5658), CContext.DataPath + this.m_strGuidAudioFolder, string.Empty, 0);

            /* A03e */
            this.InstallParameter(CTwsApplicationsGuids.NVW, null, "SERVER_URL", this.m_eVariant == ETwsVariant.NetPhone ? "NetPhoneTWS.Adm@localhost" : "VoIPExpertTWS.Adm@localhost", string.Empty, 1);
            // Runs after every built-in parameter. An entry whose From equals an earlier name
            // merges onto that parameter instead of adding a new one.
            this.InstallAdminEmailConfiguration();
        }
    }
}
