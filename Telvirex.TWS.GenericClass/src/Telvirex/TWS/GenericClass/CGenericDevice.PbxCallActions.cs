/*
 * Works out which call actions each connection of one CCo may offer next, by running reset on each
 * connection's CCallAction and then setting flags such as Answer, Release, Hold, UnHold, Recover,
 * Swaphold, Transfer or Conference from the connection states. Four variants share one layout: a
 * CALL branch that reads only connection 0, a CONFERENCE branch that resets every connection and
 * sets nothing, a TRANSFER branch that sets connections 0 and 1 each from its own state and the
 * other's, and an INTERCEPT branch that loops over all connections. The variants differ in which
 * flags a given state combination yields, and some also test the device-wide m_pbxType. Only the
 * CALL branch passes the whole CCo array and index to allowTransferForDelivered and
 * allowTransferForEstablished; the other branches read only the CCo passed in and m_pbxType. Only
 * the OSV variant catches exceptions; the others let them reach the caller.
 */
using System;
using TWS_Constants;
using TWS_Sockets;
using SelleNia;
using TWS_Interfaces;

namespace Telvirex.TWS.GenericClass
{
    public partial class CGenericDevice : IGenericDevice
    {
        /// <summary>
        /// NoInlining stops the JIT from folding this method into its caller, so it keeps its own
        /// frame in stack traces. Nothing is returned: the result lives in the CCallAction objects
        /// on genericcco's connections. genericccos and i are read only by the two allowTransfer
        /// checks in the CALL branch. The TRANSFER branch indexes connections 0 and 1, so it needs
        /// at least two connections; fewer, or a null connection, raises an exception that this
        /// variant does not catch.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void updateCallActionCSTASNom(CGenericCCo genericcco, CGenericCCo[] genericccos, int i)
        {
            // A CALL CCo is judged from connection 0 alone; any further connections are neither
            // reset nor given flags here.
            if (genericcco.m_ccoType == ECCoType.CCO_TYPE_CALL)
            {
                // The action object is created on first use, so the reset and the flag writes
                // below never dereference null; an existing object is reused rather than replaced.
                if (genericcco.m_Connections[0].m_callAction == null)
                    genericcco.m_Connections[0].m_callAction = new CCallAction();
                // Calling reset before the switch means the flags start from reset's values on
                // every call, not from the previous state's result. A state with no case here,
                // such as INITIATED, keeps only what reset leaves.
                genericcco.m_Connections[0].m_callAction.reset();
                switch (genericcco.m_Connections[0].m_currentState)
                {
                    // NULL gets no flags beyond what reset leaves.
                    case EConnectionState.CONNECTION_STATE_NULL:
                        break;

                    // Direction picks the action: an inbound ringing call may be answered, while
                    // an outbound one the device is ringing out on may only be released and
                    // perhaps transferred.
                    case EConnectionState.CONNECTION_STATE_DELIVERED:
                        if (genericcco.m_Connections[0].m_connectionDirection == EConnectionDirection.CONNECTION_DIRECTION_INBOUND)
                        {
                            genericcco.m_Connections[0].m_callAction.Answer = true;
                        }
                        else
                        {
                            genericcco.m_Connections[0].m_callAction.Release = true;
                            // The transfer check receives the whole CCo array and i, not just this
                            // connection, so its answer can differ between two CCos that are in
                            // the same state.
                            if (allowTransferForDelivered(genericccos, i))
                            {
                                genericcco.m_Connections[0].m_callAction.Transfer = true;
                            }
                        }
                        break;

                    // Hold and Release are offered on every established call; Transfer and
                    // Conference are set as a pair and only when allowTransferForEstablished
                    // returns true, so neither appears without the other.
                    case EConnectionState.CONNECTION_STATE_ESTABLISHED:
                        genericcco.m_Connections[0].m_callAction.Hold = true;
                        genericcco.m_Connections[0].m_callAction.Release = true;
                        if (allowTransferForEstablished(genericccos, i))
                        {
                            genericcco.m_Connections[0].m_callAction.Transfer = true;
                            genericcco.m_Connections[0].m_callAction.Conference = true;
                        }
                        break;

                    // The CCo-level state decides here: INPROGRESS gives UnHold alone, while any
                    // other m_ccoState gives Release and Hold, and no UnHold.
                    case EConnectionState.CONNECTION_STATE_HOLD:
                        if (genericcco.m_ccoState == ECCoState.CCO_STATE_INPROGRESS)
                            genericcco.m_Connections[0].m_callAction.UnHold = true;
                        else
                        {
                            genericcco.m_Connections[0].m_callAction.Release = true;
                            genericcco.m_Connections[0].m_callAction.Hold = true;
                        }
                        break;

                    // A queued call can only be released.
                    case EConnectionState.CONNECTION_STATE_QUEUED:
                        genericcco.m_Connections[0].m_callAction.Release = true;
                        break;
                }
            }
            else if (genericcco.m_ccoType == ECCoType.CCO_TYPE_CONFERENCE)
            {
                // A CONFERENCE CCo offers nothing: each connection, whatever their number, gets an
                // action object and a reset and no flag is set afterwards.
                foreach (CGenericConnection Co in genericcco.m_Connections)
                {
                    if (Co.m_callAction == null)
                        Co.m_callAction = new CCallAction();
                    Co.m_callAction.reset();
                }
            }
            else if (genericcco.m_ccoType == ECCoType.CCO_TYPE_TRANSFER)
            {
                // Both action objects are prepared before either switch, because the first switch
                // writes only connection 0's flags and the second only connection 1's, while each
                // reads the other connection's current state.
                if (genericcco.m_Connections[0].m_callAction == null)
                    genericcco.m_Connections[0].m_callAction = new CCallAction();
                if (genericcco.m_Connections[1].m_callAction == null)
                    genericcco.m_Connections[1].m_callAction = new CCallAction();
                genericcco.m_Connections[0].m_callAction.reset();
                genericcco.m_Connections[1].m_callAction.reset();
                // Connection 0 has no case for NULL or INITIATED, so in those states it keeps only
                // what reset leaves.
                switch (genericcco.m_Connections[0].m_currentState)
                {
                    // Unlike the CALL branch, a delivered leg of a transfer gets no transfer
                    // check: inbound may Answer, outbound may only Release.
                    case EConnectionState.CONNECTION_STATE_DELIVERED:
                        if (genericcco.m_Connections[0].m_connectionDirection == EConnectionDirection.CONNECTION_DIRECTION_INBOUND)
                        {
                            genericcco.m_Connections[0].m_callAction.Answer = true;
                        }
                        else
                        {
                            genericcco.m_Connections[0].m_callAction.Release = true;
                        }
                        break;

                    // An established leg offers Transfer and Conference only while the other leg
                    // is held; otherwise it gets just Hold and Release.
                    case EConnectionState.CONNECTION_STATE_ESTABLISHED:
                        if (genericcco.m_Connections[1].m_currentState == EConnectionState.CONNECTION_STATE_HOLD)
                        {
                            // Example: with m_pbxType INTIPS, connection 0 ESTABLISHED and
                            // connection 1 HOLD, connection 0 gets Release, Transfer and
                            // Conference but not Hold, and the second switch gives connection 1
                            // UnHold. With any type other than FAKE or INTIPS, Hold is added to
                            // connection 0.
                            if ((m_pbxType != EPbxType.EPBX_TYPE_FAKE) && (m_pbxType != EPbxType.EPBX_TYPE_INTIPS))
                                genericcco.m_Connections[0].m_callAction.Hold = true;
                            genericcco.m_Connections[0].m_callAction.Release = true;
                            genericcco.m_Connections[0].m_callAction.Transfer = true;
                            genericcco.m_Connections[0].m_callAction.Conference = true;
                        }
                        else
                        {
                            // With the other leg not held, such as both legs established, neither
                            // gets Transfer or Conference.
                            genericcco.m_Connections[0].m_callAction.Hold = true;
                            genericcco.m_Connections[0].m_callAction.Release = true
                                ;
                        }
                        break;

                    // A held connection 0 is judged by connection 1's state; a state of connection
                    // 1 not tested here, such as QUEUED or NULL, leaves connection 0 with no
                    // flags.
                    case EConnectionState.CONNECTION_STATE_HOLD:
                        // While connection 1 still rings, connection 0 may Recover. Transfer is
                        // added only if connection 1's first user slot holds an object, which also
                        // requires m_Users to have at least one entry.
                        if (genericcco.m_Connections[1].m_currentState == EConnectionState.CONNECTION_STATE_DELIVERED)
                        {
                            genericcco.m_Connections[0].m_callAction.Recover = true;
                            if (genericcco.m_Connections[1].m_Users[0] != null)
                                genericcco.m_Connections[0].m_callAction.Transfer = true;
                        }
                        else if (genericcco.m_Connections[1].m_currentState == EConnectionState.CONNECTION_STATE_ESTABLISHED)
                        {
                            // With the other leg established, the held leg is offered UnHold
                            // alone.
                            genericcco.m_Connections[0].m_callAction.UnHold = true;
                        }
                        else if (genericcco.m_Connections[1].m_currentState == EConnectionState.CONNECTION_STATE_HOLD)
                        {
                            // When both legs are held, only the leg whose m_lastState was
                            // ESTABLISHED is offered UnHold. Example: connection 0 went
                            // ESTABLISHED to HOLD and connection 1 went DELIVERED to HOLD, so only
                            // connection 0 gets UnHold and connection 1 gets nothing.
                            if (genericcco.m_Connections[0].m_lastState == EConnectionState.CONNECTION_STATE_ESTABLISHED)
                                genericcco.m_Connections[0].m_callAction.UnHold = true;
                        }
                        break;

                    // A queued leg can only be released.
                    case EConnectionState.CONNECTION_STATE_QUEUED:
                        genericcco.m_Connections[0].m_callAction.Release = true;
                        break;
                }
                // Connection 1 is set the same way, with connection 0's current state as its
                // partner. Its HOLD case has no DELIVERED sub-case, so connection 1 held while
                // connection 0 rings gets no flags.
                switch (genericcco.m_Connections[1].m_currentState)
                {
                    case EConnectionState.CONNECTION_STATE_NULL:
                        break;

                    case EConnectionState.CONNECTION_STATE_DELIVERED:
                        if (genericcco.m_Connections[1].m_connectionDirection == EConnectionDirection.CONNECTION_DIRECTION_INBOUND)
                        {
                            genericcco.m_Connections[1].m_callAction.Answer = true;
                        }
                        else
                        {
                            genericcco.m_Connections[1].m_callAction.Release = true;
                        }
                        break;

                    case EConnectionState.CONNECTION_STATE_ESTABLISHED:
                        if (genericcco.m_Connections[0].m_currentState == EConnectionState.CONNECTION_STATE_HOLD)
                        {
                            // The same FAKE and INTIPS exclusion applies to connection 1, so on
                            // those types an established leg facing a held one is never offered
                            // Hold.
                            if ((m_pbxType != EPbxType.EPBX_TYPE_FAKE) && (m_pbxType != EPbxType.EPBX_TYPE_INTIPS))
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
                        break;

                    // Mirrors connection 0's rule: UnHold if the partner is established, or if
                    // both are held and this leg's m_lastState was ESTABLISHED; other partner
                    // states give nothing.
                    case EConnectionState.CONNECTION_STATE_HOLD:
                        if (genericcco.m_Connections[0].m_currentState == EConnectionState.CONNECTION_STATE_ESTABLISHED)
                        {
                            genericcco.m_Connections[1].m_callAction.UnHold = true;
                        }
                        else if (genericcco.m_Connections[0].m_currentState == EConnectionState.CONNECTION_STATE_HOLD)
                        {
                            if (genericcco.m_Connections[1].m_lastState == EConnectionState.CONNECTION_STATE_ESTABLISHED)
                                genericcco.m_Connections[1].m_callAction.UnHold = true;
                        }
                        break;

                    case EConnectionState.CONNECTION_STATE_QUEUED:
                        genericcco.m_Connections[1].m_callAction.Release = true;
                        break;
                }
            }
            else if (genericcco.m_ccoType == ECCoType.CCO_TYPE_INTERCEPT)
            {
                // The first loop makes sure every connection has a reset action object; the second
                // then sets each connection's flags from its own state alone, without looking at
                // the other connections.
                foreach (CGenericConnection Co in genericcco.m_Connections)
                {
                    if (Co.m_callAction == null)
                        Co.m_callAction = new CCallAction();
                    Co.m_callAction.reset();
                }
                foreach (CGenericConnection Co in genericcco.m_Connections)
                {
                    switch (Co.m_currentState)
                    {
                        // An established intercept leg always gets Release. Hold is added unless
                        // the type is FAKE, and Recover unless it is IPOHD or FAKE. Example: IPOHD
                        // gives Hold and Release, while FAKE gives Release only.
                        case EConnectionState.CONNECTION_STATE_ESTABLISHED:
                            if (m_pbxType != EPbxType.EPBX_TYPE_FAKE)
                            {
                                Co.m_callAction.Hold = true;
                            }
                            Co.m_callAction.Release = true;
                            if (m_pbxType != EPbxType.EPBX_TYPE_IPOHD && m_pbxType != EPbxType.EPBX_TYPE_FAKE)
                            {
                                Co.m_callAction.Recover = true;
                            }
                            break;

                        // A held intercept leg may only be taken off hold; every other state keeps
                        // what reset leaves.
                        case EConnectionState.CONNECTION_STATE_HOLD:
                            Co.m_callAction.UnHold = true;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Same layout and CALL and CONFERENCE rules as the Nom variant, and it never reads
        /// m_pbxType. TRANSFER offers Recover and Swaphold where the Nom variant uses Hold and
        /// UnHold, and INTERCEPT gives only Release or UnHold. An exception is not caught here and
        /// reaches the caller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void updateCallActionCSTASA400(CGenericCCo genericcco, CGenericCCo[] genericccos, int i)
        {
            // Single-call rules match the Nom variant case for case, including both allowTransfer
            // checks.
            if (genericcco.m_ccoType == ECCoType.CCO_TYPE_CALL)
            {
                if (genericcco.m_Connections[0].m_callAction == null)
                    genericcco.m_Connections[0].m_callAction = new CCallAction();
                genericcco.m_Connections[0].m_callAction.reset();
                switch (genericcco.m_Connections[0].m_currentState)
                {
                    case EConnectionState.CONNECTION_STATE_NULL:
                        break;

                    case EConnectionState.CONNECTION_STATE_DELIVERED:
                        if (genericcco.m_Connections[0].m_connectionDirection == EConnectionDirection.CONNECTION_DIRECTION_INBOUND)
                        {
                            genericcco.m_Connections[0].m_callAction.Answer = true;
                        }
                        else
                        {
                            genericcco.m_Connections[0].m_callAction.Release = true;
                            // Same transfer gate as the Nom variant: outbound ringing gets Release
                            // always and Transfer only when allowTransferForDelivered agrees.
                            if (allowTransferForDelivered(genericccos, i))
                            {
                                genericcco.m_Connections[0].m_callAction.Transfer = true;
                            }
                        }
                        break;

                    case EConnectionState.CONNECTION_STATE_ESTABLISHED:
                        genericcco.m_Connections[0].m_callAction.Hold = true;
                        genericcco.m_Connections[0].m_callAction.Release = true;
                        // Transfer and Conference again come as a pair behind
                        // allowTransferForEstablished.
                        if (allowTransferForEstablished(genericccos, i))
                        {
                            genericcco.m_Connections[0].m_callAction.Transfer = true;
                            genericcco.m_Connections[0].m_callAction.Conference = true;
                        }
                        break;

                    case EConnectionState.CONNECTION_STATE_HOLD:
                        // Held calls follow the same INPROGRESS split as the Nom variant.
                        if (genericcco.m_ccoState == ECCoState.CCO_STATE_INPROGRESS)
                            genericcco.m_Connections[0].m_callAction.UnHold = true;
                        else
                        {
                            genericcco.m_Connections[0].m_callAction.Release = true;
                            genericcco.m_Connections[0].m_callAction.Hold = true;
                        }
                        break;

                    case EConnectionState.CONNECTION_STATE_QUEUED:
                        genericcco.m_Connections[0].m_callAction.Release = true;
                        break;
                }
            }
            else if (genericcco.m_ccoType == ECCoType.CCO_TYPE_CONFERENCE)
            {
                foreach (CGenericConnection Co in genericcco.m_Connections)
                {
                    if (Co.m_callAction == null)
                        Co.m_callAction = new CCallAction();
                    Co.m_callAction.reset();
                }
            }
            else if (genericcco.m_ccoType == ECCoType.CCO_TYPE_TRANSFER)
            {
                // Both transfer legs get a reset action object before either switch, as each
                // switch reads the other leg's state.
                if (genericcco.m_Connections[0].m_callAction == null)
                    genericcco.m_Connections[0].m_callAction = new CCallAction();
                if (genericcco.m_Connections[1].m_callAction == null)
                    genericcco.m_Connections[1].m_callAction = new CCallAction();
                genericcco.m_Connections[0].m_callAction.reset();
                genericcco.m_Connections[1].m_callAction.reset();
                switch (genericcco.m_Connections[0].m_currentState)
                {
                    case EConnectionState.CONNECTION_STATE_DELIVERED:
                        if (genericcco.m_Connections[0].m_connectionDirection == EConnectionDirection.CONNECTION_DIRECTION_INBOUND)
                        {
                            genericcco.m_Connections[0].m_callAction.Answer = true;
                        }
                        else
                        {
                            genericcco.m_Connections[0].m_callAction.Release = true;
                        }
                        break;

                    case EConnectionState.CONNECTION_STATE_ESTABLISHED:
                        // Established with the partner held gives Recover, Release, Transfer and
                        // Conference, with no Hold. With the partner not held, it gives Hold and
                        // Release.
                        if (genericcco.m_Connections[1].m_currentState == EConnectionState.CONNECTION_STATE_HOLD)
                        {
                            genericcco.m_Connections[0].m_callAction.Recover = true;
                            genericcco.m_Connections[0].m_callAction.Release = true;
                            genericcco.m_Connections[0].m_callAction.Transfer = true;
                            genericcco.m_Connections[0].m_callAction.Conference = true;
                        }
                        else
                        {
                            genericcco.m_Connections[0].m_callAction.Hold = true;
                            genericcco.m_Connections[0].m_callAction.Release = true
                                ;
                        }
                        break;

                    case EConnectionState.CONNECTION_STATE_HOLD:
                        // A held connection 0 gets Swaphold only when connection 1 is established;
                        // if connection 1 rings or is also held, no flag is set, with no
                        // m_lastState or m_Users test as in the Nom variant.
                        if (genericcco.m_Connections[1].m_currentState == EConnectionState.CONNECTION_STATE_ESTABLISHED)
                        {
                            genericcco.m_Connections[0].m_callAction.Swaphold = true;
                        }
                        break;

                    case EConnectionState.CONNECTION_STATE_QUEUED:
                        genericcco.m_Connections[0].m_callAction.Release = true;
                        break;
                }
                // Connection 1 is not a full mirror of connection 0: the side that receives
                // Recover differs. Example: both legs established gives connection 0 Hold and
                // Release but connection 1 Recover and Release.
                switch (genericcco.m_Connections[1].m_currentState)
                {
                    case EConnectionState.CONNECTION_STATE_NULL:
                        break;

                    case EConnectionState.CONNECTION_STATE_DELIVERED:
                        if (genericcco.m_Connections[1].m_connectionDirection == EConnectionDirection.CONNECTION_DIRECTION_INBOUND)
                        {
                            genericcco.m_Connections[1].m_callAction.Answer = true;
                        }
                        else
                        {
                            genericcco.m_Connections[1].m_callAction.Release = true;
                        }
                        break;

                    case EConnectionState.CONNECTION_STATE_ESTABLISHED:
                        // Connection 1 established with connection 0 held gives Release, Transfer
                        // and Conference, and no Recover. Example: connection 0 HOLD and
                        // connection 1 ESTABLISHED gives connection 0 Swaphold and connection 1
                        // those three flags.
                        if (genericcco.m_Connections[0].m_currentState == EConnectionState.CONNECTION_STATE_HOLD)
                        {
                            genericcco.m_Connections[1].m_callAction.Release = true;
                            genericcco.m_Connections[1].m_callAction.Transfer = true;
                            genericcco.m_Connections[1].m_callAction.Conference = true;
                        }
                        else
                        {
                            genericcco.m_Connections[1].m_callAction.Recover = true;
                            genericcco.m_Connections[1].m_callAction.Release = true;
                        }
                        break;

                    case EConnectionState.CONNECTION_STATE_HOLD:
                        // Mirror of connection 0's rule: Swaphold only while connection 0 is
                        // established.
                        if (genericcco.m_Connections[0].m_currentState == EConnectionState.CONNECTION_STATE_ESTABLISHED)
                        {
                            genericcco.m_Connections[1].m_callAction.Swaphold = true;
                        }
                        break;

                    case EConnectionState.CONNECTION_STATE_QUEUED:
                        genericcco.m_Connections[1].m_callAction.Release = true;
                        break;
                }
            }
            else if (genericcco.m_ccoType == ECCoType.CCO_TYPE_INTERCEPT)
            {
                // Intercept legs are reset first so that every connection has an action object
                // before the flag loop runs.
                foreach (CGenericConnection Co in genericcco.m_Connections)
                {
                    if (Co.m_callAction == null)
                        Co.m_callAction = new CCallAction();
                    Co.m_callAction.reset();
                }
                foreach (CGenericConnection Co in genericcco.m_Connections)
                {
                    // Without a m_pbxType test, an established leg gets Release only and a held
                    // leg UnHold only; any other state keeps what reset leaves.
                    switch (Co.m_currentState)
                    {
                        case EConnectionState.CONNECTION_STATE_ESTABLISHED:
                            Co.m_callAction.Release = true;
                            break;

                        case EConnectionState.CONNECTION_STATE_HOLD:
                            Co.m_callAction.UnHold = true;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Matches the Nom variant in the CALL, CONFERENCE and TRANSFER branches, including the
        /// FAKE and INTIPS test on Hold for an established transfer leg. Its INTERCEPT branch is
        /// the reduced one from the A400 variant. Exceptions are not caught.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void updateCallActionCSTASA800(CGenericCCo genericcco, CGenericCCo[] genericccos, int i)
        {
            // Single-call rules are the same as in the other two uncaught variants: direction
            // decides on DELIVERED, and the allowTransfer checks gate Transfer and Conference.
            if (genericcco.m_ccoType == ECCoType.CCO_TYPE_CALL)
            {
                if (genericcco.m_Connections[0].m_callAction == null)
                    genericcco.m_Connections[0].m_callAction = new CCallAction();
                genericcco.m_Connections[0].m_callAction.reset();
                switch (genericcco.m_Connections[0].m_currentState)
                {
                    case EConnectionState.CONNECTION_STATE_NULL:
                        break;

                    case EConnectionState.CONNECTION_STATE_DELIVERED:
                        if (genericcco.m_Connections[0].m_connectionDirection == EConnectionDirection.CONNECTION_DIRECTION_INBOUND)
                        {
                            genericcco.m_Connections[0].m_callAction.Answer = true;
                        }
                        else
                        {
                            genericcco.m_Connections[0].m_callAction.Release = true;
                            if (allowTransferForDelivered(genericccos, i))
                            {
                                genericcco.m_Connections[0].m_callAction.Transfer = true;
                            }
                        }
                        break;

                    case EConnectionState.CONNECTION_STATE_ESTABLISHED:
                        genericcco.m_Connections[0].m_callAction.Hold = true;
                        genericcco.m_Connections[0].m_callAction.Release = true;
                        if (allowTransferForEstablished(genericccos, i))
                        {
                            genericcco.m_Connections[0].m_callAction.Transfer = true;
                            genericcco.m_Connections[0].m_callAction.Conference = true;
                        }
                        break;

                    case EConnectionState.CONNECTION_STATE_HOLD:
                        // INPROGRESS again decides between UnHold alone and the Release plus Hold
                        // pair.
                        if (genericcco.m_ccoState == ECCoState.CCO_STATE_INPROGRESS)
                            genericcco.m_Connections[0].m_callAction.UnHold = true;
                        else
                        {
                            genericcco.m_Connections[0].m_callAction.Release = true;
                            genericcco.m_Connections[0].m_callAction.Hold = true;
                        }
                        break;

                    case EConnectionState.CONNECTION_STATE_QUEUED:
                        genericcco.m_Connections[0].m_callAction.Release = true;
                        break;
                }
            }
            else if (genericcco.m_ccoType == ECCoType.CCO_TYPE_CONFERENCE)
            {
                foreach (CGenericConnection Co in genericcco.m_Connections)
                {
                    if (Co.m_callAction == null)
                        Co.m_callAction = new CCallAction();
                    Co.m_callAction.reset();
                }
            }
            else if (genericcco.m_ccoType == ECCoType.CCO_TYPE_TRANSFER)
            {
                // Both legs get their action objects reset before either switch reads the other
                // leg's state.
                if (genericcco.m_Connections[0].m_callAction == null)
                    genericcco.m_Connections[0].m_callAction = new CCallAction();
                if (genericcco.m_Connections[1].m_callAction == null)
                    genericcco.m_Connections[1].m_callAction = new CCallAction();
                genericcco.m_Connections[0].m_callAction.reset();
                genericcco.m_Connections[1].m_callAction.reset();
                switch (genericcco.m_Connections[0].m_currentState)
                {
                    case EConnectionState.CONNECTION_STATE_DELIVERED:
                        if (genericcco.m_Connections[0].m_connectionDirection == EConnectionDirection.CONNECTION_DIRECTION_INBOUND)
                        {
                            genericcco.m_Connections[0].m_callAction.Answer = true;
                        }
                        else
                        {
                            genericcco.m_Connections[0].m_callAction.Release = true;
                        }
                        break;

                    case EConnectionState.CONNECTION_STATE_ESTABLISHED:
                        if (genericcco.m_Connections[1].m_currentState == EConnectionState.CONNECTION_STATE_HOLD)
                        {
                            // Example: with m_pbxType FAKE, connection 0 ESTABLISHED and
                            // connection 1 HOLD, connection 0 gets Release, Transfer and
                            // Conference without Hold.
                            if ((m_pbxType != EPbxType.EPBX_TYPE_FAKE) && (m_pbxType != EPbxType.EPBX_TYPE_INTIPS))
                                genericcco.m_Connections[0].m_callAction.Hold = true;
                            genericcco.m_Connections[0].m_callAction.Release = true;
                            genericcco.m_Connections[0].m_callAction.Transfer = true;
                            genericcco.m_Connections[0].m_callAction.Conference = true;
                        }
                        else
                        {
                            genericcco.m_Connections[0].m_callAction.Hold = true;
                            genericcco.m_Connections[0].m_callAction.Release = true
                                ;
                        }
                        break;

                    case EConnectionState.CONNECTION_STATE_HOLD:
                        // Same three sub-cases as the Nom variant: a ringing partner gives Recover
                        // plus a conditional Transfer, and an established partner gives UnHold.
                        if (genericcco.m_Connections[1].m_currentState == EConnectionState.CONNECTION_STATE_DELIVERED)
                        {
                            genericcco.m_Connections[0].m_callAction.Recover = true;
                            // Reading m_Users[0] needs connection 1 to have at least one user
                            // entry; an empty entry only withholds Transfer.
                            if (genericcco.m_Connections[1].m_Users[0] != null)
                                genericcco.m_Connections[0].m_callAction.Transfer = true;
                        }
                        else if (genericcco.m_Connections[1].m_currentState == EConnectionState.CONNECTION_STATE_ESTABLISHED)
                        {
                            genericcco.m_Connections[0].m_callAction.UnHold = true;
                        }
                        else if (genericcco.m_Connections[1].m_currentState == EConnectionState.CONNECTION_STATE_HOLD)
                        {
                            // When both legs are held, UnHold goes only to a leg whose m_lastState
                            // was ESTABLISHED.
                            if (genericcco.m_Connections[0].m_lastState == EConnectionState.CONNECTION_STATE_ESTABLISHED)
                                genericcco.m_Connections[0].m_callAction.UnHold = true;
                        }
                        break;

                    case EConnectionState.CONNECTION_STATE_QUEUED:
                        genericcco.m_Connections[0].m_callAction.Release = true;
                        break;
                }
                // Connection 1 follows connection 0's rules with the roles swapped, except that
                // its HOLD case has no ringing-partner sub-case.
                switch (genericcco.m_Connections[1].m_currentState)
                {
                    case EConnectionState.CONNECTION_STATE_NULL:
                        break;

                    case EConnectionState.CONNECTION_STATE_DELIVERED:
                        if (genericcco.m_Connections[1].m_connectionDirection == EConnectionDirection.CONNECTION_DIRECTION_INBOUND)
                        {
                            genericcco.m_Connections[1].m_callAction.Answer = true;
                        }
                        else
                        {
                            genericcco.m_Connections[1].m_callAction.Release = true;
                        }
                        break;

                    case EConnectionState.CONNECTION_STATE_ESTABLISHED:
                        if (genericcco.m_Connections[0].m_currentState == EConnectionState.CONNECTION_STATE_HOLD)
                        {
                            // As for connection 0, FAKE and INTIPS drop Hold but keep Release,
                            // Transfer and Conference.
                            if ((m_pbxType != EPbxType.EPBX_TYPE_FAKE) && (m_pbxType != EPbxType.EPBX_TYPE_INTIPS))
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
                        break;

                    case EConnectionState.CONNECTION_STATE_HOLD:
                        if (genericcco.m_Connections[0].m_currentState == EConnectionState.CONNECTION_STATE_ESTABLISHED)
                        {
                            genericcco.m_Connections[1].m_callAction.UnHold = true;
                        }
                        else if (genericcco.m_Connections[0].m_currentState == EConnectionState.CONNECTION_STATE_HOLD)
                        {
                            // Both held: connection 1 gets UnHold only if it was established just
                            // before, so at most the legs that came from ESTABLISHED are offered
                            // it.
                            if (genericcco.m_Connections[1].m_lastState == EConnectionState.CONNECTION_STATE_ESTABLISHED)
                                genericcco.m_Connections[1].m_callAction.UnHold = true;
                        }
                        break;

                    case EConnectionState.CONNECTION_STATE_QUEUED:
                        genericcco.m_Connections[1].m_callAction.Release = true;
                        break;
                }
            }
            else if (genericcco.m_ccoType == ECCoType.CCO_TYPE_INTERCEPT)
            {
                // Intercept here mirrors the A400 variant: reset every leg, then look at each
                // leg's own state.
                foreach (CGenericConnection Co in genericcco.m_Connections)
                {
                    if (Co.m_callAction == null)
                        Co.m_callAction = new CCallAction();
                    Co.m_callAction.reset();
                }
                foreach (CGenericConnection Co in genericcco.m_Connections)
                {
                    switch (Co.m_currentState)
                    {
                        // Release for established and UnHold for held legs, with no m_pbxType
                        // exceptions.
                        case EConnectionState.CONNECTION_STATE_ESTABLISHED:
                            Co.m_callAction.Release = true;
                            break;

                        case EConnectionState.CONNECTION_STATE_HOLD:
                            Co.m_callAction.UnHold = true;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The whole body runs inside try, so any exception, such as too few connections or a null
        /// entry, is traced and swallowed. The caller cannot tell that it happened, and flags
        /// written before the failure stay set while later ones are missing. Compared with the
        /// other variants, INITIATED is handled in CALL and INTERCEPT. In TRANSFER, each state gets
        /// one fixed set of flags, and Hold and UnHold are never offered there.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void updateCallActionCSTASIEMENS_OSV(CGenericCCo genericcco, CGenericCCo[] genericccos, int i)
        {
            try
            {
                if (genericcco.m_ccoType == ECCoType.CCO_TYPE_CALL)
                {
                    if (genericcco.m_Connections[0].m_callAction == null)
                        genericcco.m_Connections[0].m_callAction = new CCallAction();
                    genericcco.m_Connections[0].m_callAction.reset();
                    // Adds an INITIATED case to the single-call switch; otherwise the cases follow
                    // the other variants.
                    switch (genericcco.m_Connections[0].m_currentState)
                    {
                        case EConnectionState.CONNECTION_STATE_NULL:
                            break;

                        case EConnectionState.CONNECTION_STATE_DELIVERED:
                            if (genericcco.m_Connections[0].m_connectionDirection == EConnectionDirection.CONNECTION_DIRECTION_INBOUND)
                            {
                                genericcco.m_Connections[0].m_callAction.Answer = true;
                            }
                            else
                            {
                                // Outbound ringing gets Release here; no flag in this case depends
                                // on allowTransferForDelivered.
                                genericcco.m_Connections[0].m_callAction.Release = true;
                                if (allowTransferForDelivered(genericccos, i))
                                {
                                }
                            }
                            break;

                        case EConnectionState.CONNECTION_STATE_ESTABLISHED:
                            genericcco.m_Connections[0].m_callAction.Hold = true;
                            genericcco.m_Connections[0].m_callAction.Release = true;
                            // Transfer and Conference still depend on allowTransferForEstablished
                            // and are set together.
                            if (allowTransferForEstablished(genericccos, i))
                            {
                                genericcco.m_Connections[0].m_callAction.Transfer = true;
                                genericcco.m_Connections[0].m_callAction.Conference = true;
                            }
                            break;

                        case EConnectionState.CONNECTION_STATE_HOLD:
                            if (genericcco.m_ccoState == ECCoState.CCO_STATE_INPROGRESS)
                                genericcco.m_Connections[0].m_callAction.UnHold = true;
                            else
                            {
                                genericcco.m_Connections[0].m_callAction.Release = true;
                                genericcco.m_Connections[0].m_callAction.Hold = true;
                            }
                            break;

                        case EConnectionState.CONNECTION_STATE_QUEUED:
                            genericcco.m_Connections[0].m_callAction.Release = true;
                            break;

                        // A call still being set up may be released; in the other variants
                        // INITIATED has no case and keeps only what reset leaves.
                        case EConnectionState.CONNECTION_STATE_INITIATED:
                            genericcco.m_Connections[0].m_callAction.Release = true;
                            break;
                    }
                }
                else if (genericcco.m_ccoType == ECCoType.CCO_TYPE_CONFERENCE)
                {
                    // Conference legs are reset and given no flags, as in every variant.
                    foreach (CGenericConnection Co in genericcco.m_Connections)
                    {
                        if (Co.m_callAction == null)
                            Co.m_callAction = new CCallAction();
                        Co.m_callAction.reset();
                    }
                }
                else if (genericcco.m_ccoType == ECCoType.CCO_TYPE_TRANSFER)
                {
                    if (genericcco.m_Connections[0].m_callAction == null)
                        genericcco.m_Connections[0].m_callAction = new CCallAction();
                    if (genericcco.m_Connections[1].m_callAction == null)
                        genericcco.m_Connections[1].m_callAction = new CCallAction();
                    genericcco.m_Connections[0].m_callAction.reset();
                    genericcco.m_Connections[1].m_callAction.reset();
                    switch (genericcco.m_Connections[0].m_currentState)
                    {
                        // In a transfer, an outbound ringing leg gets Release, Transfer and
                        // Recover at once, without looking at the other leg; an inbound one gets
                        // only Answer.
                        case EConnectionState.CONNECTION_STATE_DELIVERED:
                            if (genericcco.m_Connections[0].m_connectionDirection == EConnectionDirection.CONNECTION_DIRECTION_INBOUND)
                            {
                                genericcco.m_Connections[0].m_callAction.Answer = true;
                            }
                            else
                            {
                                genericcco.m_Connections[0].m_callAction.Release = true;
                                genericcco.m_Connections[0].m_callAction.Transfer = true;
                                genericcco.m_Connections[0].m_callAction.Recover = true;
                            }
                            break;

                        // An established leg always gets Release, Transfer, Swaphold and Recover;
                        // Conference is added only while connection 1 is held. Example: connection
                        // 0 ESTABLISHED and connection 1 HOLD gives connection 0 all five flags
                        // and connection 1 none.
                        case EConnectionState.CONNECTION_STATE_ESTABLISHED:
                            genericcco.m_Connections[0].m_callAction.Release = true;
                            genericcco.m_Connections[0].m_callAction.Transfer = true;
                            genericcco.m_Connections[0].m_callAction.Swaphold = true;
                            genericcco.m_Connections[0].m_callAction.Recover = true;
                            if (genericcco.m_Connections[1].m_currentState == EConnectionState.CONNECTION_STATE_HOLD)
                                genericcco.m_Connections[0].m_callAction.Conference = true;
                            break;

                        case EConnectionState.CONNECTION_STATE_QUEUED:
                            genericcco.m_Connections[0].m_callAction.Release = true;
                            break;

                        // NULL and HOLD are listed with no flags, so a held transfer leg keeps
                        // only what reset leaves and can be changed only through actions on the
                        // other leg.
                        case EConnectionState.CONNECTION_STATE_NULL:
                            break;
                        case EConnectionState.CONNECTION_STATE_HOLD:
                            break;
                    }
                    // Connection 1 uses the same fixed sets as connection 0, with connection 0 as
                    // its partner for the Conference test.
                    switch (genericcco.m_Connections[1].m_currentState)
                    {
                        case EConnectionState.CONNECTION_STATE_NULL:
                            break;
                        case EConnectionState.CONNECTION_STATE_HOLD:
                            break;
                        case EConnectionState.CONNECTION_STATE_DELIVERED:
                            if (genericcco.m_Connections[1].m_connectionDirection == EConnectionDirection.CONNECTION_DIRECTION_INBOUND)
                            {
                                genericcco.m_Connections[1].m_callAction.Answer = true;
                            }
                            else
                            {
                                genericcco.m_Connections[1].m_callAction.Release = true;
                                genericcco.m_Connections[1].m_callAction.Transfer = true;
                                genericcco.m_Connections[1].m_callAction.Recover = true;
                            }
                            break;

                        // Example: both legs established gives each Release, Transfer, Swaphold
                        // and Recover, and neither gets Conference because neither partner is
                        // held.
                        case EConnectionState.CONNECTION_STATE_ESTABLISHED:
                            genericcco.m_Connections[1].m_callAction.Release = true;
                            genericcco.m_Connections[1].m_callAction.Transfer = true;
                            genericcco.m_Connections[1].m_callAction.Swaphold = true;
                            genericcco.m_Connections[1].m_callAction.Recover = true;

                            if (genericcco.m_Connections[0].m_currentState == EConnectionState.CONNECTION_STATE_HOLD)
                                genericcco.m_Connections[1].m_callAction.Conference = true;
                            break;

                        case EConnectionState.CONNECTION_STATE_QUEUED:
                            genericcco.m_Connections[1].m_callAction.Release = true;
                            break;
                    }
                }
                else if (genericcco.m_ccoType == ECCoType.CCO_TYPE_INTERCEPT)
                {
                    // Every intercept leg is reset first, so a leg in an unlisted state, such as
                    // DELIVERED, ends with only what reset leaves.
                    foreach (CGenericConnection Co in genericcco.m_Connections)
                    {
                        if (Co.m_callAction == null)
                            Co.m_callAction = new CCallAction();
                        Co.m_callAction.reset();
                    }
                    foreach (CGenericConnection Co in genericcco.m_Connections)
                    {
                        switch (Co.m_currentState)
                        {
                            // ESTABLISHED and INITIATED both give Release alone, and HOLD gives
                            // UnHold alone.
                            case EConnectionState.CONNECTION_STATE_ESTABLISHED:
                                Co.m_callAction.Release = true;
                                break;
                            case EConnectionState.CONNECTION_STATE_INITIATED:
                                Co.m_callAction.Release = true;
                                break;
                            case EConnectionState.CONNECTION_STATE_HOLD:
                                Co.m_callAction.UnHold = true;
                                break;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // The exception's message, source and stack trace are written under the
                // GSM1102_TRACE tag with this device's m_Device, first through ClTrace.
                Prironor.Trace.ClTrace.WriteLine(TWS_Constants.CConstants.GSM1102_TRACE, m_Device, ex.Message, ex.Source, ex.StackTrace);
                // The same details are then passed to ClTraceEvt with the Error entry type. The
                // exception is not rethrown, so the method returns normally.
                Prironor.Trace.ClTraceEvt.WriteEvt(TWS_Constants.CConstants.GSM1102_TRACE, System.Diagnostics.EventLogEntryType.Error, m_Device, ex.Message, ex.Source, ex.StackTrace);
            }
        }

    }
}
