/*
 * Empty placeholder class in the helpers namespace, with no members.
 */
namespace SyreTo.Helpers
{
    public class EventFilteringAPI
    {
    }
}
