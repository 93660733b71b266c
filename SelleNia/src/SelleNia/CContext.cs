/*
 * Static entry point that lazily builds and hands out the shared controllers, services, caches,
 * database and file store, and resolves config path, data location, variant and version. Factory
 * and DatabaseConnectionString must be set before the first reads of Controllers and Database,
 * because each value is captured once when its object is built. DataPath and DataURL read values
 * through Controllers.Parameters, and FilesStore depends on DataPath, DataURL and Database.
 */
using System.IO;
using TWS_Database;
using TWS_Constants;
using TWS_Interfaces;
using System.Runtime.CompilerServices;
using System;

namespace SelleNia
{
    public class CContext
    {
        /// <summary>Company of an API key that is not bound to one known company.</summary>
        public const string COMPANYGUID_UNKNOWN_USER = "00000000-0000-0000-0000-000000000000";
        /// <summary>Company of an API key valid for every company.</summary>
        public const string COMPANYGUID_ANY = "ffffffff-ffff-ffff-ffff-ffffffffffff";
        /// <summary>
        /// Used only for the double-checked creation of _database.
        /// </summary>
        private static readonly object _lock = new object();
        private static IFactory _defaultFactory;
        private static string _connectionString = null;
        private static CControllers _controllers;
        private static CServices _services;
        private static CCaches _caches;
        /// <summary>
        /// Marked volatile so a thread checking it outside the lock sees either null or a fully
        /// initialized instance.
        /// </summary>
        private static volatile IDatabase _database;
        private static IFilesStore _filesStore;
        private static string _twsConfigPath;
        private static string _dataPath;
        private static string _dataUrl;
        private static ETwsVariant? _variant;
        private static string _version;

        public static IFactory Factory
        {
            set
            {
                _defaultFactory = value;
            }
        }
        public static string DatabaseConnectionString
        {
            get
            {
                return _connectionString;
            }
            set
            {
                _connectionString = value;
            }
        }
        public static CControllers Controllers
        {
            get
            {
                // _defaultFactory is read only here, so a factory assigned after the first access
                // has no effect.
                if (_controllers == null) _controllers = new CControllers(_defaultFactory);
                return _controllers;
            }
        }
        public static CServices Services
        {
            get
            {
                if (_services == null) _services = new CServices();
                return _services;
            }
        }
        public static CCaches Caches
        {
            get
            {
                if (_caches == null) _caches = new CCaches();
                return _caches;
            }
        }
        public static IDatabase Database
        {
            get
            {
                if (_database == null) lock (_lock)
                    {
                        if (_database == null)
                        {
                            // The instance is initialized in a local and published afterwards, so
                            // other threads never get a database that has not run Initialize.
                            IDatabase database = new CDatabaseMongo();
                            database.Initialize(_connectionString);
                            _database = database;
                        }
                    }
                return _database;
            }
        }
        public static IFilesStore FilesStore
        {
            get
            {
                if (_filesStore == null)
                {
                    // The URL is built by plain concatenation, so it gets a separator before S
                    // only if DataURL already ends with one.
                    string dataHardPath = Path.Combine(DataPath, "S");
                    string dataHardUrl = DataURL + "S";
                    _filesStore = new CFilesStoreMongo(dataHardPath, dataHardUrl, Database);
                }
                return _filesStore;
            }
        }
        public static string ConfigPath
        {
            get
            {
                if (_twsConfigPath == null) _twsConfigPath = CPathManager.GetConfigPath();
                return _twsConfigPath;
            }
        }
        public static string DataPath
        {
            get
            {
                if (_dataPath == null)
                {
                    // The parameter is fetched only while the field is null; a blank value falls
                    // back to CPathManager, and the resulting non-blank path is kept for later
                    // calls.
                    _dataPath = Controllers.Parameters.GetValue("DATAPATH", "");
                }
                if (string.IsNullOrWhiteSpace(_dataPath))
                {
                    _dataPath = CPathManager.GetDataPath();
                }
                return _dataPath;
            }
        }
        public static string DataURL
        {
            get
            {
                if (_dataUrl == null)
                {
                    _dataUrl = Controllers.Parameters.GetValue("DATAURL", "");
                }
                if (string.IsNullOrWhiteSpace(_dataUrl))
                {
                    // Fixed local fallback used when the DATAURL parameter is missing or blank.
                    _dataUrl = "http://localhost:8085/";
                }
                return _dataUrl;
            }
        }
        public static ETwsVariant Variant
        {
            get
            {
                if (_variant == null) _variant = CPathManager.GetVariant();
                // The nullable field caches the first CPathManager result; the cast unwraps it.
                return (ETwsVariant)_variant;
            }
        }
        public static string TwsVariant(string guidUser)
        {
            // Per-user lookup that falls back to the process-wide Variant name when the user has
            // no TwsVariant value.
            return Controllers.Parameters.GetValue("TwsVariant", Variant.ToString(), guidUser);
        }
        public static string Version
        {
            get
            {
                if (_version == null) _version = CPathManager.GetVersion();
                return _version;
            }
        }
    }
}
