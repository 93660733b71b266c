using System;
using System.Windows;
 
namespace Silverlight.Windows
{
    public class PopupWindow
    {
        #region Static Stuff
 
        /// <summary>
        /// Guards both the lazy creation in the Instance getter and the private setter, so
        /// concurrent first reads still produce a single shared PopupWindow.
        /// </summary>
        private static object _locker = new object();
        private static PopupWindow _instance;
        public static PopupWindow Instance
        {
            get { lock(_locker) { if (_instance == null) { _instance = new PopupWindow(); } return _instance; } }
            private set { lock(_locker) { _instance = value; } }
        }
 
        #endregion
 
        private readonly Window _window;
 
        /// <summary>
        /// The backing window starts collapsed and borderless; it becomes visible only through
        /// IsOpen, and its handle is passed to Hwnd.RemoveFromTaskBar right after construction.
        /// </summary>
        public PopupWindow()
        {
            _window = new Window()
                          {
                              Title = "Popup",
                              WindowStyle = WindowStyle.None,
                              TopMost = true,
                              Visibility = Visibility.Collapsed
                          };
 
            IntPtr winHandle = Hwnd.FindHwnd(_window);
            Hwnd.RemoveFromTaskBar(winHandle);
        }
 
        public FrameworkElement Child
        {
            get { return _window.Content; }
            set { _window.Content = value; }
        }
 
        public bool IsOpen
        {
            get { return _window.Visibility == Visibility.Visible; }
            // PlaceWindow runs before the window is made visible, so an opening popup appears at
            // its final position; setting true while already open re-places it. SetFocusHandler
            // runs after Visibility changes because it reads IsOpen to decide whether to
            // subscribe.
            set
            {
                if (value) { PlaceWindow(); }
                _window.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                SetFocusHandler();
            }
        }
 
        private bool _staysOpen = true;
        public bool StaysOpen {
            get { return _staysOpen; }
            set
            {
                _staysOpen = value;
                SetFocusHandler();
            }
        }
 
        private double _horizontalOffset;
        /// <summary>
        /// The offset, size, target and placement setters each re-place the window only while it is
        /// open; a closed popup picks up the new values the next time IsOpen is set to true.
        /// </summary>
        public double HorizontalOffset
        {
            get { return _horizontalOffset; }
            set
            {
                _horizontalOffset = value;
                if (IsOpen) { PlaceWindow(); }
            }
        }
 
        private double _verticalOffset;
        public double VerticalOffset
        {
            get { return _verticalOffset; }
            set
            { 
                _verticalOffset = value;
                if (IsOpen) { PlaceWindow(); }
            }
        }
 
        public double Width {
            get { return _window.Width; }
            set
            {
                _window.Width = value;
                if (IsOpen) { PlaceWindow(); }
            }
        }
 
        public double Height {
            get { return _window.Height; }
            set
            {
                _window.Height = value;
                if (IsOpen) { PlaceWindow(); }
            }
        }
 
        private FrameworkElement _placementTarget;
        public FrameworkElement PlacementTarget {
            get { return _placementTarget; }
            set
            {
                _placementTarget = value;
                if (IsOpen) { PlaceWindow(); }
            }
        }
 
        private PlacementMode _placement;
        public PlacementMode Placement
        {
            get { return _placement; }
            set
            {
                _placement = value;
                if (IsOpen) { PlaceWindow(); }
            }
        }
 
        private void PlaceWindow()
        {
            PlaceWindowWithinDisplay(GetPlacementPosition());
        }
 
        private Point GetPlacementPosition()
        {
            // Absolute treats the offsets as screen coordinates, while every other mode starts
            // from the target's screen position and shifts by the popup's or the target's size.
            // Left and Top move the popup back by its own Width or Height so it ends up beside the
            // target.
            switch (Placement)
            {
                case PlacementMode.Absolute: return new Point(HorizontalOffset, VerticalOffset);
                case PlacementMode.Relative: return GetRelativePosition(0, 0);
                case PlacementMode.Top: return GetRelativePosition(0, -Height);
                case PlacementMode.Bottom: return GetRelativePosition(0, PlacementTarget.ActualHeight);
                case PlacementMode.Left: return GetRelativePosition(-Width, 0);
                case PlacementMode.Right: return GetRelativePosition(PlacementTarget.ActualWidth, 0);
                // Reached only for integer values cast to PlacementMode outside the six declared
                // names.
                default: throw new InvalidOperationException();
            }
        }
 
