/*
 * Implements IGenericMonitor for CMonitor explicitly. Every member passes its arguments unchanged
 * to the CGenericMonitor method or property of the same name and returns that result. Because each
 * call goes through base, the CGenericMonitor implementation runs even if CMonitor declares its
 * own override. These members can only be reached through an IGenericMonitor reference, not
 * through a CMonitor variable. NoInlining keeps each wrapper as its own stack frame. Two data
 * types follow: MonitorState pairs device and user identifiers with a server error state, and
 * QueuedRequest carries an encoded PDU with a timestamp.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using Telvirex.TWS.GenericClass;
using TWS_Constants;
using TWS_Database;
using TWS_Logger;
using Unigone.SipAPI.Sip.InternetData;
using Unigone.SipAPI.Sip.Message;

namespace Telvirex.TWS.Server.CTI
{
    public partial class CMonitor : CGenericMonitor, IMonitor , 
       IGenericMonitor
    {

        /// <summary>
        /// The token-based stop and reset pass the token string through untouched, so any check on
        /// it happens in the base implementation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        EError IGenericMonitor.WebStopCTIMonitorByToken(string szApp, string tokenGuid)
        {
            return base.WebStopCTIMonitorByToken(szApp, tokenGuid);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        EError IGenericMonitor.WebResetCTIMonitorByToken(string szApp, string tokenGuid)
        {
            return base.WebResetCTIMonitorByToken(szApp, tokenGuid);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        EError IGenericMonitor.WebStopCTIMonitor(string szApp, string szDevice)
        {
            return base.WebStopCTIMonitor(szApp, szDevice);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        EError IGenericMonitor.WebRegisterVirtualSip(string szApp, string szDevice)
        {
            return base.WebRegisterVirtualSip(szApp, szDevice);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        EError IGenericMonitor.WebUnRegisterVirtualSip(string szApp, string szDevice)
        {
            return base.WebUnRegisterVirtualSip(szApp, szDevice);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IGenericMonitor.StartWatchDogCallThread()
        {
            base.StartWatchDogCallThread();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IGenericMonitor.addConversationInCallLogQueue(CGenericConnection genericConnexion)
        {
            base.addConversationInCallLogQueue(genericConnexion);
        }

        /// <summary>
        /// Both references are forwarded by ref. If the base method reassigns the device or the
        /// connection, the caller's variables see the new objects.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IGenericMonitor.addConversationInSpeakerUpdateQueue(ref CGenericDevice genericDevice, ref CGenericConnection genericConnexion)
        {
            base.addConversationInSpeakerUpdateQueue(ref genericDevice, ref genericConnexion);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IGenericMonitor.addQueueConversationInSpeakerUpdateQueue(ref CGenericDevice genericDevice, ref CGenericConnection genericConnexion)
        {
            base.addQueueConversationInSpeakerUpdateQueue(ref genericDevice, ref genericConnexion);
        }

        /// <summary>
        /// The next-action members come in pairs. The Call variants take a call identifier plus a
        /// device, and the Active variants take only the device.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        EError IGenericMonitor.SetNextActionCall(string szCall, string szDevice, string szAction)
        {
            return base.SetNextActionCall(szCall, szDevice, szAction);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        EError IGenericMonitor.SetNextActionCallActive(string szDevice, string szAction)
        {
            return base.SetNextActionCallActive(szDevice, szAction);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        string IGenericMonitor.GetNextActionCall(string szCall, string szDevice)
        {
            return base.GetNextActionCall(szCall, szDevice);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        string IGenericMonitor.GetNextActionCallActive(string szDevice)
        {
            return base.GetNextActionCallActive(szDevice);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        EError IGenericMonitor.WebStartCTIMonitor(string szApp, string szDevice, string szIpClient, int iPort, int iAlertType)
        {
            return base.WebStartCTIMonitor(szApp, szDevice, szIpClient, iPort, iAlertType);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        EError IGenericMonitor.WebStopVTIMonitor(string szApp, string szDevice, string szIpClient, int iPort)
        {
            return base.WebStopVTIMonitor(szApp, szDevice, szIpClient, iPort);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        EError IGenericMonitor.StopMonitor(string genericDevice)
        {
            return base.StopMonitor(genericDevice);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        EError IGenericMonitor.WebResetDeviceMonitor(string szDevice)
        {
            return base.WebResetDeviceMonitor(szDevice);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IGenericMonitor.Shutdown()
        {
            base.Shutdown();
        }

        /// <summary>
        /// Both directions pass straight through. Reading through the interface returns
        /// base.MonitorType, and writing assigns base.MonitorType.
        /// </summary>
        EMonitorType IGenericMonitor.MonitorType
        {

            [MethodImpl(MethodImplOptions.NoInlining)]
            get => base.MonitorType;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => base.MonitorType = value;
        }

        /// <summary>
        /// The device-set methods pass the device with either an identifier or a name. The returned
        /// list or error comes entirely from the base.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        CGenericDeviceSet[] IGenericMonitor.getMyDeviceSetList(string szDevice)
        {
            return base.getMyDeviceSetList(szDevice);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        EError IGenericMonitor.setMyActiveDeviceSet(string device, string szId)
        {
            return base.setMyActiveDeviceSet(device, szId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        EError IGenericMonitor.setMyActiveDeviceSetByName(string device, string szName)
        {
            return base.setMyActiveDeviceSetByName(device, szName);
        }
    }

    /// <summary>
    /// Plain record of a device identifier, a user identifier and the server error state for that
    /// device, with no behaviour of its own.
    /// </summary>
    public class MonitorState
    {
        public string deviceGuid;
        public string userGuid;
        public EServerError deviceState;
    }

    public class QueuedRequest
    {
        public byte[] pduEnc;
        public DateTime timestamp;

        /// <summary>
        /// Stores the PDU array reference, not a copy, so later changes to the caller's buffer show
        /// up here. The timestamp stays default(DateTime) until a caller assigns it.
        /// </summary>
        public QueuedRequest(ref byte[] _pdu)
        {
            this.pduEnc = _pdu;
        }
    }
}
