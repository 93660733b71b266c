/*
 * Turns a bound value into Visibility by treating empty-like values as hidden. Null, an empty
 * string, false, an int of zero or less, and DateTime.MinValue or MaxValue collapse, and
 * everything else shows. Every result passes through returnVisu, which inverts it when the
 * parameter parses to true.
 */
using System;
using System.Windows;
using System.Windows.Data;
using DalvaTro.Extensions;

namespace DalvaTro.Helpers
{
    public class ConvertObjectToVisibility : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return returnVisu(Visibility.Collapsed, parameter);
            }

            if (value is string)
            {
                if (string.IsNullOrEmpty(value as string))
                {
                    return returnVisu(Visibility.Collapsed, parameter);
                }
            }
            else if (value is bool)
            {
                if (!(bool)value)
                {
                    return returnVisu(Visibility.Collapsed, parameter);
                }
            }
            else if (value is int)
            {
                if ((int)value <= 0 )
                {
                    return returnVisu(Visibility.Collapsed, parameter);
                }
            }
            else if (value is DateTime)
            {
                DateTime dt = (DateTime)value;
                if (dt == DateTime.MinValue || dt == DateTime.MaxValue)
                {
                    return returnVisu(Visibility.Collapsed, parameter);
                }
            }
            // Types not tested above always show, so a long or double of 0 is Visible.
            return returnVisu(Visibility.Visible, parameter);
        }

        /// <summary>
        /// The parameter's ToString is parsed, so both a bool true and the string "True" invert,
        /// while an unparsable parameter leaves isInverse false. For example, a value of 0 with
        /// "True" first collapses and is then inverted.
        /// </summary>
        private Visibility returnVisu(Visibility visibility, object parameter)
        {
            if (parameter != null)
            {
                bool isInverse;
                bool.TryParse(parameter.ToString(), out isInverse);
                if (isInverse)
                {
                    return VisibilityExtension.Inverse(visibility);
                }
            }
            return visibility;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
