/*
 * Hides an element when the bound presence string is exactly "NONE" and shows it for any other
 * value, including null; a parameter that parses as true inverts both results.
 */
using System;
using System.Windows.Data;
using TWS_Constants;
using System.Windows;

namespace DalvaTro.Helpers
{
    public class ConvertPresenceStatusToVisibility : IValueConverter
    {
        //Convert string to visibility
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool inverse;
            // A parameter that is null or does not parse leaves inverse false.
            Boolean.TryParse(System.Convert.ToString(parameter), out inverse);

            // The cast throws InvalidCastException when the value is not a string.
            if ((string)value == "NONE")
            {
                return inverse ? Visibility.Visible : Visibility.Collapsed;
            }
            else
            {
                return inverse ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
