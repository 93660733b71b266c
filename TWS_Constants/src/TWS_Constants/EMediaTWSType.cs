namespace TWS_Constants
{
    public enum EMediaTWSType
    {
        None = 0,
        Announcement = 1,
        Announcement_MSG = 2,
        AUDIO = 3,
        Document = 4,
        FileFlv = 5,
        IncomingCall = 6,
        Preset = 7,
        UnAvailableCall = 8
    }
}
