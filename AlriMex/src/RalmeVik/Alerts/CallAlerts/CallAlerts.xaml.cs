/*
 * Code-behind for the call alerts user control; its constructor does nothing but load the
 * XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using SELDAREX_Logger;
using ZenvoTec;
using GalaSoft.MvvmLight.Messaging;
using SELDAREX_Localizing.Languages;

namespace RalmeVik.Alerts.CallAlerts
{
    public partial class CallAlerts : UserControl
    {
        public CallAlerts()
        {
            InitializeComponent();
        }
    }
}
