namespace TWS_Constants
{
    /// <summary>
    /// Kind of state a presence entry carries (CPresenceInfo.EKeyvalueType); the toolkit service
    /// looks for the SIP registration state of a user's softphone.
    /// </summary>
    public enum StateInfoType
    {
        SipState
    }

    /// <summary>
    /// Value of a StateInfoType, as the toolkit service compares them.
    /// </summary>
    public static class StateInfoTypeExtensions
    {
        public static int Mambo_Value(this StateInfoType type)
        {
            return (int)type;
        }
    }
}
