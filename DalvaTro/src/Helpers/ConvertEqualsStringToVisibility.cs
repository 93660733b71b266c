using System;
using System.Windows.Data;
using System.Windows;
using TWS_Localizing;

namespace DalvaTro.Helpers
{
    //Car on converti des visibilité on prend les 1 ou 0 dans le résultats
    //Parfois il est préférable de donner plus d'information et le meilleur moyen pour cela c'est de donner le nom de l'énumération !
    //Each execution return 0 or 1 depends if is same as parameter set
    public class ConvertEqualsStringToVisibility : IValueConverter
    {
        /// <summary>
        /// Compares text forms, so an enum value matches the parameter by its name. A null value or
        /// parameter throws.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value.ToString() == parameter.ToString())
                return Visibility.Visible;
            else
                return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
