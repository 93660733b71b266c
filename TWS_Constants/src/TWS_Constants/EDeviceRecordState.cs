namespace TWS_Constants
{
    public enum EDeviceRecordState
    {
        DeviceStateInService = 0,
        DeviceStateOutOfService = 1,
        DeviceStateUnknown = 2,
        NoRecord = 3,
        Pause = 4,
        Start = 5
    }
}
