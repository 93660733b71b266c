/*
 * Implements IMediaFileController by passing most calls to the CTelvirexMedia, CAnnoucement and
 * CMailMsgDataManager singletons, and adds audio format handling on top. AddMedia,
 * GetUserMediaInfo and GetUserMediaInfoByApp read an extension from each media path and call
 * ConvertMediaFile when it differs from the requested type. ConvertMediaFile runs CFileConverter
 * on each local file and rewrites the record's Path and URL. SendCountNewVMMessageEvent counts a
 * user's new messages, sends that count as a notification, and turns the phone's message light off
 * when the count is zero. Exceptions are logged and returned as a CResult error or an EError code,
 * not rethrown.
 */
using System;
using System.Linq;
using System.IO;
using TWS_Interfaces;
using TWS_Database;
using TWS_Constants;
using TWS_Logger;
using Prironor.Trace;
using Telvirex.TWS.Tools;
using SelleNia;
using System.Threading;

namespace TWS_MediaFileController
{
    /// <summary>
    /// The class has no fields, so calls share no state here; any shared state lives in the
    /// singletons it calls.
    /// </summary>
    internal class CMediaFileController : IMediaFileController
    {

        #region IMediaFileController Members

        /// <ineherit />
        public CResult<CMediaFile> GetTelvirexMediaByName(string name, string userGuid = "", string appGuid = "")
        {
            return CTelvirexMedia.Instance.GetTelvirexMediaByNameAndUserGuid(name, userGuid, appGuid);
        }


        /// <ineherit />
        public CResult AddTelvirexMedia(string appGUid, string name, string filePath, string url, int duration)
        {
            return CTelvirexMedia.Instance.AddTelvirexMedia(appGUid, name, filePath, url, duration);
        }

        /// <ineherit />
        public CResult<CMediaFile> GetDefaultTELVIREXAnnouncement(string userGuid, string culture2letter = "", bool replace = true)
        {
            // The result carries only the media file and no error text, so a failure can only show
            // up as whatever CAnnoucement returns. This method differs from
            // GetDefaultUserTELVIREXAnnouncement only in passing false as the second argument.
            return new CResult<CMediaFile>
            {
                Result = CAnnoucement.Instance.GetDefaultTELVIREXAnnouncement(userGuid, false, culture2letter, replace)
            };
        }

        /// <ineherit />
        public CResult<CMediaFile> GetDefaultUserTELVIREXAnnouncement(string userGuid, string culture2letter = "", bool replace = true)
        {
            return new CResult<CMediaFile>
            {
                Result = CAnnoucement.Instance.GetDefaultTELVIREXAnnouncement(userGuid, true, culture2letter, replace)
            };
        }

        /// <ineherit />
        public int CountDefaultTELVIREXAnnouncements()
        {
            return CAnnoucement.Instance.CountDefaultTELVIREXAnnouncements();
        }

        /// <ineherit />
        public int CountDefaultUserTELVIREXAnnouncements()
        {
            return CAnnoucement.Instance.CountDefaultUserTELVIREXAnnouncements();
        }

        /// <ineherit />
        public CResult DeleteMedia(string guidMedia)
        {
            return CAnnoucement.Instance.DeleteMedia(guidMedia);
        }

        /// <ineherit />
        public CResult DeleteDefaultTELVIREXAnnouncement()
        {
            // Differs from DeleteDefaultUserTELVIREXAnnouncement only in the false flag passed to
            // the shared CAnnoucement method.
            return CAnnoucement.Instance.DeleteDefaultTELVIREXAnnouncement(false);
        }

        /// <ineherit />
        public CResult DeleteDefaultUserTELVIREXAnnouncement()
        {
            return CAnnoucement.Instance.DeleteDefaultTELVIREXAnnouncement(true);
        }

        /// <ineherit />
        public CResult<CMediaFile> GetMediaInfo(string mediaGuid)
        {
            return CAnnoucement.Instance.GetMediaInfo(mediaGuid);
        }

        /// <ineherit />
        public CResult<CMediaFile> GetMediaInfoFromDoc(string mediaGuid)
        {
            return CAnnoucement.Instance.GetMediaInfoFromDoc(mediaGuid);
        }

