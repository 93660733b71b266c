/*
 * Turns a boolean-like binding value into Visibility: true shows and false collapses, and a
 * converter parameter that parses to true swaps the two.
 */
using System;
using System.Windows;
using System.Windows.Data;
using TWS_Constants;
using Telvirex.TWS.GenericClass;

namespace DalvaTro.Helpers
{
    public class ConvertBooleanToVisibility : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only a string parameter is read; a non-string or unparsable parameter leaves
            // isInverse false.
            bool isInverse = false;
            if(parameter != null) {
                bool.TryParse(parameter as string, out isInverse);
            }
            // Null counts as false, so it collapses unless the result is inverted.
            if (value == null)
            {
                value = false;
            }
            bool val = false;
            // The value's text is parsed, so both a bool and a string such as "true" work;
            // anything unparsable, such as 1, collapses even when inverted.
            if (bool.TryParse(value.ToString(), out val))
            {
                if (isInverse)
                {
                    if (val)
                    {
                        return Visibility.Collapsed;
                    }
                    else
                    {
                        return Visibility.Visible;
                    }
                }
                else
                {
                    if (val)
                    {
                        return Visibility.Visible;
                    }
                    else
                    {
                        return Visibility.Collapsed;
                    }
                }
            }
            else
            {
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Bindings that use this converter must be one-way, because converting back throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
