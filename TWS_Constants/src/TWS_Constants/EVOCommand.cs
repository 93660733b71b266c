/*
 * Four command values; the lowercase start and stop members take 0 and 1.
 */
namespace TWS_Constants
{
    public enum EVOCommand
    {
        start,
        stop,
        VOCMD_REGISTER,
        VOCMD_UNREGISTER
    }
}
