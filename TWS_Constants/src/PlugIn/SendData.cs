/*
 * Defines further Vl-module messages for opening and closing a video call, querying audio and
 * video interfaces, stopping file playback and recording, and a PlayEofEventResp response shape.
 * As in the sharing commands, each constructor sets Module, and every class except
 * PlayEofEventResp also sets its matching Command. Extra fields start at Order 4.
 */
using System;
using System.Runtime.Serialization;

namespace PlugIn
{
    /// <summary>
    /// Top, Left, Width and Height are ints at Orders 6 to 9, after Cid and WindowsName, so the
    /// placement values follow a fixed sequence.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class OpenVideoCall : ModuleCommand
    {
        [DataMember(Order = 4)]
        public string Cid;

        [DataMember(Order = 5)]
        public string WindowsName;

        [DataMember(Order = 6)]
        public int Top;

        [DataMember(Order = 7)]
        public int Left;

        [DataMember(Order = 8)]
        public int Width;

        [DataMember(Order = 9)]
        public int Height;

        public OpenVideoCall()
        {
            this.Module = ModuleName.Vl;
            this.Command = CommandName.OpenVideoCall;
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class CloseVideoCall : ModuleCommand
    {
        [DataMember(Order = 4)]
        public string WindowsName;

        public CloseVideoCall()
        {
            this.Module = ModuleName.Vl;
            this.Command = CommandName.CloseVideoCall;
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class GetAudioAndVideoInterface : ModuleCommand
    {
        public GetAudioAndVideoInterface()
        {
            this.Module = ModuleName.Vl;
            this.Command = CommandName.GetAudioAndVideoInterface;
        }
    }

    /// <summary>
    /// Published under its own contract name rather than ModuleCommand. Its Order values run in
    /// reverse of declaration, so the wire order is Message, Result, DeviceNumber, FileName, cid.
    /// The constructor sets Module but not Command.
    /// </summary>
    [DataContract(Name = "PlayEofEventResp")]
    public class PlayEofEventResp : ModuleCommand
    {
        [DataMember(Order = 8)]
        public string cid;

        [DataMember(Order = 7)]
        public string FileName;

        [DataMember(Order = 6)]
        public string DeviceNumber;

        [DataMember(Order = 5)]
        public string Result;

        [DataMember(Order = 4)]
        public string Message;

        public PlayEofEventResp()
        {
            this.Module = ModuleName.Vl;
        }
    }

    public class InternalExceptionMessage
    {
        [DataMember]
        public String Message;
    }

    /// <summary>
    /// This command names its id field cid, while RecordStop uses Cid. The member name is part of
    /// the serialized contract, so the two spellings are not interchangeable on the wire.
    /// </summary>
    [DataContract(Name = "ModuleCommand")]
    public class PlayFileSendStop : ModuleCommand
    {
        [DataMember(Order = 4)]
        public string cid;

        public PlayFileSendStop()
        {
            this.Module = ModuleName.Vl;
            this.Command = CommandName.PlayFileSendStop;
        }
    }

    [DataContract(Name = "ModuleCommand")]
    public class RecordStop : ModuleCommand
    {
        [DataMember(Order = 4)]
        public string Cid;

        public RecordStop()
        {
            this.Module = ModuleName.Vl;
            this.Command = CommandName.RecordStop;
        }
    }
}
