/*
 * Numbered kinds of action that can be tied to a contact, from none through hotkey.
 */
namespace DalvaTro
{
    public enum ContactAction
    {
        NONE = 0,
        CALL = 1,
        CALL_AND_SMS = 2,
        SEND_SMS = 3,
        SEND_MAIL = 4,
        SEND_SELDAREX_MAIL = 5,
        OPEN_URL = 6,
        HOTKEY = 7,
    }
}
