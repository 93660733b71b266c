// Stand-in for PopcV3, the classes the Unigone ASN.1 compiler generated for the Alcatel POPC
// protocol (not served); this file holds the module MODULEPOPC. Only the types and members that
// the callers (058: the VTI device, monitor and provider) use are here, with the types their use
// shows. Members are kept by the Unigone.Asn1RT stand-in base classes, whose generic encoders and
// decoders write and read them; CHOICE types derive from Asn1ChoiceType, SEQUENCE OF types from
// Asn1ConstructedOfType<T>, INTEGER, ENUMERATED and OCTET STRING types from the runtime's types,
// other types from Asn1SequenceType. Named values are constants; their numbers are the
// stand-in's own.
namespace PopcV3.MODULEPOPC
{
    public partial class Action_BlindTransfer : global::Unigone.Asn1RT.Type.Asn1SequenceType
    {
        public global::PopcV3.MODULEPOPC.DialNormal dialNormal()
        {
            return GetMember<global::PopcV3.MODULEPOPC.DialNormal>("dialNormal");
        }
        public global::PopcV3.MODULEPOPC.OctetString returnValue()
        {
            return GetMember<global::PopcV3.MODULEPOPC.OctetString>("returnValue");
        }
    }
    public partial class Action_FacTel : global::Unigone.Asn1RT.Type.Asn1ConstructedOfType<global::PopcV3.MODULEPOPC.ActionChoice>
    {
    }
    public partial class Action_MakeCall : global::Unigone.Asn1RT.Type.Asn1SequenceType
    {
        public global::PopcV3.MODULEPOPC.OctetString returnValue()
        {
            return GetMember<global::PopcV3.MODULEPOPC.OctetString>("returnValue");
        }
    }
    public partial class Action_SpecialKeys : global::Unigone.Asn1RT.Type.Asn1ConstructedOfType<global::PopcV3.MODULEPOPC.ActionChoice>
    {
    }
    public partial class ActionCallList : global::Unigone.Asn1RT.Type.Asn1SequenceType
    {
        public global::PopcV3.MODULEPOPC.ActionChoiceSeqOf32 action_FacTel()
        {
            return GetMember<global::PopcV3.MODULEPOPC.ActionChoiceSeqOf32>("action_FacTel");
        }
        public global::PopcV3.MODULEPOPC.OctetString action_SendDTMF()
        {
            return GetMember<global::PopcV3.MODULEPOPC.OctetString>("action_SendDTMF");
        }
        public global::PopcV3.MODULEPOPC.ActionChoiceSeqOf3 action_SpecialKeys()
        {
            return GetMember<global::PopcV3.MODULEPOPC.ActionChoiceSeqOf3>("action_SpecialKeys");
        }
        public bool HasAction_FacTel()
        {
            return IsSelected("action_FacTel");
        }
        public bool HasAction_SpecialKeys()
        {
            return IsSelected("action_SpecialKeys");
        }
        public void ResetType()
        {
            SetValue((global::Unigone.Asn1RT.Type.Asn1Type)null);
        }
    }
    public partial class ActionCCO : global::Unigone.Asn1RT.Type.Asn1ConstructedOfType<global::PopcV3.MODULEPOPC.ActionChoice>
    {
    }
    public partial class ActionChoice : global::Unigone.Asn1RT.Type.Asn1EnumeratedType
    {
    }
    public partial class ActionChoiceSeqOf3 : global::Unigone.Asn1RT.Type.Asn1ConstructedOfType<global::PopcV3.MODULEPOPC.ActionChoice>
    {
    }
    public partial class ActionChoiceSeqOf32 : global::Unigone.Asn1RT.Type.Asn1ConstructedOfType<global::PopcV3.MODULEPOPC.ActionChoice>
    {
        public partial class _element_ : global::PopcV3.MODULEPOPC.ActionChoice
        {
        }
        public new global::PopcV3.MODULEPOPC.ActionChoice NewElement()
        {
            return new _element_();
        }
    }
    public partial class ActionNumList : global::Unigone.Asn1RT.Type.Asn1SequenceType
    {
        public global::PopcV3.MODULEPOPC.Action_BlindTransfer action_BlindTransfer()
        {
            return GetMember<global::PopcV3.MODULEPOPC.Action_BlindTransfer>("action_BlindTransfer");
        }
        public global::PopcV3.MODULEPOPC.ActionNumList._action_Forward action_Forward()
        {
            return GetMember<global::PopcV3.MODULEPOPC.ActionNumList._action_Forward>("action_Forward");
        }
        public global::PopcV3.MODULEPOPC.Action_MakeCall action_MakeCall()
        {
            return GetMember<global::PopcV3.MODULEPOPC.Action_MakeCall>("action_MakeCall");
        }
        public global::PopcV3.MODULEPOPC.NumToolbox action_MakeConsultCall()
        {
            return GetMember<global::PopcV3.MODULEPOPC.NumToolbox>("action_MakeConsultCall");
        }
        public global::PopcV3.MODULEPOPC.NumToolbox action_Pickup()
        {
            return GetMember<global::PopcV3.MODULEPOPC.NumToolbox>("action_Pickup");
        }
        public global::PopcV3.MODULEPOPC.NumToolbox action_Redirect()
        {
            return GetMember<global::PopcV3.MODULEPOPC.NumToolbox>("action_Redirect");
        }
        public bool HasAction_BlindTransfer()
        {
            return IsSelected("action_BlindTransfer");
        }
        public bool HasAction_Forward()
        {
            return IsSelected("action_Forward");
        }
        public bool HasAction_MakeConsultCall()
        {
            return IsSelected("action_MakeConsultCall");
        }
        public bool HasAction_Redirect()
        {
            return IsSelected("action_Redirect");
        }
        public void ResetType()
        {
            SetValue((global::Unigone.Asn1RT.Type.Asn1Type)null);
        }
        public partial class _action_Forward : global::Unigone.Asn1RT.Type.Asn1SequenceType
        {
            public global::PopcV3.MODULEPOPC.ForwardMode forwardMode()
            {
                return GetMember<global::PopcV3.MODULEPOPC.ForwardMode>("forwardMode");
            }
            public global::PopcV3.MODULEPOPC.DirectoryNumber forwardNumber()
            {
                return GetMember<global::PopcV3.MODULEPOPC.DirectoryNumber>("forwardNumber");
            }
            public global::PopcV3.MODULEPOPC.ForwardInfo._forwardParams forwardParams()
            {
                return GetMember<global::PopcV3.MODULEPOPC.ForwardInfo._forwardParams>("forwardParams");
            }
        }
    }
    public partial class Call : global::Unigone.Asn1RT.Type.Asn1SequenceType
    {
        public global::PopcV3.MODULEPOPC.ActionCallList actionCallList()
        {
            return GetMember<global::PopcV3.MODULEPOPC.ActionCallList>("ActionCallList");
        }
        public global::PopcV3.MODULEPOPC.ActionCallList ActionCallList
        {
            get { return IsSelected("ActionCallList") ? GetMember<global::PopcV3.MODULEPOPC.ActionCallList>("ActionCallList") : null; }
            set { SetMember("ActionCallList", value); }
        }
        public bool HasRemoteUser2()
        {
            return IsSelected("RemoteUser2");
        }
        public global::PopcV3.MODULEPOPC.RemoteUser remoteUser()
        {
            return GetMember<global::PopcV3.MODULEPOPC.RemoteUser>("RemoteUser");
        }
        public global::PopcV3.MODULEPOPC.RemoteUser RemoteUser
        {
            get { return IsSelected("RemoteUser") ? GetMember<global::PopcV3.MODULEPOPC.RemoteUser>("RemoteUser") : null; }
            set { SetMember("RemoteUser", value); }
        }
        public global::PopcV3.MODULEPOPC.RemoteUser remoteUser2()
        {
            return GetMember<global::PopcV3.MODULEPOPC.RemoteUser>("RemoteUser2");
        }
        public global::PopcV3.MODULEPOPC.RemoteUser RemoteUser2
        {
            get { return IsSelected("RemoteUser2") ? GetMember<global::PopcV3.MODULEPOPC.RemoteUser>("RemoteUser2") : null; }
            set { SetMember("RemoteUser2", value); }
        }
        public global::Unigone.Asn1RT.Type.Asn1EnumeratedType status()
        {
            return GetMember<global::Unigone.Asn1RT.Type.Asn1EnumeratedType>("Status");
        }
        public int Status
        {
            get { return GetMember<global::Unigone.Asn1RT.Type.Asn1EnumeratedType>("Status").IntValue; }
            set { GetMember<global::Unigone.Asn1RT.Type.Asn1EnumeratedType>("Status").SetValue(value); }
        }
    }
    public partial class CcStatus : global::Unigone.Asn1RT.Type.Asn1SequenceType
    {
        public const int active = 0;
        public const int dialling = 1;
        public const int incoming = 2;
        public const int interdigitTmo = 3;
        public const int outgoing = 4;
        public const int PRIconnected = 5;
        public const int setmute = 6;
        public const int stopped = 7;
    }
    public partial class CodageType : global::Unigone.Asn1RT.Type.Asn1EnumeratedType
    {
    }
    public partial class Com : global::Unigone.Asn1RT.Type.Asn1ChoiceType
    {
        public global::PopcV3.MODULEPOPC.Call comCall()
        {
            return GetMember<global::PopcV3.MODULEPOPC.Call>("ComCall");
        }
        public global::PopcV3.MODULEPOPC.Call ComCall
        {
            get { return IsSelected("ComCall") ? GetMember<global::PopcV3.MODULEPOPC.Call>("ComCall") : null; }
            set { SetMember("ComCall", value); }
        }
        public global::PopcV3.MODULEPOPC.Num comNum()
        {
            return GetMember<global::PopcV3.MODULEPOPC.Num>("ComNum");
        }
        public global::PopcV3.MODULEPOPC.Num ComNum
        {
            get { return IsSelected("ComNum") ? GetMember<global::PopcV3.MODULEPOPC.Num>("ComNum") : null; }
            set { SetMember("ComNum", value); }
        }
        public bool IsComCall()
        {
            return IsSelected("ComCall");
        }
        public bool IsComNum()
        {
            return IsSelected("ComNum");
        }
    }
    public partial class ComCall : global::Unigone.Asn1RT.Type.Asn1SequenceType
    {
    }
    public partial class DialNormal : global::Unigone.Asn1RT.Type.Asn1IntegerType
    {
    }
    public partial class DirectoryNumber : global::Unigone.Asn1RT.Type.Asn1ChoiceType
    {
        public global::PopcV3.MODULEPOPC.ExternalNumber externalNumber()
        {
            return GetMember<global::PopcV3.MODULEPOPC.ExternalNumber>("externalNumber");
        }
        public global::PopcV3.MODULEPOPC.OctetString internalNumber()
        {
            return GetMember<global::PopcV3.MODULEPOPC.OctetString>("InternalNumber");
        }
        public byte[] InternalNumber
        {
            get { return IsSelected("InternalNumber") ? GetMember<global::PopcV3.MODULEPOPC.OctetString>("InternalNumber").ByteArrayValue : null; }
            set { GetMember<global::PopcV3.MODULEPOPC.OctetString>("InternalNumber").SetValue(value); }
        }
        public bool IsExternalNumber()
        {
            return IsSelected("externalNumber");
        }
        public bool IsInternalNumber()
        {
            return IsSelected("InternalNumber");
        }
    }
    public partial class DistantRTCPTsapId : global::Unigone.Asn1RT.Type.Asn1IntegerType
    {
    }
    public partial class DistantRTPTsapId : global::Unigone.Asn1RT.Type.Asn1IntegerType
    {
    }
    public partial class EncodingLaw : global::Unigone.Asn1RT.Type.Asn1EnumeratedType
    {
    }
    public partial class EncodingLawMode : global::Unigone.Asn1RT.Type.Asn1EnumeratedType
    {
    }
    public partial class EncodingLawType : global::Unigone.Asn1RT.Type.Asn1EnumeratedType
    {
    }
    public partial class EncodingParams : global::Unigone.Asn1RT.Type.Asn1ConstructedOfType<global::PopcV3.MODULEPOPC.EncodingParamsData>
    {
    }
    public partial class EncodingParamsData : global::Unigone.Asn1RT.Type.Asn1SequenceType
    {
        public global::Unigone.Asn1RT.Type.Asn1EnumeratedType encodingLaw()
        {
            return GetMember<global::Unigone.Asn1RT.Type.Asn1EnumeratedType>("encodingLaw");
        }
        public global::Unigone.Asn1RT.Type.Asn1EnumeratedType encodingLawMode()
        {
            return GetMember<global::Unigone.Asn1RT.Type.Asn1EnumeratedType>("encodingLawMode");
        }
        public global::Unigone.Asn1RT.Type.Asn1EnumeratedType encodingLawType()
        {
            return GetMember<global::Unigone.Asn1RT.Type.Asn1EnumeratedType>("encodingLawType");
        }
        public global::PopcV3.MODULEPOPC.EncodingSubLawDataSeqOf4 encodingSubLaw()
        {
            return GetMember<global::PopcV3.MODULEPOPC.EncodingSubLawDataSeqOf4>("encodingSubLaw");
        }
        public global::Unigone.Asn1RT.Type.Asn1BitStringType flags()
        {
            return GetMember<global::Unigone.Asn1RT.Type.Asn1BitStringType>("flags");
        }
        public global::PopcV3.MODULEPOPC.FrameRateDataSeqOf4 frameRate()
        {
            return GetMember<global::PopcV3.MODULEPOPC.FrameRateDataSeqOf4>("frameRate");
        }
    }
    public partial class EncodingParamsDataSeqOf4 : global::Unigone.Asn1RT.Type.Asn1ConstructedOfType<global::PopcV3.MODULEPOPC.EncodingParamsData>
    {
    }
    public partial class EncodingSubLaw : global::Unigone.Asn1RT.Type.Asn1ConstructedOfType<global::PopcV3.MODULEPOPC.EncodingSubLawData>
    {
    }
    public partial class EncodingSubLawData : global::Unigone.Asn1RT.Type.Asn1EnumeratedType
    {
    }
    public partial class EncodingSubLawDataSeqOf4 : global::Unigone.Asn1RT.Type.Asn1ConstructedOfType<global::PopcV3.MODULEPOPC.EncodingSubLawData>
    {
    }
    public partial class ExternalNumber : global::Unigone.Asn1RT.Type.Asn1SequenceType
    {
        public global::PopcV3.MODULEPOPC.OctetString digits()
        {
            return GetMember<global::PopcV3.MODULEPOPC.OctetString>("digits");
        }
    }
    public partial class Facility : global::Unigone.Asn1RT.Type.Asn1SequenceType
    {
        public object ForwardInfo
        {
            get { return IsSelected("ForwardInfo") ? GetMember<object>("ForwardInfo") : null; }
            set { SetMember("ForwardInfo", value); }
        }
        public global::PopcV3.MODULEPOPC.GroupInfo groupInfo()
        {
            return GetMember<global::PopcV3.MODULEPOPC.GroupInfo>("GroupInfo");
        }
        public global::PopcV3.MODULEPOPC.GroupInfo GroupInfo
        {
            get { return IsSelected("GroupInfo") ? GetMember<global::PopcV3.MODULEPOPC.GroupInfo>("GroupInfo") : null; }
            set { SetMember("GroupInfo", value); }
        }
        public global::PopcV3.MODULEPOPC.MWIInfo mWIInfo()
        {
            return GetMember<global::PopcV3.MODULEPOPC.MWIInfo>("MWIInfo");
        }
        public global::PopcV3.MODULEPOPC.MWIInfo MWIInfo
        {
            get { return IsSelected("MWIInfo") ? GetMember<global::PopcV3.MODULEPOPC.MWIInfo>("MWIInfo") : null; }
            set { SetMember("MWIInfo", value); }
        }
    }
    public partial class Flags : global::Unigone.Asn1RT.Type.Asn1BitStringType
    {
    }
    public partial class ForwardMode : global::Unigone.Asn1RT.Type.Asn1IntegerType
    {
    }
    public partial class FrameRate : global::Unigone.Asn1RT.Type.Asn1ConstructedOfType<global::PopcV3.MODULEPOPC.FrameRateData>
    {
    }
    public partial class FrameRateData : global::Unigone.Asn1RT.Type.Asn1IntegerType
    {
    }
    public partial class FrameRateDataSeqOf4 : global::Unigone.Asn1RT.Type.Asn1ConstructedOfType<global::PopcV3.MODULEPOPC.FrameRateData>
    {
    }
    public partial class FramesNumber : global::Unigone.Asn1RT.Type.Asn1IntegerType
    {
    }
    public partial class GroupInfo : global::Unigone.Asn1RT.Type.Asn1SequenceType
    {
        public global::PopcV3.MODULEPOPC.GroupStatus groupStatus()
        {
            return GetMember<global::PopcV3.MODULEPOPC.GroupStatus>("groupStatus");
        }
    }
    public partial class GroupStatus : global::Unigone.Asn1RT.Type.Asn1IntegerType
    {
    }
    public partial class Identity : global::Unigone.Asn1RT.Type.Asn1SequenceType
    {
        public global::PopcV3.MODULEPOPC.DirectoryNumber directoryNumber()
        {
            return GetMember<global::PopcV3.MODULEPOPC.DirectoryNumber>("directoryNumber");
        }
        public byte[] GNameAscii
        {
            get { return IsSelected("GNameAscii") ? GetMember<byte[]>("GNameAscii") : null; }
            set { SetMember("GNameAscii", value); }
        }
        public bool HasGNameAscii()
        {
            return IsSelected("GNameAscii");
        }
        public bool HasSNameAscii()
        {
            return IsSelected("SNameAscii");
        }
        public bool HasUnlisted()
        {
            return IsSelected("Unlisted");
        }
        public byte[] SNameAscii
        {
            get { return IsSelected("SNameAscii") ? GetMember<byte[]>("SNameAscii") : null; }
            set { SetMember("SNameAscii", value); }
        }
        public int Unlisted
        {
            get { return GetMember<int>("Unlisted"); }
            set { SetMember("Unlisted", value); }
        }
    }
    public partial class MediaIP : global::Unigone.Asn1RT.Type.Asn1SequenceType
    {
        public global::PopcV3.MODULEPOPC.MediaIPData emissionMedia()
        {
            return GetMember<global::PopcV3.MODULEPOPC.MediaIPData>("EmissionMedia");
        }
        public global::PopcV3.MODULEPOPC.MediaIPData EmissionMedia
        {
            get { return IsSelected("EmissionMedia") ? GetMember<global::PopcV3.MODULEPOPC.MediaIPData>("EmissionMedia") : null; }
            set { SetMember("EmissionMedia", value); }
        }
    }
    public partial class MediaIPData : global::Unigone.Asn1RT.Type.Asn1SequenceType
    {
        public global::PopcV3.MODULEPOPC.CodageType codageType()
        {
            return GetMember<global::PopcV3.MODULEPOPC.CodageType>("codageType");
        }
        public global::PopcV3.MODULEPOPC.OctetString distantNetwork()
        {
            return GetMember<global::PopcV3.MODULEPOPC.OctetString>("distantNetwork");
        }
        public global::Unigone.Asn1RT.Type.Asn1IntegerType distantRTCPTsapId()
        {
            return GetMember<global::Unigone.Asn1RT.Type.Asn1IntegerType>("distantRTCPTsapId");
        }
        public global::Unigone.Asn1RT.Type.Asn1IntegerType distantRTPTsapId()
        {
            return GetMember<global::Unigone.Asn1RT.Type.Asn1IntegerType>("distantRTPTsapId");
        }
        public global::PopcV3.MODULEPOPC.FramesNumber framesNumber()
        {
            return GetMember<global::PopcV3.MODULEPOPC.FramesNumber>("framesNumber");
        }
    }
    public partial class MediaIPDataSeqOf4 : global::Unigone.Asn1RT.Type.Asn1ConstructedOfType<global::PopcV3.MODULEPOPC.MediaIPData>
    {
    }
    public partial class MediaLinkType : global::Unigone.Asn1RT.Type.Asn1ChoiceType
    {
        public bool IsMediaIP()
        {
            return IsSelected("mediaIP");
        }
        public bool IsNewMediaIP()
        {
            return IsSelected("NewMediaIP");
        }
        public global::PopcV3.MODULEPOPC.MediaIP mediaIP()
        {
            return GetMember<global::PopcV3.MODULEPOPC.MediaIP>("mediaIP");
        }
        public global::PopcV3.MODULEPOPC.NewMediaIP newMediaIP()
        {
            return GetMember<global::PopcV3.MODULEPOPC.NewMediaIP>("NewMediaIP");
        }
        public global::PopcV3.MODULEPOPC.NewMediaIP NewMediaIP
        {
            get { return IsSelected("NewMediaIP") ? GetMember<global::PopcV3.MODULEPOPC.NewMediaIP>("NewMediaIP") : null; }
            set { SetMember("NewMediaIP", value); }
        }
    }
    public partial class MonitoredSet : global::Unigone.Asn1RT.Type.Asn1IntegerType
    {
    }
    public partial class MonitoringData : global::Unigone.Asn1RT.Type.Asn1SequenceType
    {
        public global::PopcV3.MODULEPOPC.MonitoredSet monitoredSet()
        {
            return GetMember<global::PopcV3.MODULEPOPC.MonitoredSet>("monitoredSet");
        }
    }
    public partial class MWIInfo : global::Unigone.Asn1RT.Type.Asn1SequenceType
    {
        public object ControllingUserNr
        {
            get { return IsSelected("ControllingUserNr") ? GetMember<object>("ControllingUserNr") : null; }
            set { SetMember("ControllingUserNr", value); }
        }
        public global::PopcV3.MODULEPOPC.NumberOfMessages numberOfMessages()
        {
            return GetMember<global::PopcV3.MODULEPOPC.NumberOfMessages>("numberOfMessages");
        }
    }
    public partial class NewMediaIP : global::Unigone.Asn1RT.Type.Asn1SequenceType
    {
        public global::PopcV3.MODULEPOPC.NewMediaIPData emissionMedia()
        {
            return GetMember<global::PopcV3.MODULEPOPC.NewMediaIPData>("EmissionMedia");
        }
        public global::PopcV3.MODULEPOPC.NewMediaIPData EmissionMedia
        {
            get { return IsSelected("EmissionMedia") ? GetMember<global::PopcV3.MODULEPOPC.NewMediaIPData>("EmissionMedia") : null; }
            set { SetMember("EmissionMedia", value); }
        }
    }
    public partial class NewMediaIPData : global::Unigone.Asn1RT.Type.Asn1SequenceType
    {
        public global::PopcV3.MODULEPOPC.OctetString distantNetwork()
        {
            return GetMember<global::PopcV3.MODULEPOPC.OctetString>("distantNetwork");
        }
        public global::Unigone.Asn1RT.Type.Asn1IntegerType distantRTCPTsapId()
        {
            return GetMember<global::Unigone.Asn1RT.Type.Asn1IntegerType>("distantRTCPTsapId");
        }
        public global::Unigone.Asn1RT.Type.Asn1IntegerType distantRTPTsapId()
        {
            return GetMember<global::Unigone.Asn1RT.Type.Asn1IntegerType>("distantRTPTsapId");
        }
        public global::PopcV3.MODULEPOPC.EncodingParamsDataSeqOf4 encodingParams()
        {
            return GetMember<global::PopcV3.MODULEPOPC.EncodingParamsDataSeqOf4>("encodingParams");
        }
    }
    public partial class NewMediaIPDataSeqOf4 : global::Unigone.Asn1RT.Type.Asn1ConstructedOfType<global::PopcV3.MODULEPOPC.NewMediaIPData>
    {
    }
    public partial class Num : global::Unigone.Asn1RT.Type.Asn1SequenceType
    {
        public global::PopcV3.MODULEPOPC.ActionNumList actionNumList()
        {
            return GetMember<global::PopcV3.MODULEPOPC.ActionNumList>("ActionNumList");
        }
        public global::PopcV3.MODULEPOPC.ActionNumList ActionNumList
        {
            get { return IsSelected("ActionNumList") ? GetMember<global::PopcV3.MODULEPOPC.ActionNumList>("ActionNumList") : null; }
            set { SetMember("ActionNumList", value); }
        }
    }
    public partial class NumberOfMessages : global::Unigone.Asn1RT.Type.Asn1IntegerType
    {
    }
    public partial class NumToolbox : global::Unigone.Asn1RT.Type.Asn1SequenceType
    {
        public global::Unigone.Asn1RT.Type.Asn1IntegerType dialNormal()
        {
            return GetMember<global::Unigone.Asn1RT.Type.Asn1IntegerType>("dialNormal");
        }
        public global::PopcV3.MODULEPOPC.OctetString returnValue()
        {
            return GetMember<global::PopcV3.MODULEPOPC.OctetString>("returnValue");
        }
    }
    public partial class OctetString : global::Unigone.Asn1RT.Type.Asn1OctetStringType
    {
    }
    public partial class OperationType : global::Unigone.Asn1RT.Type.Asn1ChoiceType
    {
        public bool IsVOCommand()
        {
            return IsSelected("vOCommand");
        }
        public bool IsVODTMFtoPlay()
        {
            return IsSelected("VODTMFtoPlay");
        }
        public bool IsVOEventDTMF()
        {
            return IsSelected("VOEventDTMF");
        }
        public global::Unigone.Asn1RT.Type.Asn1EnumeratedType vOCommand()
        {
            return GetMember<global::Unigone.Asn1RT.Type.Asn1EnumeratedType>("vOCommand");
        }
        public byte[] VODTMFtoPlay
        {
            get { return IsSelected("VODTMFtoPlay") ? GetMember<byte[]>("VODTMFtoPlay") : null; }
            set { SetMember("VODTMFtoPlay", value); }
        }
        public byte[] VOEventDTMF
        {
            get { return IsSelected("VOEventDTMF") ? GetMember<byte[]>("VOEventDTMF") : null; }
            set { SetMember("VOEventDTMF", value); }
        }
    }
    public partial class PartyNumber : global::Unigone.Asn1RT.Type.Asn1ChoiceType
    {
        public global::PopcV3.MODULEPOPC.ExternalNumber externalNumber()
        {
            return GetMember<global::PopcV3.MODULEPOPC.ExternalNumber>("externalNumber");
        }
        public global::PopcV3.MODULEPOPC.OctetString internalNumber()
        {
            return GetMember<global::PopcV3.MODULEPOPC.OctetString>("internalNumber");
        }
        public bool IsExternalNumber()
        {
            return IsSelected("externalNumber");
        }
        public bool IsInternalNumber()
        {
            return IsSelected("internalNumber");
        }
    }
    public partial class PreTelComArgument : global::Unigone.Asn1RT.Type.Asn1SequenceType
    {
        public global::PopcV3.MODULEPOPC.ActionCCO actionCCO()
        {
            return GetMember<global::PopcV3.MODULEPOPC.ActionCCO>("actionCCO");
        }
        public global::PopcV3.MODULEPOPC.Com com1()
        {
            return GetMember<global::PopcV3.MODULEPOPC.Com>("com1");
        }
        public global::PopcV3.MODULEPOPC.DirectoryNumber directoryNumber()
        {
            return GetMember<global::PopcV3.MODULEPOPC.DirectoryNumber>("directoryNumber");
        }
        public global::Unigone.Asn1RT.Type.Asn1EnumeratedType telComType()
        {
            return GetMember<global::Unigone.Asn1RT.Type.Asn1EnumeratedType>("telComType");
        }
    }
    public partial class pretelComValue_object : global::Unigone.Asn1RT.Type.Asn1SequenceType
    {
        public static readonly global::PopcV3.Remote_Operations_Information_Objects.Code operationCode = new global::PopcV3.Remote_Operations_Information_Objects.Code(1);
    }
    public partial class RefCCO : global::Unigone.Asn1RT.Type.Asn1IntegerType
    {
    }
    public partial class RemoteUser : global::Unigone.Asn1RT.Type.Asn1SequenceType
    {
        public global::PopcV3.MODULEPOPC.Identity identity()
        {
            return GetMember<global::PopcV3.MODULEPOPC.Identity>("Identity");
        }
        public global::PopcV3.MODULEPOPC.Identity Identity
        {
            get { return IsSelected("Identity") ? GetMember<global::PopcV3.MODULEPOPC.Identity>("Identity") : null; }
            set { SetMember("Identity", value); }
        }
        public global::PopcV3.MODULEPOPC.RemoteUserStatus status()
        {
            return GetMember<global::PopcV3.MODULEPOPC.RemoteUserStatus>("status");
        }
        public int Type_
        {
            get { return GetMember<int>("Type_"); }
            set { SetMember("Type_", value); }
        }
    }
    public partial class RemoteUser2 : global::Unigone.Asn1RT.Type.Asn1SequenceType
    {
    }
    public partial class RemoteUserStatus : global::Unigone.Asn1RT.Type.Asn1EnumeratedType
    {
        public static implicit operator int(RemoteUserStatus value)
        {
            return value.IntValue;
        }
    }
    public partial class RtpPayload : global::Unigone.Asn1RT.Type.Asn1SequenceType
    {
        public int RtpPayloadHandling
        {
            get { return GetMember<int>("RtpPayloadHandling"); }
            set { SetMember("RtpPayloadHandling", value); }
        }
    }
    public partial class RtpPayloadTypes : global::Unigone.Asn1RT.Type.Asn1SequenceType
    {
        public int EmiRtpPayloadType
        {
            get { return GetMember<int>("EmiRtpPayloadType"); }
            set { SetMember("EmiRtpPayloadType", value); }
        }
    }
    public partial class ServerArgument : global::Unigone.Asn1RT.Type.Asn1SequenceType
    {
        public global::PopcV3.MODULEPOPC.DirectoryNumber directoryNumber()
        {
            return GetMember<global::PopcV3.MODULEPOPC.DirectoryNumber>("directoryNumber");
        }
        public global::PopcV3.MODULEPOPC.ServerFacilityList serverFacilityList()
        {
            return GetMember<global::PopcV3.MODULEPOPC.ServerFacilityList>("ServerFacilityList");
        }
        public global::PopcV3.MODULEPOPC.ServerFacilityList ServerFacilityList
        {
            get { return IsSelected("ServerFacilityList") ? GetMember<global::PopcV3.MODULEPOPC.ServerFacilityList>("ServerFacilityList") : null; }
            set { SetMember("ServerFacilityList", value); }
        }
    }
    public partial class ServerFacility : global::Unigone.Asn1RT.Type.Asn1SequenceType
    {
        public global::PopcV3.MODULEPOPC.Facility facility()
        {
            return GetMember<global::PopcV3.MODULEPOPC.Facility>("Facility");
        }
        public global::PopcV3.MODULEPOPC.Facility Facility
        {
            get { return IsSelected("Facility") ? GetMember<global::PopcV3.MODULEPOPC.Facility>("Facility") : null; }
            set { SetMember("Facility", value); }
        }
    }
    public partial class ServerFacilityList : global::Unigone.Asn1RT.Type.Asn1ConstructedOfType<global::PopcV3.MODULEPOPC.ServerFacility>
    {
    }
    public partial class ServiceCxArgument : global::Unigone.Asn1RT.Type.Asn1SequenceType
    {
        public global::PopcV3.MODULEPOPC.DirectoryNumber directoryNumber()
        {
            return GetMember<global::PopcV3.MODULEPOPC.DirectoryNumber>("DirectoryNumber");
        }
        public global::PopcV3.MODULEPOPC.DirectoryNumber DirectoryNumber
        {
            get { return IsSelected("DirectoryNumber") ? GetMember<global::PopcV3.MODULEPOPC.DirectoryNumber>("DirectoryNumber") : null; }
            set { SetMember("DirectoryNumber", value); }
        }
        public bool HasSupplementaryDatas()
        {
            return IsSelected("supplementaryDatas");
        }
        public global::PopcV3.MODULEPOPC.MediaIPDataSeqOf4 mediaIP()
        {
            return GetMember<global::PopcV3.MODULEPOPC.MediaIPDataSeqOf4>("mediaIP");
        }
        public global::PopcV3.MODULEPOPC.NewMediaIPDataSeqOf4 newMediaIP()
        {
            return GetMember<global::PopcV3.MODULEPOPC.NewMediaIPDataSeqOf4>("newMediaIP");
        }
        public global::PopcV3.MODULEPOPC.OctetString password()
        {
            return GetMember<global::PopcV3.MODULEPOPC.OctetString>("password");
        }
        public global::PopcV3.MODULEPOPC.SupplementaryDatas supplementaryDatas()
        {
            return GetMember<global::PopcV3.MODULEPOPC.SupplementaryDatas>("supplementaryDatas");
        }
        public global::PopcV3.MODULEPOPC.VariousParameters variousParameters()
        {
            return GetMember<global::PopcV3.MODULEPOPC.VariousParameters>("variousParameters");
        }
        public global::Unigone.Asn1RT.Type.Asn1IntegerType versionNumber()
        {
            return GetMember<global::Unigone.Asn1RT.Type.Asn1IntegerType>("versionNumber");
        }
    }
    public partial class serviceCxValue_object : global::Unigone.Asn1RT.Type.Asn1SequenceType
    {
        public static readonly global::PopcV3.Remote_Operations_Information_Objects.Code operationCode = new global::PopcV3.Remote_Operations_Information_Objects.Code(2);
    }
    public partial class ServiceLibArgument : global::Unigone.Asn1RT.Type.Asn1SequenceType
    {
        public global::PopcV3.MODULEPOPC.DirectoryNumber directoryNumber()
        {
            return GetMember<global::PopcV3.MODULEPOPC.DirectoryNumber>("directoryNumber");
        }
        public global::PopcV3.MODULEPOPC.DirectoryNumber mainDirectoryNumber()
        {
            return GetMember<global::PopcV3.MODULEPOPC.DirectoryNumber>("mainDirectoryNumber");
        }
        public global::PopcV3.MODULEPOPC.ServiceLibStatus serviceLibStatus()
        {
            return GetMember<global::PopcV3.MODULEPOPC.ServiceLibStatus>("serviceLibStatus");
        }
    }
    public partial class ServiceLibStatus : global::Unigone.Asn1RT.Type.Asn1EnumeratedType
    {
        public const int LoginError = 0;
        public const int MonitoringStop = 1;
        public const int UnknownDomainID = 2;
    }
    public partial class serviceLibValue_object : global::Unigone.Asn1RT.Type.Asn1SequenceType
    {
        public static readonly global::PopcV3.Remote_Operations_Information_Objects.Code operationCode = new global::PopcV3.Remote_Operations_Information_Objects.Code(3);
    }
    public partial class SupervisionParams : global::Unigone.Asn1RT.Type.Asn1SequenceType
    {
        public int Mode
        {
            get { return GetMember<int>("Mode"); }
            set { SetMember("Mode", value); }
        }
    }
    public partial class SupplementaryDatas : global::Unigone.Asn1RT.Type.Asn1SequenceType
    {
        public bool HasMonitoringData()
        {
            return IsSelected("monitoringData");
        }
        public global::PopcV3.MODULEPOPC.MonitoringData monitoringData()
        {
            return GetMember<global::PopcV3.MODULEPOPC.MonitoringData>("monitoringData");
        }
        public global::PopcV3.MODULEPOPC.PartyNumber vmNumber()
        {
            return GetMember<global::PopcV3.MODULEPOPC.PartyNumber>("VmNumber");
        }
        public global::PopcV3.MODULEPOPC.PartyNumber VmNumber
        {
            get { return IsSelected("VmNumber") ? GetMember<global::PopcV3.MODULEPOPC.PartyNumber>("VmNumber") : null; }
            set { SetMember("VmNumber", value); }
        }
    }
    public partial class TelComArgument : global::Unigone.Asn1RT.Type.Asn1SequenceType
    {
        public global::PopcV3.MODULEPOPC.Com com1()
        {
            return GetMember<global::PopcV3.MODULEPOPC.Com>("Com1");
        }
        public global::PopcV3.MODULEPOPC.Com Com1
        {
            get { return IsSelected("Com1") ? GetMember<global::PopcV3.MODULEPOPC.Com>("Com1") : null; }
            set { SetMember("Com1", value); }
        }
        public global::PopcV3.MODULEPOPC.Com com2()
        {
            return GetMember<global::PopcV3.MODULEPOPC.Com>("com2");
        }
        public global::PopcV3.MODULEPOPC.DirectoryNumber directoryNumber()
        {
            return GetMember<global::PopcV3.MODULEPOPC.DirectoryNumber>("directoryNumber");
        }
        public bool HasCom2()
        {
            return IsSelected("com2");
        }
        public global::PopcV3.MODULEPOPC.RefCCO refCCO()
        {
            return GetMember<global::PopcV3.MODULEPOPC.RefCCO>("refCCO");
        }
        public global::Unigone.Asn1RT.Type.Asn1EnumeratedType telComStatus()
        {
            return GetMember<global::Unigone.Asn1RT.Type.Asn1EnumeratedType>("telComStatus");
        }
        public global::Unigone.Asn1RT.Type.Asn1EnumeratedType telComType()
        {
            return GetMember<global::Unigone.Asn1RT.Type.Asn1EnumeratedType>("telComType");
        }
    }
    public partial class TelComType : global::Unigone.Asn1RT.Type.Asn1SequenceType
    {
        public const int conference = 0;
        public const int incoming = 1;
        public const int outgoing = 2;
    }
    public partial class telComValue_object : global::Unigone.Asn1RT.Type.Asn1SequenceType
    {
        public static readonly global::PopcV3.Remote_Operations_Information_Objects.Code operationCode = new global::PopcV3.Remote_Operations_Information_Objects.Code(4);
    }
    public partial class TypeOfTelCom : global::Unigone.Asn1RT.Type.Asn1SequenceType
    {
        // The device hands the offering types to its telcom handler, which reads the same value
        // as ETelComType (0 to 3), and the super-call types to its supervision handler (4, 5).
        public const int _OFFERINGConsole = 0;
        public const int _OFFERINGDTMF = 1;
        public const int _OFFERINGHandSet = 2;
        public const int _OFFERINGHandsfree = 3;
        public const int _ACTIVATESuperAppel = 4;
        public const int _DESACTIVATESuperAppel = 5;
    }
    public partial class VariousParameters : global::Unigone.Asn1RT.Type.Asn1SequenceType
    {
        public global::PopcV3.MODULEPOPC.RtpPayload RtpPayloadDTMF
        {
            get { return IsSelected("RtpPayloadDTMF") ? GetMember<global::PopcV3.MODULEPOPC.RtpPayload>("RtpPayloadDTMF") : null; }
            set { SetMember("RtpPayloadDTMF", value); }
        }
        public global::PopcV3.MODULEPOPC.SupervisionParams SupervisionParams
        {
            get { return IsSelected("SupervisionParams") ? GetMember<global::PopcV3.MODULEPOPC.SupervisionParams>("SupervisionParams") : null; }
            set { SetMember("SupervisionParams", value); }
        }
    }
    public partial class VersionNumber : global::Unigone.Asn1RT.Type.Asn1IntegerType
    {
    }
    public partial class VoiceOrdersArgument : global::Unigone.Asn1RT.Type.Asn1SequenceType
    {
        public global::PopcV3.MODULEPOPC.DirectoryNumber directoryNumber()
        {
            return GetMember<global::PopcV3.MODULEPOPC.DirectoryNumber>("directoryNumber");
        }
        public bool HasMediaLinkType()
        {
            return IsSelected("mediaLinkType");
        }
        public bool HasRtpPayloadTypes()
        {
            return IsSelected("RtpPayloadTypes");
        }
        public global::PopcV3.MODULEPOPC.MediaLinkType mediaLinkType()
        {
            return GetMember<global::PopcV3.MODULEPOPC.MediaLinkType>("mediaLinkType");
        }
        public global::PopcV3.MODULEPOPC.OperationType operationType()
        {
            return GetMember<global::PopcV3.MODULEPOPC.OperationType>("OperationType");
        }
        public global::PopcV3.MODULEPOPC.OperationType OperationType
        {
            get { return IsSelected("OperationType") ? GetMember<global::PopcV3.MODULEPOPC.OperationType>("OperationType") : null; }
            set { SetMember("OperationType", value); }
        }
        public global::PopcV3.MODULEPOPC.RtpPayloadTypes RtpPayloadTypes
        {
            get { return IsSelected("RtpPayloadTypes") ? GetMember<global::PopcV3.MODULEPOPC.RtpPayloadTypes>("RtpPayloadTypes") : null; }
            set { SetMember("RtpPayloadTypes", value); }
        }
    }
}
