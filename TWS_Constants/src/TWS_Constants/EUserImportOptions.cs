/*
 * Four user import option values, implicitly numbered 0 through 3 in declaration order.
 */
namespace TWS_Constants
{
    public enum EUserImportOptions
    {
        HOUR_TO_SYNCHRO,
        ADD_IN_GROUP,
        CULTURE,
        INIT
    }
}
