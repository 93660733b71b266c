using System;
using TWS_MediaService;
using TWS_Logger;

namespace Telvirex.Script
{
    /// <summary>
    /// The voice mail script the RUL script hands a call to once it sits on a media channel. Its
    /// code is not in the repository: this class takes the hand-over and logs it; no message is
    /// recorded.
    /// </summary>
    public class TWS_MailServer
    {
        public void StartScript(string parameters, IMediaService mediaService)
        {
            CLogger.Warn("Voice mail script not available; call handed over with parameters: {0}", parameters);
        }
    }
}
