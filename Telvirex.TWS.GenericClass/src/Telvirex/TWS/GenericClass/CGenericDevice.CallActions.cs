/*
 * Works out which call-control actions each connection of a device's call objects may offer:
 * answer, release, hold, unhold, recover, transfer, conference or swaphold. For each connection
 * the routines call reset() on its CCallAction and then set flags from the connection's current
 * state, direction, reason and last state, together with the call object's type and state.
 * updateCallActionCSTA picks a routine per PBX type from m_pbxType, and updateCallActionVTI
 * handles a single call object on its own. The OXE and generic routines also look at the other
 * call objects in the same array through three scan helpers, so a Transfer, Conference, Answer or
 * UnHold flag can depend on other calls on the device. The conference branches copy the old flags
 * with CopyCallAction before reset, so an earlier UnHold grant can carry over.
 */
using System.Security;
using System.Net.Sockets;
using TWS_Logger;
using TWS_Constants;
using TWS_Database;
using SelleNia;
using TWS_Interfaces;


namespace Telvirex.TWS.GenericClass
{
    // Prezentuje styk z pojedynczym PABXem 

    public partial class CGenericDevice : IGenericDevice
    {
        /// <summary>
        /// Sets action flags for one call object in the VTI variant, with no access to sibling call
        /// objects. A null call object is ignored. CALL looks only at connection 0, BROADCAST only
        /// resets, CONFERENCE works on connections 0 and 1, and MONITOR_DEVICE resets and then
        /// grants flags per connection. Any other call-object type leaves every action as it was.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
         private void updateCallActionVTI(CGenericCCo genericcco)
        {
            if (genericcco != null)
            {
                // !!! Note - for VTI CSTA PBX only one call possible at once.

                if (genericcco.m_ccoType == TWS_Constants.ECCoType.ECCOT_CALL)
                {
                    // If the connection array is null or empty, or the first entry is null,
                    // nothing changes and connection 0 keeps whatever flags it had before.
                    if (genericcco.m_Connections != null && genericcco.m_Connections.Length>0 && genericcco.m_Connections[0] != null)
                    {
                        // Creates the action lazily so the reset below and the flag writes never
                        // dereference null.
                        if (genericcco.m_Connections[0].m_callAction == null)
                        {
                            genericcco.m_Connections[0].m_callAction = new CCallAction();
                        }

                        genericcco.m_Connections[0].m_callAction.reset();

                        // Only the four states below set flags. Any other state leaves the action
                        // exactly as reset() left it.
                        switch (genericcco.m_Connections[0].m_currentState)
                        {
                            case TWS_Constants.EConnectionState.ECS_DELIVERED:
                                
                                // An inbound connection in delivered state is offered Answer. An
                                // outbound one is offered Release only, so an unanswered outgoing
                                // call can be dropped.
                                if (genericcco.m_Connections[0].m_connectionDirection == TWS_Constants.EConnectionDirection.ECD_INBOUND)
                                {
                                    genericcco.m_Connections[0].m_callAction.Answer = true;
                                }
                                else
                                {
                                    genericcco.m_Connections[0].m_callAction.Release = true;
                                }

                                break;

                            case TWS_Constants.EConnectionState.ECS_ESTABLISHED:

                                // A connected call can be put on hold or released.
                                genericcco.m_Connections[0].m_callAction.Hold = true;
                                genericcco.m_Connections[0].m_callAction.Release = true;
                                
                                break;

                            case TWS_Constants.EConnectionState.ECS_HELD:
                            
                                // A held connection whose call object is idle is offered UnHold.
                                // If the call object is in any other state, the held connection
                                // gets Release and Hold instead. For example, a held connection on
                                // an active call object ends up with Hold and Release true and
                                // UnHold false.
                                if (genericcco.m_ccoState == TWS_Constants.ECCoState.ECOS_IDLE)
                                {
                                    genericcco.m_Connections[0].m_callAction.UnHold = true;
                                }
                                else
                                {
                                    genericcco.m_Connections[0].m_callAction.Release = true;
                                    genericcco.m_Connections[0].m_callAction.Hold = true;
                                }
                              
                                break;

                            case TWS_Constants.EConnectionState.ECS_ACK:

                                genericcco.m_Connections[0].m_callAction.Release = true;

                                break;
                        }
                    }
                }
                else if (genericcco.m_ccoType == TWS_Constants.ECCoType.ECCOT_BROADCAST)
                {
                    // Broadcast connections are only reset, so no action is offered on any
                    // broadcast leg. Null entries are skipped.
                    foreach (CGenericConnection genericConnection in genericcco.m_Connections)
                    {
                        if (genericConnection != null)
                        {
                            if (genericConnection.m_callAction == null)
                            {
                                genericConnection.m_callAction = new CCallAction();
                            }

                            genericConnection.m_callAction.reset();    
                        }
                    }
                }
                else if (genericcco.m_ccoType == TWS_Constants.ECCoType.ECCOT_CONFERENCE)
                {
                    // The conference logic needs both legs 0 and 1 to be non-null. Otherwise
                    // neither leg is touched.
                    if (genericcco.m_Connections != null && genericcco.m_Connections.Length > 0 && genericcco.m_Connections[0] != null &&
                        genericcco.m_Connections[1] != null)
                    {
                        if (genericcco.m_Connections[0].m_callAction == null)
                        {
                            genericcco.m_Connections[0].m_callAction = new CCallAction();
                        }

                        if (genericcco.m_Connections[1].m_callAction == null)
                        {
                            genericcco.m_Connections[1].m_callAction = new CCallAction();
                        }

                        genericcco.m_Connections[0].m_callAction.reset();
                        genericcco.m_Connections[1].m_callAction.reset();

                        // When the conference call object is idle, exactly one leg gets UnHold:
                        // leg 0 if its last state was established, and leg 1 otherwise.
                        if (genericcco.m_ccoState == TWS_Constants.ECCoState.ECOS_IDLE)
                        {
                            if (genericcco.m_Connections[0].m_lastState == TWS_Constants.EConnectionState.ECS_ESTABLISHED)
                            {
                                genericcco.m_Connections[0].m_callAction.UnHold = true;
                            }
                            else
                            {
                                genericcco.m_Connections[1].m_callAction.UnHold = true;
                            }
                        }
                        else
                        {
                            // In an active conference the held leg is offered Recover, and the
                            // other leg gets flags that depend on its state. Example: leg 0 held
                            // and leg 1 established gives leg 0 Recover, and gives leg 1 Release,
                            // Transfer, Hold, Swaphold and Conference.
                            if (genericcco.m_Connections[0].m_currentState == TWS_Constants.EConnectionState.ECS_HELD)
                            {
                                genericcco.m_Connections[0].m_callAction.Recover = true;
                                
                                if (genericcco.m_Connections[1].m_currentState == TWS_Constants.EConnectionState.ECS_DELIVERED)
                                {
                                    genericcco.m_Connections[1].m_callAction.Release = true;
                                    genericcco.m_Connections[1].m_callAction.Transfer = true;
                                }
                                else if (genericcco.m_Connections[1].m_currentState == TWS_Constants.EConnectionState.ECS_ESTABLISHED)
                                {
                                    genericcco.m_Connections[1].m_callAction.Release = true;
                                    genericcco.m_Connections[1].m_callAction.Transfer = true;
                                    genericcco.m_Connections[1].m_callAction.Hold = true;
                                    genericcco.m_Connections[1].m_callAction.Swaphold = true;
                                    genericcco.m_Connections[1].m_callAction.Conference = true;
                                }
                                else if (genericcco.m_Connections[1].m_currentState == TWS_Constants.EConnectionState.ECS_ACK)
                                {
                                    genericcco.m_Connections[1].m_callAction.Release = true;
                                }
                            }
                            else
                            {
                                // Leg 0 is not held here, so leg 1 gets Recover whatever its own
                                // state is, and leg 0's flags follow from leg 0's state.
                                genericcco.m_Connections[1].m_callAction.Recover = true;

                                if (genericcco.m_Connections[0].m_currentState == TWS_Constants.EConnectionState.ECS_DELIVERED)
                                {
                                    genericcco.m_Connections[0].m_callAction.Release = true;
                                    genericcco.m_Connections[0].m_callAction.Transfer = true;
                                    genericcco.m_Connections[0].m_callAction.Recover = true;
                                }
                                else if (genericcco.m_Connections[0].m_currentState == TWS_Constants.EConnectionState.ECS_ESTABLISHED)
                                {
                                    genericcco.m_Connections[0].m_callAction.Release = true;
                                    genericcco.m_Connections[0].m_callAction.Transfer = true;
                                    genericcco.m_Connections[0].m_callAction.Hold = true;
                                    genericcco.m_Connections[0].m_callAction.Swaphold = true;
                                    genericcco.m_Connections[0].m_callAction.Conference = true;
                                }
                                else if (genericcco.m_Connections[0].m_currentState == TWS_Constants.EConnectionState.ECS_ACK)
                                {
                                    genericcco.m_Connections[0].m_callAction.Release = true;
                                }
                            }
                        }                                           
                    }
                }
                else if (genericcco.m_ccoType == TWS_Constants.ECCoType.ECCOT_MONITOR_DEVICE)
                {
                    // The first pass makes sure every non-null connection has a freshly reset
                    // action. The second pass grants flags.
                    foreach (CGenericConnection genericConnection in genericcco.m_Connections)
                    {
                        if (genericConnection != null)
                        {
                            if (genericConnection.m_callAction == null)
                            {
                                genericConnection.m_callAction = new CCallAction();
                            }

                            genericConnection.m_callAction.reset();
                        }
                    }

                    foreach (CGenericConnection genericConnection in genericcco.m_Connections)
                    {
                        if (genericConnection != null)
                        {
                            switch (genericConnection.m_currentState)
                            {
                                // An established monitored connection gets Hold, Release and
                                // Recover. A held one gets only UnHold, and every other state gets
                                // no flags.
                                case TWS_Constants.EConnectionState.ECS_ESTABLISHED:
                                    genericConnection.m_callAction.Hold = true;
                                    genericConnection.m_callAction.Release = true;
                                    genericConnection.m_callAction.Recover = true;
                                    break;

                                case TWS_Constants.EConnectionState.ECS_HELD:
                                    genericConnection.m_callAction.UnHold = true;
                                    break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Dispatches on m_pbxType. The whole array and index i are passed on so that most routines
        /// can inspect sibling call objects, while the Ylk routine gets only the call object and
        /// the array length. i must be a valid index into genericccos, because the element lookup
        /// throws otherwise.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void updateCallActionCSTA(CGenericCCo[] genericccos, int i)
        {
            CGenericCCo genericcco = genericccos[i];
            

            if (m_pbxType == TWS_Constants.EPbxType.PT_YLK)
            {
                updateCallActionYlk(genericcco, genericccos.Length);
            }
            else if (m_pbxType == TWS_Constants.EPbxType.PT_MX_ONE)
            {
                updateCallActionMxOne(genericccos, i);
            }
            else if (m_pbxType == TWS_Constants.EPbxType.PT_NOM)
            {
                updateCallActionCSTASNom(genericcco, genericccos, i);
            }
            else if (m_pbxType == TWS_Constants.EPbxType.PT_SA800)
            {
                updateCallActionCSTASA800(genericcco, genericccos, i);
            }
            else if (m_pbxType == TWS_Constants.EPbxType.PT_SA400)
            {
                updateCallActionCSTASA400(genericcco, genericccos, i);
            }
            else if (m_pbxType == TWS_Constants.EPbxType.PT_OXE)
            {
                updateCallActionCSTAOXE(genericcco, genericccos, i);
            }
            else if (m_pbxType == TWS_Constants.EPbxType.PT_SIEMENS_OSV)
            {
                updateCallActionCSTASIEMENS_OSV(genericcco, genericccos, i);
            }
            else
            {
                // Any PBX type not matched above, including PT_NONE, PT_SIP, PT_VTI and PT_NOM,
                // goes to the generic routine, which branches on m_pbxType internally for a few
                // flags.
                updateCallActionCSTAOther(genericcco, genericccos, i);
            }
        }

        /// <summary>
        /// OXE variant. It has no null checks on the call object, its connection array or the
        /// entries it reads, so callers must pass a populated call object; a CONFERENCE object
        /// needs at least two connections. The CALL branch asks the helper scans whether another
        /// call object on the device permits Transfer, Conference or UnHold.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void updateCallActionCSTAOXE(CGenericCCo genericcco, CGenericCCo[] genericccos, int i)
        {       
            if (genericcco.m_ccoType == TWS_Constants.ECCoType.ECCOT_CALL)
            {
                if (genericcco.m_Connections[0].m_callAction == null)
                {
                    genericcco.m_Connections[0].m_callAction = new CCallAction();
                }

                genericcco.m_Connections[0].m_callAction.reset();

                switch (genericcco.m_Connections[0].m_currentState)
                {
                    case TWS_Constants.EConnectionState.ECS_DELIVERED:

                        if (genericcco.m_Connections[0].m_connectionDirection == TWS_Constants.EConnectionDirection.ECD_INBOUND)
                        {
                            genericcco.m_Connections[0].m_callAction.Answer = true;
                        }
                        else
                        {
                            genericcco.m_Connections[0].m_callAction.Release = true;
                            // An outgoing call that is still ringing can be transferred only when
                            // another CALL object on the device has its leg 0 held. Example:
                            // genericccos = [A held, B delivered outbound] with i = 1 makes
                            // allowTransferForDelivered return true, so B gets Release and
                            // Transfer.
                            if (allowTransferForDelivered(genericccos, i))
                            {
                                genericcco.m_Connections[0].m_callAction.Transfer = true;
                            }
                            
                        }

                        break;

                    case TWS_Constants.EConnectionState.ECS_ESTABLISHED:

                        // The group-listen reason suppresses Hold, but Release is still offered.
                        if (genericcco.m_Connections[0].m_currentReason != TWS_Constants.EStateReason.ESR_GROUP_LISTEN)
                        {
                            genericcco.m_Connections[0].m_callAction.Hold = true;
                        }
                        
                        genericcco.m_Connections[0].m_callAction.Release = true;

                        // Transfer and Conference are offered together when another CALL object is
                        // either held or is an outbound call in delivered state. Example: [A
                        // established, B delivered outbound] with i = 0 gives A Hold, Release,
                        // Transfer and Conference.
                        if (allowTransferForEstablished(genericccos, i))
                        {
                            genericcco.m_Connections[0].m_callAction.Transfer = true;
                            genericcco.m_Connections[0].m_callAction.Conference = true;
                        }

                        break;

                    case TWS_Constants.EConnectionState.ECS_HELD:

                        if (genericcco.m_ccoState == TWS_Constants.ECCoState.ECOS_IDLE)
                        {
                            // UnHold on an idle held call is withheld while any other
                            // MONITOR_DEVICE call object on the device is pending.
                            if (allowActionsForConference(genericccos, i))
                            {
                                genericcco.m_Connections[0].m_callAction.UnHold = true;
                            }
                        }
                        else
                        {
                            genericcco.m_Connections[0].m_callAction.Release = true;
                            genericcco.m_Connections[0].m_callAction.Hold = true;
                        }

                        break;

                    case TWS_Constants.EConnectionState.ECS_ACK:

                        genericcco.m_Connections[0].m_callAction.Release = true;

                        break;

                    // An offered connection can only be released.
                    case TWS_Constants.EConnectionState.ECS_OFFERED:

                        genericcco.m_Connections[0].m_callAction.Release = true;

                        break;
                }
            }
            else if (genericcco.m_ccoType == TWS_Constants.ECCoType.ECCOT_BROADCAST)
            {
                // Broadcast legs are only reset, so no action is offered on them.
                foreach (CGenericConnection genericConnection in genericcco.m_Connections)
                {
                    if (genericConnection.m_callAction == null)
                    {
                        genericConnection.m_callAction = new CCallAction();
                    }

                    genericConnection.m_callAction.reset();
                }
            }
            else if (genericcco.m_ccoType == TWS_Constants.ECCoType.ECCOT_CONFERENCE)
            {
                if (genericcco.m_Connections[0].m_callAction == null)
                {
                    genericcco.m_Connections[0].m_callAction = new CCallAction();
                }

                if (genericcco.m_Connections[1].m_callAction == null)
                {
                    genericcco.m_Connections[1].m_callAction = new CCallAction();
                }

                // Snapshots the flags from the previous evaluation before reset, so the
                // held-and-idle branches below can keep an UnHold grant that the last state alone
                // would not give.
                CCallAction callAction0 = CopyCallAction(genericcco.m_Connections[0].m_callAction);
                CCallAction callAction1 = CopyCallAction(genericcco.m_Connections[1].m_callAction);

                genericcco.m_Connections[0].m_callAction.reset();
                genericcco.m_Connections[1].m_callAction.reset();

                // Two switches follow, the first on leg 0's state and the second on leg 1's.
                // Either one may set flags on either leg, and since flags are only ever set to
                // true after the resets, the second switch adds to what the first set.
                switch (genericcco.m_Connections[0].m_currentState)
                {
                    case TWS_Constants.EConnectionState.ECS_DELIVERED:

                        if (genericcco.m_Connections[0].m_connectionDirection == TWS_Constants.EConnectionDirection.ECD_INBOUND)
                        {
                            genericcco.m_Connections[0].m_callAction.Answer = true;
                        }
                        else
                        {
                            if (genericcco.m_Connections[0].m_currentState == TWS_Constants.EConnectionState.ECS_HELD)
                            {
                                genericcco.m_Connections[1].m_callAction.Transfer = true;
                            }

                            genericcco.m_Connections[0].m_callAction.Release = true;
                        }

                        break;

                    case TWS_Constants.EConnectionState.ECS_ESTABLISHED:

                        // Leg 0 is active while leg 1 is held: leg 1 can be recovered, and leg 0
                        // can be released, transferred or joined into a conference. With leg 1 in
                        // any other state, leg 0 gets only Hold and Release.
                        if (genericcco.m_Connections[1].m_currentState == TWS_Constants.EConnectionState.ECS_HELD)
                        {
                            genericcco.m_Connections[1].m_callAction.Recover = true;
                            genericcco.m_Connections[0].m_callAction.Release = true;
                            genericcco.m_Connections[0].m_callAction.Transfer = true;
                            genericcco.m_Connections[0].m_callAction.Conference = true;
                        }
                        else
                        {
                            genericcco.m_Connections[0].m_callAction.Hold = true;
                            genericcco.m_Connections[0].m_callAction.Release = true;
                        }

                        break;

                    case TWS_Constants.EConnectionState.ECS_HELD:

                        // When idle, UnHold is granted if the last state was established.
                        // Otherwise it is granted only if the previous evaluation had granted it.
                        // Example: UnHold set last time and a last state of held means UnHold
                        // stays true.
                        if (genericcco.m_ccoState == TWS_Constants.ECCoState.ECOS_IDLE)
                        {
                            if (genericcco.m_Connections[0].m_lastState == TWS_Constants.EConnectionState.ECS_ESTABLISHED)
                            {
                                genericcco.m_Connections[0].m_callAction.UnHold = true;
                            }
                            else
                            {
                                if (callAction0.UnHold)
                                {
                                    genericcco.m_Connections[0].m_callAction.UnHold = true;
                                }
                            }
                        }
                        else
                        {
                            // With the call object active, a held leg 0 paired with an established
                            // leg 1 puts Swaphold on leg 1.
                            if (genericcco.m_Connections[1].m_currentState == TWS_Constants.EConnectionState.ECS_ESTABLISHED)
                            {
                                genericcco.m_Connections[1].m_callAction.Swaphold = true;
                            }
                        }

                        break;
                    case TWS_Constants.EConnectionState.ECS_ACK:

                        genericcco.m_Connections[0].m_callAction.Release = true;

                        break;
                }

                // Mirrors the leg 0 switch for leg 1, using the callAction1 snapshot for the
                // carried-over UnHold.
                switch (genericcco.m_Connections[1].m_currentState)
                {
                    case TWS_Constants.EConnectionState.ECS_DELIVERED:

                        if (genericcco.m_Connections[1].m_connectionDirection == TWS_Constants.EConnectionDirection.ECD_INBOUND)
                        {
                            genericcco.m_Connections[1].m_callAction.Answer = true;
                        }
                        else
                        {
                            // An outbound ringing leg 1 while leg 0 is held is offered Transfer as
                            // well as Release.
                            if (genericcco.m_Connections[0].m_currentState == TWS_Constants.EConnectionState.ECS_HELD)
                            {
                                genericcco.m_Connections[1].m_callAction.Transfer = true;
                            }
                            genericcco.m_Connections[1].m_callAction.Release = true;
                        }

                        break;

                    case TWS_Constants.EConnectionState.ECS_ESTABLISHED:

                        // Leg 1 is active while leg 0 is held: leg 0 gets Recover, and leg 1 gets
                        // Release, Transfer and Conference. Otherwise leg 1 gets only Release,
                        // unlike the leg 0 case, which also offers Hold.
                        if (genericcco.m_Connections[0].m_currentState == TWS_Constants.EConnectionState.ECS_HELD)
                        {
                            genericcco.m_Connections[0].m_callAction.Recover = true;
                            genericcco.m_Connections[1].m_callAction.Release = true;
                            genericcco.m_Connections[1].m_callAction.Transfer = true;
                            genericcco.m_Connections[1].m_callAction.Conference = true;
                        }
                        else
                        {
                            genericcco.m_Connections[1].m_callAction.Release = true;
                        }

                        break;

                    case TWS_Constants.EConnectionState.ECS_HELD:

                        if (genericcco.m_ccoState == TWS_Constants.ECCoState.ECOS_IDLE)
                        {
                            if (genericcco.m_Connections[1].m_lastState == TWS_Constants.EConnectionState.ECS_ESTABLISHED)
                            {
                                genericcco.m_Connections[1].m_callAction.UnHold = true;
                            }
                            else
                            {
                                if (callAction1.UnHold)
                                {
                                    genericcco.m_Connections[1].m_callAction.UnHold = true;
                                }
                            }
                        }
                        else
                        {
                            // Together with the leg 0 branch, this means whenever one leg is held
                            // and the other established on an active call object, the established
                            // leg gets Swaphold.
                            if (genericcco.m_Connections[0].m_currentState == TWS_Constants.EConnectionState.ECS_ESTABLISHED)
                            {
                                genericcco.m_Connections[0].m_callAction.Swaphold = true;
                            }
                        }

                        break;
                    case TWS_Constants.EConnectionState.ECS_ACK:

                        genericcco.m_Connections[1].m_callAction.Release = true;

                        break;
                }
            }
            else if (genericcco.m_ccoType == TWS_Constants.ECCoType.ECCOT_MONITOR_DEVICE)
            {            
                // Monitored connections in the OXE variant get Release when established or offered
                // and UnHold when held. Unlike the generic routine, no Hold or Recover is offered.
                foreach (CGenericConnection genericConnection in genericcco.m_Connections)
                {
                    if (genericConnection.m_callAction == null)
                    {
                        genericConnection.m_callAction = new CCallAction();
                    }

                    genericConnection.m_callAction.reset();
                }

                foreach (CGenericConnection genericConnection in genericcco.m_Connections)
                {
                    switch (genericConnection.m_currentState)
                    {
                        case TWS_Constants.EConnectionState.ECS_ESTABLISHED:
                            genericConnection.m_callAction.Release = true;
                            break;
                        case TWS_Constants.EConnectionState.ECS_OFFERED:
                            genericConnection.m_callAction.Release = true;
                            break;

                        case TWS_Constants.EConnectionState.ECS_HELD:
                            genericConnection.m_callAction.UnHold = true;
                            break;
                    }
             
                }
            }

        }
        /// <summary>
        /// Builds a new CCallAction and copies fifteen flags from ca one by one. ca must be
        /// non-null. The copy is independent of ca, so calling reset() on ca afterwards leaves the
        /// snapshot's values unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private CCallAction CopyCallAction (CCallAction ca)
        {
            CCallAction newCallAction = new CCallAction();

            newCallAction.Answer = ca.Answer;
            newCallAction.AnswerWithVideo = ca.AnswerWithVideo;
            newCallAction.Callback = ca.Callback;
            newCallAction.Conference = ca.Conference;
            newCallAction.DivertCall = ca.DivertCall;
            newCallAction.DropConference = ca.DropConference;
            newCallAction.Hold = ca.Hold;
            newCallAction.HoldConference = ca.HoldConference;
            newCallAction.Recover = ca.Recover;
            newCallAction.Release = ca.Release;
            newCallAction.SingleStepTransfer = ca.SingleStepTransfer;
            newCallAction.Swaphold = ca.Swaphold;
            newCallAction.Transfer = ca.Transfer;
            newCallAction.UnHold = ca.UnHold;
            newCallAction.UnholdConference = ca.UnholdConference;

            return newCallAction;
         }

        /// <summary>
        /// Generic CSTA routine for PBX types without their own variant. It applies the same CALL
        /// rules as the OXE variant, except that Answer on an inbound ringing call is gated by
        /// allowActionsForConference. It adds null checks on the call object, the connection array
        /// and the individual legs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void updateCallActionCSTAOther(CGenericCCo genericcco, CGenericCCo[] genericccos, int i)
        {

            if (genericcco != null)
            {
                if (genericcco.m_ccoType == TWS_Constants.ECCoType.ECCOT_CALL)
                {
                    if (genericcco.m_Connections != null && genericcco.m_Connections.Length > 0 && genericcco.m_Connections[0] != null)
                    {
                        if (genericcco.m_Connections[0].m_callAction == null)
                        {
                            genericcco.m_Connections[0].m_callAction = new CCallAction();
                        }

                        genericcco.m_Connections[0].m_callAction.reset();

                        switch (genericcco.m_Connections[0].m_currentState)
                        {
                            case TWS_Constants.EConnectionState.ECS_DELIVERED:

                                if (genericcco.m_Connections[0].m_connectionDirection == TWS_Constants.EConnectionDirection.ECD_INBOUND)
                                {
                                    // An inbound ringing call is offered Answer only while no
                                    // other MONITOR_DEVICE call object on the device is pending.
                                    if (allowActionsForConference(genericccos, i))
                                    {
                                        genericcco.m_Connections[0].m_callAction.Answer = true;
                                    } 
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

                            case TWS_Constants.EConnectionState.ECS_ESTABLISHED:
                                
                                // Group-listen connections are not offered Hold, as in the OXE
                                // variant.
                                if (genericcco.m_Connections[0].m_currentReason != TWS_Constants.EStateReason.ESR_GROUP_LISTEN)
                                {
                                    genericcco.m_Connections[0].m_callAction.Hold = true;
                                }
                                
                                genericcco.m_Connections[0].m_callAction.Release = true;

                                // Transfer and Conference need another CALL object that is held or
                                // is an outbound call in delivered state. See
                                // allowTransferForEstablished.
                                if (allowTransferForEstablished(genericccos, i))
                                {
                                    genericcco.m_Connections[0].m_callAction.Transfer = true;
                                    genericcco.m_Connections[0].m_callAction.Conference = true;
                                }
                                
                                break;

                            case TWS_Constants.EConnectionState.ECS_HELD:

                                // Idle held call: UnHold is gated by the pending-monitor scan. A
                                // held connection on a non-idle call object gets Release and Hold.
                                if (genericcco.m_ccoState == TWS_Constants.ECCoState.ECOS_IDLE)
                                {
                                    if (allowActionsForConference(genericccos, i))
                                    {
                                        genericcco.m_Connections[0].m_callAction.UnHold = true;
                                    }
                                }
                                else
                                {
                                    genericcco.m_Connections[0].m_callAction.Release = true;
                                    genericcco.m_Connections[0].m_callAction.Hold = true;
                                }
                               
                                break;

                            case TWS_Constants.EConnectionState.ECS_ACK:

                                genericcco.m_Connections[0].m_callAction.Release = true;

                                break;

                            case TWS_Constants.EConnectionState.ECS_OFFERED:

                                genericcco.m_Connections[0].m_callAction.Release = true;

                                break;
                        }
                    }
                } 
                else if (genericcco.m_ccoType == TWS_Constants.ECCoType.ECCOT_BROADCAST)
                {
                    // Broadcast legs are only reset. A null or empty connection array is skipped.
                    if (genericcco.m_Connections != null && genericcco.m_Connections.Length > 0)
                    {
                        foreach (CGenericConnection genericConnection in genericcco.m_Connections)
                        {
                            if (genericConnection.m_callAction == null)
                            {
                                genericConnection.m_callAction = new CCallAction();
                            }

                            genericConnection.m_callAction.reset();
                        }
                    }
                }
                else if (genericcco.m_ccoType == TWS_Constants.ECCoType.ECCOT_CONFERENCE)
                {
                    // Legs 0 and 1 are null-checked one at a time, so a conference with one
                    // missing leg still evaluates the other. The snapshots stay null only for a
                    // leg that is itself null.
                    if (genericcco.m_Connections != null && genericcco.m_Connections.Length > 0)
                    {
                        CCallAction callAction0 = null;
                        CCallAction callAction1 = null;

                        if (genericcco.m_Connections[0] != null && genericcco.m_Connections[0].m_callAction == null)
                        {
                            genericcco.m_Connections[0].m_callAction = new CCallAction();
                        }

                        if (genericcco.m_Connections[1] != null && genericcco.m_Connections[1].m_callAction == null)
                        {
                            genericcco.m_Connections[1].m_callAction = new CCallAction();
                        }

                        // Copies each leg's old flags before resetting it, so the held branches
                        // below can carry over an earlier UnHold.
                        if (genericcco.m_Connections[0] != null )
                        {
                            callAction0 = CopyCallAction(genericcco.m_Connections[0].m_callAction); 
                            genericcco.m_Connections[0].m_callAction.reset();
                        }

                        if (genericcco.m_Connections[1] != null)
                        {
                            callAction1 = CopyCallAction(genericcco.m_Connections[1].m_callAction);
                            genericcco.m_Connections[1].m_callAction.reset();
                        }
                        if (genericcco.m_Connections[0] != null)
                        {
                            switch (genericcco.m_Connections[0].m_currentState)
                            {
                                // A ringing leg 0 gets Answer if inbound and Release if outbound.
                                // Unlike the OXE variant, this routine adds no Transfer here.
                                case TWS_Constants.EConnectionState.ECS_DELIVERED:

                                    if (genericcco.m_Connections[0].m_connectionDirection == TWS_Constants.EConnectionDirection.ECD_INBOUND)
                                    {
                                        genericcco.m_Connections[0].m_callAction.Answer = true;
                                    }
                                    else
                                    {
                                        genericcco.m_Connections[0].m_callAction.Release = true;
                                    }

                                    break;

                                case TWS_Constants.EConnectionState.ECS_ESTABLISHED:

                                    // Leg 0 is established and leg 1 is held: leg 0 is offered
                                    // Release, Transfer and Conference. Hold is added too, except
                                    // for PT_NONE and PT_SIP. Example: PT_SIP gives leg 0 Release,
                                    // Transfer and Conference only.
                                    if (genericcco.m_Connections[1] != null && genericcco.m_Connections[1].m_currentState == TWS_Constants.EConnectionState.ECS_HELD)
                                    {
                                        if (m_pbxType != TWS_Constants.EPbxType.PT_NONE && m_pbxType != TWS_Constants.EPbxType.PT_SIP)
                                        {
                                            genericcco.m_Connections[0].m_callAction.Hold = true;
                                        }
                                        genericcco.m_Connections[0].m_callAction.Release = true;
                                        genericcco.m_Connections[0].m_callAction.Transfer = true;
                                        genericcco.m_Connections[0].m_callAction.Conference = true;
                                    }
                                    else
                                    {
                                        genericcco.m_Connections[0].m_callAction.Hold = true;
                                        genericcco.m_Connections[0].m_callAction.Release = true;
                                    }

                                    break;

                                case TWS_Constants.EConnectionState.ECS_HELD:

                                    // With leg 0 held, the flags depend on leg 1. If leg 1 is
                                    // ringing, leg 0 gets Recover, and leg 1 gets Transfer when
                                    // its first user entry is non-null. If leg 1 is established,
                                    // leg 0 gets Recover. If both legs are held, the UnHold rules
                                    // below apply.
                                    if (genericcco.m_Connections[1] != null && genericcco.m_Connections[1].m_currentState == TWS_Constants.EConnectionState.ECS_DELIVERED)
                                    {
                                        genericcco.m_Connections[0].m_callAction.Recover = true;

                                        if (genericcco.m_Connections[1].m_Users[0] != null)
                                        {
                                            genericcco.m_Connections[1].m_callAction.Transfer = true;
                                        }
                                    }
                                    else if (genericcco.m_Connections[1] != null && genericcco.m_Connections[1].m_currentState == TWS_Constants.EConnectionState.ECS_ESTABLISHED)
                                    {
                                        genericcco.m_Connections[0].m_callAction.Recover = true;
                                    }
                                    else if (genericcco.m_Connections[1] != null && genericcco.m_Connections[1].m_currentState == TWS_Constants.EConnectionState.ECS_HELD)
                                    {
                                        // Both legs are held. If leg 0 was last established, only
                                        // leg 0 gets UnHold. Otherwise leg 0 keeps its earlier
                                        // UnHold, and leg 1 gets UnHold if it was last established
                                        // or had UnHold before.
                                        if (genericcco.m_Connections[0].m_lastState == TWS_Constants.EConnectionState.ECS_ESTABLISHED)
                                        {
                                            genericcco.m_Connections[0].m_callAction.UnHold = true;
                                        }
                                        else
                                        {
                                            // callAction0 is non-null here because it was copied
                                            // for the non-null leg 0. The same holds for
                                            // callAction1 below, because leg 1 was checked for
                                            // null in the enclosing condition.
                                            if (callAction0.UnHold)
                                            {
                                                genericcco.m_Connections[0].m_callAction.UnHold = true;
                                            }

                                            if (genericcco.m_Connections[1].m_lastState == TWS_Constants.EConnectionState.ECS_ESTABLISHED)
                                            {
                                                genericcco.m_Connections[1].m_callAction.UnHold = true;
                                            }
                                            else
                                            {
                                                if (callAction1.UnHold)
                                                {
                                                    genericcco.m_Connections[1].m_callAction.UnHold = true;
                                                }
                                            }
                                        }
                                    }
                                    break;

                                case TWS_Constants.EConnectionState.ECS_ACK:

                                    genericcco.m_Connections[0].m_callAction.Release = true;

                                    break;
                            }
                        }

                        // Evaluates leg 1 after leg 0. As in the first switch, flags are only
                        // added.
                        if (genericcco.m_Connections[1]!= null)
                        {
                            switch (genericcco.m_Connections[1].m_currentState)
                            {
                                case TWS_Constants.EConnectionState.ECS_DELIVERED:

                                    if (genericcco.m_Connections[1].m_connectionDirection == TWS_Constants.EConnectionDirection.ECD_INBOUND)
                                    {
                                        genericcco.m_Connections[1].m_callAction.Answer = true;
                                    }
                                    else
                                    {
                                        genericcco.m_Connections[1].m_callAction.Release = true;
                                    }

                                    break;

                                // Mirrors leg 0: an established leg 1 with a held leg 0 gets
                                // Release, Transfer and Conference, plus Hold except for PT_NONE
                                // and PT_SIP. Otherwise it gets Hold and Release.
                                case TWS_Constants.EConnectionState.ECS_ESTABLISHED:

                                    if (genericcco.m_Connections[0] != null && genericcco.m_Connections[0].m_currentState == TWS_Constants.EConnectionState.ECS_HELD)
                                    {
                                        if (m_pbxType != TWS_Constants.EPbxType.PT_NONE && m_pbxType != TWS_Constants.EPbxType.PT_SIP)
                                        {
                                            genericcco.m_Connections[1].m_callAction.Hold = true;
                                        }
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

                                case TWS_Constants.EConnectionState.ECS_HELD:

                                    // A held leg 1 gets UnHold when leg 0 is established, or when
                                    // leg 0 is also held and leg 1 was last established. If leg 0
                                    // is null, leg 1 gets no flag here.
                                    if (genericcco.m_Connections[0] != null)
                                    {
                                        if (genericcco.m_Connections[0].m_currentState == TWS_Constants.EConnectionState.ECS_ESTABLISHED)
                                        {
                                            genericcco.m_Connections[1].m_callAction.UnHold = true;
                                        }
                                        else if (genericcco.m_Connections[0].m_currentState == TWS_Constants.EConnectionState.ECS_HELD)
                                        {
                                            if (genericcco.m_Connections[1].m_lastState == TWS_Constants.EConnectionState.ECS_ESTABLISHED)
                                            {
                                                genericcco.m_Connections[1].m_callAction.UnHold = true;
                                            }
                                        }
                                    }
                                    break;
                                case TWS_Constants.EConnectionState.ECS_ACK:

                                    genericcco.m_Connections[1].m_callAction.Release = true;

                                    break;
                            }
                        }
                    }
                }
                else if (genericcco.m_ccoType == TWS_Constants.ECCoType.ECCOT_MONITOR_DEVICE)
                {
                    // Monitored connections are first all reset, then granted flags by state. A
                    // null or empty array is skipped.
                    if (genericcco.m_Connections != null && genericcco.m_Connections.Length > 0)
                    {
                        foreach (CGenericConnection genericConnection in genericcco.m_Connections)
                        {
                            if (genericConnection.m_callAction == null)
                            {
                                genericConnection.m_callAction = new CCallAction();
                            }

                            genericConnection.m_callAction.reset();
                        }

                        foreach (CGenericConnection genericConnection in genericcco.m_Connections)
                        {
                            switch (genericConnection.m_currentState)
                            {
                                case TWS_Constants.EConnectionState.ECS_ESTABLISHED:
                                    // Hold is withheld for PT_NONE and PT_VTI, and Recover is also
                                    // withheld for PT_NOM. Example: under PT_NOM an established
                                    // connection gets Hold and Release only, and under PT_VTI it
                                    // gets Release only.
                                    if (m_pbxType != TWS_Constants.EPbxType.PT_NONE && m_pbxType != TWS_Constants.EPbxType.PT_VTI)
                                    {
                                        genericConnection.m_callAction.Hold = true;
                                    }
                                    genericConnection.m_callAction.Release = true;
                                    if (m_pbxType != TWS_Constants.EPbxType.PT_NOM && m_pbxType != TWS_Constants.EPbxType.PT_NONE && m_pbxType != TWS_Constants.EPbxType.PT_VTI)
                                    {
                                        genericConnection.m_callAction.Recover = true;
                                    }
                                    break;

                                case TWS_Constants.EConnectionState.ECS_HELD:
                                    genericConnection.m_callAction.UnHold = true;
                                    break;

                                // An offered monitored connection can only be released.
                                case TWS_Constants.EConnectionState.ECS_OFFERED:
                                    genericConnection.m_callAction.Release = true;
                                    break;
                                    
                            }
                        }

                    }
                   
                }
            }
        }


        /// <summary>
        /// Returns true if any call object other than the one at index n is a CALL whose leg 0 is
        /// held, or is outbound and in delivered state. The scan visits the whole array without
        /// stopping early, and the result only ever changes from false to true. An empty array, or
        /// one holding only the object at n, returns false. Leg 0 of each other CALL object is read
        /// directly, so it must be present.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool allowTransferForEstablished(CGenericCCo[] genericccos, int n)
        {
            bool result = false;

            for (int i = 0; i < genericccos.Length; i++)
            {
                if (i != n && genericccos[i].m_ccoType == TWS_Constants.ECCoType.ECCOT_CALL)
                {
                    if (genericccos[i].m_Connections[0].m_currentState == TWS_Constants.EConnectionState.ECS_HELD ||
                        (genericccos[i].m_Connections[0].m_currentState == TWS_Constants.EConnectionState.ECS_DELIVERED && 
                        genericccos[i].m_Connections[0].m_connectionDirection == TWS_Constants.EConnectionDirection.ECD_OUTBOUND))
                    {
                        result = true;
                    }
                }    
            }

            return result;
        }

        /// <summary>
        /// Like allowTransferForEstablished, but only a held leg 0 on another CALL object counts.
        /// Example: [A established, B delivered outbound] with n = 1 returns false, so B is offered
        /// Release without Transfer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool allowTransferForDelivered(CGenericCCo[] genericccos, int n)
        {
            bool result = false;

            for (int i = 0; i < genericccos.Length; i++)
            {
                if (i != n && genericccos[i].m_ccoType == TWS_Constants.ECCoType.ECCOT_CALL)
                {
                    if (genericccos[i].m_Connections[0].m_currentState == TWS_Constants.EConnectionState.ECS_HELD)
                    {
                        result = true;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Starts from true and returns false if any call object other than the one at index n is a
        /// MONITOR_DEVICE in pending state. Call objects of other types are ignored. An array with
        /// no other entries returns true.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool allowActionsForConference(CGenericCCo[] genericccos, int n)
        {
            bool result = true;

            for (int i = 0; i < genericccos.Length; i++)
            {
                if (i != n && genericccos[i].m_ccoType == TWS_Constants.ECCoType.ECCOT_MONITOR_DEVICE)
                {
                    if (genericccos[i].m_ccoState == TWS_Constants.ECCoState.ECOS_PENDING)
                    {
                        result = false;
                    }
                }
            }

            return result;
        }
}

}
