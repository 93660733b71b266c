/*
 * Attaches a delayed popup tooltip to a UI element. On each mouse move, getPosition picks an
 * anchor point from ToolTipPosition. OpenTooltip then discards any existing popup, builds a fresh
 * MyToolTip from ToolTip and the sizing and style properties, and starts a 200 ms timer whose tick
 * opens the popup if CanOpen is true. The popup and the lock are static, so every instance of this
 * behavior shares one popup. Leaving the element, clicking a button, or releasing the left mouse
 * button on any other element closes the tip through CloseToolTip.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using System.Windows.Controls.Primitives;
using GalaSoft.MvvmLight.Threading;
using System.Windows.Threading;
using System.Windows.Media;
using System.Windows.Input;
using SELDAREX_Logger;
using ZenvoTec;

namespace DalvaTro.ToolTip
{
    public class ToolTipBehavior : Behavior<UIElement>
    {
        /// <summary>
        /// Left and Top anchor to the element's top-left corner, and Right to its top-right corner.
        /// Bottom takes X from the element and Y from the pointer, and Mouse and MouseLeft follow
        /// the pointer. Left, Top and MouseLeft are then shifted by the tip's measured size.
        /// </summary>
        public enum Position
        {
            Left,
            Top,
            Right,
            Bottom,
            Mouse,
            MouseLeft
        }
        /// <summary>
        /// The tick stops this timer, so each start gives at most one attempt to open the popup.
        /// </summary>
        DispatcherTimer timerToOpenPopup;
        /// <summary>
        /// Shared by all instances, so building a tip for one element closes and replaces the tip
        /// of any other.
        /// </summary>
        private static Popup popup;

        /// <summary>
        /// A string becomes wrapped text inside MyToolTip; while this is null, OpenTooltip builds
        /// no tip.
        /// </summary>
        public static readonly DependencyProperty ToolTipProperty =
            DependencyProperty.Register("ToolTip", typeof(Object), typeof(ToolTipBehavior), null);

        public static readonly DependencyProperty ToolTipPositionProperty =
            DependencyProperty.RegisterAttached("ToolTipPosition", typeof(Position), typeof(ToolTipBehavior), new PropertyMetadata(Position.Bottom));

        /// <summary>
        /// PositiveInfinity, the default, makes OpenTooltip use the window width minus 10. NaN
        /// leaves the tip's MaxWidth unset, and any other value is used as given. MaxHeight follows
        /// the same rule against the window height.
        /// </summary>
        public static readonly DependencyProperty MaxWidthProperty =
           DependencyProperty.RegisterAttached("MaxWidth", typeof(double), typeof(ToolTipBehavior), new PropertyMetadata(double.PositiveInfinity));



        /// <summary>
        /// NaN, the default, leaves the tip's MinWidth unset.
        /// </summary>
        public static readonly DependencyProperty MinWidthProperty =
                   DependencyProperty.RegisterAttached("MinWidth", typeof(double), typeof(ToolTipBehavior), new PropertyMetadata(double.NaN));


        public static readonly DependencyProperty MaxHeightProperty =
          DependencyProperty.RegisterAttached("MaxHeight", typeof(double), typeof(ToolTipBehavior), new PropertyMetadata(double.PositiveInfinity));

        /// <summary>
        /// When null, OpenTooltip falls back to the application resource MyToolTipStyle.
        /// </summary>
        public static readonly DependencyProperty StyleProperty =
            DependencyProperty.RegisterAttached("Style", typeof(Style), typeof(ToolTipBehavior), null);

        public static readonly DependencyProperty TemplateProperty =
            DependencyProperty.RegisterAttached("Template", typeof(ControlTemplate), typeof(ToolTipBehavior), null);

        /// <summary>
        /// Read only when the timer fires, so setting it false before then keeps a pending tip from
        /// opening; a tip that is already open stays open.
        /// </summary>
        public static readonly DependencyProperty CanOpenProperty =
             DependencyProperty.RegisterAttached("CanOpen", typeof(bool), typeof(ToolTipBehavior), new PropertyMetadata(true, updateCanOpen));

        public Object ToolTip
        {
            get { return (Object)GetValue(ToolTipProperty); }
            set { SetValue(ToolTipProperty, value); }
        }

        public Position ToolTipPosition
        {
            get { return (Position)GetValue(ToolTipPositionProperty); }
            set { SetValue(ToolTipPositionProperty, value); }
        }

        public double MaxWidth
        {
            get { return (double)GetValue(MaxWidthProperty); }
            set { SetValue(MaxWidthProperty, value); }
        }

        public double MinWidth
        {
            get { return (double)GetValue(MinWidthProperty); }
            set { SetValue(MinWidthProperty, value); }
        }


        public double MaxHeight
        {
            get { return (double)GetValue(MaxHeightProperty); }
            set { SetValue(MaxHeightProperty, value); }
        }

        public Style Style
        {
            get { return (Style)GetValue(StyleProperty); }
            set { SetValue(StyleProperty, value); }
        }

        public ControlTemplate Template
        {
            get { return (ControlTemplate)GetValue(TemplateProperty); }
            set { SetValue(TemplateProperty, value); }
        }

        public bool CanOpen
        {
            get { return (bool)GetValue(CanOpenProperty); }
            set { SetValue(CanOpenProperty, value); }
        }
        /// <summary>
        /// Static like popup; every handler that touches popup takes it, across all instances.
        /// </summary>
        private static object locker = new object();
        private static void updateCanOpen(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        /**
         * Drop a ToolTipBehavior in the Interactivity.Behaviors collection is a UserControl.
         * @param ToolTip, can be a textblock or stackpanel.
         * 
         * Sample:
                <i:Interaction.Behaviors>
                    <SELDAREX:ToolTipBehavior >
                        <SELDAREX:ToolTipBehavior.ToolTip>
                            <TextBlock Text="" ></TextBlock>
                        </SELDAREX:ToolTipBehavior.ToolTip>
                    </SELDAREX:ToolTipBehavior>
                </i:Interaction.Behaviors>
         */
        bool sizeChanged;
        /// <summary>
        /// Creates the 200 ms open timer. The tick sets sizeChanged before opening, so the next
        /// SizeChanged of the tip repositions it exactly once.
        /// </summary>
        public ToolTipBehavior()
        {
            try
            {
                ViewModelLocator.Debug.Add("ToolTipBehavior");
                timerToOpenPopup = new DispatcherTimer() { Interval = new TimeSpan(0, 0, 0, 0, 200) };
                timerToOpenPopup.Tick += delegate
                {
                    try
                    {
                        lock (locker)
                        {
                            timerToOpenPopup.Stop();
                            sizeChanged = true;

                            if (CanOpen && popup != null && !popup.IsOpen)
                                popup.IsOpen = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        CLogger.Error(ex);
                    }
                };
            }
            catch (Exception ex)
            { CLogger.Error(ex); }
        }
        /// <summary>
        /// Counterpart of the ViewModelLocator.Debug.Add call in the constructor. Errors are logged
        /// rather than thrown because an exception must not escape a finalizer.
        /// </summary>
        ~ToolTipBehavior()
        {
            try { ViewModelLocator.Debug.Destroy("ToolTipBehavior"); }
            catch (Exception ex)
            { CLogger.Error(ex); }
        }

        protected override void OnAttached()
        {            
            // Every move rebuilds the tip at the current anchor, so Mouse and MouseLeft tips
            // follow the pointer, while opening still waits for the timer.
            AssociatedObject.MouseMove += delegate(object sender, MouseEventArgs e)
            {
                lock (locker)
                {
                // AssociatedObject is the actual UIElement whose Mouse event we wish to trigger a change
                
                    var mainWindow = AssociatedObject.TransformToVisual(null);
                     // The transform is used only for the element-anchored positions; Mouse and
                     // MouseLeft read the pointer from e. OpenTooltip hands back the same point it
                     // receives.
                     Point position = getPosition(mainWindow, e);
                    position = OpenTooltip(position); 
                }
            };

            AssociatedObject.MouseLeave += delegate
            {
                CloseToolTip();
            };

            // Buttons close the tip on Click; other elements close it on left button release.
            if (AssociatedObject is ButtonBase)
                (AssociatedObject as ButtonBase).Click += delegate
                {
                    CloseToolTip();
                };
            else
                AssociatedObject.MouseLeftButtonUp += delegate
                {
                    CloseToolTip();
                };

            base.OnAttached();
        }
        /// <summary>
        /// Replaces the shared popup, open or not, with a new closed one. It then builds a
        /// MyToolTip, places it through the popup's margin at position, and starts the timer. When
        /// ToolTip is null the old popup is still replaced, but the new one stays empty and the
        /// timer is not started.
        /// </summary>
        public Point OpenTooltip(Point position)
        {
            Window parent = Window.GetWindow(AssociatedObject);
            
            if (popup != null)
            {
                try{
                    if (popup.IsOpen)
                        popup.IsOpen = false;
                    popup = null;
                }
                catch (Exception ex) { CLogger.Error(ex); }
            }
            popup = new Popup();

            if (!popup.IsOpen && ToolTip != null)
            {
                MyToolTip toolTip = null;
                /*Nếu ToolTip là string thì sử dụng AttachProperties mà đôi khi giá trị không update ra UI. Dùng MyToolTip.cs*/
                toolTip = new MyToolTip(ToolTip);

                if (!double.IsNaN(MinWidth)) toolTip.MinWidth = MinWidth;

                if (Style == null)
                    toolTip.Style = Application.Current.Resources["MyToolTipStyle"] as Style;
                else
                    toolTip.Style = Style;

                if (Template != null)
                    toolTip.Template = Template;

                // Example: with the default infinite MaxWidth and a window 1024 wide, the tip gets
                // MaxWidth 1014.
                if (!double.IsNaN(MaxWidth))
                    toolTip.MaxWidth = double.IsInfinity(MaxWidth) ? parent.Width - 10 : MaxWidth;

                if (!double.IsNaN(MaxHeight))
                    toolTip.MaxHeight = double.IsInfinity(MaxHeight) ? parent.Height - 10 : MaxHeight;

                // Acts only on the first size change after a timer tick. It reads the anchor back
                // from the popup margin, floors it, shifts it for the tip's size, keeps it inside
                // the window's width and height, and writes it back.
                toolTip.SizeChanged += (s1, e1) =>
                {
                    if (!sizeChanged) { return;}
                    sizeChanged = false;

                    double _width = 0;
                    double left = Math.Floor(popup.Margin.Left);
                    double top = Math.Floor(popup.Margin.Top);
                    double right = Math.Floor(popup.Margin.Right);
                    double bottom = Math.Floor(popup.Margin.Bottom);

                    // Example: margin top 100 and a tip 30 high give top 100 - 35 = 65, leaving a
                    // 5 pixel gap above the anchor.
                    if (ToolTipPosition == Position.Top)
                        top -= toolTip.ActualHeight + 5;

                    if (ToolTipPosition == Position.Left)
                        left -= toolTip.ActualWidth;

                    // MouseLeft sets the tip's right edge 10 pixels left of the anchor, which is
                    // itself 6 pixels right of the pointer.
                    if (ToolTipPosition == Position.MouseLeft)
                        left -= toolTip.ActualWidth + 10;

                    // Right-edge check. Example: left 700 and a tip 150 wide in an 800-wide window
                    // give 850, which is 50 over, so left becomes 700 - 53 = 647.
                    _width = toolTip.ActualWidth + left;
                    if (_width > parent.Width)
                    {
                        double tooltipwidth = _width - parent.Width;
                        bool Isopen = popup.IsOpen;
                        if (Isopen) popup.IsOpen = false;
                        left -= (tooltipwidth + 3);
                        if (Isopen) popup.IsOpen = true;
                    }

                    _width = toolTip.ActualWidth - left;
                    // This runs after the right-edge shift, so a tip wider than the window ends at
                    // left 3.
                    if (left <= 0)
                        left = 3;

                    // Bottom-edge check by the same rule. Example: top 550 and a tip 80 high in a
                    // 600-high window overflow by 30, so top becomes 550 - 33 = 517.
                    _width = toolTip.ActualHeight + top;
                    if (_width > parent.Height)
                    {
                        double tooltipHeight = _width - parent.Height;
                        
                        top -= (tooltipHeight + 3);
                    }

                    popup.Margin = new Thickness(left, top, right, bottom);
                };

                popup.Child = toolTip;
                // The anchor is kept in the popup's left and top margin, where the SizeChanged
                // handler reads it back.
                popup.Margin = new Thickness(position.X, position.Y, 0, 0);
                popup.SetWindow(parent);
                timerToOpenPopup.Start();
            }
            return position;
        }
        /// <summary>
        /// Stops any pending open, then closes and drops the shared popup, whichever instance built
        /// it.
        /// </summary>
        public void CloseToolTip()
        {
            lock (locker)
            try
            {
                timerToOpenPopup.Stop();
                // Đóng luôn popup vì không có IsMouseOver
                if (popup != null)
                {
                    popup.IsOpen = false;
                    popup = null;
                }
            }
            catch (Exception ex) { CLogger.Error(ex); }
        }
        /// <summary>
        /// Returns the anchor for ToolTipPosition with both coordinates rounded to whole pixels.
        /// Example: Mouse with the pointer at (120.4, 50.6) gives (126.4, 54.6), rounded to (126,
        /// 55).
        /// </summary>
        private Point getPosition(GeneralTransform generalTransform, MouseEventArgs e)
        {
            Point point = new Point();
            switch (ToolTipPosition)
            {
                case Position.Left:
                case Position.Top:
                    point = generalTransform.Transform(new Point(0, 0));
                    break;
                case Position.Right:
                    point = generalTransform.Transform(new Point(AssociatedObject.RenderSize.Width, 0));
                    break;
                case Position.Mouse:
                case Position.MouseLeft:
                    point = e.GetPosition(null);
                    point.Y += 4;
                    point.X += 6;
                    break;
                // Bottom, and any value outside the enum, takes X from the element's left edge and
                // Y 20 pixels below the pointer.
                case Position.Bottom:
                default:
                    point = generalTransform.Transform(new Point(0, 0));
                    point.Y = e.GetPosition(null).Y + 20;
                    break;
            }
            point.X = Math.Round(point.X, 0);
            point.Y = Math.Round(point.Y, 0);
            return point;
        }
    }
}
