/*
 * Shows as many of the toolbar's declared buttons as fit in its width and moves the rest into a
 * drop-down popup that an extra menu button opens. On Loaded, the declared children are copied
 * into _allChildren and the panel is emptied. checkElements then rebuilds the visible row and the
 * overflow panel from that list. It runs again on every size change and on each
 * "ContactsManagerUpdateMenu" message once loading is done. A click on a declared button closes
 * the popup after a short delay, and Close may be called from any thread because it re-posts
 * itself to the dispatcher.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Threading;
using System.Threading.Tasks;

namespace DalvaTro.CustomMenu
{
    /// <summary>
    /// В панель Тула бара добавляет кнопку Menu
    /// Все невлезающие элементы управления перемещает в Menu
    /// </summary>
	public class CustomToolsBar : StackPanel
	{
        /// <summary>
        /// Stays false until onLoaded has captured the declared children, so the resize and message
        /// handlers do not rebuild from an empty _allChildren list.
        /// </summary>
        bool _isInit;
        Button _menu;
        /// <summary>
        /// Master list in declaration order; the visible row and the overflow panel are always
        /// rebuilt from it, never the other way round.
        /// </summary>
        List<FrameworkElement> _allChildren = new List<FrameworkElement>();
        StackPanel _menuContent = new StackPanel();
        /// <summary>
        /// _menu_Click builds a new popup only when this is null, and Close sets it to null, so
        /// each open/close pair goes through a fresh popup.
        /// </summary>
        Popup popup = new Popup();

		public CustomToolsBar ()
		{
            // Only messages sent with this token reach the handler, which re-runs the layout once
            // the bar is initialized.
            Messenger.Default.Register<GalaSoft.MvvmLight.Messaging.NotificationMessage>(this, "ContactsManagerUpdateMenu", onContactsManagerUpdateMenu);

            this.Orientation = System.Windows.Controls.Orientation.Horizontal;
            this.Loaded += new RoutedEventHandler(onLoaded);
            this.SizeChanged += new SizeChangedEventHandler(onSizeChanged);
            // The menu button exists from construction so checkElements can measure it even before
            // it is ever shown.
            createButtonMenu();
		}

        /// <summary>
        /// Обновляем кнопку Menu если изменились Условия отображения кнопок
        /// </summary>
        /// <param name="obj"></param>
        void onContactsManagerUpdateMenu(GalaSoft.MvvmLight.Messaging.NotificationMessage obj)
        {
            // Any exception thrown while rebuilding is swallowed, so a message cannot propagate it
            // to the sender.
            try
            {
                if (_isInit)
                {
                    checkElements();
                }
            }
            catch { }
        }

        /// <summary>
        /// обезжаем размер тулбара и двигаем кнопки в кнопку Менд если размер кнопки превышает размер тулбара
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void onSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Same guard as the message handler: nothing is rebuilt before onLoaded, and
            // exceptions from the rebuild are swallowed.
            try
            {
                if (_isInit)
                {
                    checkElements();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// обезжаем размер тулбара и двигаем кнопки в кнопку Менд если размер кнопки превышает размер тулбара
        /// </summary>
        void checkElements()
        {
            // Running sum of desired widths in declaration order, compared against the available
            // width below.
            double _actualWidth = 0;
            // Room for the menu button is reserved whenever the buttons do not all fit. Example:
            // width 320, menu button 40, four 100-wide buttons: without the reserve three fit (sum
            // 300 < 320); with it only two fit (limit 280).
            bool _containsMenu = this.Children.Contains(_menu);

            // Every element is detached from both panels first, because an element can have only
            // one parent and is re-added to exactly one of them below.
            this.Children.Clear();
            _menuContent.Children.Clear();
            Close();

            // Measuring with infinite space yields each control's natural width rather than a
            // width clipped by the bar.
            _menu.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
            double _totalWidth = 0;
            foreach (FrameworkElement fe in _allChildren)
            {
                fe.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
                _totalWidth += fe.DesiredSize.Width;
            }
            double _menuWidth = (_containsMenu || _totalWidth >= this.ActualWidth) && _totalWidth >= this.ActualWidth ? _menu.DesiredSize.Width : 0;
            List<FrameworkElement> _insideMenu = new List<FrameworkElement>();
            // Widths are not negative, so the running sum only grows: once one element reaches the
            // limit, every later element goes to the overflow list too, and the visible order
            // stays a prefix of the declared order.
            foreach (FrameworkElement fe in _allChildren)
            {
                fe.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
                var width = fe.DesiredSize.Width;
                _actualWidth += width;


                if (_actualWidth < this.ActualWidth - _menuWidth)
                {
                    this.Children.Add(fe);
                }
                else
                {
                    _insideMenu.Add(fe);
                }
            }

            // The menu button is appended only when at least one element overflowed; when
            // everything fits, the bar shows no menu button.
            if (this.Children.Count != _allChildren.Count)
            {
                this.Children.Add(_menu);
                // A fresh panel is built each time, with its shadow and background, and it becomes
                // the popup content on the next open.
                _menuContent = new StackPanel();

                _menuContent.Effect = new DropShadowEffect()
                {
                    BlurRadius = 8,
                    ShadowDepth = 7,
                    Opacity = 0.5,
                    Direction = 313,
                    Color = Colors.Black
                };
                _menuContent.Background = (Brush)Application.Current.Resources["ContactsManageMenuBackground"];
                // The cast assumes the resource is a SolidColorBrush; a fully transparent white
                // resource falls back to the general menu background.
                if (((SolidColorBrush)_menuContent.Background).Color.ToString() == "#00FFFFFF")
                {
                    _menuContent.Background = (Brush)Application.Current.Resources["MenuBackgroundColor"];
                }

                foreach (FrameworkElement fe in _insideMenu)
                {
                    _menuContent.Children.Add(fe);
                }
            }
        }

        void onLoaded(object sender, RoutedEventArgs e)
        {
            // Each declared child is cast to Button, so a toolbar child of any other type throws
            // here.
            foreach (FrameworkElement child in Children)
            {
                ((Button)child).Click += new RoutedEventHandler(CustomToolsBar_Click);
                _allChildren.Add(child);
            }
            Children.Clear();

            _isInit = true;
            checkElements();
        }

        void CustomToolsBar_Click(object sender, RoutedEventArgs e)
        {
            // Close runs on a pool thread after 50 ms; since that thread has no dispatcher access,
            // Close re-posts itself to the UI thread.
            Task.Factory.StartNew(() =>
            {
                //Increase sleep time if you have some api on click. e.g. search etc.
                Thread.Sleep(50);
                Close();
            });
        }

        void createButtonMenu()
        {
            _menu = new Button();
            _menu.Name = "menu";
            _menu.Padding = new Thickness(10,10,10,10);
            _menu.Style = Application.Current.Resources["ActionButtonStyle"] as Style;

            _menu.Content = new ContentControl { Template = Application.Current.Resources["ContactsManager.CustomBarButton"] as ControlTemplate };

            _menu.Click += new RoutedEventHandler(_menu_Click);
        }

        void _menu_Click(object sender, RoutedEventArgs e)
        {
            // Works as a toggle: with a popup present the click only closes it, and the following
            // click builds and opens a new one.
            if (popup == null)
            {
                popup = new Popup();
                Window w = Window.GetWindow(this);
                popup.SetWindow(w);

                // These handlers are added to the window content each time a popup is built. A
                // left press anywhere closes the menu, and a right press is marked handled so it
                // goes no further.
                w.Content.MouseRightButtonDown += delegate(object s, MouseButtonEventArgs args)
                {
                    args.Handled = true;
                };
                w.Content.MouseLeftButtonDown += delegate(object s, MouseButtonEventArgs args)
                {
                    Close();
                };

                // Takes the button's top-left corner relative to the root visual, so the offsets
                // are in window coordinates.
                Point relativePoint = _menu.TransformToVisual(Application.Current.RootVisual as FrameworkElement).Transform(new Point(0, 0));
                double positionTop = relativePoint.Y;
                double positionLeft = relativePoint.X;
                // Places the popup directly under the button, overlapping it by 1 pixel.
                double verticalOffset = positionTop + (_menu).ActualHeight - 1;

                _menuContent.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));

                // Shifts the popup left when it would pass the window's right edge, e.g. left 700,
                // content 150, window 800: overflow 50, so left becomes 700 - 50 - 5 = 645.
                if ((positionLeft + _menuContent.DesiredSize.Width) > w.Width)
                {
                    double difference = (positionLeft + _menuContent.DesiredSize.Width) - w.Width;
                    positionLeft = positionLeft - difference;
                    positionLeft -= 5;
                }
                // The popup takes the measured size of the overflow panel.
                popup.Width = _menuContent.DesiredSize.Width;
                popup.Height = _menuContent.DesiredSize.Height;
                popup.HorizontalOffset = positionLeft;
                popup.VerticalOffset = verticalOffset;
                popup.Child = _menuContent;
            }
            else
            {
                Close();
            }
            if (popup != null)
            {
                popup.CaptureMouse();
                popup.IsOpen = true;
            }
        }

        /// <summary>
        /// Closes this modal window
        /// </summary>
        public void Close()
        {
            // Only the UI thread may touch the popup, so a call from another thread is queued to
            // the dispatcher and handled there.
            if (Deployment.Current.Dispatcher.CheckAccess())
            {
                if (popup != null)
                {
                    popup.ReleaseMouseCapture();
                    popup.IsOpen = false;
                    popup.Child = null;
                    popup = null;
                }
            }
            else
            {
                Deployment.Current.Dispatcher.BeginInvoke(() => Close());
            }
        }
	}
}
