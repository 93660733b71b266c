/*
 * Builds initials from a multi-binding of first name, last name, display name and an enduser
 * string, in that order. It returns null when the first three are all blank, otherwise one or two
 * upper-cased letters.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Windows.Controls;

namespace DalvaTro.Helpers
{
    public class ConvertDisplaynameToInitial : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            //Initial of firstname and lastname
            string initials = "";

            // Needs at least four values; a shorter array throws, and non-string entries read as
            // null.
            string firstname = values[0] as string;
            string lastname = values[1] as string;
            string displayname = values[2] as string;
            string enduser = values[3] as string;

            if (String.IsNullOrWhiteSpace(firstname) && String.IsNullOrWhiteSpace(lastname) && String.IsNullOrWhiteSpace(displayname))
                return null;

            // With no first or last name the display name's first character is used, e.g. "bob"
            // gives "B".
            if (String.IsNullOrWhiteSpace(firstname) && String.IsNullOrWhiteSpace(lastname))
            {
                initials += displayname.ToUpper()[0];
            }
            else if (!String.IsNullOrWhiteSpace(firstname) && enduser != null && enduser.StartsWith(firstname))
            {
                if (!String.IsNullOrWhiteSpace(firstname))
                    initials += firstname.ToUpper()[0];

                if (!String.IsNullOrWhiteSpace(lastname))
                    initials += lastname.ToUpper()[0];
            }
            else
            {
                if (!String.IsNullOrWhiteSpace(lastname))
                    initials += lastname.ToUpper()[0];

                if (!String.IsNullOrWhiteSpace(firstname))
                    initials += firstname.ToUpper()[0];
            }

            return initials;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
