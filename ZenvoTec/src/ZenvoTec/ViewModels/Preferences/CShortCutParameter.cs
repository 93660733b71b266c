/*
 * Holds the application a shortcut opens as a single name, shown to the view as three mutually
 * exclusive booleans. Setting a boolean to true switches OpenAppOnName. Setting one to false does
 * nothing, so the choice changes only when another option is selected. Every OpenAppOnName
 * assignment raises change notification and saves the whole object, XML-serialized, under the
 * "ShortCuts" preference key.
 */
using BelmeRa;
using TWS_Logger;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using TWS_Constants;
using System.Windows.Controls;
using GalaSoft.MvvmLight;

namespace ZenvoTec.ViewModels.Preferences
{
    public class CShortCutParameter : ViewModelBase
    {
        public const string NAME = "ShortCuts";

        public bool DefaultAppIsSELDAREXMail
        {
            get
            {
                return OpenAppOnName == "SELDAREX_Mail";
            }
            set
            {
                if (value)
                {
                    OpenAppOnName = "SELDAREX_Mail";
                }
            }
        }

        public bool DefaultAppIsSELDAREXRecorder
        {
            get
            {
                return OpenAppOnName == "SELDAREX_Recorder";
            }
            set
            {
                if (value)
                {
                    OpenAppOnName = "SELDAREX_Recorder";
                }
            }
        }

        public bool DefaultAppIsSELDAREXStats
        {
            get
            {
                return OpenAppOnName == "SELDAREX_Stats";
            }
            set
            {
                if (value)
                {
                    OpenAppOnName = "SELDAREX_Stats";
                }
            }
        }

        private string _openAppOnName = "SELDAREX_Mail";
        public string OpenAppOnName
        {
            get
            {
                return _openAppOnName;
            }
            set
            {
                _openAppOnName = value;
                this.RaisePropertyChanged("OpenAppOnName");
                // Saves on every assignment, even when the value is unchanged, and each save is a
                // separate service call.
                saveParameter();
            }
        }

        private void saveParameter()
        {
            string xml = CTools.XmlSerialize<CShortCutParameter>(this);
            CPreferencesManager.SavePreference(NAME, xml);
        }
    }
}
