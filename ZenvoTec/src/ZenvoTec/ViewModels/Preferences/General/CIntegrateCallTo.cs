using System;
using GalaSoft.MvvmLight;
using ZenvoTec.Utils;

namespace ZenvoTec.ViewModels.Preferences.General
{
    /// <summary>
    /// This class allow application to install and integrate ( Context menu and double-click )  "CallTo" features in WINDOWS
    /// </summary>
    public class CIntegrateCallTo : ViewModelBase
    {
        private const String IntegrateCallTo = "IntegrateCallTo";

        private bool _isIntegrated;

        /// <summary>
        /// Constructor
        /// </summary>
        public CIntegrateCallTo()
        {
            // Assigns the field directly so loading the stored value does not save it again or run
            // install or uninstall.
            _isIntegrated = CPreferencesManager.GetParameter<bool>(IntegrateCallTo);
        }

        /// <summary>
        /// Is Integrated
        /// </summary>
        public bool IsIntegrated
        {
            // Every assignment saves and then installs or uninstalls, even when the value did not
            // change.
            set
            {
                _isIntegrated = value;
                RaisePropertyChanged("IsIntegrated");

                save();

                onIntegrated(_isIntegrated);
            }

            get
            {
                return _isIntegrated;
            }
        }

        public bool AuthoriseIntegrateCallTo
        {
            get
            {
                return ViewModelLocator.Authorisation.IsAuthorizeIntegrateCallTo && CSettings.PlatformOS == EPlatformOS.WINDOWS;
            }
        }

        /// <summary>
        /// Event on change tick box IsIntegrated
        /// </summary>
        /// <param name="isIntegrated">value of IsIntegrated</param>
        private void onIntegrated(bool isIntegrated)
        {
            // A ticked box without authorisation, or on a platform other than Windows, uninstalls
            // rather than installs.
            if (isIntegrated && AuthoriseIntegrateCallTo)
            {
                CMakeCall.Install();
            }
            else
            {
                CMakeCall.Uninstall();
            }
        }

        /// <summary>
        /// Save "IsIntegrated" value in database (C_PreferencesManager Library)
        /// </summary>
        private void save()
        {
            CPreferencesManager.SavePreference(IntegrateCallTo, IsIntegrated);
        }
    }
}
