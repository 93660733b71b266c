using System;
using Unigone.PopcTwsCti;
using Telvirex.TWS.GenericClass;
using PopcV3.MODULEPOPC;
using TWS_Constants;
using TWS_Database;
using TWS_Logger;
using Prironor.Trace;

namespace Telvirex.TWS.Server.VTI
{
    public partial class Device : CGenericDevice, IDevice, IGenericDevice
    {
        //! Method to intercept a call.
        /*
         * \fn EError InterceptCallCTI(String szTo)
         * \param szTo : phone number of the call to intercept
         * \return EError
         * \brief Pick up a call with the CTI Server.
         */
        public EError InterceptCallCTI(string szTo)
        {
            // new EError() is the enum's zero value, and it is returned when the PDU is sent.
            var retCode = new EError();
            ClTrace.WriteLine(CPopcTwsCtiPreWork.C_PI, new object[] { m_Device, szTo });

            lock (this)
            {
                try
                {
                    var pretelCom = m_pretelCom;
                    // The throttle check sits inside the lock here, unlike MakeCall, so two
                    // intercepts racing on the same device are checked one after the other.
                    if (isLastActionTimeToShort(EDeviceAction.DEVICE_CMD_ACTION_AVAYA_INTERCEPT))
                    {
                        return EError.C_ACTION_TOO_FAST;
                    }
                    if (pretelCom != null)
                    {
                        // The buffer is sized by character count, so StringToByte is expected to
                        // write one byte per character. A null szTo throws here, and the catch
                        // below turns that into C_EXCEPTION.
                        var octetString = new byte[szTo.Length];

                        ToolsBox.StringToByte(szTo, ref octetString);

                        // The intercept is built on a copy of m_pretelCom, so action 27 and the
                        // pickup number are sent once and never stay in the shared argument.
                        var telComArgLote = new PreTelComArgument();
                        telComArgLote.SetValue(pretelCom);
                        var actionChoiceSeqOf2 = telComArgLote.actionCCO();
                        var actionChoice = actionChoiceSeqOf2.NewElement();

                        (actionChoice).SetValue(27L);
                        (telComArgLote.actionCCO()).Add(actionChoice);

                        // The number-action choice is reset before the pickup action is set, so
                        // that no earlier choice (for example a make-call number) stays selected
                        // in the copied argument.
                        telComArgLote.com1().comNum().actionNumList().ResetType();

                        var actionNumList = new ActionNumList();
                        var numToolbox = actionNumList.action_Pickup();

                        // A dialNormal of 1 is used both here and for blind transfer, so the
                        // number is sent as a normal dial.
                        numToolbox.dialNormal().SetValue(1);

                        numToolbox.returnValue().SetValue(octetString);

                        telComArgLote.com1().comNum().actionNumList().SetValue(actionNumList);

                        // The last action is recorded only after the message is built. A rejected
                        // call (too fast, or no m_pretelCom) leaves the previous timing reference
                        // unchanged.
                        m_lastDeviceAction = EDeviceAction.DEVICE_CMD_ACTION_AVAYA_INTERCEPT;

                        // m_pdu is one shared PDU object. Setting its opcode, setting its argument
                        // and sending it must happen under the same lock, or another device action
                        // could overwrite the argument before it is sent.
                        lock (m_pdu)
                        {
                            m_pdu.Invoke.opcode().SetValue(pretelComValue_object.operationCode);
                            m_pdu.Invoke.argument().SetValue(telComArgLote);

                            long sl = m_provider.SendPDU(m_pdu);
                            DevicePrintPdu(m_pdu, ": sending PDU");

                            // A send failure (-1) is only logged. The method still returns
                            // retCode, so the caller cannot tell a failed send from a sent one.
                            if (sl == -1)
                                DevicePrintPdu(m_pdu, "Error sending ");
                        }
                    }
                    else
                    {
                        ClTraceEvt.WriteEvt(CPopcTwsCtiPre.ECN_Communication_0195, System.Diagnostics.EventLogEntryType.Warning, new object[] { m_Device });

                        ClTrace.WriteLine(CPopcTwsCtiPreWork.C_PI, new object[] { m_Device, szTo });

                        retCode = EError.C_NOT_INITIALIZED;
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex, true);

                    return EError.C_EXCEPTION;
                }
            }

            return retCode;
        }

