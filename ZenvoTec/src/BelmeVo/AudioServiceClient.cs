namespace BelmeVo
{
    using System;
    using System.ComponentModel;
    using System.Threading;
    using TWS_Constants;
    using TWS_Database;

    /// <summary>
    /// Client side of the audio service contract (/tws/BelmeVo/TWS_AudioWebSvc.svc).
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName = "BelmeVo.IAudioService")]
    public interface IAudioService
    {
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IAudioService/TWS_MailChangeMessageStateAndSendEvent", ReplyAction = "http://tempuri.org/IAudioService/TWS_MailChangeMessageStateAndSendEventResponse")]
        CResult TWS_MailChangeMessageStateAndSendEvent(string tokenGuid, string docGuid, EMailMessageState state);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IAudioService/TWS_ConvertAnnouncementFile", ReplyAction = "http://tempuri.org/IAudioService/TWS_ConvertAnnouncementFileResponse")]
        CResult<CMediaFile> TWS_ConvertAnnouncementFile(string mediaFileId, string mediaFileType);
    }

    public class TWS_MailChangeMessageStateAndSendEventCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        public TWS_MailChangeMessageStateAndSendEventCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public CResult Result
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                return (CResult)this.results[0];
            }
        }
    }

    public class TWS_ConvertAnnouncementFileCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        public TWS_ConvertAnnouncementFileCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public CResult<CMediaFile> Result
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                return (CResult<CMediaFile>)this.results[0];
            }
        }
    }

    /// <summary>
    /// Audio service client. Each XAsync call runs the operation off the caller's thread and
    /// raises XCompleted in the caller's synchronization context.
    /// </summary>
    public class AudioServiceClient : System.ServiceModel.ClientBase<IAudioService>, IAudioService
    {
        public AudioServiceClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
        {
        }

        public AudioServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
        {
        }

        public event EventHandler<TWS_MailChangeMessageStateAndSendEventCompletedEventArgs> TWS_MailChangeMessageStateAndSendEventCompleted;

        public event EventHandler<TWS_ConvertAnnouncementFileCompletedEventArgs> TWS_ConvertAnnouncementFileCompleted;

        public CResult TWS_MailChangeMessageStateAndSendEvent(string tokenGuid, string docGuid, EMailMessageState state)
        {
            return base.Channel.TWS_MailChangeMessageStateAndSendEvent(tokenGuid, docGuid, state);
        }

        public CResult<CMediaFile> TWS_ConvertAnnouncementFile(string mediaFileId, string mediaFileType)
        {
            return base.Channel.TWS_ConvertAnnouncementFile(mediaFileId, mediaFileType);
        }

        public void TWS_MailChangeMessageStateAndSendEventAsync(string tokenGuid, string docGuid, EMailMessageState state, object userState = null)
        {
            RunAsync(() => TWS_MailChangeMessageStateAndSendEvent(tokenGuid, docGuid, state), userState,
                (results, error, cancelled, state2) => TWS_MailChangeMessageStateAndSendEventCompleted?.Invoke(this, new TWS_MailChangeMessageStateAndSendEventCompletedEventArgs(results, error, cancelled, state2)));
        }

        public void TWS_ConvertAnnouncementFileAsync(string mediaFileId, string mediaFileType, object userState = null)
        {
            RunAsync(() => TWS_ConvertAnnouncementFile(mediaFileId, mediaFileType), userState,
                (results, error, cancelled, state2) => TWS_ConvertAnnouncementFileCompleted?.Invoke(this, new TWS_ConvertAnnouncementFileCompletedEventArgs(results, error, cancelled, state2)));
        }

        private void RunAsync(Func<object> operation, object userState, Action<object[], Exception, bool, object> completed)
        {
            AsyncOperation asyncOperation = AsyncOperationManager.CreateOperation(userState);
            ThreadPool.QueueUserWorkItem(_ =>
            {
                object result = null;
                Exception error = null;
                try
                {
                    result = operation();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                asyncOperation.PostOperationCompleted(s => completed(new object[] { result }, error, false, s), userState);
            });
        }
    }
}