        /// <ineherit />
        public CResult<TWS_Database.CDocument> GetMailMessage(string msgGuid)
        {
            return CMailMsgDataManager.Instance.GetMailMessage(msgGuid);
        }

        /// <ineherit />
        public CResult<CMediaFile> SaveAnnouncement(string domainGuid, string userGuid, CMediaFile mediaFile, byte[] mediaData)
        {
            return CAnnoucement.Instance.SaveAnnouncement(domainGuid, userGuid, mediaFile, mediaData);
        }

        /// <ineherit />
        public CResult<CMediaFile> CreateIncomingCallMediaFile(string domainGuid, string userGuid, string mediaGuid)
        {
            return CAnnoucement.Instance.CreateIncomingCallMediaFile(domainGuid, userGuid, mediaGuid);
        }

        /// <ineherit />
        public CResult<CMediaFile> GetIncomingCallMediaFile(string userGuid)
        {
            return CAnnoucement.Instance.GetIncomingCallMediaFile(userGuid);
        }

        /// <ineherit />
        public CResult<CMediaFile> SaveMedia(string domainGuid, string userGuid, string mediaName, byte[] mediaData, EMediaFileType mediaFileType)
        {
            return CAnnoucement.Instance.SaveMedia(domainGuid, userGuid, mediaName, mediaData, mediaFileType);
        }

