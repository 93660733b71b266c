/*
 * Exposes the IRulesService rule and profile operations as ASMX web methods. Each one checks the
 * caller's token and application short name, then hands the work to an IRulesController. That
 * controller is a remote CScriptManager once a background thread has connected one, and the local
 * CContext.Controllers.Rules otherwise; the choice lives in static fields shared by every request.
 * Most wrappers catch SocketException, drop the remote manager so the next lookup falls back to
 * the local controller, and retry themselves once through an isRecursive flag. Other errors are
 * logged and returned in the result's ErrorMessage instead of being thrown to the SOAP client.
 */
using TWS_Constants;
using SelleNia;
using TWS_Database;
using TWS_Factory;
using TWS_Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using TWS_Logger;
using System.Threading;
using System.Net.Sockets;
using Telvirex.TWS.ScriptService;
using Newtonsoft.Json;
using Telvirex.TWS.GenericClass;

namespace TWS_RulesWebSvc
{
    /// <summary>
    /// Description résumée de TWS_RulesWebSvc
    /// </summary>
    [WebService(Namespace = "http://tws.example/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class TWS_RulesWebSvc : WebService, IRulesService
    {
        /// <summary>
        /// Remote rules controller, used in preference to the local one. It stays null until the
        /// connect thread succeeds, and every SocketException handler resets it to null so
        /// GetRulesController falls back to the local controller.
        /// </summary>
        private static CScriptManager m_pScriptManager;
        /// <summary>
        /// Holds the most recently started connect thread; this class only assigns and starts it,
        /// and never joins it or reads it anywhere else.
        /// </summary>
        private static Thread m_ConnectThread;
        /// <summary>
        /// Raised only after a CScriptManager has passed RemotingTest. The SocketException handlers
        /// clear it so AddScriptMan may launch a new attempt.
        /// </summary>
        private static bool m_IsConnected;
        /// <summary>
        /// Raised by AddScriptMan before the thread starts and cleared at the end of
        /// ScriptManThreadProc on success or failure. While it is set, AddScriptMan does not start
        /// another attempt.
        /// </summary>
        private static bool m_IsConnecting;

        /// <summary>
        /// ASMX creates a service instance for each request, so this runs on every call, while the
        /// static connection fields keep their state across calls. Failures of CRemoting.Init or
        /// CFactory.Init are only logged, so the instance is still built and the web method still
        /// runs.
        /// </summary>
        public TWS_RulesWebSvc()
        {
            CLogger.Info("");
            try
            {
                SelleNia.CRemoting.Init(this);
                TWS_Factory.CFactory.Init();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, "Error while initializing CRemoting.Init()" );
            }
        }

        /// <summary>
        /// Starts a background attempt to reach the remote ScriptManager unless one is pending or
        /// already connected. It returns at once, so the request that triggered it keeps the
        /// controller it already used; only later requests can pick up the remote one.
        /// </summary>
        private void AddScriptMan()
        {
            CLogger.Info("");
            if (!m_IsConnecting && !m_IsConnected)
            {
                // Set before the thread starts, so a request arriving in the meantime sees a
                // pending attempt and does not launch a second thread.
                m_IsConnecting = true;
                m_ConnectThread = new Thread(ScriptManThreadProc);
                m_ConnectThread.Start();
                CLogger.Info("Thread started to connect to remote ScriptManager");
            }
        }
        /// <summary>
        /// Thread body: builds a CScriptManager and proves it with RemotingTest before storing it
        /// in m_pScriptManager. If anything throws, the field is left null and GetRulesController
        /// keeps serving the local controller.
        /// </summary>
        private void ScriptManThreadProc()
        {
            try
            {
                CLogger.Info("");
                if (!m_IsConnected)
                {
                    CScriptManager pScriptMan = new CScriptManager();
                    // If this throws, the two assignments below are skipped, so a manager that
                    // failed the test is never published.
                    pScriptMan.RemotingTest();
                    // Published before m_IsConnected is raised. GetRulesController looks only at
                    // this field, never at the flag.
                    m_pScriptManager = pScriptMan;
                    m_IsConnected = true;
                    CLogger.Info("Connected to remote ScriptManager");
                }
            }
            catch (SocketException ex)
            {
                // A socket failure clears both the manager and the connected flag, so the next
                // AddScriptMan call can try again.
                CLogger.Info("Fail to Connected to remote ScriptManager");
                m_pScriptManager = null;
                m_IsConnected = false;
                CLogger.Error(ex);
            }
            catch (Exception ex)
            {
                // Other failures also drop the manager, but this branch leaves m_IsConnected
                // untouched.
                CLogger.Info("Fail to Connected to remote ScriptManager");
                m_pScriptManager = null;
                CLogger.Error(ex);
            }
            // Reached on every path out of the try, whether it succeeded or failed, so a later
            // AddScriptMan call is never blocked by a finished attempt.
            m_IsConnecting = false;
        }
        /// <summary>
        /// Picks the controller for one call: the remote m_pScriptManager when it is set, else
        /// CContext.Controllers.Rules. It returns null only when that lookup throws. The caller's
        /// dereference then raises a NullReferenceException, which its generic catch turns into an
        /// ErrorMessage.
        /// </summary>
        private IRulesController GetRulesController()
        {
            CLogger.Info("");
            try
            {
                if (m_pScriptManager != null)
                {
                    CLogger.Info("Using remote ScriptManager");
                    return m_pScriptManager;
                }
                else
                {
                    CLogger.Info("Using local ScriptManager");
                    // Fallback whenever the remote manager is absent, including right after a
                    // SocketException handler cleared it, which is how the single retries reach
                    // the local controller.
                    return CContext.Controllers.Rules;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex, "Error while getting controller");
            }
            return null;
        }

        #region Legacy
        /// <summary>
        /// Saves a domain-level rule for an application. If the token is not the admin token or no
        /// application guid is found, nothing is saved and a fresh result with no error message is
        /// returned. A SocketException leads to exactly one retry with isRecursive set, which runs
        /// against the local controller because the handler has cleared the remote one.
        /// </summary>
        public CResult<CRule[]> SaveAdminRule(string applicationShortName, string guidToken, CRule rule, CMiniData[] whosGuid, bool isRecursive = false)
        {
            CResult<CRule[]> pResult = new CResult<CRule[]>();
            CLogger.Info("");

            try
            {
                // The short name is mapped to a guid, and the controller is only called when that
                // guid is non-empty.
                string applicationGuid = CTwsApplicationsGuids.Get(applicationShortName);

                // Plain string equality with the admin token: the comparison is case-sensitive and
                // no other token passes.
                if (guidToken == CContext.Controllers.Tokens.ADMIN_TOKEN && !string.IsNullOrEmpty(applicationGuid))
                {
                    // Admin rules take the domain guid as their user guid. A null rule throws
                    // here, and the generic catch reports it as an ErrorMessage.
                    rule.UserGuid = rule.DomainGuid;

                    // Caller-supplied authorizations never replace ones already on the rule; when
                    // used, the array is copied into a new list.
                    if (whosGuid != null && rule.AdminAuthorizations == null)
                    {
                        rule.AdminAuthorizations = new List<CMiniData>(whosGuid);
                    }

                    pResult = GetRulesController().SaveAdminRule(applicationGuid, rule);
                }


                // Reached only when nothing above threw, so each successful call may start a
                // reconnection to the remote ScriptManager.
                AddScriptMan();
            }
            catch (SocketException _ex)
            {
                // Clearing the manager makes the retry below resolve to the local controller.
                // Clearing the flag lets a later AddScriptMan call reconnect.
                m_pScriptManager = null;
                m_IsConnected = false;
                CLogger.Error(_ex);

                // The retry passes isRecursive = true, so it happens at most once. If the local
                // call also throws a SocketException, the retry returns its own empty result.
                if (!isRecursive)
                    pResult = SaveAdminRule(applicationShortName, guidToken, rule, whosGuid, true);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                // Any other failure is returned in the result rather than propagated to the SOAP
                // client.
                pResult.ErrorMessage = ex.Message;
            }

            return pResult;
        }

        /// <summary>
        /// SOAP entry point that hides the isRecursive parameter, so every client request starts as
        /// a first attempt.
        /// </summary>
        [WebMethod]
        public CResult<CRule[]> TWS_SaveAdminRule(string applicationShortName, string guidToken, CRule rule, CMiniData[] whosGuid)
        {
            CLogger.Info("");
            return SaveAdminRule(applicationShortName, guidToken, rule, whosGuid);
        }

        /// <summary>
        /// Lists the admin rules of one domain for an application. It uses the same admin-token and
        /// application-guid gate, socket fallback and single retry as SaveAdminRule.
        /// </summary>
        CResult<CRule[]> GetAdminRules(string applicationShortName, string guidToken, string guidDomain, bool isRecursive = false)
        {
            CResult<CRule[]> pResult = new CResult<CRule[]>();
            CLogger.Info("");

            try
            {
                string applicationGuid = CTwsApplicationsGuids.Get(applicationShortName);

                if (guidToken == CContext.Controllers.Tokens.ADMIN_TOKEN && !string.IsNullOrEmpty(applicationGuid))
                {
                    pResult = GetRulesController().GetAdminRules(applicationGuid, guidDomain);
                }


                AddScriptMan();
            }
            catch (SocketException _ex)
            {
                m_pScriptManager = null;
                m_IsConnected = false;
                CLogger.Error(_ex);

                if (!isRecursive)
                    pResult = GetAdminRules(applicationShortName, guidToken, guidDomain, true);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                pResult.ErrorMessage = ex.Message;
            }

            return pResult;
        }

        /// <summary>
        /// Exposes GetAdminRules to SOAP clients without its retry flag.
        /// </summary>
        [WebMethod]
        public CResult<CRule[]> TWS_GetAdminRules(string applicationShortName, string guidToken, string guidDomain)
        {
            CLogger.Info("");
            return GetAdminRules(applicationShortName, guidToken, guidDomain);
        }

        /// <summary>
        /// Sets the activation state of one admin rule in a domain. A rejected token or unknown
        /// application gives an empty result with no error message, and a socket error gives one
        /// local retry.
        /// </summary>
        CResult<CRule[]> SetAdminActivationState(string applicationShortName, string guidToken, string guidDomain, string guidRule, ERuleActivationState state, bool isRecursive = false)
        {
            CResult<CRule[]> pResult = new CResult<CRule[]>();
            CLogger.Info("");

            try
            {
                string applicationGuid = CTwsApplicationsGuids.Get(applicationShortName);

                if (guidToken == CContext.Controllers.Tokens.ADMIN_TOKEN && !string.IsNullOrEmpty(applicationGuid))
                {
                    pResult = GetRulesController().SetAdminActivationState(applicationGuid, guidDomain, guidRule, state);
                }


                AddScriptMan();
            }
            catch (SocketException _ex)
            {
                m_pScriptManager = null;
                m_IsConnected = false;
                CLogger.Error(_ex);

                if (!isRecursive)
                    pResult = SetAdminActivationState(applicationShortName, guidToken, guidDomain, guidRule, state, true);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                pResult.ErrorMessage = ex.Message;
            }

            return pResult;
        }

        /// <summary>
        /// Exposes SetAdminActivationState without its retry flag.
        /// </summary>
        [WebMethod]
        public CResult<CRule[]> TWS_SetAdminActivationState(string applicationShortName, string guidToken, string guidDomain, string guidRule, ERuleActivationState state)
        {
            CLogger.Info("");
            return SetAdminActivationState(applicationShortName, guidToken, guidDomain, guidRule, state);
        }

        /// <summary>
        /// Deletes every admin rule of a domain for an application, guarded by the admin token and
        /// a non-empty application guid, with the usual single socket retry.
        /// </summary>
        CResult<CRule[]> DeleteAdminRules(string applicationShortName, string guidToken, string guidDomain, bool isRecursive = false)
        {
            CResult<CRule[]> pResult = new CResult<CRule[]>();
            CLogger.Info("");

            try
            {
                string applicationGuid = CTwsApplicationsGuids.Get(applicationShortName);

                if (guidToken == CContext.Controllers.Tokens.ADMIN_TOKEN && !string.IsNullOrEmpty(applicationGuid))
                {
                    pResult = GetRulesController().DeleteAdminRules(applicationGuid, guidDomain);
                }


                AddScriptMan();
            }
            catch (SocketException _ex)
            {
                m_pScriptManager = null;
                m_IsConnected = false;
                CLogger.Error(_ex);

                if (!isRecursive)
                    pResult = DeleteAdminRules(applicationShortName, guidToken, guidDomain, true);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                pResult.ErrorMessage = ex.Message;
            }

            return pResult;
        }

        /// <summary>
        /// Exposes DeleteAdminRules without its retry flag.
        /// </summary>
        [WebMethod]
        public CResult<CRule[]> TWS_DeleteAdminRules(string applicationShortName, string guidToken, string guidDomain)
        {
            CLogger.Info("");
            return DeleteAdminRules(applicationShortName, guidToken, guidDomain);
        }

        /// <summary>
        /// Deletes one admin rule, identified by guidRule within guidDomain, with the same gate and
        /// retry as the other admin operations.
        /// </summary>
        CResult<CRule[]> DeleteAdminRule(string applicationShortName, string guidToken, string guidDomain, string guidRule, bool isRecursive = false)
        {
            CResult<CRule[]> pResult = new CResult<CRule[]>();
            CLogger.Info("");

            try
            {
                string applicationGuid = CTwsApplicationsGuids.Get(applicationShortName);

                if (guidToken == CContext.Controllers.Tokens.ADMIN_TOKEN && !string.IsNullOrEmpty(applicationGuid))
                {
                    pResult = GetRulesController().DeleteAdminRule(applicationGuid, guidDomain, guidRule);
                }


                AddScriptMan();
            }
            catch (SocketException _ex)
            {
                m_pScriptManager = null;
                m_IsConnected = false;
                CLogger.Error(_ex);

                if (!isRecursive)
                    pResult = DeleteAdminRule(applicationShortName, guidToken, guidDomain, guidRule, true);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                pResult.ErrorMessage = ex.Message;
            }

            return pResult;
        }

        /// <summary>
        /// Exposes DeleteAdminRule without its retry flag.
        /// </summary>
        [WebMethod]
        public CResult<CRule[]> TWS_DeleteAdminRule(string applicationShortName, string guidToken, string guidDomain, string guidRule)
        {
            CLogger.Info("");
            return DeleteAdminRule(applicationShortName, guidToken, guidDomain, guidRule);
        }

        /// <summary>
        /// Loads a user contact's rule profile for an application. There is no token check here. It
        /// only requires a non-empty contact guid and a non-empty application guid; otherwise it
        /// returns a fresh, empty result. Callers either resolve the contact from a token first or
        /// pass a contact guid directly.
        /// </summary>
        CResult<CProfile> GetUserRules(string applicationShortName, string guidProfile, string guidUserContact, bool isRecursive = false)
        {
            CResult<CProfile> pResult = new CResult<CProfile>();
            CLogger.Info("GetUserRules user contact=" + guidUserContact);

            try
            {
                string applicationGuid = CTwsApplicationsGuids.Get(applicationShortName);
                if (!string.IsNullOrEmpty(guidUserContact) && !string.IsNullOrEmpty(applicationGuid))
                {
                    pResult = GetRulesController().GetUserRules(applicationGuid, guidProfile, guidUserContact);
                }
                // Writes a separator to the console, which is a separate channel from CLogger.
                Console.WriteLine("  -- "
                        + Environment.NewLine);


                AddScriptMan();
            }
            catch (SocketException _ex)
            {
                m_pScriptManager = null;
                m_IsConnected = false;

                Console.WriteLine("  -- SocketException"
                        + Environment.NewLine);
                CLogger.Error(_ex);
                // The single retry runs against the local controller, because m_pScriptManager was
                // cleared just above.
                if (!isRecursive)
                    pResult = GetUserRules(applicationShortName, guidProfile, guidUserContact, true);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                pResult.ErrorMessage = ex.Message;
            }

            return pResult;
        }

        /// <summary>
        /// Resolves the token to a user guid and passes it to GetUserRules as the contact. If the
        /// lookup yields a null or empty guid, GetUserRules returns an empty result. Socket
        /// failures are handled inside GetUserRules, so this catch only sees other exceptions, such
        /// as ones from the token lookup.
        /// </summary>
        CResult<CProfile> GetUserRulesFromToken(string applicationShortName, string guidProfile, string guidToken, bool isRecursive = false)
        {
            CResult<CProfile> pResult = new CResult<CProfile>();
            CLogger.Info("");

            try
            {
                // Récupération GUID User depuis table Token
                string guidUserContact = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                CLogger.Info("GetUserGuidByToken() UserGuid=" + guidUserContact);
                pResult = GetUserRules(applicationShortName, guidProfile, guidUserContact, isRecursive);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                pResult.ErrorMessage = ex.Message;
            }

            return pResult;
        }

        /// <summary>
        /// Returns the name of the contact's first BISOU rule, optionally followed by its forward
        /// number. The chain runs: token to user, the user's ShareGroup parameter, the contact's
        /// group guids, groups whose name equals ShareGroup ignoring case, then the contact's
        /// active rules. Each step that finds nothing sets its own EError code in ErrorMessage.
        /// </summary>
        [WebMethod]
        public CResult<string> TWS_GetTopUserRuleSharedName(string guidToken, string guidUserContact)
        {
            CResult<string> pResult = new CResult<string>();

            try
            {
                // Récupération GUID User depuis table Token
                string guidUser = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                CLogger.Info("GetUserGuidByToken() UserGuid=" + guidUser + " UserContactGuid=" + guidUserContact);
                // ShareGroup is read for the token's user and the active profile, with an empty
                // default. An empty value ends the request with NO_USER_GROUP.
                string shareGroup = CContext.Controllers.Parameters.GetValue<string>("ShareGroup", "", guidUser, ERuleProfileGuid.GetString(ERuleProfileGuid.ACTIVE));

                if (!string.IsNullOrEmpty(shareGroup))
                {
                    CLogger.Info("Sharegroup:" + shareGroup + " UserGuid=" + guidUser + " UserContactGuid=" + guidUserContact);
                    // Group membership is looked up for the contact, not for the token's user.
                    string[] guidsGroups = CContext.Controllers.Admin.GetGroupsGuidsByUser(guidUserContact);

                    if (guidsGroups != null && guidsGroups.Length > 0)
                    {
                        CLogger.Info("Groups numbers:" + guidsGroups.Length + " UserGuid=" + guidUser + " UserContactGuid=" + guidUserContact);
                        IQueryable<CGroup> qGroups = CContext.Database.Queryable<CGroup>();
                        // Both sides are upper-cased, so a ShareGroup of "support" matches a group
                        // named "Support".
                        IEnumerable<CGroup> pGroups = qGroups.Where(n => n.Name.ToUpper() == shareGroup.ToUpper());
                        if (pGroups != null && pGroups.Count() > 0)
                        {
                            // Only the first matching group that the contact belongs to is used;
                            // the break below ends the loop after it.
                            foreach (CGroup pGroup in pGroups)
                            {
                                if (guidsGroups.Contains(pGroup.Guid))
                                {
                                    // The active-profile string is passed in GetUserRules's first
                                    // parameter with an empty profile guid, and isRecursive is
                                    // false so a socket failure can still be retried once.
                                    CResult<CProfile> pProfileResult = GetUserRules(ERuleProfileGuid.GetString(ERuleProfileGuid.ACTIVE), "", guidUserContact, false);
                                    if (!pProfileResult.Ok)
                                    {
                                        pResult.ErrorMessage = pProfileResult.ErrorMessage;
                                    }
                                    else
                                    {
                                        if (pProfileResult.Result != null)
                                        {
                                            if (pProfileResult.Result.Rules != null && pProfileResult.Result.Rules.Count > 0)
                                            {
                                                // The top rule is the first rule, in list order,
                                                // whose activation state is BISOU.
                                                CRule pTopRule = pProfileResult.Result.Rules.FirstOrDefault(r => r.ActivationState == ERuleActivationState.BISOU);
                                                if (pTopRule != null)
                                                {
                                                    // ShareRedir is read for the contact and defaults to
                                                    // true. Example: a rule named "Office" with forward
                                                    // number "1234" yields "Office#1234" when ShareRedir
                                                    // is true and "Office" when it is false.
                                                    bool isRedir = CContext.Controllers.Parameters.GetValue<bool>("ShareRedir", true, guidUserContact, ERuleProfileGuid.GetString(ERuleProfileGuid.ACTIVE));
                                                    pResult.Result = pTopRule.Name + (isRedir ? "#" + pTopRule.ForwardNumber : "");
                                                }
                                            }
                                        }
                                        // Covers both a profile with no BISOU rule and a profile
                                        // or rule list that is null or empty.
                                        if (string.IsNullOrEmpty(pResult.Result))
                                        {
                                            pResult.ErrorMessage = EError.NO_BISOU_RULE.ToString() + " - TWS_GetUserRules user contact=" + guidUserContact;
                                        }
                                    }

                                    // The trailing boolean logs true when the profile result, its
                                    // profile or its rule list was missing.
                                    CLogger.Info("GetUserGuidByToken() UserGuid=" + guidUser + " UserContactGuid=" + guidUserContact + " Rule=" + pResult.Result + " profileResult=" + (pProfileResult == null || pProfileResult.Result == null || pProfileResult.Result.Rules == null));
                                    break;
                                }
                            }
                            // When none of the matching groups is among the contact's groups, the
                            // loop ends without setting anything, and this branch reports
                            // NO_GROUP_NAME.
                            if (pResult.Ok && string.IsNullOrEmpty(pResult.Result))
                            {
                                pResult.ErrorMessage = EError.NO_GROUP_NAME.ToString() + " - TWS_GetUserRules user contact=" + guidUserContact;
                            }
                        }
                        else
                        {
                            // No group carries the ShareGroup name at all.
                            pResult.ErrorMessage = EError.NO_GROUP_NAME.ToString() + " - TWS_GetUserRules user contact=" + guidUserContact;
                        }
                    }
                    else
                    {
                        // The contact belongs to no group, or the membership lookup returned null.
                        pResult.ErrorMessage = EError.NO_USER_GROUP.ToString() + " - TWS_GetUserRules user contact=" + guidUserContact;
                    }
                }
                else
                {
                    pResult.ErrorMessage = EError.NO_USER_GROUP.ToString() + " - TWS_GetUserRules user contact=" + guidUserContact;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                pResult.ErrorMessage = ex.Message;
            }

            // Every failure is logged again at info level together with the contact guid.
            if (!pResult.Ok)
            {
                CLogger.Info("TWS_GetUserRules user contact=" + guidUserContact + " error=" + pResult.ErrorMessage);
            }

            return pResult;
        }

        /// <summary>
        /// Follows the same token, ShareGroup, group and BISOU-rule chain as
        /// TWS_GetTopUserRuleSharedName and sets the same error codes. Instead of a plain name it
        /// returns an SRuleState, built from the rule's guid, name, forward number and activation
        /// state, serialized to JSON.
        /// </summary>
        [WebMethod]
        public CResult<string> TWS_GetTopUserRuleState(string guidToken, string guidUserContact)
        {
            CResult<string> pResult = new CResult<string>();

            try
            {
                // Récupération GUID User depuis table Token
                string guidUser = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                CLogger.Info("GetUserGuidByToken() UserGuid=" + guidUser + " UserContactGuid=" + guidUserContact);
                string shareGroup = CContext.Controllers.Parameters.GetValue<string>("ShareGroup", "", guidUser, ERuleProfileGuid.GetString(ERuleProfileGuid.ACTIVE));

                if (!string.IsNullOrEmpty(shareGroup))
                {
                    CLogger.Info("Sharegroup:" + shareGroup + " UserGuid=" + guidUser + " UserContactGuid=" + guidUserContact);
                    string[] guidsGroups = CContext.Controllers.Admin.GetGroupsGuidsByUser(guidUserContact);

                    if (guidsGroups != null && guidsGroups.Length > 0)
                    {
                        CLogger.Info("Groups numbers:" + guidsGroups.Length + " UserGuid=" + guidUser + " UserContactGuid=" + guidUserContact);
                        IQueryable<CGroup> qGroups = CContext.Database.Queryable<CGroup>();
                        IEnumerable<CGroup> pGroups = qGroups.Where(n => n.Name.ToUpper() == shareGroup.ToUpper());
                        if (pGroups != null && pGroups.Count() > 0)
                        {
                            foreach (CGroup pGroup in pGroups)
                            {
                                if (guidsGroups.Contains(pGroup.Guid))
                                {
                                    CResult<CProfile> pProfileResult = GetUserRules(ERuleProfileGuid.GetString(ERuleProfileGuid.ACTIVE), "", guidUserContact, false);
                                    if (!pProfileResult.Ok)
                                    {
                                        pResult.ErrorMessage = pProfileResult.ErrorMessage;
                                    }
                                    else
                                    {
                                        if (pProfileResult.Result != null)
                                        {
                                            if (pProfileResult.Result.Rules != null && pProfileResult.Result.Rules.Count > 0)
                                            {
                                                CRule pTopRule = pProfileResult.Result.Rules.FirstOrDefault(r => r.ActivationState == ERuleActivationState.BISOU);
                                                if (pTopRule != null)
                                                {
                                                    bool isRedir = CContext.Controllers.Parameters.GetValue<bool>("ShareRedir", true, guidUserContact, ERuleProfileGuid.GetString(ERuleProfileGuid.ACTIVE));
                                                    // With ShareRedir false, the forward number is
                                                    // replaced by an empty string rather than left out.
                                                    SRuleState rule = new SRuleState(pTopRule.Guid, pTopRule.Name, isRedir ? pTopRule.ForwardNumber : "", pTopRule.ActivationState);
                                                    // Json.NET produces the text, so Result holds JSON
                                                    // that the caller must parse.
                                                    pResult.Result = JsonConvert.SerializeObject(rule);
                                                }
                                            }
                                        }
                                        if (string.IsNullOrEmpty(pResult.Result))
                                        {
                                            pResult.ErrorMessage = EError.NO_BISOU_RULE.ToString() + " - TWS_GetUserRules user contact=" + guidUserContact;
                                        }
                                    }

                                    CLogger.Info("GetUserGuidByToken() UserGuid=" + guidUser + " UserContactGuid=" + guidUserContact + " Rule=" + pResult.Result + " profileResult=" + (pProfileResult == null || pProfileResult.Result == null || pProfileResult.Result.Rules == null));
                                    break;
                                }
                            }
                            if (pResult.Ok && string.IsNullOrEmpty(pResult.Result))
                            {
                                pResult.ErrorMessage = EError.NO_GROUP_NAME.ToString() + " - TWS_GetUserRules user contact=" + guidUserContact;
                            }
                        }
                        else
                        {
                            pResult.ErrorMessage = EError.NO_GROUP_NAME.ToString() + " - TWS_GetUserRules user contact=" + guidUserContact;
                        }
                    }
                    else
                    {
                        pResult.ErrorMessage = EError.NO_USER_GROUP.ToString() + " - TWS_GetUserRules user contact=" + guidUserContact;
                    }
                }
                else
                {
                    pResult.ErrorMessage = EError.NO_USER_GROUP.ToString() + " - TWS_GetUserRules user contact=" + guidUserContact;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                pResult.ErrorMessage = ex.Message;
            }

            if (!pResult.Ok)
            {
                CLogger.Info("TWS_GetUserRules user contact=" + guidUserContact + " error=" + pResult.ErrorMessage);
            }

            return pResult;
        }

        /// <summary>
        /// Token-based entry point; GetUserRulesFromToken turns the token into the contact guid.
        /// </summary>
        [WebMethod]
        public CResult<CProfile> TWS_GetUserRules(string applicationShortName, string guidProfile, string guidToken)
        {
            CLogger.Info("");
            return GetUserRulesFromToken(applicationShortName, guidProfile, guidToken);
        }

        /// <summary>
        /// Returns the model rules of a domain to any caller whose token resolves to a non-empty
        /// user guid. That user guid is only a gate; the controller receives just the domain guid.
        /// With no user, the result is empty and carries no error message.
        /// </summary>
        CResult<CRule[]> GetModelRules(string guidToken, string domainGuid, bool isRecursive = false)
        {
            CResult<CRule[]> pResult = new CResult<CRule[]>();
            CLogger.Info("");

            try
            {
                string guidUser = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                if (!string.IsNullOrEmpty(guidUser))
                {
                    pResult = GetRulesController().GetModelRules(domainGuid);
                }

                AddScriptMan();
            }
            catch (SocketException _ex)
            {
                m_pScriptManager = null;
                m_IsConnected = false;
                CLogger.Error(_ex);

                if (!isRecursive)
                    pResult = GetModelRules(guidToken, domainGuid, true);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                pResult.ErrorMessage = ex.Message;
            }

            return pResult;
        }

        /// <summary>
        /// Exposes GetModelRules without its retry flag.
        /// </summary>
        [WebMethod]
        public CResult<CRule[]> TWS_GetModelRules(string guidToken, string domainGuid)
        {
            CLogger.Info("");
            return GetModelRules(guidToken, domainGuid);
        }

        /// <summary>
        /// Saves a user rule in a profile. It requires a resolved user and a non-empty application
        /// guid; otherwise nothing is saved and the result is empty. On a socket error it retries
        /// once with isRecursive set, through the local controller.
        /// </summary>
        public CResult<CProfile> SaveRule(string applicationShortName, string guidProfile, string guidToken, CRule rule, bool isRecursive = false)
        {
            CResult<CProfile> pResult = new CResult<CProfile>();
            CLogger.Info("");

            try
            {
                // Récupération GUID User depuis table Token
                string guidUser = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                string applicationGuid = CTwsApplicationsGuids.Get(applicationShortName);
                CLogger.Info("SaveRule -- user Id -- guidUser=" + guidUser);
                if (!string.IsNullOrEmpty(guidUser) && !string.IsNullOrEmpty(applicationGuid))
                {
                    if (rule != null)
                    {
                        // Before saving, any UserGuid sent by the client is overwritten with the
                        // user resolved from the token. A null rule is still passed on to the
                        // controller.
                        rule.UserGuid = guidUser;
                    }

                    pResult = GetRulesController().SaveRule(applicationGuid, guidProfile, rule);
                }

                CLogger.Info("SetActivationState -- end -- guidUser=" + guidUser);
                AddScriptMan();
            }
            catch (SocketException _ex)
            {
                m_pScriptManager = null;
                m_IsConnected = false;
                CLogger.Error(_ex);

                if (!isRecursive)
                    pResult = SaveRule(applicationShortName, guidProfile, guidToken, rule, true);

            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                pResult.ErrorMessage = ex.Message;
            }

            return pResult;
        }

        /// <summary>
        /// Exposes SaveRule without its retry flag.
        /// </summary>
        [WebMethod]
        public CResult<CProfile> TWS_SaveRule(string applicationShortName, string guidProfile, string guidToken, CRule rule)
        {
            CLogger.Info("");
            return SaveRule(applicationShortName, guidProfile, guidToken, rule);
        }

        /// <summary>
        /// Changes the activation state of one rule of the token's user in a profile. It requires
        /// both a resolved user and a non-empty application guid, and otherwise returns an empty
        /// result.
        /// </summary>
        CResult<CProfile> SetActivationState(string applicationShortName, string guidProfile, string guidToken, string guidRule, ERuleActivationState state, bool isRecursive = false)
        {
            CResult<CProfile> pResult = new CResult<CProfile>();
            CLogger.Info("");

            try
            {
                // Récupération GUID User depuis table Token
                string guidUser = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                string applicationGuid = CTwsApplicationsGuids.Get(applicationShortName);
                CLogger.Info("GetUserGuidByToken() UserGuid=" + guidUser);
                if (!string.IsNullOrEmpty(guidUser) && !string.IsNullOrEmpty(applicationGuid))
                {
                    // The controller receives the resolved user guid, not the token, to identify
                    // whose rule changes.
                    pResult = GetRulesController().SetActivationState(applicationGuid, guidProfile, guidUser, guidRule, state);
                }

                CLogger.Info("SetActivationState -- end -- guidUser=" + guidUser);
                AddScriptMan();
            }
            catch (SocketException _ex)
            {
                m_pScriptManager = null;
                m_IsConnected = false;
                CLogger.Error(_ex);

                if (!isRecursive)
                    pResult = SetActivationState(applicationShortName, guidProfile, guidToken, guidRule, state, true);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                pResult.ErrorMessage = ex.Message;
            }

            return pResult;
        }

        /// <summary>
        /// Exposes SetActivationState without its retry flag.
        /// </summary>
        [WebMethod]
        public CResult<CProfile> TWS_SetActivationState(string applicationShortName, string guidProfile, string guidToken, string guidRule, ERuleActivationState state)
        {
            CLogger.Info("");
            return SetActivationState(applicationShortName, guidProfile, guidToken, guidRule, state);
        }

        /// <summary>
        /// Deletes all rules of the token's user in a profile. Only the user guid is tested before
        /// the call, not the application guid.
        /// </summary>
        CResult<CProfile> DeleteRules(string applicationShortName, string guidProfile, string guidToken, bool isRecursive = false)
        {
            CResult<CProfile> pResult = new CResult<CProfile>();
            CLogger.Info("");

            try
            {
                // Récupération GUID User depuis table Token
                string guidUser = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                string applicationGuid = CTwsApplicationsGuids.Get(applicationShortName);
                CLogger.Info("GetUserGuidByToken() UserGuid=" + guidUser);

                if (!string.IsNullOrEmpty(guidUser))
                {
                    // applicationGuid may be null or empty here, because it is passed on untested.
                    pResult = GetRulesController().DeleteRules(applicationGuid, guidProfile, guidUser);
                }

                CLogger.Info("SetActivationState -- end -- guidUser=" + guidUser);
                AddScriptMan();
            }
            catch (SocketException _ex)
            {
                m_pScriptManager = null;
                m_IsConnected = false;
                CLogger.Error(_ex);

                if (!isRecursive)
                    pResult = DeleteRules(applicationShortName, guidProfile, guidToken, true);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                pResult.ErrorMessage = ex.Message;
            }

            return pResult;
        }

        /// <summary>
        /// Exposes DeleteRules without its retry flag.
        /// </summary>
        [WebMethod]
        public CResult<CProfile> TWS_DeleteRules(string applicationShortName, string guidProfile, string guidToken)
        {
            CLogger.Info("");
            return DeleteRules(applicationShortName, guidProfile, guidToken);
        }

        /// <summary>
        /// Deletes one rule of the token's user. Like DeleteRules, it tests only the user guid and
        /// passes the application guid on as looked up.
        /// </summary>
        CResult<CProfile> DeleteRule(string applicationShortName, string guidProfile, string guidToken, string guidRule, bool isRecursive = false)
        {
            CResult<CProfile> pResult = new CResult<CProfile>();
            CLogger.Info("");

            try
            {
                // Récupération GUID User depuis table Token
                string guidUser = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                string applicationGuid = CTwsApplicationsGuids.Get(applicationShortName);
                CLogger.Info("GetUserGuidByToken() UserGuid=" + guidUser);

                if (!string.IsNullOrEmpty(guidUser))
                {
                    pResult = GetRulesController().DeleteRule(applicationGuid, guidProfile, guidUser, guidRule);
                }

                CLogger.Info("SetActivationState -- end -- guidUser=" + guidUser);
                AddScriptMan();
            }
            catch (SocketException _ex)
            {
                m_pScriptManager = null;
                m_IsConnected = false;
                CLogger.Error( _ex);

                if (!isRecursive)
                    pResult = DeleteRule(applicationShortName, guidProfile, guidToken, guidRule, true);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                pResult.ErrorMessage = ex.Message;
            }

            return pResult;
        }

        /// <summary>
        /// Exposes DeleteRule without its retry flag.
        /// </summary>
        [WebMethod]
        public CResult<CProfile> TWS_DeleteRule(string applicationShortName, string guidProfile, string guidToken, string guidRule)
        {
            CLogger.Info("");
            return DeleteRule(applicationShortName, guidProfile, guidToken, guidRule);
        }

        /// <summary>
        /// Passes the token's user guid, an empty string and null to
        /// VerifyUserRulesAndPBXForwardSetAndCreate. There is no check that the token resolved to a
        /// user, and AddScriptMan is not called, so this path never starts a reconnection. The same
        /// holds for the profile operations that follow.
        /// </summary>
        CResult VerifyUserPBXForwards(string guidToken, bool isRecursive = false)
        {
            CResult pResult = new CResult();
            CLogger.Info("");

            try
            {
                // Récupération GUID User depuis table Token
                string guidUser = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                CLogger.Info("GetUserGuidByToken() UserGuid=" + guidUser);
                pResult = GetRulesController().VerifyUserRulesAndPBXForwardSetAndCreate(guidUser, string.Empty, null);
            }
            catch (SocketException _ex)
            {
                m_pScriptManager = null;
                m_IsConnected = false;
                CLogger.Error(_ex);
                if (!isRecursive)
                    pResult = VerifyUserPBXForwards(guidToken, true);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                pResult.ErrorMessage = ex.Message;
            }

            return pResult;
        }

        /// <summary>
        /// Exposes VerifyUserPBXForwards without its retry flag.
        /// </summary>
        [WebMethod]
        public CResult TWS_VerifyUserPBXForwards(string guidToken)
        {
            CLogger.Info("");
            return VerifyUserPBXForwards(guidToken);
        }

        /// <summary>
        /// Returns the profiles of the token's user. The resolved guid is passed on without an
        /// emptiness check, with one local retry on a socket error.
        /// </summary>
        CResult<CProfile[]> GetProfiles(string guidToken, bool isRecursive = false)
        {
            CResult<CProfile[]> pResult = new CResult<CProfile[]>();
            CLogger.Info("");

            try
            {
                // Récupération GUID User depuis table Token
                string guidUser = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                CLogger.Info("GetUserGuidByToken() UserGuid=" + guidUser);
                pResult = GetRulesController().GetProfiles(guidUser);
            }
            catch (SocketException _ex)
            {
                m_pScriptManager = null;
                m_IsConnected = false;
                CLogger.Error(_ex);
                if (!isRecursive)
                    pResult = GetProfiles(guidToken, true);
            }
            catch (Exception ex)
            {

                CLogger.Error( ex);
                pResult.ErrorMessage = ex.Message;
            }

            return pResult;
        }

        /// <summary>
        /// Exposes GetProfiles without its retry flag.
        /// </summary>
        [WebMethod]
        public CResult<CProfile[]> TWS_GetProfiles(string guidToken)
        {
            CLogger.Info("");
            return GetProfiles(guidToken);
        }

        /// <summary>
        /// Makes guidProfile the active profile of the token's user. The user guid is unchecked,
        /// and a socket error gives one local retry.
        /// </summary>
        CResult<CProfile> SetActiveProfile(string guidToken, string guidProfile, bool isRecursive = false)
        {
            CResult<CProfile> pResult = new CResult<CProfile>();
            CLogger.Info("");

            try
            {
                // Récupération GUID User depuis table Token
                string guidUser = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                CLogger.Info("GetUserGuidByToken() UserGuid=" + guidUser);
                pResult = GetRulesController().SetActiveProfile(guidUser, guidProfile);
            }
            catch (SocketException _ex)
            {
                m_pScriptManager = null;
                m_IsConnected = false;
                CLogger.Error(_ex);

                if (!isRecursive)
                    pResult = SetActiveProfile(guidToken, guidProfile, true);
            }
            catch (Exception ex)
            {

                CLogger.Error(ex);
                pResult.ErrorMessage = ex.Message;
            }

            return pResult;
        }

        /// <summary>
        /// Exposes SetActiveProfile without its retry flag.
        /// </summary>
        [WebMethod]
        public CResult<CProfile> TWS_SetActiveProfile(string guidToken, string guidProfile)
        {
            CLogger.Info("");
            return SetActiveProfile(guidToken, guidProfile);
        }

        /// <summary>
        /// Saves a profile for the token's user through the current controller. The user guid is
        /// passed on unchecked, and a socket error gives one retry with isRecursive set.
        /// </summary>
        CResult<CProfile> SaveProfile(string guidToken, CProfile profile, bool isRecursive = false)
        {
            CResult<CProfile> pResult = new CResult<CProfile>();
            CLogger.Info("");

            try
            {
                // Récupération GUID User depuis table Token
                string guidUser = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                CLogger.Info("GetUserGuidByToken() UserGuid=" + guidUser);
                pResult = GetRulesController().SaveProfile(guidUser, profile);
            }
            catch (SocketException _ex)
            {
                m_pScriptManager = null;
                m_IsConnected = false;
                CLogger.Error(_ex);

                if (!isRecursive)
                    pResult = SaveProfile(guidToken, profile, true);
            }
            catch (Exception ex)
            {

                CLogger.Error(ex);
                pResult.ErrorMessage = ex.Message;
            }

            return pResult;
        }

        /// <summary>
        /// Exposes SetOutNumberInProfile without its retry flag; unlike most entry points it logs
        /// nothing itself.
        /// </summary>
        [WebMethod]
        public CResult<CProfile> TWS_SetOutNumberInProfile(string guidToken, string guidProfile, string outNumber)
        {
            return SetOutNumberInProfile(guidToken, guidProfile, outNumber);
        }

        /// <summary>
        /// Stores outNumber in one profile of the token's user. It uses the same unchecked user
        /// guid, socket fallback and single retry as the other profile operations.
        /// </summary>
        CResult<CProfile> SetOutNumberInProfile(string guidToken, string guidProfile, string outNumber, bool isRecursive = false)
        {
            CResult<CProfile> pResult = new CResult<CProfile>();
            CLogger.Info("");

            try
            {
                // Récupération GUID User depuis table Token
                string guidUser = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                CLogger.Info("GetUserGuidByToken() UserGuid=" + guidUser);
                pResult = GetRulesController().SetOutNumberInProfile(guidUser, guidProfile, outNumber);
            }
            catch (SocketException _ex)
            {
                m_pScriptManager = null;
                m_IsConnected = false;
                CLogger.Error(_ex);

                if (!isRecursive)
                    pResult = SetOutNumberInProfile(guidToken, guidProfile, outNumber, true);
            }
            catch (Exception ex)
            {

                CLogger.Error(ex);
                pResult.ErrorMessage = ex.Message;
            }

            return pResult;
        }

        /// <summary>
        /// Exposes SaveProfile without its retry flag.
        /// </summary>
        [WebMethod]
        public CResult<CProfile> TWS_SaveProfile(string guidToken, CProfile profile)
        {
            return SaveProfile(guidToken, profile);
        }

        /// <summary>
        /// Deletes one profile of the token's user. It returns the non-generic CResult, so a
        /// success carries no data, only the absence of an error.
        /// </summary>
        CResult DeleteProfile(string guidToken, string guidProfile, bool isRecursive = false)
        {
            CResult pResult = new CResult();
            CLogger.Info("");

            try
            {
                // Récupération GUID User depuis table Token
                string guidUser = CContext.Controllers.Tokens.GetUserGuidByToken(guidToken);
                CLogger.Info("SetActivationState -- end -- guidUser=" + guidUser);
                pResult = GetRulesController().DeleteProfile(guidUser, guidProfile);
            }
            catch (SocketException _ex)
            {
                m_pScriptManager = null;
                m_IsConnected = false;
                CLogger.Error( _ex);
                // One retry only; by then the local controller handles it, because
                // m_pScriptManager is null.
                if (!isRecursive)
                    pResult = DeleteProfile(guidToken, guidProfile, true);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                pResult.ErrorMessage = ex.Message;
            }

            return pResult;
        }

        /// <summary>
        /// Exposes DeleteProfile without its retry flag.
        /// </summary>
        [WebMethod]
        public CResult TWS_DeleteProfile(string guidToken, string guidProfile)
        {
            return DeleteProfile(guidToken, guidProfile);
        }

        /// <summary>
        /// Goes straight to CContext.Controllers.User, bypassing the rules controller and its
        /// remote fallback, and passes the token through unresolved. On any exception it returns
        /// null rather than an error message, so clients must treat a null list as a failure.
        /// </summary>
        [WebMethod]
        public List<CMiniData> TWS_SearchForRulesFilter(string guidToken, EGuidType guidType, string search)
        {
            try
            {
                CLogger.Info("SearchForRulesFilter()");
                return CContext.Controllers.User.SearchForRulesFilter(guidToken, guidType, search);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }

        #endregion


    }
}
