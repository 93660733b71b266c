/*
 * Turns telephony-communication events (telComs) for one device into generic call objects and
 * outgoing events. onDeviceTelCom keys each telCom by the printable form of its CCO reference. It
 * creates or reuses a CGenericCCo and up to two CGenericConnection objects, held in the hashtables
 * p_telComs, p_genericCCos and p_genericConnections, and adjusts their states according to the
 * telCom type. It then publishes generic, web-client, queue and supervision events and prunes the
 * entries that ended. A pre-offering telCom with auto-answer first calls onPreOfferingTelCom,
 * which forwards, answers or rejects the call. onSupervisionTelCom and onSupervisorTelCom handle
 * only supervision-type telComs, building one supervision connection and sending it to the web
 * client and to generic listeners.
 */
using System;
using System.Collections;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using TWS_Constants;
using SelleNia;
using TWS_Database;
using TWS_Interfaces;
using TWS_Logger;
using Unigone.Asn1RT.Type;
using PopcV3.MODULEPOPC;
using Telvirex.TWS.GenericClass;
using System.ServiceModel;
using System.Collections.Generic;

namespace Telvirex.TWS.Server.VTI
{
    /// <summary>
    /// Device wrapper class for VTI (intern telephone connection).
    /// </summary>
    public partial class Device : CGenericDevice, IDevice
    {
        /// <summary>
        /// Function to receive asynchronous events from PopcV3.
        /// New telCom.
        /// </summary>
        /// <param name="telCom"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void onDeviceTelCom(TelComArgument telCom, EServiceDeviceType deviceType)
        {
            // The IN trace prints the telCom type as an integer. The matching OUT trace after the
            // catch runs only on paths that do not return early. The early returns are the dropped
            // call below, the CALLLOG_UPDATE reason, the supervision types and the STATE_UPDATE
            // branch.
            Prironor.Trace.ClTrace.WriteLine("[{0}] {{teb70jtmrl}} IN (telComType={1})", m_Device, ((Asn1EnumeratedType)telCom.telComType()).IntValue);
            // Every exception raised in the body is logged by writeException and swallowed, so the
            // caller never sees it. Any table or state changes made before the failure stay in
            // place.
            try
            {
                CGenericCCo myCCo = null;
                CGenericCCo myCCo2 = null;
                CGenericConnection myConnection1 = null;
                CGenericConnection myConnection2 = null;
                // When telephony presence is disabled, a call on com1 whose status equals 5 is
                // dropped before any table or field is touched.
                if (!CGenericDevice.TelephonyPresenceEnabled
                    && telCom.com1().IsComCall() && ((Call)telCom.com1().comCall()).Status == 5)
                    return;
                // The three tables are created lazily, so the first telCom handled by a device
                // allocates them.
                if (p_telComs == null) p_telComs = new Hashtable();
                if (p_genericConnections == null) p_genericConnections = new Hashtable();
                if (p_genericCCos == null) p_genericCCos = new Hashtable();

                // This id is the key for p_telComs and p_genericCCos. It is also the suffix of
                // connection keys: EConnectionNumber.c1.ToString() yields the enum name, so a CCO
                // printed as "42" gives "c142" for connection 1 and "c242" for connection 2.
                string myCcoId = ((Asn1Type)telCom.refCCO()).PrintableValue;
                // Only the latest telCom per CCO is kept; a later telCom for the same id
                // overwrites the earlier one.
                if (!p_telComs.ContainsKey(myCcoId)) p_telComs.Add(myCcoId, telCom);
                else p_telComs[myCcoId] = telCom;
                // Answer the incoming call after pre-offering 
                if (((Asn1EnumeratedType)telCom.telComStatus()).IntValue == (int)ETelComStatus.cPreOffering && m_preOfferingAutoAnswer)
                {
                    // The pre-offering handler forwards, answers or rejects the call. It runs
                    // before this telCom's CCo is added to p_genericCCos, so its CCo count does
                    // not yet include a new call. Processing then continues with the same telCom.
                    onPreOfferingTelCom(telCom);
                }
                // Speaker initialisation
                string myInitSpeaker;
                // The internal directory number is converted to text once and later passed to
                // setCalledSpeaker for both connections.
                byte[] myInitByte = ((Asn1OctetStringType)telCom.directoryNumber().internalNumber()).ByteArrayValue;
                ToolsBox.ByteToString(out myInitSpeaker, ref myInitByte);
                //Record active telcComStatus if telCom.status is connected or conferenced
                int myStatus = ((Asn1EnumeratedType)telCom.telComStatus()).IntValue;
                // A connected or conferenced telCom becomes the device's active one. The active
                // connection is looked up with "c1" plus the integer value of refCCO; a reference
                // of 42 gives the key "c142".
                if (myStatus == (int)ETelComStatus.cConnected || myStatus == (int)ETelComStatus.cConferenced)
                {
                    p_activeTelCom = telCom;
                    p_activeCCoId = myCcoId;
                    p_genericActiveConnection = getGenericConnection(EConnectionNumber.c1.ToString() + ((Asn1IntegerType)p_activeTelCom.refCCO()).IntValue);
                }

                if (myStatus == (int)ETelComStatus.cOffering)
                {
                    // The offering telCom is only recorded here and is not cleared by this method.
                    p_offeringTelCom = telCom;
                }

                // A new CCo gets m_conferenceBridgeId set to milliseconds since local midnight.
                // For example, 10:15:30.250 gives 36,000,000 + 900,000 + 30,000 + 250 =
                // 36,930,250. That value later serves as the call id passed to AnswerCall.
                if (!p_genericCCos.ContainsKey(myCcoId))
                {
                    myCCo = new CGenericCCo();
                    myCCo.m_conferenceBridgeId = (DateTime.Now.Hour * 3600 * 1000) + (DateTime.Now.Minute * 60 * 1000) + (DateTime.Now.Second * 1000) + (DateTime.Now.Millisecond);
                    p_genericCCos.Add(myCcoId, myCCo);
                }
                else myCCo = (CGenericCCo)p_genericCCos[myCcoId];
                // The type is read before updateCCo runs, so the switch cases below compare
                // against the type the CCo held before this telCom.
                ECCoType myCCoType = myCCo.m_ccoType;
                updateCCo(ref telCom, ref myCCo);

                //Connection Management
                string myConnectionKey1 = null;
                string myConnectionKey2 = null;

                // Each case fills myConnection1 and myConnection2 from com1 and com2. Later code
                // dereferences myConnection1 in several places, so most cases rely on com1
                // carrying a call.
                switch (((Asn1EnumeratedType)telCom.telComType()).IntValue)
                {
                    //Transfer progress
                    #region [case ETelComType.cOneStep]
                    case (int)ETelComType.cOneStep:
                        // Transfer progress: connection 1 is refreshed from com1 only when com1 is
                        // a call.
                        if (telCom.com1().IsComCall())
                        {
                            // ------------------------ 
                            // Connection1 update 
                            // ------------------------
                            myConnectionKey1 = EConnectionNumber.c1.ToString() + myCcoId;
                            myConnection1 = updateConnection(myConnectionKey1, telCom.com1(), null);
                        }
                        // When the CCo was a conference, listeners first get a snapshot in which
                        // both connections are disconnected with reason TRANSFERRED and the CCo is
                        // in state NONE. After the send, connection 1 gets its state and reason
                        // back plus the RESET_DEVICE event reason, and the CCo state and type are
                        // restored. Connection 2 is not restored here.
                        if (myCCoType == ECCoType.CCOTYPE_CONFERENCE)
                        {
                            // ------------------------ 
                            //  Get Connection2
                            // ------------------------
                            myConnectionKey2 = EConnectionNumber.c2.ToString() + myCcoId;
                            myConnection2 = getConnection(myConnectionKey2);
                            EConnectionState myTMP2 = myConnection1.m_currentState;
                            EConnectionState myTMP3 = myConnection2.m_currentState;
                            EStateReason myTMP4 = myConnection1.m_currentReason;
                            EStateReason myTMP5 = myConnection2.m_currentReason;
                            ECCoState myTMP6 = myCCo.m_ccoState;
                            ECCoType myTMP7 = myCCo.m_ccoType;
                            myConnection1.m_currentState = EConnectionState.STATE_DISCONNECT;
                            myConnection2.m_currentState = EConnectionState.STATE_DISCONNECT;
                            myConnection1.m_currentReason = EStateReason.TRANSFERRED;
                            myConnection2.m_currentReason = EStateReason.TRANSFERRED;
                            updateCCoConnections(ref myCCo);
                            myCCo.m_ccoState = ECCoState.NONE;
                            myCCo.m_ccoType = ECCoType.CCOTYPE_CONFERENCE;
                            sendGenericEvent(genericCCos);
                            myConnection1.m_currentState = myTMP2;
                            myConnection1.m_currentReason = myTMP4;
                            myConnection1.m_eventReason = EEventReason.RESET_DEVICE;
                            myCCo.m_ccoState = myTMP6;
                            myCCo.m_ccoType = myTMP7;
                        }
                        if (telCom.HasCom2() && telCom.com2().IsComCall())
                        {
                            // ------------------------ 
                            // Connection2 update 
                            // ------------------------
                            myConnectionKey2 = EConnectionNumber.c2.ToString() + myCcoId;
                            // Connection 2 is refreshed only when com2 exists and is a call; the
                            // extra false argument is passed through to updateConnection.
                            myConnection2 = updateConnection(myConnectionKey2, telCom.com2(), null, false);
                        }
                        // A CALLLOG_UPDATE reason ends handling here: no event is sent and nothing
                        // is pruned.
                        updateConnectionCallAction(myConnection1, telCom);
                        if (myConnection1.m_currentReason == EStateReason.CALLLOG_UPDATE)
                            return;
                        // A CALLREQUEST reason is replaced by the reason derived from the remote
                        // user's status. If that yields SEND_ACP_TRANS_FAIL, the connection is
                        // treated as incoming.
                        if (myConnection1.m_currentReason == EStateReason.CALLREQUEST)
                        {
                            myConnection1.m_currentReason = getStateReason(((RemoteUser)((Call)telCom.com1().comCall()).remoteUser()).status());
                            if (myConnection1.m_currentReason == EStateReason.SEND_ACP_TRANS_FAIL)
                            {
                                myConnection1.m_connectionDirection = EConnectionDirection.DIR_INCOMING;
                            }
                        }
                        break;
                    #endregion
                    //Consultation progress
                    #region [case ETelComType.cConsulted]
                    case (int)ETelComType.cConsulted:
                        // Consultation progress: both connections are refreshed, each only when
                        // its com side carries a call.
                        if (telCom.com1().IsComCall())
                        {
                            myConnectionKey1 = EConnectionNumber.c1.ToString() + myCcoId;
                            myConnection1 = updateConnection(myConnectionKey1, telCom.com1(), null);
                        }
                        if (telCom.com2().IsComCall())
                        {
                            myConnectionKey2 = EConnectionNumber.c2.ToString() + myCcoId;
                            myConnection2 = updateConnection(myConnectionKey2, telCom.com2(), null);
                        }
                        // For a former conference, the type stays CONFERENCE when both legs are
                        // active. Otherwise the same disconnected/TRANSFERRED snapshot is
                        // published with empty call actions. Here both connections and the CCo are
                        // then restored, but the call actions stay empty.
                        if (myCCoType == ECCoType.CCOTYPE_CONFERENCE)
                        {
                            if (myConnection1.m_currentState == EConnectionState.STATE_ACTIVE && myConnection2.m_currentState == EConnectionState.STATE_ACTIVE)
                            {
                                myCCo.m_ccoType = ECCoType.CCOTYPE_CONFERENCE;
                            }
                            else
                            {
                                EConnectionState myTMP2 = myConnection1.m_currentState;
                                EConnectionState myTMP3 = myConnection2.m_currentState;
                                EStateReason myTMP4 = myConnection1.m_currentReason;
                                EStateReason myTMP5 = myConnection2.m_currentReason;
                                ECCoState myTMP6 = myCCo.m_ccoState;
                                ECCoType myTMP7 = myCCo.m_ccoType;
                                myConnection1.m_currentState = EConnectionState.STATE_DISCONNECT;
                                myConnection2.m_currentState = EConnectionState.STATE_DISCONNECT;
                                myConnection1.m_currentReason = EStateReason.TRANSFERRED;
                                myConnection2.m_currentReason = EStateReason.TRANSFERRED;
                                updateCCoConnections(ref myCCo);
                                myCCo.m_ccoState = ECCoState.NONE;
                                myCCo.m_ccoType = ECCoType.CCOTYPE_CONFERENCE;
                                myConnection1.m_callAction = new CCallAction();
                                myConnection2.m_callAction = new CCallAction();
                                sendGenericEvent(genericCCos);
                                myConnection1.m_currentState = myTMP2;
                                myConnection2.m_currentState = myTMP3;
                                myConnection1.m_currentReason = myTMP4;
                                myConnection2.m_currentReason = myTMP5;
                                myCCo.m_ccoState = myTMP6;
                                myCCo.m_ccoType = myTMP7;
                            }
                        }
                        // The telCom's call action goes to connection 1 if its previous state was
                        // NEW, otherwise to connection 2. The other connection gets an empty
                        // CCallAction, so only one leg carries an action.
                        if (myConnection1.m_lastState == EConnectionState.STATE_NEW)
                        {
                            updateConnectionCallAction(myConnection1, telCom);
                            myConnection2.m_callAction = new CCallAction();
                        }
                        else
                        {
                            updateConnectionCallAction(myConnection2, telCom);
                            myConnection1.m_callAction = new CCallAction();
                        }
                        break;
                    #endregion
                    //Call received (new connection) OR conference/transfering success
                    #region [case ETelComType.cNew]
                    case (int)ETelComType.cNew:
                        // New call or completed conference/transfer: connection 2 is built
                        // whenever com2 is present, without checking that it is a call.
                        if (telCom.com1() != null)
                        {
                            myConnectionKey1 = EConnectionNumber.c1.ToString() + myCcoId;
                            myConnection1 = updateConnection(myConnectionKey1, telCom.com1(), null);
                        }
                        if (telCom.HasCom2())
                        {
                            myConnectionKey2 = EConnectionNumber.c2.ToString() + myCcoId;
                            myConnection2 = updateConnection(myConnectionKey2, telCom.com2(), null);
                        }
                        // If the CCo was a plain call, that call is first announced as ended. Both
                        // legs are disconnected, their actions cleared and the CCo set to NONE.
                        // When the name service is enabled the connections are saved, and then the
                        // collection is published.
                        if (myCCoType == ECCoType.CCOTYPE_CALL)
                        {
                            myConnection1.m_currentState = EConnectionState.STATE_DISCONNECT;
                            if (myConnection2 != null) myConnection2.m_currentState = EConnectionState.STATE_DISCONNECT;
                            myConnection1.m_callAction = new CCallAction();
                            if (myConnection2 != null) myConnection2.m_callAction = new CCallAction();
                            updateCCoConnections(ref myCCo);
                            myCCo.m_ccoState = ECCoState.NONE;
                            if (isNameServiceEnable)
                            {
                                CGenericConnection.save(myConnection1, false);
                                if (myConnection2 != null) CGenericConnection.save(myConnection2, false);
                            }
                            sendGenericEvent(genericCCos);
                        }
                        // The CCo is then reset as a new conference with both legs in STATE_NEW,
                        // so the next steps treat it as freshly created.
                        myCCo.m_ccoState = ECCoState.STATE_NEW;
                        myCCo.m_ccoType = ECCoType.CCOTYPE_CONFERENCE;
                        myConnection1.m_currentState = EConnectionState.STATE_NEW;
                        if (myConnection2 != null) myConnection2.m_currentState = EConnectionState.STATE_NEW;
                        updateConnectionCallAction(myConnection1, telCom);
                        break;
                    #endregion
                    //Supervision device call / Supervised by device call
                    #region [case ETelComType.cSupervision & cSupervisor]
                    case (int)ETelComType.cSupervision:
                    case (int)ETelComType.cSupervisor:
                        // Supervision telComs only produce a supervision connection for the web
                        // client. The method returns without generic events, pruning or the OUT
                        // trace.
                        if (telCom.com1() != null)
                        {
                            var connectionKey = EConnectionNumber.c1.ToString() + myCcoId;
                            var conSup = updateSupervisionConnection(connectionKey, telCom);
                            WebClientSendSupervisionEvent(ref conSup);
                            return;
                        }
                        break;
                    #endregion
                    //Clear
                    #region [case ETelComType.cNull]
                    case (int)ETelComType.cNull:
                        // Clear: a connection is refreshed only if it already exists in
                        // p_genericConnections; otherwise it stays null.
                        if (telCom.com1() != null)
                        {
                            myConnectionKey1 = EConnectionNumber.c1.ToString() + myCcoId;
                            if (p_genericConnections.ContainsKey(myConnectionKey1))
                            {
                                myConnection1 = updateConnection(myConnectionKey1, telCom.com1(), null);
                            }
                        }
                        if (telCom.HasCom2() && telCom.com2().IsComCall())
                        {
                            myConnectionKey2 = EConnectionNumber.c2.ToString() + myCcoId;
                            if (p_genericConnections.ContainsKey(myConnectionKey2))
                            {
                                myConnection2 = updateConnection(myConnectionKey2, telCom.com2(), null);
                            }
                        }
                        updateConnectionCallAction(myConnection1, telCom);
                        break;
                    #endregion
                    default: break;
                }
                // CCo connections are recomputed after the per-type state changes, so the CCo
                // reflects the legs as they are now.
                updateCCoConnections(ref myCCo);

                // In STATE_UPDATE, only this CCo is sent, not the whole collection, and the method
                // returns before any pruning or supervision update.
                if (myCCo.m_ccoState == ECCoState.STATE_UPDATE)
                {
                    myConnection1.updateGenericUser();
                    sendGenericEvent(myCCo);
                    return;
                }
                // Post-processing for connection 1. An incoming connection skips the speaker
                // refresh and the web-client event but still goes through call-log statistics.
                if (myConnection1 != null)
                {
                    // Update associated queue connection
                    if (queueGuid != null)
                        myConnection1.m_queueGuid = queueGuid;

                    // setCurrentState runs before the INCOMING test, so the test sees the state it
                    // computes.
                    myConnection1.setCurrentState();
                    if (myConnection1.m_currentState != EConnectionState.STATE_INCOMING)
                    {
                        updateConversationSpeakers(myConnection1);
                        myConnection1.updateGenericUser();
                        myConnection1.setCalledSpeaker(m_domainGuid, myConnection1.m_connectionDirection, myInitSpeaker);
                        if (this != null)
                        {
                            WebClientSendConnectionEvent(myConnection1);
                        }
                    }
                    setSpeakerCallLogForStats(ref myConnection1);
                }
                // Connection 2 goes through the same steps, except for the queue guid.
                if (myConnection2 != null)
                {
                    myConnection2.setCurrentState();
                    if (myConnection2.m_currentState != EConnectionState.STATE_INCOMING)
                    {
                        updateConversationSpeakers(myConnection2);
                        myConnection2.updateGenericUser();
                        myConnection2.setCalledSpeaker(m_domainGuid, myConnection2.m_connectionDirection, myInitSpeaker);
                        if (this != null)
                        {
                            WebClientSendConnectionEvent(myConnection2);
                        }
                    }
                    setSpeakerCallLogForStats(ref myConnection2);
                }
                // When the TERMINAL_TRANSFER action is permitted and the second remote user is not
                // IDLE, a separate CCo is built. Its id is EPrefix.cTT plus the CCo id, its state
                // is FACTEL and its type TERM_TRANSFERT. It holds one held, outgoing connection
                // whose speaker is the second remote user's number.
                if (isFactelActionOk(ref telCom, (int)EFactelActionId.TERMINAL_TRANSFER))
                {
                    if (((RemoteUser)((Call)telCom.com1().comCall()).remoteUser2()).status() != (int)ECallStatus.IDLE)
                    {
                        myCCo2 = new CGenericCCo();
                        myCCo2.m_ccoId = EPrefix.cTT + myCCo.m_ccoId;
                        myCCo2.m_ccoState = ECCoState.STATE_FACTEL;
                        myCCo2.m_ccoType = ECCoType.CCOTYPE_TERM_TRANSFERT;
                        CGenericConnection myConnection3 = new CGenericConnection();
                        string myConnectionKey3 = EConnectionNumber.c1.ToString() + myCCo2.m_ccoId;
                        myConnection3 = updateConnection(myConnectionKey3, telCom.com1(), null);
                        myConnection3.m_currentState = EConnectionState.STATE_HELD;
                        // setSpeaker receives the direction returned by updateConnection;
                        // DIR_OUTGOING is assigned only afterwards.
                        myConnection3.setSpeaker(0, m_domainGuid, myConnection3.m_connectionDirection, getRemoteUserNumber(((Call)telCom.com1().comCall()).remoteUser2()));
                        updateConversationSpeakers(myConnection3);
                        myConnection3.updateGenericUser();
                        myConnection3.m_connectionDirection = EConnectionDirection.DIR_OUTGOING;
                        myCCo2.m_Connections = new CGenericConnection[1];
                        myCCo2.m_Connections[0] = myConnection3;
                        // A CCo already stored with this prefixed id is replaced by the new one.
                        p_genericCCos[myCCo2.m_ccoId] = myCCo2;
                    }
                }
                else if (p_genericCCos.ContainsKey(EPrefix.cTT + myCCo.m_ccoId))
                {
                    // Without that action, an existing terminal-transfer CCo is closed. Its state
                    // and type become NONE and its single connection is disconnected and logged.
                    // It is removed from the table further down because its state is NONE.
                    myCCo2 = (CGenericCCo)p_genericCCos[EPrefix.cTT + myCCo.m_ccoId];
                    myCCo2.m_ccoState = ECCoState.NONE;
                    myCCo2.m_ccoType = ECCoType.CCOTYPE_NONE;
                    CGenericConnection myCurrentConnection = myCCo2.m_Connections[0];
                    myCurrentConnection.m_currentState = EConnectionState.STATE_DISCONNECT;
                    updateConverssationCallLog(myCurrentConnection);
                }
                // The whole CCo collection is published and also handed to OnDeviceEvent
                // subscribers, if there are any.
                sendGenericEvent(genericCCos);
                if (OnDeviceEvent != null)
                {
                    OnDeviceEvent(genericCCos);
                }

                // DSCR devices additionally get a sound event carrying the current ring tone.
                if (m_DeviceType == EServiceDeviceType.DEV_DSCR)
                {
                    CGenericSoundEvent oSoundEvent = new CGenericSoundEvent(m_currentRingTone);
                    sendGenericEvent(oSoundEvent);
                }

                // Send a IVR queue event with the new state of the IVR connection
                if (queueGuid != null)
                {
                    // The extra trace is written only for the device whose id equals this literal;
                    // the queue event below is sent for every queued device.
                    if (m_Device == "153203")
                    {
                        Prironor.Trace.ClTrace.WriteLine("[{0}] {{teb9kz81xi}} OUT (telComType={1})", m_Device, ((Asn1EnumeratedType)telCom.telComType()).IntValue);
                    }
                    sendGenericQueueEvent(myConnection1);
                }

                // Pruning for connection 1. A disconnected connection has its call log updated,
                // stops being the active connection if the ids match and is removed from
                // m_Delivered. It leaves p_genericConnections unless its reason is TRANSFERRED, in
                // which case it stays in the table.
                if (myConnection1 != null)
                {
                    if (myConnection1.m_currentState == EConnectionState.STATE_DISCONNECT)
                    {
                        updateConverssationCallLog(myConnection1);

                        if ((p_genericActiveConnection != null) && (p_genericActiveConnection.m_connectionId == myConnection1.m_connectionId))
                        {
                            p_genericActiveConnection = null;
                        }

                        if (m_Delivered.Contains(myConnection1))
                        {
                            m_Delivered.Remove(myConnection1);
                        }
                        if (myConnection1.m_currentReason != EStateReason.TRANSFERRED)
                        {
                            p_genericConnections.Remove(myConnection1.m_connectionId);
                        }
                    }
                    else if (myConnection1.m_currentState == EConnectionState.STATE_ENTERED)
                    {
                        // An entered connection is cleared at once only when m_disconnectAutoclear
                        // is set.
                        if (m_disconnectAutoclear)
                            ClearConnection(myConnection1.m_connectionId);
                    }
                    else if (myConnection1.m_currentState == EConnectionState.STATE_HELD && myConnection1.m_connectionDirection == EConnectionDirection.DIR_INCOMING
                        && myConnection1.genericForwardedUser == null && myConnection1.genericLastRedirectedUser == null && myConnection1.m_Users != null && myConnection1.m_Users.Length == 1)
                    {
                        // A held incoming call with exactly one user and no forwarded or
                        // redirected user records that user's raw number as the last called
                        // number.
                        this.m_lastCalledNumber = myConnection1.m_Users[0].m_rawUserNumber;
                    }
                }

                // Connection 2 follows the same pruning rules, without the ENTERED auto-clear
                // branch.
                if (myConnection2 != null)
                {
                    if (myConnection2.m_currentState == EConnectionState.STATE_DISCONNECT)
                    {
                        updateConverssationCallLog(myConnection2);

                        if ((p_genericActiveConnection != null) && (p_genericActiveConnection.m_connectionId == myConnection2.m_connectionId))
                        {
                            p_genericActiveConnection = null;
                        }

                        if (m_Delivered.Contains(myConnection2))
                        {
                            m_Delivered.Remove(myConnection2);
                        }
                        if (myConnection2.m_currentReason != EStateReason.TRANSFERRED)
                        {
                            p_genericConnections.Remove(myConnection2.m_connectionId);
                        }
                    }
                    else if (myConnection2.m_currentState == EConnectionState.STATE_HELD && myConnection2.m_connectionDirection == EConnectionDirection.DIR_INCOMING
                        && myConnection2.genericForwardedUser == null && myConnection2.genericLastRedirectedUser == null && myConnection2.m_Users != null && myConnection2.m_Users.Length == 1)
                    {
                        this.m_lastCalledNumber = myConnection2.m_Users[0].m_rawUserNumber;
                    }

                    // This connection was detected as a new one, whereas it was already created
                    if (myConnection1 != null && myConnection1.m_currentState == EConnectionState.STATE_DISCONNECT
                        && myConnection2.m_currentState != EConnectionState.STATE_DISCONNECT)
                    {
                        // When connection 1 ended but connection 2 lives on, connection 2 is
                        // re-keyed under connection 1's id. If the legs were stored as A and B,
                        // afterwards only A exists and it holds connection 2.
                        p_genericConnections.Remove(myConnection2.m_connectionId);
                        myConnection2.m_connectionId = myConnection1.m_connectionId;
                        p_genericConnections[myConnection2.m_connectionId] = myConnection2;
                    }
                }

                // Update Supervision connections and CCo state
                if (myConnection1 != null && CGenericDevice.TelephonyPresenceEnabled)
                {
                    // With telephony presence enabled, supervisors get connection 1's state
                    // together with the CCo state computed above.
                    Prironor.Trace.ClTrace.WriteLine("[{0}] {{tebbuskba3}} (state={1},ccoState={2})", m_Device, myConnection1.m_currentState, myCCo.m_ccoState);
                    this.sendGenericSupervisionEvent(myConnection1, myCCo.m_ccoState);
                }
                if (myCCo2 != null && myCCo2.m_ccoState == ECCoState.NONE)
                {
                    // The terminal-transfer CCo is dropped once its state is NONE, which happens
                    // when the transfer action no longer applies.
                    p_genericCCos.Remove(EPrefix.cTT + myCCo.m_ccoId);
                }

                if (myCCo.m_ccoState == ECCoState.NONE)
                {
                    // A CCo in state NONE is removed together with its stored telCom, so a later
                    // telCom with the same reference starts with a new CCo and a new bridge id.
                    p_genericCCos.Remove(myCCo.m_ccoId);
                    p_telComs.Remove(myCCo.m_ccoId);
                }

                if (p_genericConnections.Count == 0)
                {
                    CGenericConnection oConnection = null;
                    // When no connections remain, a null connection is passed to
                    // WebClientSendConnectionEvent.
                    WebClientSendConnectionEvent(oConnection);
                }
                if (m_autoAnswerFrom != null)
                {
                    // Auto-answer applies only to a CCo in FACTEL state. It compares the last
                    // redirected user of the first connection, or otherwise its first user, with
                    // m_autoAnswerFrom.
                    if (myCCo.m_ccoState == ECCoState.STATE_FACTEL)
                    {
                        if (myCCo.m_Connections[0].genericLastRedirectedUser != null)
                        {
                            if (myCCo.m_Connections[0].genericLastRedirectedUser.m_internalPublicUserNumber == m_autoAnswerFrom)
                            {
                                m_autoAnswerFrom = null;
                                // On a match, the target is cleared first, then AnswerCall runs on
                                // a separate task with the bridge id as text. The lambda captures
                                // myCCo, so the id is read when the task runs.
                                var t = new Task(() => AnswerCall(myCCo.m_conferenceBridgeId.ToString()));
                                t.Start();
                            }
                        }
                        else if (myCCo.m_Connections[0].m_Users[0] != null)
                        {
                            if (myCCo.m_Connections[0].m_Users[0].m_internalPublicUserNumber == m_autoAnswerFrom)
                            {
                                m_autoAnswerFrom = null;
                                var t = new Task(() => AnswerCall(myCCo.m_conferenceBridgeId.ToString()));
                                t.Start();
                            }
                        }
                    }
                }
                // The auto-answer target is cleared after every telCom that gets this far, so it
                // only ever applies to the next processed event.
                m_autoAnswerFrom = null;
            }
            catch (Exception e)
            {
                // The tag identifies this catch site in the log.
                writeException(e, "{teb6qx8iof}");
            }
            // Reports how many CCos and connections remain after this telCom.
            Prironor.Trace.ClTrace.WriteLine("[{0}] {{teb9alykdt}} OUT (nbCco={1},nbConn={2})", m_Device, p_genericCCos.Count, p_genericConnections.Count);
        }

