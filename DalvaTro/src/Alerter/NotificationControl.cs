using System.Windows;
using System.Windows.Controls;

namespace DalvaTro.Alerter
{
    /// <summary>
    /// Takes its look from the application-wide resource "NotificationControlStyle"; that key must
    /// be present when the control is built, or the cast gives a null Style.
    /// </summary>
    public class NotificationControl : ContentControl
    {
        public NotificationControl()
        {
            Style = (Style)Application.Current.Resources["NotificationControlStyle"];
        }
    }
}
