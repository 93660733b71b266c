/*
 * Three web service connection types; HTTPS is 2, placed after TCP rather than after HTTP.
 */
namespace TWS_Constants
{
    public enum WEBSERVICES_CONNECTION_TYPE
    {
        HTTP,
        TCP,
        HTTPS
    }
}