        //////////////////////////////////////////
        // Action methods
        //////////////////////////////////////////


        //! Method to make call to voice mail.
        /*!
         * \fn EError MakeCallTovmNumber();
         * \return EError
         * \brief Make a call to voice mail number.
         */

        public override EError MakeCallTovmNumber()
        {
            // Only null is treated as "no voice mail number". An empty m_vmNumber is passed to
            // MakeCall and dialled as an empty number.
            if (m_vmNumber != null)
            {
                return MakeCall(m_vmNumber);
            }
            else
            {
                return EError.C_NO_DEVICE;
            }
        }

        //! Method to Make a call with specified ID
        /*!
         * \fn EError MakeCallWithID(String szTo, String id);
         * \param szTo: phone number to call
         * \param id: call id
         * \return EError
         * \brief Not supported by this device.
         */
        public override EError MakeCallWithID(string szTo, string id)
        {
            // This device cannot place calls tagged with a caller-chosen id, so the request is
            // refused without being sent.
            return EError.C_INVALID_ACTION_REQUEST;
        }

        //! Method to Make a call with specified ID and merge
        /*!
         * \fn EError MakeCall2WithIDForConference(string szTo, string id, bool enableMerge);
         * \param szTo: phone number to call
         * \param id: call id
         * \param enableMerge: if true use it for conference otherwise not
         * \return EError
         * \brief Not supported by this device.
         */
        public override EError MakeCall2WithIDForConference(string szTo, string id, bool enableMerge)
        {
            return EError.C_INVALID_ACTION_REQUEST;
        }

        //! Method to Make a call.
        /*!
         * \fn EError MakeCall(String szTo);
         * \param szTo: phone number to call
         * \return EError
         * \brief Make a call.
         */
        public override EError MakeCall(string szTo)
        {
            var retCode = new EError();

            ClTrace.WriteLine(CPopcTwsCtiPreWork.C_PI, new object[] { m_Device, szTo });

            if (isLastActionTimeToShort(EDeviceAction.DEVICE_CMD_ACTION_MAKE_CALL))
            {
                return EError.C_ACTION_TOO_FAST;
            }

            // In MakeCall the action is recorded before the lock and before m_pretelCom is
            // checked. A call that then fails still starts the minimum-interval window for the
            // next make-call.
            m_lastDeviceAction = EDeviceAction.DEVICE_CMD_ACTION_MAKE_CALL;

            lock (this)
            {
                try
                {
                    var pretelCom = m_pretelCom;


                    if (pretelCom != null)
                    {
                        var octetString = new byte[szTo.Length];
                        ToolsBox.StringToByte(szTo, ref octetString);
                        // The number can be written only when the shared argument holds an
                        // action-number list. Otherwise nothing is sent and C_NOSUPPORT is returned.
                        if (pretelCom.com1().comNum().ActionNumList == null)
                            return EError.C_NOSUPPORT;
                        pretelCom.com1().comNum().actionNumList().action_MakeCall().returnValue().SetValue(octetString);
                                //!< phone number to call


                        lock (m_pdu)
                        {
                            m_pdu.Invoke.opcode().SetValue(pretelComValue_object.operationCode);
                            m_pdu.Invoke.argument().SetValue(pretelCom);


                            long sl = m_provider.SendPDU(m_pdu);
                            DevicePrintPdu(m_pdu, ": sending PDU");

                            if (sl == -1)
                                DevicePrintPdu(m_pdu, "Error sending ");
                        }
                    }
                    else
                    {
                        ClTraceEvt.WriteEvt(CPopcTwsCtiPre.ECN_Communication_0196, System.Diagnostics.EventLogEntryType.Warning, new object[] { m_Device });

                        ClTrace.WriteLine(CPopcTwsCtiPreWork.C_PI, new object[] { m_Device, szTo });

                        retCode = EError.C_NOT_INITIALIZED;
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex, true);

                    retCode = EError.C_EXCEPTION;
                }
            }

            return retCode;
        }

