/*
 * Defines the command messages that ask the plug-in module to do something, such as setting audio
 * volume and mute, picking audio and video devices, starting up, registering, and placing,
 * answering or ending calls. Every class is a data contract with the same wire name
 * "ModuleCommand". Each constructor sets Module to MODULE_PLUGIN and Command to a constant named
 * after the class, so the Command value is what tells one message from another once it is
 * serialized. Set commands take their payload from SetAudioVol, SetAudioMute or SetAVInterface.
 * Commands that carry their own data number their data members starting at Order 4.
 */
using System;
using System.Runtime.Serialization;

namespace PlugIn
{
    /// <summary>
    /// Volume payload comes from SetAudioVol; only the Command constant set below tells this apart
    /// from the out and ring-out volume setters, since all three share the base and the contract
    /// name.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class SetInCardVol : SetAudioVol
    {
        public SetInCardVol()
        {
            Module = Constants.MODULE_PLUGIN;
            Command = Constants.COMMAND_SET_IN_CARD_VOL;
        }
    }

    /// <summary>
    /// Query with no payload of its own, so the serialized message holds only the inherited
    /// members, with Module and Command filled in below.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class GetInCardMute : ModuleCommand
    {
        public GetInCardMute()
        {
            Module = Constants.MODULE_PLUGIN;
            Command = Constants.COMMAND_GET_IN_CARD_MUTE;
        }
    }

