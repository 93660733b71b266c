/*
 * Declares, on the partial WCF client proxy for IMediaService, one public completion event per
 * service operation, each with its own EventArgs type so a subscriber gets that operation's result
 * in typed form. Callers attach handlers with += and remove them with -=, and the events keep no
 * state besides their handler lists.
 */
namespace BelmeVo {
    
    
    public partial class MediaServiceClient : System.ServiceModel.ClientBase<IMediaService>, IMediaService {
        
        /// <summary>
        /// Field-like event: its backing delegate stays null until a first handler is attached, and
        /// handlers added with += run in the order they were added whenever it is raised.
        /// </summary>
        public event System.EventHandler<SELDAREX_MakeCallFromFreeDeviceWaitForDeliveredCompletedEventArgs> SELDAREX_MakeCallFromFreeDeviceWaitForDeliveredCompleted;
        
        public event System.EventHandler<SELDAREX_MakeCallNoWaitCompletedEventArgs> SELDAREX_MakeCallNoWaitCompleted;
        
        public event System.EventHandler<SELDAREX_RetrieveCallHeldCompletedEventArgs> SELDAREX_RetrieveCallHeldCompleted;
        
        public event System.EventHandler<SELDAREX_ReconnectCallActiveCompletedEventArgs> SELDAREX_ReconnectCallActiveCompleted;
        
        /// <summary>
        /// Uses its own args type, separate from the one for SELDAREX_ReconnectCallActiveCompleted,
        /// so each handler is tied to exactly one operation's completion.
        /// </summary>
        public event System.EventHandler<SELDAREX_ReconnectCallActiveAndWaitForEstablishedCompletedEventArgs> SELDAREX_ReconnectCallActiveAndWaitForEstablishedCompleted;
        
        public event System.EventHandler<SELDAREX_SingleStepTransferActiveCompletedEventArgs> SELDAREX_SingleStepTransferActiveCompleted;
        
        public event System.EventHandler<SELDAREX_ConsultationCallActiveCompletedEventArgs> SELDAREX_ConsultationCallActiveCompleted;
        
        public event System.EventHandler<SELDAREX_ConsultationCallActiveAndWaitForEstablishedCompletedEventArgs> SELDAREX_ConsultationCallActiveAndWaitForEstablishedCompleted;
        
        public event System.EventHandler<SELDAREX_ConsultationCallActiveAndWaitForDeliveredCompletedEventArgs> SELDAREX_ConsultationCallActiveAndWaitForDeliveredCompleted;
        
        public event System.EventHandler<SELDAREX_DivertCallQueuedCompletedEventArgs> SELDAREX_DivertCallQueuedCompleted;
        
        public event System.EventHandler<SELDAREX_DivertCallActiveCompletedEventArgs> SELDAREX_DivertCallActiveCompleted;
        
        public event System.EventHandler<SELDAREX_TransferCallActiveCompletedEventArgs> SELDAREX_TransferCallActiveCompleted;
        
        public event System.EventHandler<SELDAREX_MakeCallWithFreeDeviceCompletedEventArgs> SELDAREX_MakeCallWithFreeDeviceCompleted;
        
        public event System.EventHandler<SELDAREX_QueryCCoCompletedEventArgs> SELDAREX_QueryCCoCompleted;
        
        public event System.EventHandler<SELDAREX_GetMediaDeviceNumberListByDomainCompletedEventArgs> SELDAREX_GetMediaDeviceNumberListByDomainCompleted;
        
        public event System.EventHandler<SELDAREX_GetDeviceNumberCompletedEventArgs> SELDAREX_GetDeviceNumberCompleted;
        
        public event System.EventHandler<SELDAREX_GetDeviceNumberToCallCompletedEventArgs> SELDAREX_GetDeviceNumberToCallCompleted;
        
        public event System.EventHandler<SELDAREX_GetDeviceStateCompletedEventArgs> SELDAREX_GetDeviceStateCompleted;
        
        public event System.EventHandler<SELDAREX_IsThisAMediaDeviceCompletedEventArgs> SELDAREX_IsThisAMediaDeviceCompleted;
        
        /// <summary>
        /// An event does not replay an earlier raise, so a handler attached after an operation has
        /// completed never sees that completion; attach handlers before starting the call.
        /// </summary>
        public event System.EventHandler<SELDAREX_WaitForAllCallConferenceEventCompletedEventArgs> SELDAREX_WaitForAllCallConferenceEventCompleted;
    }
}
