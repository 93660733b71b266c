/*
 * Code-behind for the sound alerts user control; its constructor only loads the layout defined in
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using SELDAREX_Logger;
using ZenvoTec;

namespace RalmeVik.Alerts.SoundAlerts
{
    public partial class SoundAlerts : UserControl
    {
        public SoundAlerts()
        {
            InitializeComponent();
        }

      
    }
}