        //! Method to Make a call and merge
        /*!
         * \fn EError MakeCall2ForConference(string szTo, bool enableMerge);
         * \param szTo: phone number to call
         * \param enableMerge: if true use it for conference otherwise not
         * \return EError
         * \brief Not supported by this device.
         */
        public override EError MakeCall2ForConference(string szTo, bool enableMerge)
        {
            return EError.C_INVALID_ACTION_REQUEST;
        }

        //! Method to reconnect a call.
        /*!
         * \fn EError ReconnectCall(ref TelComArgument telCom);
         * \param telCom: TelCom Object
         * \return EError
         * \brief Reconnect with the call in progress.
         */
        public EError ReconnectCall(ref TelComArgument telCom)
        {
            ClTrace.WriteLine(CPopcTwsCtiPreWork.C_RC, new object[] { m_Device });

            if (isLastActionTimeToShort(EDeviceAction.DEVICE_CMD_ACTION_RECONNECT))
            {
                return EError.C_ACTION_TOO_FAST;
            }

            m_lastDeviceAction = EDeviceAction.DEVICE_CMD_ACTION_RECONNECT;

            if (telCom != null)
            {
                // The switch must advertise reconnection for this call in its facility commands.
                // If it does not, nothing is sent and C_NOSUPPORT is returned.
                if (!isFactelActionOk(ref telCom, (int)EPopcFacComCmd.POPC_CMD_RECONNECTION))
                {
                    ClTrace.WriteLine(CPopcTwsCtiPreWork.C_RC, new object[] { m_Device });

                    return EError.C_NOSUPPORT;
                }

                ActionCallList actionCallList = new ActionCallList();

                var actionCallListValue = actionCallList.action_FacTel().NewElement();
                // Reconnection is sent as facility value 0 on call-list 1. Reject and answer use
                // their command code on call-list 2 instead.
                actionCallListValue.SetValue(0L);
                actionCallList.action_FacTel().Add(actionCallListValue);

                return SendAction_CallList(ref telCom, 1, actionCallList);
            }
            else
            {
                return EError.C_INVALID_ARGS;
            }
        }

        //! Method to reconnect a call.
        /*!
         * \fn EError ReconnectCall(String szCall);
         * \param szCall: Connection Identifier
         * \return EError
         * \brief Reconnect with the call in progress.
         */
        public override EError ReconnectCall(string szCall)
        {
            ClTrace.WriteLine(CPopcTwsCtiPreWork.C_RC, new object[] { m_Device, szCall });

            var telCom = getTelcom(szCall);

            return ReconnectCall(ref telCom);
        }

        //! Method to reconnect active call.
        /*!
         * \fn EError ReconnectCallActive();
         * \return EError
         * \brief Reconnect with the call in progress.
         */
        public override EError ReconnectCallActive()
        {
            ClTrace.WriteLine(CPopcTwsCtiPreWork.C_RC, new object[] { m_Device });

            var telCom = getActiveTelCom();

            return ReconnectCall(ref telCom);
        }

        //! Method to retrieve a held call.
        /*!
         * \fn EError RetrieveCall(ref TelComArgument telCom);
         * \param telCom: TelCom Object
         * \return EError
         * \brief Retrieve a held call.
         */
        public EError RetrieveCall(ref TelComArgument telCom)
        {
            ClTrace.WriteLine(CPopcTwsCtiPreWork.C_RH, new object[] { m_Device });

            if (isLastActionTimeToShort(EDeviceAction.DEVICE_CMD_ACTION_RETRIEVE))
            {
                return EError.C_ACTION_TOO_FAST;
            }

            m_lastDeviceAction = EDeviceAction.DEVICE_CMD_ACTION_RETRIEVE;

            if (telCom != null)
            {
                // Retrieve is sent as the HOLD special key on list 1. The same key is used for the
                // hold state, and the switch is left to decide which applies to this call.
                return (SendAction_SpecialKeys(ref telCom, 1,
                                               (long)EPopcKeyboardSpecialAction.POPC_KEYBOARD_SPECIAL_HOLD));
            }
            else
            {
                return EError.C_INVALID_ARGS;
            }
        }


