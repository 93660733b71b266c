/*
 * Defines serializable command messages that start and stop app-sharing and video-sharing senders
 * and receivers, request key frames, set a bandwidth value, and start or stop router receivers and
 * forwarders. Each class derives from ModuleCommand. Its parameterless constructor sets Module to
 * ModuleName.Vl and Command to the matching CommandName, so a new instance already names its
 * target and the caller fills in only the extra fields. Every class is published under the
 * contract name ModuleCommand, so on the wire the Command value, not the CLR type, tells them
 * apart. Extra fields start at Order 4, and DataContractSerializer writes base-class members
 * before them.
 */
using System.Runtime.Serialization;

namespace PlugIn
{
    /// <summary>
    /// Members with equal Order are written alphabetically, so the wire order here is WindowName,
    /// LocalAddr, SendToAddr, LocalPort, SendToPort, ScreenWidth, ScreenHeight.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class StartAppSharingSender : ModuleCommand
    {
        [DataMember(Order = 4)]
        public string WindowName;

        [DataMember(Order = 5)]
        public string LocalAddr;

        [DataMember(Order = 6)]
        public int LocalPort;

        [DataMember(Order = 5)]
        public string SendToAddr;

        [DataMember(Order = 6)]
        public int SendToPort;

        /// <summary>
        /// Screen dimensions travel as strings rather than ints, so a value such as "1920" is
        /// passed as text and nothing here checks its range.
        /// </summary>
        [DataMember(Order = 7)]
        public string ScreenWidth;

        [DataMember(Order = 8)]
        public string ScreenHeight;

        public StartAppSharingSender()
        {
            this.Module = ModuleName.Vl;
            this.Command = CommandName.StartAppSharingSender;
        }
    }

    /// <summary>
    /// Carries no extra fields, so the message holds only the base ModuleCommand members that the
    /// constructor fills in.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class StopAppSharingSender : ModuleCommand
    {
        public StopAppSharingSender()
        {
            this.Module = ModuleName.Vl;
            this.Command = CommandName.StopAppSharingSender;
        }
    }

