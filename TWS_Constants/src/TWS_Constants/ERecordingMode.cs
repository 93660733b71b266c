namespace TWS_Constants
{
    /// <summary>
    /// How calls of a device are recorded.
    /// </summary>
    public enum ERecordingMode
    {
        Unknown = 0,
        mixed,
        noSocket,
        twsRecorder
    }
}
