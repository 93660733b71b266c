/*
 * Works out which call-control actions the client may offer on each call object (CCo) of a device,
 * and holds the device's simple settings, its constructors and its application-based feature
 * flags. Reading genericCCos copies the CCos out of the p_genericCCos hashtable into an array and
 * then refreshes each CCo's per-connection CCallAction flags, picking the routine by
 * m_ProtocolType. The two action routines shown here branch on CCo type and connection state. They
 * reset each action first, so flags from an earlier read never carry over. The constructors set
 * defaults, load the device's properties and provider, then read per-user and per-domain
 * parameters that depend on GUIDs set earlier in the same constructor.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;

using TWS_Constants;
using TWS_Database;
using Telvirex.TWS.GenericClass;

namespace Telvirex.TWS.GenericClass
{
    public partial class CGenericDevice : IGenericDevice
    {
        /// <summary>
        /// Each read builds a new array and also changes state: it clears m_currentRingTone and
        /// rewrites the call actions on every CCo, so callers get fresh action flags each time they
        /// read the property.
        /// </summary>
        public CGenericCCo[] genericCCos
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                int i = 0;
                // Creates the table on first use, so an empty device returns a zero-length array
                // instead of throwing.
                if (p_genericCCos == null)
                    p_genericCCos = new Hashtable();
                // The array is sized from the table's count before the copy, so the foreach fills
                // it exactly with no spare slots.
                CGenericCCo[] genericccos = new CGenericCCo[p_genericCCos.Count];
                // Every read of the property puts the ring tone back to NONE as a side effect.
                m_currentRingTone = ERingTone.NONE;

                // Hashtable enumeration order is not defined, so a CCo's index in the returned
                // array is not stable between reads.
                foreach (DictionaryEntry item in p_genericCCos)
                {
                    genericccos[i] = (CGenericCCo)item.Value;
                    i++;
                }
                //set CallActions
                for (i = 0; i < genericccos.Length; i++)
                {
                    // The array is filled completely before this second loop, so the CSTA routine
                    // can inspect sibling CCos through the array and index it is given.
                    if (m_ProtocolType == EProtocol.Vtl)
                    {
                        updateCallActionVTI(genericccos[i]);
                    }
                    else //TAPI and TSAPI
                    {
                        // Gets the whole array plus the position, not just one CCo, so the routine
                        // can decide on actions from the state of the other calls on the device.
                        updateCallActionCSTA(genericccos, i);
                    }
                }

                return genericccos;
            }
            // The setter is empty, so assigning this property has no effect; CCos live only in
            // p_genericCCos.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {

            }
        }
        
        #region CALLACTIONS
        /// <summary>
        /// Sets the allowed actions on each connection of one CCo from its type and connection
        /// states. NORMAL looks only at connection 0, WATCH just clears, CONFERENCE crosses
        /// connections 0 and 1, and RECORD treats every connection on its own.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void updateCallActionYlk(CGenericCCo genericcco,int ccoLength)
        {
            if (genericcco.m_ccoType == ECCoType.CCO_NORMAL)
            {
                #region CCO_NORMAL
                // Creates the action object if needed and always resets it, so only the flags
                // raised below for the current state stay set.
                if (genericcco.m_Connections[0].m_callAction == null)
                    genericcco.m_Connections[0].m_callAction = new CCallAction();
                genericcco.m_Connections[0].m_callAction.reset();
                if (genericcco.m_Connections[0].m_currentState == EConnectionState.CONN_INITIATING)
                {

                }
                else if (genericcco.m_Connections[0].m_currentState == EConnectionState.CONN_RINGING)
                {
                    // A ringing inbound call can be answered; a ringing outbound call can only be
                    // released.
                    if (genericcco.m_Connections[0].m_connectionDirection == EConnectionDirection.CONNECTION_DIRECTION_INBOUND)
                        genericcco.m_Connections[0].m_callAction.Answer = true;
                    else
                        genericcco.m_Connections[0].m_callAction.Release = true;
                }
                else if (genericcco.m_Connections[0].m_currentState == EConnectionState.CONN_ESTABLISHED)
                {
                    genericcco.m_Connections[0].m_callAction.Hold = true;
                    genericcco.m_Connections[0].m_callAction.Release = true;
                }
                else if (genericcco.m_Connections[0].m_currentState == EConnectionState.CONN_HOLD)
                {
                    // A held call on a stale CCo is offered UnHold alone, while a held call on a
                    // non-stale CCo is offered Release and Hold.
                    if (genericcco.m_ccoState == ECCoState.CCO_STALE)
                    {
                        genericcco.m_Connections[0].m_callAction.UnHold = true;
                    }
                    else
                    {
                        genericcco.m_Connections[0].m_callAction.Release = true;
                        genericcco.m_Connections[0].m_callAction.Hold = true;
                    }
                }
                else if (genericcco.m_Connections[0].m_currentState == EConnectionState.CONN_NET_HOLD)
                {
                    genericcco.m_Connections[0].m_callAction.Release = true;
                }
                else if (genericcco.m_Connections[0].m_currentState == EConnectionState.CONN_DISCONNECTED)
                {
                }
                #endregion CCO_NORMAL
            }
            else if (genericcco.m_ccoType == ECCoType.CCO_WATCH)
            {
                #region CCO_WATCH
                // Watch CCos get every connection's actions cleared and no flag raised, so a
                // watched call offers no actions.
                foreach (CGenericConnection connection in genericcco.m_Connections)
                {
                    if (connection.m_callAction == null)
                        connection.m_callAction = new CCallAction();
                    connection.m_callAction.reset();
                    //Do nothing for watch direction
                }
                #endregion CCO_WATCH
            }
            else if (genericcco.m_ccoType == ECCoType.CCO_CONFERENCE)
            {
                #region CCO_CONFERENCE
                // The conference branch indexes connections 0 and 1 directly, so a CONFERENCE CCo
                // must hold at least two connections or this throws.
                if (genericcco.m_Connections[0].m_callAction == null)
                    genericcco.m_Connections[0].m_callAction = new CCallAction();
                if (genericcco.m_Connections[1].m_callAction == null)
                    genericcco.m_Connections[1].m_callAction = new CCallAction();
                genericcco.m_Connections[0].m_callAction.reset();
                genericcco.m_Connections[1].m_callAction.reset();

                if (genericcco.m_Connections[0].m_currentState == EConnectionState.CONN_INITIATING)
                {

                }
                else if (genericcco.m_Connections[0].m_currentState == EConnectionState.CONN_RINGING)
                {
                    if (genericcco.m_Connections[0].m_connectionDirection == EConnectionDirection.CONNECTION_DIRECTION_INBOUND)
                        genericcco.m_Connections[0].m_callAction.Answer = true;
                    else
                        genericcco.m_Connections[0].m_callAction.Release = true;
                }
                else if (genericcco.m_Connections[0].m_currentState == EConnectionState.CONN_ESTABLISHED)
                {
                    // Example: [0] ESTABLISHED and [1] HOLD gives [0] Hold, Release and Transfer,
                    // and the second block below gives [1] UnHold because [0] is established.
                    if (genericcco.m_Connections[1].m_currentState == EConnectionState.CONN_HOLD)
                    {
                        genericcco.m_Connections[0].m_callAction.Hold = true;
                        genericcco.m_Connections[0].m_callAction.Release = true;
                        genericcco.m_Connections[0].m_callAction.Transfer = true;
                    }
                    else
                    {
                        genericcco.m_Connections[0].m_callAction.Hold = true;
                        genericcco.m_Connections[0].m_callAction.Release = true;
                    }
                }
                else if (genericcco.m_Connections[0].m_currentState == EConnectionState.CONN_HOLD)
                {
                    // With the partner ringing, the held leg can only transfer; with the partner
                    // established, it can only be retrieved.
                    if (genericcco.m_Connections[1].m_currentState == EConnectionState.CONN_RINGING)
                    {
                        genericcco.m_Connections[0].m_callAction.Transfer = true;
                    }
                    else if (genericcco.m_Connections[1].m_currentState == EConnectionState.CONN_ESTABLISHED)
                    {
                        genericcco.m_Connections[0].m_callAction.UnHold = true;
                    }
                    else if (genericcco.m_Connections[1].m_currentState == EConnectionState.CONN_HOLD && genericcco.m_Connections[0].m_lastState == EConnectionState.CONN_ESTABLISHED)//[1] ESTABLISHED forced [0] HOLD (and forced UnHold activated)
                    {
                        //temporary force conference
                        genericcco.m_Connections[0].m_callAction.UnHold = true;
                    }
                }
                else if (genericcco.m_Connections[0].m_currentState == EConnectionState.CONN_NET_HOLD)
                {
                    genericcco.m_Connections[0].m_callAction.Release = true;
                }
                else if (genericcco.m_Connections[0].m_currentState == EConnectionState.CONN_DISCONNECTED)
                {
                }
                else//CONN_NULL
                {

                }
                // Applies the same rules to connection 1, with connection 0 as the partner, so
                // both legs get matching actions.
                if (genericcco.m_Connections[1].m_currentState == EConnectionState.CONN_INITIATING)
                {

                }
                else if (genericcco.m_Connections[1].m_currentState == EConnectionState.CONN_RINGING)
                {
                    if (genericcco.m_Connections[1].m_connectionDirection == EConnectionDirection.CONNECTION_DIRECTION_INBOUND)
                        genericcco.m_Connections[1].m_callAction.Answer = true;
                    else
                        genericcco.m_Connections[1].m_callAction.Release = true;
                }
                else if (genericcco.m_Connections[1].m_currentState == EConnectionState.CONN_ESTABLISHED)
                {
                    if (genericcco.m_Connections[0].m_currentState == EConnectionState.CONN_HOLD)
                    {
                        genericcco.m_Connections[1].m_callAction.Hold = true;
                        genericcco.m_Connections[1].m_callAction.Release = true;
                        genericcco.m_Connections[1].m_callAction.Transfer = true;
                    }
                    else
                    {
                        genericcco.m_Connections[1].m_callAction.Hold = true;
                        genericcco.m_Connections[1].m_callAction.Release = true;
                    }
                }
                else if (genericcco.m_Connections[1].m_currentState == EConnectionState.CONN_HOLD)
                {
                    if (genericcco.m_Connections[0].m_currentState == EConnectionState.CONN_ESTABLISHED)
                    {
                        genericcco.m_Connections[1].m_callAction.UnHold = true;
                    }
                    else if (genericcco.m_Connections[0].m_currentState == EConnectionState.CONN_HOLD && genericcco.m_Connections[1].m_lastState == EConnectionState.CONN_ESTABLISHED)
                    {
                        //temporary force conference
                        genericcco.m_Connections[1].m_callAction.UnHold = true;
                    }
                }
                else if (genericcco.m_Connections[1].m_currentState == EConnectionState.CONN_NET_HOLD)
                {
                    genericcco.m_Connections[1].m_callAction.Release = true;
                }
                else if (genericcco.m_Connections[1].m_currentState == EConnectionState.CONN_DISCONNECTED)
                {
                }
                else//CONN_NULL
                {

                }
                #endregion CCO_CONFERENCE
            }
            else if (genericcco.m_ccoType == ECCoType.CCO_RECORD)
            {
                #region CCO_RECORD
                // Record CCos are handled per connection, with no look at other connections or
                // other CCos.
                foreach (CGenericConnection connection in genericcco.m_Connections)
                {
                    if (connection.m_callAction == null)
                        connection.m_callAction = new CCallAction();
                    connection.m_callAction.reset();

                    if (connection.m_currentState == EConnectionState.CONN_INITIATING)
                    {

                    }
                    else if (connection.m_currentState == EConnectionState.CONN_ESTABLISHED)
                    {
                        // Hold is skipped for one PBX type, but Release is still offered below.
                        if (m_pbxType != EPbxType.Lucent_Spirit)
                        {
                            //put the call on hold only if the pbx is not a lucent
                            connection.m_callAction.Hold = true;
                        }

                        connection.m_callAction.Release = true;
                        // Recover is offered unless m_pbxType is one of the two types listed in
                        // the switch, which fall through to no extra flag.
                        switch (m_pbxType)
                        {
                            case EPbxType.Samsung_iOffice:
                            case EPbxType.Lucent_Spirit:
                                {
                                    //dont do anything. the pbx dont manage hold or reconnectefficiently
                                    break;
                                }
                            default:
                                {
                                    connection.m_callAction.Recover = true;
                                    break;
                                }
                        }
                    }
                    else if (connection.m_currentState == EConnectionState.CONN_HOLD)
                    {
                        connection.m_callAction.UnHold = true;
                    }
                    else if (connection.m_currentState == EConnectionState.CONN_DISCONNECTED)
                    {
                    }
                }
                #endregion CCO_RECORD
            }
        }

        /// <summary>
        /// New Method to compute action type for cco components
        /// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void updateCallActionMxOne(CGenericCCo[] genericccos, int i)
        {
            // Same rules as updateCallActionYlk with two additions: a NORMAL established call may
            // offer Transfer when its sibling CCo is stale, and a conference leg set to Transfer
            // also gets Conference. The record branch here never sets Recover.
            CGenericCCo genericcco = genericccos[i];

            if (genericcco.m_ccoType == ECCoType.CCO_NORMAL)
            {
                #region CCO_NORMAL

                if (genericcco.m_Connections[0].m_callAction == null)
                    genericcco.m_Connections[0].m_callAction = new CCallAction();
                genericcco.m_Connections[0].m_callAction.reset();
                if (genericcco.m_Connections[0].m_currentState == EConnectionState.CONN_INITIATING)
                {

                }
                else if (genericcco.m_Connections[0].m_currentState == EConnectionState.CONN_RINGING)
                {
                    if (genericcco.m_Connections[0].m_connectionDirection == EConnectionDirection.CONNECTION_DIRECTION_INBOUND)
                        genericcco.m_Connections[0].m_callAction.Answer = true;
                    else
                        genericcco.m_Connections[0].m_callAction.Release = true;
                }
                else if (genericcco.m_Connections[0].m_currentState == EConnectionState.CONN_ESTABLISHED)
                {
                    genericcco.m_Connections[0].m_callAction.Hold = true;
                    genericcco.m_Connections[0].m_callAction.Release = true;
                    ////transfer
                    if (genericccos.Length == 2)
                    {
                        if (i == 0 && genericccos[1].m_ccoState == ECCoState.CCO_STALE)
                        {
                            genericcco.m_Connections[0].m_callAction.Transfer = true;
                        }
                        else if (i == 1 && genericccos[0].m_ccoState == ECCoState.CCO_STALE)
                        {
                            genericcco.m_Connections[0].m_callAction.Transfer = true;
                        }
                    }
                }
                else if (genericcco.m_Connections[0].m_currentState == EConnectionState.CONN_HOLD)
                {
                    if (genericcco.m_ccoState == ECCoState.CCO_STALE)
                    {
                        genericcco.m_Connections[0].m_callAction.UnHold = true;
                    }
                    else
                    {
                        genericcco.m_Connections[0].m_callAction.Release = true;
                        genericcco.m_Connections[0].m_callAction.Hold = true;
                    }
                }
                else if (genericcco.m_Connections[0].m_currentState == EConnectionState.CONN_NET_HOLD)
                {
                    genericcco.m_Connections[0].m_callAction.Release = true;
                }
                else if (genericcco.m_Connections[0].m_currentState == EConnectionState.CONN_DISCONNECTED)
                {
                }
                #endregion CCO_NORMAL
            }
            else if (genericcco.m_ccoType == ECCoType.CCO_WATCH)
            {
                #region CCO_WATCH
                foreach (CGenericConnection connection in genericcco.m_Connections)
                {
                    if (connection.m_callAction == null)
                        connection.m_callAction = new CCallAction();
                    connection.m_callAction.reset();
                    //Do nothing for watch direction
                }
                #endregion CCO_WATCH
            }
            else if (genericcco.m_ccoType == ECCoType.CCO_CONFERENCE)
            {
                #region CCO_CONFERENCE
                if (genericcco.m_Connections[0].m_callAction == null)
                    genericcco.m_Connections[0].m_callAction = new CCallAction();
                if (genericcco.m_Connections[1].m_callAction == null)
                    genericcco.m_Connections[1].m_callAction = new CCallAction();
                genericcco.m_Connections[0].m_callAction.reset();
                genericcco.m_Connections[1].m_callAction.reset();

                if (genericcco.m_Connections[0].m_currentState == EConnectionState.CONN_INITIATING)
                {

                }
                else if (genericcco.m_Connections[0].m_currentState == EConnectionState.CONN_RINGING)
                {
                    if (genericcco.m_Connections[0].m_connectionDirection == EConnectionDirection.CONNECTION_DIRECTION_INBOUND)
                        genericcco.m_Connections[0].m_callAction.Answer = true;
                    else
                        genericcco.m_Connections[0].m_callAction.Release = true;
                }
                else if (genericcco.m_Connections[0].m_currentState == EConnectionState.CONN_ESTABLISHED)
                {
                    // Example: [0] ESTABLISHED and [1] HOLD gives [0] Hold, Release, Transfer and
                    // Conference, so the active leg may either transfer to or join the held one.
                    if (genericcco.m_Connections[1].m_currentState == EConnectionState.CONN_HOLD)
                    {
                        genericcco.m_Connections[0].m_callAction.Hold = true;
                        genericcco.m_Connections[0].m_callAction.Release = true;
                        genericcco.m_Connections[0].m_callAction.Transfer = true;
						genericcco.m_Connections[0].m_callAction.Conference = true;
                    }
                    else
                    {
                        genericcco.m_Connections[0].m_callAction.Hold = true;
                        genericcco.m_Connections[0].m_callAction.Release = true;
                    }
                }
                else if (genericcco.m_Connections[0].m_currentState == EConnectionState.CONN_HOLD)
                {
                    if (genericcco.m_Connections[1].m_currentState == EConnectionState.CONN_RINGING)
                    {
                        genericcco.m_Connections[0].m_callAction.Transfer = true;
                    }
                    else if (genericcco.m_Connections[1].m_currentState == EConnectionState.CONN_ESTABLISHED)
                    {
                        genericcco.m_Connections[0].m_callAction.UnHold = true;
                    }
                    else if (genericcco.m_Connections[1].m_currentState == EConnectionState.CONN_HOLD && genericcco.m_Connections[0].m_lastState == EConnectionState.CONN_ESTABLISHED)//[1] ESTABLISHED forced [0] HOLD (and forced UnHold activated)
                    {
                        //temporary force conference
                        genericcco.m_Connections[0].m_callAction.UnHold = true;
                    }
                }
                else if (genericcco.m_Connections[0].m_currentState == EConnectionState.CONN_NET_HOLD)
                {
                    genericcco.m_Connections[0].m_callAction.Release = true;
                }
                else if (genericcco.m_Connections[0].m_currentState == EConnectionState.CONN_DISCONNECTED)
                {
                }
                else//CONN_NULL
                {

                }
                if (genericcco.m_Connections[1].m_currentState == EConnectionState.CONN_INITIATING)
                {

                }
                else if (genericcco.m_Connections[1].m_currentState == EConnectionState.CONN_RINGING)
                {
                    if (genericcco.m_Connections[1].m_connectionDirection == EConnectionDirection.CONNECTION_DIRECTION_INBOUND)
                        genericcco.m_Connections[1].m_callAction.Answer = true;
                    else
                        genericcco.m_Connections[1].m_callAction.Release = true;
                }
                else if (genericcco.m_Connections[1].m_currentState == EConnectionState.CONN_ESTABLISHED)
                {
                    if (genericcco.m_Connections[0].m_currentState == EConnectionState.CONN_HOLD)
                    {
                        genericcco.m_Connections[1].m_callAction.Hold = true;
                        genericcco.m_Connections[1].m_callAction.Release = true;
                        genericcco.m_Connections[1].m_callAction.Transfer = true;
						genericcco.m_Connections[1].m_callAction.Conference = true;
                    }
                    else
                    {
                        genericcco.m_Connections[1].m_callAction.Hold = true;
                        genericcco.m_Connections[1].m_callAction.Release = true;
                    }
                }
                else if (genericcco.m_Connections[1].m_currentState == EConnectionState.CONN_HOLD)
                {
                    if (genericcco.m_Connections[0].m_currentState == EConnectionState.CONN_ESTABLISHED)
                    {
                        genericcco.m_Connections[1].m_callAction.UnHold = true;
                    }
                    else if (genericcco.m_Connections[0].m_currentState == EConnectionState.CONN_HOLD && genericcco.m_Connections[1].m_lastState == EConnectionState.CONN_ESTABLISHED)
                    {
                        //temporary force conference
                        genericcco.m_Connections[1].m_callAction.UnHold = true;
                    }
                }
                else if (genericcco.m_Connections[1].m_currentState == EConnectionState.CONN_NET_HOLD)
                {
                    genericcco.m_Connections[1].m_callAction.Release = true;
                }
                else if (genericcco.m_Connections[1].m_currentState == EConnectionState.CONN_DISCONNECTED)
                {
                }
                else//CONN_NULL
                {

                }
                #endregion CCO_CONFERENCE
            }
            else if (genericcco.m_ccoType == ECCoType.CCO_RECORD)
            {
                #region CCO_RECORD
                // Unlike updateCallActionYlk, recorded connections are never offered Recover here,
                // whatever the PBX type.
                foreach (CGenericConnection connection in genericcco.m_Connections)
                {
                    if (connection.m_callAction == null)
                        connection.m_callAction = new CCallAction();
                    connection.m_callAction.reset();

                    if (connection.m_currentState == EConnectionState.CONN_INITIATING)
                    {

                    }
                    else if (connection.m_currentState == EConnectionState.CONN_ESTABLISHED)
                    {
                        if (m_pbxType != EPbxType.Lucent_Spirit)
                        {
                            //put the call on hold only if the pbx is not a lucent
                            connection.m_callAction.Hold = true;
                        }

                        connection.m_callAction.Release = true;
                    }
                    else if (connection.m_currentState == EConnectionState.CONN_HOLD)
                    {
                        connection.m_callAction.UnHold = true;
                    }
                    else if (connection.m_currentState == EConnectionState.CONN_DISCONNECTED)
                    {
                    }
                }
                #endregion CCO_RECORD
            }
        }
        #endregion CALLACTIONS

        /// <summary>
        /// This and the following properties only read and write their backing fields, with no
        /// checks or side effects.
        /// </summary>
        public CGenericWebClientList m_WebClients
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return p_WebClients;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                p_WebClients = value;
            }
        }

        public EServerError m_LastError
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return p_LastError;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                p_LastError = value;
            }
        }

        public EDeviceAction m_currentAction
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return p_currentAction;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                p_currentAction = value;
            }
        }

        public string m_vmNumber
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return p_vmNumber;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                p_vmNumber = value;
            }
        }

        public int m_vmNumberOfMessage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return p_vmNumberOfMessage;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                p_vmNumberOfMessage = value;
            }
        }

        public int m_agentState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return p_agentState;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                p_agentState = value;
            }
        }

        public string m_agentGroup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return p_agentGroup;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                p_agentGroup = value;
            }
        }

        /// <summary>
        /// Read-only: the forward info object is created by the constructors and callers change its
        /// contents, not the reference.
        /// </summary>
        public CForwardInfo m_ForwardInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_forwardInfo;
            }
        }

        public string m_autoAnswerFrom
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return p_autoAnswerFrom;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                p_autoAnswerFrom = value;
            }
        }

        //Conference
        public string m_conferenceBridge
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return p_conferenceBridge;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                p_conferenceBridge = value;
            }
        }

        public int m_conferenceBridgeId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return p_conferenceBridgeId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                p_conferenceBridgeId = value;
            }
        }

        #region SipDevice, SipSet, UA

        public bool m_isSIPDeviceInitiated
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return p_isSIPDeviceInitiated;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                p_isSIPDeviceInitiated = value;
            }
        }

        #endregion SipDevice, SipSet, UA

        public bool m_VMTWSFIRST
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return p_VMTWSFIRST;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                p_VMTWSFIRST = value;
            }
        }
        
        #region Constructors

        /// <summary>
        /// Serialisation constructor; it does not assign m_WebClients, m_Intercoms, domain or
        /// application links, and it reads no parameters, so those stay unset until something else
        /// fills them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CGenericDevice()
        {
            // Required by the serialisation
            m_DeviceType = EServiceDeviceType.SIPTWSTERMINAL;
            m_Delivered = new ArrayList();
            m_Held = new ArrayList();
            m_UserName = "Unknown";
            m_LastError = EServerError.No_Error;
            m_cpNumber = null;
            m_needToReconnect = false;
            m_forwardInfo = new CForwardInfo();
            OnDeviceEvent = null;
            m_lastActionDate = DateTime.Now;
            m_lastDeviceAction = EDeviceAction.NONE;
            m_fakeSingleStepTrans = false;
            m_vmNumberOfMessage = 0;
            isNameServiceAsync = true;
        }
    
        /// <summary>
        /// Builds a device from a number and its domain. Domain GUID and application are stored
        /// before getMyProperties and getMyProvider run, and the parameter lookups at the end come
        /// after those calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CGenericDevice(string szDevice, CDomain domain, EServiceDeviceType deviceType, ref CGenericApplication genericApplication)
        {
            //Set Properties
            Prironor.Trace.ClTrace.WriteLine("CGenericDevice.CGenericDevice - Bon Matin Person !!!!!!!!!!!!!!! {0} {1}", szDevice, domain.Name);
            m_Device = szDevice;

            m_DeviceType = deviceType;

            m_WebClients = new CGenericWebClientList();
            m_Delivered = new ArrayList();
            m_Held = new ArrayList();

            m_Intercoms = new Hashtable();

            //LastError
            m_LastError = EServerError.No_Error;

            //CP
            m_cpNumber = null;

            m_needToReconnect = false;

            m_forwardInfo = new CForwardInfo();


            OnDeviceEvent = null;

            m_lastActionDate = DateTime.Now;
            m_lastDeviceAction = EDeviceAction.NONE;

            isNameServiceAsync = true;

            // Taken from the domain argument; the parameter lookups at the end of the constructor
            // are keyed by this GUID.
            m_domainGuid = domain.Guid;

            m_genericApplication = genericApplication;

            m_autoAnswserPickupCall = false;
            m_autoClearedOnDisconnect = false;

            m_vmNumberOfMessage=0;

            // These calls run after the defaults above are in place.
            getMyProperties();
            getMyProvider();
            

            // Sets the same value already assigned from deviceType, so the stored type still
            // always equals the argument.
            if (deviceType == EServiceDeviceType.SIPTWSTERMINAL)
            {
                m_DeviceType = EServiceDeviceType.SIPTWSTERMINAL;//overwrite it with SipCTI
            }

            // The watchdog flag is read per user (m_UserGuid), after getMyProperties, defaulting
            // to false; auto-answer delay defaults to 100, and the queue-pickup and bypass
            // settings are read per domain with defaults false and empty.
            m_WatchDogCall = SelleNia.CContext.Controllers.Parameters.GetValue<bool>(TWS_Constants.ConstantParameters.CFGDEV_OEMWATCHDOG_CALL, false, this.m_UserGuid, string.Empty);
            m_waitBeforeAutoAnswer = SelleNia.CContext.Controllers.Parameters.GetValue<int>(TWS_Constants.ConstantParameters.CFGDEV_WAIT_BEFORE_AUTOANSWER, 100, this.m_domainGuid, string.Empty);

            m_diverCallQueueAsPickup = SelleNia.CContext.Controllers.Parameters.GetValue<bool>(TWS_Constants.ConstantParameters.CFGDEV_DIVERT_QUEUECALL_AS_PICKUP, false, this.m_domainGuid, string.Empty);
            m_BypassForwardCodeForQueues = SelleNia.CContext.Controllers.Parameters.GetValue<string>(TWS_Constants.ConstantParameters.CFGDEV_BYPASS_FWD, string.Empty, this.m_domainGuid, string.Empty);
        }

        /// <summary>
        /// Builds a device from a contact and a device record. The device type is fixed to SIPUA,
        /// the domain GUID comes from the device record, and the domain argument is only used in
        /// the trace line.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CGenericDevice(CContact user, CDevice device, CDomain domain, ref CGenericApplication genericApplication)
        {
            //Set Properties
            Prironor.Trace.ClTrace.WriteLine("CGenericDevice.CGenericDevice - Bon Matin Person !!!!!!!!!!!!!!! {0} {1}", device.Number, domain.Name);
            m_Device = device.Number;

            m_DeviceType = EServiceDeviceType.SIPUA;//overwrite it with SipCTI

            m_WebClients = new CGenericWebClientList();
            m_Delivered = new ArrayList();
            m_Held = new ArrayList();

            m_Intercoms = new Hashtable();

            //LastError
            m_LastError = EServerError.No_Error;

            //CP
            m_cpNumber = null;

            m_needToReconnect = false;

            m_forwardInfo = new CForwardInfo();


            OnDeviceEvent = null;

            m_lastActionDate = DateTime.Now;
            m_lastDeviceAction = EDeviceAction.NONE;

            isNameServiceAsync = true;

            // Uses the device record's domain GUID, not domain.Guid, for the parameter lookups
            // below.
            m_domainGuid = device.DomainGuid;

            m_genericApplication = genericApplication;

            m_autoAnswserPickupCall = false;
            m_autoClearedOnDisconnect = false;

            m_vmNumberOfMessage = 0;

            // This overload receives the contact and device so it can read properties from them
            // directly.
            getMyProperties(user, device);
            getMyProvider();

            m_WatchDogCall = SelleNia.CContext.Controllers.Parameters.GetValue<bool>(TWS_Constants.ConstantParameters.CFGDEV_OEMWATCHDOG_CALL, false, this.m_UserGuid, string.Empty);

            m_waitBeforeAutoAnswer = SelleNia.CContext.Controllers.Parameters.GetValue<int>(TWS_Constants.ConstantParameters.CFGDEV_WAIT_BEFORE_AUTOANSWER, 100, this.m_domainGuid, string.Empty);

            m_diverCallQueueAsPickup = SelleNia.CContext.Controllers.Parameters.GetValue<bool>(TWS_Constants.ConstantParameters.CFGDEV_DIVERT_QUEUECALL_AS_PICKUP, false, this.m_domainGuid, string.Empty);
            m_BypassForwardCodeForQueues = SelleNia.CContext.Controllers.Parameters.GetValue<string>(TWS_Constants.ConstantParameters.CFGDEV_BYPASS_FWD, string.Empty, this.m_domainGuid, string.Empty);
        }

        #endregion Constructors

        /// <summary>
        /// Sets the caller, stats and name-service flags from the applications the device's user
        /// may use. It needs m_UserGuid and m_genericApplication to be set first, which the
        /// constructors do.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void getMyApplications()
        {
            // Starts from the global name-service setting, default false; a matched application
            // below can only turn it on.
            isNameServiceEnable = SelleNia.CContext.Controllers.Parameters.GetValue<bool>(ConstantParameters.CFGCTI_ISNAMESERVICEENABLE, false, null, null);

            // Caller and stats are cleared on every call, so they reflect only the current
            // authorizations.
            isCallerEnable = false;
            isStatsEnable = false;

            // With no user GUID, only the global name-service flag is applied and
            // isNameServiceAsync keeps its earlier value.
            if (!string.IsNullOrEmpty(m_UserGuid))
            {
                string[] authorizedApplicationsGuid = SelleNia.CContext.Controllers.Authorizations.GetAuthorizedSomethingsGuidsByUser(m_UserGuid, EGuidType.Application);

                // If the monitor is not a CGenericMonitor, the cast yields null and no application
                // flags are raised.
                CGenericMonitor genericMonitor =
                    m_genericApplication.m_genericMonitor as CGenericMonitor;
                
                if (genericMonitor != null)
                {
                    foreach (CApplication application in genericMonitor.m_applicationsList)
                    {
                        foreach (string guidItem in authorizedApplicationsGuid)
                        {
                            // Flags are only ever set to true here, so one matching application
                            // enables its feature however many others are listed. Example: an
                            // authorized "TF" application sets isStatsEnable and
                            // isNameServiceEnable while isCallerEnable stays false.
                            if (application.Guid == guidItem)
                            {
                                if (application.ShortName == "TWS")
                                {
                                    isCallerEnable = true;
                                    isNameServiceEnable = true;
                                }
                                else if (application.ShortName == "MCA" || application.ShortName == "TF")
                                {
                                    isStatsEnable = true;
                                    isNameServiceEnable = true;
                                }

                            }
                        }
                    }
                }

                // Load the nameservice asynchrome, if it takes 15s to retrieve the name service for some reason
                // the Dev BA wont move and the SIP terminal will not work until the nameservice answer
                isNameServiceAsync = SelleNia.CContext.Controllers.Parameters.GetValue<bool>(ConstantParameters.CFGCTI_ISNAMESERVICEASYNC, true, null, null); 
            }
        }
    }
}
