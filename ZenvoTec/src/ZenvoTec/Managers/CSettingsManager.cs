/*
 * Saves and loads CSettings through the storage engine from CStorageEngineFactory. Save rethrows
 * any exception.
 */
using System;
using TWS_Database;
using ZenvoTec.Datas;

namespace ZenvoTec.Managers
{
    public class CSettingsManager
    {
        public static void Save(CSettings settings)
        {
            try
            {
                IStorageEngine myStorageEngine = CStorageEngineFactory.GetStorageEngine();
                myStorageEngine.Save<CSettings>(settings);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static CSettings Load()
        {
            try
            {
                IStorageEngine myStorageEngine = CStorageEngineFactory.GetStorageEngine();
                CSettings setting = myStorageEngine.GetSettings();
                // A store with no settings yields a fresh CSettings with default values, so a null
                // from Load means storage threw, not that settings are absent.
                if(setting == null )
                    setting = new CSettings();
                return setting;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
