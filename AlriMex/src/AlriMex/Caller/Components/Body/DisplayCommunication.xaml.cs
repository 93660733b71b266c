/*
 * Code-behind for a body component whose action button is disabled for two seconds after each
 * click, so further clicks in that window have no effect.
 */
#region Using Directives

using System;
using System.Windows.Controls;
using System.Windows;
using System.Threading.Tasks;

#endregion

namespace AlriMex.Caller.Components.Body
{
    public partial class DisplayCommunication
    {
        public DisplayCommunication()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception) { }
        }
        private void ButtonAction_Click(object sender, RoutedEventArgs e)
        {
            Task.Factory.StartNew(() =>
            {
                var btn = (Button) sender;
                Deployment.Current.Dispatcher.BeginInvoke(() => { btn.IsEnabled = false; });

                // The two-second wait runs on a worker thread so the UI stays responsive, and both
                // enable changes go back through the dispatcher because controls may only be
                // touched on the UI thread.
                System.Threading.Thread.Sleep(2000);

                Deployment.Current.Dispatcher.BeginInvoke(() => { btn.IsEnabled = true; });
            });
        }
    }
}
