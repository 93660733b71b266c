namespace TWS_Constants
{
    /// <summary>
    /// Reason that goes with a connection state change.
    /// </summary>
    public enum EStateReason
    {
        eStateReason_none = 0,
        AcceptedByOtherDevice,
        CALLLOG_UPDATE,
        CALLREQUEST,
        CONN_ERROR,
        eBusy,
        ESR_GROUP_LISTEN,
        eStateReason_answered,
        eStateReason_boardCalled,
        eStateReason_busy,
        eStateReason_hold,
        eStateReason_hotDetectedCallAlreadyTaken,
        eStateReason_malicious,
        eStateReason_MsgRetrieving,
        eStateReason_noAnswerByParty,
        eStateReason_notified,
        eStateReason_nrbDetected_locked,
        eStateReason_paBoxAnswered,
        eStateReason_parked,
        eStateReason_partyAnswering,
        eStateReason_pickedup,
        eStateReason_pickedUpByProxy,
        eStateReason_retrieved,
        eStateReason_ringing,
        eStateReason_stationQueued,
        eStateReason_unreacheableDstError,
        eStateReason_waiting,
        FORWARDED,
        INTRUDED,
        MSG_VIDEOSHARE,
        PARKED,
        QueueTransfer,
        SEND_ACP_TRANS_FAIL,
        TRANSFERRED,
        UNKNOWN
    }
}
