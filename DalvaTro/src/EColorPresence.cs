/*
 * Two-value choice, with Dark as zero and Light as one.
 */
namespace DalvaTro
{
    public enum EColorPresence
    {
        Dark = 0,
        Light = 1,
    }
}
