using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using TWS_Constants;

namespace SelleNia
{
    /// <summary>
    /// Folders, variant and version of the running program: from the AppSettings ConfigPath,
    /// DataPath and TWSVariant where they are set, else the Config folder beside the program and
    /// one Data folder for all programs of the machine.
    /// </summary>
    public static class CPathManager
    {
        public const string CONFIG_PATH_KEY = "ConfigPath";
        public const string DATA_PATH_KEY = "DataPath";
        public const string VARIANT_KEY = "TWSVariant";

        private const ETwsVariant DEFAULT_VARIANT = ETwsVariant.Tws;

        /// <summary>Folder of the program.</summary>
        public static string GetProgramPath()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <summary>Configuration folder: AppSettings ConfigPath, else "Config" beside the program.</summary>
        public static string GetConfigPath()
        {
            return GetPath(CONFIG_PATH_KEY, "Config");
        }

        /// <summary>Data folder: AppSettings DataPath, else TWS/Data in the common application data folder (shared by all programs).</summary>
        public static string GetDataPath()
        {
            return GetPath(DATA_PATH_KEY, Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TWS", "Data"));
        }

        /// <summary>Variant of the product: AppSettings TWSVariant, else Tws.</summary>
        public static ETwsVariant GetVariant()
        {
            string value = ConfigurationManager.AppSettings[VARIANT_KEY];
            ETwsVariant variant;
            if (!string.IsNullOrWhiteSpace(value) && Enum.TryParse(value.Trim(), true, out variant))
                return variant;
            return DEFAULT_VARIANT;
        }

        /// <summary>Version of the program (of this library when there is no entry assembly).</summary>
        public static string GetVersion()
        {
            Assembly assembly = Assembly.GetEntryAssembly() ?? typeof(CPathManager).Assembly;
            return assembly.GetName().Version.ToString();
        }

        private static string GetPath(string key, string defaultFolder)
        {
            string path = ConfigurationManager.AppSettings[key];
            if (string.IsNullOrWhiteSpace(path))
                path = Path.Combine(GetProgramPath(), defaultFolder);
            else if (!Path.IsPathRooted(path))
                path = Path.Combine(GetProgramPath(), path);
            return path;
        }
    }
}
