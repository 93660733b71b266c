/*
 * A notification that carries supervision event data and a color string. Its type is set to
 * SUPERVISION.
 */
using ZenvoTec.Utils.CustomEventArgs;

namespace ZenvoTec.ViewModels.AlerterModels
{
    public class CSupervisionNotification : CNotification
    {
        public CallSupervisionEventArgs CallSupervision { get; set; }
        public string Color { get; set; }

        public CSupervisionNotification()
        {
            NotificationType = ENotificationType.SUPERVISION;
        }
    }
}
