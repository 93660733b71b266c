using System;

namespace ZenvoTec.Config
{
    /// <summary>
    /// Local configuration of the client.
    /// </summary>
    public class CConfig
    {
        private static readonly CConfig _instance = new CConfig();

        public static CConfig Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Folder of the local database file (tws.db); the program's folder unless set.
        /// </summary>
        public string PathDataBase { get; set; } = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
    }
}
