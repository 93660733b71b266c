/*
 * Defines serializable command and response types for one plug-in module: a facility-call command
 * with a target facility, and responses carrying message, result and cid text plus a volume or
 * mute reading. Each constructor presets the module number, so callers fill in only the payload
 * fields.
 */
using System;
using System.Runtime.Serialization;
using PlugIn;
using TWS_Logger;

namespace PlugIn
{
    /// <summary>
    /// The contract name makes this type serialize under the name ModuleCommand rather than
    /// FacilityMakeCall.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class FacilityMakeCall : ModuleCommand
    {
        [DataMember(Order = 4)] 
        public String Facility;

        public FacilityMakeCall()
        {
            Module = (int)PlugIn_Lib.WhichModul.MMC;
            Command = (int)PlugIn_Lib.WhichCommand.FacilityCall;
        }
    }

    public class ModuleCommandResp : ModuleCommand
    {
        [DataMember(Order = 4)]
        public String Message;
        [DataMember(Order = 5)]
        public String Result;

        [DataMember(Order = 6)]
        public String cid;

        public ModuleCommandResp()
        {
            // Only the module is preset here, so the caller must still set the command.
            base.Module = (int)PlugIn_Lib.WhichModul.MMC;
        }
    }

    public class GetAudioVolResp : ModuleCommandResp
    {
        [DataMember(Order = 6)]
        public int Vol;

        public GetAudioVolResp()
        {
            base.Module = (int)PlugIn_Lib.WhichModul.MMC;
        }
    }

    public class GetAudioMuteResp : ModuleCommandResp
    {
        [DataMember(Order = 6)]
        public Boolean Mute;

        public GetAudioMuteResp()
        {
            base.Module = (int)PlugIn_Lib.WhichModul.MMC;
        }
    }

}