        /// <summary>
        /// Function to receive asynchronous events from PopcV3.
        /// When we receive notification before a new incoming call
        /// Used to check if we have to do something before isOffering notif.
        /// </summary>
        /// <param name="telCom"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void onPreOfferingTelCom(TelComArgument telCom)
        {
            // Forward settings are tried in a fixed order: immediate, busy, then no-answer, each
            // as all/internal/external. The first matching non-empty target wins and the method
            // returns. The unconditional variant of each group is checked before its internal and
            // external variants.
            if(m_forwardInfo != null)
            {
                if (m_forwardInfo.Imm != null && m_forwardInfo.Imm != string.Empty)
                {
                    AcceptOfferingCallWithForwardInfo(ref telCom, m_forwardInfo.Imm, 0, (int)EForwardId.IMM);
                    return;
                }
                // A caller counts as internal when its number is no longer than the device number.
                // With device "1234", a 4-digit caller is internal and a 10-digit caller is
                // external.
                if (m_forwardInfo.ImmInt != null && m_forwardInfo.ImmInt != string.Empty && getRemoteUserNumber(((Call)telCom.com1().comCall()).remoteUser()).Length <= this.m_Device.Length)
                {
                    AcceptOfferingCallWithForwardInfo(ref telCom, m_forwardInfo.ImmInt, 0, (int)EForwardId.IMM_INT);
                    return;
                }
                if (m_forwardInfo.ImmExt != null && m_forwardInfo.ImmExt != string.Empty && getRemoteUserNumber(((Call)telCom.com1().comCall()).remoteUser()).Length > this.m_Device.Length)
                {
                    AcceptOfferingCallWithForwardInfo(ref telCom, m_forwardInfo.ImmExt, 0, (int)EForwardId.IMM_EXT);
                    return;
                }
                // Busy means at least one connection already exists in p_genericConnections.
                if (m_forwardInfo.Busy != null && m_forwardInfo.Busy != string.Empty && p_genericConnections.Count >= 1)
                {
                    AcceptOfferingCallWithForwardInfo(ref telCom, m_forwardInfo.Busy, 0, (int)EForwardId.BUSY);
                    return;
                }
                if (m_forwardInfo.BusyInt != null && m_forwardInfo.BusyInt != string.Empty && p_genericConnections.Count >= 1 && getRemoteUserNumber(((Call)telCom.com1().comCall()).remoteUser()).Length <= this.m_Device.Length)
                {
                    AcceptOfferingCallWithForwardInfo(ref telCom, m_forwardInfo.BusyInt, 0, (int)EForwardId.BUSY_INT);
                    return;
                }
                if (m_forwardInfo.BusyExt != null && m_forwardInfo.BusyExt != string.Empty && p_genericConnections.Count >= 1 && getRemoteUserNumber(((Call)telCom.com1().comCall()).remoteUser()).Length > this.m_Device.Length)
                {
                    this.AcceptOfferingCallWithForwardInfo(ref telCom, m_forwardInfo.BusyExt, 0, (int)EForwardId.BUSY_EXT);
                    return;
                }
                if (m_forwardInfo.NoAns != null && m_forwardInfo.NoAns != string.Empty)
                {
                    // No-answer forwards pass a delay argument of 1500 where the immediate and
                    // busy forwards pass 0.
                    AcceptOfferingCallWithForwardInfo(ref telCom, m_forwardInfo.NoAns, 1500, (int)EForwardId.NOANSWER);
                    return;
                }
                if (m_forwardInfo.NoAnsInt != null && m_forwardInfo.NoAnsInt != string.Empty && getRemoteUserNumber(((Call)telCom.com1().comCall()).remoteUser()).Length <= this.m_Device.Length)
                {
                    this.AcceptOfferingCallWithForwardInfo(ref telCom, m_forwardInfo.NoAnsInt, 1500, (int)EForwardId.NOANSWER_INT);
                    return;
                }
                if (m_forwardInfo.NoAnsExt != null && m_forwardInfo.NoAnsExt != string.Empty && getRemoteUserNumber(((Call)telCom.com1().comCall()).remoteUser()).Length > this.m_Device.Length)
                {
                    this.AcceptOfferingCallWithForwardInfo(ref telCom, m_forwardInfo.NoAnsExt, 1500, (int)EForwardId.NOANSWER_EXT);
                    return;
                }

                // With no forward target, the call is answered when there are no CCos or when
                // m_ccoNumber exceeds their count; otherwise it is rejected. With m_ccoNumber 2,
                // one CCo leads to an answer and two lead to a rejection.
                if (this.p_genericCCos.Count == 0)
                {
                    this.AnswerOfferingCall(ref telCom);
                    return;
                } 
                else if (this.m_ccoNumber > this.p_genericCCos.Count)
                {
                    this.AnswerOfferingCall(ref telCom);
                    return;
                }
                this.RejectOfferingCall(ref telCom);
            } 
            else
            {
                // Without forward info, the same capacity rule alone decides between answering and
                // rejecting.
                if (this.p_genericCCos.Count == 0)
                {
                    AnswerOfferingCall(ref telCom);
                } 
                else if (this.m_ccoNumber > this.p_genericCCos.Count)
                {
                    AnswerOfferingCall(ref telCom);
                }
                else
                RejectOfferingCall(ref telCom);
            }            
        }

