namespace TWS_Constants
{
    public enum EGenericMediaDeviceEventType
    {
        CallFailed = 0,
        eGenMediaDeviceConferenceEvent = 1,
        eGenMediaDeviceStateChanged = 2,
        PlayFailed = 3,
        PlayStarted = 4
    }
}
