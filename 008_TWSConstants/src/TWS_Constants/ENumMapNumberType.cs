namespace TWS_Constants
{
    public enum ENumMapNumberType
    {
        Mobile = 0,
        NumMapNum_Local = 1,
        NumMapNum_MM = 2,
        Personal = 3,
        Professional = 4,
        Work = 5
    }
}
