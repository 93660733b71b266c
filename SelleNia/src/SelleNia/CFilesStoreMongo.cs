using System;
using System.IO;
using TWS_Database;
using TWS_Interfaces;

namespace SelleNia
{
    /// <summary>
    /// Store of the users' files: the bytes are kept under the data folder, one folder per Guid,
    /// and served under the matching data URL.
    /// </summary>
    public class CFilesStoreMongo : IFilesStore
    {
        private readonly string _dataHardPath;
        private readonly string _dataHardUrl;
        private readonly IDatabase _database;

        public CFilesStoreMongo(string dataHardPath, string dataHardUrl, IDatabase database)
        {
            _dataHardPath = dataHardPath;
            _dataHardUrl = dataHardUrl;
            _database = database;
        }

        /// <summary>
        /// Copies the file into the folder of the Guid (replacing a file of the same name); the
        /// result's InfoMessage is the file's URL.
        /// </summary>
        public CResult Store(string guid, string filePath)
        {
            CResult result = new CResult();
            try
            {
                if (string.IsNullOrWhiteSpace(guid) || guid.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || guid.Contains(".."))
                {
                    result.ErrorMessage = "InvalidGuid";
                    return result;
                }
                if (string.IsNullOrWhiteSpace(filePath) || !File.Exists(filePath))
                {
                    result.ErrorMessage = "FileDoesNotExist";
                    return result;
                }

                string fileName = Path.GetFileName(filePath);
                string folder = Path.Combine(_dataHardPath, guid);
                Directory.CreateDirectory(folder);

                string target = Path.Combine(folder, fileName);
                if (!string.Equals(Path.GetFullPath(filePath), Path.GetFullPath(target), StringComparison.OrdinalIgnoreCase))
                    File.Copy(filePath, target, true);

                result.InfoMessage = _dataHardUrl.TrimEnd('/') + "/" + guid + "/" + Uri.EscapeDataString(fileName);
                result.AffectedDocuments = 1;
                result.Ok = true;
            }
            catch (Exception ex)
            {
                result.Ok = false;
                result.ErrorMessage = ex.Message;
            }
            return result;
        }
    }
}
