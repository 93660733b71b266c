/*
 * Lists the logger levels, numbered 0 to 6 in declared order, with none at 0 as the default value.
 */
namespace RaldaNo
{
    public enum ELogger
    {
        none,
        trace,
        debug,
        info,
        warn,
        error,
        fatal
    }
}
