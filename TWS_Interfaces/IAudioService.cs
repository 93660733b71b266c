using System.ServiceModel;

using TWS_Constants;
using TWS_Database;

namespace TWS_Interfaces
{
    /// <summary>
    /// Contract of the audio service (BelmeVo, /tws/BelmeVo/TWS_AudioWebSvc.svc): announcement files
    /// converted for the players, and the state of the voice mail messages.
    /// </summary>
    [ServiceContract]
    public interface IAudioService
    {
        /// <summary>
        /// Changes the state of a voice mail message (a document) and sends the user the count of
        /// his new messages.
        /// </summary>
        [OperationContract]
        CResult TWS_MailChangeMessageStateAndSendEvent(string tokenGuid, string docGuid, EMailMessageState state);

        /// <summary>
        /// Returns the media file, converted to the given type ("MP3", "WAV", "SPX").
        /// </summary>
        [OperationContract]
        CResult<CMediaFile> TWS_ConvertAnnouncementFile(string mediaFileId, string mediaFileType);
    }
}
