namespace TWS_Constants
{
    public enum EGenericConferenceEvent
    {
        cifTheActiveTalker = 0,
        cifTheConferenceHasStarted = 1
    }
}
