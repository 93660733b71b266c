using TWS_Constants;

namespace Telvirex.TWS.MediaService
{
    /// <summary>
    /// Handler given to a media control for its media events.
    /// </summary>
    public delegate void OnMediaEventHandler(object mediaEvent);

    /// <summary>
    /// Media control of one device: play and record, video on a call, conferences. The toolkit's
    /// CSipTLKControl forwards each request to the CDevice registered under its number.
    /// </summary>
    public interface IGenericMediaControlInterface
    {
        EError PlayMedia(string szCall, string audioFileName, int type, bool stopByRecvDTMF);
        EError Record(string szCall, string audioFileName, int type);
        EError StopCurrentRecord(string szCall);
        EError StopCurrentPlay(string szCall);
        EError AddVideoOnCall(string szCall);
        EError StopVideoOnCall(string szCall);
        EError CreateConference(string conferenceId, bool isPrivateConference = false);
        EError DropConference(string conferenceId);
        EError JoinConferenceCall(string conferenceId, string callId);
        EError LeaveConference(string conferenceId, string callId, int clear0OrRestore1);
        int MuteChannelReceiver(string callId, bool mute);
    }
}