        private Point GetRelativePosition(double x, double y)
        {
            var parent = Window.GetWindow(PlacementTarget);
            var borderWidth = 0;
            var borderHeight = 0;
 
            // For the application's main window the style is read from the out-of-browser window
            // settings, not from the window object.
            var parentStyle = parent == Application.Current.MainWindow
                ? Deployment.Current.OutOfBrowserSettings.WindowSettings.WindowStyle
                : parent.WindowStyle;
            // These fixed offsets are added to the parent's Left and Top only when the parent
            // style is SingleBorderWindow; every other style adds zero.
            if (parentStyle == WindowStyle.SingleBorderWindow)
            {
                borderWidth = 10;
                borderHeight = 32;
            }
 
            // Transforming the origin gives the target's top-left corner inside the parent's
            // content. Example: parent at (100,50) with a single border, target at (20,40), zero
            // offsets, Bottom mode with ActualHeight 30 gives X = 100+10+20 = 130 and Y =
            // 50+32+40+30 = 152.
            var transform = PlacementTarget.TransformToVisual(parent.Content);
            var point = transform.Transform(new Point());
 
            return new Point(parent.Left + borderWidth + point.X + HorizontalOffset + x,
                             parent.Top + borderHeight + point.Y + VerticalOffset + y);
        }
 
        private void PlaceWindowWithinDisplay(Point point)
        {
            MonitorInfoEx monitorInfo = DisplayMonitors.GetMonitorInfoFromPoint(point);
 
            // Top is clamped before bottom and left before right, so a popup taller or wider than
            // the work area ends up aligned to the bottom or right edge. Example: bottom 1040,
            // Height 200, Y 900 becomes 840.
            if (point.Y < monitorInfo.WorkArea.Top)
                point.Y = monitorInfo.WorkArea.Top;
            if (point.Y + Height > monitorInfo.WorkArea.Bottom)
                point.Y = monitorInfo.WorkArea.Bottom - Height;
            if (point.X < monitorInfo.WorkArea.Left)
                point.X = monitorInfo.WorkArea.Left;
            if (point.X + Width > monitorInfo.WorkArea.Right)
                point.X = monitorInfo.WorkArea.Right - Width;
 
            _window.Top = point.Y;
            _window.Left = point.X;
        }
 
        /// <summary>
        /// Holds the unsubscribe step for the current GotFocus handler, so at most one handler is
        /// attached at a time.
        /// </summary>
        private Action _removeFocusHandler = () => { };
        private void SetFocusHandler()
        {
            _removeFocusHandler();
            // The closure captures the content instance that was subscribed, so the later removal
            // still targets it even if PlacementTarget changes afterwards.
            if (IsOpen && !_staysOpen && _placementTarget != null)
            {
                var parent = Window.GetWindow(PlacementTarget);
                var content = parent.Content;
                content.GotFocus += TargetWindowGotFocus;
                _removeFocusHandler = () => { content.GotFocus -= TargetWindowGotFocus; };
            }
            else
            {
                _removeFocusHandler = () => { };
            }
        }
 
        /// <summary>
        /// Closing through IsOpen calls SetFocusHandler again, which removes this handler.
        /// </summary>
        private void TargetWindowGotFocus(object sender, RoutedEventArgs e)
        {
            IsOpen = false;
        }
    }
 
    public enum StartupLocation
    {
        Manual,
        CenterOwner
    }
 
    public enum PlacementMode
    {
        Absolute,
        Relative,
        Top,
        Left,
        Bottom,
        Right
    }
}
