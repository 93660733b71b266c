/*
 * Attaches a delayed popup tooltip to a toggle button, with content that depends on the button's
 * checked state. On each mouse move, MouseMoveAssociateObject computes an anchor with getPosition.
 * When the shared popup is not open, it builds a MyToolTip from ToolTipUnchecked if IsChecked is
 * false and from ToolTipChecked otherwise. It stores the anchor in the popup's margin and starts a
 * 200 ms timer whose tick opens the popup. The popup and lock are static, shared by every instance
 * of this class but separate from those of ToolTipBehavior.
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

namespace DalvaTro.ToolTip
{
    /**
     * Drop ToolTipBehaviorForToggleButton vào Interactivity.Behaviors cho Toggle Button
     * : Thuộc tính này bắt 2 giá trị ToolTipChecked , ToolTipUnchecked
     */
    public class ToolTipBehaviorForToggleButton : Behavior<UIElement>
    {
        /// <summary>
        /// Read by getPosition for the anchor and by the SizeChanged handler, which shifts Left,
        /// Top and MouseLeft tips by their measured size.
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
        DispatcherTimer timerToOpenPopup;
        /// <summary>
        /// One popup for all instances of this class, so a tip built for one element replaces a
        /// closed one left by another.
        /// </summary>
        private static Popup popup;

        /// <summary>
        /// Must be non-null for any tip to be built, even when the button is unchecked and this
        /// value is not the one shown.
        /// </summary>
        public static readonly DependencyProperty ToolTipCheckedProperty =
            DependencyProperty.Register("ToolTipChecked", typeof(Object), typeof(ToolTipBehaviorForToggleButton), null);

        /// <summary>
        /// Shown only when IsChecked is exactly false; an indeterminate null state shows
        /// ToolTipChecked instead.
        /// </summary>
        public static readonly DependencyProperty ToolTipUncheckedProperty =
            DependencyProperty.Register("ToolTipUnchecked", typeof(Object), typeof(ToolTipBehaviorForToggleButton), null);

        public static readonly DependencyProperty ToolTipPositionProperty =
            DependencyProperty.RegisterAttached("ToolTipPosition", typeof(Position), typeof(ToolTipBehaviorForToggleButton), new PropertyMetadata(Position.Bottom));

        /// <summary>
        /// PositiveInfinity, the default, means the window width minus 10. NaN leaves the tip's
        /// MaxWidth unset, and other values are used as given. MaxHeight works the same way against
        /// the window height.
        /// </summary>
        public static readonly DependencyProperty MaxWidthProperty =
           DependencyProperty.RegisterAttached("MaxWidth", typeof(double), typeof(ToolTipBehaviorForToggleButton), new PropertyMetadata(double.PositiveInfinity));

        public static readonly DependencyProperty MaxHeightProperty =
          DependencyProperty.RegisterAttached("MaxHeight", typeof(double), typeof(ToolTipBehaviorForToggleButton), new PropertyMetadata(double.PositiveInfinity));

        /// <summary>
        /// When null, the application resource MyToolTipStyle is used.
        /// </summary>
        public static readonly DependencyProperty StyleProperty =
            DependencyProperty.RegisterAttached("Style", typeof(Style), typeof(ToolTipBehaviorForToggleButton), null);

        public static readonly DependencyProperty TemplateProperty =
            DependencyProperty.RegisterAttached("Template", typeof(ControlTemplate), typeof(ToolTipBehaviorForToggleButton), null);

        public Object ToolTipChecked
        {
            get { return (Object)GetValue(ToolTipCheckedProperty); }
            set { SetValue(ToolTipCheckedProperty, value); }
        }

        public Object ToolTipUnchecked
        {
            get { return (Object)GetValue(ToolTipUncheckedProperty); }
            set { SetValue(ToolTipUncheckedProperty, value); }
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
        /// <summary>
        /// Every read and replacement of popup in the mouse, timer and close handlers happens under
        /// this lock.
        /// </summary>
        private static object locker = new object();

        /**
         * Drop a ToolTipBehaviorForToggleButton in the Interactivity.Behaviors collection is a UserControl.
         * @param ToolTipChecked, ToolTipUnchecked can be a textblock or stackpanel.
         * 
         * Sample:
         * <SELDAREXControl:SELDAREXToggleButton 
         * <i:Interaction.Behaviors>
                    <ToolTip:ToolTipBehaviorForToggleButton 
                        ToolTipPosition="Right"
                        MaxWidth="{Binding MaxWidth}">
                        <ToolTip:ToolTipBehaviorForToggleButton.ToolTipChecked>
                            <TextBlock Text="{Binding CheckedText}" ></TextBlock>
                        </ToolTip:ToolTipBehaviorForToggleButton.ToolTipChecked>
                        <ToolTip:ToolTipBehaviorForToggleButton.ToolTipUnchecked>
                            <TextBlock Text="{Binding UnCheckedText}"></TextBlock>
                        </ToolTip:ToolTipBehaviorForToggleButton.ToolTipUnchecked>
                    </ToolTip:ToolTipBehaviorForToggleButton>
         * </i:Interaction.Behaviors>
         * <SELDAREXControl:SELDAREXToggleButton>
         */
        
        public ToolTipBehaviorForToggleButton()
        {            
            // The tick stops the timer, so each start opens the popup at most once; no CanOpen
            // property gates it.
            timerToOpenPopup = new DispatcherTimer() { Interval = new TimeSpan(0, 0, 0, 0, 200) };
            timerToOpenPopup.Tick += delegate
            {
                try
                {
                    lock (locker)
                    {
                        timerToOpenPopup.Stop();
                        if (popup != null && !popup.IsOpen)
                            popup.IsOpen = true;
                    }
                }
                catch (Exception ex) { CLogger.Error(ex); }
            };
        }

        protected override void OnAttached()
        {
            // Runs on every move, but while the popup is open the anchor it computes goes unused.
            AssociatedObject.MouseMove += delegate (object sender, MouseEventArgs e)
            {
                MouseMoveAssociateObject(sender, e);
            };
            AssociatedObject.MouseLeave += delegate(object sender, MouseEventArgs e)
            {
                closeToolTip();
            };
            // Buttons close the tip on Click; other elements close it on left button release.
            if (AssociatedObject is ButtonBase)
                (AssociatedObject as ButtonBase).Click += delegate 
                {
                    closeToolTip();
                };
            else
                AssociatedObject.MouseLeftButtonUp += delegate
                {
                    closeToolTip();
                };

            base.OnAttached();
        }

        /// <summary>
        /// Closes and drops the shared popup, whichever instance built it. A timer still pending
        /// afterwards finds popup null at its tick and opens nothing.
        /// </summary>
        private void closeToolTip()
        {
            if (popup != null)
            {
                lock (locker)
                {
                    popup.IsOpen = false;
                    popup = null;
                }
            }
        }
        /// <summary>
        /// Builds a tip only when no popup is open. A popup that exists but is still closed, such
        /// as one waiting for the timer, is discarded and rebuilt, so the tip reflects the current
        /// checked state and anchor. While the popup is open, mouse moves change nothing.
        /// </summary>
        private void MouseMoveAssociateObject(object sender, MouseEventArgs e)
        {
            // AssociatedObject is the actual UIElement whose Mouse event we wish to trigger a change
            Window parent = Window.GetWindow(AssociatedObject);
            // This represents the FrameworkElements position relative to either the window in case of attached properties, or itself
            // This is needed when attaching the popup to the mouseposition to get the relative position
            var generalTransform = AssociatedObject.TransformToVisual(parent.Content as UIElement);

            // Get the position depending on the position in the UI we want to equip the popup with
            Point position = getPosition(generalTransform, e);

            lock (locker)
            {
                if (popup != null && !popup.IsOpen) popup = null;
                if (popup == null) popup = new Popup();
                if (!popup.IsOpen && ToolTipChecked != null)
                {
                    MyToolTip toolTip = null;                    
                    // Any element other than a ToggleButton throws here, and nothing in this
                    // method catches the exception.
                    if (AssociatedObject is ToggleButton)
                    {
                        if ((AssociatedObject as ToggleButton).IsChecked == false)
                        {
                            toolTip = new MyToolTip(ToolTipUnchecked);
                        }
                        else
                            toolTip = new MyToolTip(ToolTipChecked);                        
                    }
                    else
                        throw new Exception("Not ToggleButton - Use ToolTipBehavior");

                    if (Style == null)
                        toolTip.Style = System.Windows.Application.Current.Resources["MyToolTipStyle"] as System.Windows.Style;
                    else
                        toolTip.Style = Style;

                    if (Template != null)
                        toolTip.Template = Template;

                    // Example: with the default infinite MaxWidth and a window 1024 wide, the tip
                    // gets MaxWidth 1014.
                    if (!double.IsNaN(MaxWidth))
                        toolTip.MaxWidth = double.IsInfinity(MaxWidth) ? parent.Width - 10 : MaxWidth;

                    if (!double.IsNaN(MaxHeight))
                        toolTip.MaxHeight = double.IsInfinity(MaxHeight) ? parent.Height - 10 : MaxHeight;

                    // Runs on every size change of the tip. Each run starts from the margin the
                    // popup currently has, so its shifts apply to the present placement rather
                    // than to the original anchor.
                    toolTip.SizeChanged += delegate(object s1, SizeChangedEventArgs e1)
                    {
                        double _width = 0;

                        // Example: margin top 100 and a tip 30 high give 70, placing the tip
                        // directly above the anchor with no gap.
                        if (ToolTipPosition == Position.Top)
                            popup.Margin = new Thickness(popup.Margin.Left, popup.Margin.Top - toolTip.ActualHeight, popup.Margin.Right, popup.Margin.Bottom);

                        if (ToolTipPosition == Position.Left)
                            popup.Margin = new Thickness(popup.Margin.Left - toolTip.ActualWidth, popup.Margin.Top, popup.Margin.Right, popup.Margin.Bottom);

                        // The anchor lies 6 pixels right of the pointer, so the tip's right edge
                        // ends 4 pixels left of the pointer.
                        if (ToolTipPosition == Position.MouseLeft)
                            popup.Margin = new Thickness(popup.Margin.Left - toolTip.ActualWidth - 10, popup.Margin.Top, popup.Margin.Right, popup.Margin.Bottom);

                        // Example: left 700 and a tip 150 wide in an 800-wide window overflow by
                        // 50, so left becomes 700 - 53 = 647.
                        _width = toolTip.ActualWidth + popup.Margin.Left;
                        if (_width > parent.Width)
                        {
                            //tooltip width đang bị chìa ra ngoài bao nhiêu pixel .now do do space the left of tooltip
                            double tooltipwidth = _width - parent.Width;
                            popup.Margin = new Thickness(popup.Margin.Left - tooltipwidth - 3, popup.Margin.Top, popup.Margin.Right, popup.Margin.Bottom);
                        }

                        _width = toolTip.ActualWidth - popup.Margin.Left;
                        // This runs after the right-edge shift, so a tip wider than the window
                        // ends at left 3.
                        if (popup.Margin.Left <= 0)
                            popup.Margin = new Thickness(3, popup.Margin.Top, popup.Margin.Right, popup.Margin.Bottom);

                        // Example: top 550 and a tip 80 high in a 600-high window overflow by 30,
                        // giving top 550 - 33 = 517.
                        _width = toolTip.ActualHeight + popup.Margin.Top;
                        if (_width > parent.Height)
                        {
                            double tooltipHeight = _width - parent.Height;
                            popup.Margin = new Thickness(popup.Margin.Left, popup.Margin.Top - tooltipHeight - 3, popup.Margin.Right, popup.Margin.Bottom);
                        }

                        // Forces top to 3 whenever the margin top is not above zero, so the tip
                        // stays inside the top of the window.
                        _width = popup.Margin.Top;
                        if (_width <= 0)
                            popup.Margin = new Thickness(popup.Margin.Left, 3, popup.Margin.Right, popup.Margin.Bottom);
                    };

                    popup.Child = toolTip;
                    // The anchor is kept in the popup's left and top margin, where the SizeChanged
                    // handler reads it back.
                    popup.Margin = new Thickness(position.X, position.Y, 0, 0);
                    popup.SetWindow(parent);
                    timerToOpenPopup.Start();
                }
            }
        }

        /// <summary>
        /// Coordinates are returned unrounded. Left, Top and Right come from the transform to the
        /// window content, Mouse and MouseLeft add (6, 4) to the pointer, and Bottom takes X from
        /// the element's left edge and Y 20 pixels below the pointer. Example: Mouse with the
        /// pointer at (120.4, 50.6) gives (126.4, 54.6).
        /// </summary>
        private Point getPosition (GeneralTransform generalTransform, MouseEventArgs e)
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
                case Position.Bottom:
                default:
                    point = generalTransform.Transform(new Point(0, 0));
                    point.Y = e.GetPosition(null).Y + 20;
                    break;
            }

            return point;
        }
    }
}
