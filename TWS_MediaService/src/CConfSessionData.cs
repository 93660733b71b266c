namespace Telvirex.TWS.Server
{
    /// <summary>
    /// Data shared by the conference sessions of the media rooms.
    /// </summary>
    public class CConfSessionData
    {
        /// <summary>Number of media channels (rooms) of this media server.</summary>
        public static int CountAllMediaChannels;
    }
}
