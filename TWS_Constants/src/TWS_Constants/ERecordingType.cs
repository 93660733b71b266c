namespace TWS_Constants
{
    /// <summary>
    /// Kind of recording started by a script.
    /// </summary>
    public enum ERecordingType
    {
        LinkRecord,
        NormalRecord
    }
}
