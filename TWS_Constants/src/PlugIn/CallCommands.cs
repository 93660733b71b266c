using System;
using System.Runtime.Serialization;

namespace PlugIn
{
    /// <summary>
    /// Adds video to the call Cid. isRequest true asks the other party first; false answers
    /// such a request.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class AddVideoOnCall : ModuleCommand
    {
        [DataMember(Order = 4)]
        public string Cid;

        [DataMember(Order = 5)]
        public bool isRequest;

        public AddVideoOnCall()
        {
            Module = Constants.MODULE_PLUGIN;
            Command = Constants.COMMAND_ADD_VIDEO_ON_CALL;
        }
    }

    /// <summary>
    /// Ends the conference the account takes part in.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class DropConference : ModuleCommand
    {
        public DropConference()
        {
            Module = Constants.MODULE_PLUGIN;
            Command = Constants.COMMAND_DROP_CONFERENCE;
        }
    }

    /// <summary>
    /// Sends the digits Dtmf on the call cid, in SIP INFO messages when SendWithInfo is true,
    /// in-band otherwise.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class SendDTMF : ModuleCommand
    {
        [DataMember(Order = 4)]
        public string cid;

        [DataMember(Order = 5)]
        public string Dtmf;

        [DataMember(Order = 6)]
        public bool SendWithInfo;

        public SendDTMF()
        {
            Module = Constants.MODULE_PLUGIN;
            Command = Constants.COMMAND_SEND_DTMF;
        }
    }
}
