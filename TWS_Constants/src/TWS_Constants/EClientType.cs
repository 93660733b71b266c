namespace TWS_Constants
{
    public enum EClientType
    {
        EClientType_IMS = 0,
        EClientType_Sip = 1,
        EClientType_SipMonitorDTMF = 2,
        EClientType_Web = 3
    }
}
