/*
 * Wraps the rules web service client: the constructor records endpoint binding names and an
 * address template for the base class, and each method forwards its arguments unchanged to the
 * matching asynchronous client call and returns that call's task. Every call takes the shared
 * _locker, logs through CLogger.Info, then starts the request. The search call alone reshapes its
 * reply, turning it into an ObservableCollection.
 */
#region Using Directives

using System;
using System.Threading.Tasks;
using TWS_Database;
using Telvirex.TWS.GenericClass;
using System.Collections.ObjectModel;
using TWS_Logger;
using TWS_Constants;

#endregion

namespace ZenvoTec.WebManager.WebServices
{
    public class CRulesWebSvc : CBaseWebSvc<TWS_RulesService.RulesServiceClient>
    {
        public CRulesWebSvc(WEBSERVICES_CONNECTION_TYPE connectionType, string servername, int port) : base(connectionType, servername, port)
        {
            // One binding name is set for each transport; all three are assigned whatever
            // connectionType was passed in.
            binding_HTTP = "BasicHttpBinding_IRulesService";
            binding_HTTPS = "BasicHttpsBinding_IRulesService";
            binding_TCP = "NetTcpBinding_IRulesService";
            // Composite format string whose three slots sit in the scheme, host and port positions
            // of a URL.
            remoteAddress = "{0}://{1}:{2}/tws/TWS_RulesWebSvc/TWS_RulesWebSvc.asmx";
            // Runs after every field above has been assigned in this constructor.
            SetRemoteAddress();
        }

        public Task<CResult> TWS_DeleteProfile(string guidToken, string guidProfile)
        {
            // The lock covers only fetching Client and starting the request; the task completes
            // outside it, so requests can still overlap while in flight.
            lock( _locker)
            {
                CLogger.Info();

                return Client.TWS_DeleteProfileAsync(guidToken, guidProfile);
            }
        }
        /// <summary>
        /// Rule-level calls put guidToken third, after applicationShortName and guidProfile, so
        /// callers must keep this argument order.
        /// </summary>
        public Task<CResult<CProfile>> TWS_DeleteRule(string applicationShortName, string guidProfile, string guidToken, string guidRule)
        {
            lock( _locker)
            {
                CLogger.Info();

                return Client.TWS_DeleteRuleAsync(applicationShortName, guidProfile, guidToken, guidRule);
            }
        }

        public Task<CResult<string>> TWS_GetTopUserRuleSharedName(string guidToken, string guidUserContact)
        {
            lock( _locker)
            {
                CLogger.Info();

                return Client.TWS_GetTopUserRuleSharedNameAsync(guidToken, guidUserContact);
            }
        }
        public Task<CResult<CProfile>> TWS_GetUserRules(string applicationShortName, string guidProfile, string guidToken)
        {
            lock( _locker)
            {
                CLogger.Info();

                return Client.TWS_GetUserRulesAsync(applicationShortName, guidProfile, guidToken);
            }
        }
        public Task<CResult<CProfile>> TWS_SaveProfile(string guidToken, CProfile profile)
        {
            lock( _locker)
            {
                CLogger.Info();

                return Client.TWS_SaveProfileAsync(guidToken, profile);
            }
        }
        public Task<CResult<CProfile>> TWS_SaveRule(string applicationShortName, string guidProfile, string guidToken, CRule rule)
        {
            lock( _locker)
            {
                CLogger.Info();

                return Client.TWS_SaveRuleAsync(applicationShortName, guidProfile, guidToken, rule);
            }
        }

        public Task<ObservableCollection<CMiniData>> TWS_SearchForRulesFilter(string guidToken, EGuidType guidType, string search)
        {
            lock( _locker)
            {
                CLogger.Info();

                // A null reply stays null; if the request faults, reading t.Result throws inside
                // the continuation, so the returned task faults too.
                return Client.TWS_SearchForRulesFilterAsync(guidToken, guidType, search)
                    .ContinueWith(t => t.Result == null ? null : new ObservableCollection<CMiniData>(t.Result));
            }
        }
        public Task<CResult<CProfile>> TWS_SetActivationState(string applicationShortName, string guidProfile, string guidToken, string guidRule, ERuleActivationState state)
        {
            lock( _locker)
            {
                CLogger.Info();

                return Client.TWS_SetActivationStateAsync(applicationShortName, guidProfile, guidToken, guidRule, state);
            }
        }
        /// <summary>
        /// Profile-level calls such as this one take guidToken first, unlike the rule calls.
        /// </summary>
        public Task<CResult<CProfile>> TWS_SetActiveProfile(string guidToken, string guidProfile)
        {
            lock( _locker)
            {
                CLogger.Info();

                return Client.TWS_SetActiveProfileAsync(guidToken, guidProfile);
            }
        }
        public Task<CResult<CProfile>> TWS_SetOutNumberInProfile(string guidToken, string guidProfile, string outNumber)
        {
            lock( _locker)
            {
                CLogger.Info();

                return Client.TWS_SetOutNumberInProfileAsync(guidToken, guidProfile, outNumber);
            }
        }
    }
}
