namespace TWS_Constants
{
    public enum ENumMapNumberType
    {
        Mobile = 0,
        // the RUL script's local and external number types are the work and mobile types the
        // rule engine matches forward types against
        NumMapNum_Local = Work,
        NumMapNum_MM = Mobile,
        Personal = 3,
        Professional = 4,
        Work = 5
    }
}
