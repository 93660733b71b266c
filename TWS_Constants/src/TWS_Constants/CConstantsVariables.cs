using System;

namespace TWS_Constants
{
    /// <summary>
    /// Fixed texts used to build the names and addresses of generated files (reports).
    /// </summary>
    public static class CConstantsVariables
    {
        /// <summary>Folder, under DataPath and DataURL, of the files offered for download.</summary>
        public const String PUBLIC_DIRECTORY_NAME = "Public";
        public const String CHAR_SLASH = "/";
        public const String EXTENSION_CSV = ".csv";
        /// <summary>Date format usable in a file name on every system (no ':' or '/').</summary>
        public const String DATE_VARIANT_FOR_UNIX_FILENAME = "yyyyMMdd_HHmmss";
    }
}
