namespace TWS_Constants
{
    public enum EForwardTypeOrigin
    {
        Fixe = 0,
        Mobile = 1,
        Other = 2
    }
}
