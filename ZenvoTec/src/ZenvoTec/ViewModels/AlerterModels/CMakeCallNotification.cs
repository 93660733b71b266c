/*
 * Data for a notification that prompts the user to call a number.
 */
namespace ZenvoTec.ViewModels.AlerterModels
{
    public class CMakeCallNotification : CNotification
    {
        public string Display { get; set; }
        public string Number { get; set; }
    }
}
