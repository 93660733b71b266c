/*
 * Two server command values: VoStart is 0 and VoStop is 1, by declaration order.
 */
namespace TWS_Constants
{
    public enum TWS_ServerCommand
    {
        VoStart,
        VoStop
    }
}
