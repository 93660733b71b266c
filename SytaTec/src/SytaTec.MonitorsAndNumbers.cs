/*
 * Picks the telephony monitor that serves a domain, and turns dialed strings into numbers and
 * resolved contacts for the caller. Most public TWS_ entry points first validate a token through
 * InitContext, which loads the shared Contact, then call the resolution or normalization helpers.
 * SelectMonitor, SelectActiveMonitor and the trace and syslog entry points write the shared
 * ActiveControl and MakeCallMonitor fields, and later calls read them. getMyvmNumber selects
 * ActiveControl itself when it is still null. ResolveSipMonitor creates SIP monitors on demand and
 * keeps one per domain in MonitorsQuaternary, so repeated calls reuse that instance.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;

using Telvirex.TWS.GenericClass;
using Telvirex.TWS.Toolkit;
using TWS_Constants;
using SelleNia;
using TWS_Database;
using TWS_Logger;
using Prironor.Trace;
using TWS_Parameters = TWS_Constants;

namespace SytaTec
{
    public partial class SytaTec : IToolkitWebSvc
    {
        /// <summary>
        /// Returns the monitor for a domain. A SIP monitor is used when the loaded contact's first
        /// device qualifies and presence shows an active SIP state; otherwise the monitor
        /// collection matching the domain's PBX links is used. Any exception is logged, and
        /// whatever was assigned before it is returned, which may be null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IGenericMonitor ResolveSipMonitor(string domain, string contactGuid, string userName, string deviceGuid, string deviceNumber, bool forceSipMonitor = false)
        {
            // The domain argument is used directly as the domain guid, both for database lookups
            // and as the cache key.
            string domainGuid = domain;
            IGenericMonitor genericMonitor = null;
            CSipTLKMonitor sipTLKMonitor = null;
            try
            {
                // Becomes true only when every nested test passes. If any test fails, the method
                // takes the PBX link path below.
                bool pickUpSipMonitorIfActive = false;

                // The contactGuid test ties the SIP path to the contact already loaded in this
                // instance; a request for any other contact goes to the PBX link path.
                if (Contact != null && Contact.Devices[0] != null && Contact.Guid == contactGuid && Contact.Devices[0].SipConfiguration != null)
                {
                    // A OneNumber device qualifies only when out-set is enabled for the contact;
                    // other devices pass this test directly.
                    if (!Contact.Devices[0].IsOneNumber || IsOutSetEnabled(contactGuid))
                    {
                        // forceSipMonitor only bypasses the server-monitored test. Presence must
                        // still report an active SIP state.
                        if (!Contact.Devices[0].SipConfiguration.IsMonitoredByServer || forceSipMonitor)
                        {
                            CResult<CPresenceInfo[]> presenceInfos = CContext.Controllers.Contacts.GetContactActualPresence(contactGuid);
                            if ((presenceInfos != null) && presenceInfos.Ok && (presenceInfos.Result != null) && presenceInfos.Result.Length > 0)
                            {
                                // Only the first presence entry whose type matches SipState is
                                // examined; both sides are compared through Mambo_Value.
                                var infoWithSipState = presenceInfos.Result.FirstOrDefault(info => info.EKeyvalueType.Mambo_Value() == StateInfoType.SipState.Mambo_Value());
                                if (infoWithSipState != null)
                                {
                                    // For example, an entry whose StatusBusy equals the
                                    // TWS_STATE_OVER text, or whose Status is "terminated", leaves
                                    // the flag false, so the domain's PBX monitor is returned
                                    // instead.
                                    if ((infoWithSipState.StatusBusy != ETWSState.TWS_STATE_OVER.ToString()) && (infoWithSipState.Status != "terminated"))
                                    {
                                        pickUpSipMonitorIfActive = true;
                                    }
                                }
                            }
                        }
                    }
                }

                if (pickUpSipMonitorIfActive)
                {
                    // On est un device de la cible
                    // On ne passe pas par les supports Mitel , il faut utiliser le pattern de SIP
                    if (!MonitorsQuaternary.ContainsKey(domainGuid))
                    {
                        // If the domain record is missing, no monitor is created or cached, null
                        // is returned, and StartSIPMonitor is skipped.
                        CDomain oDomain = CContext.Database.Queryable<CDomain>().FirstOrDefault(dom => dom.Guid == domainGuid);
                        if (oDomain != null)
                        {
                            sipTLKMonitor = new CSipTLKMonitor();
                            sipTLKMonitor.Init(EventProvider, oDomain);
                            // Caching per domain means the next call for this domain takes the
                            // else branch and reuses this instance, already initialised with
                            // EventProvider.
                            MonitorsQuaternary.Add(domainGuid, sipTLKMonitor);
                            genericMonitor = sipTLKMonitor;
                        }
                    }
                    else
                    {
                        // The cast expects the cached entry to be a CSipTLKMonitor. An entry of
                        // another type throws, and the catch below logs it and returns null.
                        genericMonitor = sipTLKMonitor = (CSipTLKMonitor)MonitorsQuaternary.getControl(domainGuid);
                    }

                    if (sipTLKMonitor != null)
                    {
                        // Runs on every SIP resolution, whether the monitor is new or cached, with
                        // a fixed "Default" argument and two empty strings.
                        sipTLKMonitor.StartSIPMonitor(deviceNumber, "Default", userName, string.Empty, string.Empty, contactGuid, deviceGuid);
                    }
                }
                else
                {
                    // The link types set the priority. Any MITEL_MICL link wins, then any TESYS
                    // link, and anything else goes to the CSTA monitors. For example, links of
                    // types TESYS and MITEL_MICL give MonitorsTertiary.
                    var pbxLinks = CContext.Controllers.Admin.GetPbxLinksByDomain(domainGuid);
                    if (pbxLinks != null && pbxLinks.Length >= 1) // protect null exception
                    {
                        if (pbxLinks.Any(p1 => p1.PbxType == TWS_Constants.EPbxType.EPBXTYPE_MITEL_MICL))
                        {
                            genericMonitor = MonitorsTertiary.getControl(domainGuid);
                        }
                        else if (pbxLinks.Any(p1 => p1.PbxType == TWS_Constants.EPbxType.EPBXTYPE_TESYS))
                        {
                            genericMonitor = MonitorsSecondary.getControl(domainGuid);
                        }
                        else
                        {
                            genericMonitor = CcstaMonitors.getControl(domainGuid);
                        }
                    }                    
                    else if(pbxLinks!=null)
                    {
                        genericMonitor = MonitorsSecondary.getControl(domainGuid);
                    }                    
                }
            }
            catch (Exception exc)
            {                
                // If StartSIPMonitor throws after the monitor was assigned, that monitor is still
                // returned after logging.
                CLogger.ErrorLog("Unable to get GenericMonitor", exc);
            }            
            return genericMonitor;
        }

        /// <summary>
        /// Stores in ActiveControl the monitor for the loaded Contact's domain, chosen by Protocol.
        /// The SIP protocol delegates to ResolveSipMonitor with the first device, passing the flag
        /// as forceSipMonitor. If a lookup throws, the assignment does not happen and ActiveControl
        /// keeps its previous value; the exception is only traced.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectMonitor(bool forceTlkMonitorIfItIsANotMonitoredDevice = false)
        {
            try
            {
                switch (Protocol)
                {
                    case TWS_Constants.EProtocol.CSTA:
                    case TWS_Constants.EProtocol.MITEL_AL_CONTROLLED_PROTOCOL:
                        ActiveControl = CcstaMonitors.getControl(Contact.DomainGuid);
                        break;
                    case TWS_Constants.EProtocol.TAPI:
                    case TWS_Constants.EProtocol.TS_IAL_PROTOCOL:
                        ActiveControl = MonitorsSecondary.getControl(Contact.DomainGuid);
                        break;
                    case TWS_Constants.EProtocol.NETSAPIENS_PROTOCOL:
                        ActiveControl = MonitorsTertiary.getControl(Contact.DomainGuid);
                        break;
                    case TWS_Constants.EProtocol.MITEL_ALPLUS_SIP_PROTOCOL:
                        ActiveControl = ResolveSipMonitor(Contact.DomainGuid, Contact.Guid,
                            Contact.UserInfos.Username,
                            Contact.Devices[0].Guid,
                            Contact.Devices[0].Number,
                            forceTlkMonitorIfItIsANotMonitoredDevice);
                        break;
                    default:
                        // Protocols without a case clear ActiveControl. getMyvmNumber then skips
                        // the device voicemail lookup.
                        ActiveControl = null;
                        break;
                }
            }
            catch (Exception exc)
            {
                ClTrace.WriteLine(" Exception catched {0}", exc.Message);
            }
        }

        /// <summary>
        /// Sets MakeCallMonitor for the current token's domain, or for the loaded Contact's domain
        /// when there is no token. TS_IAL and the SIP protocol both map to the CSTA monitors here,
        /// unlike in SelectMonitor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectActiveMonitor()
        {
            try
            {
                String domain = (currentToken == null) ? Contact.DomainGuid : currentToken.DomainGuid;
                EProtocol protocol = Protocol;
                switch (protocol)
                {
                    case EProtocol.CSTA:
                    case EProtocol.MITEL_AL_CONTROLLED_PROTOCOL:
                        // For CSTA and AL controlled, the stored PBX link decides. A link of type
                        // NETSAPIENS selects AstMonitors. An empty PbxLinkGuid or an unknown link
                        // selects the CSTA monitors.
                        bool isNetsapiens = false;
                        if (!string.IsNullOrEmpty(PbxLinkGuid))
                        {
                            var pbxlink = CContext.Database.Queryable<CPbxLink>().FirstOrDefault(p => p.Guid == this.PbxLinkGuid);
                            isNetsapiens = pbxlink != null ? pbxlink.PbxType == EPbxType.EPBXTYPE_NETSAPIENS : false;
                        }
                        if (isNetsapiens)
                        {
                            MakeCallMonitor = AstMonitors.getControl(domain);
                        }
                        else
                        {
                            MakeCallMonitor = CcstaMonitors.getControl(domain);
                        }
                        break;
                    case EProtocol.TS_IAL_PROTOCOL:
                        MakeCallMonitor = CcstaMonitors.getControl(domain);
                        break;
                    case EProtocol.NETSAPIENS_PROTOCOL:
                        MakeCallMonitor = MonitorsTertiary.getControl(domain);
                        break;
                    case EProtocol.MITEL_ALPLUS_SIP_PROTOCOL:
                        MakeCallMonitor = CcstaMonitors.getControl(domain);
                        break;
                    // TAPI has no case here, so it reaches this branch, and MakeCallMonitor keeps
                    // its previous value.
                    default:
                        ActiveControl = null;
                        break;
                }
            }
            catch (Exception exc)
            {
                ClTrace.WriteLine(" Exception catched {0}", exc.Message);
            }
        }
        /// <summary>
        /// Returns a monitor for an explicit domain without storing it. Only AL controlled maps to
        /// the CSTA monitors, so CSTA reaches the default and yields null. The SIP case still uses
        /// the loaded Contact's guid, user name and first device. Exceptions are swallowed, and the
        /// result is then null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IGenericMonitor getGenericMonitor(TWS_Constants.EProtocol protocol, string domainGuid)
        {
            IGenericMonitor genericMonitor = null;
            try
            {
                switch (protocol)
                {
                    case TWS_Constants.EProtocol.MITEL_AL_CONTROLLED_PROTOCOL:
                        genericMonitor = CcstaMonitors.getControl(domainGuid);
                        break;
                    case TWS_Constants.EProtocol.TAPI:
                    case TWS_Constants.EProtocol.TS_IAL_PROTOCOL:
                        genericMonitor = MonitorsSecondary.getControl(domainGuid);
                        break;
                    case TWS_Constants.EProtocol.NETSAPIENS_PROTOCOL:
                        genericMonitor = MonitorsTertiary.getControl(domainGuid);
                        break;
                    case TWS_Constants.EProtocol.MITEL_ALPLUS_SIP_PROTOCOL:
                        genericMonitor = ResolveSipMonitor(domainGuid, Contact.Guid, Contact.UserInfos.Username, Contact.Devices[0].Guid, Contact.Devices[0].Number, false);
                        break;
                    default:
                        genericMonitor = null;
                        break;
                }
            }
            catch
            {
            }
            return genericMonitor;
        }
        /// <summary>
        /// Matches the protocol text exactly and case-sensitively against the enum names; for
        /// example, "TS_IAL_PROTOCOL" gives MonitorsSecondary. Any other text, including the TAPI
        /// and SIP names, returns null and also clears the shared ActiveControl. Exceptions are
        /// swallowed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IGenericMonitor getGenericMonitorByString(string protocol, string domainGuid)
        {
            IGenericMonitor genericMonitor = null;
            try
            {
                if (TWS_Constants.EProtocol.MITEL_AL_CONTROLLED_PROTOCOL.ToString() == protocol)
                {
                    genericMonitor = CcstaMonitors.getControl(domainGuid);
                }
                else if (TWS_Constants.EProtocol.TS_IAL_PROTOCOL.ToString() == protocol)
                {
                    genericMonitor = MonitorsSecondary.getControl(domainGuid);
                }
                else if (TWS_Constants.EProtocol.NETSAPIENS_PROTOCOL.ToString() == protocol)
                {
                    genericMonitor = MonitorsTertiary.getControl(domainGuid);
                }
                else
                {
                    ActiveControl = null;
                }
            }
            catch
            {
            }
            return genericMonitor;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CGenericServerEvent ATest()
        {
            return new CGenericServerEvent();
        }

        /// <summary>
        /// Returns an empty string for every error code.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string TWS_GetErrorMsg(int error)
        {
            return string.Empty;
        }

        /// <summary>
        /// Treats the device as the caller's in any of these cases: the client connects from the
        /// loopback address, the remoting key is "localhost", the device equals defaultDevice, the
        /// first device number is "OneNumber", or the token is limited. Otherwise a FailureAudit
        /// event is written and false is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsMyDevice(string Device)
        {
            if (GetClientIpAddress() == "127.0.0.1")
            {
                return true;
            }
            if (RemotingConfigKey == "localhost")
            {
                return true;
            }
            if (Device == defaultDevice || (Contact != null && Contact.Devices[0].Number == "OneNumber") || IsTokenLimited)
            {
                return true;
            }

            ClTraceEvt.WriteEvt(" ===> IsMyDevice MYDEVNUM {0}  MYDEVTOKEN {1} DEVICE {2} ", System.Diagnostics.EventLogEntryType.FailureAudit, UserName, defaultDevice, Device );
            return false;
        }

        /// <summary>
        /// An invalid token returns false without writing the audit event.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool TWS_IsMyDevice(string tokenGuid, string Device)
        {
            var ret = InitContext(tokenGuid, true, false);
            if (!ret.Ok)
            {
                return false;
            }
            
            return IsMyDevice(Device);
        }

        /// <summary>
        /// Reads a per-user parameter. When the value is null, empty or whitespace, the user's
        /// voicemail number is returned instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetConfiguredNumber(string userGuid)
        {
            string o = SelleNia.CContext.Controllers.Parameters.GetValue("0", "", userGuid, (string)null);
            if (string.IsNullOrWhiteSpace(o)) return getMyvmNumber(userGuid);
            return o;
        }

        /// <summary>
        /// Combines a device-level and a user-level voicemail number, and MAL authorization decides
        /// which one wins. For example, with user "5000" and device "6000", an authorized user gets
        /// "5000" and any other user gets "6000". When the preferred value is empty, the other is
        /// used. The result is never null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string getMyvmNumber(string userGuid)
        {
            CContact userData;
            string number = string.Empty;
            string domainGuid = string.Empty;
            string deviceVmNumber = string.Empty;
            string userVmNumber = string.Empty;
            userData = CContext.Database.Queryable<CContact>().FirstOrDefault(i => i.Guid == userGuid);
            if (userData != null)
            {
                domainGuid = userData.DomainGuid;
            }
            // Authorization is checked for the userGuid argument. The device number, however,
            // comes from this instance's defaultDevice.
            bool isAppWebAutoAdmin = CContext.Controllers.Authorizations.IsUserAuthorizedToApplication(TWS_Constants.CTwsApplicationsGuids.MAL, userGuid);
            // Lazily selects ActiveControl when no earlier call has set it.
            if (ActiveControl == null)
            {
                SelectMonitor();
            }
            // The device voicemail number is read only when the active monitor is a TLK monitor;
            // otherwise deviceVmNumber stays empty.
            if ((ActiveControl != null) && (ActiveControl.MonitorType == TWS_Constants.EMonitorType.TLK_MONITOR))

                if (ActiveControl != null)
                {
                    deviceVmNumber = ActiveControl.GetDevicevmNumber(defaultDevice);/*My current device number*/
                }
            userVmNumber = CContext.Controllers.Parameters.GetValue("", "", userGuid, TWS_Constants.CTwsApplicationsGuids.Parse(TWS_Constants.CTwsApplicationsGuids.CAL));
            if (isAppWebAutoAdmin == true)
            {
                number = string.IsNullOrEmpty(userVmNumber) == false ? userVmNumber : deviceVmNumber;
            }
            else
            {
                number = string.IsNullOrEmpty(deviceVmNumber) == false ? deviceVmNumber : userVmNumber;
            }
            // Turns a null result into an empty string, so callers always get a string.
            if (string.IsNullOrEmpty(number) == true)
            {
                number = "";
            }
            return number;
        }

        /// <summary>
        /// Returns null when the token is invalid. Otherwise it returns a new contact filled by the
        /// resolver for the number, scoped to the caller's guid and domain.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CContact TWS_Resolve(string tokenGuid, string number)
        {
            var ret = InitContext(tokenGuid, false, false);
            if (!ret.Ok)
            {
                return null;
            }

            CContact ct = new CContact();
            CContext.Controllers.Contacts.Resolve(ref ct, number, Contact.Guid, Contact.DomainGuid);
            return ct;
        }

        /// <summary>
        /// The CGenericUser is passed as a CContact reference so the resolver can fill it. The
        /// public number is then set by normalizing the raw dialed number from PBX form to caller
        /// form. An invalid token returns null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CGenericUser TWS_ResolveForCall(string tokenGuid, string number)
        {
            CGenericUser genericUser = new CGenericUser();
            CContact ctResolved = genericUser;
            var ret = InitContext(tokenGuid, false, false);
            if (!ret.Ok)
            {
                return null;
            }
            CContext.Controllers.Contacts.Resolve(ref ctResolved, number, Contact.Guid, Contact.DomainGuid);
            if (ctResolved != null)
            {
                genericUser = ctResolved as CGenericUser;
                genericUser.m_publicUserNumber = CContext.Controllers.DialingPlan.NormalizeNumberFromPbxToCaller(Contact.DomainGuid, number);
            }
            return genericUser;
        }


        /// <summary>
        /// Returns a resolved contact only when every test passes: the supervised number is not
        /// empty, the token is valid, the caller has a share group parameter, the supervised number
        /// resolves to a contact with a guid, and that contact belongs to a group whose name
        /// matches the share group. Every other case returns null. The lock serializes this with
        /// any other lock taken on this instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CContact TWS_ResolveForSupervistion(string tokenGuid, string supervisedNumber, string searchNumber)
        {
            lock (this)
            {
                if (!string.IsNullOrEmpty(supervisedNumber))
                {
                    var ret = InitContext(tokenGuid, false, false);
                    if (!ret.Ok)
                    {
                        return null;
                    }
                    var shareGroup = CContext.Controllers.Parameters.GetValue<string>(TWS_Parameters.CTwsParameters.CXiPAS_ShareGroup, "", Contact.Guid, "");
                    if (!string.IsNullOrEmpty(shareGroup))
                    {
                        CContact shareContact = new CContact();
                        // Click to Join is being used
                        CContext.Controllers.Contacts.Resolve(ref shareContact, supervisedNumber, Contact.Guid, Contact.DomainGuid);
                        if (!string.IsNullOrEmpty(shareContact.Guid))
                        {
                            var groupGuids = CContext.Controllers.Admin.GetGroupsGuidsByUser(shareContact.Guid);
                            if (groupGuids != null && groupGuids.Length > 0)
                            {
                                // Group names are compared case-insensitively by upper-casing both
                                // sides; for example, "sales" matches "Sales".
                                var group = CContext.Database.Queryable<CGroup>().Where(p => p.Name.ToUpper() == shareGroup.ToUpper());
                                // The first Count() and the filtered Count each run the query
                                // again; the filtered count keeps only groups that hold the
                                // supervised contact.
                                if (group != null && group.Count() > 0 && group.Count(p => groupGuids.Contains(p.Guid)) > 0)
                                {
                                    // An agent is doing a click to join and his manager is allowed
                                    CContact ctResolved = new CContact();
                                    CContext.Controllers.Contacts.Resolve(ref ctResolved, searchNumber, Contact.Guid, Contact.DomainGuid);
                                    // When the search number maps to no person, the number itself
                                    // is stored as the last name so the result still has a display
                                    // value.
                                    if (String.IsNullOrEmpty(ctResolved.PersonGuid))
                                    {
                                        ctResolved.Lastname = searchNumber;
                                    }
                                    return ctResolved;
                                }
                            }
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Performs the same steps as TWS_Resolve. BeginResolve runs it asynchronously.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CContact Resolve(string tokenGuid, string number)
        {
            var ret = InitContext(tokenGuid, false, false);
            if (!ret.Ok)
            {
                return null;
            }

            CContact ct = new CContact();
            CContext.Controllers.Contacts.Resolve(ref ct, number, Contact.Guid, Contact.DomainGuid);
            return ct;
        }

        /// <summary>
        /// Runs Resolve on a delegate in the asynchronous Begin/End pattern. The caller's state and
        /// the delegate are wrapped in MyEventState, so EndResolve can recover the delegate from
        /// AsyncState.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IAsyncResult BeginResolve(string tokenGuid, string number, AsyncCallback callback, object asyncState)
        {
            ResolveProcedureAsyncStub resolveAsyncStub = new ResolveProcedureAsyncStub(Resolve);
            MyEventState myEventState = new MyEventState();
            myEventState.previousState = asyncState;
            myEventState.asyncResolveStub = resolveAsyncStub;
            return (resolveAsyncStub.BeginInvoke(tokenGuid, number, callback, myEventState));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CContact EndResolve(IAsyncResult result)
        {
            // The result must come from BeginResolve, because any other AsyncState fails this
            // cast.
            MyEventState eventState = (MyEventState)result.AsyncState;
            ResolveProcedureAsyncStub resolveAsyncStub = eventState.asyncResolveStub;
            return resolveAsyncStub.EndInvoke(result);
        }

        /// <summary>
        /// TWS_NormalizeNumber
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string TWS_NormalizeNumber(string tokenGuid, string szTo)
        {
            InitContext(tokenGuid, false, false);
            return NormalizeNumber(szTo);
        }

        /// <summary>
        /// NormalizeNumber
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string NormalizeNumber( string szTo)
        {
            string domain = string.Empty;
            string normalizedData = string.Empty;
            szTo = szTo.Trim();

            switch (szTo)
            {
                case "":
                case TWS_Nothing:
                    normalizedData = getMyvmNumber(Contact.Guid);
                    break;
                case "0":
                    normalizedData = GetConfiguredNumber(Contact.Guid);
                    break;
                case "1":
                    normalizedData = CContext.Controllers.User.GetActualOutNumber(Contact.Guid);
                    domain = (Contact != null) ? Contact.DomainGuid : PendingUserGuid;
                    // The outgoing number goes through the same caller-to-PBX conversion as
                    // ordinary numbers in the default branch.
                    normalizedData = CContext.Controllers.DialingPlan.NormalizeNumberFromCallerToPbx(domain, normalizedData);
                    break;
                default:
                    {
                        domain = (Contact != null) ? Contact.DomainGuid : PendingUserGuid;
                        normalizedData = CContext.Controllers.DialingPlan.NormalizeNumberFromCallerToPbx(domain, szTo);
                    }
                    break;
            }
            return normalizedData;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string TWS_NormalizeSMSNumber(string tokenGuid, string szTo)
        {
            InitContext(tokenGuid, false, false);
            // SMS normalization uses the domain of the contact loaded by InitContext.
            return NormalizeSMSNumber(Contact.DomainGuid, szTo);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string NormalizeSMSNumber(string guidDomain, string szTo)
        {
            return CContext.Controllers.DialingPlan.NormlizeNumberForSms(guidDomain, szTo);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string TWS_ResolveNumber(string tokenGuid, string szTo)
        {
            // Loads the token's context, then delegates to the overload that takes only the
            // number.
            InitContext(tokenGuid, false, false);
            return TWS_ResolveNumber(szTo);

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string TWS_ResolveNumberByUserGuid(string tokenGuid, string userGuid, string szTo)
        {
            // The magic token skips token validation. Any other token must pass InitContext, or an
            // empty string is returned.
            if (tokenGuid != CContext.Controllers.Tokens.MAGIC_TOKEN && !InitContext(tokenGuid, false, false).Ok)
            {
                return string.Empty;
            }
            // InitContextByUserGuid is called with the given user before resolving, so the
            // resolution runs in that user's context.
            InitContextByUserGuid(userGuid);
            return TWS_ResolveNumber(szTo);
        }

        /// <summary>
        /// An input that is empty after trimming goes straight to the voicemail number; for
        /// example, "   " becomes "". Any other input goes through NormalizeNumber, which applies
        /// its own special cases.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string TWS_ResolveNumber(string  szTo)
        {
            string toreturn = string.Empty;
            szTo = szTo.Trim();
            if (szTo == "")
            {
                toreturn = getMyvmNumber(Contact.Guid);
            }
            else
            {
                toreturn = NormalizeNumber(szTo);
            }
            return toreturn;
        }

        /// <summary>
        /// Each syslog and PDU trace entry point overwrites the shared ActiveControl with the
        /// monitor for the protocol text. Unknown protocol text leaves ActiveControl null and does
        /// nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TWS_StartSysLog(string domainGuid, string protocol, string Ip)
        {
            ActiveControl = getGenericMonitorByString(protocol, domainGuid);
            if (ActiveControl != null)
            {
                ActiveControl.StartSysLog(Ip);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TWS_StopSysLog(string domainGuid, string protocol)
        {
            ActiveControl = getGenericMonitorByString(protocol, domainGuid);
            if (ActiveControl != null)
            {
                ActiveControl.StopSysLog();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TWS_StartPduTrace(string domainGuid, string protocol, string device)
        {
            ActiveControl = getGenericMonitorByString(protocol, domainGuid);
            if (ActiveControl != null)
            {
                ActiveControl.TWS_StartPduTrace(device);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TWS_StopPduTrace(string domainGuid, string protocol)
        {
            ActiveControl = getGenericMonitorByString(protocol, domainGuid);
            if (ActiveControl != null)
            {
                ActiveControl.TWS_StopPduTrace();
            }
        }


        /// <summary>
        /// The raw trace methods perform no selection. They act on whatever monitor an earlier call
        /// left in ActiveControl, and do nothing when it is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TWS_StartRawPduTrace()
        {
            if (ActiveControl != null)
            {
                ActiveControl.TWS_StartRawPduTrace();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TWS_StopRawPduTrace()
        {
            if (ActiveControl != null)
            {
                ActiveControl.TWS_StopRawPduTrace();
            }
        }
        /// <summary>
        /// Returns null for every token.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string TWS_WaitForGenericEvent(string tokenGuid)
        {
            return null;
        }
    }
}