        //! Method to retrieve a held call.
        /*!
         * \fn EError RetrieveCall(String szCall);
         * \param szCall: Connection Identifier
         * \return EError
         * \brief Retrieve a held call.
         */
        public override EError RetrieveCall(string szCall)
        {
            ClTrace.WriteLine(CPopcTwsCtiPreWork.C_RH, new object[] { m_Device, szCall });

            var telCom = getTelcom(szCall);

            return RetrieveCall(ref telCom);
        }

        //! Method to retrieve a held call.
        /*!
         * \fn EError RetrieveCallHeld();
         * \return EError
         * \brief Retrieve a held call.
         */
        public override EError RetrieveCallHeld()
        {
            ClTrace.WriteLine(CPopcTwsCtiPreWork.C_RH, new object[] { m_Device });

            // A null result means there is no held connection recorded, which is reported as
            // C_INVALID_ARGS rather than as a device error.
            var cg = getLastHeldConnection();
            if (cg != null)
            {
                ClTrace.WriteLine(CPopcTwsCtiPreWork.C_RH, new object[] { m_Device, cg.m_connectionId });

                // This goes through the string overload, so the connection id is looked up again
                // with getTelcom. A connection that disappears in between arrives as a null telCom
                // and gives C_INVALID_ARGS.
                return RetrieveCall(cg.m_connectionId);
            }
            else
            {
                return EError.C_INVALID_ARGS;
            }
        }

        //! Method to transfert a call.
        /*!
         * \fn EError SingleStepTransfer(ref TelComArgument telCom, String szTo);
         * \param telCom : Telcom Object
         * \param szTo : phone number to transfert call
         * \return EError
         * \brief Transfert a call in progress.
         */
        public EError SingleStepTransfer(ref TelComArgument telCom, string szTo)
        {
            ClTrace.WriteLine(CPopcTwsCtiPreWork.C_XF, new object[] { m_Device, szTo });

            if (isLastActionTimeToShort(EDeviceAction.DEVICE_CMD_ACTION_TRANSFER))
            {
                return EError.C_ACTION_TOO_FAST;
            }

            m_lastDeviceAction = EDeviceAction.DEVICE_CMD_ACTION_TRANSFER;

            if (telCom != null)
            {
                // A blind transfer needs the second communication to be a number-type entry that
                // offers BlindTransfer. Each missing capability ends with C_NOSUPPORT before
                // anything is sent.
                if (!telCom.com2().IsComNum())
                {
                    ClTrace.WriteLine(CPopcTwsCtiPreWork.C_XF, new object[] { m_Device });

                    return EError.C_NOSUPPORT;
                }

                if (!(telCom.com2().comNum().actionNumList()).HasAction_BlindTransfer())
                {
                    ClTrace.WriteLine(CPopcTwsCtiPreWork.C_XF, new object[] { m_Device });

                    return EError.C_NOSUPPORT;
                }

                ActionNumList actionNumList = new ActionNumList();
                byte[] actionStr = new byte[szTo.Length];
                ToolsBox.StringToByte(szTo, ref actionStr);
                actionNumList.action_BlindTransfer().returnValue().SetValue(actionStr);
                actionNumList.action_BlindTransfer().dialNormal().SetValue(1);

                // The transfer target goes on list 2, the list that was checked above for
                // BlindTransfer.
                return SendAction_NumList(ref telCom, 2, actionNumList);
            }
            else
            {
                return EError.C_INVALID_ARGS;
            }
        }

