using System;
using System.Windows.Data;
using System.Windows;

namespace DalvaTro.Helpers
{
    /// <summary>
    /// ANDs every value that parses as a boolean and maps the result through
    /// ConvertBooleanToVisibility.
    /// </summary>
    public class ConvertBooleansToVisibility : IMultiValueConverter
    {
        //Takes multiple parameters(Boolean) -> gives visibility to the final result (AND of all of them)
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool result = true;

            foreach (var value in values)
            {
                bool toTest = false;
                // Values that do not parse as booleans are skipped, so they never hide the
                // element; a null value counts as false.
                if (value == null)
                    result = false;
                else if (Boolean.TryParse(value.ToString(), out toTest))
                    result &= toTest;

                // Stops at the first false, because the AND can no longer become true.
                if (!result) break;
            }

            return new ConvertBooleanToVisibility().Convert(result, targetType, parameter, culture);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
