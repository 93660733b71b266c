namespace ZenvoTec.Utils
{
    /// <summary>
    /// Connection settings of the client: the server's name, port and protocol.
    /// </summary>
    public class CSettings
    {
        private static readonly CSettings _instance = new CSettings();

        public static CSettings Instance
        {
            get { return _instance; }
        }

        public string Servername { get; set; } = "localhost";

        public int Port { get; set; } = 8000;

        public WEBSERVICES_CONNECTION_TYPE ConnectionType { get; set; } = WEBSERVICES_CONNECTION_TYPE.HTTP;
    }
}