        //! Method to transfert a call.
        /*!
         * \fn EError SingleStepTransfer(String szCall, String szTo);
         * \param szCall: Connection Identifier
         * \param szTo : phone number to transfert call
         * \return EError
         * \brief Transfert a call in progress.
         */
        public override EError SingleStepTransfer(string szCall, string szTo)
        {
            ClTrace.WriteLine(CPopcTwsCtiPreWork.C_XF, new object[] { m_Device, szTo });

            if (m_DeviceType == EServiceDeviceType.C_RECORDER && m_fakeSingleStepTrans && m_preOfferingAutoAnswer)
            {
                // For a recorder set to fake single-step transfers with pre-offering auto-answer,
                // the transfer is handed to CSingleStepTransfer and C_SUCCESS is returned whatever
                // that object does; szCall is not looked up at all on this path.
                var singleStepTransfer = new CSingleStepTransfer(this, szTo);
                singleStepTransfer.MakeSingleStepTransfer();
                return EError.C_SUCCESS;
            }

            var telCom = getTelcom(szCall);

            return SingleStepTransfer(ref telCom, szTo);
        }

        //! Method to transfert a call.
        /*!
         * \fn EError SingleStepTransferActive(String szTo);
         * \param szTo : phone number to transfert call
         * \return EError 
         * \brief Transfert a call in progress.
         */
        public override EError SingleStepTransferActive(string szTo)
        {
            ClTrace.WriteLine(CPopcTwsCtiPreWork.C_XF, new object[] { m_Device, szTo });

            if (m_DeviceType == EServiceDeviceType.C_RECORDER && m_fakeSingleStepTrans && m_preOfferingAutoAnswer)
            {
                var singleStepTransfer = new CSingleStepTransfer(this, szTo);
                singleStepTransfer.MakeSingleStepTransfer();

                return EError.C_SUCCESS;
            }

            var telCom = getActiveTelCom();

            return SingleStepTransfer(ref telCom, szTo);
        }

        //! Method to Transfert a call.
        /*!
         * \fn EError TransferCall(String szCall, String szHeldCall);
         * \param szCall: Connection Identifier
         * \param szHeldCall: Connection Identifier
         * \return EError
         * \brief Transfert Call
         */
        public override EError TransferCall(string szCall, string szHeldCall)
        {
            ClTrace.WriteLine(CPopcTwsCtiPreWork.C_XF, new object[] { m_Device });

            var telCom = getTelcom(szCall);

            // Transfer is carried out by clearing the connection given by szCall. szHeldCall is
            // not used to pick a target here.
            return (ClearConnection(ref telCom));
        }

        //! Method to Transfert current call.
        /*!
         * \fn EError TransferCallActive();
         * \return EError
         * \brief Transfert Call
         */
        public override EError TransferCallActive()
        {
            ClTrace.WriteLine(CPopcTwsCtiPreWork.C_XF, new object[] { m_Device });

            var telCom = getActiveTelCom();

            return (ClearConnection(ref telCom));
        }

        //////////////////////////////////////////
        // Query Methods
        //////////////////////////////////////////

        //! Method to query Agent State.
        /*!
         * \fn int QueryAgentState()
         * \return Agent State
         * \brief Return Agent State
         */
        public override int QueryAgentState()
        {
            // This returns the cached agent state and does not query the switch.
            return m_agentState;
        }

        //! Method to query Device.
        /*!
         * \fn EError QueryDevice(Int16 intFeature, ref long Id);
         * \param intFeature: Feature
         * \param Id: Call Back Get Id for check
         * \return EError
         * \brief Query Device 
         */
        public override EError QueryDevice(Int16 intFeature, ref long Id)
        {
            // No request is sent, and Id is left unchanged. Every feature reports C_SUCCESS.
            return EError.C_SUCCESS;
        }

