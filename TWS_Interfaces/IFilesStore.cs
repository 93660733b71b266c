using TWS_Database;

namespace TWS_Interfaces
{
    /// <summary>
    /// Store of the files the users upload, under the data path and data URL.
    /// </summary>
    public interface IFilesStore
    {
        /// <summary>Stores the file under the given Guid.</summary>
        CResult Store(string guid, string filePath);
    }
}
