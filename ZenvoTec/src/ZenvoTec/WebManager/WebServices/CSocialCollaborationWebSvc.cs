/*
 * Wraps the event-based asynchronous operations of SocialCollaborationWebSvcClient as
 * Task-returning methods. These cover connecting to and disconnecting from a social network,
 * reading, listing, creating and saving documents, and sending SMS. Every method follows one
 * pattern: under the shared _locker it logs, creates a TaskCompletionSource, subscribes a one-shot
 * handler to the operation's Completed event, starts the matching Async call with the source as
 * user state, and returns the source's task. The handler later turns the event's error,
 * cancellation or result into the task's outcome and then unsubscribes itself. The constructor
 * assigns the binding names and address template before it calls the base SetRemoteAddress.
 */
using System;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using TWS_Logger;
using TWS_Constants;
using ValnoVia;
using TWS_Database;
using TWS_WindowsHook;
using System.ComponentModel;
namespace ZenvoTec.WebManager.WebServices
{
    /// <summary>
    /// Derives from CBaseWebSvc closed over SocialCollaborationWebSvcClient; Client, _locker, the
    /// binding names, remoteAddress and SetRemoteAddress all come from that base.
    /// </summary>
    public class CSocialCollaborationWebSvc :
        CBaseWebSvc<SocialCollaborationWebSvcClient>
    {
        public CSocialCollaborationWebSvc(
                WEBSERVICES_CONNECTION_TYPE connectionType,
                string servername,
                int port)
            : base(connectionType, servername, port)
        {
            // One binding name per connection kind (HTTP, HTTPS, TCP), each named after the
            // ISocialCollaborationWebSvc contract.
            base.binding_HTTP = "BasicHttpBinding_ISocialCollaborationWebSvc";
            base.binding_HTTPS = "BasicHttpsBinding_ISocialCollaborationWebSvc";
            base.binding_TCP = "NetTcpBinding_ISocialCollaborationWebSvc";
            // A template with three format placeholders, {0}, {1} and {2}, in the positions of
            // scheme, server name and port; it is not formatted in this constructor.
            base.remoteAddress =
                "{0}://{1}:{2}/tws/ValnoVia/ValnoVia.svc";
            // Called only after the three bindings and the template above have been assigned.
            base.SetRemoteAddress();
        }

        /// <summary>
        /// This method is use to
        ///  <ul> TWS_ConnectToSocialNetwork</ul>
        /// </summary>
        public Task<Boolean> TWS_ConnectToSocialNetwork(
                           string guiToken, string guidInfo, ETWSState state, string status)
        {
            // _locker is held only while subscribing and starting the call, so two callers cannot
            // interleave those two steps; it is released when the task is returned, long before
            // the server replies.
            lock (_locker)
            {
                CLogger.Info();
                // The caller awaits this source's task, which stays pending until the handler
                // below completes it.
                var tcs = new TaskCompletionSource<Boolean>();
                // Declared as null first so the lambda can refer to itself when it unsubscribes.
                EventHandler<TWS_ConnectToSocialNetworkCompletedEventArgs> eventHandler = null;

                eventHandler = (s, e) =>
                {
                    // Completions of other calls to this same operation also reach this handler;
                    // comparing the user state with this call's source ignores them, and the
                    // handler stays subscribed until its own completion arrives.
                    if (e.UserState != tcs) return;
                    try
                    {
                        // An error takes precedence over cancellation, which takes precedence over
                        // the result; the Try methods return false instead of throwing if the task
                        // is already complete.
                        if (e.Error != null) tcs.TrySetException(e.Error);
                        else if (e.Cancelled) tcs.TrySetCanceled();
                        else tcs.TrySetResult(e.Result);
                    }
                    finally
                    {
                        // Inside finally so the handler is removed even if setting the outcome
                        // throws; without it, one stale handler per call would stay attached to
                        // the client's event.
                        Client.TWS_ConnectToSocialNetworkCompleted -= eventHandler;
                    }
                };

                // Subscribed before the call starts, so a completion raised quickly cannot be
                // missed.
                Client.TWS_ConnectToSocialNetworkCompleted += eventHandler;
                // Every call shares one Completed event per operation, so the task is passed as
                // the user state and each handler only handles the completion of its own call.
                Client.TWS_ConnectToSocialNetworkAsync(guiToken, guidInfo, state, status, tcs);
                // Returned while the call is still in flight; a service error surfaces only when
                // the task is awaited, not from this method.
                return tcs.Task;
            }
        }

        /// <summary>
        /// This method is use to
        ///  <ul> TWS_GetDocument</ul>
        /// </summary>
        /// <param name="userGuid">
        ///  Login for Authentication.
        /// </param>
        /// <param name="documentGuid">
        ///  search it can be null.
        /// </param>
        public Task<CDocument> TWS_GetDocument(string userGuid, string documentGuid)
        {
            // Same subscribe, start and return steps as TWS_ConnectToSocialNetwork, here with
            // CDocument as the result type.
            lock (_locker)
            {
                CLogger.Info();
                var tcs = new TaskCompletionSource<CDocument>();
                EventHandler<TWS_GetDocumentCompletedEventArgs> eventHandler = null;

                eventHandler = (s, e) =>
                {
                    if (e.UserState != tcs) return;
                    try
                    {
                        if (e.Error != null) tcs.TrySetException(e.Error);
                        else if (e.Cancelled) tcs.TrySetCanceled();
                        else tcs.TrySetResult(e.Result);
                    }
                    finally
                    {
                        Client.TWS_GetDocumentCompleted -= eventHandler;
                    }
                };

                Client.TWS_GetDocumentCompleted += eventHandler;
                // documentGuid is forwarded unchanged, null included, and the source goes last as
                // the user state that the handler checks.
                Client.TWS_GetDocumentAsync(userGuid, documentGuid, tcs);
                return tcs.Task;
            }
        }

        /// <summary>
        /// This method is use to
        ///  <ul> GetMyDocumentsByTypeWithAcls</ul>
        /// </summary>
        /// <param name="userGuid">
        ///  Login for Authentication.
        /// </param>
        /// <param name="personGuid">
        ///  the id person is optional.
        /// </param>
        /// <param name="page">
        ///  page actual.
        /// </param>
        /// <param name="length">
        ///  number data per page.
        /// </param>
        /// <param name="actionType">
        ///  Action type.
        /// </param>
        public Task<ObservableCollection<CDocument>> TWS_GetMyDocumentsByTypeWithAcls(
                 string userGuid, string personGuid, int page, int length, EActionType actionType)
        {
            // Same event-to-task pattern, completing with the ObservableCollection of CDocument
            // that the service returns.
            lock (_locker)
            {
                CLogger.Info();
                var tcs = new TaskCompletionSource<ObservableCollection<CDocument>>();
                EventHandler<GetMyDocumentsByTypeWithAclsCompletedEventArgs> eventHandler = null;

                eventHandler = (s, e) =>
                {
                    if (e.UserState != tcs) return;
                    try
                    {
                        if (e.Error != null) tcs.TrySetException(e.Error);
                        else if (e.Cancelled) tcs.TrySetCanceled();
                        else tcs.TrySetResult(e.Result);
                    }
                    finally
                    {
                        Client.GetMyDocumentsByTypeWithAclsCompleted -= eventHandler;
                    }
                };

                Client.GetMyDocumentsByTypeWithAclsCompleted += eventHandler;
                // page and length are passed through without any range check, so zero or negative
                // values reach the service as given.
                Client.GetMyDocumentsByTypeWithAclsAsync(userGuid, personGuid, page, length, actionType, tcs);
                return tcs.Task;
            }
        }

        /// <summary>
        /// This method is use to
        ///  <ul> GetMyDocumentsWithAcls</ul>
        /// </summary>
        /// <param name="userGuid">
        ///  Login for Authentication.
        /// </param>
        /// <param name="personGuid">
        ///  the id person is optional.
        /// </param>
        /// <param name="page">
        ///  page actual.
        /// </param>
        /// <param name="length">
        ///  number data per page.
        /// </param>
        /// <param name="search">
        ///  can be null.
        /// </param>
        public Task<ObservableCollection<CDocument>> TWS_GetMyDocumentsWithAcls(string userGuid, string personGuid,
                                                                   int page, int length, string search)
        {
            // Same pattern as the by-type listing, but filtered by a search string instead of an
            // EActionType.
            lock (_locker)
            {
                CLogger.Info();
                var tcs = new TaskCompletionSource<ObservableCollection<CDocument>>();
                EventHandler<GetMyDocumentsWithAclsCompletedEventArgs> eventHandler = null;

                eventHandler = (s, e) =>
                {
                    if (e.UserState != tcs) return;
                    try
                    {
                        if (e.Error != null) tcs.TrySetException(e.Error);
                        else if (e.Cancelled) tcs.TrySetCanceled();
                        else tcs.TrySetResult(e.Result);
                    }
                    finally
                    {
                        Client.GetMyDocumentsWithAclsCompleted -= eventHandler;
                    }
                };

                Client.GetMyDocumentsWithAclsCompleted += eventHandler;
                // The search string is forwarded unchanged, null included.
                Client.GetMyDocumentsWithAclsAsync(userGuid, personGuid, page, length, search, tcs);
                return tcs.Task;
            }
        }

        /// <summary>
        /// This method is use to
        ///  <ul> GetPersonDocumentsByTypeWithAcls</ul>
        /// </summary>
        /// <param name="userGuid">
        ///  Login for Authentication.
        /// </param>
        /// <param name="personGuid">
        ///  the id person is optional.
        /// </param>
        /// <param name="page">
        ///  page actual.
        /// </param>
        /// <param name="length">
        ///  number data per page.
        /// </param>
        /// <param name="actionType">
        ///  Action type.
        /// </param>
        public Task<ObservableCollection<CDocument>> TWS_GetPersonDocumentsByTypeWithAcls
            (string userGuid, string personGuid, int page, int length, EActionType actionType)
        {
            // Same pattern, using the GetPersonDocumentsByTypeWithAcls operation and its own
            // Completed event.
            lock (_locker)
            {
                CLogger.Info();
                var tcs = new TaskCompletionSource<ObservableCollection<CDocument>>();
                EventHandler<GetPersonDocumentsByTypeWithAclsCompletedEventArgs> eventHandler = null;

                eventHandler = (s, e) =>
                {
                    if (e.UserState != tcs) return;
                    try
                    {
                        if (e.Error != null) tcs.TrySetException(e.Error);
                        else if (e.Cancelled) tcs.TrySetCanceled();
                        else tcs.TrySetResult(e.Result);
                    }
                    finally
                    {
                        Client.GetPersonDocumentsByTypeWithAclsCompleted -= eventHandler;
                    }
                };

                Client.GetPersonDocumentsByTypeWithAclsCompleted += eventHandler;
                // Arguments are passed in the same order as for GetMyDocumentsByTypeWithAcls, with
                // no checks.
                Client.GetPersonDocumentsByTypeWithAclsAsync(userGuid, personGuid, page, length, actionType, tcs);
                return tcs.Task;
            }
        }

        /// <summary>
        /// This method is use to
        ///  <ul> TWS_GetPersonDocumentsWithAcls</ul>
        /// </summary>
        /// <param name="userGuid">
        ///  Login for Authentication.
        /// </param>
        /// <param name="personGuid">
        ///  the id person is optional.
        /// </param>
        /// <param name="page">
        ///  page actual.
        /// </param>
        /// <param name="length">
        ///  number data per page.
        /// </param>
        /// <param name="search">
        ///  can be null.
        /// </param>
        public Task<ObservableCollection<CDocument>> TWS_GetPersonDocumentsWithAcls(string userGuid, string personGuid,
                                                                    int page, int length, string search)
        {
            // Same pattern, using the GetPersonDocumentsWithAcls operation.
            lock (_locker)
            {
                CLogger.Info();
                var tcs = new TaskCompletionSource<ObservableCollection<CDocument>>();
                EventHandler<GetPersonDocumentsWithAclsCompletedEventArgs> eventHandler = null;
                eventHandler = (s, e) =>
                {
                    if (e.UserState != tcs) return;
                    try
                    {
                        if (e.Error != null) tcs.TrySetException(e.Error);
                        else if (e.Cancelled) tcs.TrySetCanceled();
                        else tcs.TrySetResult(e.Result);
                    }
                    finally
                    {
                        Client.GetPersonDocumentsWithAclsCompleted -= eventHandler;
                    }
                };

                Client.GetPersonDocumentsWithAclsCompleted += eventHandler;
                // personGuid and search are forwarded unchanged.
                Client.GetPersonDocumentsWithAclsAsync(userGuid, personGuid, page, length, search, tcs);
                return tcs.Task;
            }
        }

        /// <summary>
        /// This method is use to
        ///  <ul> TWS_SaveDocument</ul>
        /// </summary>
        /// <param name="document">
        ///  CDocument.
        /// </param>
        public Task<CResult<CDocument>> TWS_SaveDocument(CDocument document)
        {
            lock (_locker)
            {
                CLogger.Info();
                // The result type is CResult<CDocument>, so the task holds the wrapper the service
                // returns rather than a bare document.
                var tcs = new TaskCompletionSource<CResult<CDocument>>();
                EventHandler<TWS_SaveDocumentCompletedEventArgs> eventHandler = null;
                eventHandler = (s, e) =>
                {
                    if (e.UserState != tcs) return;
                    try
                    {
                        if (e.Error != null) tcs.TrySetException(e.Error);
                        else if (e.Cancelled) tcs.TrySetCanceled();
                        else tcs.TrySetResult(e.Result);
                    }
                    finally
                    {
                        Client.TWS_SaveDocumentCompleted -= eventHandler;
                    }
                };

                Client.TWS_SaveDocumentCompleted += eventHandler;
                // The whole CDocument is sent as the single argument.
                Client.TWS_SaveDocumentAsync(document, tcs);
                return tcs.Task;
            }
        }

        /// <summary>
        /// Calls TWS_CreateNewDocumentAsync with the seven arguments in order, and the same
        /// event-to-task pattern delivers the CDocument it returns.
        /// </summary>
        public Task<CDocument> TWS_CreateNewDocument(string userGuid, 
                                                     string personGuid, 
                                                     string rootGuid, 
                                                     EActionType type, 
                                                     string subject, 
                                                     string text, 
                                                     ObservableCollection<string> acls)
        {
            lock (_locker)
            {
                CLogger.Info();
                var tcs = new TaskCompletionSource<CDocument>();
                EventHandler<TWS_CreateNewDocumentCompletedEventArgs> eventHandler = null;
                eventHandler = (s, e) =>
                {
                    if (e.UserState != tcs) return;
                    try
                    {
                        if (e.Error != null) tcs.TrySetException(e.Error);
                        else if (e.Cancelled) tcs.TrySetCanceled();
                        else tcs.TrySetResult(e.Result);
                    }
                    finally
                    {
                        Client.TWS_CreateNewDocumentCompleted -= eventHandler;
                    }
                };

                Client.TWS_CreateNewDocumentCompleted += eventHandler;
                // The acls collection object itself is handed to the proxy call.
                Client.TWS_CreateNewDocumentAsync(userGuid, personGuid, rootGuid, type, subject, text, acls, tcs);
                return tcs.Task;
            }
        }

        /// <summary>
        /// The task completes with the AsyncCompletedEventArgs itself, so callers can only observe
        /// success, an exception or cancellation.
        /// </summary>
        public Task<AsyncCompletedEventArgs> TWS_DisconnectFromSocialNetwork(string tokenGuid, string infoGuid)
        {
            lock (_locker)
            {
                CLogger.Info();
                var tcs = new TaskCompletionSource<AsyncCompletedEventArgs>();
                EventHandler<AsyncCompletedEventArgs> eventHandler = null;
                eventHandler = (s, e) =>
                {
                    if (e.UserState != tcs) return;
                    try
                    {
                        // The event args type is the plain AsyncCompletedEventArgs, which has no
                        // Result property, so the success branch hands back e.
                        if (e.Error != null) tcs.TrySetException(e.Error);
                        else if (e.Cancelled) tcs.TrySetCanceled();
                        else tcs.TrySetResult(e);
                    }
                    finally
                    {
                        Client.TWS_DisconnectFromSocialNetworkCompleted -= eventHandler;
                    }
                };

                Client.TWS_DisconnectFromSocialNetworkCompleted += eventHandler;
                Client.TWS_DisconnectFromSocialNetworkAsync(tokenGuid, infoGuid, tcs);
                return tcs.Task;
            }
        }

        /// <summary>
        /// Same event-to-task pattern, completing with the CResult&lt;CDocument&gt; from
        /// TWS_SendSmsAsync.
        /// </summary>
        public Task<CResult<CDocument>> TWS_SendSms(string guidToken, 
                                                    string guidContact, 
                                                    string documentGuid, 
                                                    string phoneNbr,
                                                    string subject,
                                                    string message, 
                                                    EActionPublicStatus publicStatus)
        {
            lock (_locker)
            {
                CLogger.Info();
                var tcs = new TaskCompletionSource<CResult<CDocument>>();
                EventHandler<TWS_SendSmsCompletedEventArgs> eventHandler = null;
                eventHandler = (s, e) =>
                {
                    if (e.UserState != tcs) return;
                    try
                    {
                        if (e.Error != null) tcs.TrySetException(e.Error);
                        else if (e.Cancelled) tcs.TrySetCanceled();
                        else tcs.TrySetResult(e.Result);
                    }
                    finally
                    {
                        Client.TWS_SendSmsCompleted -= eventHandler;
                    }
                };

                Client.TWS_SendSmsCompleted += eventHandler;
                // phoneNbr, subject, message and publicStatus go to the service unchanged; no
                // formatting is applied here.
                Client.TWS_SendSmsAsync(guidToken, guidContact, documentGuid, phoneNbr, subject, message, publicStatus, tcs);
                return tcs.Task;
            }
        }
    }
}
