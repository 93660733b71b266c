/*
 * Docks one WPF window to an edge of a chosen monitor as a Windows shell app bar, so that other
 * windows keep out of the space it reserves. RegisterBar stores the window, edge and monitor in
 * static state, finds the native handle, registers the bar with ABM_NEW and then sizes it.
 * UpdateBar resizes the registered bar, and UnregisterBar removes it and frees the slot for a new
 * one. Because all state is static, only one bar can be registered at a time. UpdateBar needs a
 * prior RegisterBar, since it works on the stored window.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace AlriMex
{
    public class SideBarManager
    {
        // Define the callback method's signature.
        private delegate bool EnumMonitorsDelegate(IntPtr hMonitor, IntPtr hdcMonitor, ref RECT lprcMonitor, IntPtr dwData);
        
        // Define the edges for appbaring.
        private enum ABEdge : int
        {
            /// <summary>
            /// Shell edge codes run left, top, right, bottom, which is not the order of the
            /// caller's position numbers, so getPosition maps between them.
            /// </summary>
            ABE_LEFT = 0,
            ABE_TOP = 1,
            ABE_RIGHT = 2,
            ABE_BOTTOM = 3
        }

        private enum ABMsg : int
        {
            /// <summary>
            /// Message codes passed as dwMessage to SHAppBarMessage; this class sends only NEW,
            /// REMOVE, QUERYPOS and SETPOS.
            /// </summary>
            ABM_NEW = 0,
            ABM_REMOVE = 1,
            ABM_QUERYPOS = 2,
            ABM_SETPOS = 3,
            ABM_GETSTATE = 4,
            ABM_GETTASKBARPOS = 5,
            ABM_ACTIVATE = 6,
            ABM_GETAUTOHIDEBAR = 7,
            ABM_SETAUTOHIDEBAR = 8,
            ABM_WINDOWPOSCHANGED = 9,
            ABM_SETSTATE = 10
        }

        private enum ABNotify : int
        {
            /// <summary>
            /// Notification codes that the shell delivers with the registered callback message.
            /// </summary>
            ABN_STATECHANGE = 0,
            ABN_POSCHANGED = 1,
            ABN_FULLSCREENAPP = 2,
            ABN_WINDOWARRANGE = 3
        } 

        // Define the API used to manage the appbars.
        [DllImport("SHELL32", CallingConvention = CallingConvention.StdCall)]
        private static extern uint SHAppBarMessage(int dwMessage, ref APPBARDATA pData);

        [DllImport("USER32")]
        private static extern int GetSystemMetrics(int Index);

        [DllImport("User32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        private static extern bool MoveWindow(IntPtr hWnd, int x, int y, int nWidth, int nHeight, bool repaint);

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        private static extern int RegisterWindowMessage(string msg);
               
        [DllImport("user32.dll", EntryPoint = "FindWindow", SetLastError = true)]
        static extern IntPtr FindWindowByCaption(IntPtr ZeroOnly, string lpWindowName);
           
        [DllImport("user32.dll")]
        [AllowReversePInvokeCalls]
        static extern bool EnumDisplayMonitors(IntPtr hdc, IntPtr lprcClip, EnumMonitorsDelegate lpfnEnum, IntPtr dwData);

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern bool GetMonitorInfo(IntPtr hMonitor, ref MonitorInfo lpmi);

        /// <summary>
        /// Message id from RegisterWindowMessage("AppBarMessage"), given to the shell as the
        /// callback message for bar notifications; the same string yields the same id for every
        /// caller in the session.
        /// </summary>
        static int uCallBack;

        /// <summary>
        /// Kept in a static field so the delegate handed to native code is not garbage-collected
        /// while EnumDisplayMonitors calls it.
        /// </summary>
        static EnumMonitorsDelegate s_enumMonitor;
        /// <summary>
        /// Rebuilt on each getDisplays call and filled by monitorsEnums.
        /// </summary>
        static DisplayInfoCollection s_screens;


        private static IntPtr _hWnd { get; set; }

        private static Window _window { get; set; }
                
        private static int _screen { get; set; }
        
        private static int _position { get; set; }

        private static DisplayInfo _displayInfo { get; set; }

        private static ABEdge _edge { get; set; }

        

        /// <summary>
        /// Throws if a bar is already registered. screen indexes monitors in enumeration order and
        /// throws ArgumentOutOfRangeException when too large. position uses getPosition's
        /// numbering, and widthOrHeight is the bar thickness in pixels across the docked edge.
        /// </summary>
        public static void RegisterBar(Window window, int screen, int position, double widthOrHeight)
        {
            if (_window != null)
            {
                throw new Exception("Sidebar already open. Close it before continuing.");
            }
            _window = window;
            _screen = screen;
            _position = position;

            getPosition();

            // The window must already exist as a native window, or FindWindow returns zero.
            _hWnd = findHwnd(window);
            
            _displayInfo = getDisplays()[screen];

            newPositionWindow();

            APPBARDATA abd = new APPBARDATA();
            abd.Size = Marshal.SizeOf(abd);
            abd.hWnd = _hWnd;
            uCallBack = RegisterWindowMessage("AppBarMessage");
            abd.CallbackMessage = uCallBack;

            // The bar must be registered with ABM_NEW before the shell accepts QUERYPOS and SETPOS
            // for this handle.
            SHAppBarMessage((int)ABMsg.ABM_NEW, ref abd);

            ABSetPosition(_hWnd, _displayInfo, _edge, widthOrHeight);
        }
        
        /// <summary>
        /// Applies a new thickness on the same edge, using the monitor data read at registration.
        /// </summary>
        public static void UpdateBar(double widthOrHeight)
        {
            newPositionWindow();
            ABSetPosition(_hWnd, _displayInfo, _edge, widthOrHeight, true);
        }

        /// <summary>
        /// Setting _window to null lets RegisterBar be called again.
        /// </summary>
        public static void UnregisterBar()
        {
            APPBARDATA abd = new APPBARDATA();
            abd.Size = Marshal.SizeOf(abd);
            abd.hWnd = _hWnd;

            SHAppBarMessage((int)ABMsg.ABM_REMOVE, ref abd);

            _window = null;
        }

        /// <summary>
        /// Maps 0 left, 1 right, 2 top and 3 bottom to shell edge codes; any other value leaves the
        /// left edge.
        /// </summary>
        private static void getPosition()
        {
            _edge = ABEdge.ABE_LEFT;

            switch (_position)
            {
                case 0://Left
                    _edge = ABEdge.ABE_LEFT;
                    break;

                case 1://right
                    _edge = ABEdge.ABE_RIGHT;
                    break;

                case 2://Top
                    _edge = ABEdge.ABE_TOP;
                    break;

                case 3://Bottom
                    _edge = ABEdge.ABE_BOTTOM;
                    break;
            }
        }

        [AllowReversePInvokeCalls]
        private static IntPtr findHwnd(Window window)
        {
            // A Guid suffix makes the caption unique so FindWindow matches only this window; the
            // original title is restored right after, so "Bar" is only briefly "Bar(guid)".
            string tmpTitle = window.Title;
            string uniqueTitle = tmpTitle + "(" + Guid.NewGuid().ToString() + ")";
            window.Title = uniqueTitle;
            IntPtr handle = FindWindowByCaption(IntPtr.Zero, uniqueTitle);
            window.Title = tmpTitle;
            return handle;
        }

        [AllowReversePInvokeCalls]
        private static DisplayInfoCollection getDisplays()
        {
            s_enumMonitor = monitorsEnums;
            s_screens = new DisplayInfoCollection();
            EnumDisplayMonitors(IntPtr.Zero, IntPtr.Zero, s_enumMonitor, IntPtr.Zero);
            return s_screens;
        }

        [AllowReversePInvokeCalls]
        private static bool monitorsEnums(IntPtr hMonitor, IntPtr hdcMonitor, ref RECT lprcMonitor, IntPtr dwData)
        {
            MonitorInfo mi = new MonitorInfo();
            mi.Size = Marshal.SizeOf(mi);
            bool success = GetMonitorInfo(hMonitor, ref mi);
            if (success)
            {
                DisplayInfo di = new DisplayInfo();
                // Example: a monitor with Left 1920 and Right 3840 gives the width "1920".
                di.ScreenWidth = (mi.Monitor.Right - mi.Monitor.Left).ToString();
                di.ScreenHeight = (mi.Monitor.Bottom - mi.Monitor.Top).ToString();
                di.MonitorArea = mi.Monitor;
                di.WorkArea = mi.Work;
                di.Availability = mi.Flags.ToString();
                s_screens.Add(di);
            }
            return true;
        }

        /// <summary>
        /// Resets a maximized or minimized window to Normal and parks it off screen at a fixed 250
        /// by 800 size; MoveWindow in ABSetPosition then sets the final bounds.
        /// </summary>
        private static void newPositionWindow()
        {
            _window.WindowState = WindowState.Normal;

            _window.Top = -10000;
            _window.Left = -10000;
            _window.Width = 250;
            _window.Height = 800;
        }

        /// <summary>
        /// Proposes a rectangle of the given thickness against the chosen edge and lets the shell
        /// adjust it with ABM_QUERYPOS for taskbars and other bars. It then restores the thickness
        /// from the side the shell settled on, reserves the result with ABM_SETPOS and moves the
        /// window there.
        /// </summary>
        private static void ABSetPosition(IntPtr hWnd, DisplayInfo displayInfo, ABEdge position, double widthOrHeight, Boolean isUpdate = false)
        {
            APPBARDATA barData = new APPBARDATA();
            barData.Size = Marshal.SizeOf(barData);
            barData.hWnd = hWnd;

            barData.Edge = (int)position;

            // Side bars span the work area's height and start at the monitor's outer edge; top and
            // bottom bars span the work area's width instead.
            if (barData.Edge == (int)ABEdge.ABE_LEFT || barData.Edge == (int)ABEdge.ABE_RIGHT)
            {
                barData.Rect.Top = displayInfo.WorkArea.Top;
                barData.Rect.Bottom = displayInfo.WorkArea.Bottom;

                if (barData.Edge == (int)ABEdge.ABE_LEFT)
                {
                    barData.Rect.Left = displayInfo.MonitorArea.Left;
                    // Right is Left plus the thickness, e.g. 0 and 250.
                    barData.Rect.Right = barData.Rect.Left + (int)widthOrHeight;
                }
                else
                {
                    barData.Rect.Right = displayInfo.MonitorArea.Right;
                    barData.Rect.Left = barData.Rect.Right - (int)widthOrHeight;
                }
            }
            else
            {
                barData.Rect.Left = displayInfo.WorkArea.Left;
                barData.Rect.Right = displayInfo.WorkArea.Right;

                if (barData.Edge == (int)ABEdge.ABE_TOP)
                {
                    barData.Rect.Top = displayInfo.MonitorArea.Top;
                    barData.Rect.Bottom = barData.Rect.Top + (int)widthOrHeight;
                }
                else
                {
                    barData.Rect.Bottom = displayInfo.MonitorArea.Bottom;
                    barData.Rect.Top = barData.Rect.Bottom - (int)widthOrHeight;
                }
            }

            // The shell may shift the proposed edge inward, for example moving Left from 0 to 40
            // to clear a 40-pixel taskbar, which would make the bar thinner.
            SHAppBarMessage((int)ABMsg.ABM_QUERYPOS, ref barData);

            if (barData.Edge == (int)ABEdge.ABE_LEFT)
            {
                // Restores the thickness after such a shift: with Left now 40 and a thickness of
                // 250, Right becomes 290.
                barData.Rect.Right = barData.Rect.Left + (int)widthOrHeight;
            }
            else if (barData.Edge == (int)ABEdge.ABE_RIGHT)
            {
                barData.Rect.Left = barData.Rect.Right - (int)widthOrHeight;
            }
            else if (barData.Edge == (int)ABEdge.ABE_TOP)
            {
                barData.Rect.Bottom = barData.Rect.Top + (int)widthOrHeight;
            }
            else if (barData.Edge == (int)ABEdge.ABE_BOTTOM)
            {
                barData.Rect.Top = barData.Rect.Bottom - (int)widthOrHeight;
            }

            SHAppBarMessage((int)ABMsg.ABM_SETPOS, ref barData);

            int newWidth = barData.Rect.Right - barData.Rect.Left;

            int newHeight = barData.Rect.Bottom - barData.Rect.Top;
          
            // A native move in screen pixels that replaces the off-screen placement made by
            // newPositionWindow.
            MoveWindow(barData.hWnd, barData.Rect.Left, barData.Rect.Top, newWidth, newHeight, true);
        }


    }
}
