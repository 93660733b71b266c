using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using SelleNia;
using TWS_Logger;
using Prironor.Trace;
using Telvirex.TWS.Tools;
using TWS_Database;

namespace TWS_MediaFileController
{
    /// <summary>
    /// Adjusts stored recording and media paths and URLs after the data directory has moved, or
    /// after a change of media server.
    /// </summary>
    public class Tools
    {

        /// <summary>
        /// Read once when the type is first used, so a DataPath changed later is not seen here.
        /// </summary>
        private static string TWS_DataDirectory = CContext.DataPath;
        private static string TWS_DataURL = CContext.DataURL;

        /// <summary>
        /// Read from the settings store on every access. ModifyFilePath reads it once per media
        /// file so that all its parts use the same value.
        /// </summary>
        private static bool Is_TWS_DataDirectoryChanged
        {
            get
            {
                return CContext.Controllers.Parameters.GetSettingValue<bool>("", "TWSDataDirectoryChanged", false);
            }
        }

        // Changes the dbObj Path to get the existing file in the TWS_DataDirectory
        public static List<T> ModifyFilePaths<T>(List<T> dbObj) where T: class
        {
            // The list is changed in place and returned. It is not a copy.
            List<T> list = dbObj;
            
            int i = 0;
            while (list != null && i < list.Count)
            {
                try
                {
                    // The type is matched by simple name only. Any other T passes through
                    // unchanged.
                    if (typeof(T).Name == "CDocument")
                    {
                        TWS_Database.CDocument obj = list[i] as TWS_Database.CDocument;
                        obj.MediaFile = ModifyFilePath(obj.MediaFile);
                        list[i] = obj as T;
                    }
                    else if (typeof(T).Name == "CMail")
                    {
                        TWS_Database.CMail obj = list[i] as TWS_Database.CMail;
                        obj.MediaFile = ModifyFilePath(obj.MediaFile);
                        list[i] = obj as T;
                    }
                    else if (typeof(T).Name == "CMediaFile")
                    {
                        TWS_Database.CMediaFile obj = list[i] as TWS_Database.CMediaFile;
                        obj = ModifyFilePath(obj);
                        list[i] = obj as T;
                    }
                }
                catch (Exception e)
                {
                    ClTrace.WriteLine(" {0}", e.Message);
                    // dbObj is the same list, so after an error the item stays as it was.
                    list[i] = dbObj[i];
                }
                i++;
            }
            return list;
        }

        /// <summary>
        /// Fills in a missing duration and saves it, then rewrites every '|'-separated path and URL
        /// for the current data location. The object passed in is changed.
        /// </summary>
        public static CMediaFile ModifyFilePath(TWS_Database.CMediaFile dbObj)
        {
            TWS_Database.CMediaFile mediaFile = dbObj;
            bool isTWSDataDirChanged = Is_TWS_DataDirectoryChanged;
            string[] filePaths = null;
            string[] urlPaths = null;

            if (mediaFile != null)
            {
                TWS_Database.CMediaFile file = mediaFile as TWS_Database.CMediaFile;

                // Split string 
                if (!string.IsNullOrEmpty(file.Path) && file.Path.IndexOf('|') >= 0)
                    filePaths = file.Path.Split('|');
                else
                    filePaths = new string[] { file.Path };
                if (!string.IsNullOrEmpty(file.URL) && file.URL.IndexOf('|') >= 0)
                    urlPaths = file.URL.Split('|');
                else
                    urlPaths = new string[] { file.URL };


                // A duration of zero or less is treated as unknown. The durations of all parts are
                // added together and saved before the path rewrite, so the stored paths stay the
                // original ones.
                if (file.Duration <= 0)
                {
                    CFileConverter converter = new CFileConverter();
                    file.Duration = 0;
                    foreach (string filePath in filePaths)
                    {
                        file.Duration += converter.getAudioFileDuration(filePath);
                    }
                    CContext.Database.Save(file);
                }

                for (int i = 0; i < filePaths.Length; i++)
                    filePaths[i] = GetCompleteMediaFilePath(filePaths[i],isTWSDataDirChanged);
                // Directory is taken from the first rewritten path only when the data directory
                // has moved.
                file.Path = (filePaths != null && filePaths.Length > 1) ? String.Join("|", filePaths) : (filePaths != null && filePaths.Length == 1) ? filePaths[0] : file.Path;

                // Modify the diretory path
                if (filePaths != null && filePaths.Length > 0)
                    file.Directory = GetCompleteRecordDirPath(file.Directory, filePaths[0],isTWSDataDirChanged);

                for (int i = 0; i < urlPaths.Length; i++)
                    urlPaths[i] = GetCompleteMediaURLPath(urlPaths[i],isTWSDataDirChanged);
                file.URL = (urlPaths != null && urlPaths.Length > 1) ? String.Join("|", urlPaths) : (urlPaths != null && urlPaths.Length == 1) ? urlPaths[0] : file.URL;

                return file;
            } 
            else
                return mediaFile;
        }

        

