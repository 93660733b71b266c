using System;
using ZenvoTec.Datas;

namespace ZenvoTec.Managers
{
    /// <summary>
    /// Reads and writes the dialing plan through the storage engine. Save rethrows any exception,
    /// and Load returns null when storage throws.
    /// </summary>
    public class CDialingPlanManager
    {
        public static void Save(string guidDomain, CDialingPlan dialingPlan)
        {
            try {
                IStorageEngine myStorageEngine = CStorageEngineFactory.GetStorageEngine();
                myStorageEngine.Save<CDialingPlan>(dialingPlan);
                
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static CDialingPlan Load(string guidDomain)
        {
            try
            {
                IStorageEngine myStorageEngine = CStorageEngineFactory.GetStorageEngine();
                return myStorageEngine.GetDialingPlan();
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
