/*
 * Declares twenty-one public events on AdminServiceClient. Each event keeps its subscribers in its
 * own private delegate field, axi through ayc, and has explicit add and remove accessors. Every
 * accessor runs the same lock-free loop: read the field, build a new delegate with
 * Delegate.Combine or Delegate.Remove, and publish it with Interlocked.CompareExchange, retrying
 * if another thread changed the field first. Delegates are immutable, so anyone already holding
 * the field's value keeps a complete list that later subscriptions cannot alter. None of these
 * accessors raises its event or calls a subscriber.
 */
namespace SelraLin {
    public partial class AdminServiceClient : System.ServiceModel.ClientBase<SelraLin.IAdminService>, SelraLin.IAdminService {
        /// <summary>
        /// Subscribers are kept in the field axi. The accessors never take a lock, so adds and
        /// removes from several threads can overlap without losing an update.
        /// </summary>
        public event System.EventHandler<SELDAREX_SaveDeviceCompletedEventArgs> SELDAREX_SaveDeviceCompleted {
            // Adding the same handler twice stores it twice, so it would be invoked twice, because
            // Combine does not check for duplicates. Adding null leaves the list unchanged, since
            // Combine returns the other operand when one side is null.
            add {
                // The current list is read once, before the loop. Later passes reuse the value
                // CompareExchange hands back instead of reading the field again.
                System.EventHandler<SELDAREX_SaveDeviceCompletedEventArgs> SELDAREX_SaveDeviceCompletedEventHandler = this.axi;
                // Holds the list this pass builds on, so the exchange can check that the field
                // still contains it.
                System.EventHandler<SELDAREX_SaveDeviceCompletedEventArgs> SELDAREX_SaveDeviceCompletedEventHandler2;
                do {
                    // Fixes the snapshot for this pass; both the exchange and the loop test
                    // compare against it.
                    SELDAREX_SaveDeviceCompletedEventHandler2 = SELDAREX_SaveDeviceCompletedEventHandler;
                    // Combine returns a new delegate and leaves the snapshot untouched, appending
                    // value at the end of the invocation list. Example: with list [A] and value B
                    // the result is [A, B], invoked A first; with an empty (null) field the result
                    // is just B.
                    System.EventHandler<SELDAREX_SaveDeviceCompletedEventArgs> SELDAREX_SaveDeviceCompletedEventHandler3 = ((System.EventHandler<SELDAREX_SaveDeviceCompletedEventArgs>)(System.Delegate.Combine(SELDAREX_SaveDeviceCompletedEventHandler2, value)));
                    // CompareExchange writes the new list only if axi still holds the snapshot,
                    // and it returns what the field held. Example: thread 1 reads [A]; thread 2
                    // stores [A, C] first; thread 1's exchange returns [A, C], which differs from
                    // [A], so the loop repeats with [A, C] and stores [A, C, B] rather than
                    // dropping C.
                    SELDAREX_SaveDeviceCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.axi, SELDAREX_SaveDeviceCompletedEventHandler3, SELDAREX_SaveDeviceCompletedEventHandler2);
                } while ((SELDAREX_SaveDeviceCompletedEventHandler != SELDAREX_SaveDeviceCompletedEventHandler2));
            }
            // Removing a handler that was never added, or removing from an empty field, leaves the
            // list as it was, and the exchange still runs.
            remove {
                System.EventHandler<SELDAREX_SaveDeviceCompletedEventArgs> SELDAREX_SaveDeviceCompletedEventHandler = this.axi;
                System.EventHandler<SELDAREX_SaveDeviceCompletedEventArgs> SELDAREX_SaveDeviceCompletedEventHandler2;
                do {
                    SELDAREX_SaveDeviceCompletedEventHandler2 = SELDAREX_SaveDeviceCompletedEventHandler;
                    // Remove takes out the last occurrence of value, so after adding B twice to
                    // get [A, B, B], one removal leaves [A, B]. When the last handler goes, Remove
                    // returns null and the field becomes empty again.
                    System.EventHandler<SELDAREX_SaveDeviceCompletedEventArgs> SELDAREX_SaveDeviceCompletedEventHandler3 = ((System.EventHandler<SELDAREX_SaveDeviceCompletedEventArgs>)(System.Delegate.Remove(SELDAREX_SaveDeviceCompletedEventHandler2, value)));
                    // Same retry rule as in add: a concurrent change makes the returned value
                    // differ from the snapshot, and the removal is repeated against the newer
                    // list.
                    SELDAREX_SaveDeviceCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.axi, SELDAREX_SaveDeviceCompletedEventHandler3, SELDAREX_SaveDeviceCompletedEventHandler2);
                } while ((SELDAREX_SaveDeviceCompletedEventHandler != SELDAREX_SaveDeviceCompletedEventHandler2));
            }
        }
        
        /// <summary>
        /// Backed by axj. This event shares no state with the others, so subscribing here leaves
        /// the lists stored in axi and the later fields unchanged.
        /// </summary>
        public event System.EventHandler<SELDAREX_GenerateLicencesReportCompletedEventArgs> SELDAREX_GenerateLicencesReportCompleted {
            add {
                // This plain read may see a slightly old value. That only costs an extra pass,
                // because the exchange fails and returns the current list to retry with.
                System.EventHandler<SELDAREX_GenerateLicencesReportCompletedEventArgs> SELDAREX_GenerateLicencesReportCompletedEventHandler = this.axj;
                System.EventHandler<SELDAREX_GenerateLicencesReportCompletedEventArgs> SELDAREX_GenerateLicencesReportCompletedEventHandler2;
                do {
                    SELDAREX_GenerateLicencesReportCompletedEventHandler2 = SELDAREX_GenerateLicencesReportCompletedEventHandler;
                    // Example: subscribing a delegate that itself holds [B, C] to a field holding
                    // [A] yields [A, B, C]; both parts are appended in their own order.
                    System.EventHandler<SELDAREX_GenerateLicencesReportCompletedEventArgs> SELDAREX_GenerateLicencesReportCompletedEventHandler3 = ((System.EventHandler<SELDAREX_GenerateLicencesReportCompletedEventArgs>)(System.Delegate.Combine(SELDAREX_GenerateLicencesReportCompletedEventHandler2, value)));
                    SELDAREX_GenerateLicencesReportCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.axj, SELDAREX_GenerateLicencesReportCompletedEventHandler3, SELDAREX_GenerateLicencesReportCompletedEventHandler2);
                } while ((SELDAREX_GenerateLicencesReportCompletedEventHandler != SELDAREX_GenerateLicencesReportCompletedEventHandler2));
            }
            // A handler is matched by delegate equality, not by reference: a new EventHandler made
            // from the same method and target removes one built earlier.
            remove {
                System.EventHandler<SELDAREX_GenerateLicencesReportCompletedEventArgs> SELDAREX_GenerateLicencesReportCompletedEventHandler = this.axj;
                System.EventHandler<SELDAREX_GenerateLicencesReportCompletedEventArgs> SELDAREX_GenerateLicencesReportCompletedEventHandler2;
                do {
                    SELDAREX_GenerateLicencesReportCompletedEventHandler2 = SELDAREX_GenerateLicencesReportCompletedEventHandler;
                    // Removing a multi-handler delegate only matches a contiguous run. Removing
                    // [B, C] from [A, B, C] leaves [A], but from [B, A, C] nothing is removed and
                    // the list is stored back unchanged.
                    System.EventHandler<SELDAREX_GenerateLicencesReportCompletedEventArgs> SELDAREX_GenerateLicencesReportCompletedEventHandler3 = ((System.EventHandler<SELDAREX_GenerateLicencesReportCompletedEventArgs>)(System.Delegate.Remove(SELDAREX_GenerateLicencesReportCompletedEventHandler2, value)));
                    SELDAREX_GenerateLicencesReportCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.axj, SELDAREX_GenerateLicencesReportCompletedEventHandler3, SELDAREX_GenerateLicencesReportCompletedEventHandler2);
                } while ((SELDAREX_GenerateLicencesReportCompletedEventHandler != SELDAREX_GenerateLicencesReportCompletedEventHandler2));
            }
        }
        
        /// <summary>
        /// Subscribers live in axk. Each loop pass either publishes its result or learns the list
        /// another thread just stored, so every failed pass means some other add or remove on this
        /// event went through.
        /// </summary>
        public event System.EventHandler<SELDAREX_GetAuthorizedMiniDataBySomeoneCompletedEventArgs> SELDAREX_GetAuthorizedMiniDataBySomeoneCompleted {
            add {
                System.EventHandler<SELDAREX_GetAuthorizedMiniDataBySomeoneCompletedEventArgs> SELDAREX_GetAuthorizedMiniDataBySomeoneCompletedEventHandler = this.axk;
                System.EventHandler<SELDAREX_GetAuthorizedMiniDataBySomeoneCompletedEventArgs> SELDAREX_GetAuthorizedMiniDataBySomeoneCompletedEventHandler2;
                do {
                    SELDAREX_GetAuthorizedMiniDataBySomeoneCompletedEventHandler2 = SELDAREX_GetAuthorizedMiniDataBySomeoneCompletedEventHandler;
                    // Combine and Remove return a plain Delegate, so the result is cast back to
                    // the event's handler type before it can be stored in the typed field.
                    System.EventHandler<SELDAREX_GetAuthorizedMiniDataBySomeoneCompletedEventArgs> SELDAREX_GetAuthorizedMiniDataBySomeoneCompletedEventHandler3 = ((System.EventHandler<SELDAREX_GetAuthorizedMiniDataBySomeoneCompletedEventArgs>)(System.Delegate.Combine(SELDAREX_GetAuthorizedMiniDataBySomeoneCompletedEventHandler2, value)));
                    // Example: if two threads each add one handler to an empty field at once, one
                    // exchange stores its handler. The other gets that handler back, rebuilds on
                    // it and stores both, so neither subscription is lost.
                    SELDAREX_GetAuthorizedMiniDataBySomeoneCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.axk, SELDAREX_GetAuthorizedMiniDataBySomeoneCompletedEventHandler3, SELDAREX_GetAuthorizedMiniDataBySomeoneCompletedEventHandler2);
                } while ((SELDAREX_GetAuthorizedMiniDataBySomeoneCompletedEventHandler != SELDAREX_GetAuthorizedMiniDataBySomeoneCompletedEventHandler2));
            }
            // A concurrent add and remove on this event both take effect: whichever exchange loses
            // recomputes from the list the winner stored.
            remove {
                System.EventHandler<SELDAREX_GetAuthorizedMiniDataBySomeoneCompletedEventArgs> SELDAREX_GetAuthorizedMiniDataBySomeoneCompletedEventHandler = this.axk;
                System.EventHandler<SELDAREX_GetAuthorizedMiniDataBySomeoneCompletedEventArgs> SELDAREX_GetAuthorizedMiniDataBySomeoneCompletedEventHandler2;
                do {
                    SELDAREX_GetAuthorizedMiniDataBySomeoneCompletedEventHandler2 = SELDAREX_GetAuthorizedMiniDataBySomeoneCompletedEventHandler;
                    // When value is null, Remove returns the snapshot itself, so the exchange
                    // stores the same list back and the loop ends after one pass.
                    System.EventHandler<SELDAREX_GetAuthorizedMiniDataBySomeoneCompletedEventArgs> SELDAREX_GetAuthorizedMiniDataBySomeoneCompletedEventHandler3 = ((System.EventHandler<SELDAREX_GetAuthorizedMiniDataBySomeoneCompletedEventArgs>)(System.Delegate.Remove(SELDAREX_GetAuthorizedMiniDataBySomeoneCompletedEventHandler2, value)));
                    SELDAREX_GetAuthorizedMiniDataBySomeoneCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.axk, SELDAREX_GetAuthorizedMiniDataBySomeoneCompletedEventHandler3, SELDAREX_GetAuthorizedMiniDataBySomeoneCompletedEventHandler2);
                } while ((SELDAREX_GetAuthorizedMiniDataBySomeoneCompletedEventHandler != SELDAREX_GetAuthorizedMiniDataBySomeoneCompletedEventHandler2));
            }
        }
        
        /// <summary>
        /// Backed by axl. Invocation order follows subscription order, since each add appends to
        /// the end of the stored list.
        /// </summary>
        public event System.EventHandler<SELDAREX_GetUsersCompletedEventArgs> SELDAREX_GetUsersCompleted {
            // The do-while form makes the first attempt without a preliminary check, so the common
            // uncontended case finishes in one pass.
            add {
                System.EventHandler<SELDAREX_GetUsersCompletedEventArgs> SELDAREX_GetUsersCompletedEventHandler = this.axl;
                // Declared without a value because the loop sets it at the top of every pass
                // before any use.
                System.EventHandler<SELDAREX_GetUsersCompletedEventArgs> SELDAREX_GetUsersCompletedEventHandler2;
                do {
                    SELDAREX_GetUsersCompletedEventHandler2 = SELDAREX_GetUsersCompletedEventHandler;
                    System.EventHandler<SELDAREX_GetUsersCompletedEventArgs> SELDAREX_GetUsersCompletedEventHandler3 = ((System.EventHandler<SELDAREX_GetUsersCompletedEventArgs>)(System.Delegate.Combine(SELDAREX_GetUsersCompletedEventHandler2, value)));
                    // A pass that loses throws away the delegate it just built, and nothing else
                    // holds that delegate, so a half-applied change never appears in axl.
                    SELDAREX_GetUsersCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.axl, SELDAREX_GetUsersCompletedEventHandler3, SELDAREX_GetUsersCompletedEventHandler2);
                } while ((SELDAREX_GetUsersCompletedEventHandler != SELDAREX_GetUsersCompletedEventHandler2));
            }
            // Example: with [A, B, C] stored, removing B yields [A, C]; the removed delegate stays
            // valid for anyone still holding the old list.
            remove {
                System.EventHandler<SELDAREX_GetUsersCompletedEventArgs> SELDAREX_GetUsersCompletedEventHandler = this.axl;
                System.EventHandler<SELDAREX_GetUsersCompletedEventArgs> SELDAREX_GetUsersCompletedEventHandler2;
                do {
                    SELDAREX_GetUsersCompletedEventHandler2 = SELDAREX_GetUsersCompletedEventHandler;
                    // Code that copied the old list before this exchange keeps invoking it,
                    // including the handler being removed, because the stored delegate is replaced
                    // rather than edited.
                    System.EventHandler<SELDAREX_GetUsersCompletedEventArgs> SELDAREX_GetUsersCompletedEventHandler3 = ((System.EventHandler<SELDAREX_GetUsersCompletedEventArgs>)(System.Delegate.Remove(SELDAREX_GetUsersCompletedEventHandler2, value)));
                    SELDAREX_GetUsersCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.axl, SELDAREX_GetUsersCompletedEventHandler3, SELDAREX_GetUsersCompletedEventHandler2);
                } while ((SELDAREX_GetUsersCompletedEventHandler != SELDAREX_GetUsersCompletedEventHandler2));
            }
        }
        
        /// <summary>
        /// Subscribers sit in axm. Having no subscribers is represented by null rather than by an
        /// empty delegate, since Remove returns null once nothing is left.
        /// </summary>
        public event System.EventHandler<SELDAREX_GetUsersForAdminCompletedEventArgs> SELDAREX_GetUsersForAdminCompleted {
            add {
                System.EventHandler<SELDAREX_GetUsersForAdminCompletedEventArgs> SELDAREX_GetUsersForAdminCompletedEventHandler = this.axm;
                System.EventHandler<SELDAREX_GetUsersForAdminCompletedEventArgs> SELDAREX_GetUsersForAdminCompletedEventHandler2;
                do {
                    SELDAREX_GetUsersForAdminCompletedEventHandler2 = SELDAREX_GetUsersForAdminCompletedEventHandler;
                    // Example: an empty axm and value A give A itself as the new list, because
                    // Combine returns its non-null operand when the other is null.
                    System.EventHandler<SELDAREX_GetUsersForAdminCompletedEventArgs> SELDAREX_GetUsersForAdminCompletedEventHandler3 = ((System.EventHandler<SELDAREX_GetUsersForAdminCompletedEventArgs>)(System.Delegate.Combine(SELDAREX_GetUsersForAdminCompletedEventHandler2, value)));
                    // Returns the field's value from before the call, which is what the loop test
                    // compares with the snapshot.
                    SELDAREX_GetUsersForAdminCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.axm, SELDAREX_GetUsersForAdminCompletedEventHandler3, SELDAREX_GetUsersForAdminCompletedEventHandler2);
                } while ((SELDAREX_GetUsersForAdminCompletedEventHandler != SELDAREX_GetUsersForAdminCompletedEventHandler2));
            }
            // Removing from a null axm builds null, exchanges null for null, and ends at once
            // without an error.
            remove {
                System.EventHandler<SELDAREX_GetUsersForAdminCompletedEventArgs> SELDAREX_GetUsersForAdminCompletedEventHandler = this.axm;
                System.EventHandler<SELDAREX_GetUsersForAdminCompletedEventArgs> SELDAREX_GetUsersForAdminCompletedEventHandler2;
                do {
                    SELDAREX_GetUsersForAdminCompletedEventHandler2 = SELDAREX_GetUsersForAdminCompletedEventHandler;
                    // Example: adding A, B, A gives [A, B, A]; removing A drops the trailing copy
                    // and leaves [A, B].
                    System.EventHandler<SELDAREX_GetUsersForAdminCompletedEventArgs> SELDAREX_GetUsersForAdminCompletedEventHandler3 = ((System.EventHandler<SELDAREX_GetUsersForAdminCompletedEventArgs>)(System.Delegate.Remove(SELDAREX_GetUsersForAdminCompletedEventHandler2, value)));
                    SELDAREX_GetUsersForAdminCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.axm, SELDAREX_GetUsersForAdminCompletedEventHandler3, SELDAREX_GetUsersForAdminCompletedEventHandler2);
                } while ((SELDAREX_GetUsersForAdminCompletedEventHandler != SELDAREX_GetUsersForAdminCompletedEventHandler2));
            }
        }
        
        /// <summary>
        /// Backed by axn, maintained with the same add and remove loops. Changes to this event's
        /// list never touch any other event's field.
        /// </summary>
        public event System.EventHandler<SELDAREX_GetUserCompletedEventArgs> SELDAREX_GetUserCompleted {
            add {
                // Reading axn once outside the loop avoids a second read on retries; the exchange
                // supplies the fresh value instead.
                System.EventHandler<SELDAREX_GetUserCompletedEventArgs> SELDAREX_GetUserCompletedEventHandler = this.axn;
                System.EventHandler<SELDAREX_GetUserCompletedEventArgs> SELDAREX_GetUserCompletedEventHandler2;
                do {
                    SELDAREX_GetUserCompletedEventHandler2 = SELDAREX_GetUserCompletedEventHandler;
                    // A handler that unsubscribes and then resubscribes moves to the end: [A, B]
                    // minus A, then plus A, gives [B, A].
                    System.EventHandler<SELDAREX_GetUserCompletedEventArgs> SELDAREX_GetUserCompletedEventHandler3 = ((System.EventHandler<SELDAREX_GetUserCompletedEventArgs>)(System.Delegate.Combine(SELDAREX_GetUserCompletedEventHandler2, value)));
                    // The comparison inside CompareExchange and the write happen as one atomic
                    // step, so no other thread can change axn between them.
                    SELDAREX_GetUserCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.axn, SELDAREX_GetUserCompletedEventHandler3, SELDAREX_GetUserCompletedEventHandler2);
                } while ((SELDAREX_GetUserCompletedEventHandler != SELDAREX_GetUserCompletedEventHandler2));
            }
            remove {
                // Each call removes exactly one occurrence. A handler added three times needs
                // three removals to disappear.
                System.EventHandler<SELDAREX_GetUserCompletedEventArgs> SELDAREX_GetUserCompletedEventHandler = this.axn;
                System.EventHandler<SELDAREX_GetUserCompletedEventArgs> SELDAREX_GetUserCompletedEventHandler2;
                do {
                    SELDAREX_GetUserCompletedEventHandler2 = SELDAREX_GetUserCompletedEventHandler;
                    System.EventHandler<SELDAREX_GetUserCompletedEventArgs> SELDAREX_GetUserCompletedEventHandler3 = ((System.EventHandler<SELDAREX_GetUserCompletedEventArgs>)(System.Delegate.Remove(SELDAREX_GetUserCompletedEventHandler2, value)));
                    SELDAREX_GetUserCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.axn, SELDAREX_GetUserCompletedEventHandler3, SELDAREX_GetUserCompletedEventHandler2);
                } while ((SELDAREX_GetUserCompletedEventHandler != SELDAREX_GetUserCompletedEventHandler2));
            }
        }
        
        /// <summary>
        /// Subscribers in axo. The accessors take no lock, so adding or removing a handler from
        /// inside another callback never waits on one.
        /// </summary>
        public event System.EventHandler<SELDAREX_CheckUniqueUsernameCompletedEventArgs> SELDAREX_CheckUniqueUsernameCompleted {
            add {
                System.EventHandler<SELDAREX_CheckUniqueUsernameCompletedEventArgs> SELDAREX_CheckUniqueUsernameCompletedEventHandler = this.axo;
                System.EventHandler<SELDAREX_CheckUniqueUsernameCompletedEventArgs> SELDAREX_CheckUniqueUsernameCompletedEventHandler2;
                do {
                    SELDAREX_CheckUniqueUsernameCompletedEventHandler2 = SELDAREX_CheckUniqueUsernameCompletedEventHandler;
                    // Example: three threads adding A, B and C at once all end up stored, in the
                    // order in which their exchanges succeeded.
                    System.EventHandler<SELDAREX_CheckUniqueUsernameCompletedEventArgs> SELDAREX_CheckUniqueUsernameCompletedEventHandler3 = ((System.EventHandler<SELDAREX_CheckUniqueUsernameCompletedEventArgs>)(System.Delegate.Combine(SELDAREX_CheckUniqueUsernameCompletedEventHandler2, value)));
                    // Each failed exchange sets the local to the current axo, so the next pass
                    // starts from the newest list without reading the field again.
                    SELDAREX_CheckUniqueUsernameCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.axo, SELDAREX_CheckUniqueUsernameCompletedEventHandler3, SELDAREX_CheckUniqueUsernameCompletedEventHandler2);
                } while ((SELDAREX_CheckUniqueUsernameCompletedEventHandler != SELDAREX_CheckUniqueUsernameCompletedEventHandler2));
            }
            // Removing a handler that was never added here returns the snapshot, so axo is
            // rewritten with itself.
            remove {
                System.EventHandler<SELDAREX_CheckUniqueUsernameCompletedEventArgs> SELDAREX_CheckUniqueUsernameCompletedEventHandler = this.axo;
                System.EventHandler<SELDAREX_CheckUniqueUsernameCompletedEventArgs> SELDAREX_CheckUniqueUsernameCompletedEventHandler2;
                do {
                    SELDAREX_CheckUniqueUsernameCompletedEventHandler2 = SELDAREX_CheckUniqueUsernameCompletedEventHandler;
                    // Example: with [A] stored and A removed, the result is null, not an empty
                    // list, so axo again reads as having no subscribers.
                    System.EventHandler<SELDAREX_CheckUniqueUsernameCompletedEventArgs> SELDAREX_CheckUniqueUsernameCompletedEventHandler3 = ((System.EventHandler<SELDAREX_CheckUniqueUsernameCompletedEventArgs>)(System.Delegate.Remove(SELDAREX_CheckUniqueUsernameCompletedEventHandler2, value)));
                    SELDAREX_CheckUniqueUsernameCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.axo, SELDAREX_CheckUniqueUsernameCompletedEventHandler3, SELDAREX_CheckUniqueUsernameCompletedEventHandler2);
                } while ((SELDAREX_CheckUniqueUsernameCompletedEventHandler != SELDAREX_CheckUniqueUsernameCompletedEventHandler2));
            }
        }
        
        /// <summary>
        /// Backed by axp. The field name appears in four places inside these accessors, two reads
        /// and two exchanges, and all four have to refer to the same field.
        /// </summary>
        public event System.EventHandler<SELDAREX_CheckUniqueDeviceNumberCompletedEventArgs> SELDAREX_CheckUniqueDeviceNumberCompleted {
            add {
                System.EventHandler<SELDAREX_CheckUniqueDeviceNumberCompletedEventArgs> SELDAREX_CheckUniqueDeviceNumberCompletedEventHandler = this.axp;
                System.EventHandler<SELDAREX_CheckUniqueDeviceNumberCompletedEventArgs> SELDAREX_CheckUniqueDeviceNumberCompletedEventHandler2;
                do {
                    SELDAREX_CheckUniqueDeviceNumberCompletedEventHandler2 = SELDAREX_CheckUniqueDeviceNumberCompletedEventHandler;
                    // Each add copies the existing invocation list into a new delegate, so the
                    // cost grows with the number of subscribers.
                    System.EventHandler<SELDAREX_CheckUniqueDeviceNumberCompletedEventArgs> SELDAREX_CheckUniqueDeviceNumberCompletedEventHandler3 = ((System.EventHandler<SELDAREX_CheckUniqueDeviceNumberCompletedEventArgs>)(System.Delegate.Combine(SELDAREX_CheckUniqueDeviceNumberCompletedEventHandler2, value)));
                    // Example: if axp changes between the read and this call, say from [A] to null
                    // after a removal, the exchange returns null, the pass repeats, and value
                    // alone is stored.
                    SELDAREX_CheckUniqueDeviceNumberCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.axp, SELDAREX_CheckUniqueDeviceNumberCompletedEventHandler3, SELDAREX_CheckUniqueDeviceNumberCompletedEventHandler2);
                } while ((SELDAREX_CheckUniqueDeviceNumberCompletedEventHandler != SELDAREX_CheckUniqueDeviceNumberCompletedEventHandler2));
            }
            remove {
                System.EventHandler<SELDAREX_CheckUniqueDeviceNumberCompletedEventArgs> SELDAREX_CheckUniqueDeviceNumberCompletedEventHandler = this.axp;
                System.EventHandler<SELDAREX_CheckUniqueDeviceNumberCompletedEventArgs> SELDAREX_CheckUniqueDeviceNumberCompletedEventHandler2;
                do {
                    SELDAREX_CheckUniqueDeviceNumberCompletedEventHandler2 = SELDAREX_CheckUniqueDeviceNumberCompletedEventHandler;
                    // A removal that finds no match costs one exchange that stores the identical
                    // reference back.
                    System.EventHandler<SELDAREX_CheckUniqueDeviceNumberCompletedEventArgs> SELDAREX_CheckUniqueDeviceNumberCompletedEventHandler3 = ((System.EventHandler<SELDAREX_CheckUniqueDeviceNumberCompletedEventArgs>)(System.Delegate.Remove(SELDAREX_CheckUniqueDeviceNumberCompletedEventHandler2, value)));
                    SELDAREX_CheckUniqueDeviceNumberCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.axp, SELDAREX_CheckUniqueDeviceNumberCompletedEventHandler3, SELDAREX_CheckUniqueDeviceNumberCompletedEventHandler2);
                } while ((SELDAREX_CheckUniqueDeviceNumberCompletedEventHandler != SELDAREX_CheckUniqueDeviceNumberCompletedEventHandler2));
            }
        }
        
        /// <summary>
        /// Subscribers in axq. A handler that throws is not handled here; these accessors only
        /// maintain the list and never call any subscriber.
        /// </summary>
        public event System.EventHandler<SELDAREX_GetMiniParameterCompletedEventArgs> SELDAREX_GetMiniParameterCompleted {
            add {
                System.EventHandler<SELDAREX_GetMiniParameterCompletedEventArgs> SELDAREX_GetMiniParameterCompletedEventHandler = this.axq;
                System.EventHandler<SELDAREX_GetMiniParameterCompletedEventArgs> SELDAREX_GetMiniParameterCompletedEventHandler2;
                do {
                    SELDAREX_GetMiniParameterCompletedEventHandler2 = SELDAREX_GetMiniParameterCompletedEventHandler;
                    // Example: subscribing one handler instance twice to an empty axq stores [H,
                    // H].
                    System.EventHandler<SELDAREX_GetMiniParameterCompletedEventArgs> SELDAREX_GetMiniParameterCompletedEventHandler3 = ((System.EventHandler<SELDAREX_GetMiniParameterCompletedEventArgs>)(System.Delegate.Combine(SELDAREX_GetMiniParameterCompletedEventHandler2, value)));
                    SELDAREX_GetMiniParameterCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.axq, SELDAREX_GetMiniParameterCompletedEventHandler3, SELDAREX_GetMiniParameterCompletedEventHandler2);
                } while ((SELDAREX_GetMiniParameterCompletedEventHandler != SELDAREX_GetMiniParameterCompletedEventHandler2));
            }
            remove {
                System.EventHandler<SELDAREX_GetMiniParameterCompletedEventArgs> SELDAREX_GetMiniParameterCompletedEventHandler = this.axq;
                System.EventHandler<SELDAREX_GetMiniParameterCompletedEventArgs> SELDAREX_GetMiniParameterCompletedEventHandler2;
                do {
                    SELDAREX_GetMiniParameterCompletedEventHandler2 = SELDAREX_GetMiniParameterCompletedEventHandler;
                    // Example: with [A, B] stored and value a combined [B, A], there is no
                    // contiguous [B, A] run, so nothing is removed.
                    System.EventHandler<SELDAREX_GetMiniParameterCompletedEventArgs> SELDAREX_GetMiniParameterCompletedEventHandler3 = ((System.EventHandler<SELDAREX_GetMiniParameterCompletedEventArgs>)(System.Delegate.Remove(SELDAREX_GetMiniParameterCompletedEventHandler2, value)));
                    SELDAREX_GetMiniParameterCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.axq, SELDAREX_GetMiniParameterCompletedEventHandler3, SELDAREX_GetMiniParameterCompletedEventHandler2);
                } while ((SELDAREX_GetMiniParameterCompletedEventHandler != SELDAREX_GetMiniParameterCompletedEventHandler2));
            }
        }
        
        /// <summary>
        /// Backed by axr. Both accessors succeed even when called many times in a row with the same
        /// handler: adds pile up copies and removes take them off one at a time.
        /// </summary>
        public event System.EventHandler<SELDAREX_GetParameterValueCompletedEventArgs> SELDAREX_GetParameterValueCompleted {
            add {
                System.EventHandler<SELDAREX_GetParameterValueCompletedEventArgs> SELDAREX_GetParameterValueCompletedEventHandler = this.axr;
                System.EventHandler<SELDAREX_GetParameterValueCompletedEventArgs> SELDAREX_GetParameterValueCompletedEventHandler2;
                do {
                    SELDAREX_GetParameterValueCompletedEventHandler2 = SELDAREX_GetParameterValueCompletedEventHandler;
                    // The snapshot passed in is never modified, which is what lets the exchange
                    // compare against it after the new list is built.
                    System.EventHandler<SELDAREX_GetParameterValueCompletedEventArgs> SELDAREX_GetParameterValueCompletedEventHandler3 = ((System.EventHandler<SELDAREX_GetParameterValueCompletedEventArgs>)(System.Delegate.Combine(SELDAREX_GetParameterValueCompletedEventHandler2, value)));
                    // Example: one thread adds B to [A] while another removes A. If the remove
                    // lands first, the add gets null back, retries with Combine(null, B) and
                    // stores [B].
                    SELDAREX_GetParameterValueCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.axr, SELDAREX_GetParameterValueCompletedEventHandler3, SELDAREX_GetParameterValueCompletedEventHandler2);
                } while ((SELDAREX_GetParameterValueCompletedEventHandler != SELDAREX_GetParameterValueCompletedEventHandler2));
            }
            remove {
                // Starts from the current axr. If that read is stale, the first exchange corrects
                // it by returning the newer list.
                System.EventHandler<SELDAREX_GetParameterValueCompletedEventArgs> SELDAREX_GetParameterValueCompletedEventHandler = this.axr;
                System.EventHandler<SELDAREX_GetParameterValueCompletedEventArgs> SELDAREX_GetParameterValueCompletedEventHandler2;
                do {
                    SELDAREX_GetParameterValueCompletedEventHandler2 = SELDAREX_GetParameterValueCompletedEventHandler;
                    // Example: with [A, B, C] stored, removing a combined [B, C] leaves [A].
                    System.EventHandler<SELDAREX_GetParameterValueCompletedEventArgs> SELDAREX_GetParameterValueCompletedEventHandler3 = ((System.EventHandler<SELDAREX_GetParameterValueCompletedEventArgs>)(System.Delegate.Remove(SELDAREX_GetParameterValueCompletedEventHandler2, value)));
                    SELDAREX_GetParameterValueCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.axr, SELDAREX_GetParameterValueCompletedEventHandler3, SELDAREX_GetParameterValueCompletedEventHandler2);
                } while ((SELDAREX_GetParameterValueCompletedEventHandler != SELDAREX_GetParameterValueCompletedEventHandler2));
            }
        }
        
        /// <summary>
        /// Subscribers in axs. Among updates that start from the same snapshot only one exchange
        /// succeeds, and the others rebuild from its result.
        /// </summary>
        public event System.EventHandler<SELDAREX_SetMiniParameterCompletedEventArgs> SELDAREX_SetMiniParameterCompleted {
            add {
                System.EventHandler<SELDAREX_SetMiniParameterCompletedEventArgs> SELDAREX_SetMiniParameterCompletedEventHandler = this.axs;
                System.EventHandler<SELDAREX_SetMiniParameterCompletedEventArgs> SELDAREX_SetMiniParameterCompletedEventHandler2;
                do {
                    SELDAREX_SetMiniParameterCompletedEventHandler2 = SELDAREX_SetMiniParameterCompletedEventHandler;
                    // Example: with axs null, adding A, then B, then C stores A, then [A, B], then
                    // [A, B, C]; invoking the final list runs A, B, C in that order.
                    System.EventHandler<SELDAREX_SetMiniParameterCompletedEventArgs> SELDAREX_SetMiniParameterCompletedEventHandler3 = ((System.EventHandler<SELDAREX_SetMiniParameterCompletedEventArgs>)(System.Delegate.Combine(SELDAREX_SetMiniParameterCompletedEventHandler2, value)));
                    // If the exchange fails, the newly built list is discarded and built again on
                    // the next pass from the fresher snapshot.
                    SELDAREX_SetMiniParameterCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.axs, SELDAREX_SetMiniParameterCompletedEventHandler3, SELDAREX_SetMiniParameterCompletedEventHandler2);
                } while ((SELDAREX_SetMiniParameterCompletedEventHandler != SELDAREX_SetMiniParameterCompletedEventHandler2));
            }
            // Two threads removing the same handler, present once: one call drops it, and the
            // other retries on the shorter list, finds nothing, and stores that list back
            // unchanged.
            remove {
                System.EventHandler<SELDAREX_SetMiniParameterCompletedEventArgs> SELDAREX_SetMiniParameterCompletedEventHandler = this.axs;
                System.EventHandler<SELDAREX_SetMiniParameterCompletedEventArgs> SELDAREX_SetMiniParameterCompletedEventHandler2;
                do {
                    SELDAREX_SetMiniParameterCompletedEventHandler2 = SELDAREX_SetMiniParameterCompletedEventHandler;
                    System.EventHandler<SELDAREX_SetMiniParameterCompletedEventArgs> SELDAREX_SetMiniParameterCompletedEventHandler3 = ((System.EventHandler<SELDAREX_SetMiniParameterCompletedEventArgs>)(System.Delegate.Remove(SELDAREX_SetMiniParameterCompletedEventHandler2, value)));
                    SELDAREX_SetMiniParameterCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.axs, SELDAREX_SetMiniParameterCompletedEventHandler3, SELDAREX_SetMiniParameterCompletedEventHandler2);
                } while ((SELDAREX_SetMiniParameterCompletedEventHandler != SELDAREX_SetMiniParameterCompletedEventHandler2));
            }
        }
        
        /// <summary>
        /// Backed by axt. Subscribing and unsubscribing can happen on any thread, and the field
        /// holds either null or a complete invocation list.
        /// </summary>
        public event System.EventHandler<SELDAREX_GetMiniDataCompletedEventArgs> SELDAREX_GetMiniDataCompleted {
            add {
                System.EventHandler<SELDAREX_GetMiniDataCompletedEventArgs> SELDAREX_GetMiniDataCompletedEventHandler = this.axt;
                System.EventHandler<SELDAREX_GetMiniDataCompletedEventArgs> SELDAREX_GetMiniDataCompletedEventHandler2;
                do {
                    SELDAREX_GetMiniDataCompletedEventHandler2 = SELDAREX_GetMiniDataCompletedEventHandler;
                    // Example: with [A, B] stored and value A again, Combine gives [A, B, A], not
                    // a deduplicated list.
                    System.EventHandler<SELDAREX_GetMiniDataCompletedEventArgs> SELDAREX_GetMiniDataCompletedEventHandler3 = ((System.EventHandler<SELDAREX_GetMiniDataCompletedEventArgs>)(System.Delegate.Combine(SELDAREX_GetMiniDataCompletedEventHandler2, value)));
                    // The whole new list is published in a single reference write, so a reader
                    // never sees a partly updated list.
                    SELDAREX_GetMiniDataCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.axt, SELDAREX_GetMiniDataCompletedEventHandler3, SELDAREX_GetMiniDataCompletedEventHandler2);
                } while ((SELDAREX_GetMiniDataCompletedEventHandler != SELDAREX_GetMiniDataCompletedEventHandler2));
            }
            remove {
                System.EventHandler<SELDAREX_GetMiniDataCompletedEventArgs> SELDAREX_GetMiniDataCompletedEventHandler = this.axt;
                System.EventHandler<SELDAREX_GetMiniDataCompletedEventArgs> SELDAREX_GetMiniDataCompletedEventHandler2;
                do {
                    SELDAREX_GetMiniDataCompletedEventHandler2 = SELDAREX_GetMiniDataCompletedEventHandler;
                    // Example: with [A, B, A] stored, removing A gives [A, B]; a second removal
                    // gives [B]; a third leaves [B] unchanged.
                    System.EventHandler<SELDAREX_GetMiniDataCompletedEventArgs> SELDAREX_GetMiniDataCompletedEventHandler3 = ((System.EventHandler<SELDAREX_GetMiniDataCompletedEventArgs>)(System.Delegate.Remove(SELDAREX_GetMiniDataCompletedEventHandler2, value)));
                    SELDAREX_GetMiniDataCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.axt, SELDAREX_GetMiniDataCompletedEventHandler3, SELDAREX_GetMiniDataCompletedEventHandler2);
                } while ((SELDAREX_GetMiniDataCompletedEventHandler != SELDAREX_GetMiniDataCompletedEventHandler2));
            }
        }
        
        /// <summary>
        /// Subscribers in axu. The locals below only ever hold copies of the delegate list taken
        /// from axu.
        /// </summary>
        public event System.EventHandler<SELDAREX_GetMiniDataByDomainCompletedEventArgs> SELDAREX_GetMiniDataByDomainCompleted {
            add {
                System.EventHandler<SELDAREX_GetMiniDataByDomainCompletedEventArgs> SELDAREX_GetMiniDataByDomainCompletedEventHandler = this.axu;
                System.EventHandler<SELDAREX_GetMiniDataByDomainCompletedEventArgs> SELDAREX_GetMiniDataByDomainCompletedEventHandler2;
                do {
                    SELDAREX_GetMiniDataByDomainCompletedEventHandler2 = SELDAREX_GetMiniDataByDomainCompletedEventHandler;
                    // Example: with [A] stored and value null, Combine returns [A] itself, so the
                    // exchange stores the same reference and the loop exits.
                    System.EventHandler<SELDAREX_GetMiniDataByDomainCompletedEventArgs> SELDAREX_GetMiniDataByDomainCompletedEventHandler3 = ((System.EventHandler<SELDAREX_GetMiniDataByDomainCompletedEventArgs>)(System.Delegate.Combine(SELDAREX_GetMiniDataByDomainCompletedEventHandler2, value)));
                    // The loop repeats until a pass finds axu unchanged since its snapshot. Under
                    // heavy contention it may run several passes, each doing a fresh Combine.
                    SELDAREX_GetMiniDataByDomainCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.axu, SELDAREX_GetMiniDataByDomainCompletedEventHandler3, SELDAREX_GetMiniDataByDomainCompletedEventHandler2);
                } while ((SELDAREX_GetMiniDataByDomainCompletedEventHandler != SELDAREX_GetMiniDataByDomainCompletedEventHandler2));
            }
            remove {
                System.EventHandler<SELDAREX_GetMiniDataByDomainCompletedEventArgs> SELDAREX_GetMiniDataByDomainCompletedEventHandler = this.axu;
                System.EventHandler<SELDAREX_GetMiniDataByDomainCompletedEventArgs> SELDAREX_GetMiniDataByDomainCompletedEventHandler2;
                do {
                    SELDAREX_GetMiniDataByDomainCompletedEventHandler2 = SELDAREX_GetMiniDataByDomainCompletedEventHandler;
                    // Example: [A, B] is stored while another thread adds C. This removal of A may
                    // first build [B], lose to the add, then retry on [A, B, C] and store [B, C].
                    System.EventHandler<SELDAREX_GetMiniDataByDomainCompletedEventArgs> SELDAREX_GetMiniDataByDomainCompletedEventHandler3 = ((System.EventHandler<SELDAREX_GetMiniDataByDomainCompletedEventArgs>)(System.Delegate.Remove(SELDAREX_GetMiniDataByDomainCompletedEventHandler2, value)));
                    SELDAREX_GetMiniDataByDomainCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.axu, SELDAREX_GetMiniDataByDomainCompletedEventHandler3, SELDAREX_GetMiniDataByDomainCompletedEventHandler2);
                } while ((SELDAREX_GetMiniDataByDomainCompletedEventHandler != SELDAREX_GetMiniDataByDomainCompletedEventHandler2));
            }
        }
        
        /// <summary>
        /// Backed by axv. No lock object is used for this event; the field itself, through
        /// CompareExchange, is the one point of coordination.
        /// </summary>
        public event System.EventHandler<SELDAREX_GetDeviceUseCompletedEventArgs> SELDAREX_GetDeviceUseCompleted {
            add {
                System.EventHandler<SELDAREX_GetDeviceUseCompletedEventArgs> SELDAREX_GetDeviceUseCompletedEventHandler = this.axv;
                System.EventHandler<SELDAREX_GetDeviceUseCompletedEventArgs> SELDAREX_GetDeviceUseCompletedEventHandler2;
                do {
                    SELDAREX_GetDeviceUseCompletedEventHandler2 = SELDAREX_GetDeviceUseCompletedEventHandler;
                    // Both operands have this event's handler type, so the result of Combine has
                    // that type too and the cast back cannot fail.
                    System.EventHandler<SELDAREX_GetDeviceUseCompletedEventArgs> SELDAREX_GetDeviceUseCompletedEventHandler3 = ((System.EventHandler<SELDAREX_GetDeviceUseCompletedEventArgs>)(System.Delegate.Combine(SELDAREX_GetDeviceUseCompletedEventHandler2, value)));
                    // Example: thread 1 takes a null snapshot and thread 2 adds A first. Thread
                    // 1's exchange returns A, so it retries with Combine(A, value).
                    SELDAREX_GetDeviceUseCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.axv, SELDAREX_GetDeviceUseCompletedEventHandler3, SELDAREX_GetDeviceUseCompletedEventHandler2);
                } while ((SELDAREX_GetDeviceUseCompletedEventHandler != SELDAREX_GetDeviceUseCompletedEventHandler2));
            }
            remove {
                System.EventHandler<SELDAREX_GetDeviceUseCompletedEventArgs> SELDAREX_GetDeviceUseCompletedEventHandler = this.axv;
                System.EventHandler<SELDAREX_GetDeviceUseCompletedEventArgs> SELDAREX_GetDeviceUseCompletedEventHandler2;
                do {
                    SELDAREX_GetDeviceUseCompletedEventHandler2 = SELDAREX_GetDeviceUseCompletedEventHandler;
                    // Removing the only handler in axv returns null, and a later add starts again
                    // from an empty list.
                    System.EventHandler<SELDAREX_GetDeviceUseCompletedEventArgs> SELDAREX_GetDeviceUseCompletedEventHandler3 = ((System.EventHandler<SELDAREX_GetDeviceUseCompletedEventArgs>)(System.Delegate.Remove(SELDAREX_GetDeviceUseCompletedEventHandler2, value)));
                    SELDAREX_GetDeviceUseCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.axv, SELDAREX_GetDeviceUseCompletedEventHandler3, SELDAREX_GetDeviceUseCompletedEventHandler2);
                } while ((SELDAREX_GetDeviceUseCompletedEventHandler != SELDAREX_GetDeviceUseCompletedEventHandler2));
            }
        }
        
        /// <summary>
        /// Subscribers in axw. Code that copied the list before a handler is added keeps the older
        /// list, which does not include that handler.
        /// </summary>
        public event System.EventHandler<SELDAREX_GetAllAdminUsersCompletedEventArgs> SELDAREX_GetAllAdminUsersCompleted {
            add {
                System.EventHandler<SELDAREX_GetAllAdminUsersCompletedEventArgs> SELDAREX_GetAllAdminUsersCompletedEventHandler = this.axw;
                System.EventHandler<SELDAREX_GetAllAdminUsersCompletedEventArgs> SELDAREX_GetAllAdminUsersCompletedEventHandler2;
                do {
                    SELDAREX_GetAllAdminUsersCompletedEventHandler2 = SELDAREX_GetAllAdminUsersCompletedEventHandler;
                    // Example: with [A, B] stored, adding a combined [C, D] gives [A, B, C, D].
                    System.EventHandler<SELDAREX_GetAllAdminUsersCompletedEventArgs> SELDAREX_GetAllAdminUsersCompletedEventHandler3 = ((System.EventHandler<SELDAREX_GetAllAdminUsersCompletedEventArgs>)(System.Delegate.Combine(SELDAREX_GetAllAdminUsersCompletedEventHandler2, value)));
                    SELDAREX_GetAllAdminUsersCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.axw, SELDAREX_GetAllAdminUsersCompletedEventHandler3, SELDAREX_GetAllAdminUsersCompletedEventHandler2);
                } while ((SELDAREX_GetAllAdminUsersCompletedEventHandler != SELDAREX_GetAllAdminUsersCompletedEventHandler2));
            }
            // Removing does not reorder the handlers that remain: taking B from [A, B, C] gives
            // [A, C], with A still first.
            remove {
                System.EventHandler<SELDAREX_GetAllAdminUsersCompletedEventArgs> SELDAREX_GetAllAdminUsersCompletedEventHandler = this.axw;
                System.EventHandler<SELDAREX_GetAllAdminUsersCompletedEventArgs> SELDAREX_GetAllAdminUsersCompletedEventHandler2;
                do {
                    SELDAREX_GetAllAdminUsersCompletedEventHandler2 = SELDAREX_GetAllAdminUsersCompletedEventHandler;
                    System.EventHandler<SELDAREX_GetAllAdminUsersCompletedEventArgs> SELDAREX_GetAllAdminUsersCompletedEventHandler3 = ((System.EventHandler<SELDAREX_GetAllAdminUsersCompletedEventArgs>)(System.Delegate.Remove(SELDAREX_GetAllAdminUsersCompletedEventHandler2, value)));
                    SELDAREX_GetAllAdminUsersCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.axw, SELDAREX_GetAllAdminUsersCompletedEventHandler3, SELDAREX_GetAllAdminUsersCompletedEventHandler2);
                } while ((SELDAREX_GetAllAdminUsersCompletedEventHandler != SELDAREX_GetAllAdminUsersCompletedEventHandler2));
            }
        }
        
        /// <summary>
        /// Backed by axx, updated with the same retry loop. The two accessors differ only in
        /// calling Combine or Remove.
        /// </summary>
        public event System.EventHandler<SELDAREX_CheckAdminUserCompletedEventArgs> SELDAREX_CheckAdminUserCompleted {
            add {
                // The first read seeds the snapshot; every later pass takes its snapshot from the
                // exchange's return value.
                System.EventHandler<SELDAREX_CheckAdminUserCompletedEventArgs> SELDAREX_CheckAdminUserCompletedEventHandler = this.axx;
                System.EventHandler<SELDAREX_CheckAdminUserCompletedEventArgs> SELDAREX_CheckAdminUserCompletedEventHandler2;
                do {
                    SELDAREX_CheckAdminUserCompletedEventHandler2 = SELDAREX_CheckAdminUserCompletedEventHandler;
                    System.EventHandler<SELDAREX_CheckAdminUserCompletedEventArgs> SELDAREX_CheckAdminUserCompletedEventHandler3 = ((System.EventHandler<SELDAREX_CheckAdminUserCompletedEventArgs>)(System.Delegate.Combine(SELDAREX_CheckAdminUserCompletedEventHandler2, value)));
                    // Example: the snapshot is [A] and axx still holds [A], so the exchange stores
                    // [A, value] and returns [A], which matches the snapshot, and the loop stops.
                    SELDAREX_CheckAdminUserCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.axx, SELDAREX_CheckAdminUserCompletedEventHandler3, SELDAREX_CheckAdminUserCompletedEventHandler2);
                } while ((SELDAREX_CheckAdminUserCompletedEventHandler != SELDAREX_CheckAdminUserCompletedEventHandler2));
            }
            // If a handler was added once, the first removal takes it out and a second removal
            // changes nothing.
            remove {
                System.EventHandler<SELDAREX_CheckAdminUserCompletedEventArgs> SELDAREX_CheckAdminUserCompletedEventHandler = this.axx;
                System.EventHandler<SELDAREX_CheckAdminUserCompletedEventArgs> SELDAREX_CheckAdminUserCompletedEventHandler2;
                do {
                    SELDAREX_CheckAdminUserCompletedEventHandler2 = SELDAREX_CheckAdminUserCompletedEventHandler;
                    System.EventHandler<SELDAREX_CheckAdminUserCompletedEventArgs> SELDAREX_CheckAdminUserCompletedEventHandler3 = ((System.EventHandler<SELDAREX_CheckAdminUserCompletedEventArgs>)(System.Delegate.Remove(SELDAREX_CheckAdminUserCompletedEventHandler2, value)));
                    SELDAREX_CheckAdminUserCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.axx, SELDAREX_CheckAdminUserCompletedEventHandler3, SELDAREX_CheckAdminUserCompletedEventHandler2);
                } while ((SELDAREX_CheckAdminUserCompletedEventHandler != SELDAREX_CheckAdminUserCompletedEventHandler2));
            }
        }
        
        /// <summary>
        /// Subscribers in axy. Order, duplicates and null handling come from Delegate.Combine and
        /// Delegate.Remove; the accessors add no checks of their own.
        /// </summary>
        public event System.EventHandler<SELDAREX_SaveAdminUserCompletedEventArgs> SELDAREX_SaveAdminUserCompleted {
            add {
                System.EventHandler<SELDAREX_SaveAdminUserCompletedEventArgs> SELDAREX_SaveAdminUserCompletedEventHandler = this.axy;
                System.EventHandler<SELDAREX_SaveAdminUserCompletedEventArgs> SELDAREX_SaveAdminUserCompletedEventHandler2;
                do {
                    SELDAREX_SaveAdminUserCompletedEventHandler2 = SELDAREX_SaveAdminUserCompletedEventHandler;
                    // Example: three adds of A, B, A from one thread give [A, B, A] in axy.
                    System.EventHandler<SELDAREX_SaveAdminUserCompletedEventArgs> SELDAREX_SaveAdminUserCompletedEventHandler3 = ((System.EventHandler<SELDAREX_SaveAdminUserCompletedEventArgs>)(System.Delegate.Combine(SELDAREX_SaveAdminUserCompletedEventHandler2, value)));
                    SELDAREX_SaveAdminUserCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.axy, SELDAREX_SaveAdminUserCompletedEventHandler3, SELDAREX_SaveAdminUserCompletedEventHandler2);
                } while ((SELDAREX_SaveAdminUserCompletedEventHandler != SELDAREX_SaveAdminUserCompletedEventHandler2));
            }
            remove {
                System.EventHandler<SELDAREX_SaveAdminUserCompletedEventArgs> SELDAREX_SaveAdminUserCompletedEventHandler = this.axy;
                System.EventHandler<SELDAREX_SaveAdminUserCompletedEventArgs> SELDAREX_SaveAdminUserCompletedEventHandler2;
                do {
                    SELDAREX_SaveAdminUserCompletedEventHandler2 = SELDAREX_SaveAdminUserCompletedEventHandler;
                    // Example: removing a combined [B, A] from [A, B, A] matches the trailing run
                    // and leaves [A].
                    System.EventHandler<SELDAREX_SaveAdminUserCompletedEventArgs> SELDAREX_SaveAdminUserCompletedEventHandler3 = ((System.EventHandler<SELDAREX_SaveAdminUserCompletedEventArgs>)(System.Delegate.Remove(SELDAREX_SaveAdminUserCompletedEventHandler2, value)));
                    SELDAREX_SaveAdminUserCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.axy, SELDAREX_SaveAdminUserCompletedEventHandler3, SELDAREX_SaveAdminUserCompletedEventHandler2);
                } while ((SELDAREX_SaveAdminUserCompletedEventHandler != SELDAREX_SaveAdminUserCompletedEventHandler2));
            }
        }
        
        /// <summary>
        /// Backed by axz. The field can go from null to a list and back to null any number of times
        /// as handlers come and go.
        /// </summary>
        public event System.EventHandler<SELDAREX_DeleteAdminUsersCompletedEventArgs> SELDAREX_DeleteAdminUsersCompleted {
            add {
                System.EventHandler<SELDAREX_DeleteAdminUsersCompletedEventArgs> SELDAREX_DeleteAdminUsersCompletedEventHandler = this.axz;
                System.EventHandler<SELDAREX_DeleteAdminUsersCompletedEventArgs> SELDAREX_DeleteAdminUsersCompletedEventHandler2;
                do {
                    SELDAREX_DeleteAdminUsersCompletedEventHandler2 = SELDAREX_DeleteAdminUsersCompletedEventHandler;
                    // Each add allocates a new invocation list that is longer than the snapshot's,
                    // unless value is null.
                    System.EventHandler<SELDAREX_DeleteAdminUsersCompletedEventArgs> SELDAREX_DeleteAdminUsersCompletedEventHandler3 = ((System.EventHandler<SELDAREX_DeleteAdminUsersCompletedEventArgs>)(System.Delegate.Combine(SELDAREX_DeleteAdminUsersCompletedEventHandler2, value)));
                    // Example: the snapshot is [A] but axz now holds [A, C]. The exchange returns
                    // [A, C], the loop repeats, and [A, C, value] is stored.
                    SELDAREX_DeleteAdminUsersCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.axz, SELDAREX_DeleteAdminUsersCompletedEventHandler3, SELDAREX_DeleteAdminUsersCompletedEventHandler2);
                } while ((SELDAREX_DeleteAdminUsersCompletedEventHandler != SELDAREX_DeleteAdminUsersCompletedEventHandler2));
            }
            remove {
                System.EventHandler<SELDAREX_DeleteAdminUsersCompletedEventArgs> SELDAREX_DeleteAdminUsersCompletedEventHandler = this.axz;
                System.EventHandler<SELDAREX_DeleteAdminUsersCompletedEventArgs> SELDAREX_DeleteAdminUsersCompletedEventHandler2;
                do {
                    SELDAREX_DeleteAdminUsersCompletedEventHandler2 = SELDAREX_DeleteAdminUsersCompletedEventHandler;
                    // A handler removed here may still run from a copy of the list taken earlier;
                    // removal only affects lists read afterwards.
                    System.EventHandler<SELDAREX_DeleteAdminUsersCompletedEventArgs> SELDAREX_DeleteAdminUsersCompletedEventHandler3 = ((System.EventHandler<SELDAREX_DeleteAdminUsersCompletedEventArgs>)(System.Delegate.Remove(SELDAREX_DeleteAdminUsersCompletedEventHandler2, value)));
                    SELDAREX_DeleteAdminUsersCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.axz, SELDAREX_DeleteAdminUsersCompletedEventHandler3, SELDAREX_DeleteAdminUsersCompletedEventHandler2);
                } while ((SELDAREX_DeleteAdminUsersCompletedEventHandler != SELDAREX_DeleteAdminUsersCompletedEventHandler2));
            }
        }
        
        /// <summary>
        /// Subscribers in aya. Every change replaces the whole stored delegate, so other threads
        /// can keep reading the old one while the new one is built.
        /// </summary>
        public event System.EventHandler<SELDAREX_GetAllApplicationsCompletedEventArgs> SELDAREX_GetAllApplicationsCompleted {
            add {
                System.EventHandler<SELDAREX_GetAllApplicationsCompletedEventArgs> SELDAREX_GetAllApplicationsCompletedEventHandler = this.aya;
                System.EventHandler<SELDAREX_GetAllApplicationsCompletedEventArgs> SELDAREX_GetAllApplicationsCompletedEventHandler2;
                do {
                    SELDAREX_GetAllApplicationsCompletedEventHandler2 = SELDAREX_GetAllApplicationsCompletedEventHandler;
                    // Example: with aya null and value a combined [A, B], that combined value
                    // itself becomes the stored list.
                    System.EventHandler<SELDAREX_GetAllApplicationsCompletedEventArgs> SELDAREX_GetAllApplicationsCompletedEventHandler3 = ((System.EventHandler<SELDAREX_GetAllApplicationsCompletedEventArgs>)(System.Delegate.Combine(SELDAREX_GetAllApplicationsCompletedEventHandler2, value)));
                    SELDAREX_GetAllApplicationsCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.aya, SELDAREX_GetAllApplicationsCompletedEventHandler3, SELDAREX_GetAllApplicationsCompletedEventHandler2);
                } while ((SELDAREX_GetAllApplicationsCompletedEventHandler != SELDAREX_GetAllApplicationsCompletedEventHandler2));
            }
            remove {
                System.EventHandler<SELDAREX_GetAllApplicationsCompletedEventArgs> SELDAREX_GetAllApplicationsCompletedEventHandler = this.aya;
                System.EventHandler<SELDAREX_GetAllApplicationsCompletedEventArgs> SELDAREX_GetAllApplicationsCompletedEventHandler2;
                do {
                    SELDAREX_GetAllApplicationsCompletedEventHandler2 = SELDAREX_GetAllApplicationsCompletedEventHandler;
                    // Example: with [A, B] stored, removing [A, B] as one delegate matches
                    // everything and leaves null.
                    System.EventHandler<SELDAREX_GetAllApplicationsCompletedEventArgs> SELDAREX_GetAllApplicationsCompletedEventHandler3 = ((System.EventHandler<SELDAREX_GetAllApplicationsCompletedEventArgs>)(System.Delegate.Remove(SELDAREX_GetAllApplicationsCompletedEventHandler2, value)));
                    SELDAREX_GetAllApplicationsCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.aya, SELDAREX_GetAllApplicationsCompletedEventHandler3, SELDAREX_GetAllApplicationsCompletedEventHandler2);
                } while ((SELDAREX_GetAllApplicationsCompletedEventHandler != SELDAREX_GetAllApplicationsCompletedEventHandler2));
            }
        }
        
        /// <summary>
        /// Backed by ayb. The accessors retry instead of blocking, so a thread may loop more than
        /// once but never waits for another thread to finish.
        /// </summary>
        public event System.EventHandler<SELDAREX_GetApplicationByShortNameCompletedEventArgs> SELDAREX_GetApplicationByShortNameCompleted {
            add {
                System.EventHandler<SELDAREX_GetApplicationByShortNameCompletedEventArgs> SELDAREX_GetApplicationByShortNameCompletedEventHandler = this.ayb;
                System.EventHandler<SELDAREX_GetApplicationByShortNameCompletedEventArgs> SELDAREX_GetApplicationByShortNameCompletedEventHandler2;
                do {
                    SELDAREX_GetApplicationByShortNameCompletedEventHandler2 = SELDAREX_GetApplicationByShortNameCompletedEventHandler;
                    System.EventHandler<SELDAREX_GetApplicationByShortNameCompletedEventArgs> SELDAREX_GetApplicationByShortNameCompletedEventHandler3 = ((System.EventHandler<SELDAREX_GetApplicationByShortNameCompletedEventArgs>)(System.Delegate.Combine(SELDAREX_GetApplicationByShortNameCompletedEventHandler2, value)));
                    // Example: the snapshot is [A, B], but another thread removes A first, so ayb
                    // holds [B]. The exchange returns [B], the pass repeats, and [B, value] is
                    // stored.
                    SELDAREX_GetApplicationByShortNameCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.ayb, SELDAREX_GetApplicationByShortNameCompletedEventHandler3, SELDAREX_GetApplicationByShortNameCompletedEventHandler2);
                } while ((SELDAREX_GetApplicationByShortNameCompletedEventHandler != SELDAREX_GetApplicationByShortNameCompletedEventHandler2));
            }
            remove {
                System.EventHandler<SELDAREX_GetApplicationByShortNameCompletedEventArgs> SELDAREX_GetApplicationByShortNameCompletedEventHandler = this.ayb;
                System.EventHandler<SELDAREX_GetApplicationByShortNameCompletedEventArgs> SELDAREX_GetApplicationByShortNameCompletedEventHandler2;
                do {
                    SELDAREX_GetApplicationByShortNameCompletedEventHandler2 = SELDAREX_GetApplicationByShortNameCompletedEventHandler;
                    // Example: with [A] stored, removing an unrelated X returns [A]; the exchange
                    // stores [A] over [A] and the loop ends after one pass.
                    System.EventHandler<SELDAREX_GetApplicationByShortNameCompletedEventArgs> SELDAREX_GetApplicationByShortNameCompletedEventHandler3 = ((System.EventHandler<SELDAREX_GetApplicationByShortNameCompletedEventArgs>)(System.Delegate.Remove(SELDAREX_GetApplicationByShortNameCompletedEventHandler2, value)));
                    SELDAREX_GetApplicationByShortNameCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.ayb, SELDAREX_GetApplicationByShortNameCompletedEventHandler3, SELDAREX_GetApplicationByShortNameCompletedEventHandler2);
                } while ((SELDAREX_GetApplicationByShortNameCompletedEventHandler != SELDAREX_GetApplicationByShortNameCompletedEventHandler2));
            }
        }
        
        /// <summary>
        /// Subscribers in ayc. Add and remove are symmetric, so adding a handler and then removing
        /// it restores the list's previous contents.
        /// </summary>
        public event System.EventHandler<SELDAREX_SaveApplicationCompletedEventArgs> SELDAREX_SaveApplicationCompleted {
            add {
                System.EventHandler<SELDAREX_SaveApplicationCompletedEventArgs> SELDAREX_SaveApplicationCompletedEventHandler = this.ayc;
                System.EventHandler<SELDAREX_SaveApplicationCompletedEventArgs> SELDAREX_SaveApplicationCompletedEventHandler2;
                do {
                    SELDAREX_SaveApplicationCompletedEventHandler2 = SELDAREX_SaveApplicationCompletedEventHandler;
                    // Example: ayc holds [A]; adding B gives [A, B], and removing B afterwards
                    // gives back a list equal to [A].
                    System.EventHandler<SELDAREX_SaveApplicationCompletedEventArgs> SELDAREX_SaveApplicationCompletedEventHandler3 = ((System.EventHandler<SELDAREX_SaveApplicationCompletedEventArgs>)(System.Delegate.Combine(SELDAREX_SaveApplicationCompletedEventHandler2, value)));
                    // A failed exchange leaves ayc untouched; only a pass whose snapshot still
                    // matches writes the field.
                    SELDAREX_SaveApplicationCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.ayc, SELDAREX_SaveApplicationCompletedEventHandler3, SELDAREX_SaveApplicationCompletedEventHandler2);
                } while ((SELDAREX_SaveApplicationCompletedEventHandler != SELDAREX_SaveApplicationCompletedEventHandler2));
            }
            remove {
                System.EventHandler<SELDAREX_SaveApplicationCompletedEventArgs> SELDAREX_SaveApplicationCompletedEventHandler = this.ayc;
                System.EventHandler<SELDAREX_SaveApplicationCompletedEventArgs> SELDAREX_SaveApplicationCompletedEventHandler2;
                do {
                    SELDAREX_SaveApplicationCompletedEventHandler2 = SELDAREX_SaveApplicationCompletedEventHandler;
                    // A handler subscribed only to a different event, such as the one stored in
                    // axi, is not found in ayc, so removing it here changes nothing.
                    System.EventHandler<SELDAREX_SaveApplicationCompletedEventArgs> SELDAREX_SaveApplicationCompletedEventHandler3 = ((System.EventHandler<SELDAREX_SaveApplicationCompletedEventArgs>)(System.Delegate.Remove(SELDAREX_SaveApplicationCompletedEventHandler2, value)));
                    // This is the same atomic publish as on the add side. When two threads remove
                    // different handlers at once, both removals take effect, and the thread that
                    // loses retries on the other's result.
                    SELDAREX_SaveApplicationCompletedEventHandler = System.Threading.Interlocked.CompareExchange(ref this.ayc, SELDAREX_SaveApplicationCompletedEventHandler3, SELDAREX_SaveApplicationCompletedEventHandler2);
                } while ((SELDAREX_SaveApplicationCompletedEventHandler != SELDAREX_SaveApplicationCompletedEventHandler2));
            }
        }
    }
}
