namespace TWS_Constants
{
    public enum EMediaType
    {
        CHAT = 0,
        FAX = 1,
        VIDEO = 2,
        Video = VIDEO,
        Voice = 3,
        Voice_Video = 4,
        WebCall = 5
    }
}
