namespace TWS_Constants
{
    public enum ECloudState
    {

    }
}