        // Changes the dbObj Path to get the existing record file in the TWS_DataDirectory
        private static string GetCompleteRecordFilePath(string filePath, bool isTWSDataDirChanged)
        {
            // The file name after the last backslash is kept and moved under
            // <data>\TWS_Recorder\Database. This happens only when the stored file no longer
            // exists.
            string newObj = filePath;
            if (newObj != null)
            {
                // If changed by Install.exe set in Param the new TWS_DataDirectory, To get the real one add the prefix missing
                if (isTWSDataDirChanged && !string.IsNullOrEmpty(filePath) && !System.IO.File.Exists(filePath) && !string.IsNullOrEmpty(TWS_DataDirectory))
                {
                    newObj = TWS_DataDirectory + Path.DirectorySeparatorChar + "TWS_Recorder" + Path.DirectorySeparatorChar + "Database" + newObj.Substring(newObj.LastIndexOf("\\"), newObj.Length - newObj.LastIndexOf("\\"));
                }
            }
            return newObj;
        }

        // Changes the dbObj Record Dir path to get the existing record file in the TWS_DataDirectory
        private static string GetCompleteRecordDirPath(string dirPath, string filePath, bool isTWSDataDirChanged)
        {
            string newObj = dirPath;
            // If changed by Install.exe set in Param the new TWS_DataDirectory, To get the real one add the prefix missing
            if (isTWSDataDirChanged && !string.IsNullOrEmpty(filePath))
            {
                // The directory is always taken from the file path, even when that file is not
                // present.
                FileInfo file = new FileInfo(filePath);
                newObj = file.DirectoryName;
            }
            
            return newObj;
        }

        // Changes the dbObj Path to get the existing record file in the TWS_DataDirectory
        private static string GetCompleteRecordURLPath(string URLPath, bool isTWSDataDirChanged)
        {
            string newObj = URLPath;
            if (newObj != null)
            {
                // If changed by Install.exe set in Param the new TWS_DataDirectory, To get the real one add the prefix missing
                if (isTWSDataDirChanged && !string.IsNullOrEmpty(URLPath) && !string.IsNullOrEmpty(TWS_DataURL))
                {
                    // Keeps the last URL segment, including its '/', and places it under <data
                    // URL>/TWS_Recorder/Database.
                    newObj = TWS_DataURL + "/TWS_Recorder/Database" + newObj.Substring(newObj.LastIndexOf("/"), newObj.Length - newObj.LastIndexOf("/"));
                    newObj = newObj.Replace("[-ServerName-]", System.Environment.MachineName);
                }
                // If Media Server changed, the recording url links will be no correct. So this two "replaces" fix it
                else if(!isTWSDataDirChanged)
                {
                    newObj = newObj.Replace("[-ServerName-]", System.Environment.MachineName);
                    // The replacements are chained, so "/tws2/" and "/tws3/" both end up as
                    // "/tws/".
                    newObj = newObj.Replace("/tws2/", "/tws3/").Replace("/tws3/", "/tws/");
                }
            }
            return newObj;
        }

        // Changes the dbObj Path to get the existing media file in the TWS_DataDirectory
        private static string GetCompleteMediaFilePath(string filePath, bool isTWSDataDirChanged)
        {
            string newObj = filePath;
            if (newObj != null)
            {
                // If changed by Install.exe set in Param the new TWS_DataDirectory, To get the real one add the prefix missing
                if (isTWSDataDirChanged && !string.IsNullOrEmpty(filePath) && !System.IO.File.Exists(filePath) && !string.IsNullOrEmpty(TWS_DataDirectory))
                {
                    // Keeps the path from the last "TWS_MediaServer" on. A path without that text
                    // makes LastIndexOf return -1, and Substring throws.
                    newObj = TWS_DataDirectory + Path.DirectorySeparatorChar + newObj.Substring(newObj.LastIndexOf("TWS_MediaServer"), newObj.Length - newObj.LastIndexOf("TWS_MediaServer"));
                }
            }
            return newObj;
        }

        // Changes the dbObj Path to get the existing media file in the TWS_DataDirectory
        private static string GetCompleteMediaURLPath(string URLPath, bool isTWSDataDirChanged)
        {
            string newObj = URLPath;
            if (newObj != null)
            {
                // If changed by Install.exe set in Param the new TWS_DataDirectory, To get the real one add the prefix missing
                if (isTWSDataDirChanged && !string.IsNullOrEmpty(URLPath) && !string.IsNullOrEmpty(TWS_DataURL))
                {
                    // The URL is rebuilt from its last "TWS_MediaServer" segment under the new
                    // data URL. The placeholder is then set to this machine's name.
                    newObj = TWS_DataURL + "/" + newObj.Substring(newObj.LastIndexOf("TWS_MediaServer"), newObj.Length - newObj.LastIndexOf("TWS_MediaServer"));
                    newObj = newObj.Replace("[-ServerName-]", System.Environment.MachineName);
                }
                // If Media Server changed, the recording url links will be no correct. So this two "replaces" fix it
                else if (!isTWSDataDirChanged)
                {
                    newObj = newObj.Replace("[-ServerName-]", System.Environment.MachineName);
                    // As with recordings, "/tws2/" and "/tws3/" are both mapped to "/tws/", and
                    // the server placeholder is set to this machine.
                    newObj = newObj.Replace("/tws2/", "/tws3/").Replace("/tws3/", "/tws/");
                }
            }
            return newObj;
        }
    }
}
