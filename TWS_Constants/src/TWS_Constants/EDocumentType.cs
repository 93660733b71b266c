namespace TWS_Constants
{
    public enum EDocumentType
    {
        Phone = 0
    }
}
