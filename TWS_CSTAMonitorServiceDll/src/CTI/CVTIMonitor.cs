/*
 * Defines serializable event arguments that wrap a Device. Also defines a VTIClient record holding
 * an ID, a device name and a callback, whose constructor and finalizer trace its creation and
 * destruction.
 */
using System;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using TWS_Logger;
using Prironor.Trace;
namespace Telvirex.TWS.Server.CTI
{
    [Serializable]
    public class VTIMonitorEventArgs : EventArgs
    {
        private Device message;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public VTIMonitorEventArgs(Device m)
        {
            Message = m;
        }

        public Device Message { [MethodImpl(MethodImplOptions.NoInlining)] get => message; [MethodImpl(MethodImplOptions.NoInlining)] set => message = value; }
    }

    public class VTIClient
    {
        public int ID;
        public string szDevice;
        public VTIMonitorEventCallBack VTIMonitorCallBack;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public VTIClient(int ID)
        {
            ClTrace.WriteLine("CREATION {0}", ID);

            this.ID = ID;
        }

        /// <summary>
        /// Runs on the finalizer thread at a time chosen by the garbage collector, so the DESTROY
        /// trace can appear long after the client is dropped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        ~VTIClient()
        {
            ClTrace.WriteLine("DESTROY VTIClient {0}", ID);
        }
    }
}
