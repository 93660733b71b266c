/*
 * Lists two connection kinds, HTTP and TCP, with implicit values 0 and 1.
 */
namespace TWS_Constants
{
    public enum WEBSERVICES_CONNECION_TYPE
    {
        HTTP,
        TCP
    }
}
