/*
 * Publishes the completion events for the client's asynchronous call-control operations, such as
 * accepting, alternating, answering, conferencing, clearing and calling back. Each event has
 * explicit accessors that keep its subscribers in its own delegate field, bkb through bku in
 * declaration order. No two events share a field. Code that raises an event must invoke the
 * matching field and check it for null, because removing the last handler leaves the field null.
 */
namespace SytaTec {
    using System;

    public partial class ToolkitWebSvcClient : System.ServiceModel.ClientBase<IToolkitWebSvc>, IToolkitWebSvc {
        
        public event System.EventHandler<TWS_AcceptOfferingCallCompletedEventArgs> TWS_AcceptOfferingCallCompleted {
            // Combining appends the handler to the invocation list. If the same handler is added
            // twice, it runs twice per raise, and adding null leaves the field unchanged.
            add { bkb += value; }
            // Removal drops the last matching occurrence from the list. Removing a handler that
            // was never added leaves the field unchanged, and removing the only handler sets the
            // field to null.
            remove { bkb -= value; }
        }
        
        public event System.EventHandler<TWS_AlternateCallCompletedEventArgs> TWS_AlternateCallCompleted {
            add { bkc += value; }
            remove { bkc -= value; }
        }
        
        public event System.EventHandler<TWS_AlternateCallActiveCompletedEventArgs> TWS_AlternateCallActiveCompleted {
            add { bkd += value; }
            remove { bkd -= value; }
        }
        
        /// <summary>
        /// The default-device variant has its own field, bke. A handler on
        /// TWS_AlternateCallActiveCompleted does not run when this event's field is invoked, and
        /// the reverse also holds.
        /// </summary>
        public event System.EventHandler<TWS_AlternateCallActiveByDefaultDeviceCompletedEventArgs> TWS_AlternateCallActiveByDefaultDeviceCompleted {
            add { bke += value; }
            remove { bke -= value; }
        }

        public event System.EventHandler<TWS_GetBisNumberCompletedEventArgs> TWS_GetBisNumberCompleted {
            add { bkf += value; }
            remove { bkf -= value; }
        }
        
        public event System.EventHandler<TWS_BisCompletedEventArgs> TWS_BisCompleted {
            add { bkg += value; }
            remove { bkg -= value; }
        }
        
        public event System.EventHandler<TWS_BisByDefaultDeviceCompletedEventArgs> TWS_BisByDefaultDeviceCompleted {
            add { bkh += value; }
            remove { bkh -= value; }
        }
        
        /// <summary>
        /// TWS_AnswerCallCompleted is backed by bki, while the queued answer event and its
        /// default-device form use bkj and bkk. Each answer style therefore notifies a separate set
        /// of subscribers.
        /// </summary>
        public event System.EventHandler<TWS_AnswerCallCompletedEventArgs> TWS_AnswerCallCompleted {
            add { bki += value; }
            remove { bki -= value; }
        }
        
        public event System.EventHandler<TWS_AnswerCallQueuedCompletedEventArgs> TWS_AnswerCallQueuedCompleted {
            add { bkj += value; }
            remove { bkj -= value; }
        }
        
        public event System.EventHandler<TWS_AnswerCallQueuedByDefaultDeviceCompletedEventArgs> TWS_AnswerCallQueuedByDefaultDeviceCompleted {
            add { bkk += value; }
            remove { bkk -= value; }
        }
        
        public event System.EventHandler<TWS_AutoAnswerCallFromCompletedEventArgs> TWS_AutoAnswerCallFromCompleted {
            add { bkl += value; }
            remove { bkl -= value; }
        }
        
        public event System.EventHandler<TWS_AutoAnswerCallFromByDefaultDeviceCompletedEventArgs> TWS_AutoAnswerCallFromByDefaultDeviceCompleted {
            add { bkm += value; }
            remove { bkm -= value; }
        }
        
        public event System.EventHandler<TWS_CallbackConnectionCompletedEventArgs> TWS_CallbackConnectionCompleted {
            add { bkn += value; }
            remove { bkn -= value; }
        }
        
        public event System.EventHandler<TWS_CallbackConnectionActiveCompletedEventArgs> TWS_CallbackConnectionActiveCompleted {
            add { bko += value; }
            remove { bko -= value; }
        }
        
        public event System.EventHandler<TWS_ClearConnectionCompletedEventArgs> TWS_ClearConnectionCompleted {
            add { bkp += value; }
            remove { bkp -= value; }
        }
        
        public event System.EventHandler<TWS_ClearConnectionActiveCompletedEventArgs> TWS_ClearConnectionActiveCompleted {
            add { bkq += value; }
            remove { bkq -= value; }
        }
        
        /// <summary>
        /// Two default-device clearing events sit side by side, this one storing in bkr and the
        /// next in bks. Swapping the field in either accessor would send handlers to the other
        /// event.
        /// </summary>
        public event System.EventHandler<TWS_ClearActiveCallByDefaultDeviceCompletedEventArgs> TWS_ClearActiveCallByDefaultDeviceCompleted {
            add { bkr += value; }
            remove { bkr -= value; }
        }
        
        public event System.EventHandler<TWS_ClearConnectionActiveByDefaultDeviceCompletedEventArgs> TWS_ClearConnectionActiveByDefaultDeviceCompleted {
            add { bks += value; }
            remove { bks -= value; }
        }

        public event System.EventHandler<TWS_ConferenceCallCompletedEventArgs> TWS_ConferenceCallCompleted {
            add { bkt += value; }
            remove { bkt -= value; }
        }

        public event System.EventHandler<TWS_ConferenceCallActiveCompletedEventArgs> TWS_ConferenceCallActiveCompleted {
            // Add and remove must name the same field, bku. If they differed, a handler added here
            // could never be unsubscribed.
            add { bku += value; }
            remove { bku -= value; }
        }
    }
}
