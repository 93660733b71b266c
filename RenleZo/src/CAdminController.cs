/*
 * Provides admin operations: loading or creating default entity templates stored as XML under the
 * config folder, running installer steps, running a quick configuration, and building a standalone
 * configuration snapshot. Most methods catch every exception, log it through CLogger and return a
 * sentinel value instead of throwing. GetDefaultObject and the installer methods return null or
 * -10, so callers must check the result. GetDefaultObject writes a default XML file the first time
 * a type and parameter pair is requested, and reads that file on later calls. GetConfigStandalone
 * works under a static lock and reads the first company's first domain: its dialing plan, PBX
 * link, contact, directories and parameters, filling in whatever it finds.
 */
#region

using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using TWS_Constants;
using SelleNia;
using TWS_Database;
using TWS_Interfaces;
using TWS_Logger;
using TwsInstaller;

#endregion

namespace RenleZo
{
    public partial class CAdminController : IAdminController
    {
        /// <summary>
        /// Static lock shared by all instances but taken only by GetConfigStandalone, so concurrent
        /// snapshot builds run one at a time. InitDefaultData locks on a different object, so the
        /// two do not block each other.
        /// </summary>
        private static readonly object SyncRoot = new object();

        /// <summary>
        /// Returns the default entity for typeName, optionally specialised by parameter, with
        /// Device protocols adjusted to the domain's PBX type. Any failure is logged and yields
        /// null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object GetDefaultObject(string typeName, string parameter, string guidDomain)
        {
            try
            {
                // Example: typeName "Device" with parameter "Sip" gives "Device_Sip", while a null
                // or whitespace parameter gives just "Device".
                string fileName = string.IsNullOrWhiteSpace(parameter) ? typeName : typeName + "_" + parameter;
                string defaultFolder = CContext.ConfigPath + Path.DirectorySeparatorChar + "Default";
                string pathFile = defaultFolder + Path.DirectorySeparatorChar + fileName + ".xml";

                // The folder is normalised to end in exactly one separator, so the prefix check
                // cannot accept a sibling folder such as "Default2". Names containing ".." or
                // separators that resolve outside the Default folder are rejected and end up as a
                // logged null.
                string fullDefaultFolder = Path.GetFullPath(defaultFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                if (!Path.GetFullPath(pathFile).StartsWith(fullDefaultFolder, StringComparison.OrdinalIgnoreCase))
                    throw new ArgumentException("Invalid default object name: " + fileName);

                // Resolves the entity class by convention, e.g. "Device" gives
                // TWS_Database.CDevice from the TWS_Database assembly. Type.GetType returns null
                // when no such type exists.
                Type typeObject = Type.GetType("TWS_Database.C" + typeName + ", TWS_Database");
                object defaultObject = null;
                if (File.Exists(pathFile))
                {
                    string content = File.ReadAllText(pathFile);
                    // An existing file that is empty or whitespace yields null; it is not
                    // regenerated.
                    if (!string.IsNullOrWhiteSpace(content))
                    {
                        XmlSerializer reader = new XmlSerializer(typeObject);
                        var stringReader = new StringReader(content);
                        defaultObject = reader.Deserialize(stringReader);
                    }
                }
                else
                {
                    // On the first request for this name, the installer builds the entity and it
                    // is saved to the file. Later calls deserialize that file, so edits to it take
                    // effect. If the Default folder does not exist, opening the writer throws and
                    // the method returns null.
                    defaultObject = SystemInstaller.CreateTypedEntity(typeObject, parameter);
                    XmlSerializer writer = new XmlSerializer(typeObject);
                    using (var textWriter = new XmlTextWriter(pathFile, Encoding.UTF8))
                    {
                        writer.Serialize(textWriter, defaultObject);
                    }
                }

                // Applies both to freshly created and to deserialized devices. The first PBX link
                // of guidDomain decides the protocol: OXE gives ItSignalingLink, OXE_BCS gives
                // Http, and any other type gives Js. Without a link, the protocol from the
                // template is kept.
                if (defaultObject != null && typeName == "Device")
                {
                    var pbxLink = CContext.Database.Queryable<CPbxLink>().Where(dp => dp.DomainGuid == guidDomain).FirstOrDefault();
                    if (pbxLink != null)
                    {
                        switch (pbxLink.PbxType)
                        {
                            case EPbxType.OXE:
                                (defaultObject as CDevice).Protocole = EProtocol.ItSignalingLink; break;
                            case EPbxType.OXE_BCS:
                                (defaultObject as CDevice).Protocole = EProtocol.Http; break;
                            default:
                                (defaultObject as CDevice).Protocole = EProtocol.Js; break;
                        }
                    }
                }
                return defaultObject;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Installs the given variant, with calls serialised by a lock on the controller's Type
        /// object. Returns the installer's result code, or -10 when an exception was logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int InitDefaultData(ETwsVariant variant)
        {
            try
            {
                lock (typeof(CAdminController))
                {
                    var data = new SystemInstaller();
                    return data.InstallVariant(variant);
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }

        /// <summary>
        /// Runs the installer's installation check on a fresh SystemInstaller and returns its code.
        /// This uses the same -10 convention for a logged exception and takes no lock.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int WriteCallerIniFile()
        {
            try
            {
                var data = new SystemInstaller();
                return data.CheckInstallation();
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }

        /// <summary>
        /// Returns the result code of the installer's UpdateConfigFiles, or -10 after logging an
        /// exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int WriteCallerMacXmlFile()
        {
            try
            {
                var data = new SystemInstaller();
                return data.UpdateConfigFiles();
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }

        /// <summary>
        /// Returns the result code of the installer's UpdateServerNameInConfig, or -10 after
        /// logging an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int WriteAdminXmlFile()
        {
            try
            {
                var data = new SystemInstaller();
                return data.UpdateServerNameInConfig();
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return -10;
            }
        }

        /// <summary>
        /// Forwards every argument unchanged to a new CQuickConfigManager. A null result means an
        /// exception was thrown and logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CQuickConfigResult RunQuickConfig(string companyName, string domainName,
                                                 string pbxType, string pbxIpAddress,
                                                 int dialingPlanInternalLength,
                                                 string dialingPlanLocalCountryPrefix,
                                                 string dialingPlanExternalPrefix,
                                                 string dialingPlanInternationalPrefix,
                                                 string username, string encryptedPassword)
        {
            try
            {
                var quickConfigManager = new CQuickConfigManager();
                return quickConfigManager.RunQuickConfig(companyName, domainName, pbxType, pbxIpAddress,
                                                         dialingPlanInternalLength,
                                                         dialingPlanLocalCountryPrefix,
                                                         dialingPlanExternalPrefix,
                                                         dialingPlanInternationalPrefix,
                                                         username, encryptedPassword);
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CConfigStandalone GetConfigStandalone()
        {
            // Created before the try so that a partly filled object is still returned if a later
            // step throws. Sections that were not reached keep their default values.
            var configStandalone = new CConfigStandalone();
            try
            {
                lock (SyncRoot)
                {
                    // The machine id is read first, so it is present even when no company or
                    // domain exists and the method returns early.
                    configStandalone.MachineId = CContext.Controllers.Security.GetDongleIdent();

                    var companies = GetCompanies();
                    if (companies == null || companies.Length == 0)
                        return configStandalone;

                    // Only the first company and its first domain are used; which one comes first
                    // depends on the ordering of GetCompanies and GetDomainsByCompany.
                    var domains = GetDomainsByCompany(companies[0].Guid);
                    if (domains == null || domains.Length == 0)
                        return configStandalone;

                    string domainGuid = domains[0].Guid;

                    // Get DialingPlan
                    var dialingPlan = CContext.Controllers.DialingPlan.GetByDomain(domainGuid, false);
                    // Without a dialing plan, the dialing fields keep their defaults and the rest
                    // of the snapshot is still built.
                    if (dialingPlan != null)
                    {
                        configStandalone.InternalLength = dialingPlan.InternalLength;
                        configStandalone.InternationalPrefix = dialingPlan.InternationalPrefix;
                        configStandalone.ExternalPrefix = dialingPlan.ExternalPrefix;
                        configStandalone.LocalCountryPrefix = dialingPlan.LocalCountryPrefix;
                        configStandalone.DialingPlanRules = dialingPlan.DialingPlanRules;
                    }

                    // Get PbxLink
                    var pbxLinks = GetPbxLinksByDomain(domainGuid);
                    // Only the first PBX link of the domain is copied, including its stored
                    // credentials.
                    if (pbxLinks != null && pbxLinks.Length > 0)
                    {
                        configStandalone.PbxIp = pbxLinks[0].Ip;
                        configStandalone.PbxPort = pbxLinks[0].Port;
                        configStandalone.PbxDomain = pbxLinks[0].PbxDomain;
                        configStandalone.PbxType = pbxLinks[0].PbxType;
                        configStandalone.PbxUser = pbxLinks[0].Username;
                        configStandalone.PbxPassword = pbxLinks[0].Password;
                    }

                    // Get Contacts - All
                    var contacts = CContext.Controllers.Contacts.GetByDomain(domainGuid, true);
                    string activeContactGuid = null;

                    // Only the first contact and its first device are used. They count only when
                    // the device list is non-empty and UserInfos is present. Otherwise
                    // activeContactGuid stays null, and the per-contact parameters further down
                    // are skipped.
                    if (contacts != null && contacts.Length > 0 && contacts[0].Devices != null &&
                        contacts[0].Devices.Count > 0 && contacts[0].UserInfos != null)
                    {
                        activeContactGuid = contacts[0].Guid;

                        configStandalone.Username = contacts[0].UserInfos.Username;
                        configStandalone.PhoneNumber = contacts[0].Devices[0].Number;
                        configStandalone.PhonePassword = contacts[0].Devices[0].Pass;
                        configStandalone.Ip = contacts[0].Devices[0].Ip;
                        configStandalone.Ccos = contacts[0].Devices[0].Cco;

                        // SoftPhone
                        if (contacts[0].Devices[0].SipConfiguration != null)
                        {
                            // A device counts as a softphone exactly when it has a SIP
                            // configuration; IsSoftPhone is never set to true otherwise.
                            configStandalone.IsSoftPhone = true;
                            configStandalone.UserSip = contacts[0].Devices[0].SipConfiguration.Username;
                            configStandalone.UserPasswordSip = contacts[0].Devices[0].SipConfiguration.Password;
                            configStandalone.ProxySip = contacts[0].Devices[0].SipConfiguration.Proxy;
                            configStandalone.PortProxySip = contacts[0].Devices[0].SipConfiguration.ProxyPort.ToString();
                            configStandalone.ModeDTMF = contacts[0].Devices[0].SipConfiguration.DtmfMethod;
                            // Video is considered in use whenever any video codec is set. G729 and
                            // TLS are derived from the codec list and transport of the same
                            // configuration.
                            configStandalone.UseVideo = contacts[0].Devices[0].SipConfiguration.VideoCodec != null;
                            configStandalone.ServerSTUN = contacts[0].Devices[0].SipConfiguration.Stun;
                            configStandalone.Realm = contacts[0].Devices[0].SipConfiguration.Realm;
                            configStandalone.UseG729 = contacts[0].Devices[0].SipConfiguration.AudioCodec.Contains(ECodec.G729);
                            configStandalone.UseTLS = contacts[0].Devices[0].SipConfiguration.SipTransport == ESipTransport.StTls;
                        }
                    }

                    // Get Directory
                    var directories = GetDirectoriesByDomain(domainGuid);
                    if (directories != null)
                    {
                        // Each directory field receives the Guid of the first directory of that
                        // type, or null when the domain has none of that type.
                        configStandalone.GuidDirectoryOutlook = directories
                            .Where(d => d.Type == EDirectoryType.Outlook)
                            .Select(d => d.Guid)
                            .FirstOrDefault();
                        configStandalone.GuidDirectoryA5000Int = directories
                            .Where(d => d.Type == EDirectoryType.A5000_Int)
                            .Select(d => d.Guid)
                            .FirstOrDefault();
                        configStandalone.GuidDirectoryA5000Ext = directories
                            .Where(d => d.Type == EDirectoryType.A5000_Ext)
                            .Select(d => d.Guid)
                            .FirstOrDefault();
                        // The PBX directory password is taken only from a Pbx directory flagged
                        // IsBroadSoftPerso; other Pbx directories are ignored.
                        configStandalone.PbxDirectoryPassword = directories
                            .Where(d => d.Type == EDirectoryType.Pbx && d.IsBroadSoftPerso)
                            .Select(d => d.Password)
                            .FirstOrDefault();
                    }

                    // Other Parameters
                    configStandalone.IsActivateTracePdu =
                        CContext.Controllers.Parameters.GetValue("IS_ACTIVATE_TRACE_PDU", false) ||
                        CContext.Controllers.Parameters.GetValue("TEST_IS_ACTIVATE_TRACE_PDU", false);
                    
                    // The trace flag above is on when either the normal or the TEST_ parameter is
                    // true. The settings below are looked up per active contact, passing "" or
                    // false as the second argument.
                    if (activeContactGuid != null)
                    {
                        configStandalone.CommandRef =
                            CContext.Controllers.Parameters.GetValue("COMMAND_MODE", "", activeContactGuid);

                        configStandalone.DayLeft =
                            CContext.Controllers.Parameters.GetValue("DAY_LEFT", "", activeContactGuid);

                        configStandalone.IsAutoSyncOutlook =
                            CContext.Controllers.Parameters.GetValue("IS_SYNCHRONIZE_OUTLOOK", false, activeContactGuid);

                        configStandalone.IsManualSyncOutlook =
                            CContext.Controllers.Parameters.GetValue("IS_MANUAL_SYNC_OUTLOOK", false, activeContactGuid);

                        configStandalone.LicenseId =
                            CContext.Controllers.Parameters.GetValue("LICENSE_ID", "", activeContactGuid);

                        configStandalone.SerialNumber =
                            CContext.Controllers.Parameters.GetValue("SERIAL_NUMBER", "", activeContactGuid);

                        configStandalone.UtilisationType =
                            CContext.Controllers.Parameters.GetValue("UTILISATION_TYPE", "", activeContactGuid);

                        configStandalone.IsAutoConnect =
                            CContext.Controllers.Parameters.GetValue<bool>("IS_AUTO_CONNECT", false, activeContactGuid);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged rather than rethrown, so the method never returns null, only a
                // possibly partial snapshot.
                CLogger.Error(ex);
            }
            return configStandalone;
        }
    }
}
