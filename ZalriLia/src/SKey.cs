/*
 * Holds four named key strings in public static fields that are not readonly, so any code can read
 * or reassign them.
 */
namespace ZalriLia
{
    public static class SKey
    {
        public static string __KEY__DEFAULT__ = "<DEFAULT_KEY>";
        public static string __KEY__AUTHENTICATION__ = "<AUTHENTICATION_KEY>";
        public static string __KEY__COLLABORATION__ = "<COLLABORATION_KEY>";
        public static string __KEY__APIKEY__ = "<API_KEY>";
    }
}
