/*
 * Formats a whole number of seconds as clock text, with the converter parameter choosing the
 * layout.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace DalvaTro.Helpers
{
    public class ConvertIntToDisplayTime : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed int, because the unboxing cast fails for other types.
            TimeSpan time = TimeSpan.FromSeconds((int)value);
            string newVal = "{0:D2}:{1:D2}:{2:D2}";
            // Parameter "m" (in any case) folds hours into minutes, so 3725 seconds gives "62:05";
            // "s" gives plain seconds, "3725"; otherwise the default layout gives "01:02:05".
            if (parameter != null && parameter.ToString().ToLower() == "m")
            {
                newVal = "{0:D2}:{1:D2}";
                newVal = String.Format(newVal, (time.Hours * 60) + time.Minutes, time.Seconds);
            }
            else if (parameter != null && parameter.ToString().ToLower() == "s")
            {
                newVal = time.TotalSeconds.ToString();
            }
            else
            {
                newVal = String.Format(newVal, time.Hours, time.Minutes, time.Seconds);
            }
           
            return newVal;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
