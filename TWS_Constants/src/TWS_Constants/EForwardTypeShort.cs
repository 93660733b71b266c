namespace TWS_Constants
{
    public enum EForwardTypeShort
    {
        Immediate = 0,
        NoAnswer = 2,
        Delayed = 3,
        TempoND = 4
    }
}
