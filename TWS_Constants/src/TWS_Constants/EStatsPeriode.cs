namespace TWS_Constants
{
    /// <summary>
    /// Period over which statistics are grouped. Callers only pass it through to the monitoring
    /// service.
    /// </summary>
    public enum EStatsPeriode
    {
    }
}
