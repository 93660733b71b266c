/*
 * Four user import synchro values, numbered 0 through 3 in declaration order.
 */
namespace TWS_Constants
{
    public enum EUserImportSynchroType
    {
        SYNCHRO_FULL,
        SYNCHRO_IU_DISABLE,
        SYNCHRO_INSERT_UPDATE,
        SYNCHRO_UPDATE
    }
}
