/*
 * Lists contacts and sends a refresh request when its button is clicked. It also snaps the scroll
 * viewer to a whole-number offset once the user stops scrolling. The Loaded handler hooks the
 * vertical scroll bar, each scroll event restarts a 100 ms timer, and the timer's single tick
 * rounds the offset.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;

using GalaSoft.MvvmLight.Messaging;

using TWS_Constants;
using TWS_Database;
using TWS_Logger;

namespace AlriMex.Components.Body.Contacts
{
    public partial class DisplayContactsLists : UserControl
    {
        #region Static
        /// <summary>
        /// Static, so one timer is shared by every instance of this control. It is created lazily
        /// on the first scroll event.
        /// </summary>
        private static DispatcherTimer _timer;
        #endregion

        #region Constructor

        public DisplayContactsLists()
        {
            InitializeComponent();
        }

        #endregion

        #region Private Methods

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Broadcasts on the "RefreshPeople" token through the MVVM Light messenger. The
            // message text is empty, so only the token matters to receivers.
            Messenger.Default.Send<NotificationMessage>(new NotificationMessage(""), "RefreshPeople");
        }
        private void scrollViewer_Loaded(object sender, RoutedEventArgs e)
        {
            ScrollViewer sw = (ScrollViewer)sender;
            // Assumes the viewer's first visual child is a FrameworkElement whose name scope holds
            // a ScrollBar named VerticalScrollBar.
            FrameworkElement scrollbar = (FrameworkElement)VisualTreeHelper.GetChild(sw, 0);
            ScrollBar s = (ScrollBar)scrollbar.FindName("VerticalScrollBar");
            s.Scroll += new ScrollEventHandler(scrollBar_Scroll);
        }

        private void scrollBar_Scroll(object sender, System.Windows.Controls.Primitives.ScrollEventArgs e)
        {
            if (_timer == null)
            {
                _timer = new DispatcherTimer();
                _timer.Interval = new TimeSpan(0, 0, 0, 0, 100);
                _timer.Tick += new EventHandler(timer_Tick);
            }
            // Stopping and then starting restarts the interval, so the tick fires only after
            // scrolling has paused for 100 ms.
            _timer.Stop();

            _timer.Start();

        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // Math.Round with zero digits rounds midpoints to even, so 42.6 becomes 43 and 42.5
            // becomes 42.
            double vertialOffset = Math.Round(MyScrollViewer.VerticalOffset, 0);
            MyScrollViewer.ScrollToVerticalOffset(vertialOffset);
            _timer.Stop();
        }
        #endregion
    }
}
