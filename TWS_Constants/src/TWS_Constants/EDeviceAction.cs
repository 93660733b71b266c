namespace TWS_Constants
{
    public enum EDeviceAction
    {
        NONE = 0,
        ALTERNATECALL = 1,
        ANSWERCALL = 2,
        CLEARCONNECTION = 3,
        CONFERENCECALL = 4,
        CONSULTATIONCALL = 5,
        CSTAp3QueryAgentState = 6,
        Dev_Action_None = 7,
        DEVICE_CMD_ACTION_AVAYA_INTERCEPT = 8,
        DEVICE_CMD_ACTION_MAKE_CALL = 9,
        DEVICE_CMD_ACTION_RECONNECT = 10,
        DEVICE_CMD_ACTION_RETRIEVE = 11,
        DEVICE_CMD_ACTION_TRANSFER = 12,
        DEVICEACTION_NONE = 13,
        DEVICEACTION_RESETMONITOR = 14,
        DEVICEACTION_RESETPROVIDER = 15,
        DIVERTCALL = 16,
        EDA_WATCHDOGLOCAL = 17,
        EDA_WATCHDOGMESSAGE = 18,
        eDeviceAction_Analyse = 19,
        eVTI_DeregisterHandset = 20,
        HOLDCALL = 21
    }
}
