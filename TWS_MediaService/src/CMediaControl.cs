namespace Telvirex.TWS.Server
{
    /// <summary>
    /// Media control (play, record, DTMF) of the rooms of one SIP media monitor. The media engine is
    /// not in the repository; this holds its life cycle only.
    /// </summary>
    public class CMediaControl
    {
        public bool IsShutdown { get; private set; }

        public void Shutdown()
        {
            IsShutdown = true;
        }
    }
}
