/*
 * Computes a call control's height from a CUltronPart, starting from a base height that comes from
 * the parameter or defaults to 26, and adding rows when there are exactly two participants and the
 * second is not null.
 */
using System;
using System.Windows.Data;
using ZenvoTec.ViewModels.Conversations;
using ZenvoTec;

namespace DalvaTro.Helpers
{
    public class ConverterCallControlHeight : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            CUltronPart _ultronPart = (CUltronPart)value;
            int defaultHeight = 26;

            // A parameter that fails to parse sets the base to 0, since TryParse writes 0 on
            // failure.
            if(parameter != null)
                Int32.TryParse(parameter.ToString(), out defaultHeight);

            if (_ultronPart.Participants != null && _ultronPart.Participants.Count == 2 && _ultronPart.Participants[1] != null)
            {
                // PHONE adds 18 per participant, 26 + 2 * 18 = 62; other types add one 18, giving
                // 44.
                if (_ultronPart.Ecom == ZenvoTec.ViewModels.Conversations.ECom.PHONE)
                    return defaultHeight + _ultronPart.Participants.Count * 18;
                else
                    return defaultHeight + 18;
            }
            else
                return defaultHeight;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

    }
}
