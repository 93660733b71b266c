/*
 * Shows a single popup menu at a time for a button that implements IButtonMenu. The popup, its
 * window and both window mouse handlers are kept in static fields, which Open fills and Close
 * tears down. Calling Open while a popup exists only closes it, so repeated clicks toggle the
 * menu. Open positions the menu below the button, keeps it inside the window horizontally, and
 * after layout may flip it above the button. A left press on the window, loss of focus, or a
 * "CloseMenu" message closes it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ZenvoTec.ViewModels;
using System.Windows.Input;
using System.Windows.Controls.Theming;
using System.Windows.Controls.Primitives;
using ZenvoTec;
using GalaSoft.MvvmLight.Messaging;
using SELDAREX_Logger;
using System.Windows.Media;

namespace DalvaTro.CustomMenu
{
    /// <summary>
    /// логика для всего, что связанно с Popap меню
    /// </summary>
    public partial class Menu
    {
        /// <summary>
        /// Shared by every Menu, so one popup is open at most.
        /// </summary>
        static Popup _popup;
        static Window _currentWindow;
        /// <summary>
        /// The handlers are kept so Close can unsubscribe the exact delegates that Open added to
        /// the window content.
        /// </summary>
        static MouseButtonEventHandler _rightDownHandler;
        static MouseButtonEventHandler _leftDownHandler;

        public Menu()
        {
            try
            {
                InitializeComponent();

                // Both axes use the same preference value, so the menu scales uniformly.
                scaleTransform.ScaleX = ViewModelLocator.Preferences.Scale.UseScale;
                scaleTransform.ScaleY = ViewModelLocator.Preferences.Scale.UseScale;

                // Listens for the "CloseMenu" token, including derived message types, which
                // ItemMenu sends when an enabled item is released.
                Messenger.Default.Register<GalaSoft.MvvmLight.Messaging.NotificationMessage<bool>>(this, "CloseMenu", true, (e) =>
                {
                    Close();
                });
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        /// <summary>
        /// Opens the menu on the specified parent.
        /// </summary>
        /// <param name="parentElement">The element the menu is opened at.</param>
        /// <param name="buttonMenu">The menu items and size.</param>
        public static void Open(ButtonBase parentElement, IButtonMenu buttonMenu)
        {
            // Works as a toggle: with a popup present, Open only closes it.
            if (_popup == null)
            {
                _popup = new Popup();
                _currentWindow = Window.GetWindow(parentElement);
                _popup.SetWindow(_currentWindow);

                _rightDownHandler = delegate(object sender, MouseButtonEventArgs e)
                {
                    e.Handled = true;
                };
                _leftDownHandler = delegate(object sender, MouseButtonEventArgs e)
                {
                    Close();
                };
                _currentWindow.Content.MouseRightButtonDown += _rightDownHandler;
                _currentWindow.Content.MouseLeftButtonDown += _leftDownHandler;

                // Get the position on the screen relative to the control.
                Point relativePoint = parentElement.TransformToVisual(Application.Current.RootVisual).Transform(new Point(0, 0));

                double positionTop = relativePoint.Y;
                double positionLeft = relativePoint.X;

                Menu menu = new Menu();
                // The button's item collection becomes the panel's data context, so each row's
                // CMenuItem comes from it.
                menu.MyDisplayPanel.DataContext = buttonMenu.Items;

                menu.LostFocus += delegate(object sender, RoutedEventArgs e)
                {
                    Close();
                };
                // A requested width wider than the window is clamped to the window width minus 10;
                // e.g. 140 in a 120-wide window gives 110.
                if (buttonMenu.MenuWidht > _currentWindow.Width)
                {
                    menu.Width = _currentWindow.Width - 10;
                }
                else
                {
                    menu.Width = buttonMenu.MenuWidht;
                }
                if (!double.IsNaN(buttonMenu.MenuHeight))
                {
                    menu.MaxHeight = buttonMenu.MenuHeight;
                }

                // Offsets place the menu 5 pixels right of the button and overlapping its bottom
                // edge by 5 pixels.
                double horizontalOffset = positionLeft + 5;
                double verticalOffset = positionTop + (parentElement).ActualHeight - 5;


                // Real height is known only after layout, so the bottom-edge check happens here. A
                // menu that would reach the window bottom moves above the anchor by its height
                // plus 15.
                menu.MyDisplayPanel.Loaded += delegate(object sender, RoutedEventArgs e)
                {
                    menu.Focus();
                    if (verticalOffset + menu.ActualHeight >= _currentWindow.Height)
                    {
                        _popup.VerticalOffset = verticalOffset - menu.ActualHeight - 15;
                    }
                    else
                    {
                        _popup.VerticalOffset = verticalOffset;
                    }
                    menu.LayoutRoot.Opacity = 1;
                };

                // Right-edge clamp, e.g. left 700, width 140, window 800: 705 + 140 >= 800, so the
                // offset becomes 800 - 140 - 15 = 645.
                if (horizontalOffset + menu.Width >= _currentWindow.Width)
                {
                    horizontalOffset = _currentWindow.Width - menu.Width - 15;
                }
                // A zero or negative offset, which a menu wider than the window can produce, is
                // replaced by a 5-pixel margin scaled by the preference.
                if (horizontalOffset <= 0)
                {
                    horizontalOffset = 5 * ViewModelLocator.Preferences.Scale.UseScale;
                }

                _popup.VerticalOffset = verticalOffset;
                _popup.HorizontalOffset = horizontalOffset;
                _popup.Child = menu;
                _popup.CaptureMouse();
                // The menu stays transparent until the Loaded handler has set the final vertical
                // position, so it never appears in the wrong place.
                menu.LayoutRoot.Opacity = 0;
                _popup.IsOpen = true;
                // Counts open popups in shared state; Close lowers it again.
                ViewModelLocator.CountOpenedPopup += 1;
            }
            else
            {
                Close();
            }
        }

        /// <summary>
        /// Closes this modal window
        /// </summary>
        public static void Close()
        {
            // Does nothing unless a popup is present and open, so repeated calls from several
            // close paths take effect once.
            if (_popup != null && _popup.IsOpen)
            {
                _popup.ReleaseMouseCapture();
                _popup.IsOpen = false;
                _popup = null;
                if (_currentWindow != null && _currentWindow.Content != null)
                {
                    _currentWindow.Content.MouseRightButtonDown -= _rightDownHandler;
                    _currentWindow.Content.MouseLeftButtonDown -= _leftDownHandler;
                }
                // Decremented only when an open popup is actually closed.
                ViewModelLocator.CountOpenedPopup -= 1;
            }
        }
    }
}
