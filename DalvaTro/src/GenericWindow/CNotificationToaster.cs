/*
 * Pairs one notification window with its id and an optional auto-close timer. StartTimer lazily
 * creates a DispatcherTimer whose tick stops it and asks CNotificationWindow to close the
 * notification by id, while ResetTimer restarts the countdown and StopTimer cancels it. Close and
 * Hide act on the window directly and re-post themselves to the deployment dispatcher when called
 * from another thread. Hide then raises VisibleChanged with the window's visibility, and
 * exceptions from Close and Hide are logged rather than thrown.
 */
using System;
using System.Windows.Threading;
using System.Windows;
using SELDAREX_Logger;

namespace DalvaTro.GenericWindow
{
    public class CNotificationToaster
    {
        string _notificationId { get; set; }
        Window _window { get; set; }
        /// <summary>
        /// Null until the first StartTimer call, so ResetTimer and StopTimer do nothing before
        /// then.
        /// </summary>
        DispatcherTimer _openTimerDispatcher { get; set; }

        public string NotificationId
        {
            get { return _notificationId; }
        }

        public Window Window
        {
            get { return _window; }
        }

        public event EventHandler<CNotificationToasterVisibleChangeEventArgs> VisibleChanged;

        public CNotificationToaster(string notificationId, Window window)
        {
            _notificationId = notificationId;
            _window = window;
        }

        void _openTimerDispatcher_Tick(object sender, EventArgs e)
        {
            // Stopping first makes the timer fire once; without it the close would be requested
            // again at every interval.
            _openTimerDispatcher.Stop();

            CNotificationWindow.Close(_notificationId);
        }

        public void StartTimer(int time)
        {
            // Creating the timer only once keeps a single Tick handler attached, so repeated
            // StartTimer calls still produce one close request per tick.
            if (_openTimerDispatcher == null)
            {
                _openTimerDispatcher = new DispatcherTimer();
                _openTimerDispatcher.Tick += new System.EventHandler(_openTimerDispatcher_Tick);
            }

            // time is in whole seconds, e.g. 5 gives a five-second countdown; a later call
            // replaces the interval.
            _openTimerDispatcher.Interval = new TimeSpan(0, 0, time);
            _openTimerDispatcher.Start();
        }

        public void StopTimer()
        {
            // Off the UI thread the method queues itself on the dispatcher, where this check then
            // passes.
            if (Deployment.Current.Dispatcher.CheckAccess())
            {
                if (_openTimerDispatcher != null)
                {
                    _openTimerDispatcher.Stop();
                }
            }
            else
            {
                Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    StopTimer();
                });
            }
        }

        public void ResetTimer()
        {
            if (_openTimerDispatcher != null)
            {
                // Stop then Start restarts the countdown from zero with the current interval.
                _openTimerDispatcher.Stop();
                _openTimerDispatcher.Start();
            }
        }

        public void Close()
        {
            try
            {
                // Same dispatcher hand-off as StopTimer: a call from another thread returns at
                // once and the close happens later on the UI thread.
                if (Deployment.Current.Dispatcher.CheckAccess())
                {
                    if (_window != null)
                    {
                        _window.Close();
                    }
                }
                else
                {
                    Deployment.Current.Dispatcher.BeginInvoke(() =>
                    {
                        Close();
                    });
                }
            }
            catch (AccessViolationException ex)
            {
                CLogger.Error(ex);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        public void Hide()
        {
            try
            {
                if (Deployment.Current.Dispatcher.CheckAccess())
                {
                    if (_window != null)
                    {
                        _window.Hide();

                        // The event carries IsVisible read after Hide, so subscribers see the
                        // state the window actually reached.
                        if (VisibleChanged != null)
                        {
                            VisibleChanged(this, new CNotificationToasterVisibleChangeEventArgs()
                            {
                                IsVisible = _window.IsVisible
                            });
                        }
                    }
                }
                else
                {
                    Deployment.Current.Dispatcher.BeginInvoke(() =>
                    {
                        Hide();
                    });
                }
            }
            catch (AccessViolationException ex)
            {
                CLogger.Error(ex);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
    }

    public class CNotificationToasterVisibleChangeEventArgs : EventArgs
    {
        public bool IsVisible { get; set; }
    }
}
