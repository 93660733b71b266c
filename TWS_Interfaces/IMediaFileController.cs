/*
 * Declares the contract for media files: saving an announcement with its raw bytes, reading,
 * converting and deleting media, and voice mail messages kept as CDocument records with an
 * EMailMessageState. It also declares named media per application and default announcements, with
 * optional culture codes.
 */
using System;
using System.Collections.Generic;
using TWS_Constants;
using TWS_Database;

namespace TWS_Interfaces
{
    /// <summary>
    /// Announcements, voice mail messages and other media files.
    /// </summary>
    public interface IMediaFileController
    {
        /// <summary>
        /// The raw audio arrives as a byte array beside the CMediaFile that describes it.
        /// </summary>
        CResult<CMediaFile> SaveAnnouncement(string domainGuid, string userGuid, CMediaFile mediaFile, byte[] mediaData);
        CResult DeleteMedia(string guidMedia);
        CResult<CMediaFile> GetMediaInfo(string mediaGuid);
        /// <summary>
        /// All three flags default to false, so a caller that omits them enables none of those
        /// options.
        /// </summary>
        CResult<CMediaFile> ConvertMediaFile(CMediaFile mediaFile, EMediaFileType mediaFileType, bool replaceExistingFile = false, bool deleteOldFile = false, bool forceToConvertSameType = false);
        int CountAllUserMessagesByState(string userGuid, EMailMessageState state);
        CResult<CMediaFile> GetMediaInfoFromDoc(string mediaGuid);

        /// <summary>
        /// File path, URL, start and end times and a long duration are passed separately, not
        /// inside a record.
        /// </summary>
        CResult<CDocument> AddMessage(string domainGuid, string userGuid, string filePath, string remoteContact,
            string contactGuid, string url, DateTime timeStart, DateTime timeEnd, long duration, EMailMessageState state);
        CResult<CDocument> GetMailMessage(string msgGuid);
        CResult<CDocument[]> GetAllUserMessagesByState(string userGuid, EMailMessageState state);
        CResult ChangeMessageState(string docGuid, EMailMessageState state);
        /// <summary>
        /// Returns an int, unlike the CResult returned by the other message methods.
        /// </summary>
        int SendCountNewVMMessageEvent(string userGuid);

        CResult AddTelvirexMedia(string appGUid, string name, string filePath, string url, int duration);
        /// <summary>
        /// userGuid and appGuid default to empty strings, not null.
        /// </summary>
        CResult<CMediaFile> GetTelvirexMediaByName(string name, string userGuid = "", string appGuid = "");
        /// <summary>
        /// culture2letter defaults to an empty string and replace to true;
        /// GetDefaultUserTELVIREXAnnouncement has the same parameters.
        /// </summary>
        CResult<CMediaFile> GetDefaultTELVIREXAnnouncement(string userGuid, string culture2letter = "", bool replace = true);
        CResult<CMediaFile> GetDefaultUserTELVIREXAnnouncement(string userGuid, string culture2letter = "", bool replace = true);
        CResult DeleteDefaultTELVIREXAnnouncement();
        CResult DeleteDefaultUserTELVIREXAnnouncement();
    }
}