        //! Method to active forward.
        /*!
         * \fn EError SetForward(Int16 intFeature, Int16 intForwardType, String szForwardNum);
         * \param intFeature : it's not used
         * \param intForwardType: Forward Type
         * \param szForwardNum: Forward phone number
         * \param Id: Call Back Get Id for check
         * \return EError
         * \brief Launch a forward.
         */
        public override EError SetForward(Int16 intFeature, Int16 intForwardType, string szForwardNum, ref long Id)
        {
            var retCode = new EError();

            ClTrace.WriteLine(CPopcTwsCtiPreWork.C_FA, new object[] { m_Device, intFeature, intForwardType, szForwardNum });

            lock (this)
            {
                try
                {
                    // Activate and deactivate codes write the same field, so the number given is
                    // stored either way. Codes not listed fall to default and change nothing. Only
                    // the local m_forwardInfo is updated: no PDU is sent and Id is left unchanged.
                    switch (intForwardType)
                    {
                        case (Int16)EForwardType.C_DEVICE_FWD_IMMEDIATE_ACT_INT:
                        case (Int16)EForwardType.C_DEVICE_FWD_IMMEDIATE_DEACT_INT:
                            m_forwardInfo.Imm = szForwardNum;
                            break;
                        case (Int16)EForwardType.C_DEVICE_FWD_IMMEDIATE_ACT_ONLY_INT:
                        case (Int16)EForwardType.C_DEVICE_FWD_IMMEDIATE_DEACT_ONLY_INT:
                            m_forwardInfo.ImmInt = szForwardNum;
                            break;
                        case (Int16)EForwardType.C_DEVICE_FWD_IMMEDIATE_ACT_ONLY_EXT:
                        case (Int16)EForwardType.C_DEVICE_FWD_IMMEDIATE_DEACT_ONLY_EXT:
                            m_forwardInfo.ImmExt = szForwardNum;
                            break;
                        case (Int16)EForwardType.C_DEVICE_FWD_BUSY_ACT:
                        case (Int16)EForwardType.C_DEVICE_FWD_BUSY_DEACT:
                            m_forwardInfo.Busy = szForwardNum;
                            break;
                        case (Int16)EForwardType.C_DEVICE_FWD_BUSY_ACT_INT:
                        case (Int16)EForwardType.C_DEVICE_FWD_BUSY_DEACT_INT:
                            m_forwardInfo.BusyInt = szForwardNum;
                            break;
                        case (Int16)EForwardType.C_DEVICE_FWD_BUSY_ACT_ONLY_EXT:
                        case (Int16)EForwardType.C_DEVICE_FWD_BUSY_DEACT_ONLY_EXT:
                            m_forwardInfo.BusyExt = szForwardNum;
                            break;
                        case (Int16)EForwardType.C_DEVICE_FWD_NOANSW_ACT:
                        case (Int16)EForwardType.C_DEVICE_FWD_NOANSW_DEACT:
                            m_forwardInfo.NoAns = szForwardNum;
                            break;
                        case (Int16)EForwardType.C_DEVICE_FWD_NOANSW_ACT_ONLY_INT:
                        case (Int16)EForwardType.C_DEVICE_FWD_NOANSW_DEACT_ONLY_INT:
                            m_forwardInfo.NoAnsInt = szForwardNum;
                            break;
                        case (Int16)EForwardType.C_DEVICE_FWD_NOANSW_ACT_ONLY_EXT:
                        case (Int16)EForwardType.C_DEVICE_FWD_NOANSW_DEACT_ONLY_EXT:
                            m_forwardInfo.NoAnsExt = szForwardNum;
                            break;

                        default:
                            break;
                    }
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex, true);

                    retCode = EError.C_EXCEPTION;
                }
            }

            return retCode;
        }

