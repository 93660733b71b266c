namespace TWS_Constants
{
    public enum ECollaborationServerType
    {
        eSalesForce = 0,
        Exchange = 1
    }
}
