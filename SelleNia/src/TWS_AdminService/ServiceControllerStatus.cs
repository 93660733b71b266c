using System.CodeDom.Compiler;
using System.Runtime.Serialization;

namespace TWS_AdminService
{
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "ServiceControllerStatus", Namespace = "http://schemas.datacontract.org/2004/07/System.ServiceProcess")]
    public enum ServiceControllerStatus : int
    {
        [EnumMember]
        ContinuePending = 5,
        [EnumMember]
        Paused = 7,
        [EnumMember]
        PausePending = 6,
        [EnumMember]
        Running = 4,
        [EnumMember]
        StartPending = 2,
        [EnumMember]
        Stopped = 1,
        [EnumMember]
        StopPending = 3,
    }
}
