using System;

namespace PlugIn
{
    /// <summary>
    /// Module and command names of the plug-in's own commands (calls, audio cards, webcam,
    /// account). The plug-in and the client compare them as text, so each value is the name of
    /// the command class.
    /// </summary>
    public static class Constants
    {
        public const String MODULE_PLUGIN = "SIP";

        public const String COMMAND_ANSWER_CALL = "AnswerCall";
        public const String COMMAND_ANSWER_CALL_CLIENT_CONF = "AnswercallClientConf";
        public const String COMMAND_ANSWER_CALL_QUEUED = "AnswerCallQueued";
        public const String COMMAND_CLEAR_CALL = "ClearCall";
        public const String COMMAND_CONF_ANSWER_CALL = "ConferenceAnswerCall";
        public const String COMMAND_GET_INPUT_CARD = "GetInputAudioCard";
        public const String COMMAND_GET_IN_CARD_MUTE = "GetInCardMute";
        public const String COMMAND_GET_OUT_CARD = "GetOutputAudioCard";
        public const String COMMAND_GET_OUT_CARD_MUTE = "GetOutCardMute";
        public const String COMMAND_GET_OUT_CARD_VOL = "GetOutCardVol";
        public const String COMMAND_GET_RINGOUT_CARD_MUTE = "GetRingOutCardMute";
        public const String COMMAND_GET_RINGOUT_CARD_VOL = "GetRingOutCardVol";
        public const String COMMAND_GET_RING_OUT_CARD = "GetOutputRingAudioCard";
        public const String COMMAND_GET_WEBCAM = "GetWebcam";
        public const String COMMAND_INIT = "Init";
        public const String COMMAND_INIT_ACCOUNT = "InitAccount";
        public const String COMMAND_INIT_ROUTER = "InitRouter";
        public const String COMMAND_MAKE_CALL = "MakeCall";
        public const String COMMAND_MAKE_CALL2 = "MakeCall2";
        public const String COMMAND_MAKE_CALL_DIRECT = "MakeCallDirect";
        public const String COMMAND_REGISTER = "Register";
        public const String COMMAND_RESTART_NETWORK = "RestartNetwork";
        public const String COMMAND_RINGOUT_SET_TONE = "RingOutSetTone";
        public const String COMMAND_SET_INPUT_CARD = "SetInputAudioCard";
        public const String COMMAND_SET_IN_CARD_MUTE = "SetInCardMute";
        public const String COMMAND_SET_IN_CARD_VOL = "SetInCardVol";
        public const String COMMAND_SET_OUT_CARD = "SetOutputAudioCard";
        public const String COMMAND_SET_OUT_CARD_MUTE = "SetOutCardMute";
        public const String COMMAND_SET_OUT_CARD_VOL = "SetOutCardVol";
        public const String COMMAND_SET_RINGOUT_CARD_MUTE = "SetRingOutCardMute";
        public const String COMMAND_SET_RINGOUT_CARD_VOL = "SetRingOutCardVol";
        public const String COMMAND_SET_RING_OUT_CARD = "SetOutputRingAudioCard";
        public const String COMMAND_SET_WEBCAM = "SetWebcam";
        public const String COMMAND_STOP_VIDEO_ON_CALL = "StopVideoOnCall";
        public const String COMMAND_UN_INIT = "UnInit";
        public const String COMMAND_UN_INIT_ACCOUNT = "UnInitAccount";
        public const String COMMAND_UN_INIT_ROUTER = "UnInitRouter";
        public const String COMMAND_UN_REGISTER = "UnRegister";
        public const String COMMAND_ADD_VIDEO_ON_CALL = "AddVideoOnCall";
        public const String COMMAND_DROP_CONFERENCE = "DropConference";
        public const String COMMAND_SEND_DTMF = "SendDTMF";
    }

    /// <summary>
    /// Module of the SIP call-control commands.
    /// </summary>
    public static class ModDesig
    {
        public const String SIPREC = "SIPREC";
    }

