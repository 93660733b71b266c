namespace TWS_Constants
{
    public enum EDeviceType
    {
        CLIENTSIPLYNC = 0,
        DEVICE_SIP = 1,
        DEVICE_UNIFIED = 2,
        ECALUTILISATEUR = 3,
        eDEV_VIP = 4,
        PHONE = 5,
        PHYSICAL = 6,
        SipPhone = 7,
        SOFTPHONE = 8,
        SoftPhone = SOFTPHONE,
        Softphone = SOFTPHONE,
        VIRTUAL = 9,
        VOIP = 10
    }
}
