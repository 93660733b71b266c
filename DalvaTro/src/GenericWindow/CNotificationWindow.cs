/*
 * Shows small borderless always-on-top notification windows stacked upward from the bottom-right
 * corner of a display, one per notification Id. Open builds and registers a window, or for a known
 * Id swaps its content and restarts its timer. Close removes and disposes it on a background task.
 * All reads and writes of the shared dictionary happen under one static lock, and any hide, show
 * or close of a toaster restacks the visible windows so no gaps are left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using TWS_Logger;
using ZenvoTec.Utils;
using ZenvoTec.Utils.CustomEventArgs;
using ZenvoTec.ViewModel.Common;
using ZenvoTec.ViewModels.AlerterModels;
using System.Threading.Tasks;

namespace DalvaTro.GenericWindow
{
    public class CNotificationWindow
    {
        #region Attributes

        /// <summary>
        /// Guards the windows dictionary; Open, Close and changePositionToaster all take it before
        /// touching the dictionary.
        /// </summary>
        private static readonly object locker = new Object();
        /// <summary>
        /// Open toasters keyed by notification Id; a key is present from its Open until its Close.
        /// </summary>
        private static Dictionary<String, CNotificationToaster> windows = new Dictionary<string, CNotificationToaster>();

        #endregion

        #region Public static fonctions

        public static void Open(INotification notification)
        {
            try
            {
                lock (locker)
                {
                    if (notification != null && notification.Content != null)
                    {
                        if (!windows.ContainsKey(notification.Id))
                        {
                            // SingleOrDefault throws if more than one display has Availability
                            // "1"; the exception is caught and logged below and nothing is shown.
                            CDisplayInfo screen = CSettings.DisplayInfos.SingleOrDefault(u => (u.Availability == "1"));
                            if (screen == null)
                            {
                                screen = CSettings.DisplayInfos[0];
                            }

                            double bottomWorkArea = screen.WorkArea.Bottom;
                            double rightWorkArea = screen.WorkArea.Right;
                            double width = notification.Width;
                            double height = notification.Height;

                            // The TWS_INIT notification gets its bottom scaled by five, e.g. 1040
                            // becomes 5200, so its computed Top lies well below the work area; it
                            // is also excluded from the stacking below.
                            if (notification.Id == "TWS_INIT")
                            {
                                bottomWorkArea = 5 * bottomWorkArea;
                            }
                            // On an empty dictionary LastOrDefault yields a default pair whose
                            // Value is null, so the first toaster sits at the work area bottom.
                            CNotificationToaster lastWindow = windows.Where(u => u.Key != "TWS_INIT").LastOrDefault().Value;
                            if (lastWindow != null && notification.Id != "TWS_INIT")
                            {
                                // Stacks the new window just above the last one in the
                                // dictionary's enumeration order.
                                bottomWorkArea = lastWindow.Window.Top;
                            }

                            // We create a new window
                            Window newWindow = new Window();
                            newWindow.Title = "Alerter";
                            newWindow.WindowStyle = System.Windows.WindowStyle.None;
                            newWindow.TopMost = true;
                            newWindow.Visibility = Visibility.Collapsed;

                            if (CSettings.PlatformOS == EPlatformOS.Windows)
                            {
                                TWS_WindowsHook.Hwnd.RemoveFromTaskBar(TWS_WindowsHook.Hwnd.FindHwnd(newWindow));
                            }

                            newWindow.Width = width;
                            newWindow.Height = height;
                            // Example: right 1920, bottom 1040, a 300 by 100 window gives Left
                            // 1615 and Top 935; the next toaster then uses 935 as its bottom,
                            // giving Top 830.
                            newWindow.Left = rightWorkArea - newWindow.Width - 5;
                            newWindow.Top = bottomWorkArea - newWindow.Height - 5;
                            // A closing window triggers a restack so the others drop into its
                            // place.
                            newWindow.Closing += new EventHandler<ClosingEventArgs>(onClosing);

                            if (notification.Content != null)
                            {
                                newWindow.Content = notification.Content;
                                newWindow.Content.Loaded += new RoutedEventHandler(onContentLoaded);
                            }

                            newWindow.Show();
                            newWindow.Visibility = Visibility.Visible;

                            // We save the new window
                            CNotificationToaster toaster = new CNotificationToaster(notification.Id, newWindow);
                            toaster.VisibleChanged += new EventHandler<CNotificationToasterVisibleChangeEventArgs>(onToasterVisibleChanged);

                            if (notification.OpeningTime > 0)
                            {
                                // The timer only starts for a positive OpeningTime; zero or less
                                // leaves the toaster open until Close.
                                toaster.StartTimer(notification.OpeningTime);
                            }

                            windows.Add(notification.Id, toaster);
                            CEventTraces.AddTrace("ShowNotificationsWindow", "");
                        }
                        else
                        {
                            // For an Id already shown, no new window is made: the content is
                            // replaced and the timer restarted in place.
                            CNotificationToaster toaster = windows[notification.Id];
                            toaster.VisibleChanged += new EventHandler<CNotificationToasterVisibleChangeEventArgs>(onToasterVisibleChanged);
                            toaster.Window.Content = notification.Content;
                            toaster.ResetTimer();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        public static void Close(String notificationId)
        {
            // If call Close() wich Setvisibility(Collapsed), it makes a pb on GS with ControlBlocking
            // So we close it asynchrone
            Task.Factory.StartNew(() =>
                {
                    try
                    {
                        lock (locker)
                        {
                            if (windows.ContainsKey(notificationId))
                            {
                                // Removed before hiding, so the restack raised by Hide or Close no
                                // longer counts this window.
                                CNotificationToaster toaster = windows[notificationId];
                                windows.Remove(notificationId);
                                toaster.StopTimer();
                                toaster.Hide();

                                // on attend un peu avant de libérer la fenêtre
                                Thread.Sleep(250);
                                toaster.Close();

                                // on se désenregistre
                                toaster.VisibleChanged -= new EventHandler<CNotificationToasterVisibleChangeEventArgs>(onToasterVisibleChanged);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        CLogger.Error(ex);
                    }
                });
        }

        #endregion


        #region Private static fonctions

        private static void onContentLoaded(object sender, RoutedEventArgs e)
        {
            // The content may finish loading before it is on top, so TopMost is applied now and
            // again half a second later from a background task.
            Window window = Window.GetWindow(sender as DependencyObject);

            setTopMost(window);

            Task.Factory.StartNew(() =>
                {
                    Thread.Sleep(500);
                    setTopMost(window);
                });
        }

        /// <summary>
        /// Applies TopMost on the dispatcher thread, re-posting itself there when called from any
        /// other thread, and only to a window that has content and is active and visible.
        /// </summary>
        private static void setTopMost(Window window)
        {
            try
            {
                if (Deployment.Current.Dispatcher.CheckAccess())
                {
                    if (window != null && window.Content != null && window.IsActive && window.IsVisible)
                    {
                        window.TopMost = true;
                    }
                }
                else
                {
                    Deployment.Current.Dispatcher.BeginInvoke(() =>
                        {
                            setTopMost(window);
                        });
                }
            }
            catch (AccessViolationException avex)
            {
                CLogger.Error(avex);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private static void onClosing(object sender, ClosingEventArgs e)
        {
            changePositionToaster();
        }

        /// <summary>
        /// Both visibility changes and closings funnel into the same restack.
        /// </summary>
        private static void onToasterVisibleChanged(object sender, CNotificationToasterVisibleChangeEventArgs e)
        {
            changePositionToaster();
        }

        /// <summary>
        /// Re-lays out every visible toaster from the first display's work area bottom upward, in
        /// dictionary order. Example: bottom 1040 and two visible 100-high windows give Tops 935
        /// then 830.
        /// </summary>
        private static void changePositionToaster()
        {
            try
            {
                lock (locker)
                {
                    double bottomScreen = CSettings.DisplayInfos[0].WorkArea.Bottom;

                    foreach (var item in windows.Where(u => u.Value.Window.IsVisible))
                    {
                        item.Value.Window.Top = bottomScreen - item.Value.Window.Height - 5;
                        bottomScreen = item.Value.Window.Top;
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        #endregion

    }
}