        /// <summary>
        /// Function to receive asynchronous events from PopcV3.
        /// New telCom.
        /// </summary>
        /// <param name="telCom"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void onSupervisionTelCom(TelComArgument telCom)
        {
            // Only supervision-type telComs are acted on; every other type is ignored after the
            // trace.
            Prironor.Trace.ClTrace.WriteLine("[{0}] {{tebaooz290}} IN (telComType={1})", m_Device, ((Asn1EnumeratedType)telCom.telComType()).IntValue);
            string myCcoId = ((Asn1Type)telCom.refCCO()).PrintableValue;
            // Response from a SUPERVISION device call
            switch (((Asn1EnumeratedType)telCom.telComType()).IntValue)
            {
                #region [cSupervision & cSupervisor]
                case (int)ETelComType.cSupervision:
                case (int)ETelComType.cSupervisor:
                    if (telCom.com1() != null)
                    {
                        var connectionKey = EConnectionNumber.c1.ToString() + myCcoId;
                        var conSup = updateSupervisionConnection(connectionKey, telCom);
                        WebClientSendSupervisionEvent(ref conSup);
                        // After the web-client event, a set supervisorGuid routes the connection
                        // as a supervision event. Otherwise it becomes a generic event, unless
                        // VTIXMLCallSupervisionOfIntercomOnly is set, in which case nothing more
                        // is sent.
                        if (!string.IsNullOrEmpty(supervisorGuid))
                        {
                            sendGenericSupervisionEvent(conSup);
                        }
                        else if (!VTIXMLCallSupervisionOfIntercomOnly)
                        {
                            sendGenericEvent(conSup);
                        }
                    }
                    break;
                #endregion
                default:
                    break;
            }
        }

