/*
 * Takes a snapshot of a connection for call supervision and throttles duplicate supervision events
 * with a process-wide MemoryCache. The snapshot stores outgoing alerting as originated.
 * CanISendCallSupervisionEventTo builds a key from the caller's id and the snapshot's fields, then
 * allows that key once per TIMERINTERVALL milliseconds. When the state moves between established
 * and alerting or originated, it first clears the key of the opposite state so the change can be
 * sent at once.
 */
using System;
using TWS_Constants;
using System.Runtime.Caching;
using System.Runtime.CompilerServices;
using TWS_Logger;
namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// CGenericConnectionSupervision.
    /// Tableau contenant un indicateur au moins detat pour la connexion
    /// </summary>
    [Serializable()]
    public class CGenericConnectionSupervision
    {
        #region members
        public String m_connectionId = null;
        public EConnectionState m_currentState;
        public EStateReason m_currentReason;
        public String m_deviceNumber = null;
        public EDirectoryPhoneType m_deviceType;
        public CGenericUser[] m_Users = new CGenericUser[2];
        [NonSerialized]
        public static Int32 TIMERINTERVALL = 2000;

        [NonSerialized]
        private static ObjectCache cache = null;
        #endregion methodes

        /// <summary>
        /// Lazily resolves to MemoryCache.Default, so every instance shares one cache of keys.
        /// </summary>
        private static ObjectCache Cache
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (cache == null)
                {
                    cache = MemoryCache.Default;
                }
                return cache;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CGenericConnectionSupervision(ref CGenericConnection genericConnection)
        {
            m_connectionId = genericConnection.m_connectionId;
            // Uses the same outgoing-alerting-to-originated mapping as CGenericCCo's ranking, so
            // the key matches the state that was ranked.
            m_currentState = (genericConnection.m_connectionDirection == EConnectionDirection.ECONN_DIRECTION_OUTGOING &&
                            genericConnection.m_currentState == EConnectionState.ECONN_STATE_ALERTING) ?
                                    EConnectionState.ECONN_STATE_ORIGINATED : genericConnection.m_currentState;
            m_currentReason = genericConnection.m_currentReason;
            m_deviceNumber = genericConnection.m_deviceNumber;
            // Device type is always set to desk phone, whatever the source connection holds.
            m_deviceType = EDirectoryPhoneType.ECPNTP_DESK_PHONE;

            // Each user is rebuilt from its domain guid, direction and raw number instead of being
            // shared. When the source has no users, the default two empty slots remain.
            if (genericConnection.m_Users != null &&
                genericConnection.m_Users.Length > 0)
            {
                m_Users = new CGenericUser[genericConnection.m_Users.Length];
                for (Int32 i = 0; i < genericConnection.m_Users.Length; i++)
                {
                    if (genericConnection.m_Users[i] != null)
                    {
                        m_Users[i] = new CGenericUser(genericConnection.m_Users[i].DomainGuid,genericConnection.m_Users[i].m_connectionDirection, 
                                                        genericConnection.m_Users[i].m_rawUserNumber);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CGenericConnectionSupervision()
        {
            m_Users = new CGenericUser[2];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public String GetCallSupFilterId(String customId)
        {
            String t_callSupFilterId = "";
            String t_connId = "";
            String t_state = "";
            String t_deviceNumber = "";
            String t_publicUserNumber = "";
            t_connId = this.m_connectionId;
            t_state = this.m_currentState.ToString();
            t_deviceNumber = this.m_deviceNumber;

            if (this.m_Users != null && this.m_Users.Length > 0 && this.m_Users[0] != null && !String.IsNullOrEmpty(this.m_Users[0].m_publicUserNumber))
            {
                t_publicUserNumber = this.m_Users[0].m_publicUserNumber;
            }

            // For example, customId "A", connection "12", ECONN_STATE_ESTABLISHED, device "100"
            // and first user "200" give "CID:A-12-ECONN_STATE_ESTABLISHED-100-200". A null part
            // adds nothing between its dashes.
            t_callSupFilterId = "CID:" + customId + "-" + t_connId + "-" + t_state + "-" + t_deviceNumber + "-" + t_publicUserNumber;

            return t_callSupFilterId;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean CanISendCallSupervisionEventTo(String customId, Boolean trace = false)
        {
            Boolean t_result = false;
            String t_callSupFilterId = GetCallSupFilterId(customId);

            // The key of the opposite state is derived by swapping the state name in the key.
            // Without this, returning to a state within the window would be suppressed as a
            // duplicate.
            if (this.m_currentState == EConnectionState.ECONN_STATE_ESTABLISHED)
            {
                Cache.Remove(t_callSupFilterId.Replace(EConnectionState.ECONN_STATE_ESTABLISHED.ToString(), EConnectionState.ECONN_STATE_ALERTING.ToString()));
                Cache.Remove(t_callSupFilterId.Replace(EConnectionState.ECONN_STATE_ESTABLISHED.ToString(), EConnectionState.ECONN_STATE_ORIGINATED.ToString()));
            }
            else
            {
                if (t_callSupFilterId.IndexOf(EConnectionState.ECONN_STATE_ALERTING.ToString()) >= 0)
                    Cache.Remove(t_callSupFilterId.Replace(EConnectionState.ECONN_STATE_ALERTING.ToString(), EConnectionState.ECONN_STATE_ESTABLISHED.ToString()));
                if (t_callSupFilterId.IndexOf(EConnectionState.ECONN_STATE_ORIGINATED.ToString()) >= 0)
                    Cache.Remove(t_callSupFilterId.Replace(EConnectionState.ECONN_STATE_ORIGINATED.ToString(), EConnectionState.ECONN_STATE_ESTABLISHED.ToString()));
            }

            // The first caller for a key within TIMERINTERVALL gets true and starts the window
            // with an absolute expiry. Later callers get false until the entry expires or is
            // removed above.
            if (!Cache.Contains(t_callSupFilterId))
            {
                Cache.Add(t_callSupFilterId, t_callSupFilterId, DateTime.Now.AddMilliseconds(TIMERINTERVALL));
                t_result = true;
            }

            if (trace)
            {
                CLogger.Info(t_callSupFilterId + " - Send=" + t_result.ToString() + " Cache=" + Cache.GetCount());
            }

            return t_result;
        }
    }

}
