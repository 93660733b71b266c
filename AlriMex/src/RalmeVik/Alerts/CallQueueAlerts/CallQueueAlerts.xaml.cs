/*
 * Code-behind for the call queue alerts control; it only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace RalmeVik.Alerts.CallQueueAlerts
{
    public partial class CallQueueAlerts : UserControl
    {
        public CallQueueAlerts()
        {
            InitializeComponent();
        }
    }
}
