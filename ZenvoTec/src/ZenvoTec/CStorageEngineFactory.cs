using StorageEngineXml;

namespace ZenvoTec
{
    /// <summary>
    /// Gives the client's local store: the XML store (tws.db).
    /// </summary>
    public static class CStorageEngineFactory
    {
        public static IStorageEngine GetStorageEngine()
        {
            return CStorageEngineXml.Instance;
        }
    }
}
