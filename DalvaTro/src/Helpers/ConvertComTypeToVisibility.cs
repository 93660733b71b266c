/*
 * Shows an element only when the bound value's string form equals one of the '|'-separated options
 * in the converter parameter, e.g. value PHONE with parameter "PHONE|VIDEO" gives Visible. A null
 * value or parameter, or no match, gives Collapsed, and the comparison is exact and
 * case-sensitive.
 */
using System;
using System.Windows.Data;
using System.Windows;
using TWS_Constants;

namespace DalvaTro.Helpers
{
    public class ConvertComTypeToVisibility : IValueConverter
    {
        //Convert value to parameters, return visibility
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null || parameter == null)
                return Visibility.Collapsed;

            string[] parameters = parameter.ToString().Split('|');
            foreach (string val in parameters)
            {
                if (value.ToString() == val)
                    return Visibility.Visible;

            }

            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
