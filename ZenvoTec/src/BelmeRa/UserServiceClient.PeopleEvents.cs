namespace BelmeRa {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class UserServiceClient : System.ServiceModel.ClientBase<BelmeRa.IUserService>, BelmeRa.IUserService {

        public event System.EventHandler<BelmeRa.TWS_SetContactsListsPositionsCompletedEventArgs> TWS_SetContactsListsPositionsCompleted {
            add {
                System.EventHandler<BelmeRa.TWS_SetContactsListsPositionsCompletedEventArgs> handler = this.bnd;
                System.EventHandler<BelmeRa.TWS_SetContactsListsPositionsCompletedEventArgs> eventHandler;
                do {
                    eventHandler = handler;
                    System.EventHandler<BelmeRa.TWS_SetContactsListsPositionsCompletedEventArgs> temp = ((System.EventHandler<BelmeRa.TWS_SetContactsListsPositionsCompletedEventArgs>)(System.Delegate.Combine(eventHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bnd, temp, eventHandler);
                }
                while ((object)handler != (object)eventHandler);
            }
            remove {
                System.EventHandler<BelmeRa.TWS_SetContactsListsPositionsCompletedEventArgs> handler = this.bnd;
                System.EventHandler<BelmeRa.TWS_SetContactsListsPositionsCompletedEventArgs> eventHandler;
                do {
                    eventHandler = handler;
                    System.EventHandler<BelmeRa.TWS_SetContactsListsPositionsCompletedEventArgs> temp = ((System.EventHandler<BelmeRa.TWS_SetContactsListsPositionsCompletedEventArgs>)(System.Delegate.Remove(eventHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bnd, temp, eventHandler);
                }
                while ((object)handler != (object)eventHandler);
            }
        }
        
        public event System.EventHandler<BelmeRa.TWS_GetPublicContactsListsCompletedEventArgs> TWS_GetPublicContactsListsCompleted {
            add {
                System.EventHandler<BelmeRa.TWS_GetPublicContactsListsCompletedEventArgs> handler = this.bne;
                System.EventHandler<BelmeRa.TWS_GetPublicContactsListsCompletedEventArgs> eventHandler;
                do {
                    eventHandler = handler;
                    System.EventHandler<BelmeRa.TWS_GetPublicContactsListsCompletedEventArgs> temp = ((System.EventHandler<BelmeRa.TWS_GetPublicContactsListsCompletedEventArgs>)(System.Delegate.Combine(eventHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bne, temp, eventHandler);
                }
                while ((object)handler != (object)eventHandler);
            }
            remove {
                System.EventHandler<BelmeRa.TWS_GetPublicContactsListsCompletedEventArgs> handler = this.bne;
                System.EventHandler<BelmeRa.TWS_GetPublicContactsListsCompletedEventArgs> eventHandler;
                do {
                    eventHandler = handler;
                    System.EventHandler<BelmeRa.TWS_GetPublicContactsListsCompletedEventArgs> temp = ((System.EventHandler<BelmeRa.TWS_GetPublicContactsListsCompletedEventArgs>)(System.Delegate.Remove(eventHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bne, temp, eventHandler);
                }
                while ((object)handler != (object)eventHandler);
            }
        }
        
        public event System.EventHandler<BelmeRa.TWS_GetPeopleByContactsListCompletedEventArgs> TWS_GetPeopleByContactsListCompleted {
            add {
                System.EventHandler<BelmeRa.TWS_GetPeopleByContactsListCompletedEventArgs> handler = this.bnf;
                System.EventHandler<BelmeRa.TWS_GetPeopleByContactsListCompletedEventArgs> eventHandler;
                do {
                    eventHandler = handler;
                    System.EventHandler<BelmeRa.TWS_GetPeopleByContactsListCompletedEventArgs> temp = ((System.EventHandler<BelmeRa.TWS_GetPeopleByContactsListCompletedEventArgs>)(System.Delegate.Combine(eventHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bnf, temp, eventHandler);
                }
                while ((object)handler != (object)eventHandler);
            }
            remove {
                System.EventHandler<BelmeRa.TWS_GetPeopleByContactsListCompletedEventArgs> handler = this.bnf;
                System.EventHandler<BelmeRa.TWS_GetPeopleByContactsListCompletedEventArgs> eventHandler;
                do {
                    eventHandler = handler;
                    System.EventHandler<BelmeRa.TWS_GetPeopleByContactsListCompletedEventArgs> temp = ((System.EventHandler<BelmeRa.TWS_GetPeopleByContactsListCompletedEventArgs>)(System.Delegate.Remove(eventHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bnf, temp, eventHandler);
                }
                while ((object)handler != (object)eventHandler);
            }
        }
        
        public event System.EventHandler<BelmeRa.TWS_AddPersonToContactsListCompletedEventArgs> TWS_AddPersonToContactsListCompleted {
            add {
                System.EventHandler<BelmeRa.TWS_AddPersonToContactsListCompletedEventArgs> handler = this.bng;
                System.EventHandler<BelmeRa.TWS_AddPersonToContactsListCompletedEventArgs> eventHandler;
                do {
                    eventHandler = handler;
                    System.EventHandler<BelmeRa.TWS_AddPersonToContactsListCompletedEventArgs> temp = ((System.EventHandler<BelmeRa.TWS_AddPersonToContactsListCompletedEventArgs>)(System.Delegate.Combine(eventHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bng, temp, eventHandler);
                }
                while ((object)handler != (object)eventHandler);
            }
            remove {
                System.EventHandler<BelmeRa.TWS_AddPersonToContactsListCompletedEventArgs> handler = this.bng;
                System.EventHandler<BelmeRa.TWS_AddPersonToContactsListCompletedEventArgs> eventHandler;
                do {
                    eventHandler = handler;
                    System.EventHandler<BelmeRa.TWS_AddPersonToContactsListCompletedEventArgs> temp = ((System.EventHandler<BelmeRa.TWS_AddPersonToContactsListCompletedEventArgs>)(System.Delegate.Remove(eventHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bng, temp, eventHandler);
                }
                while ((object)handler != (object)eventHandler);
            }
        }
        
        public event System.EventHandler<BelmeRa.TWS_SetPersonContactsListsCompletedEventArgs> TWS_SetPersonContactsListsCompleted {
            add {
                System.EventHandler<BelmeRa.TWS_SetPersonContactsListsCompletedEventArgs> handler = this.bnh;
                System.EventHandler<BelmeRa.TWS_SetPersonContactsListsCompletedEventArgs> eventHandler;
                do {
                    eventHandler = handler;
                    System.EventHandler<BelmeRa.TWS_SetPersonContactsListsCompletedEventArgs> temp = ((System.EventHandler<BelmeRa.TWS_SetPersonContactsListsCompletedEventArgs>)(System.Delegate.Combine(eventHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bnh, temp, eventHandler);
                }
                while ((object)handler != (object)eventHandler);
            }
            remove {
                System.EventHandler<BelmeRa.TWS_SetPersonContactsListsCompletedEventArgs> handler = this.bnh;
                System.EventHandler<BelmeRa.TWS_SetPersonContactsListsCompletedEventArgs> eventHandler;
                do {
                    eventHandler = handler;
                    System.EventHandler<BelmeRa.TWS_SetPersonContactsListsCompletedEventArgs> temp = ((System.EventHandler<BelmeRa.TWS_SetPersonContactsListsCompletedEventArgs>)(System.Delegate.Remove(eventHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bnh, temp, eventHandler);
                }
                while ((object)handler != (object)eventHandler);
            }
        }
        
        public event System.EventHandler<BelmeRa.TWS_SetPersonsContactsListsCompletedEventArgs> TWS_SetPersonsContactsListsCompleted {
            add {
                System.EventHandler<BelmeRa.TWS_SetPersonsContactsListsCompletedEventArgs> handler = this.bni;
                System.EventHandler<BelmeRa.TWS_SetPersonsContactsListsCompletedEventArgs> eventHandler;
                do {
                    eventHandler = handler;
                    System.EventHandler<BelmeRa.TWS_SetPersonsContactsListsCompletedEventArgs> temp = ((System.EventHandler<BelmeRa.TWS_SetPersonsContactsListsCompletedEventArgs>)(System.Delegate.Combine(eventHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bni, temp, eventHandler);
                }
                while ((object)handler != (object)eventHandler);
            }
            remove {
                System.EventHandler<BelmeRa.TWS_SetPersonsContactsListsCompletedEventArgs> handler = this.bni;
                System.EventHandler<BelmeRa.TWS_SetPersonsContactsListsCompletedEventArgs> eventHandler;
                do {
                    eventHandler = handler;
                    System.EventHandler<BelmeRa.TWS_SetPersonsContactsListsCompletedEventArgs> temp = ((System.EventHandler<BelmeRa.TWS_SetPersonsContactsListsCompletedEventArgs>)(System.Delegate.Remove(eventHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bni, temp, eventHandler);
                }
                while ((object)handler != (object)eventHandler);
            }
        }
        
        public event System.EventHandler<BelmeRa.TWS_AddPersonsInContactsListsCompletedEventArgs> TWS_AddPersonsInContactsListsCompleted {
            add {
                System.EventHandler<BelmeRa.TWS_AddPersonsInContactsListsCompletedEventArgs> handler = this.bnj;
                System.EventHandler<BelmeRa.TWS_AddPersonsInContactsListsCompletedEventArgs> eventHandler;
                do {
                    eventHandler = handler;
                    System.EventHandler<BelmeRa.TWS_AddPersonsInContactsListsCompletedEventArgs> temp = ((System.EventHandler<BelmeRa.TWS_AddPersonsInContactsListsCompletedEventArgs>)(System.Delegate.Combine(eventHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bnj, temp, eventHandler);
                }
                while ((object)handler != (object)eventHandler);
            }
            remove {
                System.EventHandler<BelmeRa.TWS_AddPersonsInContactsListsCompletedEventArgs> handler = this.bnj;
                System.EventHandler<BelmeRa.TWS_AddPersonsInContactsListsCompletedEventArgs> eventHandler;
                do {
                    eventHandler = handler;
                    System.EventHandler<BelmeRa.TWS_AddPersonsInContactsListsCompletedEventArgs> temp = ((System.EventHandler<BelmeRa.TWS_AddPersonsInContactsListsCompletedEventArgs>)(System.Delegate.Remove(eventHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bnj, temp, eventHandler);
                }
                while ((object)handler != (object)eventHandler);
            }
        }
        
        public event System.EventHandler<BelmeRa.TWS_RemovePersonFromContactsListCompletedEventArgs> TWS_RemovePersonFromContactsListCompleted {
            add {
                System.EventHandler<BelmeRa.TWS_RemovePersonFromContactsListCompletedEventArgs> handler = this.bnk;
                System.EventHandler<BelmeRa.TWS_RemovePersonFromContactsListCompletedEventArgs> eventHandler;
                do {
                    eventHandler = handler;
                    System.EventHandler<BelmeRa.TWS_RemovePersonFromContactsListCompletedEventArgs> temp = ((System.EventHandler<BelmeRa.TWS_RemovePersonFromContactsListCompletedEventArgs>)(System.Delegate.Combine(eventHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bnk, temp, eventHandler);
                }
                while ((object)handler != (object)eventHandler);
            }
            remove {
                System.EventHandler<BelmeRa.TWS_RemovePersonFromContactsListCompletedEventArgs> handler = this.bnk;
                System.EventHandler<BelmeRa.TWS_RemovePersonFromContactsListCompletedEventArgs> eventHandler;
                do {
                    eventHandler = handler;
                    System.EventHandler<BelmeRa.TWS_RemovePersonFromContactsListCompletedEventArgs> temp = ((System.EventHandler<BelmeRa.TWS_RemovePersonFromContactsListCompletedEventArgs>)(System.Delegate.Remove(eventHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bnk, temp, eventHandler);
                }
                while ((object)handler != (object)eventHandler);
            }
        }
        
        public event System.EventHandler<BelmeRa.TWS_SavePersonDefaultPhoneCompletedEventArgs> TWS_SavePersonDefaultPhoneCompleted {
            add {
                System.EventHandler<BelmeRa.TWS_SavePersonDefaultPhoneCompletedEventArgs> handler = this.bnl;
                System.EventHandler<BelmeRa.TWS_SavePersonDefaultPhoneCompletedEventArgs> eventHandler;
                do {
                    eventHandler = handler;
                    System.EventHandler<BelmeRa.TWS_SavePersonDefaultPhoneCompletedEventArgs> temp = ((System.EventHandler<BelmeRa.TWS_SavePersonDefaultPhoneCompletedEventArgs>)(System.Delegate.Combine(eventHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bnl, temp, eventHandler);
                }
                while ((object)handler != (object)eventHandler);
            }
            remove {
                System.EventHandler<BelmeRa.TWS_SavePersonDefaultPhoneCompletedEventArgs> handler = this.bnl;
                System.EventHandler<BelmeRa.TWS_SavePersonDefaultPhoneCompletedEventArgs> eventHandler;
                do {
                    eventHandler = handler;
                    System.EventHandler<BelmeRa.TWS_SavePersonDefaultPhoneCompletedEventArgs> temp = ((System.EventHandler<BelmeRa.TWS_SavePersonDefaultPhoneCompletedEventArgs>)(System.Delegate.Remove(eventHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bnl, temp, eventHandler);
                }
                while ((object)handler != (object)eventHandler);
            }
        }
        
        public event System.EventHandler<BelmeRa.TWS_SavePersonDisplayNameCompletedEventArgs> TWS_SavePersonDisplayNameCompleted {
            add {
                System.EventHandler<BelmeRa.TWS_SavePersonDisplayNameCompletedEventArgs> handler = this.bnm;
                System.EventHandler<BelmeRa.TWS_SavePersonDisplayNameCompletedEventArgs> eventHandler;
                do {
                    eventHandler = handler;
                    System.EventHandler<BelmeRa.TWS_SavePersonDisplayNameCompletedEventArgs> temp = ((System.EventHandler<BelmeRa.TWS_SavePersonDisplayNameCompletedEventArgs>)(System.Delegate.Combine(eventHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bnm, temp, eventHandler);
                }
                while ((object)handler != (object)eventHandler);
            }
            remove {
                System.EventHandler<BelmeRa.TWS_SavePersonDisplayNameCompletedEventArgs> handler = this.bnm;
                System.EventHandler<BelmeRa.TWS_SavePersonDisplayNameCompletedEventArgs> eventHandler;
                do {
                    eventHandler = handler;
                    System.EventHandler<BelmeRa.TWS_SavePersonDisplayNameCompletedEventArgs> temp = ((System.EventHandler<BelmeRa.TWS_SavePersonDisplayNameCompletedEventArgs>)(System.Delegate.Remove(eventHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bnm, temp, eventHandler);
                }
                while ((object)handler != (object)eventHandler);
            }
        }
        
        public event System.EventHandler<BelmeRa.TWS_SearchPeopleCompletedEventArgs> TWS_SearchPeopleCompleted {
            add {
                System.EventHandler<BelmeRa.TWS_SearchPeopleCompletedEventArgs> handler = this.bnn;
                System.EventHandler<BelmeRa.TWS_SearchPeopleCompletedEventArgs> eventHandler;
                do {
                    eventHandler = handler;
                    System.EventHandler<BelmeRa.TWS_SearchPeopleCompletedEventArgs> temp = ((System.EventHandler<BelmeRa.TWS_SearchPeopleCompletedEventArgs>)(System.Delegate.Combine(eventHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bnn, temp, eventHandler);
                }
                while ((object)handler != (object)eventHandler);
            }
            remove {
                System.EventHandler<BelmeRa.TWS_SearchPeopleCompletedEventArgs> handler = this.bnn;
                System.EventHandler<BelmeRa.TWS_SearchPeopleCompletedEventArgs> eventHandler;
                do {
                    eventHandler = handler;
                    System.EventHandler<BelmeRa.TWS_SearchPeopleCompletedEventArgs> temp = ((System.EventHandler<BelmeRa.TWS_SearchPeopleCompletedEventArgs>)(System.Delegate.Remove(eventHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bnn, temp, eventHandler);
                }
                while ((object)handler != (object)eventHandler);
            }
        }
        
        public event System.EventHandler<BelmeRa.TWS_SearchPeopleShrinkedCompletedEventArgs> TWS_SearchPeopleShrinkedCompleted {
            add {
                System.EventHandler<BelmeRa.TWS_SearchPeopleShrinkedCompletedEventArgs> handler = this.bno;
                System.EventHandler<BelmeRa.TWS_SearchPeopleShrinkedCompletedEventArgs> eventHandler;
                do {
                    eventHandler = handler;
                    System.EventHandler<BelmeRa.TWS_SearchPeopleShrinkedCompletedEventArgs> temp = ((System.EventHandler<BelmeRa.TWS_SearchPeopleShrinkedCompletedEventArgs>)(System.Delegate.Combine(eventHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bno, temp, eventHandler);
                }
                while ((object)handler != (object)eventHandler);
            }
            remove {
                System.EventHandler<BelmeRa.TWS_SearchPeopleShrinkedCompletedEventArgs> handler = this.bno;
                System.EventHandler<BelmeRa.TWS_SearchPeopleShrinkedCompletedEventArgs> eventHandler;
                do {
                    eventHandler = handler;
                    System.EventHandler<BelmeRa.TWS_SearchPeopleShrinkedCompletedEventArgs> temp = ((System.EventHandler<BelmeRa.TWS_SearchPeopleShrinkedCompletedEventArgs>)(System.Delegate.Remove(eventHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bno, temp, eventHandler);
                }
                while ((object)handler != (object)eventHandler);
            }
        }
        
        public event System.EventHandler<BelmeRa.TWS_SearchPeopleAdvancedCompletedEventArgs> TWS_SearchPeopleAdvancedCompleted {
            add {
                System.EventHandler<BelmeRa.TWS_SearchPeopleAdvancedCompletedEventArgs> handler = this.bnp;
                System.EventHandler<BelmeRa.TWS_SearchPeopleAdvancedCompletedEventArgs> eventHandler;
                do {
                    eventHandler = handler;
                    System.EventHandler<BelmeRa.TWS_SearchPeopleAdvancedCompletedEventArgs> temp = ((System.EventHandler<BelmeRa.TWS_SearchPeopleAdvancedCompletedEventArgs>)(System.Delegate.Combine(eventHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bnp, temp, eventHandler);
                }
                while ((object)handler != (object)eventHandler);
            }
            remove {
                System.EventHandler<BelmeRa.TWS_SearchPeopleAdvancedCompletedEventArgs> handler = this.bnp;
                System.EventHandler<BelmeRa.TWS_SearchPeopleAdvancedCompletedEventArgs> eventHandler;
                do {
                    eventHandler = handler;
                    System.EventHandler<BelmeRa.TWS_SearchPeopleAdvancedCompletedEventArgs> temp = ((System.EventHandler<BelmeRa.TWS_SearchPeopleAdvancedCompletedEventArgs>)(System.Delegate.Remove(eventHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bnp, temp, eventHandler);
                }
                while ((object)handler != (object)eventHandler);
            }
        }
        
        public event System.EventHandler<BelmeRa.TWS_GetPersonCompletedEventArgs> TWS_GetPersonCompleted {
            add {
                System.EventHandler<BelmeRa.TWS_GetPersonCompletedEventArgs> handler = this.bnq;
                System.EventHandler<BelmeRa.TWS_GetPersonCompletedEventArgs> eventHandler;
                do {
                    eventHandler = handler;
                    System.EventHandler<BelmeRa.TWS_GetPersonCompletedEventArgs> temp = ((System.EventHandler<BelmeRa.TWS_GetPersonCompletedEventArgs>)(System.Delegate.Combine(eventHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bnq, temp, eventHandler);
                }
                while ((object)handler != (object)eventHandler);
            }
            remove {
                System.EventHandler<BelmeRa.TWS_GetPersonCompletedEventArgs> handler = this.bnq;
                System.EventHandler<BelmeRa.TWS_GetPersonCompletedEventArgs> eventHandler;
                do {
                    eventHandler = handler;
                    System.EventHandler<BelmeRa.TWS_GetPersonCompletedEventArgs> temp = ((System.EventHandler<BelmeRa.TWS_GetPersonCompletedEventArgs>)(System.Delegate.Remove(eventHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bnq, temp, eventHandler);
                }
                while ((object)handler != (object)eventHandler);
            }
        }
        
        public event System.EventHandler<BelmeRa.TWS_GetPeopleCompletedEventArgs> TWS_GetPeopleCompleted {
            add {
                System.EventHandler<BelmeRa.TWS_GetPeopleCompletedEventArgs> handler = this.bnr;
                System.EventHandler<BelmeRa.TWS_GetPeopleCompletedEventArgs> eventHandler;
                do {
                    eventHandler = handler;
                    System.EventHandler<BelmeRa.TWS_GetPeopleCompletedEventArgs> temp = ((System.EventHandler<BelmeRa.TWS_GetPeopleCompletedEventArgs>)(System.Delegate.Combine(eventHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bnr, temp, eventHandler);
                }
                while ((object)handler != (object)eventHandler);
            }
            remove {
                System.EventHandler<BelmeRa.TWS_GetPeopleCompletedEventArgs> handler = this.bnr;
                System.EventHandler<BelmeRa.TWS_GetPeopleCompletedEventArgs> eventHandler;
                do {
                    eventHandler = handler;
                    System.EventHandler<BelmeRa.TWS_GetPeopleCompletedEventArgs> temp = ((System.EventHandler<BelmeRa.TWS_GetPeopleCompletedEventArgs>)(System.Delegate.Remove(eventHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bnr, temp, eventHandler);
                }
                while ((object)handler != (object)eventHandler);
            }
        }
        
        public event System.EventHandler<BelmeRa.TWS_GetContactsByPersonCompletedEventArgs> TWS_GetContactsByPersonCompleted {
            add {
                System.EventHandler<BelmeRa.TWS_GetContactsByPersonCompletedEventArgs> handler = this.bns;
                System.EventHandler<BelmeRa.TWS_GetContactsByPersonCompletedEventArgs> eventHandler;
                do {
                    eventHandler = handler;
                    System.EventHandler<BelmeRa.TWS_GetContactsByPersonCompletedEventArgs> temp = ((System.EventHandler<BelmeRa.TWS_GetContactsByPersonCompletedEventArgs>)(System.Delegate.Combine(eventHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bns, temp, eventHandler);
                }
                while ((object)handler != (object)eventHandler);
            }
            remove {
                System.EventHandler<BelmeRa.TWS_GetContactsByPersonCompletedEventArgs> handler = this.bns;
                System.EventHandler<BelmeRa.TWS_GetContactsByPersonCompletedEventArgs> eventHandler;
                do {
                    eventHandler = handler;
                    System.EventHandler<BelmeRa.TWS_GetContactsByPersonCompletedEventArgs> temp = ((System.EventHandler<BelmeRa.TWS_GetContactsByPersonCompletedEventArgs>)(System.Delegate.Remove(eventHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bns, temp, eventHandler);
                }
                while ((object)handler != (object)eventHandler);
            }
        }
        
        public event System.EventHandler<BelmeRa.TWS_GetUserPhonesCompletedEventArgs> TWS_GetUserPhonesCompleted {
            add {
                System.EventHandler<BelmeRa.TWS_GetUserPhonesCompletedEventArgs> handler = this.bnt;
                System.EventHandler<BelmeRa.TWS_GetUserPhonesCompletedEventArgs> eventHandler;
                do {
                    eventHandler = handler;
                    System.EventHandler<BelmeRa.TWS_GetUserPhonesCompletedEventArgs> temp = ((System.EventHandler<BelmeRa.TWS_GetUserPhonesCompletedEventArgs>)(System.Delegate.Combine(eventHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bnt, temp, eventHandler);
                }
                while ((object)handler != (object)eventHandler);
            }
            remove {
                System.EventHandler<BelmeRa.TWS_GetUserPhonesCompletedEventArgs> handler = this.bnt;
                System.EventHandler<BelmeRa.TWS_GetUserPhonesCompletedEventArgs> eventHandler;
                do {
                    eventHandler = handler;
                    System.EventHandler<BelmeRa.TWS_GetUserPhonesCompletedEventArgs> temp = ((System.EventHandler<BelmeRa.TWS_GetUserPhonesCompletedEventArgs>)(System.Delegate.Remove(eventHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bnt, temp, eventHandler);
                }
                while ((object)handler != (object)eventHandler);
            }
        }
        
        public event System.EventHandler<BelmeRa.TWS_SaveUserPhoneCompletedEventArgs> TWS_SaveUserPhoneCompleted {
            add {
                System.EventHandler<BelmeRa.TWS_SaveUserPhoneCompletedEventArgs> handler = this.bnu;
                System.EventHandler<BelmeRa.TWS_SaveUserPhoneCompletedEventArgs> eventHandler;
                do {
                    eventHandler = handler;
                    System.EventHandler<BelmeRa.TWS_SaveUserPhoneCompletedEventArgs> temp = ((System.EventHandler<BelmeRa.TWS_SaveUserPhoneCompletedEventArgs>)(System.Delegate.Combine(eventHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bnu, temp, eventHandler);
                }
                while ((object)handler != (object)eventHandler);
            }
            remove {
                System.EventHandler<BelmeRa.TWS_SaveUserPhoneCompletedEventArgs> handler = this.bnu;
                System.EventHandler<BelmeRa.TWS_SaveUserPhoneCompletedEventArgs> eventHandler;
                do {
                    eventHandler = handler;
                    System.EventHandler<BelmeRa.TWS_SaveUserPhoneCompletedEventArgs> temp = ((System.EventHandler<BelmeRa.TWS_SaveUserPhoneCompletedEventArgs>)(System.Delegate.Remove(eventHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bnu, temp, eventHandler);
                }
                while ((object)handler != (object)eventHandler);
            }
        }
        
        public event System.EventHandler<BelmeRa.TWS_DeleteUserPhoneCompletedEventArgs> TWS_DeleteUserPhoneCompleted {
            add {
                System.EventHandler<BelmeRa.TWS_DeleteUserPhoneCompletedEventArgs> handler = this.bnv;
                System.EventHandler<BelmeRa.TWS_DeleteUserPhoneCompletedEventArgs> eventHandler;
                do {
                    eventHandler = handler;
                    System.EventHandler<BelmeRa.TWS_DeleteUserPhoneCompletedEventArgs> temp = ((System.EventHandler<BelmeRa.TWS_DeleteUserPhoneCompletedEventArgs>)(System.Delegate.Combine(eventHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bnv, temp, eventHandler);
                }
                while ((object)handler != (object)eventHandler);
            }
            remove {
                System.EventHandler<BelmeRa.TWS_DeleteUserPhoneCompletedEventArgs> handler = this.bnv;
                System.EventHandler<BelmeRa.TWS_DeleteUserPhoneCompletedEventArgs> eventHandler;
                do {
                    eventHandler = handler;
                    System.EventHandler<BelmeRa.TWS_DeleteUserPhoneCompletedEventArgs> temp = ((System.EventHandler<BelmeRa.TWS_DeleteUserPhoneCompletedEventArgs>)(System.Delegate.Remove(eventHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bnv, temp, eventHandler);
                }
                while ((object)handler != (object)eventHandler);
            }
        }
        
        public event System.EventHandler<BelmeRa.TWS_GetMyNotificationsCompletedEventArgs> TWS_GetMyNotificationsCompleted {
            add {
                System.EventHandler<BelmeRa.TWS_GetMyNotificationsCompletedEventArgs> handler = this.bnw;
                System.EventHandler<BelmeRa.TWS_GetMyNotificationsCompletedEventArgs> eventHandler;
                do {
                    eventHandler = handler;
                    System.EventHandler<BelmeRa.TWS_GetMyNotificationsCompletedEventArgs> temp = ((System.EventHandler<BelmeRa.TWS_GetMyNotificationsCompletedEventArgs>)(System.Delegate.Combine(eventHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bnw, temp, eventHandler);
                }
                while ((object)handler != (object)eventHandler);
            }
            remove {
                System.EventHandler<BelmeRa.TWS_GetMyNotificationsCompletedEventArgs> handler = this.bnw;
                System.EventHandler<BelmeRa.TWS_GetMyNotificationsCompletedEventArgs> eventHandler;
                do {
                    eventHandler = handler;
                    System.EventHandler<BelmeRa.TWS_GetMyNotificationsCompletedEventArgs> temp = ((System.EventHandler<BelmeRa.TWS_GetMyNotificationsCompletedEventArgs>)(System.Delegate.Remove(eventHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bnw, temp, eventHandler);
                }
                while ((object)handler != (object)eventHandler);
            }
        }
        
        public event System.EventHandler<BelmeRa.TWS_GetNewDocumentsCompletedEventArgs> TWS_GetNewDocumentsCompleted {
            add {
                System.EventHandler<BelmeRa.TWS_GetNewDocumentsCompletedEventArgs> handler = this.bnx;
                System.EventHandler<BelmeRa.TWS_GetNewDocumentsCompletedEventArgs> eventHandler;
                do {
                    eventHandler = handler;
                    System.EventHandler<BelmeRa.TWS_GetNewDocumentsCompletedEventArgs> temp = ((System.EventHandler<BelmeRa.TWS_GetNewDocumentsCompletedEventArgs>)(System.Delegate.Combine(eventHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bnx, temp, eventHandler);
                }
                while ((object)handler != (object)eventHandler);
            }
            remove {
                System.EventHandler<BelmeRa.TWS_GetNewDocumentsCompletedEventArgs> handler = this.bnx;
                System.EventHandler<BelmeRa.TWS_GetNewDocumentsCompletedEventArgs> eventHandler;
                do {
                    eventHandler = handler;
                    System.EventHandler<BelmeRa.TWS_GetNewDocumentsCompletedEventArgs> temp = ((System.EventHandler<BelmeRa.TWS_GetNewDocumentsCompletedEventArgs>)(System.Delegate.Remove(eventHandler, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.bnx, temp, eventHandler);
                }
                while ((object)handler != (object)eventHandler);
            }
        }
    }
}
