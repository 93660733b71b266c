/*
 * Holds one call's identifier, state, type and connection slots, and provides static helpers that
 * choose a connection from those slots by state. GetIndexOfActiveConnection and
 * GetIndexOfHeldConnection pick the index. The Get…Connection, Get…Id, Get…State and Get…Number
 * helpers build on that index and return null, String.Empty or ECONN_STATE_UNKNOWN when no index
 * is found. GetActiveConnectionForSupervisionEvent ranks connections across several calls with two
 * private state helpers. The Normalize methods rewrite every public user number in place through
 * the dialing plan controller of CContext.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using TWS_Constants;
using System.Runtime.CompilerServices;
using SelleNia;
using TWS_Logger;


namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// CGenericCco.
    /// </summary>
    [DataContract]
    [Serializable()]
    [KnownType(typeof(CGenericConnection[]))]
    public class CGenericCCo
    {
        #region members

        /// <summary>
        /// Call identifier. CGenericCCoList uses it as the key for its entries.
        /// </summary>
        [DataMember]
        public String m_ccoId = null;
        [DataMember]
        public ECCoState m_ccoState;
        [DataMember]
        public ECCoType m_ccoType;
        /// <summary>
        /// m_conferenceBridgeId and m_Id carry no DataMember, so the class-level DataContract
        /// leaves them out of data contract serialization.
        /// </summary>
        public Int32 m_conferenceBridgeId = 0;
        public Int32 m_Id = 0;
        /// <summary>
        /// Starts as two empty slots. Every helper below treats a null slot as absent.
        /// EmitDefaultValue = false drops the member from serialized output while the array is
        /// null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public CGenericConnection[] m_Connections = new CGenericConnection[2];

        /// <summary>
        /// XmlIgnore keeps this field out of XmlSerializer output. Because it has no DataMember,
        /// the data contract serializer skips it too. None of the helpers in this class reads it.
        /// </summary>
        [XmlIgnore]
        public String m_lastActiveConnexionId;
        #endregion methodes

        /// <summary>
        /// Counts only the non-null slots. The default two-slot array with nothing assigned gives
        /// 0, and so does a null cco or a null array.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 CountConnections(CGenericCCo cco)
        {
            Int32 t_count = 0;
            if (cco != null && cco.m_Connections != null && cco.m_Connections.Length > 0)
            {
                for (Int32 i = 0; i < cco.m_Connections.Length; i++)
                {
                    if (cco.m_Connections[i] != null) t_count += 1;
                }
            }

            return t_count;
        }

        /// <summary>
        /// Returns the first slot whose current state equals state, skipping null slots. Returns -1
        /// when nothing matches or there is nothing to search.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 GetIndexOfConnectionOfState(CGenericCCo cco, EConnectionState state)
        {
            Int32 index = -1;
            if (cco != null && cco.m_Connections != null && cco.m_Connections.Length > 0)
            {
                for (Int32 i = 0; i < cco.m_Connections.Length; i++)
                {
                    if (cco.m_Connections[i] != null)
                    {
                        if (cco.m_Connections[i].m_currentState == state)
                        {
                            index = i;
                            break;
                        }
                    }
                }
            }

            return index;
        }

        /// <summary>
        /// Picks the slot that the other Get…Active… helpers treat as the call's active leg. A null
        /// cco, a null array or an empty array gives -1. A one-slot array gives 0. Longer arrays go
        /// through the pair check and then the scan below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 GetIndexOfActiveConnection(CGenericCCo cco)
        {
            Int32 index = -1;

            if (cco != null && cco.m_Connections != null && cco.m_Connections.Length > 0)
            {
                // A single slot is returned as 0 without checking whether it is null or what its
                // state is.
                if (cco.m_Connections.Length == 1) index = 0;
                else if (cco.m_Connections.Length > 1)
                {
                    // For a full pair where one side alerts and the other is originated, this
                    // picks the originated side as a starting index. The scan below still runs and
                    // can change it.
                    if (cco.m_Connections.Length == 2 && cco.m_Connections[0] != null && cco.m_Connections[1] != null)
                    {
                        if (cco.m_Connections[0].m_currentState == EConnectionState.ECONN_STATE_ALERTING &&
                            cco.m_Connections[1].m_currentState == EConnectionState.ECONN_STATE_ORIGINATED)
                        {
                            index = 1;
                        }
                        if (cco.m_Connections[0].m_currentState == EConnectionState.ECONN_STATE_ORIGINATED &&
                            cco.m_Connections[1].m_currentState == EConnectionState.ECONN_STATE_ALERTING)
                        {
                            index = 0;
                        }
                    }

                    // The first non-held slot claims the index only if nothing has set it yet. For
                    // example, [ESTABLISHED, HELD] gives 0, and [HELD, HELD] stays -1.
                    for (Int32 i = 0; i < cco.m_Connections.Length; i++)
                    {
                        if (cco.m_Connections[i] != null &&
                            cco.m_Connections[i].m_currentState != EConnectionState.ECONN_STATE_HELD
                            && index == -1)
                        {
                            index = i;
                        }

                        // Any non-null slot that is neither held nor established overwrites the
                        // index, so the last such slot wins. For example, [ESTABLISHED, ALERTING]
                        // first sets 0 and then moves to 1.
                        if (cco.m_Connections.Length > 1 &&
                            cco.m_Connections[i] != null &&
                            cco.m_Connections[i].m_currentState != EConnectionState.ECONN_STATE_HELD
                            && cco.m_Connections[i].m_currentState != EConnectionState.ECONN_STATE_ESTABLISHED)
                        {
                            index = i;
                        }
                    }
                }
            }

            return index;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CGenericConnection GetActiveConnectionForSupervisionEvent(CGenericCCo[] ccos)
        {
            // Stays null when ccos is null or empty, or when no call has a non-null connection.
            // Calls and slots are visited in order, so on equal rank the earliest connection is
            // kept.
            CGenericConnection t_conn = null;

            if (ccos != null && ccos.Length > 0)
            {
                for (Int32 j = 0; j < ccos.Length; j++)
                {
                    if (ccos[j] != null && ccos[j].m_Connections != null && ccos[j].m_Connections.Length > 0)
                    {
                        for (Int32 i = 0; i < ccos[j].m_Connections.Length; i++)
                        {
                            // The candidate is replaced when the priority rule returns a state
                            // other than the candidate's mapped state. The rule compares states with
                            // outgoing alerting mapped to originated.
                            if (ccos[j].m_Connections[i] != null && t_conn == null)
                            {
                                t_conn = ccos[j].m_Connections[i];
                            }
                            else if (ccos[j].m_Connections[i] != null &&
                                        GetTopPriorityActiveConnectionStateForSupervisionEvent(GetConnState(t_conn.m_currentState, t_conn.m_connectionDirection),
                                                                                            GetConnState(ccos[j].m_Connections[i].m_currentState, ccos[j].m_Connections[i].m_connectionDirection)) !=
                                                                                            GetConnState(t_conn.m_currentState, t_conn.m_connectionDirection))
                            {
                                t_conn = ccos[j].m_Connections[i];
                            }
                        }
                    }
                }
            }
            return t_conn;
        }


        /// <summary>
        /// Outgoing alerting is mapped to originated, so for ranking and supervision an incoming
        /// ALERTING stays distinct from a call the device placed. Other states pass through
        /// unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static EConnectionState GetConnState(EConnectionState connState, EConnectionDirection dir)
        {
            EConnectionState t_connState = connState;
            if (dir == EConnectionDirection.ECONN_DIRECTION_OUTGOING && t_connState == EConnectionState.ECONN_STATE_ALERTING)
                t_connState = EConnectionState.ECONN_STATE_ORIGINATED;
            return t_connState;

        }

        /// <summary>
        /// Returns whichever of the two states should win, with conn1 as the current candidate. An
        /// alerting conn2 always wins. An established or null conn1 yields to any other conn2. In
        /// every other case conn1 stays. For example, ESTABLISHED against HELD gives HELD, and
        /// ALERTING against ESTABLISHED keeps ALERTING.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static EConnectionState GetTopPriorityActiveConnectionStateForSupervisionEvent(EConnectionState conn1, EConnectionState conn2)
        {
            EConnectionState t_connState = conn1;
            // Equal states keep conn1, so the caller never replaces its candidate on a tie.
            if (conn1 != conn2)
            {
                if (conn2 == EConnectionState.ECONN_STATE_ALERTING)
                {
                    t_connState = conn2;
                }
                else if (conn1 == EConnectionState.ECONN_STATE_ESTABLISHED ||
                         conn1 == EConnectionState.ECONN_STATE_NULL)
                {
                    t_connState = conn2;
                }
            }
            return t_connState;
        }


        /// <summary>
        /// Returns the first held slot, or -1 if none is held. A null cco, a null array or an empty
        /// array also gives -1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 GetIndexOfHeldConnection(CGenericCCo cco)
        {
            Int32 index = -1;

            if (cco != null && cco.m_Connections != null && cco.m_Connections.Length > 0)
            {
                // As in GetIndexOfActiveConnection, a single slot is returned as 0 whatever its
                // state.
                if (cco.m_Connections.Length == 1)
                {
                    index = 0;
                }
                else if (cco.m_Connections.Length > 1)
                {
                    for (Int32 i = 0; i < cco.m_Connections.Length; i++)
                    {
                        if (cco.m_Connections[i] != null &&
                           (cco.m_Connections[i].m_currentState == EConnectionState.ECONN_STATE_HELD))
                        {
                            index = i;
                            break;
                        }
                    }
                }
            }

            return index;
        }

        /// <summary>
        /// Returns String.Empty rather than null when no active slot is found or the chosen slot is
        /// null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetActiveConnectionId(CGenericCCo cco)
        {
            Int32 index = -1;
            index = GetIndexOfActiveConnection(cco);
            if (index > -1 && cco.m_Connections[index] != null) return cco.m_Connections[index].m_connectionId;
            return String.Empty;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static EConnectionState GetActiveConnectionState(CGenericCCo cco)
        {
            // ECONN_STATE_UNKNOWN is the result whenever GetIndexOfActiveConnection returns -1.
            EConnectionState t_state = EConnectionState.ECONN_STATE_UNKNOWN;
            Int32 index = -1;

            index = GetIndexOfActiveConnection(cco);
            if (index > -1)
                t_state = cco.m_Connections[index].m_currentState;

            return t_state;
        }


        /// <summary>
        /// Returns null when no active index is found. With a one-slot array it returns whatever
        /// that slot holds, which can be null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CGenericConnection GetActiveConnection(CGenericCCo cco)
        {
            Int32 index = -1;
            index = GetIndexOfActiveConnection(cco);
            if (index > -1)
            {
                return cco.m_Connections[index];
            }
            return null;
        }

        /// <summary>
        /// Returns null when no held index is found. It shares the one-slot behaviour of
        /// GetIndexOfHeldConnection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CGenericConnection GetHeldConnection(CGenericCCo cco)
        {
            Int32 index = -1;
            index = GetIndexOfHeldConnection(cco);
            if (index > -1)
            {
                return cco.m_Connections[index];
            }
            return null;
        }

        /// <summary>
        /// Reads the public number of the first user on the active connection. Returns String.Empty
        /// when there is no active slot or the user array is null or empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetContactNumberFromActiveConnection(CGenericCCo cco)
        {
            String contactNumber = String.Empty;

            Int32 index = GetIndexOfActiveConnection(cco);

            if (index >= 0 && cco.m_Connections[index] != null)
            {
                if (cco.m_Connections[index].m_Users != null && cco.m_Connections[index].m_Users.Length > 0)
                {
                    contactNumber = cco.m_Connections[index].m_Users[0].m_publicUserNumber;
                }
            }

            return contactNumber;
        }

        /// <summary>
        /// Takes the number from the active connection's last redirected user. Returns String.Empty
        /// when that user or the active slot is absent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetContact2NumberFromActiveConnection(CGenericCCo cco)
        {
            String contact2Number = String.Empty;

            Int32 index = GetIndexOfActiveConnection(cco);

            if (index >= 0 && cco.m_Connections[index] != null && cco.m_Connections[index].genericLastRedirectedUser != null)
            {
                contact2Number = cco.m_Connections[index].genericLastRedirectedUser.m_publicUserNumber;
            }

            return contact2Number;
        }

        /// <summary>
        /// Returns the device number of the active connection, or String.Empty when no active slot
        /// is found.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String GetDeviceNumberFromCCo(CGenericCCo cco)
        {
            String deviceNumber = String.Empty;

            Int32 index = GetIndexOfActiveConnection(cco);

            if (index >= 0 && cco.m_Connections[index] != null)
            {
                deviceNumber = cco.m_Connections[index].m_deviceNumber;
            }

            return deviceNumber;
        }

        /// <summary>
        /// Looks for the slot most likely on hold. A held slot wins outright. Failing that, the
        /// last originated slot is taken, but only when there is just one originated slot and every
        /// slot after it is established. For example, [ORIGINATED, ESTABLISHED] gives 0,
        /// [ESTABLISHED, ORIGINATED] gives 1, [ORIGINATED, ORIGINATED] gives -1 and [ORIGINATED,
        /// ALERTING] gives -1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Int32 GetIndexOfLikelyHeldConnection(CGenericCCo cco)
        {
            Int32 index = -1;
            Int32 heldCount = 0;
            Int32 estblConnection = -1;
            Boolean isEstbl = true;
            if (cco != null && cco.m_Connections != null && cco.m_Connections.Length > 0)
            {
                if (cco.m_Connections.Length == 1)
                {
                    index = 0;
                }
                else if (cco.m_Connections.Length > 1)
                {
                    for (Int32 i = 0; i < cco.m_Connections.Length; i++)
                    {
                        // Breaking here leaves isEstbl partly evaluated. That is harmless, because
                        // index is already set and the fallback below needs index == -1.
                        if (cco.m_Connections[i] != null &&
                            cco.m_Connections[i].m_currentState == EConnectionState.ECONN_STATE_HELD)
                        {
                            index = i;
                            break;
                        }

                        // Originated slots are counted in heldCount and the latest one is
                        // remembered as the fallback candidate.
                        if (cco.m_Connections[i] != null &&
                            cco.m_Connections[i].m_currentState == EConnectionState.ECONN_STATE_ORIGINATED)
                        {
                            estblConnection = i;
                            heldCount++;
                        }

                        // Slots before the first originated connection, and that connection itself,
                        // are not checked; every slot after it must be established.
                        isEstbl &=
                            (heldCount == 0 || (heldCount == 1 && i == estblConnection) ||
                            cco.m_Connections[i] != null && cco.m_Connections[i].m_currentState == EConnectionState.ECONN_STATE_ESTABLISHED);

                    }
                    // The originated slot is used only when no held slot was found and the
                    // established rule held across the whole array.
                    if (isEstbl &&
                        estblConnection != -1 &&
                        index == -1)
                    {
                        index = estblConnection;
                    }
                }

            }

            return index;
        }

        /// <summary>
        /// True when at most one slot is held or originated and every other slot is a non-null
        /// established connection. This includes the case with no held or originated slot. For
        /// example, [HELD, ESTABLISHED] gives true, [ESTABLISHED, ESTABLISHED] gives true, [HELD,
        /// ORIGINATED] gives false and a lone [ESTABLISHED] gives false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Boolean IsOnLikelyHeldState(CGenericCCo cco)
        {
            Boolean isOnLikelyHeldState = true;
            Int32 heldCount = 0;
            if (cco != null && cco.m_Connections != null && cco.m_Connections.Length > 0)
            {

                // The iteration clause runs after every slot, so the result turns false as soon as
                // a second held or originated slot is counted.
                for (Int32 i = 0; i < cco.m_Connections.Length; i++,
                    isOnLikelyHeldState &= (heldCount <= 1))
                {
                    if (cco.m_Connections[i] != null && (
                           (cco.m_Connections[i].m_currentState == EConnectionState.ECONN_STATE_HELD) ||
                        ((cco.m_Connections[i].m_currentState == EConnectionState.ECONN_STATE_ORIGINATED))))
                    {
                        heldCount++;
                    }
                    else
                    {
                        // A slot that is not held or originated keeps the result true only if it
                        // is non-null and established and the array has more than one slot. A null
                        // slot therefore always gives false.
                        isOnLikelyHeldState &=
                         cco.m_Connections[i] != null && cco.m_Connections.Length > 1 && cco.m_Connections[i].m_currentState == EConnectionState.ECONN_STATE_ESTABLISHED;
                    }
                }
            }
            else
            {
                // A null cco, a null array or an empty array is never treated as likely held.
                isOnLikelyHeldState = false;
            }
            return isOnLikelyHeldState;
        }

        /// <summary>
        /// Rewrites, in place, the called, forwarded and last redirected user numbers and every
        /// user number of each connection in each call of the event. Each rewrite goes through the
        /// dialing plan for domainGuid. Null parts are skipped at every level.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CGenericEvent NormalizeCallEvent(String domainGuid, CGenericEvent obj)
        {
            CGenericEvent t_obj = obj;

            if (t_obj != null && t_obj.genericCallEvent != null && t_obj.genericCallEvent.Length > 0)
            {
                for (Int32 i = 0; i < t_obj.genericCallEvent.Length; i++)
                {
                    if (t_obj.genericCallEvent[i] != null &&
                        t_obj.genericCallEvent[i].m_Connections != null &&
                        t_obj.genericCallEvent[i].m_Connections.Length > 0)
                    {
                        for (Int32 j = 0; j < t_obj.genericCallEvent[i].m_Connections.Length; j++)
                        {
                            if (t_obj.genericCallEvent[i].m_Connections[j] != null)
                            {
                                // Null users and null or empty numbers are left untouched, so the
                                // dialing plan only ever receives non-empty numbers.
                                if (t_obj.genericCallEvent[i].m_Connections[j].genericCalledUser != null &&
                                    !String.IsNullOrEmpty(t_obj.genericCallEvent[i].m_Connections[j].genericCalledUser.m_publicUserNumber))
                                {

                                    t_obj.genericCallEvent[i].m_Connections[j].genericCalledUser.m_publicUserNumber =
                                        CContext.Controllers.DialingPlan.NormalizeNumberFromPbxToCaller(domainGuid,
                                                t_obj.genericCallEvent[i].m_Connections[j].genericCalledUser.m_publicUserNumber);


                                }
                                if (t_obj.genericCallEvent[i].m_Connections[j].genericForwardedUser != null &&
                                    !String.IsNullOrEmpty(t_obj.genericCallEvent[i].m_Connections[j].genericForwardedUser.m_publicUserNumber))
                                {

                                    t_obj.genericCallEvent[i].m_Connections[j].genericForwardedUser.m_publicUserNumber =
                                        CContext.Controllers.DialingPlan.NormalizeNumberFromPbxToCaller(domainGuid,
                                                t_obj.genericCallEvent[i].m_Connections[j].genericForwardedUser.m_publicUserNumber);


                                }
                                if (t_obj.genericCallEvent[i].m_Connections[j].genericLastRedirectedUser != null &&
                                    !String.IsNullOrEmpty(t_obj.genericCallEvent[i].m_Connections[j].genericLastRedirectedUser.m_publicUserNumber))
                                {

                                    t_obj.genericCallEvent[i].m_Connections[j].genericLastRedirectedUser.m_publicUserNumber =
                                        CContext.Controllers.DialingPlan.NormalizeNumberFromPbxToCaller(domainGuid,
                                                t_obj.genericCallEvent[i].m_Connections[j].genericLastRedirectedUser.m_publicUserNumber);


                                }
                                if (t_obj.genericCallEvent[i].m_Connections[j].m_Users != null &&
                                    t_obj.genericCallEvent[i].m_Connections[j].m_Users.Length > 0)
                                {
                                    for (Int32 k = 0; k < t_obj.genericCallEvent[i].m_Connections[j].m_Users.Length; k++)
                                    {
                                        if (t_obj.genericCallEvent[i].m_Connections[j].m_Users[k] != null &&
                                            !String.IsNullOrEmpty(t_obj.genericCallEvent[i].m_Connections[j].m_Users[k].m_publicUserNumber))
                                        {

                                            t_obj.genericCallEvent[i].m_Connections[j].m_Users[k].m_publicUserNumber =
                                           CContext.Controllers.DialingPlan.NormalizeNumberFromPbxToCaller(domainGuid,
                                                   t_obj.genericCallEvent[i].m_Connections[j].m_Users[k].m_publicUserNumber);
                                        }
                                    }
                                }
                            }


                        }
                    }
                }
            }
            // This is the same reference that was passed in, now modified. A null obj comes back
            // as null.
            return t_obj;
        }

        /// <summary>
        /// Applies the same per-connection number rewrite as NormalizeCallEvent to one call. It
        /// modifies obj in place and returns it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static CGenericCCo NormalizeCCo(String domainGuid, CGenericCCo obj)
        {
            CGenericCCo t_obj = obj;

            if (t_obj != null &&
                t_obj.m_Connections != null &&
                t_obj.m_Connections.Length > 0)
            {
                for (Int32 j = 0; j < t_obj.m_Connections.Length; j++)
                {
                    if (t_obj.m_Connections[j] != null)
                    {
                        if (t_obj.m_Connections[j].genericCalledUser != null &&
                            !String.IsNullOrEmpty(t_obj.m_Connections[j].genericCalledUser.m_publicUserNumber))
                        {

                            t_obj.m_Connections[j].genericCalledUser.m_publicUserNumber =
                                CContext.Controllers.DialingPlan.NormalizeNumberFromPbxToCaller(domainGuid,
                                        t_obj.m_Connections[j].genericCalledUser.m_publicUserNumber);


                        }
                        if (t_obj.m_Connections[j].genericForwardedUser != null &&
                            !String.IsNullOrEmpty(t_obj.m_Connections[j].genericForwardedUser.m_publicUserNumber))
                        {

                            t_obj.m_Connections[j].genericForwardedUser.m_publicUserNumber =
                                CContext.Controllers.DialingPlan.NormalizeNumberFromPbxToCaller(domainGuid,
                                        t_obj.m_Connections[j].genericForwardedUser.m_publicUserNumber);


                        }
                        if (t_obj.m_Connections[j].genericLastRedirectedUser != null &&
                            !String.IsNullOrEmpty(t_obj.m_Connections[j].genericLastRedirectedUser.m_publicUserNumber))
                        {

                            t_obj.m_Connections[j].genericLastRedirectedUser.m_publicUserNumber =
                                CContext.Controllers.DialingPlan.NormalizeNumberFromPbxToCaller(domainGuid,
                                        t_obj.m_Connections[j].genericLastRedirectedUser.m_publicUserNumber);


                        }
                        if (t_obj.m_Connections[j].m_Users != null &&
                            t_obj.m_Connections[j].m_Users.Length > 0)
                        {
                            for (Int32 k = 0; k < t_obj.m_Connections[j].m_Users.Length; k++)
                            {
                                if (t_obj.m_Connections[j].m_Users[k] != null &&
                                    !String.IsNullOrEmpty(t_obj.m_Connections[j].m_Users[k].m_publicUserNumber))
                                {

                                    t_obj.m_Connections[j].m_Users[k].m_publicUserNumber =
                                   CContext.Controllers.DialingPlan.NormalizeNumberFromPbxToCaller(domainGuid,
                                           t_obj.m_Connections[j].m_Users[k].m_publicUserNumber);
                                }
                            }
                        }
                    }
                }
            }
            return t_obj;

        }
    }
}
