/*
 * Holds one device's description as public fields: its id, name, capabilities string, PBX and
 * protocol types, device type, and CTI and connection flags, all marked for data-contract
 * serialization and also binary-serializable.
 */
using System;
using System.Runtime.Serialization;

using TWS_Constants;

namespace Telvirex.TWS.GenericClass
{
    [Serializable]
    [DataContract]
    public class CGenericDeviceSet
    {
        [DataMember]
        public string deviceId;
        [DataMember]
        public string deviceName;
        [DataMember]
        public string capabilities;
        [DataMember]
        public EPbxType pbxType;
        [DataMember]
        public EProtocol protocolType;
        [DataMember]
        public string deviceType;
        [DataMember]
        public Boolean isCTIEnabled;
        [DataMember]
        public Boolean isConnected;

        /*********************************************************/
        public CGenericDeviceSet()
        { }

        /*********************************************************/
        public CGenericDeviceSet(string _deviceId, string _deviceName, EPbxType _pbxType, EProtocol _protocolType,
                                    string _deviceType, Boolean _isCTIEnabled, string _capabilities)
        {
            // Every field but isConnected is set here, so isConnected stays false until a caller
            // assigns it directly; capabilities comes last in the parameter list, unlike the field
            // order.
            deviceId = _deviceId;
            deviceName = _deviceName;
            pbxType = _pbxType;
            protocolType = _protocolType;
            deviceType = _deviceType;
            isCTIEnabled = _isCTIEnabled;
            capabilities = _capabilities;
        }
    }
}
