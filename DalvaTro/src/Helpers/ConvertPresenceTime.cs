using System;
using System.Windows.Data;
using SELDAREX_Localizing.Languages;

namespace DalvaTro.Helpers
{
    /// <summary>
    /// Shows elapsed time as a single unit: minutes under an hour, hours under a day, then days.
    /// </summary>
    public class ConvertPresenceTime : IValueConverter
    {
        //Convert date into a display string ("x minutes - x hours - x days")
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a DateTime; it is converted to local time before subtracting from
            // now.
            DateTime dateLastBeep = (DateTime)value;

            //TimeSpan is DateTime Now - presence date in local time (the time elapsed since the user set his presence)
            TimeSpan ts = DateTime.Now - dateLastBeep.ToLocalTime();
            string leftTime = string.Empty;

            if (ts.Days == 0)
            {
                if (ts.Hours == 0)
                {
                    // Minutes are rounded up by one, so 0 to 59 seconds shows "1 minute" and 4 min
                    // 10 s shows "5 minutes".
                    leftTime = (ts.Minutes + 1).ToString() + (ts.Minutes + 1 == 1 ? " " + Language.Minute : " " + Language.Minutes);
                }
                else
                {
                    leftTime = ts.Hours.ToString() + (ts.Hours == 1 ? " " + Language.Hour : " " + Language.Hours);
                }
            }
            else
            {
                leftTime = ts.Days.ToString() + (ts.Days == 1 ? " " + Language.Day : " " + Language.Days);
            }

            return leftTime;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
