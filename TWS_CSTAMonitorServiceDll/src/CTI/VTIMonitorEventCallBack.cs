namespace Telvirex.TWS.Server.CTI
{
    /// <summary>
    /// Callback of a client registered for VTI monitor events (VTIClient).
    /// </summary>
    public delegate void VTIMonitorEventCallBack(object sender, VTIMonitorEventArgs e);
}
