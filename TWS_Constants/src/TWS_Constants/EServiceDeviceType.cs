namespace TWS_Constants
{
    /// <summary>
    /// Kind of device a monitor or a service handles.
    /// </summary>
    public enum EServiceDeviceType
    {
        ESD_None = 0,
        AllStation,
        APPLICATION,
        C_RECORDER,
        DEV_DSCR,
        eLocal,
        ESD_Admin,
        ESD_Operator,
        ESD_SIPMSR,
        ESD_Softphone,
        ESD_VHSIP,
        INTERCOM_DEVICE,
        INTERCOM_GROUP,
        PHONE_DEVICE,
        PHONE_QUEUE,
        ServiceDevType_NONE,
        SIP_DEVICE,
        SIPTWSTERMINAL,
        SIPUA,
        typeCti
    }
}
