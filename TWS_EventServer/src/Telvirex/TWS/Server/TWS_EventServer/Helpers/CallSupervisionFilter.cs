/*
 * Decides whether a call supervision event may be sent for a given request id, holding back
 * repeats of the same combination for TIMERINTERVALL milliseconds. CreateKey joins the request id,
 * connection id, state, device number and first user's public number into one string.
 * CanISendCallSupervisionEventTo uses that string as a key in the process-wide MemoryCache.Default
 * and returns true only when the key was not already there. An IDLE event first drops the
 * PROCEEDING and CALLING keys of the same combination, so those states can be reported again at
 * once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TWS_Logger;
using System.Runtime.Caching;
using TWS_Constants;
using SelleNia;
using TWS_Database;


namespace Telvirex.TWS.Server.TWS_EventServer.Helpers
{
    public class CallSupervisionFilter
    {
        /// <summary>
        /// Created on the first get of Instance; the setter can replace it, and later gets then
        /// return the replacement.
        /// </summary>
        private static CallSupervisionFilter instance;

        public static CallSupervisionFilter Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new CallSupervisionFilter();
                }
                return instance;
            }
            set
            {
                instance = value;
            }
        }

        /// <summary>
        /// Entries expire 2000 ms after they are added (absolute, not sliding), so the same key is
        /// let through again once that time has passed.
        /// </summary>
        public static int TIMERINTERVALL = 2000; // eigentlich 2 ms... a bissal Zeit geb ma 2 sekunden oiso

        // callid/phonenumber/state/user


        private static ObjectCache cache = System.Runtime.Caching.MemoryCache.Default;

        public CallSupervisionFilter()
        {            
        }



        /// <summary>
        /// Create callid_phonenumber key from data within event 
        /// </summary>
        /// <param name="customId">RequestId</param>
        /// <param name="d">Event with call supervision</param>
        /// <returns>Key</returns>
        private String CreateKey(String customId, GenericClass.CGenericEvent d)
        {
            // If d or its supervision event is null, these stay empty and the key for customId
            // "r1" becomes "r1____", shared by every such event for that id.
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
                    // Only the first user counts; a null or empty array, a null first element, or
                    // an empty number leaves userGuid empty.
                    if (evt.m_Users != null && evt.m_Users.Length > 0 && evt.m_Users[0] != null && !String.IsNullOrEmpty(evt.m_Users[0].m_publicUserNumber))
                    {
                        userGuid = evt.m_Users[0].m_publicUserNumber;
                    }
                }
            }

            // Example: "r1", "c7", ECONNECTIONSTATE_CALLING, "200", "u1" give
            // "r1_c7_ECONNECTIONSTATE_CALLING_200_u1"; the enum name is what makes the IDLE
            // replacement below work.
            string key = $"{customId}_{connectionId}_{state}_{phoneNumber}_{userGuid}";

            return key;
        }
        
        /// <summary>
        /// Memory cache - check if config in cache
        /// if yes - false - don't update cache
        /// if no - true - update cache
        /// </summary>
        public bool CanISendCallSupervisionEventTo(String customId, GenericClass.CGenericEvent cgEvent)
        {
            bool canISendEventTo = false; // nein - sonst würde spamm gesendet werden


            var key = this.CreateKey(customId, cgEvent);


            if (cgEvent != null )
            {
                if ( cgEvent.genericCallSupervisionEvent != null)
                {
                    if (cgEvent.genericCallSupervisionEvent.m_currentState == EConnectionState.ECONNECTIONSTATE_IDLE)
                    {
                        // Rewrites the state segment of the IDLE key to rebuild the earlier state
                        // keys of the same call, so a new PROCEEDING or CALLING event for it is
                        // not held back.
                        cache.Remove(key.Replace(EConnectionState.ECONNECTIONSTATE_IDLE.ToString(), EConnectionState.ECONNECTIONSTATE_PROCEEDING.ToString()));
                        cache.Remove(key.Replace(EConnectionState.ECONNECTIONSTATE_IDLE.ToString(), EConnectionState.ECONNECTIONSTATE_CALLING.ToString()));
                    }
                }
            }

            // A hit means the same combination was seen within the last TIMERINTERVALL and the
            // result stays false; a miss stores the key and allows the send.
            if ( !cache.Contains(key) )
            {
                cache.Add(
                    key,
                    key,
                    new DateTimeOffset(
                        DateTime.Now.AddMilliseconds(TIMERINTERVALL)
                    )
                );

                canISendEventTo = true;
            }

            // The count covers every entry in MemoryCache.Default, including entries added by the
            // other caches that use it.
            CLogger.Info($"{key} sendme = {canISendEventTo} count = {cache.GetCount()}");


            return canISendEventTo;
        }
    }
}
