/*
 * Three user type values; the default value is USER (0), not Undefined (2).
 */
namespace TWS_Constants
{
    public enum EUserType
    {
        USER,
        APPADMIN,
        Undefined
    }
}
