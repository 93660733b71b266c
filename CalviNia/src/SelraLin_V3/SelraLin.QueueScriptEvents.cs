/*
 * Declares 24 public completion events on a SOAP-over-HTTP client class, covering phone queues,
 * scripts, email configurations and bot groups. Each is a field-like event with its own handler
 * delegate type, so callers attach handlers with += and detach them with -=. The events share no
 * state beyond their own delegate lists, and an event with no subscribers holds a null delegate.
 */
namespace CalviNia.SelraLin_V3 {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    

    public partial class SelraLin : System.Web.Services.Protocols.SoapHttpClientProtocol {

        #region :TWS_CreatePhoneQueue:
        /// <summary>
        /// Each += appends a handler to a multicast delegate, and handlers run in the order they
        /// were added. Adding the same handler twice makes it run twice, and -= removes only the
        /// most recently added copy.
        /// </summary>
        public event TWS_CreatePhoneQueueCompletedEventHandler TWS_CreatePhoneQueueCompleted;
        #endregion
        #region :TWS_GetPhoneQueue:
        public event TWS_GetPhoneQueueCompletedEventHandler TWS_GetPhoneQueueCompleted;
        #endregion
        #region :TWS_UpdatePhoneQueue:
        public event TWS_UpdatePhoneQueueCompletedEventHandler TWS_UpdatePhoneQueueCompleted;
        #endregion
        #region :TWS_DeletePhoneQueue:
        /// <summary>
        /// Separate from the plural TWS_DeletePhoneQueuesCompleted below, so a handler on one is
        /// not invoked through the other.
        /// </summary>
        public event TWS_DeletePhoneQueueCompletedEventHandler TWS_DeletePhoneQueueCompleted;
        #endregion
        #region :TWS_DeletePhoneQueues:
        public event TWS_DeletePhoneQueuesCompletedEventHandler TWS_DeletePhoneQueuesCompleted;
        #endregion
        #region :TWS_GetAllPhoneQueuesByDomain:
        public event TWS_GetAllPhoneQueuesByDomainCompletedEventHandler TWS_GetAllPhoneQueuesByDomainCompleted;
        #endregion
        #region :TWS_GetPhoneQueuesByProtocol:
        /// <summary>
        /// Each event has its own delegate type, so a delegate instance built for one event cannot
        /// be added to another, even when the handler methods look alike.
        /// </summary>
        public event TWS_GetPhoneQueuesByProtocolCompletedEventHandler TWS_GetPhoneQueuesByProtocolCompleted;
        #endregion
        #region :TWS_GetScriptByApplicationShortName:
        public event TWS_GetScriptByApplicationShortNameCompletedEventHandler TWS_GetScriptByApplicationShortNameCompleted;
        #endregion
        #region :TWS_CreateScript:
        public event TWS_CreateScriptCompletedEventHandler TWS_CreateScriptCompleted;
        #endregion
        #region :TWS_GetScript:
        public event TWS_GetScriptCompletedEventHandler TWS_GetScriptCompleted;
        #endregion
        #region :TWS_UpdateScript:
        public event TWS_UpdateScriptCompletedEventHandler TWS_UpdateScriptCompleted;
        #endregion
        #region :TWS_DeleteScript:
        /// <summary>
        /// Singular delete, kept apart from the batch TWS_DeleteScriptsCompleted on the next event.
        /// </summary>
        public event TWS_DeleteScriptCompletedEventHandler TWS_DeleteScriptCompleted;
        #endregion
        #region :TWS_DeleteScripts:
        public event TWS_DeleteScriptsCompletedEventHandler TWS_DeleteScriptsCompleted;
        #endregion
        #region :TWS_GetAllScriptsByDomain:
        public event TWS_GetAllScriptsByDomainCompletedEventHandler TWS_GetAllScriptsByDomainCompleted;
        #endregion
        #region :TWS_GetEmailConfigurationByApplicationShortName:
        /// <summary>
        /// Lookup by application short name has its own event, separate from the lookup in
        /// TWS_GetEmailConfigurationCompleted.
        /// </summary>
        public event TWS_GetEmailConfigurationByApplicationShortNameCompletedEventHandler TWS_GetEmailConfigurationByApplicationShortNameCompleted;
        #endregion
        #region :TWS_CreateEmailConfiguration:
        public event TWS_CreateEmailConfigurationCompletedEventHandler TWS_CreateEmailConfigurationCompleted;
        #endregion
        #region :TWS_GetEmailConfiguration:
        public event TWS_GetEmailConfigurationCompletedEventHandler TWS_GetEmailConfigurationCompleted;
        #endregion
        #region :TWS_UpdateEmailConfiguration:
        public event TWS_UpdateEmailConfigurationCompletedEventHandler TWS_UpdateEmailConfigurationCompleted;
        #endregion
        #region :TWS_DeleteEmailConfiguration:
        public event TWS_DeleteEmailConfigurationCompletedEventHandler TWS_DeleteEmailConfigurationCompleted;
        #endregion
        #region :TWS_GetAllEmailConfigurationsByDomain:
        public event TWS_GetAllEmailConfigurationsByDomainCompletedEventHandler TWS_GetAllEmailConfigurationsByDomainCompleted;
        #endregion
        #region :TWS_GetBotsGroupByApplicationShortName:
        public event TWS_GetBotsGroupByApplicationShortNameCompletedEventHandler TWS_GetBotsGroupByApplicationShortNameCompleted;
        #endregion
        #region :TWS_CreateBotsGroup:
        public event TWS_CreateBotsGroupCompletedEventHandler TWS_CreateBotsGroupCompleted;
        #endregion
        #region :TWS_GetBotsGroup:
        public event TWS_GetBotsGroupCompletedEventHandler TWS_GetBotsGroupCompleted;
        #endregion
        #region :TWS_UpdateBotsGroup:
        /// <summary>
        /// The bot-group events stop at update. No delete or list completion event is declared for
        /// bot groups here.
        /// </summary>
        public event TWS_UpdateBotsGroupCompletedEventHandler TWS_UpdateBotsGroupCompleted;
        #endregion
    }

}
