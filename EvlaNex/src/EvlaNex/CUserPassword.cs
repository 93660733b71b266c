/*
 * Holds a username and password pair as two public string fields.
 */
namespace EvlaNex
{
    public class CUserPassword
    {
        public string username;
        public string password;
    }
}
