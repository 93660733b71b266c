/*
 * Shows an element when the bound value's text is non-empty and not "0", and collapses it
 * otherwise; a parameter that parses to true inverts the result. Any exception is logged and gives
 * Collapsed.
 */
using System;
using System.Windows;
using System.Windows.Data;
using TWS_Database;
using TWS_Logger;
using ZenvoTec;

namespace DalvaTro.Helpers
{
    public class ConvertCountNumberToVisibility : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                Visibility returnVisibility = Visibility.Collapsed;
                
                if (value != null)
                {
                    // Converting to text first lets numbers and strings share one test: 5 gives
                    // "5" and shows, and 0 gives "0" and collapses, but "00" or -1 show because
                    // only the exact text "0" counts as zero.
                    value = value.ToString();
                }

                if (!string.IsNullOrEmpty((string)value) && ((string)value != "0"))
                {
                    returnVisibility = Visibility.Visible;
                }
                
                bool isInverse = false;
                if (parameter != null)
                {
                    bool.TryParse(parameter as string, out isInverse);
                }

                // Inversion swaps the two outcomes; with the parameter "True", a value of 0
                // becomes Visible.
                if (isInverse && returnVisibility == Visibility.Visible)
                {
                    returnVisibility = Visibility.Collapsed;
                }
                else if (isInverse && returnVisibility == Visibility.Collapsed)
                {
                    returnVisibility = Visibility.Visible;
                }                

                return returnVisibility;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
                return Visibility.Collapsed;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }
}
