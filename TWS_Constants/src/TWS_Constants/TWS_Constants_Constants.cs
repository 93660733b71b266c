/*
 * Declares shared enums for server start and stop commands and the URL scheme a web service
 * connection uses.
 */
namespace TWS_Constants
{
    public enum TWS_ServerCommand
    {
        VoStart,
        VoStop
    };
    #region webservice
    public enum WEBSERVICES_CONNECTION_TYPE
    {
        HTTP,               // http://
        TCP,                // net.tcp://
        HTTPS,              // https://
    };
    #endregion
}
