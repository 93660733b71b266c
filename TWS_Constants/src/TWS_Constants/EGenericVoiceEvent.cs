namespace TWS_Constants
{
    public enum EGenericVoiceEvent
    {
        PlayEnded = 0
    }
}
