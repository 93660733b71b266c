/*
 * Code-behind for the alerts user control; its constructor only loads the control's XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using SELDAREX_Logger;
using ZenvoTec;

namespace RalmeVik.Alerts
{
    public partial class AlertsControl : UserControl
    {
        public AlertsControl()
        {
            InitializeComponent();
        }

    
    }
}
