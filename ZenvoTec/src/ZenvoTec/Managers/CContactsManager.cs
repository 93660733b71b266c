using System;
using ZenvoTec.Datas;

namespace ZenvoTec.Managers
{
    /// <summary>
    /// Static gateway to the storage engine for contacts. Load and erase catch all exceptions, so a
    /// failed delete returns normally; a failed save rethrows.
    /// </summary>
    public class CContactsManager
    {
        public static void Save(CContact[] contacts)
        {
            try
            {
                IStorageEngine myStorageEngine = CStorageEngineFactory.GetStorageEngine();
                myStorageEngine.SaveCollection(contacts);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static CContact[] Load()
        {
            try
            {
                IStorageEngine myStorageEngine = CStorageEngineFactory.GetStorageEngine();
                return myStorageEngine.GetContacts();
            }
            catch (Exception)
            {
                // Null here means storage threw, and callers must not read it as an empty contact
                // list.
                return null;
            }
        }

        public static void EraseByDirectoryGuid(String[] guids)
        {
            try
            {
                IStorageEngine myStorageEngine = CStorageEngineFactory.GetStorageEngine();
                myStorageEngine.DeleteContactsByDirectory(guids);
            }
            catch (Exception)
            {
            }
        }
    }
}
