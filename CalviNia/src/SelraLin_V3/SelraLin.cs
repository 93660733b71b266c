#pragma warning disable 1591

namespace CalviNia.SelraLin_V3 {
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;

    public partial class SelraLin : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// Subscribers to TWS_DeleteDirectoryServerA5000Completed live in
        /// TWS_DeleteDirectoryServerA5000CompletedHandler. These accessors replace that field
        /// atomically instead of taking a lock, so concurrent subscribe and unsubscribe calls lose
        /// no handler.
        /// </summary>
        public event TWS_DeleteDirectoryServerA5000CompletedEventHandler TWS_DeleteDirectoryServerA5000Completed {
            // Single-pass example: with the field at null and handler h1, the first pass builds h1
            // alone. The exchange finds null still stored, writes h1 and returns null, which
            // matches the snapshot, so the loop ends.
            add {
                // inHandler is the snapshot the exchange compares against, and newHandler is the
                // candidate list built from it. Both are locals, so concurrent callers never share
                // them.
                TWS_DeleteDirectoryServerA5000CompletedEventHandler inHandler;
                TWS_DeleteDirectoryServerA5000CompletedEventHandler newHandler;
                do {
                    // The snapshot is reread on every pass, so a retry combines with whatever
                    // another thread has just published, not with a stale list.
                    inHandler = this.TWS_DeleteDirectoryServerA5000CompletedHandler;
                    // Combine returns a new delegate and leaves inHandler as it was, so a failed
                    // exchange has changed nothing and the loop can simply start over. Combining
                    // null with value yields value itself.
                    newHandler = ((TWS_DeleteDirectoryServerA5000CompletedEventHandler)(System.Delegate.Combine(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_DeleteDirectoryServerA5000CompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
            // The while test casts both sides to object so that it compares references, which is
            // what CompareExchange compared. The delegate equality operator compares invocation
            // lists and could end the loop after an exchange that wrote nothing.
            remove {
                TWS_DeleteDirectoryServerA5000CompletedEventHandler inHandler;
                TWS_DeleteDirectoryServerA5000CompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_DeleteDirectoryServerA5000CompletedHandler;
                    // Remove drops the last occurrence of value: from h1, h2, h1, removing h1
                    // leaves h1, h2. Removing an absent handler returns inHandler unchanged, and
                    // removing the only handler yields null.
                    newHandler = ((TWS_DeleteDirectoryServerA5000CompletedEventHandler)(System.Delegate.Remove(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_DeleteDirectoryServerA5000CompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
        }
        
        /// <summary>
        /// TWS_GetDirectoryServersA5000ByDomainCompleted keeps its list in
        /// TWS_GetDirectoryServersA5000ByDomainCompletedHandler and shares no field with any other
        /// event here.
        /// </summary>
        public event TWS_GetDirectoryServersA5000ByDomainCompletedEventHandler TWS_GetDirectoryServersA5000ByDomainCompleted {
            // Race example: thread A reads null, then thread B stores h2. A's exchange sees h2,
            // writes nothing and returns h2, which differs from A's snapshot, so A loops, rereads
            // h2 and stores h2, h1.
            add {
                TWS_GetDirectoryServersA5000ByDomainCompletedEventHandler inHandler;
                TWS_GetDirectoryServersA5000ByDomainCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_GetDirectoryServersA5000ByDomainCompletedHandler;
                    // Combine does no duplicate check. Adding the same handler twice lists it
                    // twice, so it is invoked twice until removed twice.
                    newHandler = ((TWS_GetDirectoryServersA5000ByDomainCompletedEventHandler)(System.Delegate.Combine(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_GetDirectoryServersA5000ByDomainCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
            // A null value passed to Remove leaves the list as it is. The single exchange then
            // rewrites the same reference and the loop ends at once.
            remove {
                TWS_GetDirectoryServersA5000ByDomainCompletedEventHandler inHandler;
                TWS_GetDirectoryServersA5000ByDomainCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_GetDirectoryServersA5000ByDomainCompletedHandler;
                    newHandler = ((TWS_GetDirectoryServersA5000ByDomainCompletedEventHandler)(System.Delegate.Remove(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_GetDirectoryServersA5000ByDomainCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
        }
        
        /// <summary>
        /// TWS_CreateRccConnectionCompleted stores its subscribers in
        /// TWS_CreateRccConnectionCompletedHandler, using the same compare-and-swap accessors.
        /// </summary>
        public event TWS_CreateRccConnectionCompletedEventHandler TWS_CreateRccConnectionCompleted {
            add {
                TWS_CreateRccConnectionCompletedEventHandler inHandler;
                TWS_CreateRccConnectionCompletedEventHandler newHandler;
                // The loop is a do-while because there is nothing to test before the first
                // exchange. It always runs at least one read-build-exchange pass.
                do {
                    inHandler = this.TWS_CreateRccConnectionCompletedHandler;
                    // The cast is needed because Combine is typed to return System.Delegate. The
                    // result still has this event's delegate type, so the cast succeeds.
                    newHandler = ((TWS_CreateRccConnectionCompletedEventHandler)(System.Delegate.Combine(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_CreateRccConnectionCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
            // Removal can retry only when another thread's exchange succeeded in between, so some
            // caller always makes progress even without a lock.
            remove {
                TWS_CreateRccConnectionCompletedEventHandler inHandler;
                TWS_CreateRccConnectionCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_CreateRccConnectionCompletedHandler;
                    newHandler = ((TWS_CreateRccConnectionCompletedEventHandler)(System.Delegate.Remove(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_CreateRccConnectionCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
        }
        
        /// <summary>
        /// TWS_GetRccConnectionCompleted: accessor pair over TWS_GetRccConnectionCompletedHandler.
        /// </summary>
        public event TWS_GetRccConnectionCompletedEventHandler TWS_GetRccConnectionCompleted {
            add {
                TWS_GetRccConnectionCompletedEventHandler inHandler;
                TWS_GetRccConnectionCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_GetRccConnectionCompletedHandler;
                    // Combine keeps order, so handlers added as h1 then h2 form the list h1, h2
                    // and run in that order when the stored delegate is invoked.
                    newHandler = ((TWS_GetRccConnectionCompletedEventHandler)(System.Delegate.Combine(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_GetRccConnectionCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
            // Remove matches by delegate equality, meaning the same target and method.
            // Unsubscribing with a newly created delegate for the same instance method therefore
            // still finds and drops the earlier one.
            remove {
                TWS_GetRccConnectionCompletedEventHandler inHandler;
                TWS_GetRccConnectionCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_GetRccConnectionCompletedHandler;
                    newHandler = ((TWS_GetRccConnectionCompletedEventHandler)(System.Delegate.Remove(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_GetRccConnectionCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
        }
        
        /// <summary>
        /// TWS_UpdateRccConnectionCompleted keeps its list in
        /// TWS_UpdateRccConnectionCompletedHandler.
        /// </summary>
        public event TWS_UpdateRccConnectionCompletedEventHandler TWS_UpdateRccConnectionCompleted {
            add {
                TWS_UpdateRccConnectionCompletedEventHandler inHandler;
                TWS_UpdateRccConnectionCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_UpdateRccConnectionCompletedHandler;
                    // Passing a null value to add makes Combine return inHandler itself. The
                    // exchange then stores the same reference and nothing changes.
                    newHandler = ((TWS_UpdateRccConnectionCompletedEventHandler)(System.Delegate.Combine(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_UpdateRccConnectionCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
            // Removing from an empty field, that is Remove of null and value, returns null. The
            // exchange stores null over null and the loop ends.
            remove {
                TWS_UpdateRccConnectionCompletedEventHandler inHandler;
                TWS_UpdateRccConnectionCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_UpdateRccConnectionCompletedHandler;
                    newHandler = ((TWS_UpdateRccConnectionCompletedEventHandler)(System.Delegate.Remove(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_UpdateRccConnectionCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
        }
        
        /// <summary>
        /// TWS_DeleteRccConnectionCompleted is backed by TWS_DeleteRccConnectionCompletedHandler.
        /// Writes go only through the exchange below, never by plain assignment.
        /// </summary>
        public event TWS_DeleteRccConnectionCompletedEventHandler TWS_DeleteRccConnectionCompleted {
            add {
                TWS_DeleteRccConnectionCompletedEventHandler inHandler;
                TWS_DeleteRccConnectionCompletedEventHandler newHandler;
                do {
                    // Reading the field without a lock is enough here, because a stale read is
                    // caught by the exchange and triggers another pass.
                    inHandler = this.TWS_DeleteRccConnectionCompletedHandler;
                    newHandler = ((TWS_DeleteRccConnectionCompletedEventHandler)(System.Delegate.Combine(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_DeleteRccConnectionCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
            // Two-handler trace: with h1, h2 stored, removing h2 builds h1 alone. The exchange
            // finds h1, h2 still in place, swaps in h1 and returns the snapshot, ending the loop.
            remove {
                TWS_DeleteRccConnectionCompletedEventHandler inHandler;
                TWS_DeleteRccConnectionCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_DeleteRccConnectionCompletedHandler;
                    newHandler = ((TWS_DeleteRccConnectionCompletedEventHandler)(System.Delegate.Remove(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_DeleteRccConnectionCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
        }
        
        /// <summary>
        /// TWS_GetRccConnectionsByDomainCompleted stores its subscribers in
        /// TWS_GetRccConnectionsByDomainCompletedHandler.
        /// </summary>
        public event TWS_GetRccConnectionsByDomainCompletedEventHandler TWS_GetRccConnectionsByDomainCompleted {
            add {
                TWS_GetRccConnectionsByDomainCompletedEventHandler inHandler;
                TWS_GetRccConnectionsByDomainCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_GetRccConnectionsByDomainCompletedHandler;
                    // If another thread subscribes between this read and the exchange, its handler
                    // is kept, because the retry rebuilds from the list that includes it.
                    newHandler = ((TWS_GetRccConnectionsByDomainCompletedEventHandler)(System.Delegate.Combine(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_GetRccConnectionsByDomainCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
            remove {
                TWS_GetRccConnectionsByDomainCompletedEventHandler inHandler;
                TWS_GetRccConnectionsByDomainCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_GetRccConnectionsByDomainCompletedHandler;
                    // Removing a handler that another thread added after this snapshot fails the
                    // exchange first. The retry then sees it and removes it.
                    newHandler = ((TWS_GetRccConnectionsByDomainCompletedEventHandler)(System.Delegate.Remove(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_GetRccConnectionsByDomainCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
        }
        
        /// <summary>
        /// TWS_CreateIntercomGroupCompleted keeps its list in
        /// TWS_CreateIntercomGroupCompletedHandler.
        /// </summary>
        public event TWS_CreateIntercomGroupCompletedEventHandler TWS_CreateIntercomGroupCompleted {
            add {
                TWS_CreateIntercomGroupCompletedEventHandler inHandler;
                TWS_CreateIntercomGroupCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_CreateIntercomGroupCompletedHandler;
                    // newHandler is discarded on a failed pass. Building it costs an allocation
                    // each time but has no side effect on the shared field.
                    newHandler = ((TWS_CreateIntercomGroupCompletedEventHandler)(System.Delegate.Combine(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_CreateIntercomGroupCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
            // Unsubscribe leaves earlier occurrences of a duplicated handler in place; only one
            // instance goes per call.
            remove {
                TWS_CreateIntercomGroupCompletedEventHandler inHandler;
                TWS_CreateIntercomGroupCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_CreateIntercomGroupCompletedHandler;
                    newHandler = ((TWS_CreateIntercomGroupCompletedEventHandler)(System.Delegate.Remove(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_CreateIntercomGroupCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
        }
        
        /// <summary>
        /// TWS_GetIntercomGroupCompleted is backed by TWS_GetIntercomGroupCompletedHandler.
        /// </summary>
        public event TWS_GetIntercomGroupCompletedEventHandler TWS_GetIntercomGroupCompleted {
            add {
                TWS_GetIntercomGroupCompletedEventHandler inHandler;
                TWS_GetIntercomGroupCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_GetIntercomGroupCompletedHandler;
                    // A reader that copies the field while this add is under way holds either the
                    // old list or the finished new one, because the field changes in one reference
                    // write.
                    newHandler = ((TWS_GetIntercomGroupCompletedEventHandler)(System.Delegate.Combine(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_GetIntercomGroupCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
            // After removal leaves the field null, a later add starts again from Combine of null
            // and the new handler.
            remove {
                TWS_GetIntercomGroupCompletedEventHandler inHandler;
                TWS_GetIntercomGroupCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_GetIntercomGroupCompletedHandler;
                    newHandler = ((TWS_GetIntercomGroupCompletedEventHandler)(System.Delegate.Remove(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_GetIntercomGroupCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
        }
        
        /// <summary>
        /// TWS_UpdateIntercomGroupCompleted keeps its subscribers in
        /// TWS_UpdateIntercomGroupCompletedHandler.
        /// </summary>
        public event TWS_UpdateIntercomGroupCompletedEventHandler TWS_UpdateIntercomGroupCompleted {
            add {
                TWS_UpdateIntercomGroupCompletedEventHandler inHandler;
                TWS_UpdateIntercomGroupCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_UpdateIntercomGroupCompletedHandler;
                    // The exchange publishes this only if the field still holds inHandler.
                    // Otherwise the write is skipped and the while test sends control back here.
                    newHandler = ((TWS_UpdateIntercomGroupCompletedEventHandler)(System.Delegate.Combine(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_UpdateIntercomGroupCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
            // Removal uses the same reference-based loop as add, with Remove in place of Combine.
            remove {
                TWS_UpdateIntercomGroupCompletedEventHandler inHandler;
                TWS_UpdateIntercomGroupCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_UpdateIntercomGroupCompletedHandler;
                    newHandler = ((TWS_UpdateIntercomGroupCompletedEventHandler)(System.Delegate.Remove(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_UpdateIntercomGroupCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
        }
        
        /// <summary>
        /// TWS_DeleteIntercomGroupCompleted stores its list in
        /// TWS_DeleteIntercomGroupCompletedHandler.
        /// </summary>
        public event TWS_DeleteIntercomGroupCompletedEventHandler TWS_DeleteIntercomGroupCompleted {
            add {
                TWS_DeleteIntercomGroupCompletedEventHandler inHandler;
                TWS_DeleteIntercomGroupCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_DeleteIntercomGroupCompletedHandler;
                    // Handlers added by several threads at once all end up in the list, in the
                    // order their exchanges succeeded.
                    newHandler = ((TWS_DeleteIntercomGroupCompletedEventHandler)(System.Delegate.Combine(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_DeleteIntercomGroupCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
            remove {
                TWS_DeleteIntercomGroupCompletedEventHandler inHandler;
                TWS_DeleteIntercomGroupCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_DeleteIntercomGroupCompletedHandler;
                    // If a concurrent add and this removal race, whichever exchange loses rereads
                    // the winner's result, so neither change is overwritten.
                    newHandler = ((TWS_DeleteIntercomGroupCompletedEventHandler)(System.Delegate.Remove(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_DeleteIntercomGroupCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
        }
        
        /// <summary>
        /// TWS_DeleteIntercomGroupsCompleted, with a plural name, has its own field,
        /// TWS_DeleteIntercomGroupsCompletedHandler. It is separate from the singular
        /// TWS_DeleteIntercomGroupCompleted, so subscribing to one does not affect the other.
        /// </summary>
        public event TWS_DeleteIntercomGroupsCompletedEventHandler TWS_DeleteIntercomGroupsCompleted {
            add {
                TWS_DeleteIntercomGroupsCompletedEventHandler inHandler;
                TWS_DeleteIntercomGroupsCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_DeleteIntercomGroupsCompletedHandler;
                    // Combine of a multicast value appends all of its entries. Adding the list h1,
                    // h2 to h3 gives h3, h1, h2.
                    newHandler = ((TWS_DeleteIntercomGroupsCompletedEventHandler)(System.Delegate.Combine(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_DeleteIntercomGroupsCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
            // Removing a multicast value takes out its entries only where they appear as a
            // contiguous run matching that list. Otherwise the list is returned unchanged.
            remove {
                TWS_DeleteIntercomGroupsCompletedEventHandler inHandler;
                TWS_DeleteIntercomGroupsCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_DeleteIntercomGroupsCompletedHandler;
                    newHandler = ((TWS_DeleteIntercomGroupsCompletedEventHandler)(System.Delegate.Remove(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_DeleteIntercomGroupsCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
        }
        
        /// <summary>
        /// TWS_GetAllIntercomGroupsByDomainCompleted keeps its subscribers in
        /// TWS_GetAllIntercomGroupsByDomainCompletedHandler.
        /// </summary>
        public event TWS_GetAllIntercomGroupsByDomainCompletedEventHandler TWS_GetAllIntercomGroupsByDomainCompleted {
            add {
                TWS_GetAllIntercomGroupsByDomainCompletedEventHandler inHandler;
                TWS_GetAllIntercomGroupsByDomainCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_GetAllIntercomGroupsByDomainCompletedHandler;
                    // The built list is a fresh object, so the reference comparison in the while
                    // test can tell whether this pass's write took effect.
                    newHandler = ((TWS_GetAllIntercomGroupsByDomainCompletedEventHandler)(System.Delegate.Combine(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_GetAllIntercomGroupsByDomainCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
            remove {
                TWS_GetAllIntercomGroupsByDomainCompletedEventHandler inHandler;
                TWS_GetAllIntercomGroupsByDomainCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_GetAllIntercomGroupsByDomainCompletedHandler;
                    // Remove never modifies inHandler. Code that earlier copied the field to
                    // invoke it still runs the full old list, including the handler being removed.
                    newHandler = ((TWS_GetAllIntercomGroupsByDomainCompletedEventHandler)(System.Delegate.Remove(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_GetAllIntercomGroupsByDomainCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
        }
        
        /// <summary>
        /// TWS_CreateDialingPlanCompleted is backed by TWS_CreateDialingPlanCompletedHandler.
        /// </summary>
        public event TWS_CreateDialingPlanCompletedEventHandler TWS_CreateDialingPlanCompleted {
            add {
                TWS_CreateDialingPlanCompletedEventHandler inHandler;
                TWS_CreateDialingPlanCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_CreateDialingPlanCompletedHandler;
                    // Each subscription allocates a new invocation list, so adding n handlers one
                    // by one builds n lists of sizes 1 through n.
                    newHandler = ((TWS_CreateDialingPlanCompletedEventHandler)(System.Delegate.Combine(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_CreateDialingPlanCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
            // A remove that finds nothing to drop still performs one exchange of the same
            // reference, then ends.
            remove {
                TWS_CreateDialingPlanCompletedEventHandler inHandler;
                TWS_CreateDialingPlanCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_CreateDialingPlanCompletedHandler;
                    newHandler = ((TWS_CreateDialingPlanCompletedEventHandler)(System.Delegate.Remove(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_CreateDialingPlanCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
        }
        
        /// <summary>
        /// TWS_GetDialingPlanCompleted keeps its list in TWS_GetDialingPlanCompletedHandler.
        /// </summary>
        public event TWS_GetDialingPlanCompletedEventHandler TWS_GetDialingPlanCompleted {
            add {
                TWS_GetDialingPlanCompletedEventHandler inHandler;
                TWS_GetDialingPlanCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_GetDialingPlanCompletedHandler;
                    // With h1 stored, adding h2 builds h1, h2. If the exchange returns h1, the
                    // loop exits after that single pass.
                    newHandler = ((TWS_GetDialingPlanCompletedEventHandler)(System.Delegate.Combine(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_GetDialingPlanCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
            remove {
                TWS_GetDialingPlanCompletedEventHandler inHandler;
                TWS_GetDialingPlanCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_GetDialingPlanCompletedHandler;
                    // With h1 stored, removing h2 finds no match, so Remove returns h1 and the
                    // stored list stays h1.
                    newHandler = ((TWS_GetDialingPlanCompletedEventHandler)(System.Delegate.Remove(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_GetDialingPlanCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
        }
        
        /// <summary>
        /// TWS_UpdateDialingPlanCompleted stores its subscribers in
        /// TWS_UpdateDialingPlanCompletedHandler.
        /// </summary>
        public event TWS_UpdateDialingPlanCompletedEventHandler TWS_UpdateDialingPlanCompleted {
            add {
                TWS_UpdateDialingPlanCompletedEventHandler inHandler;
                TWS_UpdateDialingPlanCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_UpdateDialingPlanCompletedHandler;
                    // No lock object is needed, so subscribing never blocks, even while another
                    // thread is inside an accessor for this or any other event.
                    newHandler = ((TWS_UpdateDialingPlanCompletedEventHandler)(System.Delegate.Combine(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_UpdateDialingPlanCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
            // Contention only adds passes. Three threads removing at once can cost the slowest one
            // up to three passes, but each retry follows some other thread's success.
            remove {
                TWS_UpdateDialingPlanCompletedEventHandler inHandler;
                TWS_UpdateDialingPlanCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_UpdateDialingPlanCompletedHandler;
                    newHandler = ((TWS_UpdateDialingPlanCompletedEventHandler)(System.Delegate.Remove(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_UpdateDialingPlanCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
        }
        
        /// <summary>
        /// TWS_DeleteDialingPlanCompleted is backed by TWS_DeleteDialingPlanCompletedHandler.
        /// </summary>
        public event TWS_DeleteDialingPlanCompletedEventHandler TWS_DeleteDialingPlanCompleted {
            add {
                TWS_DeleteDialingPlanCompletedEventHandler inHandler;
                TWS_DeleteDialingPlanCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_DeleteDialingPlanCompletedHandler;
                    // Subscribing to this event does not touch
                    // TWS_DeleteDialingPlanRuleCompletedHandler; the similarly named events stay
                    // independent.
                    newHandler = ((TWS_DeleteDialingPlanCompletedEventHandler)(System.Delegate.Combine(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_DeleteDialingPlanCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
            remove {
                TWS_DeleteDialingPlanCompletedEventHandler inHandler;
                TWS_DeleteDialingPlanCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_DeleteDialingPlanCompletedHandler;
                    // Unsubscribing a handler that was never added is harmless: the stored list
                    // comes back unchanged.
                    newHandler = ((TWS_DeleteDialingPlanCompletedEventHandler)(System.Delegate.Remove(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_DeleteDialingPlanCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
        }
        
        /// <summary>
        /// TWS_GetDialingPlanByDomainCompleted keeps its list in
        /// TWS_GetDialingPlanByDomainCompletedHandler.
        /// </summary>
        public event TWS_GetDialingPlanByDomainCompletedEventHandler TWS_GetDialingPlanByDomainCompleted {
            add {
                TWS_GetDialingPlanByDomainCompletedEventHandler inHandler;
                TWS_GetDialingPlanByDomainCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_GetDialingPlanByDomainCompletedHandler;
                    // The compare-exchange result is the field's value before the call. It equals
                    // the snapshot only when the write happened.
                    newHandler = ((TWS_GetDialingPlanByDomainCompletedEventHandler)(System.Delegate.Combine(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_GetDialingPlanByDomainCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
            // Removal mirrors add, so the same handler can be subscribed and unsubscribed from
            // different threads in any order without corrupting the list.
            remove {
                TWS_GetDialingPlanByDomainCompletedEventHandler inHandler;
                TWS_GetDialingPlanByDomainCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_GetDialingPlanByDomainCompletedHandler;
                    newHandler = ((TWS_GetDialingPlanByDomainCompletedEventHandler)(System.Delegate.Remove(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_GetDialingPlanByDomainCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
        }
        
        /// <summary>
        /// TWS_NormalizeNumberByDomainCompleted stores its subscribers in
        /// TWS_NormalizeNumberByDomainCompletedHandler.
        /// </summary>
        public event TWS_NormalizeNumberByDomainCompletedEventHandler TWS_NormalizeNumberByDomainCompleted {
            add {
                TWS_NormalizeNumberByDomainCompletedEventHandler inHandler;
                TWS_NormalizeNumberByDomainCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_NormalizeNumberByDomainCompletedHandler;
                    // A handler added while another thread is invoking a copy of the old list is
                    // not called by that invocation; it joins only lists read after its exchange.
                    newHandler = ((TWS_NormalizeNumberByDomainCompletedEventHandler)(System.Delegate.Combine(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_NormalizeNumberByDomainCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
            remove {
                TWS_NormalizeNumberByDomainCompletedEventHandler inHandler;
                TWS_NormalizeNumberByDomainCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_NormalizeNumberByDomainCompletedHandler;
                    // Handlers removed here may still run once if another thread had already
                    // copied the list before this exchange.
                    newHandler = ((TWS_NormalizeNumberByDomainCompletedEventHandler)(System.Delegate.Remove(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_NormalizeNumberByDomainCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
        }
        
        /// <summary>
        /// TWS_CreateDialingPlanRuleCompleted is backed by
        /// TWS_CreateDialingPlanRuleCompletedHandler.
        /// </summary>
        public event TWS_CreateDialingPlanRuleCompletedEventHandler TWS_CreateDialingPlanRuleCompleted {
            add {
                TWS_CreateDialingPlanRuleCompletedEventHandler inHandler;
                TWS_CreateDialingPlanRuleCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_CreateDialingPlanRuleCompletedHandler;
                    // The new list is built entirely in locals, so nothing shared is written until
                    // the one atomic exchange.
                    newHandler = ((TWS_CreateDialingPlanRuleCompletedEventHandler)(System.Delegate.Combine(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_CreateDialingPlanRuleCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
            // As with add, only the exchange writes the field, so a removal interrupted mid-pass
            // leaves the stored list intact.
            remove {
                TWS_CreateDialingPlanRuleCompletedEventHandler inHandler;
                TWS_CreateDialingPlanRuleCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_CreateDialingPlanRuleCompletedHandler;
                    newHandler = ((TWS_CreateDialingPlanRuleCompletedEventHandler)(System.Delegate.Remove(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_CreateDialingPlanRuleCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
        }
        
        /// <summary>
        /// TWS_UpdateDialingPlanRuleCompleted keeps its list in
        /// TWS_UpdateDialingPlanRuleCompletedHandler.
        /// </summary>
        public event TWS_UpdateDialingPlanRuleCompletedEventHandler TWS_UpdateDialingPlanRuleCompleted {
            add {
                TWS_UpdateDialingPlanRuleCompletedEventHandler inHandler;
                TWS_UpdateDialingPlanRuleCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_UpdateDialingPlanRuleCompletedHandler;
                    // Subscribing h1 to h2, h3 gives h2, h3, h1; new handlers always go at the
                    // end.
                    newHandler = ((TWS_UpdateDialingPlanRuleCompletedEventHandler)(System.Delegate.Combine(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_UpdateDialingPlanRuleCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
            // Removing h3 from h2, h3, h1 leaves h2, h1, keeping the order of the others.
            remove {
                TWS_UpdateDialingPlanRuleCompletedEventHandler inHandler;
                TWS_UpdateDialingPlanRuleCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_UpdateDialingPlanRuleCompletedHandler;
                    newHandler = ((TWS_UpdateDialingPlanRuleCompletedEventHandler)(System.Delegate.Remove(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_UpdateDialingPlanRuleCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
        }
        
        /// <summary>
        /// TWS_DeleteDialingPlanRuleCompleted is backed by
        /// TWS_DeleteDialingPlanRuleCompletedHandler.
        /// </summary>
        public event TWS_DeleteDialingPlanRuleCompletedEventHandler TWS_DeleteDialingPlanRuleCompleted {
            add {
                TWS_DeleteDialingPlanRuleCompletedEventHandler inHandler;
                TWS_DeleteDialingPlanRuleCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_DeleteDialingPlanRuleCompletedHandler;
                    // Any read of the field by other code sees a complete list, because the
                    // exchange swaps whole delegate references.
                    newHandler = ((TWS_DeleteDialingPlanRuleCompletedEventHandler)(System.Delegate.Combine(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_DeleteDialingPlanRuleCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
            remove {
                TWS_DeleteDialingPlanRuleCompletedEventHandler inHandler;
                TWS_DeleteDialingPlanRuleCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_DeleteDialingPlanRuleCompletedHandler;
                    // When value is the last entry in the list, Remove returns null, so invokers
                    // of the field need a null check.
                    newHandler = ((TWS_DeleteDialingPlanRuleCompletedEventHandler)(System.Delegate.Remove(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_DeleteDialingPlanRuleCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
        }
        
        /// <summary>
        /// TWS_ImportDialingPlanRulesCompleted stores its subscribers in
        /// TWS_ImportDialingPlanRulesCompletedHandler.
        /// </summary>
        public event TWS_ImportDialingPlanRulesCompletedEventHandler TWS_ImportDialingPlanRulesCompleted {
            add {
                TWS_ImportDialingPlanRulesCompletedEventHandler inHandler;
                TWS_ImportDialingPlanRulesCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_ImportDialingPlanRulesCompletedHandler;
                    // The snapshot and combine repeat together on each retry, so the combined list
                    // always matches the value the exchange expects.
                    newHandler = ((TWS_ImportDialingPlanRulesCompletedEventHandler)(System.Delegate.Combine(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_ImportDialingPlanRulesCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
            // Removal here affects only this field; other events' handlers, even the same delegate
            // subscribed elsewhere, stay registered.
            remove {
                TWS_ImportDialingPlanRulesCompletedEventHandler inHandler;
                TWS_ImportDialingPlanRulesCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_ImportDialingPlanRulesCompletedHandler;
                    newHandler = ((TWS_ImportDialingPlanRulesCompletedEventHandler)(System.Delegate.Remove(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_ImportDialingPlanRulesCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
        }
        
        /// <summary>
        /// TWS_GetAllDirectoriesByDomainCompleted keeps its list in
        /// TWS_GetAllDirectoriesByDomainCompletedHandler, using the same lock-free accessors as the
        /// 23 events above.
        /// </summary>
        public event TWS_GetAllDirectoriesByDomainCompletedEventHandler TWS_GetAllDirectoriesByDomainCompleted {
            add {
                TWS_GetAllDirectoriesByDomainCompletedEventHandler inHandler;
                TWS_GetAllDirectoriesByDomainCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_GetAllDirectoriesByDomainCompletedHandler;
                    // One-pass add: field h1, value h2, new list h1, h2. The exchange returns h1,
                    // equal to the snapshot, so the loop ends.
                    newHandler = ((TWS_GetAllDirectoriesByDomainCompletedEventHandler)(System.Delegate.Combine(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_GetAllDirectoriesByDomainCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
            remove {
                TWS_GetAllDirectoriesByDomainCompletedEventHandler inHandler;
                TWS_GetAllDirectoriesByDomainCompletedEventHandler newHandler;
                do {
                    inHandler = this.TWS_GetAllDirectoriesByDomainCompletedHandler;
                    // One-pass remove: field h1, h2, value h1, new list h2. The exchange returns
                    // h1, h2, equal to the snapshot, so the loop ends.
                    newHandler = ((TWS_GetAllDirectoriesByDomainCompletedEventHandler)(System.Delegate.Remove(inHandler, value)));
                } while ((object)(System.Threading.Interlocked.CompareExchange(ref this.TWS_GetAllDirectoriesByDomainCompletedHandler, newHandler, inHandler)) != (object)(inHandler));
            }
        }
    }
}

#pragma warning restore 1591