    /// <summary>
    /// Unlike the sender, every field has a distinct Order, so the wire order follows the
    /// declaration order from WindowName (4) to ScreenHeight (10).
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class StartAppSharingReceiver : ModuleCommand
    {
        [DataMember(Order = 4)]
        public string WindowName;

        [DataMember(Order = 5)]
        public string LocalAddr;

        [DataMember(Order = 6)]
        public int LocalPort;

        [DataMember(Order = 7)]
        public string SenderAddr;

        [DataMember(Order = 8)]
        public int SenderPort;

        [DataMember(Order = 9)]
        public string ScreenWidth;

        [DataMember(Order = 10)]
        public string ScreenHeight;

        public StartAppSharingReceiver()
        {
            this.Module = ModuleName.Vl;
            this.Command = CommandName.StartAppSharingReceiver;
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class StopAppSharingReceiver : ModuleCommand
    {
        public StopAppSharingReceiver()
        {
            this.Module = ModuleName.Vl;
            this.Command = CommandName.StopAppSharingReceiver;
        }
    }

    /// <summary>
    /// Uses the same fields and Order values as StartAppSharingSender, including the shared Order 5
    /// and 6 slots, so both serialize in the same sequence and differ only in Command.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class StartVideoSharingSender : ModuleCommand
    {
        [DataMember(Order = 4)]
        public string WindowName;

        [DataMember(Order = 5)]
        public string LocalAddr;

        [DataMember(Order = 6)]
        public int LocalPort;

        [DataMember(Order = 5)]
        public string SendToAddr;

        [DataMember(Order = 6)]
        public int SendToPort;

        [DataMember(Order = 7)]
        public string ScreenWidth;

        [DataMember(Order = 8)]
        public string ScreenHeight;

        public StartVideoSharingSender()
        {
            this.Module = ModuleName.Vl;
            this.Command = CommandName.StartVideoSharingSender;
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class StopVideoSharingSender : ModuleCommand
    {
        public StopVideoSharingSender()
        {
            this.Module = ModuleName.Vl;
            this.Command = CommandName.StopVideoSharingSender;
        }
    }

    /// <summary>
    /// Compared with the app-sharing receiver, this adds ClientId at Order 5, which moves every
    /// later field up by one and ends with ScreenHeight at Order 11.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class StartVideoSharingReceiver : ModuleCommand
    {
        [DataMember(Order = 4)]
        public string WindowName;

        [DataMember(Order = 5)]
        public string ClientId;

        [DataMember(Order = 6)]
        public string LocalAddr;

        [DataMember(Order = 7)]
        public int LocalPort;

        [DataMember(Order = 8)]
        public string SenderAddr;

        [DataMember(Order = 9)]
        public int SenderPort;

        [DataMember(Order = 10)]
        public string ScreenWidth;

        [DataMember(Order = 11)]
        public string ScreenHeight;

        public StartVideoSharingReceiver()
        {
            this.Module = ModuleName.Vl;
            this.Command = CommandName.StartVideoSharingReceiver;
        }
    }

    /// <summary>
    /// Unlike the other sender and receiver stop commands, this one carries a ClientId, the same
    /// field StartVideoSharingReceiver sends.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class StopVideoSharingReceiver : ModuleCommand
    {
        [DataMember(Order = 4)]
        public string ClientId;

        public StopVideoSharingReceiver()
        {
            this.Module = ModuleName.Vl;
            this.Command = CommandName.StopVideoSharingReceiver;
        }
    }

    /// <summary>
    /// Has no fields; only its Command value distinguishes it from VideoSenderRequestKeyFrame
    /// below.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class SharingSenderRequestKeyFrame : ModuleCommand
    {
        public SharingSenderRequestKeyFrame()
        {
            this.Module = ModuleName.Vl;
            this.Command = CommandName.SharingSenderRequestKeyFrame;
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class VideoSenderRequestKeyFrame : ModuleCommand
    {
        public VideoSenderRequestKeyFrame()
        {
            this.Module = ModuleName.Vl;
            this.Command = CommandName.VideoSenderRequestKeyFrame;
        }
    }

    /// <summary>
    /// BW is sent as a string at Order 4 and isSV as a bool at Order 5; an unset isSV serializes as
    /// false.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class VideoSenderSetBW : ModuleCommand
    {
        [DataMember(Order = 4)]
        public string BW;

        [DataMember(Order = 5)]
        public bool isSV;

        public VideoSenderSetBW()
        {
            this.Module = ModuleName.Vl;
            this.Command = CommandName.VideoSenderSetBW;
        }
    }

    /// <summary>
    /// SenderPort and LocalPort share Order 6, so they are written alphabetically, giving
    /// ConferenceId, SenderAddr, LocalPort, SenderPort. Unlike the non-router receiver, no
    /// LocalAddr is carried.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class StartAppSharingRouterReceiver : ModuleCommand
    {
        [DataMember(Order = 4)]
        public string ConferenceId;

        [DataMember(Order = 5)]
        public string SenderAddr;

        [DataMember(Order = 6)]
        public int SenderPort;

        [DataMember(Order = 6)]
        public int LocalPort;

        public StartAppSharingRouterReceiver()
        {
            this.Module = ModuleName.Vl;
            this.Command = CommandName.StartAppSharingRouterReceiver;
        }
    }

    /// <summary>
    /// ConferenceId is the only extra field, using the same name and Order 4 as in
    /// StartAppSharingRouterReceiver.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class StopAppSharingRouterReceiver : ModuleCommand
    {
        [DataMember(Order = 4)]
        public string ConferenceId;

        public StopAppSharingRouterReceiver()
        {
            this.Module = ModuleName.Vl;
            this.Command = CommandName.StopAppSharingRouterReceiver;
        }
    }

    /// <summary>
    /// Addressed by both ConferenceId and ClientId, with distinct Order values 4 through 9, so the
    /// fields serialize in declaration order.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class StartAppSharingRouterForwarder : ModuleCommand
    {
        [DataMember(Order = 4)]
        public string ConferenceId;

        [DataMember(Order = 5)]
        public string ClientId;

        [DataMember(Order = 6)]
        public string LocalAddr;

        [DataMember(Order = 7)]
        public int LocalPort;

        [DataMember(Order = 8)]
        public string ForwardToAddr;

        [DataMember(Order = 9)]
        public int ForwardToPort;

        public StartAppSharingRouterForwarder()
        {
            this.Module = ModuleName.Vl;
            this.Command = CommandName.StartAppSharingRouterForwarder;
        }
    }

    /// <summary>
    /// Carries the same ConferenceId and ClientId pair as StartAppSharingRouterForwarder, in the
    /// same Order slots 4 and 5, so a stop can reuse the values sent at start unchanged.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class StopAppSharingRouterForwarder : ModuleCommand
    {
        [DataMember(Order = 4)]
        public string ConferenceId;

        [DataMember(Order = 5)]
        public string ClientId;

        public StopAppSharingRouterForwarder()
        {
            this.Module = ModuleName.Vl;
            this.Command = CommandName.StopAppSharingRouterForwarder;
        }
    }
}
