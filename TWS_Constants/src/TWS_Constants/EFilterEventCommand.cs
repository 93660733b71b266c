namespace TWS_Constants
{
    public enum EFilterEventCommand
    {

    }
}