        /// <summary>
        /// Returns true only when every segment of a '|'-joined path has the requested type, for
        /// example "a.wav|b.mp3" against mp3 gives false. A null or empty path gives false. Because
        /// the check is IndexOf &gt; 0, a path that starts with '|' is not split and is tested as
        /// one string. If an exception occurs, it is logged and the value built up so far is
        /// returned.
        /// </summary>
        private bool IsTheSameMediaFileType(string filePath, EMediaFileType mediaFileType) {
            bool ret = true; 
            string[] tabFile = null;
            try
            {
                if (!string.IsNullOrEmpty(filePath) && filePath.IndexOf('|') > 0)
                    tabFile = filePath.Split('|');
                else
                    if (!string.IsNullOrEmpty(filePath))
                        tabFile = new string[] { filePath };
                if (tabFile != null)
                   foreach (string f in tabFile) ret &= this.GetMediaFileType(f) == mediaFileType;
                else
                    ret = false;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
            return ret;
        }

        /// <summary>
        /// Falls back to mp3, so any path with an unknown extension, or none, counts as mp3. The
        /// extension must end the string and follow at least one character, and the match is
        /// case-sensitive. For example, "x.wav" has length 5 and ".wav" is at index 1 = 5 - 4, so
        /// the result is wav. A null path throws, is logged, and yields mp3.
        /// </summary>
        private EMediaFileType GetMediaFileType(string filePath)
        {
            EMediaFileType ret = EMediaFileType.mp3;
            try
            {
                if (filePath.LastIndexOf(".wav") > 0 && filePath.LastIndexOf(".wav") == filePath.Length - 4)
                    ret = EMediaFileType.wav;
                if (filePath.LastIndexOf(".mp3") > 0 && filePath.LastIndexOf(".mp3") == filePath.Length - 4)
                    ret = EMediaFileType.mp3;
                if (filePath.LastIndexOf(".spx") > 0 && filePath.LastIndexOf(".spx") == filePath.Length - 4)
                    ret = EMediaFileType.spx;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return ret;
        }

        /// <ineherit />
        public CResult<CMediaFile> AddMedia(string domainGuid, string appGuid, string userguid, string name, string filePath, int duration, string url, DateTime dateStart, DateTime dateEnd, EMediaFileType returnType = EMediaFileType.mp3)
        {
            CResult<CMediaFile> ret = new CResult<CMediaFile>();
            try
            {
                // The whole Path, which may be '|'-joined, is passed to GetMediaFileType, so only
                // its final extension decides whether to convert. If the conversion result
                // replaces ret, its ErrorMessage is returned instead of the created record.
                ret = CAnnoucement.Instance.CreateMedia(domainGuid, appGuid, userguid, name, filePath, duration, url, dateStart, dateEnd, EMediaTWSType.None, true);
                if (ret.Ok)
                    if (this.GetMediaFileType(ret.Result.Path) != returnType)
                        ret = ConvertMediaFile(ret.Result, returnType);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return ret;
        }

        /// <ineherit />
        public CResult<CMediaFile[]> GetUserMediaInfo(string userGuid, EMediaFileType returnType = EMediaFileType.mp3)
        {
            CResult<CMediaFile[]> ret = new CResult<CMediaFile[]>();
            try
            {
                // Entries whose path segments do not all match returnType are converted one by
                // one. A failed conversion leaves that entry as it was and is not reported in ret.
                ret = CAnnoucement.Instance.GetUserMediaInfo(userGuid);
                if (ret.Ok && ret.Result != null)
                {
                    for (int i = 0; i < ret.Result.Length; i++)
                    {
                        if (ret.Result[i] != null)
                            if (!this.IsTheSameMediaFileType(ret.Result[i].Path, returnType))
                            {
                                // ConvertMediaFile changes the Path and URL of the object passed
                                // in, so the array entry may already be updated even before this
                                // assignment.
                                CResult<CMediaFile> conversion = ConvertMediaFile(ret.Result[i], returnType);
                                if (conversion.Ok)
                                    ret.Result[i] = conversion.Result;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return ret;
        }

        /// <ineherit />
        public CResult<CMediaFile[]> GetUserMediaInfoByApp(string appGuid, string userGuid, EMediaFileType returnType = EMediaFileType.mp3)
        {
            CResult<CMediaFile[]> ret = new CResult<CMediaFile[]>();
            try
            {
                // Uses the same per-entry conversion as GetUserMediaInfo, but the list comes from
                // the app-scoped lookup.
                ret = CAnnoucement.Instance.GetUserMediaInfoByApp(appGuid, userGuid);
                if (ret.Ok && ret.Result != null)
                {
                    for (int i = 0; i < ret.Result.Length; i++)
                    {
                        if (ret.Result[i] != null)
                            if (!this.IsTheSameMediaFileType(ret.Result[i].Path, returnType))
                            {
                                CResult<CMediaFile> conversion = ConvertMediaFile(ret.Result[i], returnType);
                                if (conversion.Ok)
                                    ret.Result[i] = conversion.Result;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
            return ret;
        }

        /// <ineherit />
        public CResult<CMediaFile> GetUserOnlineMedia(string userGuid)
        {
            return CAnnoucement.Instance.GetUserOnlineMedia(userGuid);
        }

        /// <ineherit />
        public CResult<CMediaFile> SetUserOnlineMedia(string userGuid, string mediaGuid)
        {
            return CAnnoucement.Instance.SetMediaOnline(userGuid, mediaGuid);
        }

        /// <ineherit />
        public CResult<CMediaFile> GetMediaForSimpleAnnouncement(string userGuid)
        {
            return null;
        }

        /// <ineherit />
        public CResult<CMediaFile> SetMediaSimpleAnnouncementOption(string userGuid, string mediaGuid)
        {
            return null;
        }

        /// <ineherit />
        public CResult<CMediaFile> GetMediaForPresetAnnouncement(string userGuid)
        {
            return null;
        }

        /// <ineherit />
        public CResult<CMediaFile> SetMediaForPresetAnnouncement(string userGuid, string mediaReferenceGuid)
        {
            return CAnnoucement.Instance.SetMediaForPresetAnnouncement(userGuid, mediaReferenceGuid);
        }

        /// <ineherit />
        public CResult<string> GetNewMediaFileName(string domainGuid, string appGuid, string userGuid)
        {
            return CAnnoucement.Instance.GetNewMediaFileName(domainGuid, appGuid, userGuid);
        }

        /// <ineherit />
        public CResult<string> GetNewMessageFileName(string userGuid)
        {
            return CMailMsgDataManager.Instance.GetNewMessageFileName(userGuid);
        }

        /// <ineherit />
        public CResult<CDocument> AddMessage(string domainGuid, string userGuid, string filePath, string remoteContact, 
            string contactGuid, string url, DateTime timeStart, DateTime timeEnd, long duration, EMailMessageState state)
        {
            return CMailMsgDataManager.Instance.AddMessage(domainGuid, userGuid, filePath, remoteContact, contactGuid, url, 
                timeStart, timeEnd, duration, state);
        }



        /// <ineherit />
        public int CountAllUserMessagesByState(string userGuid, EMailMessageState state)
        {
            return CMailMsgDataManager.Instance.CountAllUserMessagesByState(userGuid, state);
        }

        /// <ineherit />
        public CResult<CDocument[]> GetAllUserMessagesByState(string userGuid, EMailMessageState state)
        {
            return CMailMsgDataManager.Instance.GetAllUserMessagesByState(userGuid, state);
        }

        /// <ineherit />
        public CResult ChangeMessageState(string docGuid, EMailMessageState state)
        {
            return CMailMsgDataManager.Instance.ChangeMessageState(docGuid, state);
        }

        /// <inheritdoc />
        public CResult DeleteMediaFile(CMediaFile mediaFile)
        {
            return CAnnoucement.Instance.DeleteMediaFile(mediaFile);
        }


        /// <inheritdoc />
        public string ConvertFile(string srcFile, EMediaFileType mediaFileType)
        {
            // Builds the target name by replacing the last four characters with the new extension,
            // which assumes a dot plus a three-letter extension; for example, "msg.wav" to mp3
            // gives "msg.mp3". If the source already has that extension, or the type is not one of
            // the three handled, no conversion runs and the same name comes back.
            string fileDest = srcFile;
            try
            {
                Telvirex.TWS.Tools.CFileConverter converter = new CFileConverter();
                if (mediaFileType == EMediaFileType.mp3)
                {
                    fileDest = srcFile.Substring(0, srcFile.Length - 4) + ".mp3";
                }
                else if (mediaFileType == EMediaFileType.wav)
                {
                    fileDest = srcFile.Substring(0, srcFile.Length - 4) + ".wav";
                }
                else if (mediaFileType == EMediaFileType.spx)
                {
                    fileDest = srcFile.Substring(0, srcFile.Length - 4) + ".spx";
                }

                if (!string.IsNullOrEmpty(fileDest) && fileDest != srcFile)
                {
                    // When the converter fails or an exception is thrown, the source name is
                    // returned, so a caller can detect failure by comparing the result with
                    // srcFile.
                    if (converter.convertFile(srcFile, fileDest, null, true) != (int)EError.TWS_ERROR_OK)
                    {
                        fileDest = srcFile;
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                fileDest = srcFile;
            }
            return fileDest;
        }

        /// <inheritdoc />
        public int SendCountNewVMMessageEvent(string userGuid)
        {
            // Return codes are TWS_ERROR_PARAM_0 for an empty user GUID, PARAM_2 when the user
            // lacks the MAL application, PARAM_1 for a negative count, GENERAL on any exception,
            // and OK otherwise.
            ClTrace.WriteLine("userGuid={0}",userGuid);
            try
            {
                if (!string.IsNullOrEmpty(userGuid))
                {
                    bool malAutho = CContext.Controllers.Authorizations.IsUserAuthorizedToApplication(CTwsApplicationsGuids.MAL, userGuid);
                    if (malAutho)
                    {
                        // The count goes through CContext.Controllers.MediaFiles, not this
                        // instance.
                        int count = CContext.Controllers.MediaFiles.CountAllUserMessagesByState(userGuid, EMailMessageState.New);
                        if (count >= 0)
                        {
                            CNotification notif = new CNotification();
                            notif.ActionType = EActionType.IncomingFax; // MAL notification so change the incoming fax event in incoming message
                            notif.CreatedAt = DateTime.Now;
                            notif.OwnerGuid = userGuid;
                            // The notification GUID is fixed per user, so every count event for a
                            // user carries the same ID. Summary holds the count as text.
                            notif.NotifGuid = "TWSVOICEMAIL-" + userGuid;
                            notif.Summary = count.ToString();
                            CContext.Controllers.Notifications.SendNotification(notif,true);
                            ClTrace.WriteLine("{0} - count msg event sent to TWS Caller", count.ToString());

                            // No new message left: switch the message light of the phone off
                            if (count == 0)
                            {
                                // The contact record is needed only for its DomainGuid, which
                                // picks the toolkit service. If no contact matches, the light is
                                // left alone and the method still returns OK.
                                var user = CContext.Database.Queryable<CContact>().FirstOrDefault(c => c.Guid == userGuid);
                                if (user != null)
                                {
                                    // The toolkit's return value is only traced; it does not
                                    // change this method's result.
                                    int ret = CContext.Services.Toolkit(user.DomainGuid).TWS_SetMessageLight(CContext.Controllers.Tokens.MAGIC_TOKEN, userGuid, false);
                                    ClTrace.WriteLine("TWS_SetMessageLight OFF return {0}", ret);
                                }
                            }
                        }
                        else return (int)EError.TWS_ERROR_PARAM_1;
                            
                    }
                    else return (int)EError.TWS_ERROR_PARAM_2;
                }
                else return (int)EError.TWS_ERROR_PARAM_0;
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                return (int)EError.TWS_ERROR_GENERAL;
            }

            return (int)EError.TWS_ERROR_OK;

        }

        /// <inheritdoc />
        public CResult<CMediaFile> ConvertMediaFile(CMediaFile mediaFile, EMediaFileType mediaFileType, bool replaceExistingFile = false, bool deleteOldFile = false, bool forceToConvertSameType = false)
        {
            // Path and URL may each hold several '|'-joined entries; file i is paired with URL i,
            // and the whole URL is used when it has fewer entries. Result is set to the input
            // object first, so each early return hands back the record unchanged along with an
            // error text ending in '#'.
            CResult<CMediaFile> ret = new CResult<CMediaFile>();
            string fileDest = string.Empty;
            string source, destination, urlExt, mediaformat,serverName = string.Empty;
            string defaultHostFileDownload = string.Empty;
            string httpStr = "http://";
            CFileConverter converter;
            string[] tabDstFile = null;
            string[] tabUrlDstFile = null;
            try
            {
                ClTrace.WriteLine("");
                ret.Result = mediaFile;
                if (!string.IsNullOrEmpty(mediaFile.Path) && mediaFile.Path.IndexOf('|') >= 0)
                    tabDstFile = mediaFile.Path.Split('|');
                else
                    tabDstFile = new string[] { mediaFile.Path };
                if (!string.IsNullOrEmpty(mediaFile.URL) && mediaFile.URL.IndexOf('|') >= 0)
                    tabUrlDstFile = mediaFile.URL.Split('|');
                else
                    tabUrlDstFile = new string[] { mediaFile.URL };
                if (tabDstFile != null)
                {
                    for (int i = 0; i < tabDstFile.Length; i++)
                    {
                        urlExt = (tabUrlDstFile != null && tabUrlDstFile.Length > i) ? tabUrlDstFile[i] : mediaFile.URL;
                        source = (tabDstFile != null && tabDstFile.Length > i) ? tabDstFile[i] : mediaFile.Path;
                        ClTrace.WriteLine("Convert {0} to {1}", source, mediaFileType);
                        #region extention match file
                        // Any entry without an mp3, spx or wav extension stops the whole call with
                        // "formatNotFound#".
                        if (CTools.IsExtInFileName(source, ".mp3")) mediaformat = ".mp3";
                        else if (CTools.IsExtInFileName(source, ".spx")) mediaformat = ".spx";
                        else if (CTools.IsExtInFileName(source, ".wav")) mediaformat = ".wav";
                        else
                        {
                            ret.ErrorMessage = "formatNotFound#";
                            return ret;
                        }
                        #endregion
                        // Replaces the last four characters with the detected extension. A null
                        // URL entry throws here and ends in the outer catch, with the exception
                        // message as ErrorMessage.
                        source = source.Substring(0, source.Length - 4) + mediaformat;
                        urlExt = urlExt.Substring(0, urlExt.Length - 4) + mediaformat;
                        // The target extension comes from the enum name in lower case, for example
                        // EMediaFileType.wav gives ".wav".
                        destination = "." + mediaFileType.ToString().ToLower();
                        serverName = CHelps.GetServerName(true);
                        #region get server name in the source
                        try
                        {
                            if ((urlExt.ToLower().IndexOf(httpStr) >= 0))
                                defaultHostFileDownload = urlExt.Substring(httpStr.Length, urlExt.Substring(httpStr.Length).IndexOf("/"));
                        }
                        catch
                        {
                            defaultHostFileDownload = "";
                        }
                        #endregion
                        if (!string.IsNullOrWhiteSpace(defaultHostFileDownload) && defaultHostFileDownload != "[-ServerName-]" && defaultHostFileDownload != "[-LocalServerName-]" && defaultHostFileDownload != "localhost" && defaultHostFileDownload != "127.0.0.1" && !string.IsNullOrWhiteSpace(serverName) && defaultHostFileDownload.ToLower() != serverName.ToLower())
                        {
                        }
                        else
                        {
                            converter = new CFileConverter();
                            // The same type is converted again only when forceToConvertSameType is
                            // set.
                            if ((mediaformat != destination || forceToConvertSameType) && !string.IsNullOrEmpty(mediaformat) && !string.IsNullOrEmpty(destination))
                            {
                                #region Suppression du suffixe pour lessai de fichier
                                // A missing source stops the call with FileNotExist. Files
                                // converted for earlier entries stay on disk, but the record's
                                // Path and URL are not rewritten, because that only happens after
                                // the loop.
                                if (!File.Exists(source))
                                {
                                    ret.ErrorMessage = ((EError)EMailMessageError.FileNotExist).ToString() + "#";
                                    return ret;
                                }
                                // The target path swaps the extension text for the new one, for
                                // example "a.wav" to mp3 gives "a.mp3".
                                fileDest = source.Replace(mediaformat, destination);
                                // An existing target is deleted only when replaceExistingFile is
                                // set and the conversion is not forced.
                                if (File.Exists(fileDest) && replaceExistingFile != false && !forceToConvertSameType)
                                    File.Delete(fileDest);
                                #endregion
                                // An existing target that was kept is reused as it is, with no
                                // conversion, unless conversion is forced.
                                if (!File.Exists(fileDest) || forceToConvertSameType)
                                {
                                    ClTrace.WriteLine("Converting {0} to {1}", mediaformat, destination);
                                    if (converter.convertFile(source, fileDest, null, true) != (int)EError.TWS_ERROR_OK)
                                    {
                                        ret.ErrorMessage = ((EError)EMailMessageError.FileConvertionErr).ToString() + "#";
                                        return ret;
                                    }
                                    ClTrace.WriteLine("Converted: {0} to {1}", mediaformat, destination);
                                    if (deleteOldFile)
                                    {
                                        // Waits half a second after converting before deleting the
                                        // source. The old file is removed only after a successful
                                        // conversion.
                                        Thread.Sleep(500);
                                        System.IO.File.Delete(source);
                                    }
                                }
                                // Only entries that went through this branch get new values;
                                // skipped entries keep their original path and URL.
                                if (tabDstFile != null)
                                    tabDstFile[i] = fileDest;
                                if (tabUrlDstFile != null)
                                    tabUrlDstFile[i] = urlExt.Replace(mediaformat, destination);
                            }
                        }
                    }
                    // Several entries are joined back with '|', and a single entry is stored
                    // without a separator.
                    mediaFile.Path = (tabDstFile != null && tabDstFile.Length > 1) ? String.Join("|", tabDstFile) : (tabDstFile != null && tabDstFile.Length == 1) ? tabDstFile[0] : mediaFile.Path;
                    mediaFile.URL = (tabUrlDstFile != null && tabUrlDstFile.Length > 1) ? String.Join("|", tabUrlDstFile) : (tabUrlDstFile != null && tabUrlDstFile.Length == 1) ? tabUrlDstFile[0] : mediaFile.URL;
                    ret.Result = mediaFile;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                ret.ErrorMessage = ex.Message;
            }
            return ret;
        }

        /// <inheritdoc />
        public CResult TWS_DeleteFile(string fileName)
        {
            // A file that does not exist is not treated as an error; the default result is
            // returned.
            CResult result = new CResult();
            ClTrace.WriteLine("{0}",fileName);
            try
            {
                FileInfo file = new FileInfo(fileName);
                if (!file.Exists)
                {
                }
                else
                    file.Delete();
            }
            catch (Exception e)
            {
                CLogger.Error(e);
                // The error text is the enum member's name for the general error.
                result.ErrorMessage = ((EError)EError.TWS_ERROR_GENERAL).ToString();
            }
            return result;
        }
        #endregion
    }
}
