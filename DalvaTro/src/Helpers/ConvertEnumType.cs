using System;
using System.Windows.Data;
using SELDAREX_Localizing;
using TWD_Constants = SELDAREX_Constants;
using System.Windows;

namespace DalvaTro.Helpers
{
    /// <summary>
    /// Maps server type names to localized text and back for display.
    /// </summary>
    public class ConvertEnumType : IValueConverter
    {
        #region IValueConverter Members

        //Convert enum to string , allows multiple enum name to send the same string to localizer
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            //Used by CMainContact -> Server Type
            if (value != null)
            {
                // "alcatel4400" is matched case-insensitively and gets fixed text instead of the
                // localized lookup.
                if (value.ToString().ToLower() == "alcatel4400") //in resx OXE is convert unvoluntary
                    return "Alcatel OXE";
                
                return LangHelper.GetString(value.ToString());
            }

            return value;
        }

        //Convert string back to enum, most case used radion button group
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Compares against the same localized strings Convert produced, so both directions
            // must use the same language.
            if (value != null)
            {
                string param = value.ToString();
                //In converter convert OXE in Alcatel OXE so if we want a OXE
                if (param.ToLower() == "alcatel oxe")
                    return TWD_Constants.EServerType.ALCATEL4400;
                
                if (param == LangHelper.GetString(TWD_Constants.EServerType.ALCATEL4400.ToString()))
                    return TWD_Constants.EServerType.ALCATEL4400;
                
                if (param == LangHelper.GetString(TWD_Constants.EServerType.ALCATEL4980.ToString()))
                    return TWD_Constants.EServerType.ALCATEL4980;
                
                if (param == LangHelper.GetString(TWD_Constants.EServerType.GENERIC.ToString()))
                    return TWD_Constants.EServerType.GENERIC;
                
                if (param == LangHelper.GetString(TWD_Constants.EServerType.RAINBOW.ToString()))
                    return TWD_Constants.EServerType.RAINBOW;
            }

            return value;
        }

        #endregion
    }
}
