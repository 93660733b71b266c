/*
 * Maps a presence status string to the matching control template from the application resources.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows;


namespace DalvaTro.Helpers
{
    public class ConvertPresence : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The comparison is exact and case-sensitive: "ONLINE" matches, but "Online" falls
            // through to null.
            if (value.ToString() == "ONLINE")
            {
                // The hard cast requires each of the four resource keys to hold a ControlTemplate.
                return (ControlTemplate)Application.Current.Resources["PresenceOnLine"];
            }
            else if (value.ToString() == "BUSY")
            {
                return (ControlTemplate)Application.Current.Resources["PresenceBusy"];
            }
            else if (value.ToString() == "ABSENT")
            {
                return (ControlTemplate)Application.Current.Resources["PresenceAbsent"];
            }
            else if (value.ToString() == "OFFLINE")
            {
                return (ControlTemplate)Application.Current.Resources["PresenceOffLine"];
            }
            // Any other status returns null.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
