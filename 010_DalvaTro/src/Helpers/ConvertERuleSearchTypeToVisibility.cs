/*
 * A plain class with an empty constructor. It does not implement IValueConverter, so a binding
 * cannot use it as a converter.
 */
using GalaSoft.MvvmLight.Messaging;
using System.Windows;
using SELDAREX_Constants;
using SELDAREX_Database;
using SELDAREX_GenericClass;
using SELDAREX_Localizing.Languages;
using SELDAREX_Logger;
using ZenvoTec;
using ZenvoTec.ViewModels.CallerModels.Contacts;
using ZenvoTec.ViewModels.CallerModels.MessagingRules;
using DalvaTro.Notifications;
using DalvaTro.StatusBar;

namespace DalvaTro.Helpers
{
    public class ConvertERuleSearchTypeToVisibility
    {
        public ConvertERuleSearchTypeToVisibility()
		{
		}
    }
}