    /// <summary>
    /// Command names of the SIP call-control module (ModDesig.SIPREC).
    /// </summary>
    public static class SIPRECFunc
    {
        public const String AlternateCall = "AlternateCall";
        public const String AlternateCallActive = "AlternateCallActive";
        public const String AutoAnswerCallFromQueue = "AutoAnswerCallFromQueue";
        public const String ClearLastDialedNumber = "ClearLastDialedNumber";
        public const String ConsultXFer = "ConsultXFer";
        public const String ConsultXFerCallActive = "ConsultXFerCallActive";
        public const String DivertCall = "DivertCall";
        public const String DivertCallActive = "DivertCallActive";
        public const String GetCcoCount = "GetCcoCount";
        public const String GetLastDialedNumber = "GetLastDialedNumber";
        public const String GetMuteMike = "GetMuteMike";
        public const String HoldCall = "HoldCall";
        public const String HoldCallActive = "HoldCallActive";
        public const String HoldConference = "HoldConference";
        public const String JoinConferenceCall = "JoinConferenceCall";
        public const String MakeConference = "MakeConference";
        public const String MergeCall = "MergeCall";
        public const String MuteCall = "MuteCall";
        public const String MuteChannelReceiver = "MuteChannelReceiver";
        public const String MuteMike = "MuteMike";
        public const String ReconnectCall = "ReconnectCall";
        public const String ReconnectCallActive = "ReconnectCallActive";
        public const String Redial = "Redial";
        public const String RegisterConference = "RegisterConference";
        public const String RetrieveCall = "RetrieveCall";
        public const String RetrieveCall2 = "RetrieveCall2";
        public const String RetrieveConference = "RetrieveConference";
        public const String SIPClearConnectionActive = "SIPClearConnectionActive";
        public const String SendCallEvent = "SendCallEvent";
        public const String SetLastDialedNumber = "SetLastDialedNumber";
        public const String SetVideoBW = "SetVideoBW";
        public const String ShowPreview = "ShowPreview";
        public const String SingleStepTrans = "SingleStepTrans";
        public const String SingleStepTransActive = "SingleStepTransActive";
        public const String UnmuteMike = "UnmuteMike";
        public const String UnregisterConference = "UnregisterConference";
    }

    /// <summary>
    /// Module of the video, media and sharing commands.
    /// </summary>
    public static class ModuleName
    {
        public const String Vl = "VL";
    }

    /// <summary>
    /// Command names of the video, media and sharing module (ModuleName.Vl). The client matches
    /// the answers on these names (for example "StartAppSharingSender").
    /// </summary>
    public static class CommandName
    {
        public const String CloseVideoCall = "CloseVideoCall";
        public const String GetAudioAndVideoInterface = "GetAudioAndVideoInterface";
        public const String OpenVideoCall = "OpenVideoCall";
        public const String PlayFileSendStop = "PlayFileSendStop";
        public const String RecordStop = "RecordStop";
        public const String SharingSenderRequestKeyFrame = "SharingSenderRequestKeyFrame";
        public const String StartAppSharingReceiver = "StartAppSharingReceiver";
        public const String StartAppSharingRouterForwarder = "StartAppSharingRouterForwarder";
        public const String StartAppSharingRouterReceiver = "StartAppSharingRouterReceiver";
        public const String StartAppSharingSender = "StartAppSharingSender";
        public const String StartVideoSharingReceiver = "StartVideoSharingReceiver";
        public const String StartVideoSharingSender = "StartVideoSharingSender";
        public const String StopAppSharingReceiver = "StopAppSharingReceiver";
        public const String StopAppSharingRouterForwarder = "StopAppSharingRouterForwarder";
        public const String StopAppSharingRouterReceiver = "StopAppSharingRouterReceiver";
        public const String StopAppSharingSender = "StopAppSharingSender";
        public const String StopVideoSharingReceiver = "StopVideoSharingReceiver";
        public const String StopVideoSharingSender = "StopVideoSharingSender";
        public const String VideoSenderRequestKeyFrame = "VideoSenderRequestKeyFrame";
        public const String VideoSenderSetBW = "VideoSenderSetBW";
    }
}
