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
    /// <summary>
    /// Wraps the event-based asynchronous client of the rules service so each operation returns a
    /// Task that finishes when the matching Completed event fires.
    /// </summary>
    public class CRulesWebSvc : CBaseWebSvc<TWS_RulesWebSvc.RulesServiceClient>
    {
        /// <summary>
        /// The base class receives the connection type, server name and port; the binding names and
        /// the address pattern are set here before SetRemoteAddress builds the endpoint from them.
        /// </summary>
        public CRulesWebSvc(WEBSERVICES_CONNECTION_TYPE connectionType, string servername, int port) : base(connectionType, servername, port)
        {
            binding_HTTP = "BasicHttpBinding_IRulesService";
            binding_HTTPS = "BasicHttpsBinding_IRulesService";
            binding_TCP = "NetTcpBinding_IRulesService";
            remoteAddress = "{0}://{1}:{2}/tws/TWS_RulesWebSvc/TWS_RulesWebSvc.asmx";
            // Runs last because it relies on the binding names and address pattern assigned above.
            SetRemoteAddress();
        }

        public Task<CResult> TWS_DeleteProfile(string guidToken, string guidProfile)
        {
            // The lock covers subscribing and starting the call, not the wait for the reply, so
            // two calls can still be in flight together on the shared client.
            lock( _locker)
            {
                CLogger.Info();

                // TrySet methods are used so that a second completion reaching an already finished
                // task is ignored rather than thrown.
                TaskCompletionSource<CResult> tcs = new TaskCompletionSource<CResult>();

                // Assigned null first so the lambda can refer to itself when it unsubscribes; a
                // delegate cannot name itself in its own initializer.
                EventHandler<TWS_RulesWebSvc.TWS_DeleteProfileCompletedEventArgs> eventHandler = null;

                // The handler removes itself in finally, so it runs for one completion only and a
                // throw while setting the task cannot leave it attached to later calls.
                eventHandler = (s, e) =>
                {
                    try
                    {
                        // Error is checked before Cancelled, so a call that both failed and was
                        // cancelled faults the task instead of cancelling it. Result is read only
                        // when neither holds, because reading it otherwise would throw.
                        if (e.Error != null)
                            tcs.TrySetException(e.Error);
                        else if (e.Cancelled)
                            tcs.TrySetCanceled();
                        else
                            tcs.TrySetResult(e.Result);
                    }
                    finally
                    {
                        // Every handler of this operation on the shared client sees each
                        // completion, so with two calls of the same kind in flight either handler
                        // may receive either reply.
                        Client.TWS_DeleteProfileCompleted -= eventHandler;
                    }
                };
                // Subscribing before starting the call keeps a completion that fires quickly from
                // being missed.
                Client.TWS_DeleteProfileCompleted += eventHandler;
                Client.TWS_DeleteProfileAsync(guidToken, guidProfile);

                // The task is returned while the call is still pending; the lock is released at
                // once and the caller awaits the reply outside it.
                return tcs.Task;
            }
        }
        /// <summary>
        /// Returns the profile as the service sends it back after the rule is removed.
        /// </summary>
        public Task<CResult<CProfile>> TWS_DeleteRule(string applicationShortName, string guidProfile, string guidToken, string guidRule)
        {
            lock( _locker)
            {
                CLogger.Info();

                TaskCompletionSource<CResult<CProfile>> tcs = new TaskCompletionSource<CResult<CProfile>>();

                EventHandler<TWS_RulesWebSvc.TWS_DeleteRuleCompletedEventArgs> eventHandler = null;

                eventHandler = (s, e) =>
                {
                    try
                    {
                        if (e.Error != null)
                            tcs.TrySetException(e.Error);
                        else if (e.Cancelled)
                            tcs.TrySetCanceled();
                        else
                            tcs.TrySetResult(e.Result);
                    }
                    finally
                    {
                        Client.TWS_DeleteRuleCompleted -= eventHandler;
                    }
                };
                Client.TWS_DeleteRuleCompleted += eventHandler;
                Client.TWS_DeleteRuleAsync(applicationShortName, guidProfile, guidToken, guidRule);

                return tcs.Task;
            }
        }

        /// <summary>
        /// Asks for the shared name of the top user rule for the given user contact.
        /// </summary>
        public Task<CResult<string>> TWS_GetTopUserRuleSharedName(string guidToken, string guidUserContact)
        {
            lock( _locker)
            {
                CLogger.Info();

                TaskCompletionSource<CResult<string>> tcs = new TaskCompletionSource<CResult<string>>();

                EventHandler<TWS_RulesWebSvc.TWS_GetTopUserRuleSharedNameCompletedEventArgs> eventHandler = null;

                eventHandler = (s, e) =>
                {
                    try
                    {
                        if (e.Error != null)
                            tcs.TrySetException(e.Error);
                        else if (e.Cancelled)
                            tcs.TrySetCanceled();
                        else
                            tcs.TrySetResult(e.Result);
                    }
                    finally
                    {
                        Client.TWS_GetTopUserRuleSharedNameCompleted -= eventHandler;
                    }
                };
                Client.TWS_GetTopUserRuleSharedNameCompleted += eventHandler;
                Client.TWS_GetTopUserRuleSharedNameAsync(guidToken, guidUserContact);

                return tcs.Task;
            }
        }
        /// <summary>
        /// Loads the rules of one profile, wrapped in the profile the service returns.
        /// </summary>
        public Task<CResult<CProfile>> TWS_GetUserRules(string applicationShortName, string guidProfile, string guidToken)
        {
            lock( _locker)
            {
                CLogger.Info();

                TaskCompletionSource<CResult<CProfile>> tcs = new TaskCompletionSource<CResult<CProfile>>();

                EventHandler<TWS_RulesWebSvc.TWS_GetUserRulesCompletedEventArgs> eventHandler = null;

                eventHandler = (s, e) =>
                {
                    try
                    {
                        if (e.Error != null)
                            tcs.TrySetException(e.Error);
                        else if (e.Cancelled)
                            tcs.TrySetCanceled();
                        else
                            tcs.TrySetResult(e.Result);
                    }
                    finally
                    {
                        Client.TWS_GetUserRulesCompleted -= eventHandler;
                    }
                };
                Client.TWS_GetUserRulesCompleted += eventHandler;
                Client.TWS_GetUserRulesAsync(applicationShortName, guidProfile, guidToken);

                return tcs.Task;
            }
        }
        /// <summary>
        /// Returns the profile as stored by the service, which the caller may use in place of the
        /// one it passed in.
        /// </summary>
        public Task<CResult<CProfile>> TWS_SaveProfile(string guidToken, CProfile profile)
        {
            lock( _locker)
            {
                CLogger.Info();

                TaskCompletionSource<CResult<CProfile>> tcs = new TaskCompletionSource<CResult<CProfile>>();

                EventHandler<TWS_RulesWebSvc.TWS_SaveProfileCompletedEventArgs> eventHandler = null;

                eventHandler = (s, e) =>
                {
                    try
                    {
                        if (e.Error != null)
                            tcs.TrySetException(e.Error);
                        else if (e.Cancelled)
                            tcs.TrySetCanceled();
                        else
                            tcs.TrySetResult(e.Result);
                    }
                    finally
                    {
                        Client.TWS_SaveProfileCompleted -= eventHandler;
                    }
                };
                Client.TWS_SaveProfileCompleted += eventHandler;
                Client.TWS_SaveProfileAsync(guidToken, profile);

                return tcs.Task;
            }
        }
        /// <summary>
        /// Saves one rule into the given profile and returns the updated profile.
        /// </summary>
        public Task<CResult<CProfile>> TWS_SaveRule(string applicationShortName, string guidProfile, string guidToken, CRule rule)
        {
            lock( _locker)
            {
                CLogger.Info();

                TaskCompletionSource<CResult<CProfile>> tcs = new TaskCompletionSource<CResult<CProfile>>();

                EventHandler<TWS_RulesWebSvc.TWS_SaveRuleCompletedEventArgs> eventHandler = null;

                eventHandler = (s, e) =>
                {
                    try
                    {
                        if (e.Error != null)
                            tcs.TrySetException(e.Error);
                        else if (e.Cancelled)
                            tcs.TrySetCanceled();
                        else
                            tcs.TrySetResult(e.Result);
                    }
                    finally
                    {
                        Client.TWS_SaveRuleCompleted -= eventHandler;
                    }
                };
                Client.TWS_SaveRuleCompleted += eventHandler;
                Client.TWS_SaveRuleAsync(applicationShortName, guidProfile, guidToken, rule);

                return tcs.Task;
            }
        }

        /// <summary>
        /// Unlike the other calls, this one resolves to a bare collection with no CResult wrapper,
        /// so service-side failures reach the caller only as a faulted task.
        /// </summary>
        public Task<ObservableCollection<CMiniData>> TWS_SearchForRulesFilter(string guidToken, EGuidType guidType, string search)
        {
            lock( _locker)
            {
                CLogger.Info();

                TaskCompletionSource<ObservableCollection<CMiniData>> tcs = new TaskCompletionSource<ObservableCollection<CMiniData>>();

                EventHandler<TWS_RulesWebSvc.TWS_SearchForRulesFilterCompletedEventArgs> eventHandler = null;

                eventHandler = (s, e) =>
                {
                    try
                    {
                        if (e.Error != null)
                            tcs.TrySetException(e.Error);
                        else if (e.Cancelled)
                            tcs.TrySetCanceled();
                        else
                            tcs.TrySetResult(e.Result);
                    }
                    finally
                    {
                        Client.TWS_SearchForRulesFilterCompleted -= eventHandler;
                    }
                };
                Client.TWS_SearchForRulesFilterCompleted += eventHandler;
                Client.TWS_SearchForRulesFilterAsync(guidToken, guidType, search);

                return tcs.Task;
            }
        }
        /// <summary>
        /// Switches one rule to the given activation state and returns the updated profile.
        /// </summary>
        public Task<CResult<CProfile>> TWS_SetActivationState(string applicationShortName, string guidProfile, string guidToken, string guidRule, ERuleActivationState state)
        {
            lock( _locker)
            {
                CLogger.Info();

                TaskCompletionSource<CResult<CProfile>> tcs = new TaskCompletionSource<CResult<CProfile>>();

                EventHandler<TWS_RulesWebSvc.TWS_SetActivationStateCompletedEventArgs> eventHandler = null;

                eventHandler = (s, e) =>
                {
                    try
                    {
                        if (e.Error != null)
                            tcs.TrySetException(e.Error);
                        else if (e.Cancelled)
                            tcs.TrySetCanceled();
                        else
                            tcs.TrySetResult(e.Result);
                    }
                    finally
                    {
                        Client.TWS_SetActivationStateCompleted -= eventHandler;
                    }
                };
                Client.TWS_SetActivationStateCompleted += eventHandler;
                Client.TWS_SetActivationStateAsync(applicationShortName, guidProfile, guidToken, guidRule, state);

                return tcs.Task;
            }
        }
        /// <summary>
        /// Makes the given profile the active one and returns it as the service reports it.
        /// </summary>
        public Task<CResult<CProfile>> TWS_SetActiveProfile(string guidToken, string guidProfile)
        {
            lock( _locker)
            {
                CLogger.Info();

                TaskCompletionSource<CResult<CProfile>> tcs = new TaskCompletionSource<CResult<CProfile>>();

                EventHandler<TWS_RulesWebSvc.TWS_SetActiveProfileCompletedEventArgs> eventHandler = null;

                eventHandler = (s, e) =>
                {
                    try
                    {
                        if (e.Error != null)
                            tcs.TrySetException(e.Error);
                        else if (e.Cancelled)
                            tcs.TrySetCanceled();
                        else
                            tcs.TrySetResult(e.Result);
                    }
                    finally
                    {
                        Client.TWS_SetActiveProfileCompleted -= eventHandler;
                    }
                };
                Client.TWS_SetActiveProfileCompleted += eventHandler;
                Client.TWS_SetActiveProfileAsync(guidToken, guidProfile);

                return tcs.Task;
            }
        }
        /// <summary>
        /// Sets the outgoing number stored in the given profile and returns the updated profile.
        /// </summary>
        public Task<CResult<CProfile>> TWS_SetOutNumberInProfile(string guidToken, string guidProfile, string outNumber)
        {
            lock( _locker)
            {
                CLogger.Info();

                TaskCompletionSource<CResult<CProfile>> tcs = new TaskCompletionSource<CResult<CProfile>>();

                EventHandler<TWS_RulesWebSvc.TWS_SetOutNumberInProfileCompletedEventArgs> eventHandler = null;

                eventHandler = (s, e) =>
                {
                    try
                    {
                        if (e.Error != null)
                            tcs.TrySetException(e.Error);
                        else if (e.Cancelled)
                            tcs.TrySetCanceled();
                        else
                            tcs.TrySetResult(e.Result);
                    }
                    finally
                    {
                        Client.TWS_SetOutNumberInProfileCompleted -= eventHandler;
                    }
                };
                Client.TWS_SetOutNumberInProfileCompleted += eventHandler;
                Client.TWS_SetOutNumberInProfileAsync(guidToken, guidProfile, outNumber);

                return tcs.Task;
            }
        }
    }
}
