/*
 * Turns call-state reports received as PopcV3 telCom arguments into generic connection state, and
 * sends call and number actions back to the switch as PopcV3 telCom invoke PDUs.
 * updateConnectionInfo maps a call's status and its remote users onto a CGenericConnection and
 * keeps the device's m_Delivered and m_Held lists in step with that state.
 * updateSupervisionConnection uses it to build supervision records for other devices, after asking
 * IsDeviceUserSupervised whether that device is already followed elsewhere. The SendAction methods
 * write an action list into the caller's telCom argument and send it through the shared m_pdu
 * object, locking the device and then the PDU.
 */
using PopcV3;
using PopcV3.MODULEPOPC;
using System;
using System.Collections.Generic;
using System.Text;

using TWS_Constants;
using Telvirex.TWS.GenericClass;

using ASBase = Unigone.Asn1RT.Type;
using Roslib = PopcV3.Remote_Operations_Information_Objects;
using Stubdefs = PopcV3.MODULEPOPC;

namespace Telvirex.TWS.Server.VTI
{
    public partial class Device : CGenericDevice, IDevice
    {
        /// <summary>
        /// Rebuilds state, reason, direction and speakers of one connection from com and, when
        /// given, a second call com2 that fills speaker slot 1. isSupervision stops delivered
        /// connections from being added to m_Delivered, though they can still be removed from it.
        /// Nothing changes unless com is a call.
        /// </summary>
        private void updateConnectionInfo(PopcV3.MODULEPOPC.Com com, PopcV3.MODULEPOPC.Com com2, ref CGenericConnection connection, bool isSupervision)
        {
            // Locking the connection serialises updates to the same connection, including the
            // m_Delivered and m_Held changes made further down.
            lock (connection)
            {
                // The previous state is saved before any branch runs, so m_lastState is set even
                // when com is not a call or its status matches no case.
                connection.m_lastState = connection.m_currentState;

                if (com.IsComCall())
                {
                    // Only status 2 asks the remote user's status for the state through
                    // getUserStatus. The other handled statuses set the state directly, and an
                    // unmatched value leaves the old state in place.
                    switch (((Unigone.Asn1RT.Type.Asn1EnumeratedType)com.comCall().status()).IntValue)
                    {
                        case 2:
                            connection.m_currentState = this.getUserStatus(com.comCall().remoteUser().status());
                            break;

                        case 0:
                        case 4:
                            connection.m_currentState = EConnectionState.eConnectionState_done;
                            break;

                        // A held connection is added to m_Held at most once, and only here. Any
                        // later update with another state removes it below.
                        case 3:
                            connection.m_currentState = EConnectionState.eConnectionState_held;

                            if (!m_Held.Contains(connection))
                                m_Held.Add(connection);

                            break;

                        case 5:
                            connection.m_currentState = EConnectionState.eConnectionState_queued;
                            break;

                        // Status 1 is the only place that marks the connection as incoming. That
                        // direction is then passed to setSpeaker, setLastRedirectedSpeaker and
                        // setForwardedSpeaker.
                        case 1:
                            connection.m_currentState = EConnectionState.eConnectionState_delivered;
                            connection.m_connectionDirection = EConnectionDirection.eConnectionDirection_Incoming;
                            if (!isSupervision)
                                if (!m_Delivered.Contains(connection))
                                    m_Delivered.Add(connection);
                            break;
                    }

                    // The reason is taken from the remote user's status for every handled call
                    // status, not only for status 2.
                    connection.m_currentReason = this.getStateReason(com.comCall().RemoteUser.status());

                    // List bookkeeping runs after the switch, so a connection stays in m_Delivered
                    // or m_Held only while the state from this update matches that list.
                    if (connection.m_currentState != EConnectionState.eConnectionState_delivered)
                    {
                        if (m_Delivered.Contains(connection))
                            m_Delivered.Remove(connection);
                    }

                    if (connection.m_currentState != EConnectionState.eConnectionState_held)
                    {
                        if (m_Held.Contains(connection))
                            m_Held.Remove(connection);
                    }

                    // This override comes after the list bookkeeping. For example, call status 3
                    // with remote user status 5 sets held, keeps the connection in m_Held, and
                    // then ends in stationHeld.
                    if (connection.m_currentReason == EStateReason.eStateReason_hold)
                    {
                        connection.m_currentState = EConnectionState.eConnectionState_stationHeld;
                    }

                    if (com.comCall().RemoteUser != null)
                    {
                        // The stored number of speaker 0 is compared before setSpeaker is called
                        // for index 0. When it differs from the new remote number, the reason
                        // derived above is replaced by hotDetectedCallAlreadyTaken.
                        if (connection.m_Users != null && connection.m_Users[0] != null && connection.m_Users[0].m_rawUserNumber != this.getRemoteUserNumber(com.comCall().remoteUser()))
                        {
                            connection.m_currentReason = EStateReason.eStateReason_hotDetectedCallAlreadyTaken;
                        }

                        // The returned user gets its privacy flag and display name from the same
                        // remote user's Identity.
                        CGenericUser genericUser = connection.setSpeaker(0, m_domainGuid, connection.m_connectionDirection, this.getRemoteUserNumber(com.comCall().remoteUser()));

                        // The red-list flag is only ever set to true here. An Unlisted value other
                        // than 1, or no Unlisted field, leaves the flag as it was.
                        if (((Identity)com.ComCall.RemoteUser.Identity).HasUnlisted())
                        {
                            if (((Identity)com.ComCall.RemoteUser.Identity).Unlisted == 1) genericUser.m_IsRedList = true;
                        }

                        // The display name is built only when an SNameAscii value is present. A
                        // GNameAscii value on its own is ignored, and the name is cleared.
                        if (((Identity)com.ComCall.RemoteUser.Identity).HasSNameAscii())
                        {
                            genericUser.m_PbxName = Encoding.ASCII.GetString(((Identity)com.ComCall.RemoteUser.Identity).SNameAscii);
                            if (((Identity)com.ComCall.RemoteUser.Identity).HasGNameAscii())
                            {
                                string gnameValue = Encoding.ASCII.GetString(((Identity)com.ComCall.RemoteUser.Identity).GNameAscii);
                                if (!string.IsNullOrWhiteSpace(gnameValue))
                                {
                                    // Joins the first letter of the given name, a dot and the
                                    // surname. For example, surname "ABC" and given name "Xyz"
                                    // give "X.ABC". A blank surname gives "Xyz" alone, and a blank
                                    // given name keeps the surname as it is.
                                    genericUser.m_PbxName = (string.IsNullOrWhiteSpace(genericUser.m_PbxName)) ? gnameValue : gnameValue.Substring(0, 1) + "." + genericUser.m_PbxName;
                                }
                            }
                        }
                        else
                        {
                            // The name is cleared rather than left as it was, so a name from an
                            // earlier update does not survive.
                            genericUser.m_PbxName = string.Empty;
                        }
                    }

                    // Only a second remote user of type 2 with a non-blank number is recorded, as
                    // a redirected or forwarded party.
                    if (com.comCall().HasRemoteUser2())
                    {
                        int remoteType = this.getRemoteUserType(com.comCall().remoteUser2());
                        if (remoteType != 9 && remoteType == 2)
                        {
                            CGenericUser user = null;
                            if (!string.IsNullOrWhiteSpace(this.getRemoteUserNumber(com.comCall().remoteUser2())))
                            {
                                // The current connection direction picks the slot. Incoming
                                // connections record the last redirecting party, and the other
                                // directions record the forwarded-to party.
                                if (connection.m_connectionDirection == EConnectionDirection.eConnectionDirection_Incoming)
                                {
                                    user = connection.setLastRedirectedSpeaker(m_domainGuid, connection.m_connectionDirection, this.getRemoteUserNumber(com.comCall().remoteUser2()));
                                }
                                else
                                {
                                    user = connection.setForwardedSpeaker(m_domainGuid, connection.m_connectionDirection, this.getRemoteUserNumber(com.comCall().remoteUser2()));
                                }
                            }

                            // user stays null when the number is blank, and then the privacy flag
                            // and name are not touched.
                            if (user != null)
                            {
                                if (((Identity)com.ComCall.RemoteUser2.Identity).HasUnlisted())
                                {
                                    if (((Identity)com.ComCall.RemoteUser2.Identity).Unlisted == 1) user.m_IsRedList = true;
                                }

                                if (((Identity)com.ComCall.RemoteUser2.Identity).HasSNameAscii())
                                {
                                    user.m_PbxName = Encoding.ASCII.GetString(((Identity)com.ComCall.RemoteUser2.Identity).SNameAscii);
                                    if (((Identity)com.ComCall.RemoteUser2.Identity).HasGNameAscii())
                                    {
                                        string gnameValue = Encoding.ASCII.GetString(((Identity)com.ComCall.RemoteUser2.Identity).GNameAscii);
                                        if (!string.IsNullOrWhiteSpace(gnameValue))
                                        {
                                            user.m_PbxName = (string.IsNullOrWhiteSpace(user.m_PbxName)) ? gnameValue : gnameValue.Substring(0, 1) + "." + user.m_PbxName;
                                        }
                                    }
                                }
                                else
                                {
                                    user.m_PbxName = string.Empty;
                                }
                            }

                        }
                    }

                    // appel boucle
                    if (com2 != null)
                    {
                        // com2 fills speaker slot 1, the same way com fills slot 0.
                        if (com2.comCall().RemoteUser != null)
                        {
                            CGenericUser Speaker = connection.setSpeaker(1, m_domainGuid, connection.m_connectionDirection, this.getRemoteUserNumber(com2.comCall().remoteUser()));

                            // The privacy flag, names and number for this second speaker all come
                            // from com2's remote user.
                            if (((Identity)com2.ComCall.RemoteUser.Identity).HasUnlisted())
                            {
                                if (((Identity)com2.ComCall.RemoteUser.Identity).Unlisted == 1) Speaker.m_IsRedList = true;
                            }

                            if (((Identity)com2.ComCall.RemoteUser.Identity).HasSNameAscii())
                            {
                                Speaker.m_PbxName = Encoding.ASCII.GetString(((Identity)com2.ComCall.RemoteUser.Identity).SNameAscii);
                                if (((Identity)com2.ComCall.RemoteUser.Identity).HasGNameAscii())
                                {
                                    string gnameValue = Encoding.ASCII.GetString(((Identity)com2.ComCall.RemoteUser.Identity).GNameAscii);
                                    if (!string.IsNullOrWhiteSpace(gnameValue))
                                    {
                                        // The same surname and initial rule as for speaker 0: for
                                        // example "ABC" and "Xyz" give "X.ABC".
                                        Speaker.m_PbxName = (string.IsNullOrWhiteSpace(Speaker.m_PbxName)) ? gnameValue : gnameValue.Substring(0, 1) + "." + Speaker.m_PbxName;
                                    }
                                }
                            }
                            else
                            {
                                Speaker.m_PbxName = string.Empty;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the device number has a user who is already followed. A device in
        /// DevicesList counts when it has a user GUID and no last error. Otherwise the first device
        /// of the first contact found for the number counts when it does not use ePOPC.
        /// </summary>
        private bool IsDeviceUserSupervised(string deviceNumber)
        {
            bool? result = null;

            // A device that is in the list but null falls through to the contact lookup, the same
            // as a device that is not in the list.
            if (DevicesList != null && DevicesList.Count > 0 && DevicesList.ContainsKey(deviceNumber))
            {
                Device thisDevice = (Device)DevicesList[deviceNumber];
                if (thisDevice != null)
                {
                    result = (!string.IsNullOrEmpty(thisDevice.m_UserGuid) && thisDevice.m_LastError == TWS_Constants.EServerError.eServerError_NoError);
                }
            }

            // result is still null only when DevicesList gave no answer. The database lookup is
            // therefore skipped for known devices.
            if (result == null)
            {
                TWS_Database.CContact[] mycontact = SelleNia.CContext.Controllers.Contacts.GetByPhoneNumber(deviceNumber, m_domainGuid, true, null);
                // Any missing contact, device array or first device makes the result false.
                result = (mycontact != null && mycontact.Length > 0 && mycontact[0] != null && mycontact[0].Devices != null && mycontact[0].Devices[0] != null && mycontact[0].Devices[0].Protocole != TWS_Constants.EProtocol.ePOPC);
            }
            // result is always set by this point, because the second branch assigns it whenever
            // the first did not.
            return result.Value;
        }

        /// <summary>
        /// Builds a supervision wrapper for the device whose internal number is in telCom, using
        /// only com1. Returns null when the number is empty, or when telephony presence is enabled
        /// and IsDeviceUserSupervised says the device is already followed.
        /// </summary>
        private Telvirex.TWS.GenericClass.CGenericConnectionSupervision updateSupervisionConnection(string connectionId, PopcV3.MODULEPOPC.TelComArgument telCom)
        {
            Telvirex.TWS.GenericClass.CGenericConnection newConnection = null;
            Telvirex.TWS.GenericClass.CGenericConnectionSupervision newConnectionSup = null;

            string deviceNumber = null;
            // The directory number is read as an internal number only, then turned into a string
            // by ToolsBox.ByteToString.
            byte[] tmpDeviceNumberByte = telCom.directoryNumber().internalNumber().ByteArrayValue;

            ToolsBox.ByteToString(out deviceNumber, ref tmpDeviceNumberByte);

            if (!string.IsNullOrEmpty(deviceNumber))
            {
                // With presence disabled, the supervision check is skipped, so every device with a
                // non-empty number gets a wrapper.
                if (!CGenericDevice.TelephonyPresenceEnabled || !IsDeviceUserSupervised(deviceNumber))
                {
                    newConnection = new Telvirex.TWS.GenericClass.CGenericConnection(m_domainGuid, m_UserGuid, connectionId);
                    newConnection.m_connectionId = connectionId;
                    newConnection.m_deviceNumber = deviceNumber;
                    newConnection.m_domainGuid = m_domainGuid;
                    newConnection.m_domainName = m_domainName;

                    // com2 is null, so only speaker slot 0 and the redirected or forwarded party
                    // are filled. true keeps the connection out of m_Delivered.
                    this.updateConnectionInfo(telCom.com1(), null, ref newConnection, true);

                    newConnectionSup = new Telvirex.TWS.GenericClass.CGenericConnectionSupervision(ref newConnection);
                }
            }

            return newConnectionSup;
        }

        /// <summary>
        /// Maps the integer value of a remote user status to a state reason. For example, 5 gives
        /// hold, which updateConnectionInfo turns into stationHeld.
        /// </summary>
        private EStateReason getStateReason(RemoteUserStatus ru)
        {
            switch (ru.IntValue)
            {
                case 3:
                    return EStateReason.eStateReason_pickedup;

                case 4:
                    return EStateReason.eStateReason_ringing; // sonne chez le dst

                case 5:
                    return EStateReason.eStateReason_hold;

                case 12:
                    return EStateReason.eStateReason_malicious;

                case 11:
                    return EStateReason.eStateReason_MsgRetrieving;

                case 13:
                    return EStateReason.eStateReason_paBoxAnswered;

                case 21:
                    return EStateReason.eStateReason_pickedUpByProxy;

                case 20:
                    return EStateReason.eStateReason_partyAnswering;

                case 19:
                    return EStateReason.eStateReason_noAnswerByParty;

                case 6:
                    return EStateReason.eStateReason_waiting;

                case 14:
                    return EStateReason.eStateReason_nrbDetected_locked;

                case 22:
                    return EStateReason.eStateReason_none;

                case 8:
                    return EStateReason.eStateReason_busy;

                case 9:
                    return EStateReason.eStateReason_unreacheableDstError;

                case 18:
                    return EStateReason.eStateReason_stationQueued;

                case 2:
                    return EStateReason.eStateReason_retrieved;

                case 10:
                    return EStateReason.eStateReason_parked;

                case 7:
                    return EStateReason.eStateReason_notified;

                case 0:
                    return EStateReason.eStateReason_boardCalled;

                case 1:
                    return EStateReason.eStateReason_answered;

                // Values that are not listed, like 22, give none.
                default:
                    return EStateReason.eStateReason_none;
            }
        }

        /// <summary>
        /// Maps the remote user status to a connection state. updateConnectionInfo uses it only
        /// when the call status is 2.
        /// </summary>
        private EConnectionState getUserStatus(RemoteUserStatus ru)
        {
            switch (ru.IntValue)
            {
                // Values 0, 1 and 2 all count as delivered. Unlike call status 1, they do not
                // change the direction or add the connection to m_Delivered.
                case 0:
                case 1:
                case 2:
                    return EConnectionState.eConnectionState_delivered;

                case 4:
                    return EConnectionState.eConnectionState_Dialing;

                case 21:
                    return EConnectionState.eConnectionState_done;

                case 5:
                    return EConnectionState.eConnectionState_stationHeld;

                // These values give the same state as 5 above. So, for example, 3, 7 and 18 each
                // end in stationHeld.
                case 3:
                case 7:
                case 8:
                case 10:
                case 11:
                case 14:
                case 18:
                    return EConnectionState.eConnectionState_stationHeld;

                case 19:
                    return EConnectionState.eConnectionState_held;

                case 6:
                    return EConnectionState.eConnectionState_idle;

                // 6 and any unlisted value, including 20 and 22, give idle.
                default:
                    return EConnectionState.eConnectionState_idle;
            }
        }

        /// <summary>
        /// Returns the digits of an internal number, or the digits of an external number. Any other
        /// kind of directory number gives an empty string.
        /// </summary>
        private string getRemoteUserNumber(RemoteUser ru)
        {
            if (ru.identity().directoryNumber().IsInternalNumber())
            {
                return ToolsBox.ByteToString(ru.identity().directoryNumber().internalNumber().ByteArrayValue);
            }
            else if (ru.identity().directoryNumber().IsExternalNumber())
            {
                return ToolsBox.ByteToString(ru.identity().directoryNumber().externalNumber().digits().ByteArrayValue);
            }
            // An empty result makes the remote user 2 branch of updateConnectionInfo skip that
            // user.
            return string.Empty;
        }

        /// <summary>
        /// Returns the raw type value that updateConnectionInfo compares with 2.
        /// </summary>
        private int getRemoteUserType(RemoteUser ru)
        {
            return ru.Type_;
        }

        /// <summary>
        /// Traces a PDU through the generic monitor. InOut is "S" after a send and "E" when SendPDU
        /// returned -1.
        /// </summary>
        private void DevicePrintPdu(PopcV3.Remote_Operations_Generic_ROS_PDUs.ROS pdu, string InOut)
        {
            // During the Analyse action, the trace is tagged with the old provider's Id instead of
            // the current provider's.
            if (this.m_currentAction == EDeviceAction.eDeviceAction_Analyse)
                p_genericApplication.m_genericMonitor.PrintPdu(this.m_Device, pdu, InOut, this.m_oldProvider.m_Id);
            else
                p_genericApplication.m_genericMonitor.PrintPdu(this.m_Device, pdu, InOut, this.m_provider.m_Id);
        }

        /// <summary>
        /// Puts a one-element special-keys action list on call 1 or call 2 of pCom and sends it as
        /// a telCom invoke. Returns eError_VtiNullParameter for a null pCom and
        /// eError_VtiPopcSendPdu when an exception is thrown.
        /// </summary>
        public EError SendAction_SpecialKeys(ref PopcV3.MODULEPOPC.TelComArgument pCom, int CallID, long Action)
        {
            EError err = EError.eError_NoError;

            lock (this)
            {
                try
                {
                    if (pCom != null)
                    {
                        PopcV3.MODULEPOPC.TelComArgument SendTelComArgument = pCom;
                        PopcV3.MODULEPOPC.ActionChoice ActionChoice;

                        PopcV3.MODULEPOPC.ActionCallList ActionCallList = new PopcV3.MODULEPOPC.ActionCallList();

                        // SendTelComArgument is pCom itself, so the caller's argument keeps the
                        // new action list. A CallID other than 1 or 2, or a missing com, sends
                        // pCom unchanged.
                        if (CallID == 1 && pCom.Com1 != null)
                        {
                            SendTelComArgument.com1().comCall().actionCallList().ResetType();

                            ActionChoice = ActionCallList.action_SpecialKeys().NewElement();
                            ActionChoice.SetValue(Action);
                            ActionCallList.action_SpecialKeys().Add(ActionChoice);

                            SendTelComArgument.com1().comCall().actionCallList().SetValue(ActionCallList);

                        }
                        // Call 2 is written only when the argument has a com2. The check above
                        // only tests that Com1 is not null.
                        if (CallID == 2 && pCom.HasCom2())
                        {
                            SendTelComArgument.com2().comCall().actionCallList().ResetType();

                            ActionChoice = ActionCallList.action_SpecialKeys().NewElement();
                            ActionChoice.SetValue(Action);
                            ActionCallList.action_SpecialKeys().Add(ActionChoice);

                            SendTelComArgument.com2().comCall().actionCallList().SetValue(ActionCallList);
                        }

                        // m_pdu is one object shared by every send method. Opcode, argument, send
                        // and trace must happen under this lock so another send cannot replace the
                        // argument in between. The device lock is always taken first.
                        lock (m_pdu)
                        {
                            /*Sending a PopcV3 PDU now*/
                            this.m_pdu.Invoke.opcode().SetValue(Stubdefs.telComValue_object.operationCode);
                            this.m_pdu.Invoke.argument().SetValue(SendTelComArgument);

                            // A return of -1 is not turned into an error code. It only adds a
                            // second trace with "E", and the method still returns eError_NoError.
                            long ret = this.m_provider.SendPDU(this.m_pdu);
                            this.DevicePrintPdu(m_pdu, "S");
                            if (ret == -1)
                                this.DevicePrintPdu(m_pdu, "E");
                        }
                    }
                    else
                        err = EError.eError_VtiNullParameter;

                }
                catch (Exception e)
                {
                    // Any exception from building or sending is logged and reported as
                    // eError_VtiPopcSendPdu, and the device lock is still released.
                    this.writeException(e, "SendAction_SpecialKeys");
                    err = EError.eError_VtiPopcSendPdu;
                }
            }

            return (err);
        }

        /// <summary>
        /// Same steps as SendAction_SpecialKeys, but the single Action value goes into the FacTel
        /// action list of the chosen call.
        /// </summary>
        public EError SendAction_Factel(ref PopcV3.MODULEPOPC.TelComArgument pCom, int CallID, long Action)
        {
            EError err = EError.eError_NoError;

            lock (this)
            {
                try
                {
                    if (pCom != null)
                    {
                        PopcV3.MODULEPOPC.TelComArgument SendTelComArgument = pCom;
                        PopcV3.MODULEPOPC.ActionChoice ActionChoice;

                        PopcV3.MODULEPOPC.ActionCallList ActionCallList = new PopcV3.MODULEPOPC.ActionCallList();

                        // As in SendAction_SpecialKeys, an unmatched CallID or a missing com
                        // leaves pCom unchanged, and it is sent as it is.
                        if (CallID == 1 && pCom.Com1 != null)
                        {
                            SendTelComArgument.com1().comCall().actionCallList().ResetType();

                            ActionChoice = ActionCallList.action_FacTel().NewElement();
                            ActionChoice.SetValue(Action);
                            ActionCallList.action_FacTel().Add(ActionChoice);

                            SendTelComArgument.com1().comCall().actionCallList().SetValue(ActionCallList);
                        }

                        if (CallID == 2 && pCom.HasCom2())
                        {
                            SendTelComArgument.com2().comCall().actionCallList().ResetType();

                            ActionChoice = ActionCallList.action_FacTel().NewElement();
                            ActionChoice.SetValue(Action);
                            ActionCallList.action_FacTel().Add(ActionChoice);

                            SendTelComArgument.com2().comCall().actionCallList().SetValue(ActionCallList);
                        }

                        lock (m_pdu)
                        {
                            /*Sending a PopcV3 PDU now*/
                            this.m_pdu.Invoke.opcode().SetValue(Stubdefs.telComValue_object.operationCode);
                            this.m_pdu.Invoke.argument().SetValue(SendTelComArgument);

                            long ret = this.m_provider.SendPDU(this.m_pdu);
                            this.DevicePrintPdu(m_pdu, "S");
                            if (ret == -1)
                                this.DevicePrintPdu(m_pdu, "E");
                        }
                    }
                    else
                        err = EError.eError_VtiNullParameter;

                }
                catch (Exception e)
                {
                    this.writeException(e, "SendAction_SpecialKeys");
                    err = EError.eError_VtiPopcSendPdu;
                }
            }

            return (err);
        }

        /// <summary>
        /// Sends a whole action list supplied by the caller, always on com1. CallID is not read,
        /// and a null pCom gives eError_VtiInvalidParameter.
        /// </summary>
        public EError SendAction_CallList(ref PopcV3.MODULEPOPC.TelComArgument pCom, int CallID, PopcV3.MODULEPOPC.ActionCallList Action)
        {
            EError err = EError.eError_NoError;

            lock (this)
            {
                try
                {
                    if (pCom != null)
                    {
                        PopcV3.MODULEPOPC.TelComArgument SendTelComArgument = pCom;

                        // The action list is reset before the new value is set, the same as in the
                        // other send methods.
                        SendTelComArgument.com1().comCall().actionCallList().ResetType();
                        SendTelComArgument.com1().comCall().actionCallList().SetValue(Action);

                        lock (m_pdu)
                        {
                            /*Sending a PopcV3 PDU now*/
                            this.m_pdu.Invoke.opcode().SetValue(Stubdefs.telComValue_object.operationCode);
                            this.m_pdu.Invoke.argument().SetValue(SendTelComArgument);

                            long ret = this.m_provider.SendPDU(this.m_pdu);
                            this.DevicePrintPdu(m_pdu, "S");
                            if (ret == -1)
                                this.DevicePrintPdu(m_pdu, "E");
                        }
                    }
                    else
                        err = EError.eError_VtiInvalidParameter;

                }
                catch (Exception e)
                {
                    this.writeException(e, "SendAction_CallList");
                    err = EError.eError_VtiPopcSendPdu;
                }
            }

            return (err);
        }

        /// <summary>
        /// Sends pCom as a telCom invoke. Only when CallID is 2 does it first put a FacTel action
        /// on com1 and the caller's number list on com2. Any other CallID sends pCom unchanged.
        /// </summary>
        public EError SendAction_NumList(ref PopcV3.MODULEPOPC.TelComArgument pCom, int CallID, PopcV3.MODULEPOPC.ActionNumList Action)
        {
            EError err = EError.eError_NoError;

            lock (this)
            {
                try
                {
                    if (pCom != null)
                    {
                        PopcV3.MODULEPOPC.TelComArgument SendTelComArgument = pCom;

                        // Determine if we need to disable transfer completion tone on both sides
                        if (CallID == 2)
                        {
                            PopcV3.MODULEPOPC.ActionChoice ActionChoice;
                            PopcV3.MODULEPOPC.ActionCallList ActionCallList = new PopcV3.MODULEPOPC.ActionCallList();

                            // enable call list on state port 1 and number list on state port 2
                            // this cause the VTI 1000 to suppress the completion call transfer tone
                            // on both side.
                            SendTelComArgument.com1().comCall().actionCallList().ResetType();
                            // The constant 27 is written as the single FacTel action of call 1.
                            // The caller's Action goes only into call 2's number list.
                            ActionChoice = ActionCallList.action_FacTel().NewElement();
                            ActionChoice.SetValue(27);
                            ActionCallList.action_FacTel().Add(ActionChoice);
                            SendTelComArgument.com1().comCall().actionCallList().SetValue(ActionCallList);
                            SendTelComArgument.com2().comNum().actionNumList().ResetType();
                            SendTelComArgument.com2().comNum().actionNumList().SetValue(Action);
                        }

                        // The PDU is sent under the same device-then-PDU lock order as the other
                        // send methods.
                        lock (m_pdu)
                        {
                            /*Sending a PopcV3 PDU now*/
                            this.m_pdu.Invoke.opcode().SetValue(Stubdefs.telComValue_object.operationCode);
                            this.m_pdu.Invoke.argument().SetValue(SendTelComArgument);

                            long ret = this.m_provider.SendPDU(this.m_pdu);
                            this.DevicePrintPdu(m_pdu, "S");
                            if (ret == -1)
                                this.DevicePrintPdu(m_pdu, "E");
                        }
                    }
                    else
                        err = EError.eError_VtiNullParameter;

                }
                catch (Exception e)
                {
                    this.writeException(e, "SendAction_SpecialKeys");
                    err = EError.eError_VtiPopcSendPdu;
                }
            }

            return (err);
        }
    }
}