        // new method for clean setting of forwards
        public override CForwardInfo SetAllForwards(CForwardInfo fwdToDelete, CForwardInfo fwdToSet)
        {
            ClTrace.WriteLine(CPopcTwsCtiPreWork.C_FA, new object[] { m_Device });

            lock (this)
            {
                try
                {
                    // For each field, clearing runs before setting. A field named in both
                    // fwdToDelete and fwdToSet ends up with the new number. Null or empty fields
                    // in either argument leave the current value as it is, and a null argument is
                    // skipped entirely.
                    if (fwdToDelete != null && !string.IsNullOrEmpty(fwdToDelete.Imm)) m_forwardInfo.Imm = string.Empty;
                    if (fwdToSet != null && !string.IsNullOrEmpty(fwdToSet.Imm)) m_forwardInfo.Imm = fwdToSet.Imm;

                    if (fwdToDelete != null && !string.IsNullOrEmpty(fwdToDelete.ImmInt)) m_forwardInfo.ImmInt = string.Empty;
                    if (fwdToSet != null && !string.IsNullOrEmpty(fwdToSet.ImmInt)) m_forwardInfo.ImmInt = fwdToSet.ImmInt;


                    if (fwdToDelete != null && !string.IsNullOrEmpty(fwdToDelete.ImmExt)) m_forwardInfo.ImmExt = string.Empty;
                    if (fwdToSet != null && !string.IsNullOrEmpty(fwdToSet.ImmExt)) m_forwardInfo.ImmExt = fwdToSet.ImmExt;


                    if (fwdToDelete != null && !string.IsNullOrEmpty(fwdToDelete.NoAns)) m_forwardInfo.NoAns = string.Empty;
                    if (fwdToSet != null && !string.IsNullOrEmpty(fwdToSet.NoAns)) m_forwardInfo.NoAns = fwdToSet.NoAns;

                    if (fwdToDelete != null && !string.IsNullOrEmpty(fwdToDelete.NoAnsInt)) m_forwardInfo.NoAnsInt = string.Empty;
                    if (fwdToSet != null && !string.IsNullOrEmpty(fwdToSet.NoAnsInt)) m_forwardInfo.NoAnsInt = fwdToSet.NoAnsInt;

                    if (fwdToDelete != null && !string.IsNullOrEmpty(fwdToDelete.NoAnsExt)) m_forwardInfo.NoAnsExt = string.Empty;
                    if (fwdToSet != null && !string.IsNullOrEmpty(fwdToSet.NoAnsExt)) m_forwardInfo.NoAnsExt = fwdToSet.NoAnsExt;


                    if (fwdToDelete != null && !string.IsNullOrEmpty(fwdToDelete.Busy)) m_forwardInfo.Busy = string.Empty;
                    if (fwdToSet != null && !string.IsNullOrEmpty(fwdToSet.Busy)) m_forwardInfo.Busy = fwdToSet.Busy;

                    if (fwdToDelete != null && !string.IsNullOrEmpty(fwdToDelete.BusyInt)) m_forwardInfo.BusyInt = string.Empty;
                    if (fwdToSet != null && !string.IsNullOrEmpty(fwdToSet.BusyInt)) m_forwardInfo.BusyInt = fwdToSet.BusyInt;

                    if (fwdToDelete != null && !string.IsNullOrEmpty(fwdToDelete.BusyExt)) m_forwardInfo.BusyExt = string.Empty;
                    if (fwdToSet != null && !string.IsNullOrEmpty(fwdToSet.BusyExt)) m_forwardInfo.BusyExt = fwdToSet.BusyExt;
                }
                catch (Exception ex)
                {
                    CLogger.Error(ex, true);
                }
            }

            // The live m_forwardInfo object is returned, not a copy, and it is returned even if an
            // exception stopped the updates partway through.
            return m_forwardInfo;
        }

        //! Method to callback on a connection.
        /*!
         * \fn EError CallbackConnection(ref TelComArgument telCom);
         * \param telCom : Argument of connection
         * \return EError
         * \brief Callback on a connection.
         */
        public EError CallbackConnection(ref TelComArgument telCom)
        {
            ClTrace.WriteLine(CPopcTwsCtiPreWork.C_DC, new object[] { m_Device });

            if (telCom != null)
            {
                // Callback sends the off-hook callback command through SendAction_Factel on list
                // 1, and only when the switch lists that command for the call. Unlike the other
                // actions here, it has no throttle check.
                if (!isFactelActionOk(ref telCom, (int)EPopcFacComCmd.POPC_CMD_CALLBACK_OFF_HOOK))
                {
                    ClTrace.WriteLine(CPopcTwsCtiPreWork.C_DC, new object[] { m_Device });

                    return EError.C_NOSUPPORT;
                }

                return SendAction_Factel(ref telCom, 1, (long)EPopcFacComCmd.POPC_CMD_CALLBACK_OFF_HOOK);
            }
            else
            {
                return EError.C_INVALID_ARGS;
            }
        }

