namespace TWS_Constants
{
    /// <summary>
    /// Kind of a telephone communication kept by the VTI server.
    /// </summary>
    public enum ETelComType
    {
        cNull = 0,
        cConsulted,
        cNew,
        cOneStep,
        cSupervision,
        cSupervisor
    }
}
