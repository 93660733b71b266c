/*
 * Four video codec choices; Auto is 0, so it is the default value.
 */
namespace TWS_Constants
{
    public enum EVideoCodec
    {
        Auto,
        H264,
        VP8,
        H263p
    }
}