        //! Method to callback on a connection.
        /*!
         * \fn EError CallbackConnectionActive();
         * \return EError
         * \brief Callback on a active connection.
         */
        public override EError CallbackConnectionActive()
        {
            ClTrace.WriteLine(CPopcTwsCtiPreWork.C_DC, new object[] { m_Device });

            var telCom = getActiveTelCom();

            return CallbackConnection(ref telCom);
        }

        //! Method to callback on a connection.
        /*!
         * \fn EError CallbackConnection(String szCall);
         * \param szCall: Connection Identifier
         * \return EError
         * \brief Callback on a connection.
         */
        public override EError CallbackConnection(string szCall)
        {
            ClTrace.WriteLine(CPopcTwsCtiPreWork.C_DC, new object[] { szCall, m_Device });

            var telCom = getTelcom(szCall);

            return CallbackConnection(ref telCom);
        }

        //! Method to reject offering call.
        /*!
         * \fn EError RejectOfferingCall(ref TelComArgument telCom);
         * \param telCom : Argument of connection
         * \return EError
         * \brief Reject Offering Call.
         */
        public EError RejectOfferingCall(ref TelComArgument telCom)
        {
            ClTrace.WriteLine(CPopcTwsCtiPreWork.C_RF);

            if (telCom != null)
            {
                // Reject is not throttled. It depends only on the switch offering the reject
                // command for this call.
                if (!isFactelActionOk(ref telCom, (int)EPopcFacComCmd.POPC_CMD_REJECT))
                {
                    ClTrace.WriteLine(CPopcTwsCtiPreWork.C_RF, new object[] { m_Device });

                    return EError.C_NOSUPPORT;
                }

                ActionCallList actionCallList = new ActionCallList();

                var actionCallListValue = actionCallList.action_FacTel().NewElement();
                actionCallListValue.SetValue((long)EPopcFacComCmd.POPC_CMD_REJECT);
                actionCallList.action_FacTel().Add(actionCallListValue);

                return SendAction_CallList(ref telCom, 2, actionCallList);
            }
            else
            {
                return EError.C_INVALID_ARGS;
            }
        }

        //! Method to reject offering call.
        /*!
         * \fn EError RejectOfferingCall(String telcomId);
         * \param telcomId : Argument of connection
         * \return EError
         * \brief Reject Offering Call.
         */
        public override EError RejectOfferingCall(string telcomId)
        {
            ClTrace.WriteLine(CPopcTwsCtiPreWork.C_RF, new object[] { telcomId, m_Device });


            if (telcomId == null)
            {
                return EError.C_INVALID_ARGS;
            }

            // This overload looks the call up by its CCo id rather than by connection id. Null is
            // refused first because the lookup would not be meaningful without an id.
            var telCom = getTelcomByCCoId(telcomId);

            return RejectOfferingCall(ref telCom);
        }

        //! Method to asnwer the offering call.
        /*!
         * \fn EError AnswerOfferingCall(ref TelComArgument telCom);
         * \param telCom : Argument of connection
         * \return EError
         * \brief Answer Offering Call.
         */

        public EError AnswerOfferingCall(ref TelComArgument telCom)
        {
            ClTrace.WriteLine(CPopcTwsCtiPreWork.C_RF, new object[] { m_Device });

            if (telCom != null)
            {
                // The capability check and the send happen under the same lock as the other device
                // actions, so the call cannot be acted on by another request between the check and
                // the answer.
                lock (this)
                {
                    if (!isFactelActionOk(ref telCom, (int)EPopcFacComCmd.POPC_CMD_ANSWER_CALL))
                    {
                        ClTrace.WriteLine(CPopcTwsCtiPreWork.C_RF, new object[] { m_Device });

                        return EError.C_NOSUPPORT;
                    }

                    ActionCallList actionCallList = new ActionCallList();

                    var actionCallListValue = actionCallList.action_FacTel().NewElement();
                    actionCallListValue.SetValue((long)EPopcFacComCmd.POPC_CMD_ANSWER_CALL);
                    actionCallList.action_FacTel().Add(actionCallListValue);

                    return SendAction_CallList(ref telCom, 2, actionCallList);
                }
            }
            else
            {
                return EError.C_INVALID_ARGS;
            }
        }
    }
}
