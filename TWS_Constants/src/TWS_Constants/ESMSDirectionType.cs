namespace TWS_Constants
{
    /// <summary>
    /// Direction of an SMS.
    /// </summary>
    public enum ESMSDirectionType
    {
        Send = 0,
        Receive = 1
    }
}
