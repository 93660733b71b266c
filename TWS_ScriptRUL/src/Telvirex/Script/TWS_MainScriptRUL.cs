/*
 * Handles one incoming call for a rule-driven forwarding script. StartScript parses the call's
 * parameters, checks that the called user is authorized for the service and is a known contact,
 * loads that user's settings, and then searches forwarding rules in a loop, excluding any rule
 * whose condition turns out false. A matching rule either diverts the call directly, or sends it
 * through a media channel that plays an announcement and then transfers it onward or to voice
 * mail. Per-call state is kept in instance fields shared by all helpers: the contact, the channel
 * session and device number, the hold-transfer flag and the diverting number. ScriptGetParameters
 * must fill those fields before anything else reads them. Helpers return integer codes where a
 * negative value means failure, and a static per-domain cache of media device numbers is shared by
 * all instances under a lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Threading;
using System.IO;
using System.Threading.Tasks;

using Telvirex.TWS.GenericClass;
using TWS_Logger;
using Prironor.Trace;
using TWS_Constants;
using SelleNia;
using TWS_Database;


namespace Telvirex.Script
{
    #region TWS_MainScriptRUL
    /// <summary>
    /// Derives from MarshalByRefObject, so a caller in another application domain reaches this
    /// instance through a proxy instead of a copy. All per-call data sits in instance fields, so
    /// two calls running on one instance at the same time would overwrite each other's values.
    /// </summary>
    public class TWS_MainScriptRUL : MarshalByRefObject
    {
        #region Attributs

        /// <summary>
        /// Set once in the constructor from the lookup table and only returned by getVersion.
        /// </summary>
        string _version;

        /// <summary>
        /// Device number whose incoming call is being handled. It is also the device polled for
        /// call-control objects and the device diverted from, and it must be one of _contact's
        /// devices or the divert and query helpers refuse to act.
        /// </summary>
        public string _device;
        /// <summary>
        /// Call-control object id. IsCurrentConnectedCco compares candidate objects against it to
        /// find the ringing call among the device's objects.
        /// </summary>
        public string _id;
        /// <summary>
        /// Textual state of the call-control object. It is only traced here.
        /// </summary>
        public string _state;

        /// <summary>
        /// Connection direction as text. It is filled from the parameters or the connection and is
        /// only traced.
        /// </summary>
        public string _cnDir;
        /// <summary>
        /// Connection id of this call. DivertCall receives it, and the availability wait matches
        /// connections against it to decide whether the same call is still ringing.
        /// </summary>
        public string _cnId;

        /// <summary>
        /// Read from the parameter string and only traced.
        /// </summary>
        public string _callLogId;

        /// <summary>
        /// Parsed from the parameter string. The call-control overload then uses it as the index
        /// into m_Connections, which is why StartScript parses the string before reading the
        /// object.
        /// </summary>
        int _connectionIndex;

        /// <summary>
        /// Calling number. It is passed to rule searches, checked against media devices, compared
        /// with a connection's public user number while waiting, and appears in every trace prefix.
        /// </summary>
        public string _callerNber;
        /// <summary>
        /// Guid of the calling party as given in the parameters. It is only stored.
        /// </summary>
        public string _callerNberGuid;
        /// <summary>
        /// Number of the last redirecting party, if any. It is passed to the rule search and to the
        /// circular-forward check as a second calling number.
        /// </summary>
        public string _contactNberWhoDivert;
        /// <summary>
        /// Guid of the redirecting party from the parameters. It is only stored.
        /// </summary>
        public string _contactNberWhoDivertGuid;

        /// <summary>
        /// Guid of the called user. It keys the parameter reads, the token lookup, the rule search,
        /// the authorization match and the contact lookup, so an empty value makes most of these
        /// lookups find nothing.
        /// </summary>
        public string _userGuid;
        /// <summary>
        /// Cached token. GetToken fills it once and reuses it for every toolkit call.
        /// </summary>
        string _token;
        /// <summary>
        /// Parsed from the parameters. The announcement is skipped only when this flag and the
        /// per-user permission read by IsAnnouncementBypassAllowed are both true.
        /// </summary>
        bool _bypassAnnouncementRequested;

        /// <summary>
        /// Contact record of the called user, loaded in StartScript. DivertCall, DivertCallQueued
        /// and QueryDeviceCCos iterate its Devices, and NormalizeInternalNumber reads its
        /// DomainGuid, so these helpers need it set.
        /// </summary>
        CContact _contact;

        /// <summary>
        /// Whether the caller is external or local, decided once per call. It is reused in the
        /// circular-forward rule searches so that other contacts' rules are judged for the same
        /// caller type.
        /// </summary>
        ENumMapNumberType _numberType;
        /// <summary>
        /// Service guid used to scope every per-user parameter read.
        /// </summary>
        string _applicationGuid;

        /// <summary>
        /// Domain of the call. It selects the media and toolkit service instances and is the key of
        /// the shared media-device cache.
        /// </summary>
        string _domainGuid;
        /// <summary>
        /// Refreshed on each rule-search pass. DectectCircularForward reuses it so that the other
        /// contacts' rules are evaluated at the same moment as the user's own rule.
        /// </summary>
        DateTime _ruleSearchDate;

        /// <summary>
        /// Session id of the media channel taken in PlayAnnouncementAndForward.
        /// ReturnToDefaultNumber and the exception paths of ForwardCall release this session rather
        /// than any id passed in.
        /// </summary>
        string _channelSessionId;
        /// <summary>
        /// Number to divert the call to in order to reach the media channel. ConsultAndTransfer and
        /// ConsultAndTransferEstablished run their post-consultation checks only when this is
        /// non-empty.
        /// </summary>
        string _channelDeviceNumber;

        /// <summary>
        /// When true, ConsultAndTransfer expects the original leg to be in the Held state rather
        /// than the Connected state, and waits for the consulted leg to leave Connected before
        /// transferring.
        /// </summary>
        bool _holdTransfer;
        /// <summary>
        /// Fallback return number. The constructor sets it from the lookup table and StartScript
        /// may override it from the user's parameters; ReturnToDefaultNumber normalizes it before
        /// use.
        /// </summary>
        string _defaultReturnNumber;
        /// <summary>
        /// Number of transfer attempts made by ReturnToDefaultNumber. A value of zero makes that
        /// method return -1 without trying.
        /// </summary>
        int _returnAttempts;
        /// <summary>
        /// Maximum number of forward hops followed by DectectCircularForward. A value of zero
        /// disables the check.
        /// </summary>
        int _circularForwardDepth;
        /// <summary>
        /// Holds seconds from the constructor, but StartScript multiplies the per-user value by
        /// 1000, so from then on it is in milliseconds. With the default, 15 becomes 15000.
        /// </summary>
        int _availabilityDelay;
        /// <summary>
        /// Prefix placed before the contact's first device number to reach voice mail when no
        /// mail-service contact exists. If it is empty and no mail contact exists either, the
        /// announcement path returns -251.
        /// </summary>
        string _voiceMailPrefix;
        EVoiceMailType _voiceMailType;

        /// <summary>
        /// Signalling protocol of the contact's first device, loaded by LoadDeviceProtocols for
        /// SetMessageLight.
        /// </summary>
        EProtocol _protocol;
        /// <summary>
        /// Media protocol of the contact's first device. Together with _protocol, it decides
        /// whether SetMessageLight calls the toolkit.
        /// </summary>
        EMediaProtocol _mediaProtocol;

        /// <summary>
        /// CleanupFiles does not start deleting until this becomes true.
        /// </summary>
        bool _filesReady;

        /// <summary>
        /// Temporary file path removed by CleanupFiles unless it equals _keptFile.
        /// </summary>
        string _tempFile1;
        string _tempFile2;
        string _tempFile3;
        /// <summary>
        /// Path that CleanupFiles must leave in place even when it matches one of the temporary
        /// file fields.
        /// </summary>
        string _keptFile;

        /// <summary>
        /// Static, so it is shared by every instance. It maps a domain guid to that domain's media
        /// device numbers. An empty list means the domain has not been loaded yet, and all access
        /// goes through a lock on the dictionary itself.
        /// </summary>
        static Dictionary<string, List<string>> _mediaDevicesByDomain;

        /// <summary>
        /// Defaults to true. IsAnnouncementBypassAllowed refreshes it from the user's parameters,
        /// passing the current value in as the default.
        /// </summary>
        bool _allowAnnouncementBypass;

        #endregion

        /// <summary>
        /// Reads the per-user, per-service setting, using the last known value as the fallback,
        /// then stores and returns it. StartScript calls it only when the rule has a media file,
        /// because the &amp;&amp; before it short-circuits otherwise.
        /// </summary>
        bool IsAnnouncementBypassAllowed()
        {
            _allowAnnouncementBypass = CContext.Controllers.Parameters.GetValue<bool>(LookupTable.r2yLwAAIYP(0), _allowAnnouncementBypass, _userGuid, _applicationGuid);
            return _allowAnnouncementBypass;
        }

        /// <summary>
        /// Sets the defaults that StartScript passes as fallbacks to the parameter reads. Any
        /// setting the user has not stored keeps these values.
        /// </summary>
        public TWS_MainScriptRUL()
        {
            _version = LookupTable.r2yLwAAIYP(34);
            _defaultReturnNumber = LookupTable.r2yLwAAIYP(48);
            _returnAttempts = 2;
            _circularForwardDepth = 2;
            _availabilityDelay = 15;
            _voiceMailPrefix = LookupTable.r2yLwAAIYP(54);
            _allowAnnouncementBypass = true;
            // Creates the shared cache on first construction. Later instances reuse the same
            // dictionary, so its contents outlive any single call.
            if (_mediaDevicesByDomain == null)
            {
                _mediaDevicesByDomain = new Dictionary<string, List<string>>();
            }
        }

        /// <summary>
        /// Copies the call's identifiers from the connection at connIndex of the call-control
        /// object. An index outside m_Connections throws, which StartScript's outer catch turns
        /// into a trace and the end of the script.
        /// </summary>
        public void ScriptGetParameters(int connIndex, CGenericCCo cco)
        {
            #region ScriptGetParameters
            _id = cco.m_ccoId;
            _state = cco.m_ccoState.ToString();
            _device = cco.m_Connections[connIndex].m_deviceNumber;
            _cnDir = cco.m_Connections[connIndex].m_connectionDirection.ToString();
            _cnId = cco.m_Connections[connIndex].m_connectionId;

            // The caller number is taken from the first user's display value only when the
            // connection has users. Otherwise the value parsed from the string stays.
            if (cco.m_Connections[connIndex].m_Users != null
                && cco.m_Connections[connIndex].m_Users.Length > 0)
            {
                _callerNber = cco.m_Connections[connIndex].m_Users[0].m_UserDisplay;
            }

            // The diverting number is overwritten only when the connection reports a last
            // redirected user. Otherwise the value from the parameter string is kept.
            if (cco.m_Connections[connIndex].m_Users != null
               && cco.m_Connections[connIndex].genericLastRedirectedUser != null)
            {
                _contactNberWhoDivert = cco.m_Connections[connIndex].genericLastRedirectedUser.m_UserDisplay;
            }


            // User and domain guids from the connection overwrite any values parsed from the
            // string, because StartScript runs this overload second.
            _userGuid = cco.m_Connections[connIndex].m_userGuid;
            _domainGuid = cco.m_Connections[connIndex].m_domainGuid;

            // Traces the fields read from the connection, each with its own lookup-table format
            // string.
            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(64), _id);
            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(86), _device);
            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(116), _state);
            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(144), _cnDir);
            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(172), _callerNber);
            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(198), _contactNberWhoDivert);
            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(226), _userGuid);
            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(260), _domainGuid);
            #endregion
        }

        /// <summary>
        /// Fills the call fields from a delimited parameter string. The string is split on the
        /// delimiter characters, and each part is tested against a fixed series of key markers; the
        /// first marker found anywhere in the part decides which field receives the value. A null
        /// string throws, and an empty string yields one empty part that matches nothing, so the
        /// fields keep their previous values.
        /// </summary>
        public void ScriptGetParameters(string parameters)
        {
            #region ScriptGetParameters
            string part;
            string[] pair;

            // Split on a char array breaks the string at any one of the characters, not at the
            // whole string, so each character from the lookup entry acts as a separator of its
            // own.
            string[] parts = parameters.Split(LookupTable.r2yLwAAIYP(298).ToCharArray());

            ClTrace.WriteLine(string.Empty);
            for (int i = 0; i < parts.Length; i++)
            {
                part = parts[i];

                // The test is substring containment, not equality, and the branches are tried in
                // order. If one marker text occurs inside another part's key, the earlier branch
                // wins, so reordering the branches can change which field is filled.
                if (part.IndexOf(LookupTable.r2yLwAAIYP(304)) >= 0)
                {
                    // Only the text after the first separator and before the next one is kept. A
                    // part that contains the marker but no separator has no element 1 and throws
                    // IndexOutOfRangeException.
                    pair = part.Split(LookupTable.r2yLwAAIYP(326).ToCharArray());
                    _callLogId = pair[1];
                }
                else if (part.IndexOf(LookupTable.r2yLwAAIYP(332)) >= 0)
                {
                    pair = part.Split(LookupTable.r2yLwAAIYP(326).ToCharArray());
                    _cnId = pair[1];
                }
                else if (part.IndexOf(LookupTable.r2yLwAAIYP(344)) >= 0)
                {
                    pair = part.Split(LookupTable.r2yLwAAIYP(326).ToCharArray());
                    _device = pair[1];
                }
                else if (part.IndexOf(LookupTable.r2yLwAAIYP(360)) >= 0)
                {
                    pair = part.Split(LookupTable.r2yLwAAIYP(326).ToCharArray());
                    _state = pair[1];
                }
                else if (part.IndexOf(LookupTable.r2yLwAAIYP(374)) >= 0)
                {
                    pair = part.Split(LookupTable.r2yLwAAIYP(326).ToCharArray());
                    _id = pair[1];
                }
                else if (part.IndexOf(LookupTable.r2yLwAAIYP(382)) >= 0)
                {
                    pair = part.Split(LookupTable.r2yLwAAIYP(326).ToCharArray());
                    _cnDir = pair[1];
                }
                else if (part.IndexOf(LookupTable.r2yLwAAIYP(396)) >= 0)
                {
                    pair = part.Split(LookupTable.r2yLwAAIYP(326).ToCharArray());
                    _callerNberGuid = pair[1];
                }
                else if (part.IndexOf(LookupTable.r2yLwAAIYP(418)) >= 0)
                {
                    pair = part.Split(LookupTable.r2yLwAAIYP(326).ToCharArray());
                    _callerNber = pair[1];
                }
                else if (part.IndexOf(LookupTable.r2yLwAAIYP(432)) >= 0)
                {
                    pair = part.Split(LookupTable.r2yLwAAIYP(326).ToCharArray());
                    _contactNberWhoDivertGuid = pair[1];
                }
                else if (part.IndexOf(LookupTable.r2yLwAAIYP(454)) >= 0)
                {
                    pair = part.Split(LookupTable.r2yLwAAIYP(326).ToCharArray());
                    _contactNberWhoDivert = pair[1];
                }
                else if (part.IndexOf(LookupTable.r2yLwAAIYP(468)) >= 0)
                {
                    pair = part.Split(LookupTable.r2yLwAAIYP(326).ToCharArray());
                    _userGuid = pair[1];
                }
                else if (part.IndexOf(LookupTable.r2yLwAAIYP(488)) >= 0)
                {
                    pair = part.Split(LookupTable.r2yLwAAIYP(326).ToCharArray());
                    _domainGuid = pair[1];
                }
                else if (part.IndexOf(LookupTable.r2yLwAAIYP(512)) >= 0)
                {
                    pair = part.Split(LookupTable.r2yLwAAIYP(326).ToCharArray());
                    // Convert.ToInt32 throws FormatException on non-numeric text. That ends the
                    // parse, and the exception propagates to StartScript's catch.
                    _connectionIndex = Convert.ToInt32(pair[1]);
                }
                else if (part.IndexOf(LookupTable.r2yLwAAIYP(534)) >= 0)
                {
                    pair = part.Split(LookupTable.r2yLwAAIYP(326).ToCharArray());
                    // Convert.ToBoolean accepts only "True" or "False", ignoring case, and throws
                    // FormatException for anything else, including "1" or "yes".
                    _bypassAnnouncementRequested = Convert.ToBoolean(pair[1]);
                }
            }

            // Traces every parsed field after the loop, so one trace shows the final values after
            // all parts have been applied.
            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(64), _id);
            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(552), _cnId);
            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(578), _callLogId);
            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(86), _device);
            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(116), _state);
            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(144), _cnDir);
            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(172), _callerNber);
            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(198), _contactNberWhoDivert);
            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(226), _userGuid);
            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(260), _domainGuid);
            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(614), _connectionIndex);
            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(648), _bypassAnnouncementRequested);
            #endregion
        }

        /// <summary>
        /// Returns the version string set in the constructor.
        /// </summary>
        public String getVersion()
        {
            #region getVersion
            return _version;
            #endregion
        }

        /// <summary>
        /// Only writes an empty trace line. The event object is ignored.
        /// </summary>
        public void onMediaDeviceEvent(object objEvent)
        {
            #region onMediaDeviceEvent
            ClTrace.WriteLine(string.Empty);
            #endregion
        }

        /// <summary>
        /// Lazily fetches the user's token and caches it. A lookup is attempted only while no token
        /// is cached and a user guid is known. Any exception is traced and the current value,
        /// possibly null, is returned, and the toolkit calls receive that value as is.
        /// </summary>
        private string GetToken()
        {
            #region GetToken
            try
            {
                if (string.IsNullOrWhiteSpace(_token) && !string.IsNullOrWhiteSpace(_userGuid))
                {
                    _token = CContext.Controllers.Tokens.GetTokenByUser(_userGuid).Guid;
                }
            }
            catch (Exception ex)
            {
                ClTrace.WriteLine(LookupTable.r2yLwAAIYP(680), ex.Message);
            }
            return _token;
            #endregion
        }

        /// <summary>
        /// Reports whether number is a known media device of the call's domain. On the first call
        /// for a domain the cache bucket is empty, so a load is started and the method returns
        /// false even if the number is a media device; later calls see the loaded list. Every
        /// exception is logged and also yields false.
        /// </summary>
        bool IsMediaDevice(string domainGuid, string number)
        {
            bool found = false;
            bool mustLoad = false;
            try
            {
                // Constructing a Guid only validates the argument. Null throws
                // ArgumentNullException and malformed text throws FormatException, and both are
                // caught below and give false. The cache lookups that follow are keyed by the
                // _domainGuid field.
                new Guid(domainGuid);

                if (_mediaDevicesByDomain == null)
                {
                    _mediaDevicesByDomain = new Dictionary<string, List<string>>();
                }
                // Creating the bucket and reading it happen under the same lock that
                // LoadMediaDevices takes for AddRange, so a reader never sees a list in the middle
                // of being filled.
                lock (_mediaDevicesByDomain)
                {
                    if (!_mediaDevicesByDomain.ContainsKey(_domainGuid))
                    {
                        _mediaDevicesByDomain.Add(_domainGuid, new List<string>());
                    }
                    // A null or empty bucket is treated as "not loaded". A domain with no media
                    // devices therefore starts a new load on every call.
                    if (_mediaDevicesByDomain[_domainGuid] == null || _mediaDevicesByDomain[_domainGuid].Count == 0)
                    {
                        mustLoad = true;
                    }
                    else
                    {
                        found = _mediaDevicesByDomain[_domainGuid].Contains(number);
                    }
                }
                if (mustLoad)
                {
                    // The domain guid is passed as the task's state object. Wait(500) blocks for
                    // at most half a second and does not affect the result; the task may keep
                    // running and fill the cache for later calls.
                    Task loadTask = new Task(LoadMediaDevices, _domainGuid);
                    loadTask.Start();
                    loadTask.Wait(500);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            return found;
        }

        /// <summary>
        /// Entry point for one call. It parses the parameters, checks authorization, loads
        /// settings, and ends early for media-device callers. It then loops: find the best rule not
        /// yet excluded, check for a forward cycle, evaluate the rule's forward type, and divert
        /// directly or through an announcement. The loop repeats only when a rule was judged not to
        /// apply. Every exception is traced and written to the event log, and the method never
        /// throws.
        /// </summary>
        public void StartScript(string parameters, object obj)
        {
            #region StartScript
            #region Attributs

            CGenericCCo cco = null;
            bool forwarded = false;
            bool? ruleApplies = null;

            bool isCircular = false;
            long scriptStartTicks;
            long ruleFoundTicks;
            string authorizedUser = string.Empty;
            CRule rule = null;
            CGenericCCo[] deviceCcos;
            List<string> authorizedUsers = null;
            List<string> excludedRules = new List<string>();

            #endregion
            ClTrace.WriteLine(string.Empty);

            // Any object other than a call-control object is ignored, and the script relies on the
            // parameter string alone.
            if (obj is CGenericCCo)
            {
                cco = (CGenericCCo)obj;
            }

            try
            {
                // The string is parsed in both branches. With a call-control object, the
                // connection at the parsed _connectionIndex is then read and overrides the shared
                // fields, so this order must be kept.
                if (cco == null)
                {
                    ScriptGetParameters(parameters);
                }
                else
                {
                    ScriptGetParameters(parameters);
                    ScriptGetParameters(_connectionIndex, cco);
                }

                #region **** Récupération de la date de début du script

                // The last delimited part must hold the script start time in ticks. Non-numeric
                // text throws and ends the script through the outer catch. The value is only used
                // to trace how long the rule lookup took.
                string[] parts = parameters.Split(LookupTable.r2yLwAAIYP(298).ToCharArray());
                scriptStartTicks = Convert.ToInt64(parts[parts.Length - 1]);

                #endregion

                _applicationGuid = CTwsApplicationsGuids.Parse(CTwsApplicationsGuids.RUL);
                // When the service returns no list, authorizedUsers stays null and authorizedUser
                // stays empty, so the contact is never loaded and the script stops at the check
                // below.
                string[] authorizedGuids = CContext.Controllers.Authorizations.GetAuthorizedUsersGuidsBySomething(CTwsApplicationsGuids.RUL, EGuidType.Service);
                if (authorizedGuids != null)
                {
                    authorizedUsers = new List<string>(authorizedGuids);
                }

                if (authorizedUsers != null && authorizedUsers.Count > 0)
                {
                    // List.Find returns null when the user is not in the list. The check below
                    // treats null and empty the same way.
                    authorizedUser = authorizedUsers.Find(IsCurrentUser);
                }

                #region **** Contrôle que l'appelant est un contact telvirex autorisé
                // The contact is looked up only for an authorized user. The first contact whose
                // guid equals _userGuid is taken.
                if (authorizedUser != null && authorizedUser != string.Empty)
                {
                    _contact = CContext.Database.Queryable<CContact>().FirstOrDefault(contact => contact.Guid == _userGuid);
                }

                // Without a contact, none of the device-bound helpers can work, so the script
                // traces the device and caller and returns without forwarding.
                if (_contact == null)
                {
                    ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(744));
                    return;
                }
                #endregion

                #region **** Récupération des paramètres RUL directement dans la BDD

                // Each read falls back to the current field value, so an unset parameter keeps the
                // constructor default. The time spent on all six reads is traced in seconds.
                DateTime readStart = DateTime.Now;
                _holdTransfer = CContext.Controllers.Parameters.GetValue<bool>(LookupTable.r2yLwAAIYP(836), _holdTransfer, _userGuid, _applicationGuid);
                _defaultReturnNumber = CContext.Controllers.Parameters.GetValue(LookupTable.r2yLwAAIYP(880), _defaultReturnNumber, _userGuid, _applicationGuid);
                _returnAttempts = CContext.Controllers.Parameters.GetValue<int>(LookupTable.r2yLwAAIYP(914), _returnAttempts, _userGuid, _applicationGuid);
                _circularForwardDepth = CContext.Controllers.Parameters.GetValue<int>(LookupTable.r2yLwAAIYP(966), _circularForwardDepth, _userGuid, _applicationGuid);
                // The stored value is in seconds and becomes milliseconds here; for example, 20
                // becomes 20000. The availability wait below is sliced on that basis.
                _availabilityDelay = CContext.Controllers.Parameters.GetValue<int>(LookupTable.r2yLwAAIYP(996), _availabilityDelay, _userGuid, _applicationGuid) * 1000;
                _voiceMailPrefix = CContext.Controllers.Parameters.GetValue(LookupTable.r2yLwAAIYP(1030), _voiceMailPrefix, _userGuid, _applicationGuid);
                TimeSpan readDuration = DateTime.Now - readStart;
                ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(1074) + readDuration.TotalSeconds + LookupTable.r2yLwAAIYP(1126));

                #endregion

                #region **** Récupération du type de numéro

                // The dialing plan decides the caller type once. That type is passed to every rule
                // search, including the ones in the circular-forward check.
                if (CContext.Controllers.DialingPlan.IsNumberExternal(_domainGuid, _callerNber))
                {
                    _numberType = ENumMapNumberType.NumMapNum_MM;
                }
                else
                {
                    _numberType = ENumMapNumberType.NumMapNum_Local;
                }

                #region **** Recherche d'un transfert de T30__T33_Mailbox__BOH
                // Only local callers are checked. When the caller is one of the domain's media
                // devices, the script returns without searching any rule.
                if (_numberType == ENumMapNumberType.NumMapNum_Local)
                {
                    try
                    {
                        if (IsMediaDevice(_domainGuid, _callerNber))
                        {
                            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(1134));
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        ClTraceEvt.WriteEvt(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(1236), EventLogEntryType.Error, ex.Message, ex.Source, ex.StackTrace, _device);
                        ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(1388), ex.Message, ex.Source, ex.StackTrace, _device);
                    }
                }
                #endregion

                #endregion

                #region **** Récupération du renvoi dans la BDD
                // Each pass searches one rule. The loop repeats only when ruleApplies was set to
                // false, and only the busy-type branch sets it that way, also adding the rule to
                // excludedRules so the next search skips it. For every other forward type, or when
                // no rule is found, ruleApplies stays null and the loop runs once.
                do
                {
                    ruleApplies = null;
                    // The search time is refreshed each pass and kept in a field, so the
                    // circular-forward check evaluates other contacts' rules at the same moment.
                    _ruleSearchDate = DateTime.Now;

                    rule = null;
                    // Excluded rule guids are passed as an array. A null result leaves rule null,
                    // and this pass then ends in the "no rule" trace.
                    CResult<CRule> ruleResult = CContext.Controllers.Rules.FindTheRuleForRULScript(_userGuid, _ruleSearchDate, _callerNber, _contactNberWhoDivert, _numberType, excludedRules.ToArray());

                    if (ruleResult != null)
                    {
                        rule = ruleResult.Result;
                    }

                    // Tick differences are in 100-nanosecond units, so a difference of 5,000,000
                    // ticks traces as 500 ms. This is meaningful only if the start ticks came from
                    // DateTime ticks.
                    ruleFoundTicks = DateTime.Now.Ticks;
                    ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(1538), new TimeSpan(ruleFoundTicks - scriptStartTicks).TotalMilliseconds);

                    if (rule != null)
                    {
                        ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(1578), rule.Name, _callerNber, rule.ForwardNumber);
                    }

                    #region **** Si appel interne, controle que le téléphonne appelant n'appelle pas le téléphone d'origine. Si oui, il n'y a pas de renvoi
                    if (rule != null)
                    {
                        ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(1698), _device, _callerNber, _contactNberWhoDivert, _circularForwardDepth);

                        DateTime circularStart = DateTime.Now;
                        // When following the rule chain leads back to this device, no forward is
                        // done at all. The return below skips the closing traces at the end of the
                        // method, which is why that branch writes its own.
                        isCircular = DectectCircularForward(_device, _callerNber, _contactNberWhoDivert);
                        TimeSpan circularDuration = DateTime.Now - circularStart;
                        ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(1882) + circularDuration.TotalSeconds + LookupTable.r2yLwAAIYP(1126));

                        ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(1956), _device, isCircular);
                        if (isCircular)
                        {
                            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(2072), _device);

                            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(2196));

                            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(2298));
                            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(2196));

                            return;
                        }
                        else
                        {
                            string forwardTypeTrace = LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(2400);
                            object[] forwardTypeArgs = new object[] { _device, rule.ForwardType.ToString() };
                            ClTrace.WriteLine(forwardTypeTrace, forwardTypeArgs);

                            // Forward types fall into three groups: forward at once, wait and poll
                            // the device, or forward only when the user is already busy on another
                            // call.
                            switch (rule.ForwardType)
                            {
                                #region Renvoi systématique,   Renvoi sur indisponibilité,    Renvoi sur absence prolongée
                                // Unconditional group. The rule applies without looking at the
                                // device, so forwarded is set and the divert below runs on this
                                // pass.
                                case EForwardType.Immediate_BOH:
                                case EForwardType.Unavailable:
                                case EForwardType.Long_Absence:
                                {
                                    forwarded = true;
                                }
                                break;
                                #endregion

                                #region Renvoi selon disponibilité,     Renvoi  occupé,                      Renvoi hors ligne
                                // Wait group. The delay is cut into 3000 ms slices, and after each
                                // slice the device's calls are polled. The call is forwarded only
                                // if it is still ringing on this connection when the full delay
                                // has elapsed. If the device goes idle, the connection leaves the
                                // listed ringing states, or the device returns no calls, waiting
                                // stops and nothing is forwarded.
                                case EForwardType.Available:
                                case EForwardType.Busy_BAH:
                                case EForwardType.Off_Line:
                                {
                                    #region Renvoi selon disponibilité,   Renvoi occupé,                     Renvoi hors ligne
                                    bool stopWaiting = false;
                                    int[] waitSteps;

                                    // Integer division counts whole slices, and a remainder adds
                                    // one more. For example, 10000 ms gives 3 + 1 = 4 slices,
                                    // while 15000 ms gives exactly 5. A delay of 0 gives no
                                    // slices, so the poll loop never runs and the call is not
                                    // forwarded.
                                    int stepCount = _availabilityDelay / 3000;
                                    ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(2486),      _availabilityDelay);
                                    //Si reste pas null
                                    if (_availabilityDelay % 3000 != 0)
                                    {
                                        stepCount++;
                                    }
                                    waitSteps = new int[stepCount];
                                    #region Création du tableau
                                    if (stepCount > 0)
                                    {
                                        // Every slice except the last is a full 3000 ms. The last
                                        // slice is filled below, because it may be shorter.
                                        for (int i = 0; i < stepCount - 1; i++)
                                        {
                                            waitSteps[i] = 3000;
                                        }
                                        // The last slice carries the remainder when there is one;
                                        // otherwise it is a full slice. For 10000 ms the slices
                                        // are 3000, 3000, 3000 and 1000, and for 15000 ms they are
                                        // five slices of 3000.
                                        if (_availabilityDelay % 3000 != 0)
                                        {
                                            waitSteps[stepCount - 1] = _availabilityDelay % 3000;
                                        }
                                        else if (_availabilityDelay != 0)
                                        {
                                            waitSteps[stepCount - 1] = 3000;
                                        }
                                        else
                                        {
                                            waitSteps[stepCount - 1] = 0;
                                        }
                                    }
                                    #endregion

                                    // Each pass sleeps for its slice, then queries the device's
                                    // call-control objects. QueryDeviceCCos returns null when
                                    // _device is not one of the contact's devices, and that case
                                    // is handled like an empty list.
                                    for (int step = 0; waitSteps != null && step < waitSteps.Length; step++)
                                    {
                                        ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(2622),  waitSteps[step]);
                                        Thread.Sleep(waitSteps[step]);
                                        ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(2694), _device, _id);

                                        deviceCcos = QueryDeviceCCos(_device);

                                        if (deviceCcos != null && deviceCcos.Length > 0)
                                        {
                                            for (int i = 0; i < deviceCcos.Length; i++)
                                            {
                                                #region Debug
                                                ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(2766), (object)deviceCcos[i].m_ccoState);
                                                #endregion

                                                #region **** Si la durée du SA est plus grande que le paramètre, le CCO en connected et que dans la conversation il y a le numéro appelant
                                                // (step + 1) * 3000 counts full slices, so the check
                                                // passes only on the last slice. For 10000 ms it
                                                // gives 3000, 6000, 9000 and 12000, and only the
                                                // fourth passes. The call must also be Active, and
                                                // one of its connections must carry this call's
                                                // connection id with the caller as first user.
                                                if (((step + 1) * 3000) >= _availabilityDelay && deviceCcos[i].m_ccoState == ECCoState.Active && deviceCcos[i].m_Connections != null && deviceCcos[i].m_Connections.Length > 0)
                                                {
                                                    foreach (CGenericConnection connection in deviceCcos[i].m_Connections)
                                                    {
                                                        if (connection.m_connectionId == _cnId
                                                            && connection.m_Users != null
                                                            && connection.m_Users.Length > 0
                                                            && connection.m_Users[0].m_publicUserNumber == _callerNber)
                                                        {
                                                            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(2842));
                                                            forwarded = true;
                                                            // This break leaves only the connection loop. The
                                                            // scan of the remaining call-control objects
                                                            // continues, and the slice loop is left by the check
                                                            // after that scan.
                                                            break;
                                                        }
                                                    }
                                                }
                                                #endregion

                                                #region Si le SA est inactif
                                                // Any idle call-control object on the device ends
                                                // the wait. Forwarding is not forced, so forwarded
                                                // keeps whatever value it already has.
                                                if (deviceCcos[i].m_ccoState == ECCoState.Idle)
                                                {
                                                    stopWaiting = true;
                                                    ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(2902));
                                                    break;
                                                }
                                                #endregion

                                                #region **** Si le SA est dans l'état active ( SDA connection start)
                                                // This call's connection being in any state outside
                                                // the listed ringing, connected, held or queued
                                                // states means it has ended or failed, so waiting
                                                // stops.
                                                if (deviceCcos[i].m_Connections != null && deviceCcos[i].m_Connections.Length > 0)
                                                {
                                                    foreach (CGenericConnection connection in deviceCcos[i].m_Connections)
                                                    {
                                                        if (connection.m_connectionId == _cnId
                                                            && connection.m_currentState != EConnectionState.Closed
                                                            && connection.m_currentState != EConnectionState.Connected
                                                            && connection.m_currentState != EConnectionState.ConnectStarted
                                                            && connection.m_currentState != EConnectionState.DeliveredStarted
                                                            && connection.m_currentState != EConnectionState.HoldStarted
                                                            && connection.m_currentState != EConnectionState.QueuedStarted)
                                                        {
                                                            stopWaiting = true;
                                                            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(3012));
                                                            break;
                                                        }
                                                    }
                                                }
                                                #endregion

                                                ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(3134));
                                            }

                                            // Checked once per slice, after all call-control
                                            // objects have been scanned. If the slices run out
                                            // without either flag being set, the rule is not
                                            // applied and the outer loop ends, because ruleApplies
                                            // is still null.
                                            if (forwarded || stopWaiting)
                                            {
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            // No call-control objects at all, or a device that is
                                            // not the contact's own, stops the wait without a
                                            // forward.
                                            stopWaiting = true;
                                            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(3236));
                                            break;
                                        }
                                    }
                                    #endregion
                                }
                                break;
                                #endregion

                                #region Renvoi si non répondu sur poste fixe,       Renvoi si non répondu sur poste Mobile      Renvoi si non joignable sur fixe
                                // Busy group. The rule applies only when the device has at least
                                // two call-control objects, one of them is this call in the Active
                                // state, and another is Connected or Held, meaning the user is
                                // already on a call. In any other case the rule is excluded and
                                // the outer loop searches again.
                                case EForwardType.Voice_Busy_BNAH:
                                case EForwardType.Mobile_Busy_BNAH:
                                case EForwardType.Unreachable_Fixe:
                                {
                                    ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(2694), _device, _id);

                                    deviceCcos = QueryDeviceCCos(_device);
                                    if (deviceCcos != null && deviceCcos.Length >= 2)
                                    {
                                        // This call itself is Active rather than Connected or
                                        // Held, so it cannot satisfy this predicate. Only another
                                        // call on the device can.
                                        Func<CGenericCCo, bool> isBusy = ccoItem => ccoItem.m_ccoState == ECCoState.Connected || ccoItem.m_ccoState == ECCoState.Held;
                                        if (deviceCcos.Any(IsCurrentConnectedCco))
                                        {
                                            if (deviceCcos.Any(isBusy))
                                            {
                                                ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(3372));
                                                ruleApplies = true;

                                                forwarded = true;
                                                // This break leaves the switch, skipping the
                                                // exclusion and the trace below, and goes straight
                                                // to the divert.
                                                break;
                                            }
                                            else
                                            {
                                                ruleApplies = false;
                                            }
                                        }
                                        else
                                        {
                                            ruleApplies = false;
                                        }
                                    }
                                    else
                                    {
                                        ruleApplies = false;
                                    }
                                    // ruleApplies always has a value here, because every branch
                                    // above that does not break sets it. Adding the rule guid
                                    // makes the next search return a different rule, or none.
                                    if (!ruleApplies.Value)
                                    {
                                        excludedRules.Add(rule.Guid);
                                    }
                                    ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(3478) + ruleApplies.Value.ToString());
                                }
                                break;
                                #endregion
                            }

                            #region **** Renvoi de l'appel
                            // Once a rule applies, an announcement path is used when the rule has
                            // a media file, unless the user allows a bypass and the parameters
                            // asked for one. Otherwise the call is diverted directly to the rule's
                            // number.
                            if (forwarded)
                            {
                                if (!string.IsNullOrWhiteSpace(rule.ForwardMediaFileGuid) &&
                                    !(IsAnnouncementBypassAllowed() && _bypassAnnouncementRequested))
                                {
                                    // The case-insensitive comparison with the enum name marks a
                                    // rule whose target is only the message. The call is then
                                    // released after the announcement instead of being forwarded.
                                    bool announcementOnly = rule.ForwardNumber.ToLower() == ETWSGlobalName.TWSMessage.ToString().ToLower();

                                    int playResult = PlayAnnouncementAndForward(rule, parameters, announcementOnly);
                                    // A negative result means the announcement path failed. The
                                    // error name is traced and the call is diverted directly to
                                    // the rule's number as a fallback.
                                    if (playResult < 0)
                                    {
                                        try
                                        {
                                            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(3626), Enum.GetName(typeof(EError), playResult));
                                        }
                                        catch (Exception ex)
                                        {
                                            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(3706), ex.Message);
                                        }
                                        DivertCall(_cnId, _device, rule.ForwardNumber);
                                    }
                                    else
                                    {
                                        // This break leaves the do-while loop after a successful
                                        // announcement path, which has already handled the
                                        // forward.
                                        break;
                                    }
                                }
                                else
                                {
                                    // Direct divert from the device to the rule's number. The
                                    // result is only traced inside DivertCall.
                                    DivertCall(_cnId, _device, rule.ForwardNumber);
                                }
                            }
                            #endregion
                        }
                        #endregion
                    }
                    else
                    {
                        ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(3776));
                    }
                }
                while (forwarded == false && ruleApplies.HasValue && ruleApplies.Value == false);
                #endregion
            }
            catch (Exception ex)
            {
                ClTraceEvt.WriteEvt(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(3840), EventLogEntryType.Error, ex.Message, ex.Source, ex.StackTrace, _device);
                ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(3924), ex.Message, ex.Source, ex.StackTrace, _device);
            }

            // Closing trace lines written on every path that reaches the end, including after an
            // exception. The early returns write their own or none.
            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(2196));
            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(2298));
            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(2196));
            ClTrace.WriteLine(string.Empty);
            #endregion
        }

        #region PlayAnnouncementAndForward
        /// <summary>
        /// Moves the call onto a free media channel, plays the rule's announcement and then
        /// forwards the call from the channel. It returns 1 when it gets through the play and
        /// forward steps. A negative code ends the method early: -251 when voice mail has neither a
        /// mail contact nor a prefix, -4 when no channel is free, -1000 when play fails, and -1 for
        /// timeouts and exceptions. The result of the final ForwardCall is only traced, not
        /// returned.
        /// </summary>
        int PlayAnnouncementAndForward(CRule rule, string parameters, bool announcementOnly)
        {
            int result = 0;
            CContact mailContact = null;
            string mailUser = string.Empty;
            try
            {
                // Voice mail needs either the user to be authorized on the mail service, which
                // yields mailContact, or a voice mail prefix. The check is skipped for
                // message-only rules.
                if (!announcementOnly && rule.ForwardToVoiceMail)
                {
                    string[] mailGuids = CContext.Controllers.Authorizations.GetAuthorizedUsersGuidsBySomething(CTwsApplicationsGuids.MAL, EGuidType.Service);
                    List<string> mailUsers = mailGuids != null ? new List<string>(mailGuids) : null;
                    if (mailUsers != null && mailUsers.Count > 0)
                    {
                        // MatchesUserGuid picks the current user out of the mail service's
                        // authorized list. Find returns null when the user is absent.
                        mailUser = mailUsers.Find(MatchesUserGuid);
                    }

                    if (mailUser != null && mailUser != string.Empty)
                    {
                        mailContact = CContext.Database.Queryable<CContact>().FirstOrDefault(contact => contact.Guid == _userGuid);
                    }

                    if (mailContact == null && string.IsNullOrEmpty(_voiceMailPrefix))
                    {
                        return -251;
                    }
                }

                string mediaPath = string.Empty;
                string forwardNumber = string.Empty;
                // The media path stays empty when the rule has no media guid or its file object is
                // not loaded, and the empty path is then passed to TWS_StartPlay.
                if( !string.IsNullOrEmpty( rule.ForwardMediaFileGuid) && rule.ForwardMediaFile != null)
                {
                    mediaPath = rule.ForwardMediaFile.Path;
                }

                forwardNumber = CContext.Controllers.Rules.GetOfficialForwardNumber(_userGuid, rule.ForwardPersonGuid, rule.ForwardPerson, rule.ForwardNumber, rule.ForwardPhoneType, rule.ForwardToVoiceMail);
                // When the official number comes back as the token placeholder name, it is
                // replaced with the user's actual outgoing number.
                if (forwardNumber == ETWSGlobalName.TWSToken.ToString())
                {
                    forwardNumber = CContext.Controllers.User.GetActualOutNumber( _userGuid);
                }

                ClTrace.WriteLine( LookupTable.r2yLwAAIYP( 696) + _device + LookupTable.r2yLwAAIYP( 714) + _callerNber + LookupTable.r2yLwAAIYP( 4006), mediaPath, forwardNumber);

                // Asks the media service for a free channel session. A null or empty id means no
                // channel, and the method returns -4.
                _channelSessionId = CContext.Services.Media( _domainGuid).TWS_GetFreeChannelSessionId( _domainGuid, LookupTable.r2yLwAAIYP( 4074));
                if (_channelSessionId != null && _channelSessionId != string.Empty)
                {
                    ClTrace.WriteLine( LookupTable.r2yLwAAIYP( 696) + _device + LookupTable.r2yLwAAIYP( 714) + _callerNber + LookupTable.r2yLwAAIYP( 4092), _channelSessionId);
                    _channelDeviceNumber = CContext.Services.Media( _domainGuid).TWS_GetDeviceNumberToCall( _channelSessionId);
                    ClTrace.WriteLine( LookupTable.r2yLwAAIYP( 696) + _device + LookupTable.r2yLwAAIYP( 714) + _callerNber + LookupTable.r2yLwAAIYP( 4190), _channelDeviceNumber);

                    // The channel is told to accept a call from this caller on this device before
                    // the divert below, so the diverted call lands on it.
                    result = CContext.Services.Media( _domainGuid).TWS_AcceptCallFrom( _channelSessionId, _callerNber, _device);
                    if( result < 0)
                    {
                        return result;
                    }
                    ClTrace.WriteLine( LookupTable.r2yLwAAIYP( 696) + _device + LookupTable.r2yLwAAIYP( 714) + _callerNber + LookupTable.r2yLwAAIYP( 4260), _device, _channelDeviceNumber);
                    // DivertCall returns -1 without acting when _device is not one of the
                    // contact's devices. Any negative code ends the method, and StartScript then
                    // diverts the call directly.
                    result = DivertCall( _cnId, _device, _channelDeviceNumber);
                    if( result < 0)
                    {
                        return result;
                    }

                    // Timer pour permettre le transfert
                    Thread.Sleep( 1000);

                    // Waits up to 10 s for the channel to report Connected. An empty or
                    // unsuccessful answer gives -1.
                    CGenericMediaDeviceEvent[] ans = CContext.Services.Media( _domainGuid).TWS_WaitForACallEvent( _channelSessionId, EConnectionState.Connected, 10000);

                    if( ans == null || ans.Length <= 0 || ans[0]._success != true)
                    {
                        result = -1;
                        return result;
                    }

                    ClTrace.WriteLine( LookupTable.r2yLwAAIYP( 696) + _device + LookupTable.r2yLwAAIYP( 714) + _callerNber + LookupTable.r2yLwAAIYP( 4358));
                    // Answers the queued call on the channel and waits for it to be established. A
                    // negative code is returned unchanged.
                    result = CContext.Services.Media( _domainGuid).TWS_AnswerCallQueuedAndWaitForEstablished( _channelSessionId);
                    if( result < 0)
                    {
                        return result;
                    }

                    ClTrace.WriteLine( LookupTable.r2yLwAAIYP( 696) + _device + LookupTable.r2yLwAAIYP( 714) + _callerNber + LookupTable.r2yLwAAIYP( 4450), mediaPath);

                    // A negative play result skips all announcement handling, but the forward
                    // steps further down still run after a one-second pause.
                    int playResult = CContext.Services.Media( _domainGuid).TWS_StartPlay( _channelSessionId, mediaPath);

                    if( playResult >= 0)
                    {
                        #region Ecoute un message sur le flux en cours et teste sa reussite
                        // The duration is treated as milliseconds. Zero becomes 30000, which is 30
                        // s.
                        int duration = Convert.ToInt32( rule.ForwardMediaFile.Duration);
                        duration = ( duration == 0) ? 30000 : duration;

                        DateTime playStart = DateTime.Now;
                        DateTime dateTime = DateTime.Now;
                        CGenericMediaDeviceEvent[] cEvents = null;

                        // Waits in 10 s steps for the end of play. Unsuccessful PlayStarted
                        // notices are discarded and waited past. A successful event means play
                        // ended. PlayFailed returns -1000, and anything else, including a
                        // timed-out null, returns -1.
                        while (cEvents == null && (dateTime - playStart).Duration().TotalMilliseconds < duration)
                        {
                            cEvents = CContext.Services.Media(_domainGuid).TWS_WaitForVoiceEvent(_channelSessionId, EGenericVoiceEvent.PlayEnded, 10000);

                            if (cEvents != null && cEvents.Length > 0 && !cEvents[0]._success && cEvents[0]._eventType == EGenericMediaDeviceEventType.PlayStarted)
                            {
                                cEvents = null;
                                continue;
                            }
                            else if (cEvents != null && cEvents.Length > 0 && cEvents[0]._success)
                            {
                                dateTime = DateTime.Now;
                                break;
                            }
                            else if (cEvents != null && cEvents.Length > 0 && cEvents[0] != null && !cEvents[0]._success && cEvents[0]._eventType == EGenericMediaDeviceEventType.PlayFailed)
                            {
                                ClTrace.WriteLine( LookupTable.r2yLwAAIYP( 696) + _device + LookupTable.r2yLwAAIYP( 714) + _callerNber + LookupTable.r2yLwAAIYP( 4496));
                                result = -1000;
                                return result;
                            }
                            else
                            {
                                result = -1;
                                ClTrace.WriteLine( LookupTable.r2yLwAAIYP( 696) + _device + LookupTable.r2yLwAAIYP( 714) + _callerNber + LookupTable.r2yLwAAIYP( 4644));
                                return result;
                            }
                        }
                        #endregion

                        #region Recherche si on a recu un djingle si oui le diffuser
                        // A follow-up message is considered when the media is an announcement, or
                        // when it references another media item and carries a state.
                        if (rule.ForwardMediaFile.MediaType == EMediaTWSType.Announcement_MSG || (!string.IsNullOrEmpty(rule.ForwardMediaFile.MediaReferenceGuid) && !string.IsNullOrEmpty(rule.ForwardMediaFile.State)))
                        {
                            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(4798));
                            CMediaFile referencedMedia = null;
                            // For a non-announcement file, the referenced media's info is fetched.
                            // A failed fetch is traced and leaves referencedMedia null, so no
                            // follow-up is played.
                            if (rule.ForwardMediaFile.MediaType != EMediaTWSType.Announcement_MSG)
                            {
                                CResult<CMediaFile> mediaInfo = CContext.Controllers.MediaFiles.GetMediaInfo(rule.ForwardMediaFile.MediaReferenceGuid);
                                if (mediaInfo != null
                                    && mediaInfo.Ok)
                                {
                                    referencedMedia = mediaInfo.Result;
                                }
                                else
                                {
                                    if (mediaInfo != null)
                                    {
                                        ClTrace.WriteLine(LookupTable.r2yLwAAIYP(4814), _userGuid, mediaInfo.ErrorMessage);
                                    }
                                }
                            }

                            // Continues only when the rule's file or the media it references is an
                            // announcement.
                            if (rule.ForwardMediaFile.MediaType == EMediaTWSType.Announcement_MSG
                                || (referencedMedia != null && referencedMedia.MediaType == EMediaTWSType.Announcement_MSG))
                            {
                                CMediaFile defaultAnnouncement = null;
                                #region **** Chercher le message par defaut
                                // Fetches the user's default announcement. When it cannot be
                                // found, or the rule's file is a different one, the user's
                                // state-specific announcement is played next.
                                CResult<CMediaFile> announcementResult = CContext.Controllers.MediaFiles.GetDefaultTELVIREXAnnouncement(_userGuid, string.Empty, true);
                                if (announcementResult != null
                                    && announcementResult.Ok)
                                {
                                    defaultAnnouncement = announcementResult.Result;
                                }
                                else
                                {
                                    if (announcementResult != null)
                                    {
                                        ClTrace.WriteLine(LookupTable.r2yLwAAIYP(4902), _userGuid, announcementResult.ErrorMessage);
                                    }
                                }
                                #endregion

                                if (defaultAnnouncement == null || rule.ForwardMediaFile.Guid != defaultAnnouncement.Guid)
                                {
                                    #region Le message a ete communique donc c'est different d'un message par defaut, chercher celui lie a l'etat
                                    // Short pause before the second play starts on the same
                                    // channel.
                                    Thread.Sleep(500);

                                    CMediaFile stateAnnouncement = null;

                                    // Looks up the user's announcement for the state stored on the
                                    // rule's media file. A failure is traced, and nothing more is
                                    // played.
                                    announcementResult = CContext.Controllers.MediaFiles.GetDefaultUserTELVIREXAnnouncement(_userGuid, rule.ForwardMediaFile.State, true);
                                    if (announcementResult != null
                                        && announcementResult.Ok)
                                    {
                                        stateAnnouncement = announcementResult.Result;
                                    }
                                    else
                                    {
                                        if (announcementResult != null)
                                        {
                                            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(5012), _userGuid, announcementResult.ErrorMessage);
                                        }
                                    }

                                    if (stateAnnouncement != null
                                        && !string.IsNullOrEmpty(stateAnnouncement.Path))
                                    {
                                        mediaPath = stateAnnouncement.Path;

                                        ClTrace.WriteLine(LookupTable.r2yLwAAIYP(5130), mediaPath);
                                        // The one-second sleep comes before checking the result,
                                        // so it happens even when play did not start.
                                        int statePlayResult = CContext.Services.Media(_domainGuid).TWS_StartPlay(_channelSessionId, mediaPath);
                                        Thread.Sleep(1000);

                                        // These three return codes are treated as "play did not
                                        // start". They are traced, and the play-end wait is
                                        // skipped.
                                        if (statePlayResult != -2010 && statePlayResult != -200 && statePlayResult != -4)
                                        {
                                            cEvents = null;
                                            // Same event handling as the first play, with 10 s
                                            // waits. PlayFailed returns -1000 and any other
                                            // outcome apart from success or a PlayStarted notice
                                            // returns -1.
                                            while (cEvents == null)
                                            {
                                                cEvents = CContext.Services.Media(_domainGuid).TWS_WaitForVoiceEvent(_channelSessionId, EGenericVoiceEvent.PlayEnded, 10000);

                                                if (cEvents != null && cEvents.Length > 0 && !cEvents[0]._success && cEvents[0]._eventType == EGenericMediaDeviceEventType.PlayStarted)
                                                {
                                                    cEvents = null;
                                                    continue;
                                                }
                                                else if (cEvents != null && cEvents.Length > 0 && cEvents[0]._success)
                                                {
                                                    dateTime = DateTime.Now;
                                                    break;
                                                }
                                                else if (cEvents != null && cEvents.Length > 0 && cEvents[0] != null && !cEvents[0]._success && cEvents[0]._eventType == EGenericMediaDeviceEventType.PlayFailed)
                                                {
                                                    ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(4496));
                                                    result = -1000;
                                                    return result;
                                                }
                                                else
                                                {
                                                    result = -1;
                                                    ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(4644));
                                                    return result;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(5292), _userGuid, statePlayResult);
                                        }
                                    }
                                    else
                                    {
                                        ClTrace.WriteLine(LookupTable.r2yLwAAIYP(5408), _userGuid);
                                    }
                                    #endregion
                                }
                                else
                                {
                                    // The rule's file is the default announcement, so no
                                    // state-specific message is played.
                                    ClTrace.WriteLine(LookupTable.r2yLwAAIYP(5514), _userGuid);
                                }
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        // When play fails to start, the method waits a second, traces the error
                        // name and still goes on to forward the call.
                        Thread.Sleep(1000);
                        ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(5700), Enum.GetName(typeof(EError), playResult));
                    }

                    // A message-only rule ends by clearing the channel's active connection, which
                    // drops the caller.
                    if( announcementOnly)
                    {
                        CContext.Services.Media( _domainGuid).TWS_ClearConnectionActive( _channelSessionId);
                    }
                    else
                    {
                        if( rule.ForwardToVoiceMail == false)
                        {
                            // Forwards the call to the official number from the channel. Passing
                            // true lets ForwardCall fall back to the default return number when
                            // the target does not take the call.
                            int forwardResult = ForwardCall(_channelSessionId, forwardNumber, true);
                            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(5762), _channelSessionId, forwardNumber, forwardResult);
                        }
                        else
                        {
                            if (mailContact == null)
                            {
                                if (!string.IsNullOrEmpty(_voiceMailPrefix))
                                {
                                    ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(5874));

                                    // With a voice mail prefix, the target becomes the prefix
                                    // followed by the contact's first device number. If the
                                    // contact has no device, the official number is kept.
                                    if (_contact != null && _contact.Devices.Count > 0 && _contact.Devices[0] != null)
                                    {
                                        forwardNumber = _voiceMailPrefix + _contact.Devices[0].Number;
                                    }

                                    int forwardResult = ForwardCall(_channelSessionId, forwardNumber, true);
                                    ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(5964), _channelSessionId, forwardNumber, forwardResult);
                                }
                            }
                            else
                            {
                                // With a mail contact, the channel session id is appended to the
                                // parameters and a new mail script is started on the same thread.
                                // The media service is passed as its object.
                                Thread.Sleep(1000);
                                parameters = parameters + LookupTable.r2yLwAAIYP(6074) + _channelSessionId;
                                ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(6088), parameters);
                                new TWS_MailServer().StartScript(parameters, CContext.Services.Media(_domainGuid));
                            }
                        }
                    }
                }
                else
                {
                    // No free channel session was found.
                    return -4;
                }

                return 1;
            }
            catch( Exception ex)
            {
                // Exceptions are only traced, and the method returns -1 so that StartScript
                // diverts the call directly.
                ClTrace.WriteLine( LookupTable.r2yLwAAIYP( 696) + _device + LookupTable.r2yLwAAIYP( 714) + _callerNber + LookupTable.r2yLwAAIYP( 6208), ex.Message, ex.Source, ex.StackTrace);
            }
            return -1;
        }
        #endregion

        #region ReturnToDefaultNumber
        /// <summary>
        /// Transfers the caller on the channel to the default return number, up to _returnAttempts
        /// times, stopping once a transfer returns 0. After a failed attempt it inspects the
        /// channel's call to see whether the caller came back: a failed, connected or likely-held
        /// leg counts as answered. In that case the call is reconnected, and on the last attempt
        /// the channel is released with a goodbye message. An exception releases the channel
        /// without the message.
        /// </summary>
        private int ReturnToDefaultNumber()
        {
            int result = -1;

            string returnNumber = string.Empty;
            CGenericCCo cco = null;

            try
            {
                if (string.IsNullOrEmpty(_defaultReturnNumber))
                {
                    // An empty setting falls back to the constructor default.
                    // NormalizeInternalNumber reads _contact, so a missing contact throws here and
                    // reaches the catch that releases the channel.
                    returnNumber = NormalizeInternalNumber(LookupTable.r2yLwAAIYP(48));
                }
                else
                {
                    returnNumber = NormalizeInternalNumber(_defaultReturnNumber);
                }

                // With two attempts, attempt 0 transfers. A 0 result ends the loop; otherwise
                // result becomes -1 unless the channel was released, and attempt 1 tries again and
                // releases. Zero attempts skip the loop and return -1.
                for (int attempt = 0; result != 0 && attempt < _returnAttempts; attempt++)
                {
                    // An empty return number skips the transfer. The -1 from before stands, so the
                    // call state is inspected anyway.
                    if (!string.IsNullOrEmpty(returnNumber))
                    {
                        ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(6262), returnNumber);
                        // Passing false for transfer stops ForwardCall from calling back into this
                        // method when the transfer fails.
                        result = ForwardCall(_channelSessionId, returnNumber, false);
                        ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(6306), returnNumber, result);
                    }

                    if (result < 0)
                    {
                        int releaseResult = -1;
                        cco = CContext.Services.Media(_domainGuid).TWS_QueryCCo(_channelSessionId);
                        // The call is inspected only when it has two legs, or a single leg on a
                        // Connected call. Otherwise only a trace is written.
                        if (cco != null && cco.m_Connections != null
                            && (cco.m_Connections.Length >= 2
                                || (cco.m_Connections.Length == 1 && cco.m_Connections[0] != null && cco.m_ccoState == ECCoState.Connected)))
                        {
                            #region connections[1] <> null
                            if (cco.m_Connections.Length >= 2)
                            {
                                ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(6380),
                                    cco.m_ccoState, cco.m_Connections[0].m_currentState, cco.m_Connections[1].m_currentState, cco.m_Connections.Length);
                            }
                            else
                            {
                                ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(6548),
                                    cco.m_ccoState, cco.m_Connections[0].m_currentState, cco.m_Connections.Length);
                            }

                            bool answered = false;
                            bool connecting = false;

                            // Scans the legs from the last to the first and stops at the first leg
                            // that is failed or connected. With a -29 transfer result, it also
                            // stops when the call looks held.
                            for (int i = cco.m_Connections.Length - 1; i >= 0; i--)
                            {
                                #region **** Le cas le plus courant, le poste destinataire du renvoi décroche
                                if (cco.m_Connections[i] != null)
                                {
                                    if (cco.m_Connections[i].m_currentState == EConnectionState.Failed
                                        || cco.m_Connections[i].m_currentState == EConnectionState.ConnectFailed)
                                    {
                                        answered = true;
                                        break;
                                    }
                                }
                                #endregion

                                #region **** Le cas ou le poste destinataire du renvoi ne prend pas l'appel et le retourne
                                if (cco.m_Connections[i] != null
                                    && cco.m_Connections[i].m_currentState == EConnectionState.Connected)
                                {
                                    // A connected leg marks the caller as both answered and
                                    // connecting, so the event wait below checks whether the leg
                                    // stays connected.
                                    connecting = answered = true;
                                    break;
                                }
                                #endregion

                                #region **** Appel probablement en attente
                                if (result == -29 && CGenericCCo.IsOnLikelyHeldState(cco))
                                {
                                    CGenericCCo.GetIndexOfLikelyHeldConnection(cco);
                                    answered = true;
                                    break;
                                }
                                #endregion
                            }

                            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(6672), answered, connecting);
                            // Waits up to three times for 5 s each, tracking the state of the
                            // active connection in the latest events; no events counts as Idle.
                            // The wait stops once the state leaves Connected. A Held state on a
                            // call that still has several legs clears answered.
                            if (connecting)
                            {
                                CGenericMediaDeviceEvent[] callEvents;
                                EConnectionState activeState = EConnectionState.Connected;
                                for (int i = 0; i < 3; i++)
                                {
                                    callEvents = CContext.Services.Media(_domainGuid).TWS_WaitForCallEvent(_channelSessionId, 5000);

                                    if (callEvents != null && callEvents.Length > 0)
                                    {
                                        for (int j = 0; j < callEvents.Length; j++)
                                        {
                                            CGenericConnection activeConnection = CGenericCCo.GetActiveConnection(callEvents[j]._cco);
                                            if (activeConnection != null)
                                            {
                                                activeState = activeConnection.m_currentState;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        activeState = EConnectionState.Idle;
                                    }
                                    ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(6768), activeState);

                                    if (callEvents != null && callEvents.Length > 0 && callEvents[callEvents.Length - 1]._cco != null && callEvents[callEvents.Length - 1]._cco.m_Connections != null && callEvents[callEvents.Length - 1]._cco.m_Connections.Length > 1 && activeState == EConnectionState.Held)
                                    {
                                        answered = false;
                                    }

                                    if (activeState != EConnectionState.Connected)
                                    {
                                        break;
                                    }
                                }
                            }

                            // A single connected leg always counts as answered, whatever the scan
                            // and the event wait decided.
                            if (cco.m_Connections.Length == 1 && cco.m_Connections[0] != null && cco.m_ccoState == ECCoState.Connected)
                            {
                                answered = true;
                            }

                            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(6824), answered);
                            if (answered)
                            {
                                // No reconnect is needed when the call is already a single
                                // connected leg. Otherwise the active leg is reconnected, waiting
                                // up to 4 s, and the method pauses 500 ms before moving on.
                                if (cco.m_Connections.Length != 1
                                    || cco.m_Connections[0] == null
                                    || cco.m_ccoState != ECCoState.Connected)
                                {
                                    int reconnectResult = CContext.Services.Media(_domainGuid).TWS_ReconnectCallActiveAndWaitForEstablished(_channelSessionId, 4000);
                                    ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(6870), (EError)reconnectResult);
                                    Thread.Sleep(500);
                                }
                                // Only the last attempt releases the channel with the goodbye
                                // message. Earlier attempts leave the call for the next transfer.
                                if (attempt + 1 == _returnAttempts)
                                {
                                    releaseResult = ReleaseChannel(_channelSessionId, true);
                                }
                            }
                            #endregion
                        }
                        else if (cco != null && cco.m_Connections != null && cco.m_Connections.Length >= 1)
                        {
                            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(6986), cco.m_ccoState, cco.m_Connections[0].m_currentState);
                        }

                        // On the last attempt, a channel that was not released above is released
                        // now, so the caller is never left on the channel.
                        if (attempt + 1 == _returnAttempts
                            && releaseResult == -1)
                        {
                            releaseResult = ReleaseChannel(_channelSessionId, true);
                        }
                        // The release code becomes the result. After a non-final failed attempt it
                        // is -1, so the loop tries again.
                        result = releaseResult;
                    }
                }
            }
            catch (Exception ex)
            {
                // Releases the session without the goodbye message, then traces the exception. The
                // method returns whatever result held before the exception.
                ReleaseChannel(_channelSessionId, false);
                ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(6208), ex.Message, ex.Source, ex.StackTrace);
            }

            return result;
        }
        #endregion

        #region ForwardCall(string sessionId, string number, bool transfer)
        /// <summary>
        /// Consults and transfers the channel call to number. When that fails and transfer is true,
        /// it checks whether the caller is still on the channel and the target did not take the
        /// call; if so, it reconnects the caller and falls back to the default return number. The
        /// return value is the transfer code, or the fallback's code.
        /// </summary>
        private int ForwardCall(string sessionId, string number, bool transfer)
        {
            try
            {
                // Half-second pause before consulting. ReturnToDefaultNumber calls this method
                // again on each attempt, so each attempt also waits.
                System.Threading.Thread.Sleep(500);

                int result = ConsultAndTransfer(sessionId, number, _holdTransfer);

                ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(7070), (EError)result, transfer.ToString());

                // The single & evaluates both operands. With these two plain values the outcome
                // matches &&.
                if (result < 0 & transfer)
                {
                    CGenericCCo cco = CContext.Services.Media(_domainGuid).TWS_QueryCCo(sessionId);

                    if (cco != null && cco.m_Connections != null)
                    {
                        ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(7136), cco.m_Connections.Length, cco.m_ccoState);
                    }

                    // The fallback is considered only when the channel still holds two legs, or a
                    // single connected or held leg.
                    if (cco != null && cco.m_Connections != null
                        && (cco.m_Connections.Length >= 2
                            || (cco.m_Connections.Length == 1 && cco.m_Connections[0] != null && (cco.m_ccoState == ECCoState.Connected || cco.m_ccoState == ECCoState.Held))))
                    {
                        bool answered = false;

                        // Scans legs from the last to the first. The target counts as not having
                        // answered when a leg is Failed, or Delivered with a queue-transfer
                        // reason. A lone leg that is Delivered or Held also counts. With two or
                        // more legs, further patterns count, as described below.
                        for (int i = cco.m_Connections.Length - 1; i >= 0; i--)
                        {
                            bool matched = false;
                            if (cco.m_Connections[i] != null)
                            {
                                #region **** Le cas le plus courant, le poste destinataire du renvoi décroche
                                if (cco.m_Connections[i].m_currentState == EConnectionState.Failed
                                    || (cco.m_Connections[i].m_currentState == EConnectionState.Delivered && cco.m_Connections[i].m_currentReason == EStateReason.QueueTransfer))
                                {
                                    matched = true;
                                }
                                else
                                {
                                    // Example with two legs, [0] Connected and [1] Delivered, and
                                    // a -28 result: the first clause matches at index 1. The
                                    // second clause matches at index 0 whenever leg 1 is
                                    // Connected, whatever leg 0's own state is.
                                    if (cco.m_Connections.Length == 1
                                        && (cco.m_Connections[i].m_currentState == EConnectionState.Delivered
                                            || cco.m_Connections[i].m_currentState == EConnectionState.Held))
                                    {
                                        matched = true;
                                    }
                                    else if ((cco.m_Connections.Length >= 2)
                                        &&     (   (result == -28
                                                        && cco.m_Connections[i].m_currentState == EConnectionState.Delivered
                                                        && i == 1 && cco.m_Connections[ 0].m_currentState == EConnectionState.Connected)
                                                ||
                                                    ( i == 0 && cco.m_Connections[ 1].m_currentState == EConnectionState.Connected)
                                                ||
                                                    (   cco.m_Connections.Length == 2
                                                        && cco.m_Connections[ i].m_currentState == EConnectionState.Delivered
                                                        &&  (   ( (i == 0) && (cco.m_Connections[ 1].m_currentState == EConnectionState.Idle))
                                                                || ((i == 1) && ( cco.m_Connections[ 0].m_currentState == EConnectionState.ConnectFailed || cco.m_Connections[ 0].m_currentState == EConnectionState.HoldFailed))
                                                                || ((i == 0) && ( cco.m_Connections[ 1].m_currentState == EConnectionState.ConnectFailed || cco.m_Connections[ 1].m_currentState == EConnectionState.HoldFailed))
                                                            )
                                                    )
                                               )
                                       )
                                    {
                                        matched = true;
                                    }
                                }

                                if (matched)
                                {
                                    ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(7240));
                                    answered = true;
                                    break;
                                }
                                #endregion
                            }
                        }
                        if (answered)
                        {
                            // The caller is reconnected unless the call is already a single
                            // connected leg, then the method waits 500 ms.
                            if (cco.m_Connections.Length != 1
                                || cco.m_Connections[0] == null
                                || cco.m_ccoState != ECCoState.Connected)
                            {
                                int reconnectResult = CContext.Services.Media(_domainGuid).TWS_ReconnectCallActiveAndWaitForEstablished(sessionId, 4000);
                                ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(6870), (EError)reconnectResult);
                                Thread.Sleep(500);
                            }

                            // Queried again only to trace the legs after the reconnect.
                            cco = CContext.Services.Media(_domainGuid).TWS_QueryCCo(sessionId);

                            if (cco != null && cco.m_Connections != null && cco.m_Connections.Length >= 2)
                            {
                                ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(7280), cco.m_ccoState, cco.m_Connections[0].m_currentState, cco.m_Connections[1].m_currentState);
                            }
                            else if (cco != null && cco.m_Connections != null && cco.m_Connections.Length >= 1)
                            {
                                ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(6986), cco.m_ccoState, cco.m_Connections[0].m_currentState);
                            }

                            // Sends the caller to the default return number. Its code replaces the
                            // transfer result.
                            result = ReturnToDefaultNumber();
                        }
                    }
                    else if (cco != null && cco.m_Connections != null && cco.m_Connections.Length >= 1)
                    {
                        ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(6986), cco.m_ccoState, cco.m_Connections[0].m_currentState);
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                // Any exception releases the channel held in _channelSessionId without a goodbye,
                // writes the trace and the event log, and returns -1.
                ReleaseChannel(_channelSessionId, false);
                ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(7408), ex.Message, ex.Source, ex.StackTrace);
                ClTraceEvt.WriteEvt(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(7408), EventLogEntryType.Error, ex.Message, ex.Source, ex.StackTrace);
                return -1;
            }
        }
        #endregion

        #region ConsultAndTransfer(string sessionId, string number, bool holdTransfer)
        /// <summary>
        /// Places a consultation call from the session to number, waiting up to 15 s for Delivered.
        /// When a media channel is in use, it then checks the call's legs: if the call has moved to
        /// a new single leg, it releases the channel and returns 0. With two legs it transfers,
        /// repeating the transfer while the legs still show Delivered next to the expected state,
        /// and clears a stuck leg through RetryOrClear. Without a channel device number, the
        /// consultation code is returned as is.
        /// </summary>
        int ConsultAndTransfer(string sessionId, string number, bool holdTransfer = false)
        {
            // In hold-transfer mode the original leg is expected to be Held, otherwise Connected.
            // The transfer retry loop compares against this state.
            EConnectionState expectedState = holdTransfer ? EConnectionState.Held : EConnectionState.Connected;
            ECCoState deviceState = ECCoState.Idle;

            int result = 0;
            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(7466), sessionId, number);
            // Snapshot taken before the consultation. A single leg afterwards with a different
            // connection id means the call was handed off.
            CGenericCCo initialCco = CContext.Services.Media(_domainGuid).TWS_QueryCCo(sessionId);
            result = CContext.Services.Media(_domainGuid).TWS_ConsultationCallActiveAndWaitForDelivered(sessionId, number, 15000);
            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(7496), sessionId, number, ((EError)result).ToString(), expectedState);
            deviceState = CContext.Services.Media(_domainGuid).TWS_GetDeviceState(sessionId);

            Thread.Sleep(200);
            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(7628), sessionId, number, deviceState, result);

            if (!string.IsNullOrEmpty(_channelDeviceNumber))
            {
                // From here on, -5 means "not transferred yet". It is overwritten only by a
                // hand-off, a transfer attempt or a single remaining leg.
                result = -5;
                int heldIndex;
                int activeIndex;

                CGenericCCo cco = CContext.Services.Media(_domainGuid).TWS_QueryCCo(sessionId);
                if (cco != null && cco.m_Connections != null)
                {
                    if (cco.m_Connections.Length >= 2 && cco.m_Connections[0] != null && cco.m_Connections[1] != null)
                    {
                        ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(7728), cco.m_ccoState.ToString(), cco.m_Connections[0].m_currentState.ToString(), cco.m_Connections[1].m_currentState.ToString());
                    }
                    else if (cco.m_Connections.Length >= 1 && cco.m_Connections[0] != null)
                    {
                        ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(7862), cco.m_ccoState.ToString(), cco.m_Connections[0].m_currentState.ToString());
                    }
                    else
                    {
                        ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(7952), cco.m_ccoState.ToString());
                    }
                }
                else
                {
                    ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(7998));
                }

                // In hold-transfer mode, waits up to five times for 2.5 s each, up to 12.5 s,
                // while the active leg is still Connected. An index of -1 from the helpers means
                // that leg was not found, and ends the wait.
                if (holdTransfer && cco != null && cco.m_Connections != null && cco.m_Connections.Length >= 2)
                {
                    int waitCount = 0;
                    heldIndex = CGenericCCo.GetIndexOfHeldConnection(cco);
                    activeIndex = CGenericCCo.GetIndexOfActiveConnection(cco);
                    while (activeIndex > -1 && heldIndex > -1 && cco.m_Connections[activeIndex].m_currentState == EConnectionState.Connected && waitCount < 5)
                    {
                        waitCount++;
                        System.Threading.Thread.Sleep(2500);
                        cco = CContext.Services.Media(_domainGuid).TWS_QueryCCo(sessionId);
                        heldIndex = CGenericCCo.GetIndexOfHeldConnection(cco);
                        activeIndex = CGenericCCo.GetIndexOfActiveConnection(cco);
                    }
                }

                // One leg left with a new connection id on an active or connected call means the
                // caller now talks to the target, so the channel is released and the result is 0.
                if (cco != null && cco.m_Connections != null && cco.m_Connections.Length == 1)
                {
                    if (initialCco != null && initialCco.m_Connections != null && initialCco.m_Connections[0] != null && initialCco.m_Connections[0].m_connectionId != cco.m_Connections[0].m_connectionId
                       && (cco.m_ccoState == ECCoState.Active || cco.m_ccoState == ECCoState.Connected))
                    {
                        ReleaseChannel(sessionId, false);
                        result = 0;
                    }
                }
                else if (cco != null && cco.m_Connections != null && cco.m_Connections.Length >= 2)
                {
                    ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(7280), cco.m_ccoState, cco.m_Connections[0].m_currentState, cco.m_Connections[1].m_currentState);

                    heldIndex = CGenericCCo.GetIndexOfHeldConnection(cco);
                    activeIndex = CGenericCCo.GetIndexOfActiveConnection(cco);

                    if (activeIndex > -1 && heldIndex > -1)
                    {
                        // In hold-transfer mode, a still-connected active leg is not transferred
                        // here. A failed active leg is never transferred.
                        if (holdTransfer == false || cco.m_Connections[activeIndex].m_currentState != EConnectionState.Connected)
                        {
                            if (cco.m_Connections[activeIndex].m_currentState != EConnectionState.Failed
                                && cco.m_Connections[activeIndex].m_currentState != EConnectionState.ConnectFailed
                                && cco.m_Connections[activeIndex].m_currentState != EConnectionState.HoldFailed)
                            {
                                #region Transfert FAILED on le transfert EPM_CallTransfer n'ayant pas fonctionné on peut retransferer avec un delai entre les 2
                                int attempt = 0;
                                int transferResult = -5;
                                // TWS_TransferCallActive is called again after 2 s whenever the
                                // call still shows one leg Delivered and the other in the expected
                                // state. The post-increment lets attempt reach 10 before the
                                // break, so there are at most 11 transfer calls.
                                while (transferResult == -5)
                                {
                                    transferResult = CContext.Services.Media(_domainGuid).TWS_TransferCallActive(sessionId);
                                    ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(8028), transferResult);
                                    System.Threading.Thread.Sleep(2000);
                                    cco = CContext.Services.Media(_domainGuid).TWS_QueryCCo(sessionId);
                                    if (cco != null && cco.m_Connections != null && cco.m_Connections.Length == 2
                                        && cco.m_Connections[0] != null && cco.m_Connections[1] != null)
                                    {
                                        EConnectionState firstState = cco.m_Connections[0].m_currentState;
                                        EConnectionState secondState = cco.m_Connections[1].m_currentState;

                                        if ((firstState == EConnectionState.Delivered && secondState == expectedState) ||
                                            (secondState == EConnectionState.Delivered && firstState == expectedState))
                                        {
                                            transferResult = -5;
                                        }
                                    }

                                    if (attempt++ >= 10)
                                    {
                                        break;
                                    }
                                }
                                result = transferResult;
                                #endregion
                            }
                        }
                    }

                    // A single leg remaining after the transfer gives -29. ReturnToDefaultNumber
                    // reads that code to decide whether the call is likely held.
                    if (cco != null && cco.m_Connections != null && cco.m_Connections.Length == 1 && cco.m_Connections[0] != null)
                    {
                        result = -29;
                    }

                    // When RetryOrClear takes no action, it returns -5. The active leg is then
                    // reconnected and the legs are checked once more.
                    if (cco != null && cco.m_Connections != null && cco.m_Connections.Length >= 2 && RetryOrClear(sessionId, cco) == -5)
                    {
                        int reconnectResult = CContext.Services.Media(_domainGuid).TWS_ReconnectCallActiveAndWaitForEstablished(sessionId, 4000);
                        ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(6870), (EError)reconnectResult);
                        Thread.Sleep(500);
                        cco = CContext.Services.Media(_domainGuid).TWS_QueryCCo(sessionId);
                        if (cco != null && cco.m_Connections != null && cco.m_Connections.Length > 1)
                        {
                            RetryOrClear(sessionId, cco);
                        }
                        else if (cco != null && cco.m_Connections != null && cco.m_Connections.Length == 1)
                        {
                            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(8086), cco.m_ccoState, cco.m_Connections[0].m_currentState);
                        }
                    }
                }
                else if (cco != null && cco.m_Connections != null && cco.m_Connections.Length >= 1)
                {
                    ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(6986), cco.m_ccoState, cco.m_Connections[0].m_currentState);
                }
            }

            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(8208), sessionId, number, deviceState, result);
            return result;
        }
        #endregion

        #region ConsultAndTransferEstablished(string sessionId, string number)
        /// <summary>
        /// Variant of ConsultAndTransfer that waits for the consultation to be established, up to
        /// 10 s, then watches call events in up to five rounds of 10 s each. In each round, -28
        /// means keep waiting, -29 means the target failed or is still ringing, -1000 means another
        /// event type arrived, and 0 ends the wait. Only a 0 result with a media channel in use
        /// leads to the transfer step.
        /// </summary>
        int ConsultAndTransferEstablished(string sessionId, string number)
        {
            ECCoState deviceState = ECCoState.Idle;
            int attempt = 0;
            int result;
            CGenericMediaDeviceEvent[] events = null;
            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(8302), sessionId, number);
            result = CContext.Services.Media(_domainGuid).TWS_ConsultationCallActiveAndWaitForEstablished(sessionId, number, 10000);
            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(8326), ((EError)result).ToString());

            // A 0 result from the consultation is turned into -28, so the event loop always runs
            // at least once.
            if (result == 0)
            {
                result = -28;
            }

            while (result == -28)
            {
                attempt += 1;

                events = CContext.Services.Media(_domainGuid).TWS_WaitForCallEventInternal(sessionId, 10000);
                result = 0;
                // No events, an unsuccessful CallFailed, or a successful single-leg call not in
                // Delivered all mean keep waiting, with -28.
                if (events == null
                    || (events.Length > 0 && events[events.Length - 1] != null && events[events.Length - 1]._success == false && events[events.Length - 1]._eventType == EGenericMediaDeviceEventType.CallFailed)
                    || (events.Length > 0 && events[events.Length - 1] != null && events[events.Length - 1]._success == true && events[events.Length - 1]._cco != null && events[events.Length - 1]._cco.m_Connections != null && events[events.Length - 1]._cco.m_Connections.Length == 1 && events[events.Length - 1]._cco.m_Connections[0].m_currentState != EConnectionState.Delivered))
                {
                    result = -28;
                }
                else if (events != null && events.Length > 0 && events[events.Length - 1] != null && events[events.Length - 1]._eventType != EGenericMediaDeviceEventType.CallFailed)
                {
                    result = -1000;
                }
                else if (events != null && events.Length > 0)
                {
                    // Reached only when the last event is a CallFailed that succeeded, or is null.
                    // A connected active leg keeps waiting, and a failed or delivered one gives
                    // -29.
                    CGenericConnection activeConnection = CGenericCCo.GetActiveConnection(events[events.Length - 1]._cco);

                    if (activeConnection != null && activeConnection.m_currentState == EConnectionState.Connected)
                    {
                        result = -28;
                    }
                    else if (activeConnection != null && (activeConnection.m_currentState == EConnectionState.Failed || activeConnection.m_currentState == EConnectionState.ConnectFailed || activeConnection.m_currentState == EConnectionState.Delivered))
                    {
                        result = -29;
                    }
                }

                if (events != null && events.Length > 0 && events[0]._cco != null)
                {
                    ClTrace.WriteLine(LookupTable.r2yLwAAIYP(8442), ((EError)result).ToString(), events[0]._cco.m_ccoState);
                }
                else if (events != null && events.Length > 0)
                {
                    ClTrace.WriteLine(LookupTable.r2yLwAAIYP(8556), ((EError)result).ToString(), events[0]._success);
                }
                else
                {
                    ClTrace.WriteLine(LookupTable.r2yLwAAIYP(8666), ((EError)result).ToString());
                }

                // After the fifth round the result is forced to -28, so the transfer step below is
                // skipped.
                if (attempt == 5)
                {
                    result = -28;
                    break;
                }
            }

            deviceState = CContext.Services.Media(_domainGuid).TWS_GetDeviceState(sessionId);
            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(8744), sessionId, number, deviceState, result);

            if (!string.IsNullOrEmpty(_channelDeviceNumber) && result == 0)
            {
                // -5 stands unless a transfer is attempted below.
                result = -5;

                CGenericCCo cco = CContext.Services.Media(_domainGuid).TWS_QueryCCo(sessionId);
                ClTrace.WriteLine(LookupTable.r2yLwAAIYP(8838), cco.m_ccoState, cco.m_Connections.Length);
                if (cco != null && cco.m_Connections != null && cco.m_Connections.Length >= 2)
                {
                    ClTrace.WriteLine(LookupTable.r2yLwAAIYP(8912), cco.m_ccoState, cco.m_Connections[0].m_currentState, cco.m_Connections[1].m_currentState);

                    int heldIndex = CGenericCCo.GetIndexOfHeldConnection(cco);
                    int activeIndex = CGenericCCo.GetIndexOfActiveConnection(cco);

                    // The transfer is made only when both a held and an active leg exist and the
                    // active leg has not failed. After 500 ms the call is queried again to check
                    // the outcome.
                    if ( activeIndex > -1
                        && heldIndex > -1
                        && cco.m_Connections[ activeIndex].m_currentState != EConnectionState.Failed
                        && cco.m_Connections[ activeIndex].m_currentState != EConnectionState.ConnectFailed)
                    {
                        result = CContext.Services.Media( _domainGuid).TWS_TransferCallActive( sessionId);
                        ClTrace.WriteLine( LookupTable.r2yLwAAIYP( 9034), result);
                        System.Threading.Thread.Sleep(500);

                        CGenericCCo transferredCco = CContext.Services.Media(_domainGuid).TWS_QueryCCo(sessionId);

                        // If two or more legs remain on a call that is not idle, the transfer did
                        // not complete, so the active leg is reconnected, waiting up to 4 s.
                        if (transferredCco != null && transferredCco.m_Connections != null && transferredCco.m_Connections.Length >= 2
                            && transferredCco.m_ccoState != ECCoState.Idle)
                        {
                            int reconnectResult = CContext.Services.Media(_domainGuid).TWS_ReconnectCallActiveAndWaitForEstablished(sessionId, 4000);
                            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(9086), (EError)reconnectResult);
                            Thread.Sleep(500);
                        }

                        // One leg left after the transfer gives -29, as in ConsultAndTransfer.
                        if (transferredCco != null && transferredCco.m_Connections != null && transferredCco.m_Connections.Length == 1 && transferredCco.m_Connections[0] != null)
                        {
                            result = -29;
                        }
                    }
                    else if (heldIndex == -1)
                    {
                        EConnectionState firstState = cco.m_Connections[0].m_currentState;
                        EConnectionState secondState = cco.m_Connections[1].m_currentState;
                        if ((firstState == EConnectionState.Connected || firstState == EConnectionState.Held) &&
                            (secondState == EConnectionState.HoldFailed || secondState == EConnectionState.Idle || secondState == EConnectionState.Failed || secondState == EConnectionState.ConnectFailed) ||
                            (secondState == EConnectionState.Connected || secondState == EConnectionState.Held) &&
                            (firstState == EConnectionState.HoldFailed || firstState == EConnectionState.Idle || firstState == EConnectionState.Failed || firstState == EConnectionState.ConnectFailed))
                        {
                            int reconnectResult = CContext.Services.Media(_domainGuid).TWS_ReconnectCallActiveAndWaitForEstablished(sessionId, 4000);
                            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(9196), (EError)reconnectResult);
                            Thread.Sleep(500);
                            ReleaseChannel(sessionId, false);
                        }
                    }
                }
                else if (cco != null && cco.m_Connections != null && cco.m_Connections.Length >= 1)
                {
                    ClTrace.WriteLine(LookupTable.r2yLwAAIYP(9324), cco.m_ccoState, cco.m_Connections[0].m_currentState);
                }
            }

            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(9402), sessionId, number, deviceState, result);
            return result;
        }
        #endregion

        #region RetryOrClear(string sessionId, CGenericCCo cco)
        /// <summary>
        /// Reads legs 0 and 1 directly, so callers must pass a call with at least two legs. It
        /// returns -5 when it does nothing.
        /// </summary>
        int RetryOrClear(string sessionId, CGenericCCo cco)
        {
            int result = -5;

            // && binds tighter than ||, so the test below reads as (first live and second dead) or
            // (second live and first dead). For example, Connected with Idle passes, while
            // Connected with Delivered does not.
            EConnectionState firstState = cco.m_Connections[0].m_currentState;
            EConnectionState secondState = cco.m_Connections[1].m_currentState;

            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(9490), cco.m_ccoState, firstState, secondState);

            //Si les états sont engage held( mode holdTrs) ou idle, refaire le transfer
            if ((firstState == EConnectionState.Connected || firstState == EConnectionState.Held) &&
                (secondState == EConnectionState.HoldFailed || secondState == EConnectionState.Idle || secondState == EConnectionState.Failed || secondState == EConnectionState.ConnectFailed) ||
                (secondState == EConnectionState.Connected || secondState == EConnectionState.Held) &&
                (firstState == EConnectionState.HoldFailed || firstState == EConnectionState.Idle || firstState == EConnectionState.Failed || firstState == EConnectionState.ConnectFailed))
            {
                int piTypeConnexion = -1;
                // Records which leg is the dead one: 1 for the second leg, 0 for the first, with
                // the first leg's check applied last.
                if (secondState == EConnectionState.HoldFailed || secondState == EConnectionState.Idle || secondState == EConnectionState.Failed || secondState == EConnectionState.ConnectFailed)
                {
                    piTypeConnexion = 1;
                }
                if (firstState == EConnectionState.HoldFailed || firstState == EConnectionState.Idle || firstState == EConnectionState.Failed || firstState == EConnectionState.ConnectFailed)
                {
                    piTypeConnexion = 0;
                }

                if (piTypeConnexion == -1)
                {
                    result = ReleaseChannel(sessionId, false);
                }
                else
                {
                    // Clears the active connection and returns the media service's code. The
                    // caller compares that code with -5.
                    result = CContext.Services.Media(_domainGuid).TWS_ClearConnectionActive(sessionId);
                }
            }

            return result;
        }
        #endregion

        #region ClearCall(string sessionId)
        /// <summary>
        /// Ends the session's active connection without playing the goodbye message.
        /// </summary>
        int ClearCall(string sessionId)
        {
            return ReleaseChannel(sessionId, false);
        }
        #endregion

        #region ReleaseChannel(string sessionId, bool playGoodbye)
        /// <summary>
        /// Pauses 500 ms, optionally plays the goodbye message, then clears the session's active
        /// connection and returns the media service's code. The message is played before clearing,
        /// while the caller is still connected to the channel.
        /// </summary>
        int ReleaseChannel(string sessionId, bool playGoodbye)
        {
            Thread.Sleep(500);
            if (playGoodbye)
            {
                PlayMediaByName(sessionId, LookupTable.r2yLwAAIYP(9640));
            }

            int i = CContext.Services.Media(_domainGuid).TWS_ClearConnectionActive(sessionId);
            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(9716), (EError)i);

            return i;
        }
        #endregion

        #region PlayMediaByName(string sessionId, string mediaName)
        /// <summary>
        /// Plays a named media item on the session and waits for it to end. When the lookup fails,
        /// the lookup result itself is returned, which may be null. Otherwise a new result is
        /// returned, carrying an error message if play did not start or did not end within 12 s.
        /// </summary>
        private CResult PlayMediaByName(string sessionId, string mediaName)
        {
            CResult result = new CResult();

            string mediaPath;

            CResult<CMediaFile> mediaResult = CContext.Controllers.MediaFiles.GetTelvirexMediaByName(mediaName, _userGuid, string.Empty);
            if (mediaResult != null && mediaResult.Result != null && mediaResult.Ok)
            {
                mediaPath = mediaResult.Result.Path;
            }
            else
            {
                return mediaResult;
            }

            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(9794), mediaPath);

            if (CContext.Services.Media(_domainGuid).TWS_StartPlay(sessionId, mediaPath) < 0)
            {
                result.ErrorMessage = LookupTable.r2yLwAAIYP(9832);
                return result;
            }

            // A short wait for media under 1000 ms, otherwise one second, before waiting for the
            // end of play.
            if( mediaResult.Result.Duration < 1000)
            {
                Thread.Sleep( 300);
            }
            else
            {
                Thread.Sleep( 1000);
            }

            // Waits up to 12 s for a successful PlayEnded event. A missing or unsuccessful event
            // only sets the error message.
            CGenericMediaDeviceEvent[] ans = CContext.Services.Media( _domainGuid).TWS_WaitForVoiceEventInternal( sessionId, EGenericVoiceEvent.PlayEnded, 12000);

            if( ans == null
                ||  ans.Length <= 0
                || !ans[0]._success)
            {
                ClTrace.WriteLine( LookupTable.r2yLwAAIYP( 696) + _device + LookupTable.r2yLwAAIYP( 714) + _callerNber + LookupTable.r2yLwAAIYP( 9856));
                result.ErrorMessage = LookupTable.r2yLwAAIYP( 9946);
            }

            return result;
        }
        #endregion

        #region CleanupFiles()
        /// <summary>
        /// Spins until _filesReady is true, waits 10 s, then deletes each of the three temporary
        /// files that is set, is not _keptFile and exists. Exceptions are only traced.
        /// </summary>
        private void CleanupFiles()
        {
            #region **** Finaliser les fichiers
            try
            {
                do { }
                while (_filesReady == false);

                System.Threading.Thread.Sleep(10000);

                // A null path passes the != String.Empty test, but File.Exists(null) returns
                // false, so nothing is deleted for it.
                if (_tempFile1 != String.Empty
                    && _tempFile1 != _keptFile
                    && File.Exists(_tempFile1))
                {
                    File.Delete(_tempFile1);
                }

                if (_tempFile2 != String.Empty
                    && _tempFile2 != _keptFile
                    && File.Exists(_tempFile2))
                {
                    File.Delete(_tempFile2);
                }

                if (_tempFile3 != String.Empty
                    && _tempFile3 != _keptFile
                    && File.Exists(_tempFile3))
                {
                    File.Delete(_tempFile3);
                }
            }
            catch (Exception ex)
            {
                ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(6208), EventLogEntryType.Error, ex.Message, ex.Source, ex.StackTrace);
            }
            #endregion
        }
        #endregion

        #region DectectCircularForward(string originalDev, string callingDev, string callingDev2)
        /// <summary>
        /// Follows the chain of forwards from originalDev for up to _circularForwardDepth hops.
        /// Each hop finds the contact owning the current number, that contact's rule for the same
        /// caller at _ruleSearchDate, and the rule's official target. It returns true when a target
        /// equals originalDev. For example, with depth 2, A forwards to B and B forwards to A, so
        /// the second hop returns true. A number with no contact or no rule ends the search with
        /// false.
        /// </summary>
        public bool DectectCircularForward(string originalDev, string callingDev, string callingDev2)
        {
            #region Attribut
            string contactGuid;
            string callingDevd = callingDev;
            string callingDevd2 = callingDev2;
            string originalDevd = originalDev;
            string forwardNumber = string.Empty;
            CRule rule = null;
            #endregion

            for (int i = 0; i < _circularForwardDepth; i++)
            {
                // Only the first contact matched by the phone number is followed.
                CContact[] contacts = CContext.Controllers.Contacts.GetByPhoneNumber(originalDevd, _domainGuid, true, null);

                if (contacts == null || contacts.Length < 1)
                {
                    break;
                }

                contactGuid = contacts[0].Guid;
                if (contactGuid == null
                    || contactGuid == string.Empty)
                {
                    break;
                }

                // No rules are excluded in these searches, and the original caller numbers and
                // caller type are reused for every hop.
                CResult<CRule> ruleResult = CContext.Controllers.Rules.FindTheRuleForRULScript(contactGuid, _ruleSearchDate, callingDevd, callingDevd2, _numberType, null);
                if (ruleResult != null
                    && ruleResult.Ok)
                {
                    rule = ruleResult.Result;
                }
                else
                {
                    if (ruleResult != null)
                    {
                        CLogger.Warn(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(9998) + ruleResult.ErrorMessage);
                    }
                }

                if( rule == null)
                {
                    break;
                }

                forwardNumber = CContext.Controllers.Rules.GetOfficialForwardNumber(contactGuid, rule.ForwardPersonGuid, rule.ForwardPerson, rule.ForwardNumber, rule.ForwardPhoneType, rule.ForwardToVoiceMail);

                // A cycle is detected only when a hop leads back to the original device, not when
                // it returns to an intermediate number.
                if (forwardNumber == originalDev)
                {
                    return true;
                }

                // The next hop starts from the target just found.
                originalDevd = forwardNumber;
            }

            return false;
        }
        #endregion

        #region **** Les fonctions et les méthodes liées aux postes

        #region LoadDeviceProtocols()
        /// <summary>
        /// Copies the protocols of the contact's first device. The contact must have at least one
        /// device, or indexing Devices[0] throws.
        /// </summary>
        void LoadDeviceProtocols()
        {
            if (_contact != null)
            {
                _protocol = _contact.Devices[0].Protocole;
                _mediaProtocol = _contact.Devices[0].MediaProtocole;
            }
        }
        #endregion

        #region NormalizeInternalNumber(string number)
        /// <summary>
        /// Normalizes number with the dialing plan's internal, outward rule in the contact's
        /// domain. This dereferences _contact, so the contact must be loaded first.
        /// </summary>
        string NormalizeInternalNumber(string number)
        {
            return CContext.Controllers.DialingPlan.NormalizeNumber(_contact.DomainGuid, number, EDialingPlanRuleType.RULE_INTERNAL_NUMBER, EDialingPlanRuleDirection.RULE_OUT, true);
        }
        #endregion

        #region DivertCall(string cnId, string deviceId, string number)
        /// <summary>
        /// Diverts connection cnId from deviceId to number through the toolkit, but only when
        /// deviceId is one of the contact's devices; otherwise it returns -1 without calling. The
        /// cached token is passed along.
        /// </summary>
        int DivertCall(string cnId, string deviceId, string number)
        {
            int result = -1;
            bool isOwnDevice = false;

            foreach (CDevice device in _contact.Devices)
            {
                if (device.Number == deviceId)
                {
                    isOwnDevice = true;
                    break;
                }
            }

            if (isOwnDevice == false)
            {
                return result;
            }

            result = CContext.Services.Toolkit(_domainGuid).TWS_DivertCall(GetToken(), cnId, deviceId, number);
            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(10064), cnId, deviceId, number, result);

            return result;
        }
        #endregion

        #region DivertCallQueued(string deviceId, string number)
        /// <summary>
        /// Same device-ownership check as DivertCall. It then diverts the queued call from deviceId
        /// without a connection id.
        /// </summary>
        int DivertCallQueued(string deviceId, string number)
        {
            int result = -1;
            bool isOwnDevice = false;
            foreach (CDevice device in _contact.Devices)
            {
                if (device.Number == deviceId)
                {
                    isOwnDevice = true;
                    break;
                }
            }

            if (isOwnDevice == false)
            {
                return result;
            }


            result = CContext.Services.Toolkit(_domainGuid).TWS_DivertCallQueued(GetToken(), deviceId, number);
            ClTrace.WriteLine(LookupTable.r2yLwAAIYP(696) + _device + LookupTable.r2yLwAAIYP(714) + _callerNber + LookupTable.r2yLwAAIYP(10144), deviceId, number, result);

            return result;
        }
        #endregion

        #region QueryDeviceCCos(string deviceId)
        /// <summary>
        /// Returns the device's call-control objects from the toolkit, or null when deviceId is not
        /// one of the contact's devices. StartScript treats null like an empty list.
        /// </summary>
        CGenericCCo[] QueryDeviceCCos(string deviceId)
        {
            bool isOwnDevice = false;
            foreach (CDevice device in _contact.Devices)
            {
                if (device.Number == deviceId)
                {
                    isOwnDevice = true;
                    break;
                }
            }

            if (isOwnDevice == false)
            {
                return null;
            }

            return CContext.Services.Toolkit(_domainGuid).TWS_QueryCCosByDevice(GetToken(), deviceId);
        }
        #endregion

        #region SetMessageLight(bool lightOn)
        /// <summary>
        /// Loads the first device's protocols and returns 0 without calling the toolkit for a SIP
        /// device using RTP media. Otherwise it returns the toolkit's code for setting the message
        /// light on _device.
        /// </summary>
        int SetMessageLight(bool lightOn)
        {
            int result = 0;
            LoadDeviceProtocols();

            if (_mediaProtocol == EMediaProtocol.EMDP_RTP && _protocol == EProtocol.EPROT_SIP)
            {
                return result;
            }

            result = CContext.Services.Toolkit(_domainGuid).TWS_SetMessageLight(GetToken(), _device, lightOn);

            return result;
        }
        #endregion

        #endregion

        #region LoadMediaDevices(object domainGuid)
        /// <summary>
        /// Runs as a task started by IsMediaDevice. It fetches the domain's media device numbers
        /// and appends them to the cache bucket keyed by _domainGuid, under the dictionary lock.
        /// The state object is cast with as, so anything other than a string becomes null. An empty
        /// result leaves the bucket empty, and exceptions are only logged.
        /// </summary>
        void LoadMediaDevices(object domainGuid)
        {
            try
            {
                string[] numbers = CContext.Services.Media(domainGuid as string).TWS_GetMediaDeviceNumberListByDomain(domainGuid as string);

                if (numbers != null && numbers.Length > 0)
                {
                    lock (_mediaDevicesByDomain)
                    {
                        _mediaDevicesByDomain[_domainGuid].AddRange(numbers);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
        #endregion

        #region Predicats

        /// <summary>
        /// Predicate for List.Find over the service's authorized user guids. It matches the called
        /// user.
        /// </summary>
        bool IsCurrentUser(string userGuid)
        {
            return userGuid == _userGuid;
        }

        /// <summary>
        /// Matches this call's own call-control object, but only while it is in the Active state.
        /// The busy-type check uses it to confirm the call is still ringing on the device.
        /// </summary>
        bool IsCurrentConnectedCco(CGenericCCo cco)
        {
            return cco.m_ccoId == _id && cco.m_ccoState == ECCoState.Active;
        }

        /// <summary>
        /// Predicate for List.Find over the mail service's authorized user guids. It matches the
        /// called user.
        /// </summary>
        bool MatchesUserGuid(string userGuid)
        {
            return userGuid == _userGuid;
        }

        #endregion
    }
    #endregion
}
