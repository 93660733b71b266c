namespace ZenvoTec.Utils
{
    /// <summary>
    /// Options of the client application.
    /// </summary>
    public class COptions
    {
        private static readonly COptions _instance = new COptions();

        public static COptions Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// The stand-alone version talks to the services on this machine (localhost).
        /// </summary>
        public bool IsStandAloneVersion { get; set; }
    }
}
