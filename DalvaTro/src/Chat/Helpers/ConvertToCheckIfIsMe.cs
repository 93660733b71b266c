/*
 * A binding converter that picks a message layout's visibility by sender. The bound string is
 * compared with the local contact's Guid, and the converter parameter says which side is being
 * asked about.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace DalvaTro.Chat.Helpers
{
    public class ConvertToCheckIfIsMe : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is string)
            {
                // RIGHT is visible for the local contact's own messages, and LEFT for everyone
                // else's. Any other parameter, or a value that is not a string, gives Collapsed.
                // The parameter must not be null when the value is a string, since ToString is
                // called on it.
                if (ZenvoTec.ViewModelLocator.MyContact.Guid == value.ToString() && parameter.ToString() == "RIGHT")
                    return Visibility.Visible;
                else if (ZenvoTec.ViewModelLocator.MyContact.Guid != value.ToString() && parameter.ToString() == "LEFT")
                    return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
