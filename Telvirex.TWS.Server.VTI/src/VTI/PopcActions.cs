namespace Telvirex.TWS.Server.VTI
{
    /// <summary>Telephony facility codes a POPC call offers and the device requests.</summary>
    public enum EPopcFacComCmd
    {
        POPC_CMD_CALLBACK_OFF_HOOK = 1,
        POPC_CMD_RECONNECTION = 3,
        POPC_CMD_ANSWER_CALL = 27,
        POPC_CMD_REJECT = 28
    }

    /// <summary>Facility action ids checked on an offered call.</summary>
    public enum EFactelActionId
    {
        TERMINAL_TRANSFER = 16
    }

    /// <summary>Special keys of the POPC keyboard action.</summary>
    public enum EPopcKeyboardSpecialAction
    {
        POPC_KEYBOARD_SPECIAL_HOLD = 110
    }

    /// <summary>Status of the remote party of a call.</summary>
    public enum ECallStatus
    {
        IDLE = 0
    }

    /// <summary>Forward mode sent with an answer that forwards the call (1 busy, 2 no answer,
    /// 9 busy or no answer, 0 immediate), per rule kind.</summary>
    public enum EForwardId
    {
        IMM = 0,
        IMM_INT = 0,
        IMM_EXT = 0,
        BUSY = 1,
        BUSY_INT = 1,
        BUSY_EXT = 1,
        NOANSWER = 2,
        NOANSWER_INT = 2,
        NOANSWER_EXT = 2
    }
}
