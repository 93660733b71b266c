namespace TWS_Constants
{
    public enum ECodec
    {
        G711A = 2,
        G729 = 3,
        AUTO = 4,
        G711U = 5,
        G729A = 6
    }
}
