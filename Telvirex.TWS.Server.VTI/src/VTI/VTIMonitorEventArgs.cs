using System;

namespace Telvirex.TWS.Server.VTI
{
    /// <summary>
    /// Event data carrying the Device a VTI monitor event refers to.
    /// </summary>
    [Serializable]
    public class VTIMonitorEventArgs : EventArgs
    {
        public VTIMonitorEventArgs(Device m)
        {
            Message = m;
        }

        public Device Message { get; set; }
    }
}
