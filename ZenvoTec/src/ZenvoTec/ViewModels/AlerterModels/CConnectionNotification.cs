/*
 * Notification of kind CONNECTION with fields for a guid, display name, contact and presence
 * state; the constructor fixes its NotificationType.
 */
using System;
using ZenvoTec.ViewModels.CallerModels.Contacts;

namespace ZenvoTec.ViewModels.AlerterModels
{
    public class CConnectionNotification : CNotification
    {
        #region Fields
        #endregion
        #region Properties
        public string Guid { get; set; }
        public string DisplayName { get; set; }
        public CContactExt Person { get; set; }
        public string PresenceState { get; set; }

        #endregion
        #region Constructors
        public CConnectionNotification()
        {
            NotificationType = ENotificationType.CONNECTION;
        }
        #endregion
    }
}
