/*
 * Declares the completion events of the SelraLin SOAP client proxy, one event per web-service
 * operation, each backed by its own delegate field. Every add and remove accessor runs the same
 * loop. It reads the field, builds a new invocation list with Delegate.Combine or Delegate.Remove,
 * and publishes it with Interlocked.CompareExchange, retrying whenever another thread changed the
 * field in between. No lock is taken, and since no two events share a field, work on one event
 * never forces a retry on another. Readers of a field only ever see a complete list, because each
 * change publishes a fresh immutable delegate.
 */
namespace CalviNia.SelraLin_V3 {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class SelraLin : System.Web.Services.Protocols.SoapHttpClientProtocol {

		/// <remarks/>
		public event TWS_DeleteBotsGroupCompletedEventHandler TWS_DeleteBotsGroupCompleted {
			// Lock-free subscribe: build a new invocation list from a snapshot of TWS_DeleteBotsGroupCompletedHandler and publish
			// it only if TWS_DeleteBotsGroupCompletedHandler still holds that snapshot. Two threads subscribing at once therefore
			// cannot overwrite each other's handler.
			add {
				// The field is read plainly only once; on each retry a already holds the value the
				// failed swap found, so the loop works from that instead of reading again.
				TWS_DeleteBotsGroupCompletedEventHandler a = this.TWS_DeleteBotsGroupCompletedHandler;
				// b is set at the top of every pass before anything reads it, and the do-while
				// runs at least once, so its missing initializer is never observed.
				TWS_DeleteBotsGroupCompletedEventHandler b;
				// A retry happens only when another thread changed TWS_DeleteBotsGroupCompletedHandler between the read and the
				// swap. The while test casts to object to force a reference comparison, because
				// the delegate equality operators compare invocation lists by content and could
				// accept an equal but different list.
				do {
					b = a;
					// Delegates are immutable, so Combine returns a new list and leaves b
					// untouched for the comparison. With TWS_DeleteBotsGroupCompletedHandler null the result is value itself. A
					// null value gives back b, so the swap stores the same reference and nothing
					// changes.
					TWS_DeleteBotsGroupCompletedEventHandler c = ((TWS_DeleteBotsGroupCompletedEventHandler)(System.Delegate.Combine(b, value)));
					// Stores c only when TWS_DeleteBotsGroupCompletedHandler still references b; either way a receives what TWS_DeleteBotsGroupCompletedHandler held
					// just before the call.
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_DeleteBotsGroupCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			// Unsubscribe uses the same compare-exchange retry on TWS_DeleteBotsGroupCompletedHandler, so a concurrent add is not
			// lost by a remove.
			remove {
				// Removal starts from the same kind of snapshot as add. With the field null,
				// Remove gives null, the swap stores null over null and the loop exits after one
				// pass.
				TWS_DeleteBotsGroupCompletedEventHandler a = this.TWS_DeleteBotsGroupCompletedHandler;
				TWS_DeleteBotsGroupCompletedEventHandler b;
				do {
                    b = a;
					// Delegate.Remove drops the last occurrence of value. Example: from [h1, h2,
					// h1], removing h1 gives [h1, h2], so a handler added twice needs two
					// removals. When the last entry goes, Remove returns null rather than an empty
					// list.
					TWS_DeleteBotsGroupCompletedEventHandler c = ((TWS_DeleteBotsGroupCompletedEventHandler)(System.Delegate.Remove(b, value)));
					// Race trace: this thread reads L0 while another publishes L1 = L0 + h2. This
					// swap finds L1, not L0, so it stores nothing and returns L1. The next pass
					// removes value from L1, so h2 survives.
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_DeleteBotsGroupCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_GetAllBotsGroupsByDomainCompletedEventHandler TWS_GetAllBotsGroupsByDomainCompleted {
			// Handlers for the TWS_GetAllBotsGroupsByDomain completion live in TWS_GetAllBotsGroupsByDomainCompletedHandler. Each event
			// keeps its own field; sharing one would attach handlers to the wrong completion.
			add {
				// May read null when nothing has subscribed yet; Combine treats a null first
				// operand as an empty list.
				TWS_GetAllBotsGroupsByDomainCompletedEventHandler a = this.TWS_GetAllBotsGroupsByDomainCompletedHandler;
				TWS_GetAllBotsGroupsByDomainCompletedEventHandler b;
				do {
					b = a;
					// Combine appends value after the existing entries, so handlers run in
					// subscription order. Example: [h1] combined with h2 gives [h1, h2], never
					// [h2, h1].
					TWS_GetAllBotsGroupsByDomainCompletedEventHandler c = ((TWS_GetAllBotsGroupsByDomainCompletedEventHandler)(System.Delegate.Combine(b, value)));
					// On failure a becomes the list that won, and the next pass appends value to
					// that list, keeping both the winner's change and this one.
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_GetAllBotsGroupsByDomainCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				// Each remove accessor reads only its own field, so removing from this event never
				// touches another event's list.
				TWS_GetAllBotsGroupsByDomainCompletedEventHandler a = this.TWS_GetAllBotsGroupsByDomainCompletedHandler;
				TWS_GetAllBotsGroupsByDomainCompletedEventHandler b;
				do {
                    b = a;
					// A multicast value matches only a contiguous run: from [h1, h2, h3], removing
					// h1+h2 gives [h3], while removing h1+h3 finds no run and leaves the list as
					// it was.
					TWS_GetAllBotsGroupsByDomainCompletedEventHandler c = ((TWS_GetAllBotsGroupsByDomainCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_GetAllBotsGroupsByDomainCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_GetCollaborationServerByDomainGuidCompletedEventHandler TWS_GetCollaborationServerByDomainGuidCompleted {
			// Same retry pattern on TWS_GetCollaborationServerByDomainGuidCompletedHandler, which holds only TWS_GetCollaborationServerByDomainGuid
			// completion handlers.
			add {
				TWS_GetCollaborationServerByDomainGuidCompletedEventHandler a = this.TWS_GetCollaborationServerByDomainGuidCompletedHandler;
				TWS_GetCollaborationServerByDomainGuidCompletedEventHandler b;
				do {
					b = a;
					// The cast back from Delegate cannot fail, because b and value share this
					// delegate type; Combine throws ArgumentException only when two non-null
					// operands differ in type.
					TWS_GetCollaborationServerByDomainGuidCompletedEventHandler c = ((TWS_GetCollaborationServerByDomainGuidCompletedEventHandler)(System.Delegate.Combine(b, value)));
					// CompareExchange compares references, which is the same test the loop
					// condition applies, so the two agree on whether this pass won.
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_GetCollaborationServerByDomainGuidCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_GetCollaborationServerByDomainGuidCompletedEventHandler a = this.TWS_GetCollaborationServerByDomainGuidCompletedHandler;
				TWS_GetCollaborationServerByDomainGuidCompletedEventHandler b;
				do {
                    b = a;
					// With value null, Remove returns b itself; the swap rewrites the same
					// reference and the loop ends after one pass.
					TWS_GetCollaborationServerByDomainGuidCompletedEventHandler c = ((TWS_GetCollaborationServerByDomainGuidCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_GetCollaborationServerByDomainGuidCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_CreateCollaborationServeurCompletedEventHandler TWS_CreateCollaborationServeurCompleted {
			// Keeps its list in TWS_CreateCollaborationServeurCompletedHandler. The event name spelling must match the delegate type name used
			// here, so renaming one means renaming both.
			add {
				// Two callers may reach this read at the same moment and both see the same list;
				// the swap below decides which of them publishes first.
				TWS_CreateCollaborationServeurCompletedEventHandler a = this.TWS_CreateCollaborationServeurCompletedHandler;
				TWS_CreateCollaborationServeurCompletedEventHandler b;
				do {
					b = a;
					TWS_CreateCollaborationServeurCompletedEventHandler c = ((TWS_CreateCollaborationServeurCompletedEventHandler)(System.Delegate.Combine(b, value)));
					// Trace with two first subscribers: both read null and build single-entry
					// lists. One swap wins. The other returns a non-null a, retries, and combines
					// its handler onto the winner's list, ending with two entries.
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_CreateCollaborationServeurCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_CreateCollaborationServeurCompletedEventHandler a = this.TWS_CreateCollaborationServeurCompletedHandler;
				TWS_CreateCollaborationServeurCompletedEventHandler b;
				do {
                    b = a;
					// Remove matches by delegate equality, not by reference: a separately created
					// delegate with the same target and method as a listed one removes that entry.
					TWS_CreateCollaborationServeurCompletedEventHandler c = ((TWS_CreateCollaborationServeurCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_CreateCollaborationServeurCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_UpdateCollaborationServerCompletedEventHandler TWS_UpdateCollaborationServerCompleted {
			// TWS_UpdateCollaborationServer completion handlers are combined into TWS_UpdateCollaborationServerCompletedHandler with the same
			// compare-exchange loop.
			add {
				TWS_UpdateCollaborationServerCompletedEventHandler a = this.TWS_UpdateCollaborationServerCompletedHandler;
				TWS_UpdateCollaborationServerCompletedEventHandler b;
				do {
					b = a;
					// Each pass allocates a new list even if its swap then fails; discarded lists
					// are never published, so readers cannot see them.
					TWS_UpdateCollaborationServerCompletedEventHandler c = ((TWS_UpdateCollaborationServerCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_UpdateCollaborationServerCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				// Snapshot for removal; may be null, in which case nothing can be removed and the
				// field stays null.
				TWS_UpdateCollaborationServerCompletedEventHandler a = this.TWS_UpdateCollaborationServerCompletedHandler;
				TWS_UpdateCollaborationServerCompletedEventHandler b;
				do {
                    b = a;
					// Order of the remaining handlers is kept: from [h1, h2, h3], removing h2
					// gives [h1, h3].
					TWS_UpdateCollaborationServerCompletedEventHandler c = ((TWS_UpdateCollaborationServerCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_UpdateCollaborationServerCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_GetHiddenItemsCompletedEventHandler TWS_GetHiddenItemsCompleted {
			// Handlers for TWS_GetHiddenItems completions are held in TWS_GetHiddenItemsCompletedHandler. A failed swap retries
			// with the list another thread just stored.
			add {
				TWS_GetHiddenItemsCompletedEventHandler a = this.TWS_GetHiddenItemsCompletedHandler;
				TWS_GetHiddenItemsCompletedEventHandler b;
				do {
					b = a;
					// b may already contain value; Combine does not check for duplicates, so this
					// pass appends it again.
					TWS_GetHiddenItemsCompletedEventHandler c = ((TWS_GetHiddenItemsCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_GetHiddenItemsCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_GetHiddenItemsCompletedEventHandler a = this.TWS_GetHiddenItemsCompletedHandler;
				TWS_GetHiddenItemsCompletedEventHandler b;
				do {
                    b = a;
					// If another thread already removed the only copy of value, Remove finds no
					// match and returns b unchanged, and the swap merely rewrites the current
					// list.
					TWS_GetHiddenItemsCompletedEventHandler c = ((TWS_GetHiddenItemsCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_GetHiddenItemsCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_GetDefaultObjectCompletedEventHandler TWS_GetDefaultObjectCompleted {
			// TWS_GetDefaultObject completion handlers go into TWS_GetDefaultObjectCompletedHandler. Adding the same handler twice
			// makes it run twice.
			add {
				TWS_GetDefaultObjectCompletedEventHandler a = this.TWS_GetDefaultObjectCompletedHandler;
				TWS_GetDefaultObjectCompletedEventHandler b;
				do {
					b = a;
					// Example: adding h to [h] yields [h, h], and both entries are invoked when
					// the list is called.
					TWS_GetDefaultObjectCompletedEventHandler c = ((TWS_GetDefaultObjectCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_GetDefaultObjectCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_GetDefaultObjectCompletedEventHandler a = this.TWS_GetDefaultObjectCompletedHandler;
				TWS_GetDefaultObjectCompletedEventHandler b;
				do {
                    b = a;
					// Continuing the duplicate case: from [h, h] one remove leaves [h], a second
					// leaves null, and a third finds nothing and changes nothing.
					TWS_GetDefaultObjectCompletedEventHandler c = ((TWS_GetDefaultObjectCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_GetDefaultObjectCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_InitDefaultDataCompletedEventHandler TWS_InitDefaultDataCompleted {
			// TWS_InitDefaultDataCompletedHandler holds the TWS_InitDefaultDataCompleted handlers. Subscribing null leaves the list
			// unchanged.
			add {
				TWS_InitDefaultDataCompletedEventHandler a = this.TWS_InitDefaultDataCompletedHandler;
				TWS_InitDefaultDataCompletedEventHandler b;
				do {
					b = a;
					// Combine returns value itself when b is null, so the first subscriber's
					// delegate becomes the stored list with no wrapper.
					TWS_InitDefaultDataCompletedEventHandler c = ((TWS_InitDefaultDataCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_InitDefaultDataCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_InitDefaultDataCompletedEventHandler a = this.TWS_InitDefaultDataCompletedHandler;
				TWS_InitDefaultDataCompletedEventHandler b;
				do {
                    b = a;
					// With value null, Remove returns b unchanged, matching the rule for a null
					// subscription.
					TWS_InitDefaultDataCompletedEventHandler c = ((TWS_InitDefaultDataCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_InitDefaultDataCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_KeepSessionAliveCompletedEventHandler TWS_KeepSessionAliveCompleted {
			// TWS_KeepSessionAlive completion handlers are kept in TWS_KeepSessionAliveCompletedHandler, updated only through the
			// compare-exchange loop below.
			add {
				TWS_KeepSessionAliveCompletedEventHandler a = this.TWS_KeepSessionAliveCompletedHandler;
				TWS_KeepSessionAliveCompletedEventHandler b;
				do {
					b = a;
					// The new list exists only in c until the swap; readers of the field see
					// either the old list or this one, nothing in between.
					TWS_KeepSessionAliveCompletedEventHandler c = ((TWS_KeepSessionAliveCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_KeepSessionAliveCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_KeepSessionAliveCompletedEventHandler a = this.TWS_KeepSessionAliveCompletedHandler;
				TWS_KeepSessionAliveCompletedEventHandler b;
				do {
                    b = a;
					// A failed swap here means a concurrent add or remove won; retrying on its
					// list keeps that change instead of reverting it.
					TWS_KeepSessionAliveCompletedEventHandler c = ((TWS_KeepSessionAliveCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_KeepSessionAliveCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_CreateAdminUserCompletedEventHandler TWS_CreateAdminUserCompleted {
			// TWS_CreateAdminUserCompletedHandler holds the handlers for TWS_CreateAdminUser completions. Writing the field
			// directly would bypass the retry and could drop a concurrent subscription.
			add {
				TWS_CreateAdminUserCompletedEventHandler a = this.TWS_CreateAdminUserCompletedHandler;
				TWS_CreateAdminUserCompletedEventHandler b;
				do {
					b = a;
					// Combining a multicast value appends all of its entries in their order: [h1]
					// combined with h2+h3 gives [h1, h2, h3].
					TWS_CreateAdminUserCompletedEventHandler c = ((TWS_CreateAdminUserCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_CreateAdminUserCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_CreateAdminUserCompletedEventHandler a = this.TWS_CreateAdminUserCompletedHandler;
				TWS_CreateAdminUserCompletedEventHandler b;
				do {
                    b = a;
					// Passing the exact multicast delegate that was added removes all its entries
					// at once, since they form one contiguous run.
					TWS_CreateAdminUserCompletedEventHandler c = ((TWS_CreateAdminUserCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_CreateAdminUserCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_UpdateAdminUserCompletedEventHandler TWS_UpdateAdminUserCompleted {
			// TWS_UpdateAdminUser completion handlers live in TWS_UpdateAdminUserCompletedHandler, using the same snapshot, combine
			// and swap steps.
			add {
				TWS_UpdateAdminUserCompletedEventHandler a = this.TWS_UpdateAdminUserCompletedHandler;
				TWS_UpdateAdminUserCompletedEventHandler b;
				do {
					b = a;
					TWS_UpdateAdminUserCompletedEventHandler c = ((TWS_UpdateAdminUserCompletedEventHandler)(System.Delegate.Combine(b, value)));
					// Contention only delays this thread: each failed pass means another write to
					// this field succeeded, so overall progress continues.
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_UpdateAdminUserCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_UpdateAdminUserCompletedEventHandler a = this.TWS_UpdateAdminUserCompletedHandler;
				TWS_UpdateAdminUserCompletedEventHandler b;
				do {
                    b = a;
					// Subscribe and unsubscribe on this event may interleave freely; the result is
					// as if they had run one after the other in swap order.
					TWS_UpdateAdminUserCompletedEventHandler c = ((TWS_UpdateAdminUserCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_UpdateAdminUserCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_DeleteAdminUserCompletedEventHandler TWS_DeleteAdminUserCompleted {
			// TWS_DeleteAdminUserCompletedHandler backs TWS_DeleteAdminUserCompleted. The loop ends only once the swap has been
			// applied to the snapshot it was built from.
			add {
				TWS_DeleteAdminUserCompletedEventHandler a = this.TWS_DeleteAdminUserCompletedHandler;
				TWS_DeleteAdminUserCompletedEventHandler b;
				do {
					b = a;
					// Example: field [h1], value h2. If no other thread writes, c is [h1, h2], the
					// swap returns [h1] equal to b, and the loop ends after one pass.
					TWS_DeleteAdminUserCompletedEventHandler c = ((TWS_DeleteAdminUserCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_DeleteAdminUserCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_DeleteAdminUserCompletedEventHandler a = this.TWS_DeleteAdminUserCompletedHandler;
				TWS_DeleteAdminUserCompletedEventHandler b;
				do {
                    b = a;
					// Example: field [h1, h2], value h1; c is [h2], and a successful swap leaves
					// only h2 subscribed.
					TWS_DeleteAdminUserCompletedEventHandler c = ((TWS_DeleteAdminUserCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_DeleteAdminUserCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_CheckAdminUserCompletedEventHandler TWS_CheckAdminUserCompleted {
			// Handlers for TWS_CheckAdminUser completions are combined into TWS_CheckAdminUserCompletedHandler.
			add {
				TWS_CheckAdminUserCompletedEventHandler a = this.TWS_CheckAdminUserCompletedHandler;
				TWS_CheckAdminUserCompletedEventHandler b;
				do {
					b = a;
					// Combine is given b, not the field, so c is built from the same snapshot the
					// swap will test against.
					TWS_CheckAdminUserCompletedEventHandler c = ((TWS_CheckAdminUserCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_CheckAdminUserCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_CheckAdminUserCompletedEventHandler a = this.TWS_CheckAdminUserCompletedHandler;
				TWS_CheckAdminUserCompletedEventHandler b;
				do {
                    b = a;
					// Remove is applied to b rather than rereading the field, for the same reason
					// as in add: the swap must test the list c was built from.
					TWS_CheckAdminUserCompletedEventHandler c = ((TWS_CheckAdminUserCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_CheckAdminUserCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_GetAllAdminUsersCompletedEventHandler TWS_GetAllAdminUsersCompleted {
			// TWS_GetAllAdminUsersCompletedHandler backs TWS_GetAllAdminUsersCompleted with the same lock-free add and remove.
			add {
				TWS_GetAllAdminUsersCompletedEventHandler a = this.TWS_GetAllAdminUsersCompletedHandler;
				TWS_GetAllAdminUsersCompletedEventHandler b;
				do {
					b = a;
					// Adding the same handler from two threads at once yields two entries, since
					// each retry appends to whatever the other published.
					TWS_GetAllAdminUsersCompletedEventHandler c = ((TWS_GetAllAdminUsersCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_GetAllAdminUsersCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_GetAllAdminUsersCompletedEventHandler a = this.TWS_GetAllAdminUsersCompletedHandler;
				TWS_GetAllAdminUsersCompletedEventHandler b;
				do {
                    b = a;
					// A caller that already read the field and is invoking that list still runs
					// the removed handler, because removal publishes a new list and leaves the old
					// one intact.
					TWS_GetAllAdminUsersCompletedEventHandler c = ((TWS_GetAllAdminUsersCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_GetAllAdminUsersCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_CreateUserCompletedEventHandler TWS_CreateUserCompleted {
			// TWS_CreateUser completion handlers are kept in TWS_CreateUserCompletedHandler. Removing a handler that was never
			// added changes nothing.
			add {
				TWS_CreateUserCompletedEventHandler a = this.TWS_CreateUserCompletedHandler;
				TWS_CreateUserCompletedEventHandler b;
				do {
					b = a;
					// With one handler already present, b is that single delegate and c is a new
					// two-entry multicast delegate.
					TWS_CreateUserCompletedEventHandler c = ((TWS_CreateUserCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_CreateUserCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_CreateUserCompletedEventHandler a = this.TWS_CreateUserCompletedHandler;
				TWS_CreateUserCompletedEventHandler b;
				do {
                    b = a;
					// Remove returns null only when value covers the whole list; from [h1, h2],
					// removing h1+h2 empties the event.
					TWS_CreateUserCompletedEventHandler c = ((TWS_CreateUserCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_CreateUserCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_GetAllUsersByDomainCompletedEventHandler TWS_GetAllUsersByDomainCompleted {
			// TWS_GetAllUsersByDomainCompletedHandler holds the TWS_GetAllUsersByDomain completion handlers.
			add {
				TWS_GetAllUsersByDomainCompletedEventHandler a = this.TWS_GetAllUsersByDomainCompletedHandler;
				TWS_GetAllUsersByDomainCompletedEventHandler b;
				do {
					b = a;
					// Combine never modifies b, so if this pass fails, b still describes the
					// earlier state and is simply dropped.
					TWS_GetAllUsersByDomainCompletedEventHandler c = ((TWS_GetAllUsersByDomainCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_GetAllUsersByDomainCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_GetAllUsersByDomainCompletedEventHandler a = this.TWS_GetAllUsersByDomainCompletedHandler;
				TWS_GetAllUsersByDomainCompletedEventHandler b;
				do {
                    b = a;
					// The result c may be null; CompareExchange accepts null as the new value, so
					// the event can return to having no subscribers.
					TWS_GetAllUsersByDomainCompletedEventHandler c = ((TWS_GetAllUsersByDomainCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_GetAllUsersByDomainCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_GetUserCompletedEventHandler TWS_GetUserCompleted {
			// TWS_GetUser completion handlers live in TWS_GetUserCompletedHandler, each change publishing a new immutable
			// list.
			add {
				TWS_GetUserCompletedEventHandler a = this.TWS_GetUserCompletedHandler;
				TWS_GetUserCompletedEventHandler b;
				do {
					b = a;
					// Combining onto an existing list yields a new delegate object even when value
					// is already present, so with a non-null value the swap always changes the
					// reference.
					TWS_GetUserCompletedEventHandler c = ((TWS_GetUserCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_GetUserCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_GetUserCompletedEventHandler a = this.TWS_GetUserCompletedHandler;
				TWS_GetUserCompletedEventHandler b;
				do {
                    b = a;
					// When Remove does find value, c is a different object from b, so a successful
					// swap always changes the field's reference.
					TWS_GetUserCompletedEventHandler c = ((TWS_GetUserCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_GetUserCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_UpdateUserCompletedEventHandler TWS_UpdateUserCompleted {
			// TWS_UpdateUserCompletedHandler backs TWS_UpdateUserCompleted with the same compare-exchange retry.
			add {
				TWS_UpdateUserCompletedEventHandler a = this.TWS_UpdateUserCompletedHandler;
				TWS_UpdateUserCompletedEventHandler b;
				do {
					b = a;
					// Values from a previous pass are not carried over: c is rebuilt from the new
					// b each time, so no stale combination is published.
					TWS_UpdateUserCompletedEventHandler c = ((TWS_UpdateUserCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_UpdateUserCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_UpdateUserCompletedEventHandler a = this.TWS_UpdateUserCompletedHandler;
				TWS_UpdateUserCompletedEventHandler b;
				do {
                    b = a;
					// If two threads remove the only copy of value at once, just one swap drops
					// it; the other retries on the updated list, finds no match, and leaves it
					// unchanged.
					TWS_UpdateUserCompletedEventHandler c = ((TWS_UpdateUserCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_UpdateUserCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_DeleteUserCompletedEventHandler TWS_DeleteUserCompleted {
			// Handlers for single-user deletion completions are held in TWS_DeleteUserCompletedHandler, separate from the
			// batch deletion list in TWS_DeleteUsersCompletedHandler.
			add {
				TWS_DeleteUserCompletedEventHandler a = this.TWS_DeleteUserCompletedHandler;
				TWS_DeleteUserCompletedEventHandler b;
				do {
					b = a;
					// Example with three concurrent subscribers on an empty event: each retry
					// builds on the latest winner, so the final list holds all three, in the order
					// their swaps succeeded.
					TWS_DeleteUserCompletedEventHandler c = ((TWS_DeleteUserCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_DeleteUserCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				// The snapshot may already lack value if it was never added or was removed
				// earlier; that case ends after one pass.
				TWS_DeleteUserCompletedEventHandler a = this.TWS_DeleteUserCompletedHandler;
				TWS_DeleteUserCompletedEventHandler b;
				do {
                    b = a;
					TWS_DeleteUserCompletedEventHandler c = ((TWS_DeleteUserCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_DeleteUserCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_DeleteUsersCompletedEventHandler TWS_DeleteUsersCompleted {
			// TWS_DeleteUsersCompletedHandler holds the TWS_DeleteUsers completion handlers. Keep it apart from TWS_DeleteUserCompletedHandler so the
			// single and batch deletion events stay independent.
			add {
				TWS_DeleteUsersCompletedEventHandler a = this.TWS_DeleteUsersCompletedHandler;
				TWS_DeleteUsersCompletedEventHandler b;
				do {
					b = a;
					// Apart from the delegate type and the field, this loop is identical to the
					// single-user one; a change to the retry logic has to be made in every
					// accessor.
					TWS_DeleteUsersCompletedEventHandler c = ((TWS_DeleteUsersCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_DeleteUsersCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_DeleteUsersCompletedEventHandler a = this.TWS_DeleteUsersCompletedHandler;
				TWS_DeleteUsersCompletedEventHandler b;
				do {
                    b = a;
					// Example: field [h1], value h1; Remove returns null and the swap clears the
					// event.
					TWS_DeleteUsersCompletedEventHandler c = ((TWS_DeleteUsersCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_DeleteUsersCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_DeleteDisabledUsersCompletedEventHandler TWS_DeleteDisabledUsersCompleted {
			// TWS_DeleteDisabledUsersCompletedHandler backs TWS_DeleteDisabledUsersCompleted, updated only through the loop below.
			add {
				TWS_DeleteDisabledUsersCompletedEventHandler a = this.TWS_DeleteDisabledUsersCompletedHandler;
				TWS_DeleteDisabledUsersCompletedEventHandler b;
				do {
					b = a;
					// Example: field null, value h; Combine returns h, and the swap stores h if
					// the field is still null.
					TWS_DeleteDisabledUsersCompletedEventHandler c = ((TWS_DeleteDisabledUsersCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_DeleteDisabledUsersCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_DeleteDisabledUsersCompletedEventHandler a = this.TWS_DeleteDisabledUsersCompletedHandler;
				TWS_DeleteDisabledUsersCompletedEventHandler b;
				do {
                    b = a;
					// The loop exits as soon as a equals b by reference, which includes passes
					// where c equals b because nothing was removed.
					TWS_DeleteDisabledUsersCompletedEventHandler c = ((TWS_DeleteDisabledUsersCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_DeleteDisabledUsersCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_GetUserByUsernameCompletedEventHandler TWS_GetUserByUsernameCompleted {
			// Handlers for TWS_GetUserByUsername completions are held in TWS_GetUserByUsernameCompletedHandler.
			add {
				TWS_GetUserByUsernameCompletedEventHandler a = this.TWS_GetUserByUsernameCompletedHandler;
				TWS_GetUserByUsernameCompletedEventHandler b;
				do {
					b = a;
					// A null value combined onto a null snapshot yields null, so subscribing null
					// to an empty event leaves the field null.
					TWS_GetUserByUsernameCompletedEventHandler c = ((TWS_GetUserByUsernameCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_GetUserByUsernameCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_GetUserByUsernameCompletedEventHandler a = this.TWS_GetUserByUsernameCompletedHandler;
				TWS_GetUserByUsernameCompletedEventHandler b;
				do {
                    b = a;
					// A value whose invocation list is longer than b cannot match, so Remove
					// returns b unchanged.
					TWS_GetUserByUsernameCompletedEventHandler c = ((TWS_GetUserByUsernameCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_GetUserByUsernameCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_GetUserByGsmPhoneCompletedEventHandler TWS_GetUserByGsmPhoneCompleted {
			// TWS_GetUserByGsmPhoneCompletedHandler holds the TWS_GetUserByGsmPhone completion handlers, using the same snapshot and
			// swap steps.
			add {
				TWS_GetUserByGsmPhoneCompletedEventHandler a = this.TWS_GetUserByGsmPhoneCompletedHandler;
				TWS_GetUserByGsmPhoneCompletedEventHandler b;
				do {
					b = a;
					// Subscribing inside a handler of this event publishes a new list; a caller
					// already invoking the old list does not run the new handler on that call.
					TWS_GetUserByGsmPhoneCompletedEventHandler c = ((TWS_GetUserByGsmPhoneCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_GetUserByGsmPhoneCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_GetUserByGsmPhoneCompletedEventHandler a = this.TWS_GetUserByGsmPhoneCompletedHandler;
				TWS_GetUserByGsmPhoneCompletedEventHandler b;
				do {
                    b = a;
					// Example: field [h1, h2, h3], value h3; Remove takes the last entry, leaving
					// [h1, h2].
					TWS_GetUserByGsmPhoneCompletedEventHandler c = ((TWS_GetUserByGsmPhoneCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_GetUserByGsmPhoneCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_GetUserListByUsernameCompletedEventHandler TWS_GetUserListByUsernameCompleted {
			// TWS_GetUserListByUsername completion handlers live in TWS_GetUserListByUsernameCompletedHandler, separate from the
			// single-user lookup list in TWS_GetUserByUsernameCompletedHandler.
			add {
				TWS_GetUserListByUsernameCompletedEventHandler a = this.TWS_GetUserListByUsernameCompletedHandler;
				TWS_GetUserListByUsernameCompletedEventHandler b;
				do {
					b = a;
					// The retry count has no fixed bound, but a pass fails only when the field was
					// changed by another thread between the read and the swap.
					TWS_GetUserListByUsernameCompletedEventHandler c = ((TWS_GetUserListByUsernameCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_GetUserListByUsernameCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_GetUserListByUsernameCompletedEventHandler a = this.TWS_GetUserListByUsernameCompletedHandler;
				TWS_GetUserListByUsernameCompletedEventHandler b;
				do {
                    b = a;
					TWS_GetUserListByUsernameCompletedEventHandler c = ((TWS_GetUserListByUsernameCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_GetUserListByUsernameCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_GetUsersByDeviceNumberCompletedEventHandler TWS_GetUsersByDeviceNumberCompleted {
			// TWS_GetUsersByDeviceNumberCompletedHandler backs TWS_GetUsersByDeviceNumberCompleted. Like every accessor here, it retries
			// until its swap applies to an unchanged field.
			add {
				TWS_GetUsersByDeviceNumberCompletedEventHandler a = this.TWS_GetUsersByDeviceNumberCompletedHandler;
				TWS_GetUsersByDeviceNumberCompletedEventHandler b;
				do {
					b = a;
					// Example with a retry: snapshot [h1], and another thread publishes [h1, h2].
					// This pass builds [h1, h3], the swap fails and returns [h1, h2], and the next
					// pass builds [h1, h2, h3].
					TWS_GetUsersByDeviceNumberCompletedEventHandler c = ((TWS_GetUsersByDeviceNumberCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_GetUsersByDeviceNumberCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_GetUsersByDeviceNumberCompletedEventHandler a = this.TWS_GetUsersByDeviceNumberCompletedHandler;
				TWS_GetUsersByDeviceNumberCompletedEventHandler b;
				do {
                    b = a;
					// Example with a retry: snapshot [h1, h3], and another thread publishes [h1,
					// h3, h2]. Removing h3 from the stale snapshot is discarded, and the next pass
					// removes it from [h1, h3, h2], giving [h1, h2].
					TWS_GetUsersByDeviceNumberCompletedEventHandler c = ((TWS_GetUsersByDeviceNumberCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.TWS_GetUsersByDeviceNumberCompletedHandler, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
    }
}
