/*
 * Holds the application's descriptive strings as public fields with built-in defaults and derives
 * a per-user data folder from CompanyName.
 */
using System;
using System.IO;

namespace AlriMex.Libs
{
    public class Informations
    {
        public String CompanyName = "Telvirex";
        public String ApplicationName = "TWS Quick Dialer";
        public String Date = "2011";
        public String Version = "Version : ";
        public String LicencesURL = ""; 

        public String DefaultFolderName
        {
            get
            {
                // Computed on every read, so each access checks the disk and may create the
                // folder; changing CompanyName changes the result.
                return getAppDataPath(CompanyName);
            }
        }

        /// <summary>
        /// For "Telvirex" this gives e.g. C:\Users\x\AppData\Roaming\.Telvirex\, creating it if
        /// absent.
        /// </summary>
        private static string getAppDataPath(string folderName)
        {
            string assemblyPath = string.Empty;

            try
            {
                assemblyPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                assemblyPath = assemblyPath + @"\." + folderName + @"\";

                if (!Directory.Exists(assemblyPath))
                    Directory.CreateDirectory(assemblyPath);
            }
            catch (Exception)
            {
                // Any failure while resolving or creating the folder, such as a denied path, falls
                // back to the user's temp folder instead of throwing.
                assemblyPath = Path.GetTempPath();
            }

            return assemblyPath;
        }
    }
}
