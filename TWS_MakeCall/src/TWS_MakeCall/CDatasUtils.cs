using System;
using System.IO;
using System.Reflection;

namespace TWS_MakeCall
{
    /// <summary>
    /// Server host and user token for the dial request: set by -s and -t, or read from the data file
    /// beside the program when /d is given (a clicked tel: or callto: link passes no option).
    /// </summary>
    public static class CDatasUtils
    {
        public const string DataFileName = "TWS_MakeCall.dat";

        public static string Host { get; set; }
        public static string Token { get; set; }

        /// <summary>
        /// Reads "Host=..." and "Token=..." lines from the data file; a missing file leaves both as they are.
        /// </summary>
        public static void ReadFile()
        {
            string path = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), DataFileName);
            if (!File.Exists(path))
                return;

            foreach (string line in File.ReadAllLines(path))
            {
                int index = line.IndexOf('=');
                if (index <= 0)
                    continue;

                string key = line.Substring(0, index).Trim();
                string value = line.Substring(index + 1).Trim();
                if (key.Equals("Host", StringComparison.OrdinalIgnoreCase))
                    Host = value;
                else if (key.Equals("Token", StringComparison.OrdinalIgnoreCase))
                    Token = value;
            }
        }
    }
}
