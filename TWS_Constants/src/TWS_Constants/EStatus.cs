namespace TWS_Constants
{
    /// <summary>
    /// Result of a licence operation; cast to int by callers (0 success, negative failure).
    /// </summary>
    public enum EStatus
    {
        OK = 0,
        Error = -1,
        Error_LicencesMismatch = -2
    }
}
