/*
 * Hosts the call-queue list in its own window. The window opens on a messenger request, brings
 * itself forward when a call arrives on an external queue, and closes when its count of displayed
 * external queues reaches zero. Init registers the opener once, and onOpen wraps a new instance in
 * a CGenericWindow. The Loaded handler then counts external queues and subscribes to each queue's
 * property changes and call collection. A static counter shared by every instance decides when to
 * close, and a size handler grows the window to fit its list.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Threading;

using GalaSoft.MvvmLight.Messaging;

using TWS_Constants;
using TWS_Database;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.Utils;
using ZenvoTec.ViewModels;
using DalvaTro.GenericWindow;

namespace AlriMex.Components.CallsQueues
{
    public partial class MainWindowQueues : UserControl
    {
        #region Static

        /// <summary>
        /// Serialises updates to the static _counter made by property-change handlers.
        /// </summary>
        private static object locker = new object();
        /// <summary>
        /// Number of queues keeping the window open. It is reset and recounted on each Loaded event
        /// and adjusted by item_PropertyChanged.
        /// </summary>
        private static int _counter = 0;
        /// <summary>
        /// Set by the first Init call, so the messenger registration is made only once however
        /// often Init runs.
        /// </summary>
        private static bool isInit = false;

        public static void Init()
        {
            CLogger.Info("Initialising call queues...");

            if (!isInit)
            {
                isInit = true;
                // The main window is the registered recipient, and onOpen runs for each message
                // sent on the "DorreNoQueuesWindow" token.
                Messenger.Default.Register<NotificationMessage>(Application.Current.MainWindow, "DorreNoQueuesWindow", onOpen);
            }

            CLogger.Info("Call queues Initialised");
        }
        #endregion

        #region Constructor

        public MainWindowQueues()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(MainWindowQueues_Loaded);
        }

        void MainWindowQueues_Loaded(object sender, RoutedEventArgs e)
        {
            // The initial count includes every external queue, whatever its IsDisplay value.
            _counter = 0;
            // ItemsSource must already hold an ObservableCollection of CPhoneQueueExt, or the loop
            // below throws.
            ObservableCollection<CPhoneQueueExt> _queues = mySource.ItemsSource as ObservableCollection<CPhoneQueueExt>;
            foreach (CPhoneQueueExt item in _queues)
            {
                if (item.IsExternal)
                    _counter++;

                item.PropertyChanged += new PropertyChangedEventHandler(item_PropertyChanged);

                item.ActiveCallsQueues.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(ActiveCallsQueues_CollectionChanged);
            }
        }

        void ActiveCallsQueues_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            try
            {
                // Only added calls matter, and only while the show-queue-on-call preference is on.
                // Removals and resets are ignored.
                if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add
                    && ViewModelLocator.Preferences.Alerts.IsShowQueueOnCall)
                {
                    ObservableCollection<CPhoneQueueExt> _queues = mySource.ItemsSource as ObservableCollection<CPhoneQueueExt>;
                    Boolean IsExternal = false;
                    foreach (CQueue item in e.NewItems)
                    {
                        // A new call qualifies when its device number equals the device number of
                        // some external queue. The loop stops at the first match.
                        String number = item.GenericQueuedCCo.m_QueueConnections.m_deviceNumber;
                        IsExternal = _queues.Any((u) => { return u.IsExternal && u.Device.Number == number; });
                        if (IsExternal)
                            break;
                    }

                    if (IsExternal)
                        ActivateQueue();
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsExternal and IsDisplay changes affect whether a queue keeps the window open.
            if (e.PropertyName == "IsExternal" || e.PropertyName == "IsDisplay")
            {
                lock (locker)
                {
                    CLogger.Info("Count call queues : " + _counter);
                    CPhoneQueueExt cc = sender as CPhoneQueueExt;

                    // A queue that is now both external and displayed adds one; any other change
                    // to these two properties subtracts one. Example: with a count of 1, a queue
                    // whose IsDisplay turns false drops the count to 0, and the hosting window
                    // closes.
                    if (cc.IsExternal && cc.IsDisplay)
                        _counter++;
                    else
                        _counter--;

                    // The count is clamped at zero so later increments start from a valid value.
                    if (_counter <= 0)
                    {
                        _counter = 0;
                        Window win = Window.GetWindow(this);
                        if (win != null)
                        {
                            win.Close();
                        }
                    }
                }

            }
        }

        private string _queueWindowId = string.Empty;
        public void ActivateQueue()
        {
            try
            {
                if (ViewModelLocator.Preferences.Alerts.IsShowQueueOnCall)
                {
                    Window win = Window.GetWindow(this);
                    if (win != null)
                    {
                        // Saves the window's current TopMost state so dt_Tick can restore it.
                        _topMost = win.TopMost;

                        // Only a window that is not already topmost is raised: it is restored to
                        // Normal, made topmost and activated. After 50 ms dt_Tick puts TopMost
                        // back to false, so the window comes to the front without staying pinned.
                        if (!_topMost)
                        {
                            win.WindowState = System.Windows.WindowState.Normal;
                            win.TopMost = true;
                            win.Activate();
                            // A new timer is created on each activation, and it stops itself on
                            // its first tick.
                            dt = new System.Windows.Threading.DispatcherTimer();
                            dt.Interval = new TimeSpan(0, 0, 0, 0, 50);
                            dt.Tick += new EventHandler(dt_Tick);
                            dt.Start();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        DispatcherTimer dt;
        bool _topMost;
        void dt_Tick(object sender, EventArgs e)
        {
            dt.Stop();
            Window.GetWindow(this).TopMost = _topMost;
        }

        #endregion

        #region Private Methods

        static void onOpen(NotificationMessage mess)
        {
            // The window opens only when the TWS_ALERTER authorisation is set; otherwise the
            // message is ignored.
            if (ViewModelLocator.Authorisation.TWS_ALERTER)
            {
                // Création d'une instance d'une fenêtre générique.
                MainWindowQueues mainWindow = new MainWindowQueues();

                CGenericWindow queueWindow = new CGenericWindow(mainWindow, "CallsQueues")
                {
                    PictureTemplateName = "CallQueues",
                    DefaultWidth = 250,
                    DefaultHeight = 200,
                    CanClose = false,
                    CanMaximize = false,
                    CanTopMost = true,
                    OnClosing = (sender, e) =>
                    {
                        CLogger.Warn("OnClosing");
                        // Clears Cancel only when no queue is both displayed and external, letting
                        // the close go through once nothing is left to show.
                        if ((mainWindow.mySource.ItemsSource as ObservableCollection<CPhoneQueueExt>).Count(u => u.IsDisplay && u.IsExternal) == 0)
                        {
                            e.Cancel = false;
                        }
                    }
                };

                // On Windows, the internal-window callback broadcasts "CloseCallQueuesWindow" as
                // both message text and token.
                if (CSettings.PlatformOS == EPlatformOS.WINDOWS)
                {
                    queueWindow.OnInternalWindow = () =>
                    {
                        CLogger.Warn("OnInternalWindow");
                        Messenger.Default.Send<NotificationMessage>(new NotificationMessage("CloseCallQueuesWindow"), "CloseCallQueuesWindow");
                    };
                }

                // Opening is queued on the dispatcher rather than run inside the messenger
                // callback.
                Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    CGenericWindow.Open(queueWindow, true);
                });
            }
        }

        private void StackPanel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (CSettings.PlatformOS == EPlatformOS.WINDOWS)
            {
                // On Windows, a list of zero height closes the window.
                if (((StackPanel)sender).ActualHeight == 0)
                {
                    Window.GetWindow(this).Close();
                    return;
                }
                else
                {
                    // The window only grows, to the scaled list height plus a scaled 48-unit
                    // allowance. Example: list 150 and scale 1.25 give 150*1.25 + 48*1.25 = 247.5,
                    // so a 200-high window becomes 247.5.
                    if (Window.GetWindow(this).Height < (((StackPanel)sender).ActualHeight * ViewModelLocator.Preferences.Scale.UseScale + 48 * ViewModelLocator.Preferences.Scale.UseScale))
                        Window.GetWindow(this).Height = (((StackPanel)sender).ActualHeight * ViewModelLocator.Preferences.Scale.UseScale + 48 * ViewModelLocator.Preferences.Scale.UseScale);
                }
            }
        }

        private void ScrollViewer_Loaded(object sender, RoutedEventArgs e)
        {
            ScrollViewer _sr = (ScrollViewer)sender;
            // Outside Windows the vertical scroll bar is forced visible.
            if (CSettings.PlatformOS != EPlatformOS.WINDOWS)
            {
                _sr.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
            }
        }
        #endregion
    }
}
