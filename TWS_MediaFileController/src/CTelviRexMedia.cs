/*
 * Records media files in the database and looks them up again, always with the FileFlv media type.
 * AddTelvirexMedia stores a row only if the file exists on disk. The name lookups fall back to
 * treating the name as a disk path and build an unsaved record from it. The culture overload then
 * switches that record to a per-culture subfolder copy when one exists. Database access goes
 * through CContext.Database, and errors are logged through CLogger and turned into error messages
 * or null results.
 */
using System;
using System.Linq;
using System.IO;

using SelleNia;
using TWS_Constants;
using Telvirex.TWS.Tools;
using TWS_Database;
using TWS_Logger;
using Prironor.Trace;
using TWS_Factory;
using TWS_Localizing;

namespace TWS_MediaFileController
{
    public class CTelvirexMedia
    {
        /// <summary>
        /// singleton
        /// </summary>
        private static CTelvirexMedia _instance = null;

        /// <summary>
        /// Lazily creates one shared instance on first read; the constructor also stays public, so
        /// callers can create other instances.
        /// </summary>
        public static CTelvirexMedia Instance
        {
            get
            {
                if (null == _instance)
                    _instance = new CTelvirexMedia();
                return _instance;
            }
        }

        /// <summary>
        /// Constructeur
        /// </summary>
        public CTelvirexMedia()
        {
            // Every construction, including the one made by Instance, initializes the factory
            // before any database call is made.
            CFactory.Init();
        }

