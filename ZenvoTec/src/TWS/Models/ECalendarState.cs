/*
 * Calendar availability states, numbered upward from FREE at zero, so NONE equals five.
 */
namespace TWS.Models
{
    public enum ECalendarState
    {
        FREE = 0,
        TENTATIVE,
        BUSY,
        OOF,
        WORKING_ELSEWHERE,
        NONE
    }
}
