/*
 * A bindable description of a server type: an EServerType value plus a name and a free-text type
 * string. Each setter stores its value and raises PropertyChanged with the matching name, even
 * when the value is unchanged. Nothing here checks the values or keeps the three properties
 * consistent with one another.
 */
using System;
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
    public class CServerType : ViewModelBase
    {
        private EServerType _serverType;
        public EServerType ServerType
        {
            get
            {
                return _serverType;
            }
            set
            {
                _serverType = value;
                // The string passed here must match the property name exactly, or bound views will
                // not refresh.
                this.RaisePropertyChanged("ServerType");
            }
        }

        private string _name;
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

        private string _type;
        public string Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
                this.RaisePropertyChanged("Type");
            }
        }
    }
}
