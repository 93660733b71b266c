/*
 * Builds the caller-position choices for the sidebar settings. On load under Windows, it rebuilds
 * the shared Monitor list from CSettings.DisplayInfos, giving each display two consecutive slot
 * numbers and marking the one that equals the saved COptions caller position. On other platforms,
 * it hides the checkbox and sidebar configuration instead. When a MonitorDisplay's position
 * command runs, the chosen slot is written back to COptions, saved, and announced through a static
 * event.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Command;
using System.Collections.ObjectModel;
using ZenvoTec.ViewModels.Preferences.Awaiting;
using GalaSoft.MvvmLight.Messaging;
using ZenvoTec.Utils;

namespace RalmeVik.General.SidebarGeneral
{
    public partial class SidebarGeneral : UserControl
    {
        public SidebarGeneral()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(SidebarDisplay_Loaded);
        }

        void SidebarDisplay_Loaded(object sender, RoutedEventArgs e)
        {
            if (CSettings.PlatformOS == EPlatformOS.Win)
            {
                // Cleared first because the list lives in a singleton and outlasts the control;
                // without it, each reload would append duplicate displays.
                Monitor.Instance.MonitorsDisplay.Clear();

                // Each display uses two consecutive numbers: display 0 takes 0 and 1, display 1
                // takes 2 and 3, and so on.
                int i = 0;
                foreach (CDisplayInfo disp in CSettings.DisplayInfos)
                {
                    int left = i;
                    i = i + 1;
                    int right = i;
                    i = i + 1;

                    bool tempLeft = false, tempRight = false;

                    // Left and right always differ, so at most one flag per display is set; a
                    // saved position outside every display's range marks none.
                    int callerPosition = COptions.Instance.CallerPosition;
                    if (left == callerPosition)
                        tempLeft = true;
                    if (right == callerPosition)
                        tempRight = true;

                    // Example: with two displays and caller position 3, the second display gets
                    // left 2, right 3, isLeft false, isRight true.
                    MonitorDisplay monitor = new MonitorDisplay(left, right, tempLeft, tempRight, disp.Availability);
                    Monitor.Instance.MonitorsDisplay.Add(monitor);
                }
            }
            else
            {
                this.checkBox.Visibility = Visibility.Collapsed;
                this.SidebarConfig.Visibility = Visibility.Collapsed;
            }
        }
    }

    /// <summary>
    /// Process-wide holder of the display list that the sidebar view rebuilds; Instance creates it
    /// lazily under a lock.
    /// </summary>
    public class Monitor
    {
        private static object locker = new object();
        private static Monitor _instance;
        public static Monitor Instance
        {
            get
            {
                lock (locker)
                {
                    if (_instance == null)
                    {
                        _instance = new Monitor();
                    }

                    return _instance;
                }
            }
        }

        ObservableCollection<MonitorDisplay> _monitorsDisplay = new ObservableCollection<MonitorDisplay>();

        /// <summary>
        /// The public constructor also assigns _instance, outside the lock, so building a Monitor
        /// directly replaces what Instance returns.
        /// </summary>
        public Monitor()
        {
            _instance = this;
        }

        public ObservableCollection<MonitorDisplay> MonitorsDisplay
        {
            get { return _monitorsDisplay; }
            // Swapping the collection raises no change notification, since this class does not
            // implement one.
            set { _monitorsDisplay = value; }
        }
    }

    /// <summary>
    /// One display's pair of caller-position slots, which of the two is selected, and an id that
    /// the constructor limits to "1" or "2".
    /// </summary>
    public class MonitorDisplay
    {
        int _left;
        int _right;
        bool _isLeft;
        bool _isRight;
        string _idMonitor;

        /// <summary>
        /// Static, so one subscription hears changes from every MonitorDisplay; it is raised with
        /// null sender and null args.
        /// </summary>
        public static event EventHandler<EventArgs> OnPositionChangedEvent;
 
        public string IdMonitor
        {
            get { return _idMonitor; }
            set { _idMonitor = value; }
        }
        public int Left
        {
            get { return _left; }
            set { _left = value; }
        }
        public int Right
        {
            get { return _right; }
            set { _right = value; }
        }
        public bool IsLeft
        {
            get { return _isLeft; }
            set { _isLeft = value; }
        }
        public bool IsRight
        {
            get { return _isRight; }
            set { _isRight = value; }
        }

        GalaSoft.MvvmLight.Command.RelayCommand _command_PositionChanged;
        public GalaSoft.MvvmLight.Command.RelayCommand Command_PositionChanged
        {
            get
            {
                if (_command_PositionChanged == null)
                {
                    // Created once on first access and then reused for all later bindings.
                    _command_PositionChanged = new RelayCommand(positionChanged);
                }

                return _command_PositionChanged;
            }
        }

        public MonitorDisplay(int left, int right, bool isLeft, bool isRight, string idMonitor)
        {
            _left = left;
            _right = right;
            _isLeft = isLeft;
            _isRight = isRight;
            // Any availability other than "1", including null, becomes "2".
            if(idMonitor != "1")
                _idMonitor = "2";
            else
            _idMonitor = idMonitor; 
        }

        /// <summary>
        /// Reads IsLeft/IsRight as set by the view; if both are true the right slot is saved last
        /// and wins, and if neither is, nothing is saved but the event still fires.
        /// </summary>
        void positionChanged()
        {
            if (this.IsLeft == true)
            {
                COptions.Instance.CallerPosition = this.Left;
                COptions.Instance.Save();
            }
            if (this.IsRight == true)
            {
                COptions.Instance.CallerPosition = this.Right;
                COptions.Instance.Save();
            }

            if (OnPositionChangedEvent != null)
            {
                OnPositionChangedEvent(null, null);
            }            
        }
    }
}
