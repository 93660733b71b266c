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
        int m_maxDevices { get; set; }
        int m_tosValue { get; set; }
        void Start();
        void Restart();
        void Stop();
    }
}
