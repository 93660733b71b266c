using System;
using System.Linq;
using System.ServiceModel;

using Prironor.Trace;
using SelleNia;
using TWS_Constants;
using TWS_Database;
using TWS_Factory;
using TWS_Interfaces;
using TWS_Logger;

namespace Telvirex.TWS.MediaService
{
    /// <summary>
    /// Audio web service (BelmeVo, /tws/BelmeVo/TWS_AudioWebSvc.svc) over the media file
    /// controller: converts announcement files for the players and changes the state of the voice
    /// mail messages, with the count event and the message-waiting lamp of the phone through the
    /// toolkit service.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class AudioWebSvc : IAudioService
    {
        public AudioWebSvc()
        {
            CFactory.Init();
        }

        /// <summary>
        /// Changes the state of the message and sends its owner the count of his new messages;
        /// the lamp is lit for a new message and switched off when no new message is left. Only
        /// the owner of the message (or the server's own token) may change it.
        /// </summary>
        public CResult TWS_MailChangeMessageStateAndSendEvent(string tokenGuid, string docGuid, EMailMessageState state)
        {
            CResult result = new CResult();
            try
            {
                string userGuid = tokenGuid == CContext.Controllers.Tokens.MAGIC_TOKEN ? null : CContext.Controllers.Tokens.GetUserGuidByToken(tokenGuid, false);
                if (tokenGuid != CContext.Controllers.Tokens.MAGIC_TOKEN && string.IsNullOrEmpty(userGuid))
                {
                    result.ErrorMessage = EError.ERROR_INVALID_TOKEN.ToString();
                    return result;
                }

                CResult<CDocument> message = CContext.Controllers.MediaFiles.GetMailMessage(docGuid);
                if (!message.Ok || message.Result == null)
                {
                    result.ErrorMessage = message.Ok ? EError.NotFound.ToString() : message.ErrorMessage;
                    return result;
                }
                if (userGuid != null && message.Result.OwnerGuid != userGuid)
                {
                    result.ErrorMessage = EError.AccessDenied.ToString();
                    return result;
                }

                result = CContext.Controllers.MediaFiles.ChangeMessageState(docGuid, state);
                if (!result.Ok)
                    return result;

                string ownerGuid = message.Result.OwnerGuid;
                int sent = CContext.Controllers.MediaFiles.SendCountNewVMMessageEvent(ownerGuid);
                ClTrace.WriteLine("{0} {1}: count event {2}", docGuid, state, sent);

                if (state == EMailMessageState.New)
                    SetMessageLightOn(ownerGuid);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Lights the message-waiting lamp of the user's phone through the toolkit service of his
        /// domain. As for the lamp off, the answer is only traced: the state change stands.
        /// </summary>
        private void SetMessageLightOn(string userGuid)
        {
            try
            {
                CContact user = CContext.Database.Queryable<CContact>().FirstOrDefault(c => c.Guid == userGuid);
                if (user != null)
                {
                    int ret = CContext.Services.Toolkit(user.DomainGuid).TWS_SetMessageLight(CContext.Controllers.Tokens.MAGIC_TOKEN, userGuid, true);
                    ClTrace.WriteLine("TWS_SetMessageLight ON return {0}", ret);
                }
            }
            catch (Exception ex)
            {
                ClTrace.WriteLine("TWS_SetMessageLight ON failed: {0}", ex.Message);
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// The media (an announcement, or the media of a voice mail message) converted to the given
        /// type; an unknown media, type or file is refused.
        /// </summary>
        public CResult<CMediaFile> TWS_ConvertAnnouncementFile(string mediaFileId, string mediaFileType)
        {
            CResult<CMediaFile> result = new CResult<CMediaFile>();
            try
            {
                EMediaFileType type;
                if (string.IsNullOrEmpty(mediaFileType) || !Enum.TryParse(mediaFileType.ToLower(), out type))
                {
                    result.ErrorMessage = EError.WrongParameters.ToString();
                    return result;
                }

                result = CContext.Controllers.MediaFiles.GetMediaInfo(mediaFileId);
                if (!result.Ok || result.Result == null)
                    result = CContext.Controllers.MediaFiles.GetMediaInfoFromDoc(mediaFileId);
                if (!result.Ok || result.Result == null)
                    return result;

                result = CContext.Controllers.MediaFiles.ConvertMediaFile(result.Result, type);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                result.ErrorMessage = ex.Message;
            }
            return result;
        }
    }
}
