/*
 * Shows a shared remote screen inside a WPF control and sends local mouse and keyboard input to
 * the conference-room view model as commands. It also places a native video window and a drawing
 * window over the layout area. On load it reads the sharing state from the DataContext, creates
 * the video window named after the host window's title, and hooks the layout's SizeChanged so
 * every resize recomputes placement through setPosition. A left-button press is only recorded as
 * pending, and Each_Tick sends it later, so a double click that arrives first replaces it. When
 * the remote screen is larger than the area, scroll bars appear, and scrolling shifts the drawing
 * window by the negative offsets kept in drawPosX and drawPosY.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Telvirex.TWS.GenericClass;

namespace AlriMex.Conferences
{
    public partial class ApplicationSharing : UserControl
    {
        /// <summary>
        /// Set in Loaded; its ScreenWidth and ScreenHeight strings are parsed with int.Parse on
        /// every move, resize and scroll, so a non-numeric value throws there.
        /// </summary>
        private CApplicationSharing currentApplicationSharing;
        private Window currentWindow;
        /// <summary>
        /// True from a single-click press until the next Each_Tick or button release decides what
        /// to send.
        /// </summary>
        private bool waitingEvent;
        /// <summary>
        /// Counts pending single presses; 2 marks a press that a double or multi click has taken
        /// over, so its release sends nothing.
        /// </summary>
        private int clickDown;
        /// <summary>
        /// Current horizontal offset of the drawing window, zero or negative, written only through
        /// moveMaskAppSharing and clamped in setPosition.
        /// </summary>
        private int drawPosX;
        private int drawPosY;
        /// <summary>
        /// Static, so setPosition calls from every instance of this control share one lock.
        /// </summary>
        private static object lockPosition = new object();

        public ApplicationSharing()
        {
            InitializeComponent();

            // 0 means no left press is pending.
            clickDown = 0;
            // Setup waits for Loaded because Window.GetWindow can only find the host window once
            // the control is inside it.
            Loaded += new RoutedEventHandler(ApplicationSharing_Loaded);
        }

        private void ApplicationSharing_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
           // The right button is sent only on release, as one event with buttonRightDown and a
           // click count of 1; the press handler is empty. The DataContext cast throws if the
           // context is another type.
           WinHelpers.MouseButtonEvent evnt = new WinHelpers.MouseButtonEvent();
           evnt.buttonRightDown = true;
           evnt.clickCount = 1;

           ((ZenvoTec.ViewModels.Conferences.CConferenceRoomExt)DataContext).Command_MouseButtonEvent.Execute(evnt);
        }

        private void ApplicationSharing_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Sends a pending left press. Trace for a slow click: the press sets clickDown 1 and
        /// waitingEvent true, this tick sends buttonLeftDown, and the release then sends
        /// buttonLeftUp. Trace for a quick click: the release comes first and drops clickDown to 0,
        /// so this tick takes the else branch and sends a click with count 1.
        /// </summary>
        public void Each_Tick(object o, EventArgs sender)
        {
            if (waitingEvent)
            {
                if (clickDown == 1)
                {
                    WinHelpers.MouseButtonEvent evnt = new WinHelpers.MouseButtonEvent();
                    evnt.buttonLeftDown = true;

                    ((ZenvoTec.ViewModels.Conferences.CConferenceRoomExt)DataContext).Command_MouseButtonEvent.Execute(evnt);
                }
                else
                {
                    WinHelpers.MouseButtonEvent evnt = new WinHelpers.MouseButtonEvent();
                    evnt.clickCount = 1;
                    evnt.buttonLeftDown = true;

                    ((ZenvoTec.ViewModels.Conferences.CConferenceRoomExt)DataContext).Command_MouseButtonEvent.Execute(evnt);
                }
            }

            // Cleared even when nothing was pending, so a later release goes through the normal
            // path.
            waitingEvent = false;
        }

        private void ApplicationSharing_KeyUp(object sender, KeyEventArgs e)
        {
            // Keys are sent only on KeyUp, with the platform key code and the current modifier
            // flags cast to int.
            WinHelpers.KeyboardEvent evnt = new WinHelpers.KeyboardEvent();
            evnt.clickCount = 1;
            evnt.key = e.PlatformKeyCode;
            evnt.modifier = (int)Keyboard.Modifiers;

            ((ZenvoTec.ViewModels.Conferences.CConferenceRoomExt)DataContext).Command_KeyboardEvent.Execute(evnt);
        }

        private void ApplicationSharing_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void ApplicationSharing_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
          
            // The release came before the tick sent the press, so nothing is sent now; Each_Tick
            // later reports the whole click.
            if (waitingEvent)
            {
                --clickDown;
                return;
            }
        
            else if (clickDown == 1)
            {
                WinHelpers.MouseButtonEvent evt = new WinHelpers.MouseButtonEvent();
                evt.buttonLeftUp = true;

                ((ZenvoTec.ViewModels.Conferences.CConferenceRoomExt)DataContext).Command_MouseButtonEvent.Execute(evt);
            }

            // Reset in every case, including after a double click, which had set clickDown to 2.
            clickDown = 0;
        }

        private void ApplicationSharing_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // WPF's ClickCount counts presses made within the system double-click time.
            int clickCount = e.ClickCount;

            switch (clickCount)
            {
                case 1: //single click
                    ++clickDown;
                    waitingEvent = true;
                    break;

                // Double click trace: press 1 sets clickDown 1, release 1 drops it to 0, and press
                // 2 arrives here. The pending single click is cancelled and one event with
                // clickCount 2 and no button flags is sent; clickDown 2 makes release 2 send
                // nothing.
                case 2: //only double clicks matter
                    waitingEvent = false;
                    clickDown = 2;

                    WinHelpers.MouseButtonEvent evt = new WinHelpers.MouseButtonEvent();
                    evt.clickCount = 2;

                    ((ZenvoTec.ViewModels.Conferences.CConferenceRoomExt)DataContext).Command_MouseButtonEvent.Execute(evt);
                    break;

                // Third and later presses in a sequence send nothing and suppress their releases.
                default:
                    waitingEvent = false;
                    clickDown = 2;
                    break;
            }
        }

        private void ApplicationSharing_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                //Get Manager from my data context
                currentApplicationSharing = ((Telvirex.TWS.GenericClass.CConferenceRoom)(DataContext as ZenvoTec.ViewModels.Conferences.CConferenceRoomExt)).ApplicationSharing;
                // The native video window is created using the host window's title.
                currentWindow = Window.GetWindow(this);
                WinHelpers.HookManager.CreateVideoWindow(currentWindow.Title);
                // From now on every layout resize repositions the native windows through
                // setPosition.
                SharingLayout.SizeChanged += new SizeChangedEventHandler(LayoutRoot_SizeChanged);
                // Widening the host window by one pixel changes the window size, which can start a
                // new layout pass so SharingLayout reports its real size to setPosition.
                Window.GetWindow(this).Width += 1;
                // The drawing window starts at the stored offset, which is 0,0 on the first load,
                // and is sized to the remote screen.
                moveMaskAppSharing(drawPosX, drawPosY, int.Parse(currentApplicationSharing.ScreenWidth), int.Parse(currentApplicationSharing.ScreenHeight));
            }
            catch (Exception ex)
            {
                // A missing DataContext, a missing window or an unparsable screen size ends up
                // here; the failure is logged and the control is left without the SizeChanged
                // hook.
                TWS_Logger.CLogger.Error(ex);
            }
        }

        void LayoutRoot_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The new layout size is used as the visible area, truncated to whole pixels.
            setPosition(drawPosX, drawPosY, (int)e.NewSize.Width, (int)e.NewSize.Height);
        }

        private void ApplicationSharing_MouseMove(object sender, MouseEventArgs e)
        {
            WinHelpers.MouseMoveEvent evt = new WinHelpers.MouseMoveEvent();
            // Scale is divided by 100, so it is treated as a percentage; 2 pixels are then
            // subtracted from the area size.
            double width = (SharingLayout.ActualWidth * ZenvoTec.Utils.COptions.Instance.Scale / 100) - 2;
            double height = (SharingLayout.ActualHeight * ZenvoTec.Utils.COptions.Instance.Scale / 100) - 2;
            double serverwidth = int.Parse(currentApplicationSharing.ScreenWidth);
            double serverheight = int.Parse(currentApplicationSharing.ScreenHeight);
            // Example: Scale 100, ActualWidth 802 gives width 800; a 1600-wide remote screen gives
            // ratio 2, so pointer X 100 is sent as 200.
            double ratioWidth = serverwidth / width;
            double ratioheight = serverheight / height;
            // The position is rounded to an int before scaling, so the result can still be
            // fractional.
            evt.point.X = Convert.ToInt32(e.GetPosition(SharingLayout).X) * ratioWidth;
            evt.point.Y = Convert.ToInt32(e.GetPosition(SharingLayout).Y) * ratioheight;

            ((ZenvoTec.ViewModels.Conferences.CConferenceRoomExt)DataContext).Command_MouseMoveEvent.Execute(evt);
        }

        /// <summary>
        /// Fits the remote screen into the layout area. The remote screen is centered when it is
        /// smaller than the area; otherwise the scroll offset is clamped so it cannot run past the
        /// right or bottom edge.
        /// </summary>
        private void setPosition(int drawingPositionX, int drawingPositionY, int screenW, int screenH)
        {
            try
            {
                lock (lockPosition)
                {
                    int left, top, drawingWidth, drawingHeight;
                    int width = screenW;
                    int height = screenH;

                    // Gets the layout's top-left corner in window coordinates and the remote size;
                    // with hasScrollBar false, width and height stay as passed in.
                    calculatePosition(out left, out top, ref width, ref height, out drawingWidth, out drawingHeight, false);
                    displayingScrollBarsVoid(ref width, ref height, drawingWidth, drawingHeight);
                    initScrollBar(width, height, drawingWidth, drawingHeight);

                    // Example: area 1000 and remote 800 give left = 100 and width = 800, with no
                    // scrolling.
                    if (drawingWidth < width)
                    {
                        left = (width - drawingWidth) / 2;
                        width = drawingWidth;
                        drawPosX = 0;
                    }
                    else if (drawPosX < (drawingWidth - width) * -1) // if watermak is off screen size of the window
                    {
                        drawPosX = (drawingWidth - width) * -1; // set max X move
                    }

                    if (drawingHeight < height)
                    {
                        // Unlike left, the centering margin here is added to the layout's own top.
                        top = ((height - drawingHeight) / 2) + top;
                        height = drawingHeight;
                        drawPosY = 0;
                    }
                    else if (drawPosY < (drawingHeight - height) * -1) // if watermak is off screen size of the window
                    {
                        drawPosY = (drawingHeight - height) * -1; // set max Y move
                    }

                    // Places the video window at the computed rectangle.
                    WinHelpers.HookManager.SetVideoWindowSize(left, top, width, height, left, top, 1, 1);
                    moveMaskAppSharing(drawPosX, drawPosY, drawingWidth, drawingHeight);
                }
            }
            catch (Exception ex)
            {
                TWS_Logger.CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Every change of the drawing offset goes through here, so the stored fields always match
        /// the drawing window's position.
        /// </summary>
        private void moveMaskAppSharing(int drawingPositionX, int drawingPositionY, int drawingWidth, int drawingHeight)
        {
            drawPosX = drawingPositionX;
            drawPosY = drawingPositionY;
            WinHelpers.HookManager.MoveDrawingWindow(drawingPositionX, drawingPositionY, drawingWidth, drawingHeight);
        }

        /// <summary>
        /// Shows a bar when the remote size is at least the area size and hides it, resetting its
        /// value, when the remote size is strictly smaller. Returns true if either bar is shown.
        /// </summary>
        private bool displayingScrollBars(ref int width, ref int height, int drawingWidth, int drawingHeight)
        {
            bool result = false;

            if (drawingWidth < width)
            {
                horizontalScrollBar.Value = 0;
                horizontalScrollBar.Visibility = Visibility.Collapsed;
            }
            else
            {
                horizontalScrollBar.Visibility = Visibility.Visible;
                result = true;
            }

            if (drawingHeight < height)
            {
                verticalScrollBar.Value = 0;
                verticalScrollBar.Visibility = Visibility.Collapsed;
            }
            else
            {
                verticalScrollBar.Visibility = Visibility.Visible;
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Applies the same visibility rules as displayingScrollBars without returning a result;
        /// width and height are only read.
        /// </summary>
        private void displayingScrollBarsVoid(ref int width, ref int height, int drawingWidth, int drawingHeight)
        {
            if (drawingWidth < width)
            {
                horizontalScrollBar.Value = 0;
                horizontalScrollBar.Visibility = Visibility.Collapsed;
            }
            else
            {
                horizontalScrollBar.Visibility = Visibility.Visible;
            }

            if (drawingHeight < height)
            {
                verticalScrollBar.Value = 0;
                verticalScrollBar.Visibility = Visibility.Collapsed;
            }
            else
            {
                verticalScrollBar.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Ranges run from 0 to the excess of the remote size over the area. SmallChange is 1% with
        /// a minimum of 1, and LargeChange is 10% with a minimum of 10. For an excess of 600 these
        /// are 6 and 60.
        /// </summary>
        private void initScrollBar(int newWidth, int newHeight, int drawingWidth, int drawingHeight)
        {
            if (horizontalScrollBar.Visibility == Visibility.Visible)
            {
                horizontalScrollBar.Minimum = 0;
                horizontalScrollBar.Maximum = drawingWidth - newWidth;
                horizontalScrollBar.SmallChange = horizontalScrollBar.Maximum / 100 > 1 ? horizontalScrollBar.Maximum / 100 : 1;
                horizontalScrollBar.LargeChange = horizontalScrollBar.Maximum / 10 > 10 ? horizontalScrollBar.Maximum / 10 : 10;
                horizontalScrollBar.ViewportSize = newWidth;
            }

            if (verticalScrollBar.Visibility == Visibility.Visible)
            {
                verticalScrollBar.Minimum = 0;
                verticalScrollBar.Maximum = drawingHeight - newHeight;
                verticalScrollBar.SmallChange = verticalScrollBar.Maximum / 100 > 1 ? verticalScrollBar.Maximum / 100 : 1;
                verticalScrollBar.LargeChange = verticalScrollBar.Maximum / 10 > 10 ? verticalScrollBar.Maximum / 10 : 10;
                verticalScrollBar.ViewportSize = newHeight;
            }
        }

        private void calculatePosition(out int left, out int top, ref int width, ref int height, out int drawingWidth, out int drawingHeight, bool hasScrollBar = false)
        {
            // The window is looked up again on each call, so currentWindow follows the current
            // host.
            currentWindow = Window.GetWindow(this);
            // Maps the layout's origin into the coordinate space of the window's content; the
            // coordinates are truncated to ints.
            GeneralTransform position = SharingLayout.TransformToVisual(currentWindow.Content as UIElement);
            Point point = position.Transform(new Point(0, 0));
            left = (int)point.X;
            top = (int)point.Y;

            if (hasScrollBar)
            {
                width = (int)SharingLayout.ActualWidth;
                height = (int)SharingLayout.ActualHeight;
            }

            drawingWidth = int.Parse(currentApplicationSharing.ScreenWidth);
            drawingHeight = int.Parse(currentApplicationSharing.ScreenHeight);
        }

        private void VerticalScrollBar_OnScroll(object sender, System.Windows.Controls.Primitives.ScrollEventArgs e)
        {
            // Values below 1 become 1, so the offset is at least 1 pixel even at the top. Example:
            // NewValue 250 moves the drawing window to Y = -250 and keeps the current X.
            int verticalMvt = (int)e.NewValue > 1 ? (int)e.NewValue : 1; // no negative
            moveMaskAppSharing(drawPosX, verticalMvt * -1, int.Parse(currentApplicationSharing.ScreenWidth), int.Parse(currentApplicationSharing.ScreenHeight));
        }

        private void HorizontalScrollBar_OnScroll(object sender, System.Windows.Controls.Primitives.ScrollEventArgs e)
        {
            // Same clamp horizontally: NewValue 0 gives X = -1, and the current Y is kept.
            int horizontalMvt = (int)e.NewValue > 1 ? (int)e.NewValue : 1; // no negative
            moveMaskAppSharing(horizontalMvt * -1, drawPosY, int.Parse(currentApplicationSharing.ScreenWidth), int.Parse(currentApplicationSharing.ScreenHeight));
        }
    }
}
