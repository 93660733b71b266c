/*
 * Conference notification: the constructor sets NotificationType to CONFERENCE, and callers fill
 * in the master's Guid and names, which start null.
 */
using ZenvoTec.ViewModels.AlerterModels;


namespace ZenvoTec.ViewModels.Conferences
{
    // Conference Notification
    public class CNotificationConference : CNotification
    {
        public string MasterGuid { get; set; }

        public string MasterFirstname { get; set; }

        public string MasterLastname { get; set; }

        public CNotificationConference()
        {
            NotificationType = ENotificationType.CONFERENCE;
        }

    }
}
