namespace TWS_Constants
{
    public enum EDirectoryUpdateStatus
    {
        BeginConnexion = 0,
        EndConnexion = 1,
        Error = 2
    }
}
