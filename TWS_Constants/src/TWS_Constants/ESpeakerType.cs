namespace TWS_Constants
{
    /// <summary>
    /// Kind of number a call party was reached on.
    /// </summary>
    public enum ESpeakerType
    {
        MAINCALLERNUM,
        MOBILE
    }
}