        /// <summary>
        /// Function to receive asynchronous events from PopcV3.
        /// New telCom.
        /// </summary>
        /// <param name="telCom"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void onSupervisorTelCom(TelComArgument telCom)
        {
            // Handles supervision-type telComs on the supervisor side; other types are ignored.
            Prironor.Trace.ClTrace.WriteLine("[{0}] {{tebfseuc8h}} IN (telComType={1})", m_Device, ((Asn1EnumeratedType)telCom.telComType()).IntValue);
            string myCcoId = ((Asn1Type)telCom.refCCO()).PrintableValue;
            // Response from a SUPERVISION device call
            switch (((Asn1EnumeratedType)telCom.telComType()).IntValue)
            {
                #region [cSupervision & cSupervisor]
                case (int)ETelComType.cSupervision:
                case (int)ETelComType.cSupervisor:
                    if (telCom.com1() != null)
                    {
                        var connectionKey = EConnectionNumber.c1.ToString() + myCcoId;
                        var conSup = updateSupervisionConnection(connectionKey, telCom);
                        // m_UserGuid is switched to each intercom user's key in turn, so each
                        // generic send is made while it holds that user's key. The original value
                        // is put back afterwards, before the web-client event.
                        string savedUserGuid = m_UserGuid;
                        foreach (DictionaryEntry entry in m_intercomUsers)
                        {
                            m_UserGuid = (string)entry.Key;
                            sendGenericEvent(conSup);
                        }
                        m_UserGuid = savedUserGuid;
                        WebClientSendSupervisionEvent(ref conSup);
                    }
                    break;
                #endregion
                default:
                    break;
            }
        }
    }
}