        /// <summary>
        /// A successful save returns a result whose ErrorMessage was never set; callers detect
        /// failure by checking that message.
        /// </summary>
        public CResult AddTelvirexMedia(string appGuid, string name, string filePath, string url, int duration)
        {
            CResult result = new CResult();
            
            try
            {
                FileInfo iffInfo = new FileInfo(filePath);
                // Directory, Path and Size are taken from the file on disk rather than from the
                // arguments, so the stored path is always absolute.
                if (iffInfo.Exists)
                {
                    // on ajoute une ligne dans la table des enregistrements
                    CMediaFile media = new CMediaFile();
                    media.ApplicationGuid = appGuid;
                    media.Directory = iffInfo.DirectoryName;
                    media.Duration = duration;
                    media.MediaType = EMediaTWSType.FileFlv;
                    media.Name = name;
                    media.Path = iffInfo.FullName;
                    media.Size = iffInfo.Length;
                    media.URL = url;
                    CContext.Database.Save<CMediaFile>(media);
                }
                else
                { // Pas de fichier alors on ne peut pas enregistrer
                    result.ErrorMessage = EError.FileDoesNotExist.ToString();
                    return result; // pas d'enregistrement
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                // Any exception, including a failed save, is logged and reported only as the
                // Unknown error code.
                result.ErrorMessage = EError.Unknown.ToString();
            }
            return result;
        }

        public CMediaFile GetTelvirexMedia(string mediaGuid)
        {
            CMediaFile iResult = null;
            try
            {
                // The parse result is discarded; a malformed guid throws here, is logged, and the
                // method returns null without querying.
                Guid.Parse(mediaGuid);

                iResult = CContext.Database.Queryable<CMediaFile>().FirstOrDefault(
                    m => m.MediaType == EMediaTWSType.FileFlv && m.Guid == mediaGuid);
            }
            catch (Exception ex )
            {
                CLogger.Error(ex);
            }
            return iResult;
        }

        public CResult<CMediaFile> GetTelvirexMediaByName(string name, string appGuid = "")
        {
            CResult<CMediaFile> iResult = new CResult<CMediaFile>();
            CMediaFile media = null;
            try
            {
                // An empty appGuid drops the application filter, so the first FileFlv record with
                // that name in any application matches.
                media = CContext.Database.Queryable<CMediaFile>().FirstOrDefault(
                    m => m.MediaType == EMediaTWSType.FileFlv && m.Name == name
                        && (string.IsNullOrEmpty(appGuid) || m.ApplicationGuid == appGuid));

                if (media == null)
                {
                    // When no record matches, the name itself is treated as a file path; the
                    // record built here is never saved, and its Name, URL and Duration stay unset.
                    FileInfo iffInfo = new FileInfo(name);
                    if (iffInfo.Exists)
                    {
                        media = new CMediaFile();
                        // A missing appGuid falls back to the MAL application guid.
                        media.ApplicationGuid = string.IsNullOrEmpty(appGuid) ? CTwsApplicationsGuids.MAL : appGuid;
                        media.MediaType = EMediaTWSType.FileFlv;
                        media.Path = name;
                        media.Directory = iffInfo.Directory.FullName;
                        media.Size = iffInfo.Length;
                        iResult.Result = media;
                    }
                    else
                        iResult.ErrorMessage = EError.FileDoesNotExist.ToString();
                }
                else
                    iResult.Result = media;
            }
            catch (Exception ex)
            {
                // After an exception, the result carries neither a Result nor an ErrorMessage.
                CLogger.Error(ex);
            }
           
            return iResult;
        }

        public CResult<CMediaFile> GetTelvirexMediaByName(string name, string culture, string appGuid = "")
        {
            CResult<CMediaFile> result = new CResult<CMediaFile>();
            CMediaFile media = null;
            try
            {
                // Resolves the base record first; the culture only redirects it when a matching
                // subfolder file exists, and otherwise the base record is returned unchanged.
                result = GetTelvirexMediaByName(name, appGuid);
                if (result != null && result.Result != null)
                {
                    media = result.Result;
                    // Keeps the two-letter language part in upper case, so "fr-FR" becomes "FR".
                    culture = culture.ToUpper();
                    if (culture.Length > 2)
                        culture = culture.Substring(0, 2);
                    string culturePath = media.Directory + "\\" + culture;
                    if(Directory.Exists(culturePath))
                    {
                        // Inserts the culture folder before the file name: "C:\media\intro.flv"
                        // becomes "C:\media\FR\intro.flv".
                        string path = media.Path.Substring(0, media.Path.LastIndexOf("\\", media.Path.Length)) + "\\" + culture + "\\" + media.Path.Substring(media.Path.LastIndexOf("\\", media.Path.Length) + 1, media.Path.Length - media.Path.LastIndexOf("\\", media.Path.Length) - 1);
                        if (File.Exists(path))
                        {
                            FileInfo info = new FileInfo(path);
                            media.Path = path;
                            media.Directory = culturePath;
                            if (media.URL != null)
                                media.URL = media.URL.Substring(0, media.URL.LastIndexOf("/", media.URL.Length)) + "/" + culture + "/" + media.URL.Substring(media.URL.LastIndexOf("/", media.URL.Length) + 1, media.URL.Length - media.URL.LastIndexOf("/", media.URL.Length) - 1); ;
                            // Duration is recomputed from the byte size as length*8/128; a
                            // 16000-byte file gives 1000.
                            media.Duration = Convert.ToInt32((info.Length * 8) / 128);
                            media.Size = info.Length;
                        }
                        else
                        {
                            ClTrace.WriteLine("No file {0}", path);
                        }
                    }
                    else
                    {
                        ClTrace.WriteLine("No Directory {0}", culturePath);
                    }
                    result.Result = media;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                // Here the exception text itself becomes the error message, for example when
                // culture is null and ToUpper throws.
                result.ErrorMessage = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Uses the culture of the contact with the given guid when one is found; an empty guid or
        /// an unknown contact falls back to the lookup without a culture.
        /// </summary>
        public CResult<CMediaFile> GetTelvirexMediaByNameAndUserGuid(string name, string userGuid, string appGuid = "")
        {
            CResult<CMediaFile> iResult = new CResult<CMediaFile>();
            CContact user = null;
            try
            {
                if (!string.IsNullOrEmpty(userGuid))
                    user = CContext.Database.Queryable<CContact>().Where(
                        obj => obj.Guid == userGuid).FirstOrDefault();
                if (user != null)
                    iResult = GetTelvirexMediaByName(name, user.UserInfos.Culture, appGuid);
                else
                    iResult = GetTelvirexMediaByName(name, appGuid);
                return iResult;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                // Unlike the other lookups, an exception here yields null instead of a result
                // object.
                return null;
            }
        }

        public CMediaFile GetTelvirexMediaByNames(string names)
        {
            try
            {
                return null;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return null;
            }
        }
    }
}
