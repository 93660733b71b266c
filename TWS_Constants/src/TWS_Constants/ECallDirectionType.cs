namespace TWS_Constants
{
    public enum ECallDirectionType
    {
        Undefined = 0,
        Indifferent = 1
    }
}
