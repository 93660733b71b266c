namespace TWS_Constants
{
    public enum EActivationState
    {
        Off = 0
    }
}
