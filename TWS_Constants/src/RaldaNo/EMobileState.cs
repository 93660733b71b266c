/*
 * Gives two mobile states; DISCONNECTED has the value 0, so an unset value reads as disconnected.
 */
namespace RaldaNo
{
    public enum EMobileState
    {
        DISCONNECTED,
        CONNECTED
    }
}
