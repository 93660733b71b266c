using System;

using TWS_Constants;

namespace Telvirex.TWS.GenericClass
{
    /// <summary>
    /// Carries one message from a switch. Each constructor fills only its own fields and leaves the
    /// rest null or zero, so readers must check which payload is set.
    /// </summary>
    public class ProviderEventArgs : EventArgs
    {
        public string Id;
        public byte[] Pdu;
        /// <summary>
        /// Number of valid bytes in Pdu. It is kept apart from the array length, so read only this
        /// many bytes.
        /// </summary>
        public int lgPdu;
        public EPbxType m_pbxType;
        public string Ip;
        public string LongId;

        public string Device;
        public Int64 SipInvokeId;
        public object objPDU;


        public ProviderEventArgs(string id, EPbxType pbxType, string ip, byte[] Buff, int Lg)
        {
            Id = id;
            m_pbxType = pbxType;
            Pdu = Buff;
            lgPdu = Lg;
            Ip = ip;

        }
        public ProviderEventArgs(string id, string longId,EPbxType pbxType, string ip, byte[] Buff, int Lg)
        {
            Id = id;
            m_pbxType = pbxType;
            Pdu = Buff;
            lgPdu = Lg;
            Ip = ip;
            LongId = longId;

        }
        public ProviderEventArgs(string id, EPbxType pbxType, string ip, string device, Int64 sipInvokeId, byte[] Buff, int Lg)
        {
            Id = id;
            m_pbxType = pbxType;
            Pdu = Buff;
            lgPdu = Lg;
            Ip = ip;
            Device = device;
            SipInvokeId = sipInvokeId;
        }
        /// <summary>
        /// Object-payload form: Pdu stays null, lgPdu stays 0, and the payload is held in objPDU.
        /// </summary>
        public ProviderEventArgs(string id, EPbxType pbxType, string ip, string device, Int64 httpId, object obj)
        {
            Id = id;
            m_pbxType = pbxType;
            Ip = ip;
            Device = device;
            // The HTTP id shares the SipInvokeId field, so m_pbxType tells which kind of id it
            // holds.
            SipInvokeId = httpId;
            objPDU = obj;
        }
    }
}
