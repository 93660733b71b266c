/*
 * Negates a bound bool in both binding directions.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace DalvaTro.Helpers
{
    //Inverser les valeurs de type bool
    public class ConverterInverseBoolean : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any non-bool input, null included, gives false.
            if (value is bool)
                return !(bool)value;
            else
                return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Unboxes directly, so a null or non-bool value throws.
            return !(bool)value;
        }
    }
}
