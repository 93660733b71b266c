/*
 * A bindable name/value pair used for contact organization options. Each setter stores its value
 * and raises PropertyChanged with the matching property name. The view refreshes on every
 * assignment, even when the value is unchanged.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using TWS_Database;
using ZenvoTec;
using ZenvoTec.Views;
using BelmeRa;
using ZenvoTec.WebManager;
using ZenvoTec.LanguageServiceReference;
using TWS_Constants;
using ZenvoTec.ViewModels.Campaign;
using ZenvoTec.WebManager.ProjectWebSvc;
using ZenvoTec.WebManager.ContactWebSvc;
using TWS_Logger;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Messaging;
using System.Runtime.CompilerServices;
using ZenvoTec.Utils;

namespace ZenvoTec.ViewModels.Preferences.Contacts
{
    public class COrganizeContacts : ViewModelBase
    {

        private string _value;
        private string _name;
        /// <summary>
        /// No validation is done, so null or empty strings are stored as given.
        /// </summary>
        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                this.RaisePropertyChanged("Value");
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                this.RaisePropertyChanged("Name");
            }
        }
    }
}
