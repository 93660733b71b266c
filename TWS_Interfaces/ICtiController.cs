namespace TWS_Interfaces
{
    /// <summary>
    /// Call control of the desktop client (CContext.Controllers.Cti): the call bar sets its view,
    /// starts the monitor of the default device, makes and clears calls and switches the PDU trace.
    /// </summary>
    public interface ICtiController
    {
        IDorreNoView DorreNoView { get; set; }
        void StartDefaultDeviceMonitor();
        void MakeCallByDefaultDevice(string to);
        void HangUpDefaultDevice();
        bool StartPduTrace();
        bool StopPduTrace();
        void ShutDown();
    }
}
