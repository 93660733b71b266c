/*
 * Maps a forward type code to its localized label by comparing the value's text with the names of
 * the EForwardTypeShort members B, I, T and P.
 */
using System;
using SELDAREX_Localizing.Languages;
using System.Windows.Data;


namespace DalvaTro.Helpers
{
    public class ConvertForwardTypeToString : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string result = "";

            // Both the enum value and its one-letter name as a string match, because an enum's
            // ToString gives its name; null or an unmatched value leaves the empty string.
            if (value != null)
            {
                if (value.ToString() == SELDAREX_Constants.EForwardTypeShort.B.ToString())
                {
                    result = Language.ForwardBusy;
                }

                if (value.ToString() == SELDAREX_Constants.EForwardTypeShort.I.ToString())
                {
                    result = Language.ForwardImmediat;
                }

                if (value.ToString() == SELDAREX_Constants.EForwardTypeShort.T.ToString())
                {
                    result = Language.ForwardNoAnswer;
                }

                if (value.ToString() == SELDAREX_Constants.EForwardTypeShort.P.ToString())
                {
                    result = Language.PersonalNumber;
                }
            }
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Returns the label unchanged rather than a code.
            return value;
        }   
    }
}
