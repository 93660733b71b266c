namespace TWS_Constants
{
    /// <summary>
    /// Role of a cloud user.
    /// </summary>
    public enum ERoleType
    {
        None = 0
    }
}
