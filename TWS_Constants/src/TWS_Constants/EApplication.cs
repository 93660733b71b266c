namespace TWS_Constants
{
    public enum EApplication
    {
        Administration = 0,
        EventService = 1
    }
}
