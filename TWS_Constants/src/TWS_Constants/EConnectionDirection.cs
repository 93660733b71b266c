namespace TWS_Constants
{
    public enum EConnectionDirection
    {
        CallInbound = 0,
        CallOutbound = 1,
        CIRCULAR = 2,
        CO_CONN_DIR_CONNECTED = 3,
        CONNECTION_DIRECTION_INBOUND = 4,
        DIR_INCOMING = 5,
        DIR_OUTGOING = 6,
        ECD_INBOUND = 7,
        ECD_OUTBOUND = 8,
        ECONN_DIRECTION_OUTGOING = 9,
        EConnectionDirection_IN = 10,
        eConnectionDirection_Incoming = 11,
        eIncoming = 12,
        eOutgoing = 13,
        IN_CALL = 14,
        INBOUND = 15,
        Inc = 16,
        INCOMING = 17,
        Incoming = INCOMING,
        incoming = INCOMING,
        INCOMMING = 18,
        NMA = 19,
        Out = 20,
        OUT_CALL = 21,
        OUTCOMMING = 22,
        OUTGOING = 23,
        Outgoing = OUTGOING,
        TNMA = 24
    }
}
