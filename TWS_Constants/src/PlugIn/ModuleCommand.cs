using System;
using System.Runtime.Serialization;

namespace PlugIn
{
    /// <summary>
    /// Base of every message exchanged with the client's SIP/media plug-in. The plug-in reads
    /// Module and Command to know what to do; AccountId names the SIP account the command is for.
    /// Derived commands put their own members from Order 4 on.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class ModuleCommand
    {
        [DataMember(Order = 1)]
        public String Module;

        [DataMember(Order = 2)]
        public String Command;

        [DataMember(Order = 3)]
        public String AccountId;

        public ModuleCommand()
        {
        }
    }

    /// <summary>
    /// Answer of the plug-in to a command: Result is "0" on success, a negative number as text
    /// otherwise; Message is a readable state.
    /// </summary>
    [DataContract(Name = "ModuleCommandResp")]
    public class ModuleCommandResp : ModuleCommand
    {
        [DataMember(Order = 4)]
        public String Message;

        [DataMember(Order = 5)]
        public String Result;

        [DataMember(Order = 6)]
        public String cid;

        public ModuleCommandResp()
            : base()
        {
            this.Module = Constants.MODULE_PLUGIN;
        }
    }
}
