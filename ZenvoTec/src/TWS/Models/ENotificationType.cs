/*
 * Notification kinds, numbered upward from MAIL at zero, so CHAT equals nine.
 */
namespace TWS.Models
{
    public enum ENotificationType
    {
        MAIL = 0,
        CALLLOG,
        SMS,
        NOTE,
        ALERTER,
        CONFERENCE,
        REQUESTCONTROL,
        CONNECTION,
        DISCONNECTION,
        CHAT
    }
}
