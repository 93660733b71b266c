/*
 * Holds the colour used to highlight VIP calls. It loads the colour from CPreferencesManager and
 * writes it back on every assignment, defaulting to "Red" when nothing is stored.
 */
using System;
using GalaSoft.MvvmLight;
using TWS_Logger;
using ZenvoTec.Utils;

namespace ZenvoTec.ViewModels.Preferences.Theme
{
    /// <summary>
    /// Define a color to highligth VIP call
    /// </summary>
    public class CVipParameter : ViewModelBase
    {
        private const String _applicationName = "TWS-CAL";

        private const String _category = "Display";

        private String _color;

        /// <summary>
        /// Select color. It will be saved unless disable caller. (PreferencesManager)
        /// </summary>
        public String Color
        {
            get
            {
                return _color;
            }
            set
            {
                // Every assignment saves, including the ones made by the constructor.
                _color = value;
                RaisePropertyChanged("Color");
                saveParameter();
            }
        }
        /// <summary>
        /// Field initializers run before the constructor body, so the key is set before the
        /// constructor's first save.
        /// </summary>
        private String _parameterName = "VipColor";

        public CVipParameter()
        {
            try
            {
                // Reads the same "VipColor" key that saveParameter writes. Assigning through Color
                // saves the loaded value straight back.
                Color = CPreferencesManager.GetParameter<String>("VipColor");

                if (String.IsNullOrWhiteSpace(Color))
                {
                    // With no stored colour, Color is assigned twice and saved twice, ending as
                    // "Red".
                    Color = "Red";
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private void saveParameter()
        {
            CPreferencesManager.SavePreference(_parameterName, Color);
        }
    }
}