    /// <summary>
    /// Mute payload comes from SetAudioMute; the in, out and ring-out mute setters differ only in
    /// their Command constant.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class SetInCardMute : SetAudioMute
    {
        public SetInCardMute()
        {
            Module = Constants.MODULE_PLUGIN;
            Command = Constants.COMMAND_SET_IN_CARD_MUTE;
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class GetOutCardVol : ModuleCommand
    {
        public GetOutCardVol()
        {
            Module = Constants.MODULE_PLUGIN;
            Command = Constants.COMMAND_GET_OUT_CARD_VOL;
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class SetOutCardVol : SetAudioVol
    {
        public SetOutCardVol()
        {
            Module = Constants.MODULE_PLUGIN;
            Command = Constants.COMMAND_SET_OUT_CARD_VOL;
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class GetOutCardMute : ModuleCommand
    {
        public GetOutCardMute()
        {
            Module = Constants.MODULE_PLUGIN;
            Command = Constants.COMMAND_GET_OUT_CARD_MUTE;
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class SetOutCardMute : SetAudioMute
    {
        public SetOutCardMute()
        {
            Module = Constants.MODULE_PLUGIN;
            Command = Constants.COMMAND_SET_OUT_CARD_MUTE;
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class GetRingOutCardVol : ModuleCommand
    {
        public GetRingOutCardVol()
        {
            Module = Constants.MODULE_PLUGIN;
            Command = Constants.COMMAND_GET_RINGOUT_CARD_VOL;
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class SetRingOutCardVol : SetAudioVol
    {
        public SetRingOutCardVol()
        {
            Module = Constants.MODULE_PLUGIN;
            Command = Constants.COMMAND_SET_RINGOUT_CARD_VOL;
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class GetRingOutCardMute : ModuleCommand
    {
        public GetRingOutCardMute()
        {
            Module = Constants.MODULE_PLUGIN;
            Command = Constants.COMMAND_GET_RINGOUT_CARD_MUTE;
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class SetRingOutCardMute : SetAudioMute
    {
        public SetRingOutCardMute()
        {
            Module = Constants.MODULE_PLUGIN;
            Command = Constants.COMMAND_SET_RINGOUT_CARD_MUTE;
        }
    }

    /// <summary>
    /// The input, output, ring-output and webcam selectors all reuse the SetAVInterface payload, so
    /// the receiver must read Command to know which device the chosen interface applies to.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class SetInputAudioCard : SetAVInterface
    {
        public SetInputAudioCard()
        {
            Module = Constants.MODULE_PLUGIN;
            Command = Constants.COMMAND_SET_INPUT_CARD;
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class SetOutputAudioCard : SetAVInterface
    {
        public SetOutputAudioCard()
        {
            Module = Constants.MODULE_PLUGIN;
            Command = Constants.COMMAND_SET_OUT_CARD;
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class SetOutputRingAudioCard : SetAVInterface
    {
        public SetOutputRingAudioCard()
        {
            Module = Constants.MODULE_PLUGIN;
            Command = Constants.COMMAND_SET_RING_OUT_CARD;
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class SetWebcam : SetAVInterface
    {
        public SetWebcam()
        {
            Module = Constants.MODULE_PLUGIN;
            Command = Constants.COMMAND_SET_WEBCAM;
        }
    }

    /// <summary>
    /// The four Get device queries pair with the Set selectors above and carry no payload.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class GetInputAudioCard : ModuleCommand
    {
        public GetInputAudioCard()
        {
            Module = Constants.MODULE_PLUGIN;
            Command = Constants.COMMAND_GET_INPUT_CARD;
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class GetOutputAudioCard : ModuleCommand
    {
        public GetOutputAudioCard()
        {
            Module = Constants.MODULE_PLUGIN;
            Command = Constants.COMMAND_GET_OUT_CARD;
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class GetOutputRingAudioCard : ModuleCommand
    {
        public GetOutputRingAudioCard()
        {
            Module = Constants.MODULE_PLUGIN;
            Command = Constants.COMMAND_GET_RING_OUT_CARD;
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class GetWebcam : ModuleCommand
    {
        public GetWebcam()
        {
            Module = Constants.MODULE_PLUGIN;
            Command = Constants.COMMAND_GET_WEBCAM;
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class Init : ModuleCommand
    {
        /// <summary>
        /// Orders 4 and 5 place port and proxy after the inherited members when the contract is
        /// serialized.
        /// </summary>
        [DataMember(Order = 4)]
        public int port; //SIP port
        [DataMember(Order = 5)]
        public string proxy; //Proxy

        public Init()
        {
            // Port starts at 5060, the usual SIP port, but only for objects built with this
            // constructor. Proxy is not set here, so it stays null unless the caller assigns it.
            port = 5060;
            Module = Constants.MODULE_PLUGIN;
            Command = Constants.COMMAND_INIT;
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class InitAccount : ModuleCommand
    {
        /// <summary>
        /// Account members take Orders 4 through 13 with no gaps, so a new member should take Order
        /// 14 to keep its place at the end.
        /// </summary>
        [DataMember(Order = 4)]
        public string UserName; //UserName
        [DataMember(Order = 5)]
        public string Password; // Password
        [DataMember(Order = 6)]
        public string Proxy; //Proxy
        [DataMember(Order = 7)]
        public int CcoCount;
        [DataMember(Order = 8)]
        public bool TLS;
        /// <summary>
        /// Per its comment, true means video is enabled; like every field here, it stays false
        /// unless the caller sets it.
        /// </summary>
        [DataMember(Order = 9)]
        public bool VideoOn; //视频开启
        [DataMember(Order = 10)]
        public bool G729; //G729开启
        [DataMember(Order = 11)]
        public string TurnServer;
        [DataMember(Order = 12)]
        public string    userGuid;
        [DataMember(Order = 13)]
        public string objectGuid;


        /// <summary>
        /// Only Module and Command are set, so strings stay null, CcoCount stays 0 and TLS, VideoOn
        /// and G729 stay false until the caller fills them in.
        /// </summary>
        public InitAccount()
        {
            Module = Constants.MODULE_PLUGIN;
            Command = Constants.COMMAND_INIT_ACCOUNT;
        }
            
    }

    [DataContract(Name = "ModuleCommand")]
    public class Uninit : ModuleCommand
    {
        public Uninit()
        {
            Module = Constants.MODULE_PLUGIN;
            Command = Constants.COMMAND_UN_INIT;
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class UnInitRouter : ModuleCommand
    {
        /// <summary>
        /// Together with InitRouter below, this forms an uninit and init pair that differ only in
        /// Command.
        /// </summary>
        public UnInitRouter ()
        {
            Module = Constants.MODULE_PLUGIN;
            Command = Constants.COMMAND_UN_INIT_ROUTER;
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class InitRouter : ModuleCommand
    {
        public InitRouter()
        {
            Module = Constants.MODULE_PLUGIN;
            Command = Constants.COMMAND_INIT_ROUTER;
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class UnInitAccount : ModuleCommand
    {
        public UnInitAccount()
        {
            Module = Constants.MODULE_PLUGIN;
            Command = Constants.COMMAND_UN_INIT_ACCOUNT;
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class RestartNetwork : ModuleCommand
    {
        public RestartNetwork()
        {
            Module = Constants.MODULE_PLUGIN;
            Command = Constants.COMMAND_RESTART_NETWORK;
        }
    }
    
    /// <summary>
    /// Register and UnRegister carry no payload, so which account they act on is not part of the
    /// message.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class Register : ModuleCommand
    {
        public Register()
        {
            Module = Constants.MODULE_PLUGIN;
            Command = Constants.COMMAND_REGISTER;
        }
    }
    
    [DataContract(Name = "ModuleCommand")]
    public class UnRegister : ModuleCommand
    {
        public UnRegister()
        {
            Module = Constants.MODULE_PLUGIN;
            Command = Constants.COMMAND_UN_REGISTER;
        }
    }
    
    [DataContract(Name = "ModuleCommand")]
    public class MakeCall : ModuleCommand
    {
        /// <summary>
        /// Number is the dialed target; EnabledVideo and resa_id are sent as given and are never
        /// checked here.
        /// </summary>
        [DataMember(Order = 4)]
        public string Number;
        [DataMember(Order = 5)]
        public bool EnabledVideo;
        [DataMember(Order = 6)]
        public string resa_id;


        public MakeCall()
        {
            Module = Constants.MODULE_PLUGIN;
            Command = Constants.COMMAND_MAKE_CALL;
        }
    }
    
    [DataContract(Name = "ModuleCommand")]
    public class RingOutSetTone : ModuleCommand
    {
        /// <summary>
        /// The comment gives the range 0 to 10, but the field is a plain int and nothing in this
        /// class limits it.
        /// </summary>
        [DataMember(Order = 4)]
        public int Index; // '0'--'10'
        [DataMember(Order = 5)]
        public string FileName;

        public RingOutSetTone()
        {
            Module = Constants.MODULE_PLUGIN;
            Command = Constants.COMMAND_RINGOUT_SET_TONE;
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class MakeCall2 : ModuleCommand   
    {
        /// <summary>
        /// MakeCall2 puts EnableMerge at Order 5, so EnabledVideo and resa_id move to Orders 6 and
        /// 7. The member orders therefore differ from MakeCall's, even though the names match.
        /// </summary>
        [DataMember(Order = 4)]
        public string Number;
        /// <summary>
        /// The constructor does not set this, so it stays false unless the caller sets it.
        /// </summary>
        [DataMember(Order = 5)]
        public bool EnableMerge; // if True, then Make Call independently , else merge the call.
        [DataMember(Order = 6)]
        public bool EnabledVideo;
        [DataMember(Order = 7)]
        public string resa_id;


        public MakeCall2()
        {
            Module = Constants.MODULE_PLUGIN;
            Command = Constants.COMMAND_MAKE_CALL2;
        }
    }


    [DataContract(Name = "ModuleCommand")]
    public class MakeCallDirect : ModuleCommand   
    {
        [DataMember(Order = 4)]
        public string Number;
        /// <summary>
        /// Unlike MakeCall, the call target is split into Number and a separate Domain at Order 5,
        /// which moves EnabledVideo and resa_id to Orders 6 and 7.
        /// </summary>
        [DataMember(Order = 5)]
        public string Domain;
        [DataMember(Order = 6)]
        public bool EnabledVideo;
        [DataMember(Order = 7)]
        public string resa_id;

        public MakeCallDirect()
        {
            Module = Constants.MODULE_PLUGIN;
            Command = Constants.COMMAND_MAKE_CALL_DIRECT;
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class AnswerCall : ModuleCommand
    {
        /// <summary>
        /// Cid names the call to answer; AnswercallClientConf inherits this member, along with
        /// EnabledVideo and Cti.
        /// </summary>
        [DataMember(Order = 4)]
        public string Cid;
        [DataMember(Order = 5)]
        public bool EnabledVideo;
        [DataMember(Order = 6)]
        public bool Cti;
        // Cti set false - default , answer the call previous occupied. Cti set true, auto cti process.

        public AnswerCall()
        {
            Module = Constants.MODULE_PLUGIN;
            Command = Constants.COMMAND_ANSWER_CALL;
            // Cti starts false, which the comment above calls the default mode.
            Cti = false; 
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class AnswerCallQueued : ModuleCommand
    {
        /// <summary>
        /// No call id is carried, so which queued call is answered is up to the receiver, not this
        /// message.
        /// </summary>
        [DataMember(Order = 4)]
        public bool EnabledVideo;
        [DataMember(Order = 5)]
        public bool Cti;
        // Cti set false - default , answer the call previous occupied. Cti set true, auto cti process.

        public AnswerCallQueued()
        {
            Module = Constants.MODULE_PLUGIN;
            Command = Constants.COMMAND_ANSWER_CALL_QUEUED;
            Cti = false;
        }
    }


    /// <summary>
    /// Inherits AnswerCall's Cid, EnabledVideo and Cti, and with them the same member orders.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class AnswercallClientConf : AnswerCall    
    {
        public AnswercallClientConf()
        {
            Module = Constants.MODULE_PLUGIN;
            // AnswerCall's constructor runs first and sets COMMAND_ANSWER_CALL; this line then
            // overwrites it, so a new AnswercallClientConf carries
            // COMMAND_ANSWER_CALL_CLIENT_CONF.
            Command = Constants.COMMAND_ANSWER_CALL_CLIENT_CONF;
            // Sets Cti to false again, the same value the base constructor already gave it.
            Cti = false;
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class ConferenceAnswerCall : ModuleCommand
    {
        /// <summary>
        /// Two ids are needed here: ConfId picks the client conference and CallId picks the
        /// attendee's call inside it.
        /// </summary>
        [DataMember(Order = 4)]
        public string ConfId; // call id of Client Conference.
        [DataMember(Order = 5)]
        public string CallId; // call id of attendee
        [DataMember(Order = 6)]
        public bool EnabledVideo;

        public ConferenceAnswerCall()
        {
            Module = Constants.MODULE_PLUGIN;
            Command = Constants.COMMAND_CONF_ANSWER_CALL;
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class StopVideoOnCall : ModuleCommand
    {
        /// <summary>
        /// Cid names the call whose video is stopped; nothing here checks it for null or empty.
        /// </summary>
        [DataMember(Order = 4)]
        public string Cid;

        public StopVideoOnCall()
        {
            Module = Constants.MODULE_PLUGIN;
            Command = Constants.COMMAND_STOP_VIDEO_ON_CALL;
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class  ClearCall: ModuleCommand
    {
        /// <summary>
        /// Cid names the call to clear; Cti follows the same pattern as in AnswerCall.
        /// </summary>
        [DataMember(Order = 4)]
        public string Cid;
        [DataMember(Order = 5)]
        public bool Cti;

        public ClearCall()
        {
            Module = Constants.MODULE_PLUGIN;
            Command = Constants.COMMAND_CLEAR_CALL;
            // Cti starts false, so a ClearCall takes the non-Cti path unless the caller turns it
            // on.
            Cti = false;
        }
    }
}
