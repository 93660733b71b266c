/*
 * Exposes two audio service operations as tasks. The generated client reports results through
 * Completed events. Each method therefore subscribes a one-shot handler and starts the async call
 * with its TaskCompletionSource as user state. The handler then completes the task and detaches
 * itself.
 */
using System;
using System.Threading.Tasks;
using TWS_Constants;
using TWS_Database;
using TWS_Logger;

namespace ZenvoTec.WebManager.WebServices
{
    public class CAudioWebSvc : CBaseWebSvc<BelmeVo.AudioServiceClient>
    {

        public CAudioWebSvc(WEBSERVICES_CONNECTION_TYPE connectionType, string servername, int port)
            : base(connectionType, servername, port)
        {
            base.binding_HTTP = "BasicHttpBinding_IAudioService";
            base.binding_HTTPS = "BasicHttpsBinding_IAudioService";
            base.binding_TCP = "NetTcpBinding_IAudioService";
            base.remoteAddress = "{0}://{1}:{2}/tws/BelmeVo/TWS_AudioWebSvc.svc";

            base.SetRemoteAddress();
        }

        public Task<CResult> TWS_MailChangeMessageStateAndSendEvent(string tokenGuid, string docGuid, EMailMessageState state)
        {
            lock (_locker)
            {
                CLogger.Info();
                // This is the task returned to callers, and it completes only when the matching
                // Completed event fires.
                TaskCompletionSource<CResult> tcs = new TaskCompletionSource<CResult>();
                // The handler is declared as null first so the lambda can refer to itself and
                // unsubscribe.
                EventHandler<BelmeVo.TWS_MailChangeMessageStateAndSendEventCompletedEventArgs> eventHandler = null;

                eventHandler = (s, e) =>
                {
                    // The event is raised for every call made through this client. Completions
                    // that carry another call's user state are ignored, and the handler stays
                    // subscribed for its own call.
                    if (!ReferenceEquals(e.UserState, tcs))
                    {
                        return;
                    }
                    try
                    {
                        // A service or transport error faults the task, and a cancelled call
                        // cancels it. Only a clean completion sets the result, and the Try methods
                        // avoid an exception if the task is already completed.
                        if (e.Error != null)
                        {
                            tcs.TrySetException(e.Error);
                        }
                        else if (e.Cancelled)
                        {
                            tcs.TrySetCanceled();
                        }
                        else
                        {
                            tcs.TrySetResult(e.Result);
                        }
                    }
                    catch
                    {
                        throw;
                    }
                    finally
                    {
                        // This runs only after the match check has passed, so the handler is
                        // removed only once its own call has completed.
                        Client.TWS_MailChangeMessageStateAndSendEventCompleted -= eventHandler;
                    }
                };

                // Subscribing before starting the call means the completion cannot be raised
                // before a handler is attached.
                Client.TWS_MailChangeMessageStateAndSendEventCompleted += eventHandler;
                // Passing tcs as the user state is what lets the handler recognise its own
                // completion.
                Client.TWS_MailChangeMessageStateAndSendEventAsync(tokenGuid, docGuid, state, tcs);

                return tcs.Task;
            }
        }

        /// <summary>
        /// This follows the same pattern as above, for the announcement-file conversion, with a
        /// result that carries a media file.
        /// </summary>
        public Task<CResult<CMediaFile>> TWS_ConvertAnnouncementFile(string mediaFileId, string mediaFileType)
        {
            lock (_locker)
            {
                CLogger.Info();
                TaskCompletionSource<CResult<CMediaFile>> tcs = new TaskCompletionSource<CResult<CMediaFile>>();
                EventHandler<BelmeVo.TWS_ConvertAnnouncementFileCompletedEventArgs> eventHandler = null;

                eventHandler = (s, e) =>
                {
                    if (!ReferenceEquals(e.UserState, tcs))
                    {
                        return;
                    }
                    try
                    {
                        if (e.Error != null)
                        {
                            tcs.TrySetException(e.Error);
                        }
                        else if (e.Cancelled)
                        {
                            tcs.TrySetCanceled();
                        }
                        else
                        {
                            tcs.TrySetResult(e.Result);
                        }
                    }
                    catch
                    {
                        throw;
                    }
                    finally
                    {
                        Client.TWS_ConvertAnnouncementFileCompleted -= eventHandler;
                    }
                };

                Client.TWS_ConvertAnnouncementFileCompleted += eventHandler;
                Client.TWS_ConvertAnnouncementFileAsync(mediaFileId, mediaFileType, tcs);

                return tcs.Task;
            }
        }

    }
}
