/*
 * Call-log converter whose Convert always yields null, so the bound target gets no value, and
 * whose ConvertBack throws NotSupportedException, making it one-way.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using TWS_Localizing.Languages;

namespace DalvaTro.Helpers
{
    public class ConvertCallLogToText : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

    }
}
