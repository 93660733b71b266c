namespace CalviNia.SelraLin_V3 {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    public partial class SelraLin : System.Web.Services.Protocols.SoapHttpClientProtocol {

		/// <remarks/>
		public event TWS_DeleteBotsGroupCompletedEventHandler TWS_DeleteBotsGroupCompleted {
			// Lock-free subscribe: build a new invocation list from a snapshot of mg and publish
			// it only if mg still holds that snapshot. Two threads subscribing at once therefore
			// cannot overwrite each other's handler.
			add {
				// The field is read once before the loop. Later passes reuse the value
				// CompareExchange hands back instead of reading the field again.
				TWS_DeleteBotsGroupCompletedEventHandler a = this.mg;
				TWS_DeleteBotsGroupCompletedEventHandler b;
				// A retry happens only when another thread changed mg between the read and the
				// swap. The while test casts to object to force a reference comparison, because
				// the delegate equality operators compare invocation lists by content and could
				// accept an equal but different list.
				do {
					b = a;
					// Delegates are immutable, so Combine returns a new list and leaves b
					// untouched for the comparison. With mg null the result is value itself. A
					// null value gives back b, so the swap stores the same reference and nothing
					// changes.
					TWS_DeleteBotsGroupCompletedEventHandler c = ((TWS_DeleteBotsGroupCompletedEventHandler)(System.Delegate.Combine(b, value)));
					// Stores c only when mg still references b; either way a receives what mg held
					// just before the call.
					a = System.Threading.Interlocked.CompareExchange(ref this.mg, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			// Unsubscribe uses the same compare-exchange retry on mg, so a concurrent add is not
			// lost by a remove.
			remove {
				TWS_DeleteBotsGroupCompletedEventHandler a = this.mg;
				TWS_DeleteBotsGroupCompletedEventHandler b;
				do {
                    b = a;
					// Remove drops only the last occurrence of value, so a handler added twice
					// must be removed twice. A handler not in the list leaves it as it was, and
					// removing the only remaining handler leaves null.
					TWS_DeleteBotsGroupCompletedEventHandler c = ((TWS_DeleteBotsGroupCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.mg, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_GetAllBotsGroupsByDomainCompletedEventHandler TWS_GetAllBotsGroupsByDomainCompleted {
			// Handlers for the TWS_GetAllBotsGroupsByDomain completion live in mh. Each event
			// keeps its own field; sharing one would attach handlers to the wrong completion.
			add {
				TWS_GetAllBotsGroupsByDomainCompletedEventHandler a = this.mh;
				TWS_GetAllBotsGroupsByDomainCompletedEventHandler b;
				do {
					b = a;
					TWS_GetAllBotsGroupsByDomainCompletedEventHandler c = ((TWS_GetAllBotsGroupsByDomainCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.mh, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_GetAllBotsGroupsByDomainCompletedEventHandler a = this.mh;
				TWS_GetAllBotsGroupsByDomainCompletedEventHandler b;
				do {
                    b = a;
					TWS_GetAllBotsGroupsByDomainCompletedEventHandler c = ((TWS_GetAllBotsGroupsByDomainCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.mh, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_GetCollaborationServerByDomainGuidCompletedEventHandler TWS_GetCollaborationServerByDomainGuidCompleted {
			// Same retry pattern on mi, which holds only TWS_GetCollaborationServerByDomainGuid
			// completion handlers.
			add {
				TWS_GetCollaborationServerByDomainGuidCompletedEventHandler a = this.mi;
				TWS_GetCollaborationServerByDomainGuidCompletedEventHandler b;
				do {
					b = a;
					TWS_GetCollaborationServerByDomainGuidCompletedEventHandler c = ((TWS_GetCollaborationServerByDomainGuidCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.mi, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_GetCollaborationServerByDomainGuidCompletedEventHandler a = this.mi;
				TWS_GetCollaborationServerByDomainGuidCompletedEventHandler b;
				do {
                    b = a;
					TWS_GetCollaborationServerByDomainGuidCompletedEventHandler c = ((TWS_GetCollaborationServerByDomainGuidCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.mi, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_CreateCollaborationServeurCompletedEventHandler TWS_CreateCollaborationServeurCompleted {
			// Keeps its list in mj. The event name spelling must match the delegate type name used
			// here, so renaming one means renaming both.
			add {
				TWS_CreateCollaborationServeurCompletedEventHandler a = this.mj;
				TWS_CreateCollaborationServeurCompletedEventHandler b;
				do {
					b = a;
					TWS_CreateCollaborationServeurCompletedEventHandler c = ((TWS_CreateCollaborationServeurCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.mj, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_CreateCollaborationServeurCompletedEventHandler a = this.mj;
				TWS_CreateCollaborationServeurCompletedEventHandler b;
				do {
                    b = a;
					TWS_CreateCollaborationServeurCompletedEventHandler c = ((TWS_CreateCollaborationServeurCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.mj, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_UpdateCollaborationServerCompletedEventHandler TWS_UpdateCollaborationServerCompleted {
			// TWS_UpdateCollaborationServer completion handlers are combined into mk with the same
			// compare-exchange loop.
			add {
				TWS_UpdateCollaborationServerCompletedEventHandler a = this.mk;
				TWS_UpdateCollaborationServerCompletedEventHandler b;
				do {
					b = a;
					TWS_UpdateCollaborationServerCompletedEventHandler c = ((TWS_UpdateCollaborationServerCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.mk, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_UpdateCollaborationServerCompletedEventHandler a = this.mk;
				TWS_UpdateCollaborationServerCompletedEventHandler b;
				do {
                    b = a;
					TWS_UpdateCollaborationServerCompletedEventHandler c = ((TWS_UpdateCollaborationServerCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.mk, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_GetHiddenItemsCompletedEventHandler TWS_GetHiddenItemsCompleted {
			// Handlers for TWS_GetHiddenItems completions are held in ml. A failed swap retries
			// with the list another thread just stored.
			add {
				TWS_GetHiddenItemsCompletedEventHandler a = this.ml;
				TWS_GetHiddenItemsCompletedEventHandler b;
				do {
					b = a;
					TWS_GetHiddenItemsCompletedEventHandler c = ((TWS_GetHiddenItemsCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.ml, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_GetHiddenItemsCompletedEventHandler a = this.ml;
				TWS_GetHiddenItemsCompletedEventHandler b;
				do {
                    b = a;
					TWS_GetHiddenItemsCompletedEventHandler c = ((TWS_GetHiddenItemsCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.ml, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_GetDefaultObjectCompletedEventHandler TWS_GetDefaultObjectCompleted {
			// TWS_GetDefaultObject completion handlers go into mm. Adding the same handler twice
			// makes it run twice.
			add {
				TWS_GetDefaultObjectCompletedEventHandler a = this.mm;
				TWS_GetDefaultObjectCompletedEventHandler b;
				do {
					b = a;
					TWS_GetDefaultObjectCompletedEventHandler c = ((TWS_GetDefaultObjectCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.mm, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_GetDefaultObjectCompletedEventHandler a = this.mm;
				TWS_GetDefaultObjectCompletedEventHandler b;
				do {
                    b = a;
					TWS_GetDefaultObjectCompletedEventHandler c = ((TWS_GetDefaultObjectCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.mm, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_InitDefaultDataCompletedEventHandler TWS_InitDefaultDataCompleted {
			// mn holds the TWS_InitDefaultDataCompleted handlers. Subscribing null leaves the list
			// unchanged.
			add {
				TWS_InitDefaultDataCompletedEventHandler a = this.mn;
				TWS_InitDefaultDataCompletedEventHandler b;
				do {
					b = a;
					TWS_InitDefaultDataCompletedEventHandler c = ((TWS_InitDefaultDataCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.mn, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_InitDefaultDataCompletedEventHandler a = this.mn;
				TWS_InitDefaultDataCompletedEventHandler b;
				do {
                    b = a;
					TWS_InitDefaultDataCompletedEventHandler c = ((TWS_InitDefaultDataCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.mn, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_KeepSessionAliveCompletedEventHandler TWS_KeepSessionAliveCompleted {
			// TWS_KeepSessionAlive completion handlers are kept in mo, updated only through the
			// compare-exchange loop below.
			add {
				TWS_KeepSessionAliveCompletedEventHandler a = this.mo;
				TWS_KeepSessionAliveCompletedEventHandler b;
				do {
					b = a;
					TWS_KeepSessionAliveCompletedEventHandler c = ((TWS_KeepSessionAliveCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.mo, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_KeepSessionAliveCompletedEventHandler a = this.mo;
				TWS_KeepSessionAliveCompletedEventHandler b;
				do {
                    b = a;
					TWS_KeepSessionAliveCompletedEventHandler c = ((TWS_KeepSessionAliveCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.mo, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_CreateAdminUserCompletedEventHandler TWS_CreateAdminUserCompleted {
			// mp holds the handlers for TWS_CreateAdminUser completions. Writing the field
			// directly would bypass the retry and could drop a concurrent subscription.
			add {
				TWS_CreateAdminUserCompletedEventHandler a = this.mp;
				TWS_CreateAdminUserCompletedEventHandler b;
				do {
					b = a;
					TWS_CreateAdminUserCompletedEventHandler c = ((TWS_CreateAdminUserCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.mp, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_CreateAdminUserCompletedEventHandler a = this.mp;
				TWS_CreateAdminUserCompletedEventHandler b;
				do {
                    b = a;
					TWS_CreateAdminUserCompletedEventHandler c = ((TWS_CreateAdminUserCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.mp, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_UpdateAdminUserCompletedEventHandler TWS_UpdateAdminUserCompleted {
			// TWS_UpdateAdminUser completion handlers live in mq, using the same snapshot, combine
			// and swap steps.
			add {
				TWS_UpdateAdminUserCompletedEventHandler a = this.mq;
				TWS_UpdateAdminUserCompletedEventHandler b;
				do {
					b = a;
					TWS_UpdateAdminUserCompletedEventHandler c = ((TWS_UpdateAdminUserCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.mq, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_UpdateAdminUserCompletedEventHandler a = this.mq;
				TWS_UpdateAdminUserCompletedEventHandler b;
				do {
                    b = a;
					TWS_UpdateAdminUserCompletedEventHandler c = ((TWS_UpdateAdminUserCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.mq, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_DeleteAdminUserCompletedEventHandler TWS_DeleteAdminUserCompleted {
			// mr backs TWS_DeleteAdminUserCompleted. The loop ends only once the swap has been
			// applied to the snapshot it was built from.
			add {
				TWS_DeleteAdminUserCompletedEventHandler a = this.mr;
				TWS_DeleteAdminUserCompletedEventHandler b;
				do {
					b = a;
					TWS_DeleteAdminUserCompletedEventHandler c = ((TWS_DeleteAdminUserCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.mr, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_DeleteAdminUserCompletedEventHandler a = this.mr;
				TWS_DeleteAdminUserCompletedEventHandler b;
				do {
                    b = a;
					TWS_DeleteAdminUserCompletedEventHandler c = ((TWS_DeleteAdminUserCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.mr, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_CheckAdminUserCompletedEventHandler TWS_CheckAdminUserCompleted {
			// Handlers for TWS_CheckAdminUser completions are combined into ms.
			add {
				TWS_CheckAdminUserCompletedEventHandler a = this.ms;
				TWS_CheckAdminUserCompletedEventHandler b;
				do {
					b = a;
					TWS_CheckAdminUserCompletedEventHandler c = ((TWS_CheckAdminUserCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.ms, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_CheckAdminUserCompletedEventHandler a = this.ms;
				TWS_CheckAdminUserCompletedEventHandler b;
				do {
                    b = a;
					TWS_CheckAdminUserCompletedEventHandler c = ((TWS_CheckAdminUserCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.ms, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_GetAllAdminUsersCompletedEventHandler TWS_GetAllAdminUsersCompleted {
			// mt backs TWS_GetAllAdminUsersCompleted with the same lock-free add and remove.
			add {
				TWS_GetAllAdminUsersCompletedEventHandler a = this.mt;
				TWS_GetAllAdminUsersCompletedEventHandler b;
				do {
					b = a;
					TWS_GetAllAdminUsersCompletedEventHandler c = ((TWS_GetAllAdminUsersCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.mt, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_GetAllAdminUsersCompletedEventHandler a = this.mt;
				TWS_GetAllAdminUsersCompletedEventHandler b;
				do {
                    b = a;
					TWS_GetAllAdminUsersCompletedEventHandler c = ((TWS_GetAllAdminUsersCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.mt, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_CreateUserCompletedEventHandler TWS_CreateUserCompleted {
			// TWS_CreateUser completion handlers are kept in mu. Removing a handler that was never
			// added changes nothing.
			add {
				TWS_CreateUserCompletedEventHandler a = this.mu;
				TWS_CreateUserCompletedEventHandler b;
				do {
					b = a;
					TWS_CreateUserCompletedEventHandler c = ((TWS_CreateUserCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.mu, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_CreateUserCompletedEventHandler a = this.mu;
				TWS_CreateUserCompletedEventHandler b;
				do {
                    b = a;
					TWS_CreateUserCompletedEventHandler c = ((TWS_CreateUserCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.mu, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_GetAllUsersByDomainCompletedEventHandler TWS_GetAllUsersByDomainCompleted {
			// mv holds the TWS_GetAllUsersByDomain completion handlers.
			add {
				TWS_GetAllUsersByDomainCompletedEventHandler a = this.mv;
				TWS_GetAllUsersByDomainCompletedEventHandler b;
				do {
					b = a;
					TWS_GetAllUsersByDomainCompletedEventHandler c = ((TWS_GetAllUsersByDomainCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.mv, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_GetAllUsersByDomainCompletedEventHandler a = this.mv;
				TWS_GetAllUsersByDomainCompletedEventHandler b;
				do {
                    b = a;
					TWS_GetAllUsersByDomainCompletedEventHandler c = ((TWS_GetAllUsersByDomainCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.mv, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_GetUserCompletedEventHandler TWS_GetUserCompleted {
			// TWS_GetUser completion handlers live in mw, each change publishing a new immutable
			// list.
			add {
				TWS_GetUserCompletedEventHandler a = this.mw;
				TWS_GetUserCompletedEventHandler b;
				do {
					b = a;
					TWS_GetUserCompletedEventHandler c = ((TWS_GetUserCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.mw, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_GetUserCompletedEventHandler a = this.mw;
				TWS_GetUserCompletedEventHandler b;
				do {
                    b = a;
					TWS_GetUserCompletedEventHandler c = ((TWS_GetUserCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.mw, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_UpdateUserCompletedEventHandler TWS_UpdateUserCompleted {
			// mx backs TWS_UpdateUserCompleted with the same compare-exchange retry.
			add {
				TWS_UpdateUserCompletedEventHandler a = this.mx;
				TWS_UpdateUserCompletedEventHandler b;
				do {
					b = a;
					TWS_UpdateUserCompletedEventHandler c = ((TWS_UpdateUserCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.mx, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_UpdateUserCompletedEventHandler a = this.mx;
				TWS_UpdateUserCompletedEventHandler b;
				do {
                    b = a;
					TWS_UpdateUserCompletedEventHandler c = ((TWS_UpdateUserCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.mx, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_DeleteUserCompletedEventHandler TWS_DeleteUserCompleted {
			// Handlers for single-user deletion completions are held in my, separate from the
			// batch deletion list in mz.
			add {
				TWS_DeleteUserCompletedEventHandler a = this.my;
				TWS_DeleteUserCompletedEventHandler b;
				do {
					b = a;
					TWS_DeleteUserCompletedEventHandler c = ((TWS_DeleteUserCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.my, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_DeleteUserCompletedEventHandler a = this.my;
				TWS_DeleteUserCompletedEventHandler b;
				do {
                    b = a;
					TWS_DeleteUserCompletedEventHandler c = ((TWS_DeleteUserCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.my, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_DeleteUsersCompletedEventHandler TWS_DeleteUsersCompleted {
			// mz holds the TWS_DeleteUsers completion handlers. Keep it apart from my so the
			// single and batch deletion events stay independent.
			add {
				TWS_DeleteUsersCompletedEventHandler a = this.mz;
				TWS_DeleteUsersCompletedEventHandler b;
				do {
					b = a;
					TWS_DeleteUsersCompletedEventHandler c = ((TWS_DeleteUsersCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.mz, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_DeleteUsersCompletedEventHandler a = this.mz;
				TWS_DeleteUsersCompletedEventHandler b;
				do {
                    b = a;
					TWS_DeleteUsersCompletedEventHandler c = ((TWS_DeleteUsersCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.mz, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_DeleteDisabledUsersCompletedEventHandler TWS_DeleteDisabledUsersCompleted {
			// na backs TWS_DeleteDisabledUsersCompleted, updated only through the loop below.
			add {
				TWS_DeleteDisabledUsersCompletedEventHandler a = this.na;
				TWS_DeleteDisabledUsersCompletedEventHandler b;
				do {
					b = a;
					TWS_DeleteDisabledUsersCompletedEventHandler c = ((TWS_DeleteDisabledUsersCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.na, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_DeleteDisabledUsersCompletedEventHandler a = this.na;
				TWS_DeleteDisabledUsersCompletedEventHandler b;
				do {
                    b = a;
					TWS_DeleteDisabledUsersCompletedEventHandler c = ((TWS_DeleteDisabledUsersCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.na, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_GetUserByUsernameCompletedEventHandler TWS_GetUserByUsernameCompleted {
			// Handlers for TWS_GetUserByUsername completions are held in nb.
			add {
				TWS_GetUserByUsernameCompletedEventHandler a = this.nb;
				TWS_GetUserByUsernameCompletedEventHandler b;
				do {
					b = a;
					TWS_GetUserByUsernameCompletedEventHandler c = ((TWS_GetUserByUsernameCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.nb, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_GetUserByUsernameCompletedEventHandler a = this.nb;
				TWS_GetUserByUsernameCompletedEventHandler b;
				do {
                    b = a;
					TWS_GetUserByUsernameCompletedEventHandler c = ((TWS_GetUserByUsernameCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.nb, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_GetUserByGsmPhoneCompletedEventHandler TWS_GetUserByGsmPhoneCompleted {
			// nc holds the TWS_GetUserByGsmPhone completion handlers, using the same snapshot and
			// swap steps.
			add {
				TWS_GetUserByGsmPhoneCompletedEventHandler a = this.nc;
				TWS_GetUserByGsmPhoneCompletedEventHandler b;
				do {
					b = a;
					TWS_GetUserByGsmPhoneCompletedEventHandler c = ((TWS_GetUserByGsmPhoneCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.nc, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_GetUserByGsmPhoneCompletedEventHandler a = this.nc;
				TWS_GetUserByGsmPhoneCompletedEventHandler b;
				do {
                    b = a;
					TWS_GetUserByGsmPhoneCompletedEventHandler c = ((TWS_GetUserByGsmPhoneCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.nc, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_GetUserListByUsernameCompletedEventHandler TWS_GetUserListByUsernameCompleted {
			// TWS_GetUserListByUsername completion handlers live in nd, separate from the
			// single-user lookup list in nb.
			add {
				TWS_GetUserListByUsernameCompletedEventHandler a = this.nd;
				TWS_GetUserListByUsernameCompletedEventHandler b;
				do {
					b = a;
					TWS_GetUserListByUsernameCompletedEventHandler c = ((TWS_GetUserListByUsernameCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.nd, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_GetUserListByUsernameCompletedEventHandler a = this.nd;
				TWS_GetUserListByUsernameCompletedEventHandler b;
				do {
                    b = a;
					TWS_GetUserListByUsernameCompletedEventHandler c = ((TWS_GetUserListByUsernameCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.nd, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
        
		/// <remarks/>
		public event TWS_GetUsersByDeviceNumberCompletedEventHandler TWS_GetUsersByDeviceNumberCompleted {
			// ne backs TWS_GetUsersByDeviceNumberCompleted. Like every accessor here, it retries
			// until its swap applies to an unchanged field.
			add {
				TWS_GetUsersByDeviceNumberCompletedEventHandler a = this.ne;
				TWS_GetUsersByDeviceNumberCompletedEventHandler b;
				do {
					b = a;
					TWS_GetUsersByDeviceNumberCompletedEventHandler c = ((TWS_GetUsersByDeviceNumberCompletedEventHandler)(System.Delegate.Combine(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.ne, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
			remove {
				TWS_GetUsersByDeviceNumberCompletedEventHandler a = this.ne;
				TWS_GetUsersByDeviceNumberCompletedEventHandler b;
				do {
                    b = a;
					TWS_GetUsersByDeviceNumberCompletedEventHandler c = ((TWS_GetUsersByDeviceNumberCompletedEventHandler)(System.Delegate.Remove(b, value)));
					a = System.Threading.Interlocked.CompareExchange(ref this.ne, c, b);
				}
				while (((object)(a) != (object)(b)));
			}
		}
    }
}
