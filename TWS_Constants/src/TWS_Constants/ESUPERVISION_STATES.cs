namespace TWS_Constants
{
    /// <summary>
    /// Supervision state of a monitored contact.
    /// </summary>
    public enum ESUPERVISION_STATES
    {
        NONE = 0,
        ONLINE,
        RINGING
    }
}
