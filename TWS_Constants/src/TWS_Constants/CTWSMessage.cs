/*
 * Holds one message as plain strings: event state, sender, app and text.
 */
namespace TWS_Constants
{
    public class CTWSMessage
    {
        public string eventState;
        public string sender;
        public string app;
        public string message;
    }
}
