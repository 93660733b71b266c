using System;
using System.Runtime.Serialization;

namespace PlugIn
{
    /// <summary>
    /// Base of the commands that set a volume (input, output or ring card).
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class SetAudioVol : ModuleCommand
    {
        [DataMember(Order = 4)]
        public int Vol;
    }

    /// <summary>
    /// Base of the commands that mute or unmute a card.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class SetAudioMute : ModuleCommand
    {
        [DataMember(Order = 4)]
        public Boolean Mute;
    }

    /// <summary>
    /// Base of the commands that choose a device (input, output or ring card, webcam); Id is
    /// the device id the plug-in gave in its interface list.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class SetAVInterface : ModuleCommand
    {
        [DataMember(Order = 4)]
        public int Id;
    }

    /// <summary>
    /// Plug-in answer to a volume query.
    /// </summary>
    public class GetAudioVolResp : ModuleCommandResp
    {
        [DataMember(Order = 7)]
        public int Vol;

        public GetAudioVolResp()
        {
            base.Module = Constants.MODULE_PLUGIN;
        }
    }

    /// <summary>
    /// Plug-in answer to a mute query.
    /// </summary>
    public class GetAudioMuteResp : ModuleCommandResp
    {
        [DataMember(Order = 7)]
        public Boolean Mute;

        public GetAudioMuteResp()
        {
            base.Module = Constants.MODULE_PLUGIN;
        }
    }
}
