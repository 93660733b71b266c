using System.ServiceModel;

namespace ZenvoTec
{
    /// <summary>
    /// Values are fixed explicitly, so reordering members keeps stored numbers stable; an unset
    /// field defaults to HTTP, which is zero.
    /// </summary>
    public enum WEBSERVICES_CONNECTION_TYPE
    {
        // Summary:
        //     Usa el protocolo HTTP.
        HTTP = 0,
        //
        // Summary:
        //     Usa el protocolo TCP.
        TCP = 1,
        //
        // Summary:
        //     Usa el protocolo HTTPS.
        HTTPS = 2
    }
}
