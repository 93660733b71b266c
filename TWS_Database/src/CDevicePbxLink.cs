using System;
using System.Runtime.Serialization;

namespace TWS_Database.Artifacts
{
    /// <summary>
    /// What a client needs to reach the PBX of the user's main device: the device number and
    /// password, and the PBX link's address, port, domain and Guid.
    /// </summary>
    [DataContract]
    public class CDevicePbxLink
    {
        [DataMember]
        public string Number { get; set; }
        [DataMember]
        public string Password { get; set; }
        [DataMember]
        public string PbxIp { get; set; }
        [DataMember]
        public int PbxPort { get; set; }
        [DataMember]
        public string PbxDomainGuid { get; set; }
        [DataMember]
        public string PbxGuid { get; set; }
    }
}
