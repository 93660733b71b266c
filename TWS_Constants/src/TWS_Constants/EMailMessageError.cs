namespace TWS_Constants
{
    public enum EMailMessageError
    {
        FileConvertionErr = 0,
        FileNotExist = 1
    }
}
