namespace TWS_Constants
{
    public enum EDirectoryPhoneType
    {
        ECPNTP_DESK_PHONE = 0
    }
}
