// Part of the POPC PBX stand-in (see Program.cs): the POPC values the switch builds and reads.
// Numbers travel as one byte per digit (0-9, '#' 14, '*' 15), as the VTI device writes them.
using System.Text;
using PopcV3.MODULEPOPC;
using PopcV3.Remote_Operations_Generic_ROS_PDUs;

namespace PbxPopc
{
    public static class PopcPdus
    {
        // Operation codes: those of MODULEPOPC's *Value_object classes; voice orders have none
        // there and take the next one.
        public static readonly long OpPreTelCom = pretelComValue_object.operationCode.LongValue;
        public static readonly long OpServiceCx = serviceCxValue_object.operationCode.LongValue;
        public static readonly long OpServiceLib = serviceLibValue_object.operationCode.LongValue;
        public static readonly long OpTelCom = telComValue_object.operationCode.LongValue;
        public const long OpVoiceOrders = 5;

        // telComType: the progress of a call on the device's line, and its clearing.
        public const int TypeClear = 0;
        public const int TypeProgress = 3;
        // telComStatus.
        public const int StatusActive = 0;
        public const int StatusConnected = 1;
        public const int StatusOffering = 2;
        public const int StatusStopped = 7;
        // Status of the call (Call.Status): 0 established, 1 delivered (ringing here), 2 see the
        // remote user's status, 3 held by this device.
        public const int CallEstablished = 0;
        public const int CallDelivered = 1;
        public const int CallRemote = 2;
        public const int CallHeld = 3;
        // Status of the remote user: 1 answered, 2 retrieved, 4 ringing, 5 holding, 6 idle.
        public const int RemoteAnswered = 1;
        public const int RemoteRetrieved = 2;
        public const int RemoteRinging = 4;
        public const int RemoteHolding = 5;
        public const int RemoteIdle = 6;
        /// <summary>Special key that releases the call.</summary>
        public const int KeyRelease = 100;
        /// <summary>Special key that puts the call on hold or takes it back.</summary>
        public const int KeyHold = 110;

        public static byte[] ToDigits(string number)
        {
            byte[] digits = new byte[number.Length];
            for (int i = 0; i < number.Length; i++)
            {
                char c = number[i];
                digits[i] = c == '#' ? (byte)14 : c == '*' ? (byte)15 : (byte)(c - '0');
            }
            return digits;
        }

        public static string FromDigits(byte[] digits)
        {
            StringBuilder number = new StringBuilder();
            if (digits != null)
                foreach (byte b in digits)
                    number.Append(b == 14 ? "#" : b == 15 ? "*" : b.ToString());
            return number.ToString();
        }

        public static string Number(DirectoryNumber number)
        {
            if (number == null)
                return "";
            if (number.IsInternalNumber())
                return FromDigits(number.InternalNumber);
            if (number.IsExternalNumber())
                return FromDigits(number.externalNumber().digits().ByteArrayValue);
            return "";
        }

        public static ROS Invoke(long invokeId, long opcode, Unigone.Asn1RT.Type.Asn1Type argument)
        {
            ROS ros = new ROS();
            ros.Invoke.invokeId().SetValue(invokeId);
            ros.Invoke.opcode().SetValue(opcode);
            ros.Invoke.argument().SetValue(argument);
            return ros;
        }

        /// <summary>The answer to a service connection: the device is served.</summary>
        public static ServiceCxArgument ServiceCx(string device)
        {
            ServiceCxArgument serviceCx = new ServiceCxArgument();
            serviceCx.directoryNumber().InternalNumber = ToDigits(device);
            serviceCx.versionNumber().SetValue(0);
            return serviceCx;
        }

        /// <summary>The idle line's pre-telcom: a number may be dialled (make call).</summary>
        public static PreTelComArgument PreTelCom(string device)
        {
            PreTelComArgument preTelCom = new PreTelComArgument();
            preTelCom.directoryNumber().InternalNumber = ToDigits(device);
            preTelCom.telComType().SetValue(0);
            preTelCom.com1().comNum().actionNumList().action_MakeCall();
            return preTelCom;
        }

        /// <summary>A telcom of one call on the device's line: com1 is the call, with the remote
        /// party, the release key offered while the call lasts and the hold key once it is
        /// answered.</summary>
        public static TelComArgument TelCom(string device, long refCCO, int type, int status, int callStatus, string remote, int remoteStatus)
        {
            TelComArgument telCom = new TelComArgument();
            telCom.directoryNumber().InternalNumber = ToDigits(device);
            telCom.refCCO().SetValue(refCCO);
            telCom.telComType().SetValue(type);
            telCom.telComStatus().SetValue(status);
            Call call = telCom.com1().comCall();
            call.Status = callStatus;
            RemoteUser remoteUser = call.remoteUser();
            remoteUser.status().SetValue(remoteStatus);
            remoteUser.identity().directoryNumber().InternalNumber = ToDigits(remote);
            if (type != TypeClear)
            {
                ActionChoice release = new ActionChoice();
                release.SetValue(KeyRelease);
                call.actionCallList().action_SpecialKeys().Add(release);
            }
            if (status == StatusActive)
            {
                ActionChoice hold = new ActionChoice();
                hold.SetValue(KeyHold);
                call.actionCallList().action_SpecialKeys().Add(hold);
            }
            return telCom;
        }

        /// <summary>The media of an answered call: a voice command with the far end's RTP address
        /// (older media form).</summary>
        public static VoiceOrdersArgument VoiceOrder(string device, int rtpPort)
        {
            VoiceOrdersArgument voiceOrder = new VoiceOrdersArgument();
            voiceOrder.directoryNumber().InternalNumber = ToDigits(device);
            voiceOrder.operationType().vOCommand().SetValue(1);
            MediaIPData media = voiceOrder.mediaLinkType().mediaIP().emissionMedia();
            media.distantNetwork().SetValue(new byte[] { 127, 0, 0, 1 });
            media.distantRTPTsapId().SetValue(rtpPort);
            media.distantRTCPTsapId().SetValue(rtpPort + 1);
            media.codageType().SetValue(0);
            media.framesNumber().SetValue(2);
            return voiceOrder;
        }

        /// <summary>True when the telcom asks for the special key on its first call.</summary>
        public static bool HasKey(TelComArgument telCom, int key)
        {
            if (telCom.Com1 == null || !telCom.Com1.IsComCall())
                return false;
            ActionCallList actions = telCom.com1().comCall().ActionCallList;
            if (actions == null || !actions.HasAction_SpecialKeys())
                return false;
            ActionChoiceSeqOf3 keys = actions.action_SpecialKeys();
            for (int i = 0; i < keys.Count; i++)
                if (keys.Get(i).IntValue == key)
                    return true;
            return false;
        }
    }
}
