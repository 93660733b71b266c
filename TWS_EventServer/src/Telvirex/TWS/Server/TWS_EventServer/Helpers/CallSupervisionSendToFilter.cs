using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;
using TWS_Constants;
using SelleNia;
using TWS_Logger;

namespace Telvirex.TWS.Server.TWS_EventServer.Helpers
{
    /// <summary>
    /// Only send call supervision events to users every TIMERINTERVALL [ms/1000]
    /// </summary>
    public class CallSupervisionSendToFilter
    {
        private static CallSupervisionSendToFilter instance;

        public static CallSupervisionSendToFilter Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new CallSupervisionSendToFilter();
                }
                return instance;
            }
            set
            {
                instance = value;
            }
        }

        /// <summary>
        /// Lifetime in milliseconds of each per-call user list: 2000 ms, restarted on every write.
        /// </summary>
        public static int TIMERINTERVALL = 2000; // eigentlich 2 ms... a bissal Zeit geb ma 2 sekunden oiso

        // callid/phonenumber/state/user
        // [callid_phonenumber] / state / usedids

        private static ObjectCache cache = System.Runtime.Caching.MemoryCache.Default;

        private object dictLock = new object();

        public CallSupervisionSendToFilter()
        {
        }



        /// <summary>
        /// Create callid_phonenumber key from data within event 
        /// </summary>
        /// <param name="d">Event with call supervision</param>
        /// <returns>Key</returns>
        private String CreateKey(GenericClass.CGenericEvent d, bool dontModifyList)
        {
            string connectionId = "";
            string state = "";
            string phoneNumber = "";
            string userGuid = "";


            if (d != null)
            {
                if (d.genericCallSupervisionEvent != null)
                {
                    GenericClass.CGenericConnectionSupervision evt = d.genericCallSupervisionEvent;

                    connectionId = evt.m_connectionId;
                    state = evt.m_currentState.ToString();
                    phoneNumber = evt.m_deviceNumber;
                    if (evt.m_Users != null && evt.m_Users.Length > 0 && evt.m_Users[0] != null && !String.IsNullOrEmpty(evt.m_Users[0].m_publicUserNumber))
                    {
                        userGuid = evt.m_Users[0].m_publicUserNumber;
                    }
                }
            }

            string key = $"{connectionId}_{state}_{phoneNumber}_{userGuid}_{dontModifyList.ToString()}";

            return key;
        }


        /// <summary>
        /// Memory cache - returns the users this event may still be sent to
        /// </summary>
        public String[] CanISendCallSupervisionEventTo(GenericClass.CGenericEvent cgEvent, String[] userGuidsSendTo, bool dontModifyList = false)
        {
            String[] canISendEventTo = null; // nein - sonst würde spamm gesendet werden


            var key = this.CreateKey(cgEvent, dontModifyList);


            if (cgEvent != null)
            {
                if (cgEvent.genericCallSupervisionEvent != null)
                {
                    if (cgEvent.genericCallSupervisionEvent.m_currentState == EConnectionState.ECONNECTIONSTATE_IDLE)
                    {
                        // On a read-only query the earlier entries are kept, and the full list is
                        // taken as the starting result.
                        if (!dontModifyList)
                        {
                            cache.Remove(key.Replace(EConnectionState.ECONNECTIONSTATE_IDLE.ToString(), EConnectionState.ECONNECTIONSTATE_PROCEEDING.ToString()));
                            cache.Remove(key.Replace(EConnectionState.ECONNECTIONSTATE_IDLE.ToString(), EConnectionState.ECONNECTIONSTATE_CALLING.ToString()));
                        }
                        else
                        {
                            // get all - do not modify stuff - this branch does not contain any existing key
                            canISendEventTo = userGuidsSendTo;
                        }

                    }
                }

            }

            // so .. do the 
            // merge stuff
            // give me all users we want to send this event to but REMOVE all the users that are already in the "cache"
            // so only the "new" users stay in the array
            // write this new array for this connectionId combination to the cache

            if (cgEvent != null)
            {
                if (cgEvent.genericCallSupervisionEvent != null)
                {
                    // The read, merge and rewrite of the cached list happen under one lock, so two
                    // requests for the same key cannot both send to the same user.
                    lock (dictLock)
                    {
                        if (!cache.Contains(key))
                        {
                            // First request for this key: everyone is new, and the list starts the
                            // window.
                            cache.Add(
                                key,
                                userGuidsSendTo,
                                new DateTimeOffset(
                                    DateTime.Now.AddMilliseconds(TIMERINTERVALL)
                                )
                            );
                            canISendEventTo = userGuidsSendTo;

                            CLogger.Info($"Call := {key}", userGuidsSendTo.Length);
                        }
                        else
                        {

                            string[] cachedUsersForThisConnectionId = (String[])cache.Get(key) ?? new string[0];

                            // Users already sent this event within the window.
                            List<string> intersectingUsers = cachedUsersForThisConnectionId.Intersect(userGuidsSendTo).ToList();

                            CLogger.Info($"Intersection := {key}", intersectingUsers.Count);

                            if (intersectingUsers != null && intersectingUsers.Count > 0)
                            {
                                // 1) remove these connect id - because we are overriting the whole thing with all users of current request:
                                cache.Remove(key);

                                // 2) add ALL new users we want to send event to (except the ones currently computing..
                                canISendEventTo = userGuidsSendTo.Except(intersectingUsers).ToArray();

                                CLogger.Info($"Remaining 1 := {key}", canISendEventTo.Length);
                            }
                            else
                            {
                                // there is no intersection - so we can send the events 
                                // remove cache value for this connectionid
                                cache.Remove(key);

                                canISendEventTo = userGuidsSendTo;

                            }

                            // The cache keeps every user sent so far. With the example above the
                            // cached list becomes {A,B,C} and its 2 second lifetime starts again,
                            // so a steady stream of events keeps the entry alive.
                            String[] union = cachedUsersForThisConnectionId.Union(userGuidsSendTo).ToArray();
                            
                            CLogger.Info($"Remaining 2 := {key}", union.Length);

                            cache.Add(
                                    key,
                                    union,
                                    new DateTimeOffset(
                                        DateTime.Now.AddMilliseconds(TIMERINTERVALL)
                                    )
                            );
                        }
                    }
                }
            }


            
                CLogger.Info($"{key} sendme = {canISendEventTo?.Length ?? 0} count = {cache.GetCount()}");

            return canISendEventTo;
        }
    }
}
