using System;

using TWS_Constants;

namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// Link to one PBX (CGenericProvider and its subclasses).
    /// </summary>
    public interface IGenericProvider
    {
        string m_Id { get; set; }
        EPbxType m_pbxType { get; set; }
        EProtocol m_ProtocolType { get; set; }
        int m_PbxVersion { get; set; }
        EProcoleSubType m_ProtocolSubType { get; set; }
        int m_maxDevices { get; set; }
        int m_tosValue { get; set; }
        EProviderStatus m_Status { get; set; }
        void Start();
        void Restart();
        void Stop();
        void RemoveDevice(string device);
        long SendPDU(object m_pdu);
        long SendAdminPDU(object m_pdu);
    }
}
