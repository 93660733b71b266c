/*
 * Three voice mail types with explicit values 0 to 2, so reordering keeps their numbers.
 */
namespace TWS_Constants
{
    public enum EVoiceMailType
    {
        normal = 0,
        simple = 1,
        norecord = 2
    }
}
