/*
 * Declares, on the partial WCF client class for IToolkitWebSvc, a set of public completion events,
 * one per service operation, each typed with its own event-args class. Because the class is
 * partial, these events join its other declarations into a single type. Callers subscribe with +=
 * to learn when an operation finishes, and a handler attached after an event has been raised does
 * not see that raise.
 */
namespace SytaTec {
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
    using System.Windows.Ink;
    using System.Windows.Browser;
    using System.Windows.Resources;
    using System.Xml.Serialization;

    
    public partial class ToolkitWebSvcClient : System.ServiceModel.ClientBase<IToolkitWebSvc>, IToolkitWebSvc {

        /// <summary>
        /// Each event is field-like, so the compiler supplies its add and remove accessors. Several
        /// handlers may be attached to one event, and they run in the order they were added.
        /// </summary>
        public event System.EventHandler<TWS_ChangeKeyCallDataCompletedEventArgs> TWS_ChangeKeyCallDataCompleted;
        
        public event System.EventHandler<TWS_GetProvidersStateCompletedEventArgs> TWS_GetProvidersStateCompleted;
        
        public event System.EventHandler<TWS_GetDevicesStateCompletedEventArgs> TWS_GetDevicesStateCompleted;
        
        /// <summary>
        /// Unlike the others, this event uses the base AsyncCompletedEventArgs, so its handlers get
        /// only Error, Cancelled and UserState, with no typed result.
        /// </summary>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> TWS_SendMessageEventCompleted;
        
        public event System.EventHandler<TWS_OpenMakeCallByDefaultDeviceCompletedEventArgs> TWS_OpenMakeCallByDefaultDeviceCompleted;
        
        public event System.EventHandler<TWS_OpenMakeCallCompletedEventArgs> TWS_OpenMakeCallCompleted;
        
        public event System.EventHandler<TWS_Make2CallTransferInGroupCompletedEventArgs> TWS_Make2CallTransferInGroupCompleted;

        public event System.EventHandler<TWS_ConnectToEventServiceCompletedEventArgs> TWS_ConnectToEventServiceCompleted;

        public event System.EventHandler<TWS_DisconnectFromEventServiceCompletedEventArgs> TWS_DisconnectFromEventServiceCompleted;
        
        public event System.EventHandler<TWS_GetEventCompletedEventArgs> TWS_GetEventCompleted;
        
        public event System.EventHandler<TWS_GetUserPresenceCompletedEventArgs> TWS_GetUserPresenceCompleted;
        
        public event System.EventHandler<TWS_GetApiKeysCompletedEventArgs> TWS_GetApiKeysCompleted;

        public event System.EventHandler<TWS_CreateApiKeyCompletedEventArgs> TWS_CreateApiKeyCompleted;

        public event System.EventHandler<TWS_DeleteApiKeyCompletedEventArgs> TWS_DeleteApiKeyCompleted;

        public event System.EventHandler<TWs_WaitForGenricEventCompletedEventArgs> TWs_WaitForGenricEventCompleted;

        public event System.EventHandler<TWS_GetCGenericConnectionTestCompletedEventArgs> TWS_GetCGenericConnectionTestCompleted;
        
        public event System.EventHandler<TWS_GetErrorMsgCompletedEventArgs> TWS_GetErrorMsgCompleted;
        
        public event System.EventHandler<TWS_IsMyDeviceCompletedEventArgs> TWS_IsMyDeviceCompleted;
        
        public event System.EventHandler<TWS_ResolveCompletedEventArgs> TWS_ResolveCompleted;
        
        public event System.EventHandler<TWS_ResolveForCallCompletedEventArgs> TWS_ResolveForCallCompleted;
        
        /// <summary>
        /// Each event's handler type names its own args class, so the compiler rejects a handler
        /// whose parameter type cannot accept that class.
        /// </summary>
        public event System.EventHandler<TWS_ResolveForSupervistionCompletedEventArgs> TWS_ResolveForSupervistionCompleted;
    }
}
