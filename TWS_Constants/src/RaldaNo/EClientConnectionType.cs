/*
 * Lists the client connection kinds; None has the value 0, so an unassigned field of this type
 * reads as None.
 */
namespace RaldaNo
{
    public enum EClientConnectionType
    {
        None,
        V4,
        MobileV4,
        CallerV5,
        MobileV5,
        SMTV5
    }
}
