/*
 * Manages users' audio media: it builds per-domain, per-user folders under CContext.DataPath plus
 * "Audio" and matching URLs under DataURL plus "/Audio", writes uploaded bytes there, and
 * registers CMediaFile records through CContext.Database, passing them to the MediaFiles
 * controller for format conversion. Deletion helpers remove files, records or both, by media, user
 * or application. Each user can have one online record (IsOnline, named "[ACTIVE]") that copies
 * the fields of a referenced media; SaveTheOnlineMedia creates, re-points or refreshes it, falling
 * back to the shared "Default" announcement, which may be swapped for a copy in a subfolder for
 * the user's culture. Most methods check guid strings by constructing a Guid, then catch, log and
 * report failures through CResult.ErrorMessage instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using Telvirex.TWS.Tools;

using TWS_Database;
using TWS_Constants;
using TWS_Localizing;

using SelleNia;
using TWS_Logger;

namespace TWS_MediaFileController
{
    /// <summary>
    /// Per-user announcement storage and records; the static default-guid fields below are shared
    /// by every instance, while the path fields belong to each instance.
    /// </summary>
    public class CAnnoucement
    {
        #region "Instance"

        /// <summary>
        /// Singleton instance
        /// </summary>
        private static CAnnoucement _instance;

        /// <summary>
        /// Get the singleton instance
        /// </summary>
        public static CAnnoucement Instance
        {
            get
            {
                // Lazily creates one shared instance on first access; the public constructor still
                // lets callers build separate instances, each of which runs the factory
                // initialisation again.
                if (_instance == null)
                    _instance = new CAnnoucement();

                return _instance;
            }
        }

        #endregion

        #region "Constructors"

        /// <summary>
        /// Create a new instance.
        /// </summary>
        public CAnnoucement()
        {
            // Runs on every construction, so CFactory.Init is called once per instance, not only
            // once for the singleton.
            TWS_Factory.CFactory.Init();
        }

        #endregion

        #region "Members"

        private string _dataDir = string.Empty;
        /// <summary>
        /// Leading separator so the value appends straight onto CContext.DataPath, for example
        /// "D:\Data" becoming "D:\Data\Audio" on Windows.
        /// </summary>
        private string _directoryAudioData = Path.DirectorySeparatorChar + "Audio";
        /// <summary>
        /// URL counterpart of the folder above, always joined with forward slashes regardless of
        /// the host's path separator.
        /// </summary>
        private string _urlDirectoryAudioData = "/Audio";

        /// <summary>
        /// Picks the extension GetNewMediaFileName gives new files; it is set only here, so new
        /// names end in ".wav".
        /// </summary>
        private TWS_Constants.EMediaFileType MEDIAFILETYPESTORAGE = TWS_Constants.EMediaFileType.Wav;

        #endregion

        #region "Utilities"

        /// <summary>
        /// Determine if the media type is an annoucement
        /// </summary>
        /// <param name="mediaType"></param>
        /// <returns></returns>
        private bool IsAnAnnouncement(TWS_Constants.EMediaTWSType mediaType)
        {
            // Starts as true, so every media type counts as an announcement except IncomingCall
            // and Document.
            bool IsAnnouncement = true;

            if (mediaType == TWS_Constants.EMediaTWSType.IncomingCall)
                IsAnnouncement = false;

            if (mediaType == TWS_Constants.EMediaTWSType.Document)
                IsAnnouncement = false;

            return IsAnnouncement;
        }

        #endregion

        #region "Files utility"

        /// <summary>
        /// Get the media directory by a specified user guid
        /// </summary>
        /// <param name="appGuid">Parameter ignored</param>
        /// <param name="userGuid">User's Guid</param>
        /// <returns>Return directory user's annoucement</returns>
        public string GetMediaDirectoryByUserGuid(string domainGuid, string appGuid, string userGuid)
        {
            // Stays empty on any failure, which callers treat as "no directory".
            string result = string.Empty;
            Prironor.Trace.ClTrace.WriteLine("(app={0}, user={1})", appGuid, userGuid);

            // A malformed guid makes the Guid constructor throw FormatException, and a null one
            // ArgumentNullException; either lands in the catch and yields an empty result.
            try
            {
                // check guid
                new Guid(userGuid);
                new Guid(domainGuid);

                // Domain folder first, then user folder, matching the layout GetFileCompletePath
                // and IsFileInUserDirectory rebuild independently.
                string relativeDirectoryPath = domainGuid + Path.DirectorySeparatorChar + userGuid;

                // build path
                result = SelleNia.CContext.DataPath;
                // Example: DataPath "D:\Data", domain {d}, user {u} gives "D:\Data\Audio\{d}\{u}",
                // with no trailing separator.
                result = result + _directoryAudioData + Path.DirectorySeparatorChar + relativeDirectoryPath;

                // shortcut
                DirectoryInfo dInfo = new DirectoryInfo(result);

                // Creates the folder on first use, so callers always receive a directory that
                // exists; Create also builds any missing parent folders.
                if (!string.IsNullOrWhiteSpace(result) && !dInfo.Exists)
                {
                    Prironor.Trace.ClTrace.WriteLine("dir dont exists - result = {0}", result);
                    dInfo.Create();
                }
                else
                {
                    Prironor.Trace.ClTrace.WriteLine("result = {0}", result);
                }
            }
            catch (Exception ex)
            {
                // The error is only logged; the caller sees just the empty string, with no
                // message.
                CLogger.Error(ex);
                result = string.Empty;
            }

            return result;
        }


        /// <summary>
        /// Get the media directory by a specified user guid
        /// </summary>
        /// <param name="appGuid">Parameter ignored</param>
        /// <param name="userGuid">User's Guid</param>
        /// <returns>Return directory user's annoucement</returns>
        public string GetMediaURLDirectoryByUserGuid(string domainGuid, string appGuid, string userGuid, TWS_Constants.EMediaTWSType mediatype = EMediaTWSType.Announcement)
        {
            // appGuid takes no part in the URL; it is accepted only to keep the same signature as
            // the other path helpers.
            string result = string.Empty;

            try
            {
                // check guid
                new Guid(userGuid);
                new Guid(domainGuid);

                // Forward slashes here, unlike the file-system variant, because this is a URL
                // fragment.
                string relativeDirectoryPath = domainGuid + "/" + userGuid;

                // build path
                result = SelleNia.CContext.DataURL;
                if (mediatype == TWS_Constants.EMediaTWSType.IncomingCall)
                {

                }
                else
                {
                    result = result + _urlDirectoryAudioData + "/" + relativeDirectoryPath;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result = string.Empty;
            }

            return result;
        }


        /// <summary>
        /// Get the complete media path with URL provider
        /// </summary>
        /// <param name="appGuid"></param>
        /// <param name="userGuid"></param>
        /// <param name="mediaName"></param>
        /// <returns></returns>
        public CResult<string> GetMediaURLPathName(string domainGuid, string appGuid, string userGuid, string annFileName, TWS_Constants.EMediaTWSType mediatype = EMediaTWSType.Announcement)
        {
            // Unlike the directory helpers, failures here are reported through ErrorMessage as
            // well as logged.
            CResult<string> result = new CResult<string>();

            try
            {
                // check guid
                new Guid(userGuid);
                new Guid(domainGuid);

                // Delegates guid checks and URL layout to GetMediaURLDirectoryByUserGuid; that
                // helper swallows its own errors and returns empty.
                result.Result = GetMediaURLDirectoryByUserGuid(domainGuid, appGuid, userGuid, mediatype);

                // An empty directory URL is returned as is, without an error message, so callers
                // test both Ok and the string before using it.
                if (!(result.Result == string.Empty))
                    result.Result = result.Result + "/" + annFileName;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }

            return result;
        }


        /// <summary>
        /// Get new media file name
        /// </summary>
        /// <param name="appGuid"></param>
        /// <param name="userGuid"></param>
        /// <returns></returns>
        public CResult<string> GetNewMediaFileName(string domainGuid, string appGuid, string userGuid)
        {
            // Builds a full file-system path for a new file but does not create the file.
            CResult<string> result = new CResult<string>();

            try
            {
                // check guid
                new Guid(userGuid);
                new Guid(domainGuid);

                // Also creates the user folder if it is missing, as a side effect of the lookup.
                result.Result = GetMediaDirectoryByUserGuid(domainGuid, appGuid, userGuid);

                if (!string.IsNullOrWhiteSpace(result.Result))
                {
					// Names are a fresh Guid plus an extension from MEDIAFILETYPESTORAGE: Mp3
					// gives ".mp3", Wav gives ".wav", and any other value gives ".spx".
					if (MEDIAFILETYPESTORAGE == EMediaFileType.Mp3)
						result.Result = result.Result + Path.DirectorySeparatorChar + Guid.NewGuid().ToString() + ".mp3";
					else if (MEDIAFILETYPESTORAGE == EMediaFileType.Wav)
						result.Result = result.Result + Path.DirectorySeparatorChar + Guid.NewGuid().ToString() + ".wav";
					else
						result.Result = result.Result + Path.DirectorySeparatorChar + Guid.NewGuid().ToString() + ".spx";
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Returns the absolute path for mediaName inside the user folder, shortened to fit the
        /// length limits, or empty when it cannot be built or would leave that folder.
        /// </summary>
        private string GetFileCompletePath(string domainGuid, string userGuid, string mediaName)
        {
            string finalPath = string.Empty;

            finalPath = SelleNia.CContext.DataPath + Path.DirectorySeparatorChar +
                    "Audio" + Path.DirectorySeparatorChar + domainGuid
                            + Path.DirectorySeparatorChar + userGuid + Path.DirectorySeparatorChar;

            // The 248 and 260 bounds match the classic Windows limits for a directory path and a
            // full path; a folder prefix that is already too long, or a missing name, gives an
            // empty path.
            if ((finalPath.Length >= 248) || (string.IsNullOrEmpty(mediaName)))
                finalPath = string.Empty;
            else
            {
                // Total length of folder plus name, used to decide how much of the name to cut.
                int myIdx = (finalPath + mediaName).Length;

                // Shortening keeps the last four characters, taken as the extension, and trims the
                // stem. Example: prefix 200 and name 70 give 270, an excess of 10; the stem keeps
                // 70-4-10-1 = 55 characters, so the name becomes 59 and the path 259.
                if (myIdx > 260)
                {
                    // When the stem is not longer than the excess, the name is left uncut and the
                    // path keeps its full length.
                    if ((mediaName.Length - 4) > (myIdx - 260))
                        mediaName = mediaName.Substring(0, mediaName.Length - 4 - (myIdx - 260) - 1) + mediaName.Substring(mediaName.Length - 4, 4);
                }

                finalPath += mediaName;

                // Rejects names that resolve outside the user folder, such as ones containing ".."
                // or a subfolder, by returning an empty path.
                if (!IsFileInUserDirectory(finalPath, domainGuid, userGuid))
                    finalPath = string.Empty;
            }

            return finalPath;
        }

        /// <summary>
        /// True only when filePath, once normalised, sits directly in
        /// DataPath\Audio\{domain}\{user}, not in a subfolder and not elsewhere.
        /// </summary>
        private bool IsFileInUserDirectory(string filePath, string domainGuid, string userGuid)
        {
            // GetFullPath resolves "." and ".." segments, so the comparisons below work on real
            // locations rather than on raw text.
            string audioDir = Path.GetFullPath(SelleNia.CContext.DataPath + Path.DirectorySeparatorChar +
                    "Audio" + Path.DirectorySeparatorChar);
            // Built from the same pieces as the file path, so crafted domain or user values are
            // also normalised before the check.
            string userDir = Path.GetFullPath(audioDir + domainGuid + Path.DirectorySeparatorChar
                    + userGuid + Path.DirectorySeparatorChar);
            // GetDirectoryName returns null for a root path, which the null test below turns into
            // false.
            string fileDir = Path.GetDirectoryName(Path.GetFullPath(filePath));

            // The user folder must lie under the audio root and be strictly longer, so empty or
            // ".." segments cannot collapse it onto the root. The file's parent plus a separator
            // must then equal that folder, ignoring case.
            return userDir.StartsWith(audioDir, StringComparison.OrdinalIgnoreCase)
                && userDir.Length > audioDir.Length
                && fileDir != null
                && string.Equals(fileDir + Path.DirectorySeparatorChar, userDir, StringComparison.OrdinalIgnoreCase);
        }

        #endregion

        #region "File"

        /// <summary>
        /// Save a media on the server
        /// </summary>
        /// <param name="userGuid"></param>
        /// <param name="mediaName"></param>
        /// <param name="mediaData"></param>
        /// <returns></returns>
        public CResult<TWS_Database.CMediaFile> SaveMedia(string domainGuid, string userGuid, string mediaName, byte[] mediaData, TWS_Constants.EMediaFileType mediaFileType = EMediaFileType.Wav)
        {
            // Null mediaData returns this empty result with no error message, so callers see
            // neither a record nor a failure text.
            CResult<TWS_Database.CMediaFile> result = new CResult<TWS_Database.CMediaFile>();

            try
            {
                // Every write below depends on having bytes; nothing touches the disk or the
                // database without them.
                if (mediaData != null)
                {
                    // Variables
                    TWS_Database.CMediaFile myMediaFile = new TWS_Database.CMediaFile();

                    // check to see if the path exist

                    if (!Directory.Exists(SelleNia.CContext.DataPath + Path.DirectorySeparatorChar +
                            "Audio" + Path.DirectorySeparatorChar + domainGuid
                            + Path.DirectorySeparatorChar + userGuid))
                    {
                        Directory.CreateDirectory(SelleNia.CContext.DataPath + Path.DirectorySeparatorChar +
                            "Audio" + Path.DirectorySeparatorChar + domainGuid
                            + Path.DirectorySeparatorChar + userGuid);
                    }

                    // May be empty when the name is missing, too long or escapes the user folder;
                    // File.WriteAllBytes then throws on the empty path and the catch reports its
                    // message.
                    myMediaFile.Path = GetFileCompletePath(domainGuid, userGuid, mediaName);
                    

                    // Check if the file exist
                    if (!File.Exists(myMediaFile.Path))
                    {
                        // Write the file on the server
                        File.WriteAllBytes(myMediaFile.Path, mediaData);

                        // Blocks the calling thread for 1500 ms between the write and building the
                        // record, so each successful save lasts at least that long.
                        System.Threading.Thread.Sleep(1500);

                        // addInDB is false, so this only builds the record in memory under the MSR
                        // application; duration 0 makes DateEnd equal DateStart, the file's last
                        // write time.
                        result = CreateMedia(domainGuid, TWS_Constants.CTwsApplicationsGuids.MSR, userGuid, mediaName, myMediaFile.Path, 0, "",DateTime.MinValue,DateTime.MinValue,EMediaTWSType.Announcement, false);
                        if ((result != null) && (result.Ok))
                        {
                            // Conversion to the requested format runs before the first database
                            // save, so the stored record is the converted one.
                            result = SelleNia.CContext.Controllers.MediaFiles.ConvertMediaFile(result.Result, mediaFileType, true, false, false);

                            CFileConverter converter = new CFileConverter();

                            // Duration is measured on the file that was written, not on any
                            // converted copy, and overwrites whatever the conversion set.
                            int myDuration = converter.getAudioFileDuration(myMediaFile.Path);

                            result.Result.Duration = myDuration;

                            if ((result != null) && (result.Ok))
                            {
                                result = SelleNia.CContext.Database.Save<TWS_Database.CMediaFile>(result.Result);
                            }
                            else
                            {
                                Prironor.Trace.ClTrace.WriteLine("Convert Error: {0}", result.ErrorMessage);
                            }
                        }
                        else
                        {
                            Prironor.Trace.ClTrace.WriteLine("AddMedia Error: {0}", result.ErrorMessage);
                        }
                    }
                    else
                        result.ErrorMessage = "Already exists";
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Registers a caller-supplied record: with bytes it writes a new file named after
        /// mediaFile.Name; without bytes it uses the file already at mediaFile.Path.
        /// </summary>
        public CResult<TWS_Database.CMediaFile> SaveAnnouncement(string domainGuid, string userGuid, TWS_Database.CMediaFile mediaFile, byte[] mediaData)
        {
            CResult<TWS_Database.CMediaFile> result = new CResult<TWS_Database.CMediaFile>();

            try
            {
                // Variables
                TWS_Database.CMediaFile myMediaFile = mediaFile;

                // add data only if there are some
                if (mediaData != null)
                {
                    // Ensures the user folder exists before the path is computed and the bytes are
                    // written.
                    if (!Directory.Exists(SelleNia.CContext.DataPath + Path.DirectorySeparatorChar +
                            "Audio" + Path.DirectorySeparatorChar + domainGuid
                            + Path.DirectorySeparatorChar + userGuid))
                    {
                        Directory.CreateDirectory(SelleNia.CContext.DataPath + Path.DirectorySeparatorChar +
                            "Audio" + Path.DirectorySeparatorChar + domainGuid
                            + Path.DirectorySeparatorChar + userGuid);
                    }

                    // Only when bytes are supplied is Path replaced; otherwise the record's
                    // existing Path is kept and must point at a real file.
                    myMediaFile.Path = GetFileCompletePath(domainGuid, userGuid, mediaFile.Name);
                }

                // The four cases: missing file with bytes is written; missing file without bytes
                // fails with FileNotFound; existing file with non-empty bytes fails with "Already
                // exists"; existing file with null or empty bytes is registered as it is.
                FileInfo myFileInfo = new FileInfo(myMediaFile.Path);

                // Check if the file exist
                if (!myFileInfo.Exists && mediaData != null)
                {
                    // Write the file on the server
                    System.IO.File.WriteAllBytes(myMediaFile.Path, mediaData);

                    System.Threading.Thread.Sleep(1500);
                }
                else
                {
                    if (!myFileInfo.Exists)
                    {
                        // Returned at once, before any database work, so nothing is saved for a
                        // path that has no file.
                        result.ErrorMessage = TWS_Constants.EError.FileNotFound.ToString();
                        return result;
                    }
                    else if (myFileInfo.Exists && mediaData != null && mediaData.Length > 0)
                    {
                        // Refuses to overwrite: an upload with content never replaces a file that
                        // is already on disk.
                        result.ErrorMessage = "Already exists";
                        return result;
                    }
                }

                // Re-read so that size and timestamps reflect a file written just above.
                myFileInfo = new FileInfo(myMediaFile.Path);

				// Documents and unavailable-call media are stored as plain announcements; other
				// types keep their value.
				if (myMediaFile.MediaType == EMediaTWSType.Document || myMediaFile.MediaType == EMediaTWSType.UnAvailableCall)
					myMediaFile.MediaType = EMediaTWSType.Announcement;

                // Set the datetime start
                if (myMediaFile.DateStart == DateTime.MinValue)
                    myMediaFile.DateStart = myFileInfo.LastWriteTime;

                // Set the datetime end
                if (myMediaFile.DateEnd == DateTime.MinValue)
                    myMediaFile.DateEnd = myMediaFile.DateStart.AddMilliseconds(myMediaFile.Duration);

                // Set the directory
                myMediaFile.Directory = myFileInfo.DirectoryName;

                // if the name has been sent with the extention of the file
                if (myMediaFile.Name.ToLower().LastIndexOf(".wav") > 0 && myMediaFile.Name.ToLower().LastIndexOf(".wav") == myMediaFile.Name.Length - 4)
                    myMediaFile.Name = myMediaFile.Name.Substring(0, myMediaFile.Name.Length - 4);
                else if (myMediaFile.Name.ToLower().LastIndexOf(".mp3") > 0 && myMediaFile.Name.ToLower().LastIndexOf(".mp3") == myMediaFile.Name.Length - 4)
                    myMediaFile.Name = myMediaFile.Name.Substring(0, myMediaFile.Name.Length - 4);
                else if (myMediaFile.Name.ToLower().LastIndexOf(".spx") > 0 && myMediaFile.Name.ToLower().LastIndexOf(".spx") == myMediaFile.Name.Length - 4)
                    myMediaFile.Name = myMediaFile.Name.Substring(0, myMediaFile.Name.Length - 4);

                // Ownership always goes to the caller's userGuid, whatever the incoming record
                // held.
                myMediaFile.OwnerGuid = userGuid;

                // Stores the normalised absolute path that FileInfo resolved.
                myMediaFile.Path = myFileInfo.FullName;

                // Set the size
                myMediaFile.Size = myFileInfo.Length;


                // A URL already on the record is kept; otherwise one is built from the file name,
                // extension included.
                if (string.IsNullOrEmpty(myMediaFile.URL))
                {
                    CResult<string> myResult = GetMediaURLPathName(domainGuid, myMediaFile.ApplicationGuid, userGuid, myFileInfo.Name, myMediaFile.MediaType);

                    if ((myResult.Ok) && (!string.IsNullOrWhiteSpace(myResult.Result)))
                        myMediaFile.URL = myResult.Result;
                    else
                        result.ErrorMessage = myResult.ErrorMessage;
                }

                // The stored copy is always converted to Mp3 here, whatever the input format.
                result = SelleNia.CContext.Controllers.MediaFiles.ConvertMediaFile(myMediaFile, TWS_Constants.EMediaFileType.Mp3, true, false, false);

                CFileConverter converter = new CFileConverter();

                // Measured duration replaces any caller value, and DateEnd is then recomputed from
                // it, so a caller-supplied DateEnd does not survive.
                int myDuration = converter.getAudioFileDuration(myMediaFile.Path);

                result.Result.Duration = myDuration;
                // Example: DateStart 10:00:00 and a duration of 12500 give DateEnd 10:00:12.5,
                // since durations are added as milliseconds.
                result.Result.DateEnd = result.Result.DateStart.AddMilliseconds(result.Result.Duration);

                if ((result != null) && (result.Ok))
                {
                    result = SelleNia.CContext.Database.Save<TWS_Database.CMediaFile>(result.Result);
                }
                else
                {
                    Prironor.Trace.ClTrace.WriteLine("Convert Error: {0}", result.ErrorMessage);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Deletes a media on the server
        /// </summary>
        /// <param name="mediaFile">CMediaFile's guid TWS database to delete</param>
        /// <returns></returns>
        public CResult DeleteMediaFile(TWS_Database.CMediaFile mediaFile)
        {
            // Not-found and failure both come back through ErrorMessage; success is whatever
            // DeleteMedia returns.
            CResult result = new CResult();
            // Set to the path's own extension so the three sibling names can be made by replacing
            // it.
            string myFileExt = "";
            try
            {
                // A null record is reported as "Not Found#" and nothing is deleted.
                if (mediaFile != null)
                {
                    // Later matches overwrite earlier ones, so a path whose name contains two of
                    // these extensions takes the last one tested.
                    if (TWS_Constants.CTools.IsExtInFileName(mediaFile.Path, ".wav"))
                        myFileExt = "." + TWS_Constants.EMediaFileType.Wav.ToString().ToLower();
                    if (TWS_Constants.CTools.IsExtInFileName(mediaFile.Path, ".mp3"))
                        myFileExt = "." + TWS_Constants.EMediaFileType.Mp3.ToString().ToLower();
                    if (TWS_Constants.CTools.IsExtInFileName(mediaFile.Path, ".spx"))
                        myFileExt = "." + TWS_Constants.EMediaFileType.SpeeX.ToString().ToLower();


                    // Presets keep their files and only the database record is removed; other
                    // types lose every format variant of the file.
                    if (mediaFile.MediaType != EMediaTWSType.Preset)
                    {
                        // Delete all type of file to save on memory space
                        if (System.IO.File.Exists(mediaFile.Path.ToLower().Replace(myFileExt, ".wav")))
                            System.IO.File.Delete(mediaFile.Path.ToLower().Replace(myFileExt, ".wav"));

                        if (System.IO.File.Exists(mediaFile.Path.ToLower().Replace(myFileExt, ".mp3")))
                            System.IO.File.Delete(mediaFile.Path.ToLower().Replace(myFileExt, ".mp3"));

                        if (System.IO.File.Exists(mediaFile.Path.ToLower().Replace(myFileExt, ".spx")))
                            System.IO.File.Delete(mediaFile.Path.ToLower().Replace(myFileExt, ".spx"));
                    }

                    // The record is deleted after the files, so a file error raised above leaves
                    // the record in place.
                    result = DeleteMedia(mediaFile.Guid);
                }
                else
                    result.ErrorMessage = "Not Found#";
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }

            return result;
        }
        #endregion

        #region "Media"

        /// <summary>
        /// Create a new media in the TWS database.
        /// </summary>
        public CResult<TWS_Database.CMediaFile> CreateMedia(string domainGuid, string appGuid, string userguid, string name, string filePath, int duration, string url = "", DateTime dateStart = new DateTime(), DateTime dateEnd = new DateTime(), EMediaTWSType mediaType = EMediaTWSType.Announcement, bool addInDB = true)
        {
            // A missing file gives an empty result with no error message and no record.
            CResult<TWS_Database.CMediaFile> result = new CResult<TWS_Database.CMediaFile>();

            try
            {
                // filePath must exist; the record takes its directory, size, full path and
                // timestamps from it.
                FileInfo myFileInfo = new FileInfo(filePath);

                // A null name makes the extension checks below throw, which the catch reports.
                if (myFileInfo.Exists)
                {
                    TWS_Database.CMediaFile myMediaFile = new TWS_Database.CMediaFile();
                    myMediaFile.ApplicationGuid = appGuid;
                    myMediaFile.DateEnd = dateEnd;
                    myMediaFile.DateStart = dateStart;
					// DateTime.MinValue, which the parameter defaults give, means unset: start
					// falls back to the file's last write time and end to start plus duration in
					// milliseconds.
					if (myMediaFile.DateStart == DateTime.MinValue)
						myMediaFile.DateStart = myFileInfo.LastWriteTime;
					if (myMediaFile.DateEnd == DateTime.MinValue)
						myMediaFile.DateEnd = myMediaFile.DateStart.AddMilliseconds(duration);
                    myMediaFile.Directory = myFileInfo.DirectoryName;
                    myMediaFile.Duration = duration;
                    myMediaFile.MediaType = mediaType;
                    // if the name has been sent with the extention of the file
                    if (name.ToLower().LastIndexOf(".wav") > 0 && name.ToLower().LastIndexOf(".wav") == name.Length - 4)
                        name = name.Substring(0, name.Length - 4);
                    else if (name.ToLower().LastIndexOf(".mp3") > 0 && name.ToLower().LastIndexOf(".mp3") == name.Length - 4)
                        name = name.Substring(0, name.Length - 4);
                    else if (name.ToLower().LastIndexOf(".spx") > 0 && name.ToLower().LastIndexOf(".spx") == name.Length - 4)
                        name = name.Substring(0, name.Length - 4);

                    // Extensions are stripped only when they end the name after position 0,
                    // ignoring case: "Hello.WAV" becomes "Hello" while ".wav" stays as is.
                    myMediaFile.Name = name;
                    myMediaFile.OwnerGuid = userguid;
                    myMediaFile.Path = myFileInfo.FullName;
                    myMediaFile.Size = myFileInfo.Length;
                    myMediaFile.URL = url;

                    // An empty URL is derived from the file name; if that fails the message is
                    // kept here while the record is still created.
                    if (string.IsNullOrEmpty(myMediaFile.URL))
                    {
                        CResult<string> myResult = GetMediaURLPathName(domainGuid, appGuid, userguid, myFileInfo.Name, mediaType);

                        if ((myResult.Ok) && (!string.IsNullOrWhiteSpace(myResult.Result)))
                            myMediaFile.URL = myResult.Result;
                        else
                            result.ErrorMessage = myResult.ErrorMessage;
                    }

                    // With addInDB false the unsaved record is returned for the caller to convert
                    // and save itself.
                    if (addInDB)
                    {
                        CResult<TWS_Database.CMediaFile> myResult = SelleNia.CContext.Database.Save<TWS_Database.CMediaFile>(myMediaFile);

                        // A returned record is passed through even when the save also reports an
                        // error.
                        if ((myResult != null) && (myResult.Result != null))
                            result.Result = myResult.Result;

                        if (!myResult.Ok)
                            result.ErrorMessage = myResult.ErrorMessage;
                    }
                    else
                        result.Result = myMediaFile;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Delete an announcement from the TWS database.
        /// </summary>
        /// <param name="guidMedia">Guid</param>
        /// <returns></returns>
        public CResult DeleteMedia(string guidMedia)
        {
            CResult result = new CResult();

            try
            {
                // Rejects a malformed guid before any database call.
                new Guid(guidMedia);

                // Removes only the database record; files are left on disk.
                result = SelleNia.CContext.Database.Delete<TWS_Database.CMediaFile>(new string[] { guidMedia });
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Delete all User announcements from the TWS database
        /// </summary>
        /// <param name="userGuid">Guid</param>
        /// <returns></returns>
        public CResult DeleteUserMedias(string userGuid)
        {
            CResult result = new CResult();

            try
            {
                // Documents and incoming-call media are excluded, so a user's document and
                // ringback records survive this bulk delete.
                new Guid(userGuid);

                // get all ids
                var myGuidList = SelleNia.CContext.Database.Queryable<TWS_Database.CMediaFile>().Where(m => m.OwnerGuid == userGuid && m.MediaType != EMediaTWSType.Document && m.MediaType != EMediaTWSType.IncomingCall).Select(m => m.Guid);

                // if there is something
                if ((myGuidList != null) && (myGuidList.ToList().Count() > 0))
                    result = SelleNia.CContext.Database.Delete<TWS_Database.CMediaFile>(myGuidList.ToList());
                else
                    result.ErrorMessage = TWS_Constants.EError.NotFound.ToString();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Delete all announcements for a specific user + appguid in the TWS database
        /// </summary>
        /// <param name="userGuid">Guid</param>
        /// <returns></returns>
        public CResult DeleteUserMediasByApp(string appGuid, string userGuid)
        {
            // Only userGuid is checked as a guid; appGuid is used as given.
            CResult result = new CResult();

            try
            {
                new Guid(userGuid);

                // get all ids
                var myGuidList = null as System.Linq.IQueryable<string>;
                
                // For CAL the filter ignores ApplicationGuid and deletes the user's Announcement
                // and Preset records from every application; any other app deletes that app's
                // records except Documents and incoming calls.
                if (appGuid == TWS_Constants.CTwsApplicationsGuids.CAL)
                    myGuidList = SelleNia.CContext.Database.Queryable<TWS_Database.CMediaFile>().Where(m => m.OwnerGuid == userGuid && (m.MediaType == EMediaTWSType.Announcement || m.MediaType == EMediaTWSType.Preset)).Select(m => m.Guid);
                else
                    myGuidList = SelleNia.CContext.Database.Queryable<TWS_Database.CMediaFile>().Where(m => m.OwnerGuid == userGuid && m.MediaType != EMediaTWSType.Document && m.MediaType != EMediaTWSType.IncomingCall && (m.ApplicationGuid == appGuid)).Select(m => m.Guid);
                // if there is something
                if ((myGuidList != null) && (myGuidList.ToList().Count() > 0))
                    result = SelleNia.CContext.Database.Delete<TWS_Database.CMediaFile>(myGuidList.ToList());
                else
                    result.ErrorMessage = TWS_Constants.EError.NotFound.ToString();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Save an online media path inside the online table, this could be on the call of mediaGuid or by using userGuid to know which media to update
        /// </summary>
        /// <param name="userGuid">User's Guid</param>
        /// /// <param name="mediaGuid">Media's Guid</param>
        /// <param name="isSet"></param>
        /// <param name="onlineMedia"></param>
        /// <param name="mediaFile">MediaFile</param>
        /// <param name="loop"></param>
        /// <returns>Return the file created</returns>
        private CResult<TWS_Database.CMediaFile> SaveTheOnlineMedia(string userGuid, string mediaGuid, bool isSet = true, TWS_Database.CMediaFile onlineMedia = null, TWS_Database.CMediaFile mediaFile = null, bool loop = true)
        {
            // Set when the online record is created here, which forces a save even on a read-only
            // call.
            bool newItem = false;
            CResult<TWS_Database.CMediaFile> result = new CResult<CMediaFile>();
            CResult<TWS_Database.CMediaFile> myMediaFile = new CResult<CMediaFile>();

            try
            {
                // check guid
                new Guid(userGuid);

                // Each user's online record is the first CMediaFile they own with IsOnline set.
                if (onlineMedia == null)
                {
                    onlineMedia = SelleNia.CContext.Database.Queryable<TWS_Database.CMediaFile>().FirstOrDefault(m => m.OwnerGuid == userGuid && m.IsOnline);
                }

                // A media passed in by the recursive call below takes priority over any lookup.
                myMediaFile.Result = mediaFile;

                // Choosing a new source happens on a set request, or on a read when the user has
                // no online record yet.
                if (isSet || onlineMedia == null)
                {
                    // Get by the announcement guid, otherwise take the default announcement
                    if ((myMediaFile.Result == null) && (!string.IsNullOrEmpty(mediaGuid)))
                        myMediaFile = GetMediaInfo(mediaGuid);

                    // An unknown or missing mediaGuid falls back to the shared default with the
                    // user's culture folder applied.
                    if (myMediaFile.Result == null)
                        myMediaFile.Result = GetDefaultTELVIREXAnnouncement(userGuid);
                }

                // With a source in hand the online record is overwritten wholesale from it;
                // otherwise the existing record is checked for a stale reference.
                if (myMediaFile.Result != null)
                {
                    // Create if doesn't exits
                    if (onlineMedia == null)
                    {
                        newItem = true;
                        onlineMedia = new CMediaFile();
                    }

                    // MAP the medias
                    onlineMedia.ApplicationGuid = TWS_Constants.CTwsApplicationsGuids.MSR;
                    // Dates, directory, duration, path, size, state and URL are copied, so the
                    // online record plays the source's file directly.
                    onlineMedia.DateEnd = myMediaFile.Result.DateEnd;
                    onlineMedia.DateStart = myMediaFile.Result.DateStart;
                    onlineMedia.Directory = myMediaFile.Result.Directory;
                    onlineMedia.DirectoryTemp = myMediaFile.Result.DirectoryTemp;
                    onlineMedia.Duration = myMediaFile.Result.Duration;
                    // The online record is always an Announcement under MSR, whatever type the
                    // source had.
                    onlineMedia.IsOnline = true;
                    onlineMedia.MediaType = EMediaTWSType.Announcement;
                    // Keeps the link back to the source media, which later reads use to refresh
                    // the copy.
                    onlineMedia.MediaReferenceGuid = myMediaFile.Result.Guid;
                    // Fixed name marking the active copy in listings, apart from the source's own
                    // name.
                    onlineMedia.Name = "[ACTIVE]";
                    onlineMedia.OwnerGuid = userGuid;
                    onlineMedia.Path = myMediaFile.Result.Path;
                    onlineMedia.Size = myMediaFile.Result.Size;
                    onlineMedia.State = myMediaFile.Result.State;
                    onlineMedia.URL = myMediaFile.Result.URL;
                }
                else
                {
                    // Refresh path, reached on a read with an existing record or when a set finds
                    // no source at all.
                    if (loop && onlineMedia != null)
                    {
                        // _defaultTelvirexAnnouncementGuid is filled only after the parameterless
                        // default lookup has run. While it is empty, a default reference is
                        // treated like any other media and read through GetMediaInfo, without the
                        // culture folder.
                        if (!string.IsNullOrEmpty(_defaultTelvirexAnnouncementGuid) && onlineMedia.MediaReferenceGuid == _defaultTelvirexAnnouncementGuid)
                            myMediaFile.Result = GetDefaultTELVIREXAnnouncement(userGuid);
                        else
                            myMediaFile = GetMediaInfo(onlineMedia.MediaReferenceGuid);

                        // Re-maps when the referenced media is gone or when the default now
                        // resolves to another culture file than the one stored.
                        if ((myMediaFile == null) || (myMediaFile.Result == null) || (!string.IsNullOrEmpty(_defaultTelvirexAnnouncementGuid) && onlineMedia.MediaReferenceGuid == _defaultTelvirexAnnouncementGuid && onlineMedia.Path != myMediaFile.Result.Path))
                        {
                            TWS_Database.CMediaFile file = (myMediaFile != null && myMediaFile.Result != null ? myMediaFile.Result : null);

                            // loop is false on this call, so it recurses at most once; a null file
                            // leaves the existing record untouched unless isSet drives a new
                            // lookup.
                            result = SaveTheOnlineMedia(userGuid, "", isSet, onlineMedia, file, false);
                            return result;
                        }
                    }
                }

                // On a plain read with an up-to-date reference this is the stored record, returned
                // without changes.
                result.Result = onlineMedia;
                // Reads do not write unless the record was just created.
                if (isSet || newItem)
                {
                    if ((result != null) && (result.Result != null))
                        result = SelleNia.CContext.Database.Save<TWS_Database.CMediaFile>(result.Result);
                    else
                        result.ErrorMessage = TWS_Constants.EError.NoKnow.ToString();
                }

                // The returned record is always handed to the converter for an Mp3 form, including
                // after a failed save.
                result = SelleNia.CContext.Controllers.MediaFiles.ConvertMediaFile(result.Result, TWS_Constants.EMediaFileType.Mp3, false);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }

            return result;
        }


        /// <summary>
        /// A user's incoming-call media is the record typed IncomingCall and named
        /// "[IncomingCall]"; none gives a null Result without an error.
        /// </summary>
        public CResult<TWS_Database.CMediaFile> GetIncomingCallMediaFile(string userGuid)
        {
            CResult<TWS_Database.CMediaFile> result = new CResult<TWS_Database.CMediaFile>();

            try
            {
                // check guid
                new Guid(userGuid);

                // Only the first match is used when several records qualify.
                result.Result = SelleNia.CContext.Database.Queryable<TWS_Database.CMediaFile>().FirstOrDefault(m => m.MediaType == EMediaTWSType.IncomingCall && m.Name == "[IncomingCall]" && m.OwnerGuid == userGuid);

                if ((result != null) && (result.Result != null))
                    result = SelleNia.CContext.Controllers.MediaFiles.ConvertMediaFile(result.Result, TWS_Constants.EMediaFileType.Wav, false);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Builds a user's incoming-call file by appending the "DefaultIncomingCallSilence" media
        /// to the chosen media, and saves it as the user's "[IncomingCall]" record.
        /// </summary>
        public CResult<TWS_Database.CMediaFile> CreateIncomingCallMediaFile(string domainGuid, string userGuid, string mediaGuid)
        {
            CResult<TWS_Database.CMediaFile> result = new CResult<CMediaFile>();
            CResult<TWS_Database.CMediaFile> currMedia = new CResult<CMediaFile>();
            CResult<TWS_Database.CMediaFile> silenceMedia = new CResult<CMediaFile>();

            try
            {
                // check guid
                new Guid(userGuid);

                // An existing incoming-call record is reused, so its file is overwritten instead
                // of a second record being created.
                currMedia = GetIncomingCallMediaFile(userGuid);

                // mediaGuid is not checked as a guid; an unknown one leaves result empty, and the
                // method then returns the existing incoming-call record unchanged.
                result = GetMediaInfo(mediaGuid);
                if ((result != null) && (result.Result != null))
                    result = SelleNia.CContext.Controllers.MediaFiles.ConvertMediaFile(result.Result, TWS_Constants.EMediaFileType.Wav, false);
                if ((result != null) && (result.Result != null))
                {
                    FileInfo tmpResult = new FileInfo(result.Result.Path);

                    // Without the converted source on disk nothing is built, and currMedia is
                    // returned as it was loaded.
                    if (tmpResult.Exists)
                    {
                        // First-time users get a fixed file name in their own folder;
                        // GetFileCompletePath returns it only if it resolves inside that folder.
                        if (currMedia.Result == null)
                        {
                            currMedia.Result = new TWS_Database.CMediaFile();
                            currMedia.Result.Path = GetFileCompletePath(domainGuid, userGuid, "CustomIncomingCall.wav");
                        }

                        // The shared silence clip is looked up by name and converted to Wav like
                        // the source, so both inputs share one format.
                        silenceMedia = SelleNia.CContext.Controllers.MediaFiles.GetTelvirexMediaByName("DefaultIncomingCallSilence");
                        if ((silenceMedia != null) && (silenceMedia.Result != null))
                            silenceMedia = SelleNia.CContext.Controllers.MediaFiles.ConvertMediaFile(silenceMedia.Result, TWS_Constants.EMediaFileType.Wav, false);
                        if ((silenceMedia != null) && (silenceMedia.Result != null))
                        {
                            CFileConverter converter = new CFileConverter();

                            // The code treats a return value of 0 as success, but also needs the
                            // output file to exist before recording anything.
                            int convertResult = converter.ConcatFiles(result.Result.Path, silenceMedia.Result.Path, currMedia.Result.Path);

                            tmpResult = new FileInfo(currMedia.Result.Path);

                            // then return it
                            if ((convertResult == 0) && (tmpResult.Exists))
                            {
                                // Stamped as SRV and IncomingCall with IsOnline false, so it is
                                // never picked up as the user's online announcement.
                                currMedia.Result.ApplicationGuid = TWS_Constants.CTwsApplicationsGuids.SRV;
                                // Start and end are both set to now, not start plus duration.
                                currMedia.Result.DateEnd = currMedia.Result.DateStart = DateTime.Now;
                                currMedia.Result.Directory = tmpResult.DirectoryName;
                                currMedia.Result.DirectoryTemp = tmpResult.DirectoryName;
                                // Example: a 4200 ms source and a 1000 ms silence record 5200.
                                currMedia.Result.Duration = result.Result.Duration + silenceMedia.Result.Duration;
                                currMedia.Result.IsOnline = false;
                                currMedia.Result.MediaType = EMediaTWSType.IncomingCall;
                                currMedia.Result.MediaReferenceGuid = result.Result.Guid;
                                currMedia.Result.Name = "[IncomingCall]";
                                currMedia.Result.OwnerGuid = userGuid;
                                currMedia.Result.Size = tmpResult.Length;
                                currMedia.Result.State = "";
                                if (string.IsNullOrEmpty(currMedia.Result.URL))
                                {
                                    // Built with the Announcement type so the URL points into the
                                    // user's audio folder rather than the bare data URL used for
                                    // IncomingCall.
                                    CResult<string> myResult = GetMediaURLPathName(domainGuid, "", userGuid, tmpResult.Name, TWS_Constants.EMediaTWSType.Announcement);

                                    if ((myResult.Ok) && (!string.IsNullOrWhiteSpace(myResult.Result)))
                                        currMedia.Result.URL = myResult.Result;
                                    else
                                        currMedia.ErrorMessage = myResult.ErrorMessage;
                                }

                                // Replaces currMedia with the save result, so a save error travels
                                // back to the caller.
                                currMedia = SelleNia.CContext.Database.Save<TWS_Database.CMediaFile>(currMedia.Result);
                            }
                            else
                                currMedia.ErrorMessage = TWS_Constants.EError.ConvertError.ToString();
                        }
                        else
                            currMedia.ErrorMessage = TWS_Constants.EError.FileNotFound.ToString();

                        // The final record is converted to Wav, the form the incoming-call lookup
                        // also returns.
                        if ((currMedia != null) && (currMedia.Result != null))
                            currMedia = SelleNia.CContext.Controllers.MediaFiles.ConvertMediaFile(currMedia.Result, TWS_Constants.EMediaFileType.Wav, false);
                    }

                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                currMedia.ErrorMessage = ex.Message;
            }

            // The concatenated record is returned, not the source media.
            return currMedia;
        }

        /// <summary>
        /// For a specific user set an online media guid
        /// </summary>
        /// <param name="userGuid"></param>
        /// <param name="mediaGuid"></param>
        /// <returns></returns>
        private CResult<TWS_Database.CMediaFile> SetTheOnlineMedia(string userGuid, string mediaGuid)
        {
            // Set variant: always chooses a new source, either mediaGuid or the culture-aware
            // default.
            CResult<TWS_Database.CMediaFile> result = new CResult<TWS_Database.CMediaFile>();

            try
            {
                // check guid
                new Guid(userGuid);

                // isSet true forces a save, and loop true allows the one refresh retry.
                result = SaveTheOnlineMedia(userGuid, mediaGuid, true, null, null, true);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Create or get an online online media for a user
        /// </summary>
        /// <param name="userGuid"></param>
        /// <returns></returns>
        public CResult<TWS_Database.CMediaFile> GetUserOnlineMedia(string userGuid)
        {
            CResult<TWS_Database.CMediaFile> result = new CResult<TWS_Database.CMediaFile>();

            try
            {
                // check guid
                new Guid(userGuid);

                // Read variant: returns the current online record, refreshing it if its source
                // changed, and creates and saves one from the default if the user has none.
                result = SaveTheOnlineMedia(userGuid, "", false, null, null, true);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }

            return result;
        }

        #endregion
        #region "Announcement"


        /// <summary>
        /// Static, so once any instance finds the "Default" record its guid is shared by all
        /// instances until the process ends; it stays empty until a lookup succeeds.
        /// </summary>
        private static string _defaultTelvirexAnnouncementGuid = string.Empty;
        /// <summary>
        /// Filled by the "Default_User" lookup, in the same way as the field above.
        /// </summary>
        private static string _defaultUserTelvirexAnnouncementGuid = string.Empty;


        /// <summary>
        /// Get the Defaut announcement
        /// </summary>
        /// <returns></returns>
        public TWS_Database.CMediaFile GetDefaultTELVIREXAnnouncement()
        {
            TWS_Database.CMediaFile result = null;

            try
            {
                // Shared defaults are announcements with an empty OwnerGuid; only the first
                // "Default" record is used when several exist.
                result = SelleNia.CContext.Database.Queryable<TWS_Database.CMediaFile>().FirstOrDefault(m => m.MediaType == EMediaTWSType.Announcement && m.OwnerGuid == string.Empty && m.Name == "Default");

                if (result != null)
                {
                    // Caches the guid before the path rewrite so later comparisons use the
                    // database identity.
                    _defaultTelvirexAnnouncementGuid = result.Guid;
                    result = Tools.ModifyFilePath(result);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            return result;
        }


        /// <summary>
        /// Get the Defaut announcement with culture
        /// </summary>
        /// <returns></returns>
        public TWS_Database.CMediaFile GetDefaultTELVIREXAnnouncementWithCulture(string culture)
        {
            TWS_Database.CMediaFile result = null;

            try
            {
                // State holds the culture code in upper case, so "fr" and "FR" both find a record
                // stored with "FR".
                result = SelleNia.CContext.Database.Queryable<TWS_Database.CMediaFile>().FirstOrDefault(m => m.MediaType == EMediaTWSType.Announcement && m.OwnerGuid == string.Empty && m.Name == "Default" && m.State == culture.ToUpper());

                if (result != null)
                {
                    result = Tools.ModifyFilePath(result);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            return result;
        }


        /// <summary>
        /// Get the Defaut user announcement
        /// </summary>
        /// <returns></returns>
        public TWS_Database.CMediaFile GetDefaultUserTELVIREXAnnouncement()
        {
            TWS_Database.CMediaFile result = null;

            try
            {
                // Same rule as the plain default, for records named "Default_User".
                result = SelleNia.CContext.Database.Queryable<TWS_Database.CMediaFile>().FirstOrDefault(m => m.MediaType == EMediaTWSType.Announcement && m.OwnerGuid == string.Empty && m.Name == "Default_User");

                if (result != null)
                {
                    _defaultUserTelvirexAnnouncementGuid = result.Guid;
                    result = Tools.ModifyFilePath(result);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            return result;
        }


        /// <summary>
        /// Get the Defaut user announcement with culture
        /// </summary>
        /// <returns></returns>
        public TWS_Database.CMediaFile GetDefaultUserTELVIREXAnnouncementWithCulture(string culture)
        {
            TWS_Database.CMediaFile result = null;

            try
            {
                result = SelleNia.CContext.Database.Queryable<TWS_Database.CMediaFile>().FirstOrDefault(m => m.MediaType == EMediaTWSType.Announcement && m.OwnerGuid == string.Empty && m.Name == "Default_User" && m.State == culture.ToUpper());

                if (result != null)
                {
                    result = Tools.ModifyFilePath(result);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            return result;
        }



        /// <summary>
        /// Get the Defaut announcement
        /// </summary>
        /// <returns></returns>
        public TWS_Database.CMediaFile GetDefaultTELVIREXAnnouncement(string userGuid, bool isForUser = false, string culture2letter = "", bool replace = true)
        {
            TWS_Database.CMediaFile result = null;

            TWS_Database.CContact user = null;

            try
            {
                // A missing user is allowed; it only turns off the culture-folder swap below.
                user = SelleNia.CContext.Database.Queryable<TWS_Database.CContact>().Where(obj => obj.Guid == userGuid).FirstOrDefault();

                // A requested culture is tried first; isForUser chooses between "Default" and
                // "Default_User".
                if(!string.IsNullOrEmpty(culture2letter))
                    result = (isForUser == false ? GetDefaultTELVIREXAnnouncementWithCulture(culture2letter) : GetDefaultUserTELVIREXAnnouncementWithCulture(culture2letter));
                // With replace true a missing culture falls back to the culture-less record; with
                // false, null is returned.
                if ((result == null) && (replace == true))
                    result = (isForUser == false ? GetDefaultTELVIREXAnnouncement() : GetDefaultUserTELVIREXAnnouncement());

                // The swap below uses the user's culture, not culture2letter, so the file actually
                // played can differ from the culture that was asked for.
                if (result != null && user != null)
                {
                    // If reading the culture throws, for example with no UserInfos, the catch only
                    // logs and the record found so far comes back without the swap.
                    string localCulture = user.UserInfos.Culture.ToUpper();

                    if (string.IsNullOrEmpty(localCulture))
                        localCulture = TWS_Localizing.LangHelper.DefaultCulture;

                    Prironor.Trace.ClTrace.WriteLine("(user={0}) -> usr.culture = {1})", userGuid, localCulture);

                    // Only the first two letters are used: "FR-CH" becomes "FR".
                    if (localCulture.Length > 2)
                        localCulture = localCulture.Substring(0, 2);

                    // Folders are joined with a backslash here rather than
                    // Path.DirectorySeparatorChar.
                    string tmpDir = result.Directory + "\\" + localCulture;

                    Prironor.Trace.ClTrace.WriteLine("(user={0}) -> tmpdir = {1})", userGuid, tmpDir);

                    // Without the culture folder the record is returned as found.
                    if (System.IO.Directory.Exists(tmpDir))
                    {
                        // Inserts the culture folder before the file name:
                        // "D:\Data\Audio\Default.mp3" becomes "D:\Data\Audio\FR\Default.mp3".
                        string tmpFile = result.Path.Substring(0, result.Path.LastIndexOf("\\", result.Path.Length)) + "\\" + localCulture + "\\" + result.Path.Substring(result.Path.LastIndexOf("\\", result.Path.Length) + 1, result.Path.Length - result.Path.LastIndexOf("\\", result.Path.Length) - 1);

						Prironor.Trace.ClTrace.WriteLine("(user={0}) -> tmpdir = {1})", userGuid, tmpFile);

                        if (System.IO.File.Exists(tmpFile))
                        {
                            FileInfo tmpInfo = new FileInfo(tmpFile);

                            result.Path = tmpFile;
                            result.Directory = tmpDir;
                            // The URL is rewritten the same way, for example
                            // ".../Audio/Default.mp3" becoming ".../Audio/FR/Default.mp3".
                            result.URL = result.URL.Substring(0, result.URL.LastIndexOf("/", result.URL.Length)) + "/" + localCulture + "/" + result.URL.Substring(result.URL.LastIndexOf("/", result.URL.Length) + 1, result.URL.Length - result.URL.LastIndexOf("/", result.URL.Length) - 1);
                            // Duration is estimated from size: bytes times 8 divided by 128, so a
                            // 160000-byte file gives 10000.
                            result.Duration = Convert.ToInt32(tmpInfo.Length * 8 / 128);
                            result.Size = tmpInfo.Length;
                            // State records which culture copy was chosen, which
                            // SaveTheOnlineMedia later compares through the path.
                            result.State = localCulture;
                        }
                    }
                    else
                    {
                        Prironor.Trace.ClTrace.WriteLine("(user={0}) -> tmpdir don't exist)", userGuid);
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Count number of default announcement
        /// </summary>
        /// <returns></returns>
        public int CountDefaultTELVIREXAnnouncements()
        {
            int nb = 0;

            try
            {
                // Loads the matching records and counts them in memory.
                nb = SelleNia.CContext.Database.Queryable<TWS_Database.CMediaFile>().Where(m => m.MediaType == EMediaTWSType.Announcement && m.OwnerGuid == string.Empty && m.Name == "Default").ToList().Count();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            return nb;
        }


        /// <summary>
        /// Count number of default user announcement
        /// </summary>
        /// <returns></returns>
        public int CountDefaultUserTELVIREXAnnouncements()
        {
            int nb = 0;

            try
            {
                // Same count for records named "Default_User".
                nb = SelleNia.CContext.Database.Queryable<TWS_Database.CMediaFile>().Where(m => m.MediaType == EMediaTWSType.Announcement && m.OwnerGuid == string.Empty && m.Name == "Default_User").ToList().Count();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }

            return nb;
        }


        /// <summary>
        /// Delete default Announcement
        /// </summary>
        /// <returns></returns>
        public CResult DeleteDefaultTELVIREXAnnouncement(bool isForUser = false)
        {
            CResult result = new CResult();
            // The name picks which shared default is removed: every matching record goes, and
            // their files stay on disk.
            string nameToSearch = "Default";

            try
            {
                if (isForUser)
                    nameToSearch = "Default_User";

                // get all ids
                var guidList = SelleNia.CContext.Database.Queryable<TWS_Database.CMediaFile>().Where(m => m.MediaType == EMediaTWSType.Announcement && m.OwnerGuid == string.Empty && m.Name == nameToSearch).Select(m => m.Guid);

                // if there is something
                if ((guidList != null) && (guidList.ToList().Count() > 0))
                    result = SelleNia.CContext.Database.Delete<TWS_Database.CMediaFile>(guidList.ToList());
                else
                    result.ErrorMessage = TWS_Constants.EError.NotFound.ToString();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// For a specific user set an online media guid (announcement)
        /// </summary>
        /// <param name="userGuid">User's Guid</param>
        /// <param name="mediaGuid">Media'Guid</param>
        /// <returns></returns>
        public CResult<TWS_Database.CMediaFile> SetMediaOnline(string userGuid, string mediaGuid)
        {
            CResult<TWS_Database.CMediaFile> result = new CResult<TWS_Database.CMediaFile>();

            try
            {
                // check guid
                new Guid(userGuid);

                // null is allowed and means the default; an empty string is not a valid guid and
                // ends in the catch.
                if (mediaGuid != null)
                    new Guid(mediaGuid);

                // Fills the static default guid on first need, so the comparison below can spot
                // the default.
                if (string.IsNullOrEmpty(_defaultTelvirexAnnouncementGuid))
                {
                    TWS_Database.CMediaFile defaultAnnouncement = GetDefaultTELVIREXAnnouncement();

                    if (defaultAnnouncement != null)
                        _defaultTelvirexAnnouncementGuid = defaultAnnouncement.Guid;
                }

                // The default is routed through an empty mediaGuid. SaveTheOnlineMedia then picks
                // it through GetDefaultTELVIREXAnnouncement(userGuid) with the user's culture
                // folder applied, not the raw record GetMediaInfo would return. A null mediaGuid
                // also selects the default.
                if (mediaGuid == null || mediaGuid == _defaultTelvirexAnnouncementGuid)
                {
                    return SetTheOnlineMedia(userGuid, "");
                }
                else
                {
                    result = SetTheOnlineMedia(userGuid, mediaGuid);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }

            return result;
        }


        /// <summary>
        /// For a specific user set an online media guid (announcement)
        /// </summary>
        /// <param name="userGuid">User's Guid</param>
        /// <param name="mediaGuid">Media'Guid</param>
        /// <returns></returns>
        public CResult<TWS_Database.CMediaFile> SetMediaForPresetAnnouncement(string userGuid, string mediaGuid)
        {
            CResult<TWS_Database.CMediaFile> result = new CResult<TWS_Database.CMediaFile>();
            
            try
            {
                // check guid
                new Guid(userGuid);

                // mediaGuid is not checked as a guid here; an unknown one gives "Not Found#".
                result = GetMediaInfo(mediaGuid);

                if ((result != null) && (result.Result != null))
                {
                    // A media already marked Preset is saved again unchanged, so repeated calls do
                    // not add the prefix or the duration twice.
                    if (result.Result.MediaType != EMediaTWSType.Preset)
                    {
                        // Needs a "Default_User" record, in the media's State culture or, failing
                        // that, the culture-less one; without either, nothing is saved.
                        TWS_Database.CMediaFile endAnnouncement = GetDefaultTELVIREXAnnouncement(userGuid, true, result.Result.State);

                        if (endAnnouncement == null)
                        {
                            result.ErrorMessage = TWS_Constants.EError.NotFound.ToString();
                            return result;
                        }
                        
                        result.Result.MediaType = EMediaTWSType.Preset;
                        result.Result.Name = "[PRESET] - " + result.Result.Name;
                        // Example: a 4000 ms message and a 3000 ms closing part store 7000.
                        result.Result.Duration = result.Result.Duration + endAnnouncement.Duration;
                    }

                    // Saves the converted record under its own guid, so the original media becomes
                    // the preset.
                    result = SelleNia.CContext.Database.Save<TWS_Database.CMediaFile>(result.Result);
                }
                else
                    result.ErrorMessage = "Not Found#";
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// For a specific user set the default online media
        /// </summary>
        /// <param name="userGuid">User's Guid</param>
        /// <returns></returns>
        public CResult SetDefaultTELVIREXAnnouncementOnline(string userGuid)
        {
            CResult result = new CResult();

            try
            {
                // check guid
                new Guid(userGuid);

                // Same as setting the default through SetMediaOnline, but only the error text is
                // returned.
                CResult<TWS_Database.CMediaFile> myResult = SaveTheOnlineMedia(userGuid, "", true, null, null, true);

                if (!string.IsNullOrEmpty(myResult.ErrorMessage))
                    result.ErrorMessage = myResult.ErrorMessage;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Get an announcement's info
        /// </summary>
        /// <param name="mediaGuid">Media'Guid</param>
        /// <returns>Return informations</returns>
        public CResult<TWS_Database.CMediaFile> GetMediaInfo(string mediaGuid)
        {
            CResult<TWS_Database.CMediaFile> result = new CResult<TWS_Database.CMediaFile>();
            TWS_Database.CMediaFile annResult = null;

            try
            {
                // A null guid skips the query and is reported as NotFound.
                if (mediaGuid != null)
                {
                    // Guid equality is compared against the stored value as given, so different
                    // casing of the same guid does not match.
                    annResult = SelleNia.CContext.Database.Queryable<TWS_Database.CMediaFile>().FirstOrDefault(m => m.Guid == mediaGuid);
                }

                if (annResult != null)
                {
                    annResult = Tools.ModifyFilePath(annResult);
                    result.Result = annResult;
                }
                else
                    result.ErrorMessage = TWS_Constants.EError.NotFound.ToString();

            }
            catch (Exception ex)
            {
				TWS_Logger.CLogger.Error(ex);
				result.ErrorMessage = ex.Message;
			}

            return result;
        }

        public CResult<TWS_Database.CMediaFile> GetMediaInfoFromDoc(string mediaGuid)
        {
            CResult<TWS_Database.CMediaFile> result = new CResult<TWS_Database.CMediaFile>();
            TWS_Database.CDocument documentResult = null;

            try
            {
                // Finds the media through the document that owns it, so only media attached to a
                // document are found.
                documentResult = SelleNia.CContext.Database.Queryable<TWS_Database.CDocument>().FirstOrDefault(d => d.MediaFile != null && d.MediaFile.Guid == mediaGuid);

                if (documentResult != null && documentResult.MediaFile != null)
                {
                    documentResult.MediaFile = Tools.ModifyFilePath(documentResult.MediaFile);
                    result.Result = documentResult.MediaFile;
                }
                else
                    result.ErrorMessage = TWS_Constants.EError.NotFound.ToString();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }
        /// <summary>
        /// Get user's announcements
        /// </summary>
        /// <param name="userGuid">User's Guid</param>
        /// <returns>Array of announcements</returns>
        public CResult<TWS_Database.CMediaFile[]> GetUserMediaInfo(string userGuid)
        {
            CResult<TWS_Database.CMediaFile[]> result = new CResult<TWS_Database.CMediaFile[]>();
            List<TWS_Database.CMediaFile> annResult = null;

            try
            {
                // check guid
                new Guid(userGuid);

                // Documents and incoming-call media are left out; the list is ordered by name.
                annResult = SelleNia.CContext.Database.Queryable<TWS_Database.CMediaFile>().Where(m => m.OwnerGuid == userGuid && m.MediaType != EMediaTWSType.Document && m.MediaType != EMediaTWSType.IncomingCall).OrderBy(m => m.Name).ToList();

                // When nothing matches, Result stays null and no error is set.
                if (annResult != null && annResult.Count > 0)
                {
                    annResult = Tools.ModifyFilePaths(annResult);

                    result.Result = annResult.ToArray();
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Get user's announcements for a specific appGuid
        /// </summary>
        /// <param name="userGuid">User's Guid</param>
        /// <returns>Array of announcements</returns>
        public CResult<TWS_Database.CMediaFile[]> GetUserMediaInfoByApp(string appGuid, string userGuid)
        {
            CResult<TWS_Database.CMediaFile[]> result = new CResult<TWS_Database.CMediaFile[]>();
            List<TWS_Database.CMediaFile> annResult = null;

            try
            {
                // check guid
                new Guid(userGuid);

                // For CAL the list mixes the user's own media with shared defaults; other apps
                // return only that app's records.
                if (appGuid == TWS_Constants.CTwsApplicationsGuids.CAL)
                {
                    // Keeps the user's non-online Announcement and Preset records, plus
                    // IncomingCall records whose ApplicationGuid is this app.
                    annResult = SelleNia.CContext.Database.Queryable<TWS_Database.CMediaFile>().Where(m => (m.OwnerGuid == userGuid && !m.IsOnline && (m.MediaType == EMediaTWSType.Announcement || m.MediaType == EMediaTWSType.Preset)) || (m.ApplicationGuid == appGuid && m.MediaType == EMediaTWSType.IncomingCall)).OrderBy(m => m.MediaType).OrderBy(m => m.Name).ToList();

                    if (annResult == null)
                        annResult = new List<TWS_Database.CMediaFile>();

                    // The shared defaults and the online record are added only for users
                    // authorized for MAL.
                    if ((annResult != null) && (SelleNia.CContext.Controllers.Authorizations.IsUserAuthorizedToApplication(TWS_Constants.CTwsApplicationsGuids.MAL, userGuid)))
                    {
                        TWS_Database.CMediaFile telvirexPublicAnnouncement = null;

                        // With replace left true, a missing culture falls back to the culture-less
                        // record, so the same default can be added twice.
                        telvirexPublicAnnouncement = GetDefaultTELVIREXAnnouncement(userGuid, false, "FR");
                        if (telvirexPublicAnnouncement != null)
                            annResult.Add(telvirexPublicAnnouncement);

                        telvirexPublicAnnouncement = GetDefaultTELVIREXAnnouncement(userGuid, false, "EN");
                        if (telvirexPublicAnnouncement != null)
                            annResult.Add(telvirexPublicAnnouncement);

                        TWS_Database.CMediaFile telvirexPublicUserAnnouncement = null;

                        telvirexPublicUserAnnouncement = GetDefaultTELVIREXAnnouncement(userGuid, true, "FR");
                        if (telvirexPublicUserAnnouncement != null)
                            annResult.Add(telvirexPublicUserAnnouncement);

                        telvirexPublicUserAnnouncement = GetDefaultTELVIREXAnnouncement(userGuid, true, "EN");
                        if (telvirexPublicUserAnnouncement != null)
                            annResult.Add(telvirexPublicUserAnnouncement);

                        
                        // Reading the online record can create and save one from the default as a
                        // side effect of this listing.
                        CResult<TWS_Database.CMediaFile> telvirexOnlineMedia = GetUserOnlineMedia(userGuid);

                        if (telvirexOnlineMedia != null && telvirexOnlineMedia.Result != null)
                            annResult.Add(telvirexOnlineMedia.Result);

                        // Enumerable.OrderBy is stable and each call re-sorts, so Name is the
                        // primary key, ties keep MediaType order, then ApplicationGuid.
                        annResult = annResult.OrderBy(m => m.ApplicationGuid).OrderBy(m => m.MediaType).OrderBy(m => m.Name).ToList();
                    }
                }
                else
                    annResult = SelleNia.CContext.Database.Queryable<TWS_Database.CMediaFile>().Where(m => m.OwnerGuid == userGuid && m.MediaType != EMediaTWSType.Document && m.MediaType != EMediaTWSType.IncomingCall && (m.ApplicationGuid == appGuid)).OrderBy(m => m.Name).ToList();

                // An empty list, including when no CAL defaults were added, leaves Result null
                // with no error.
                if (annResult != null && annResult.Count > 0)
                {
                    annResult = Tools.ModifyFilePaths(annResult);

                    result.Result = annResult.ToArray();
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }

            return result;
        }

        #endregion
    }
}
