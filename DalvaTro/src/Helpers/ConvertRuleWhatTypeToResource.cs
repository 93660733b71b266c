/*
 * Maps an ERuleFilterWhatType to a control template from the application resources for Contact,
 * More, DefinedListContact and DefinedContact. Values of any other type, and other members of the
 * enum, pass through unchanged.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using SELDAREX_Constants;

namespace DalvaTro.Helpers
{
    public class ConvertRuleWhatTypeToResource : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null && value is ERuleFilterWhatType)
            {
                var whatType = (ERuleFilterWhatType)value;
                // Each of the four members has its own resource key, and the hard casts require
                // those resources to be ControlTemplate instances.
                if (whatType == ERuleFilterWhatType.Contact)
                {
                    return (ControlTemplate)Application.Current.Resources["NotificationContact"];
                }
                else if (whatType == ERuleFilterWhatType.More)
                {
                    return (ControlTemplate)Application.Current.Resources["NotificationMoreOn"];
                }
                else if (whatType == ERuleFilterWhatType.DefinedListContact)
                {
                    return (ControlTemplate)Application.Current.Resources["ContactsListColorTemplate"];
                }
                else if (whatType == ERuleFilterWhatType.DefinedContact)
                {
                    return (ControlTemplate)Application.Current.Resources["ContactColorTemplate"];
                }
            }
            // Returning the input rather than null lets unmapped values reach the binding target
            // as they are.
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }
}
