using System.Runtime.CompilerServices;
using Telvirex.TWS.GenericClass;

namespace Telvirex.TWS.Toolkit
{
    /// <summary>
    /// IGenericMonitor members the SIP toolkit does not support (agents, park, facilities, virtual
    /// SIP and monitoring by token): like the other unsupported members they answer
    /// FEATURE_NOT_SUPPORTED.
    /// </summary>
    public partial class CSipTLKMonitor : IGenericMonitor
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Constants.EError AgentLogin(string szDevice, string agentDevice, string agentID, string agentGroup, string password)
        {
            return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Constants.EError AgentLogout(string szDevice, string agentID, string password)
        {
            return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Constants.EError ConferenceClearConnection(string szCall, string szDevice, string szOtherDevice)
        {
            return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Constants.EError ParkCall(string szCall, string szDevice, string szTo)
        {
            return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Constants.EError ParkCallActive(string szDevice, string szTo)
        {
            return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Constants.EError SendFacility(string szDevice, string prefix, string szArg)
        {
            return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Constants.EError SetAgentState(string szDevice, string agentID, int p)
        {
            return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartWatchDogCallThread()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Constants.EError WebRegisterVirtualSip(string szApp, string szDevice)
        {
            return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Constants.EError WebUnRegisterVirtualSip(string szApp, string szDevice)
        {
            return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Constants.EError WebStartCTIMonitorByToken(string szApp, string tokenGuid)
        {
            return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Constants.EError WebStopCTIMonitorByToken(string szApp, string tokenGuid)
        {
            return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TWS_Constants.EError WebResetCTIMonitorByToken(string szApp, string tokenGuid)
        {
            return TWS_Constants.EError.FEATURE_NOT_SUPPORTED;
        }
    }
}
