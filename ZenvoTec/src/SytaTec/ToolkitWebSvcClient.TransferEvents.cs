/*
 * Declares one completion event per operation of the toolkit service client, each typed with its
 * own EventArgs class so subscribers receive results specific to that operation. The events are
 * field-like, so each is null until a handler is attached with += and again once all are removed
 * with -=. Any code raising one must therefore check for null first.
 */
namespace SytaTec {
    using System;

    public partial class ToolkitWebSvcClient : System.ServiceModel.ClientBase<SytaTec.IToolkitWebSvc>, SytaTec.IToolkitWebSvc {
        /// <summary>
        /// This event is separate from the ByDefaultDevice variant below, so a handler must be
        /// attached to each one whose completion it needs.
        /// </summary>
        public event System.EventHandler<SytaTec.TWS_RetrieveCallHeldCompletedEventArgs> TWS_RetrieveCallHeldCompleted;

        public event System.EventHandler<SytaTec.TWS_RetrieveCallHeldByDefaultDeviceCompletedEventArgs> TWS_RetrieveCallHeldByDefaultDeviceCompleted;

        public event System.EventHandler<SytaTec.TWS_SingleStepTransCompletedEventArgs> TWS_SingleStepTransCompleted;

        public event System.EventHandler<SytaTec.TWS_SingleStepTransActiveCompletedEventArgs> TWS_SingleStepTransActiveCompleted;

        public event System.EventHandler<SytaTec.TWS_SingleStepTransActiveByDefaultDeviceCompletedEventArgs> TWS_SingleStepTransActiveByDefaultDeviceCompleted;

        /// <summary>
        /// The TransferCall, TransferCallTransActive and TransferCallActiveByDefaultDevice
        /// completions each have their own event and args type, so listening to one misses the
        /// other two.
        /// </summary>
        public event System.EventHandler<SytaTec.TWS_TransferCallCompletedEventArgs> TWS_TransferCallCompleted;

        public event System.EventHandler<SytaTec.TWS_TransferCallTransActiveCompletedEventArgs> TWS_TransferCallTransActiveCompleted;

        public event System.EventHandler<SytaTec.TWS_TransferCallActiveByDefaultDeviceCompletedEventArgs> TWS_TransferCallActiveByDefaultDeviceCompleted;

        public event System.EventHandler<SytaTec.TWS_ParkCallCompletedEventArgs> TWS_ParkCallCompleted;

        public event System.EventHandler<SytaTec.TWS_ParkCallActiveByDefaultDeviceCompletedEventArgs> TWS_ParkCallActiveByDefaultDeviceCompleted;

        public event System.EventHandler<SytaTec.TWS_SendFacilityCompletedEventArgs> TWS_SendFacilityCompleted;

        public event System.EventHandler<SytaTec.TWS_SetAgentStateCompletedEventArgs> TWS_SetAgentStateCompleted;

        /// <summary>
        /// Login and logout report through two distinct events, and a handler on one sees nothing
        /// from the other.
        /// </summary>
        public event System.EventHandler<SytaTec.TWS_AgentLoginCompletedEventArgs> TWS_AgentLoginCompleted;

        public event System.EventHandler<SytaTec.TWS_AgentLogoutCompletedEventArgs> TWS_AgentLogoutCompleted;

        public event System.EventHandler<SytaTec.TWS_QueryAgentStateCompletedEventArgs> TWS_QueryAgentStateCompleted;

        public event System.EventHandler<SytaTec.TWS_QueryAgentStateByDefaultDeviceCompletedEventArgs> TWS_QueryAgentStateByDefaultDeviceCompleted;

        public event System.EventHandler<SytaTec.TWS_GetMyDeviceSetListCompletedEventArgs> TWS_GetMyDeviceSetListCompleted;

        public event System.EventHandler<SytaTec.TWS_SetMyActiveDeviceSetCompletedEventArgs> TWS_SetMyActiveDeviceSetCompleted;

        public event System.EventHandler<SytaTec.TWS_SetMyActiveDeviceSetByNameCompletedEventArgs> TWS_SetMyActiveDeviceSetByNameCompleted;

        /// <summary>
        /// SetCallData and GetCallData completions arrive on separate events with separate args
        /// types.
        /// </summary>
        public event System.EventHandler<SytaTec.TWS_SetCallDataCompletedEventArgs> TWS_SetCallDataCompleted;

        public event System.EventHandler<SytaTec.TWS_GetCallDataCompletedEventArgs> TWS_GetCallDataCompleted;
    }
}
