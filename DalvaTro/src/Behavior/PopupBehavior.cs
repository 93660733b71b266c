/*
 * Opens a shared Popup showing Content when the associated element is clicked. Buttons open it on
 * Click; other elements open it on left mouse button up. Before opening, Content gets Items or
 * Item as its DataContext, a reflected Item property, and a scale transform from preferences. It
 * is then positioned next to the element and kept inside the window width. The popup is static and
 * shared by all instances, so opening one closes the previous one. A global open-popup counter
 * goes up in click and down in ClosePopup. A click on the window or inside the content closes the
 * popup, and so does loss of focus while the pointer is outside it.
 */
using System;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media;
using SELDAREX_Logger;
using ZenvoTec;
using ZenvoTec.ViewModels;

namespace DalvaTro.Behavior
{
    public class PopupBehavior : Behavior<UIElement>
    {
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register("Content", typeof(FrameworkElement), typeof(PopupBehavior), new PropertyMetadata(null));
        public static readonly DependencyProperty ItemProperty = DependencyProperty.Register("Item", typeof(object), typeof(PopupBehavior), new PropertyMetadata(null));
        /// <summary>
        /// Registered as an attached property but read through the instance. It defaults to true,
        /// and false blocks opening.
        /// </summary>
        public static readonly DependencyProperty CanOpenPopupPropery = DependencyProperty.RegisterAttached("CanOpenPopup", typeof(bool), typeof(PopupBehavior), new PropertyMetadata(true));
        /// <summary>
        /// One popup field for every instance. ClosePopup and each new open both act on it.
        /// </summary>
        private static Popup popup;

        public static readonly DependencyProperty ItemsProperty = DependencyProperty.Register("Items", typeof(ObservableCollection<CMenuItem>), typeof(PopupBehavior), new PropertyMetadata(null,UpdateItems));


        public FrameworkElement Content
        {
            get { return (FrameworkElement)GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }

        public object Item
        {
            get { return GetValue(ItemProperty); }
            set { SetValue(ItemProperty, value); }
        }

        public bool CanOpenPopup
        {
            get { return (bool)GetValue(CanOpenPopupPropery); }
            set { SetValue(CanOpenPopupPropery, value); }
        }

        public ObservableCollection<CMenuItem> Items
        {
            get { return (ObservableCollection<CMenuItem>)GetValue(ItemsProperty); }
            set { SetValue(ItemsProperty, value); }
        }

        /// <summary>
        /// Setting Items makes the collection the content's DataContext once Content is set.
        /// </summary>
        private static void UpdateItems(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var content = (d as PopupBehavior).Content;
            if (content != null)
                content.DataContext = e.NewValue;
        }

        protected override void OnAttached()
        {
            // Buttons are hooked through Click; any other element uses MouseLeftButtonUp.
            if (AssociatedObject is ButtonBase)
            {
                (this.AssociatedObject as ButtonBase).Click += (sender, e) =>
                {
                    this.click();
                };
            }
            else
            {
                this.AssociatedObject.MouseLeftButtonUp += (sender, e) =>
                {
                    this.click();
                };
            }
            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
        }

        /// <summary>
        /// Static flag that is true while the pointer is over popup content. It stops
        /// Content_LostFocus from closing the popup then.
        /// </summary>
        private static bool isInPopup = false;

        private void click()
        {
            try
            {
                if (this.Content == null)
                    return;

                if (!this.CanOpenPopup)
                    return;
                // The element's top-left point in root coordinates. It is the start point for both
                // offsets.
                var pos = this.AssociatedObject.TransformToVisual(null).Transform(new Point());
                var window = Window.GetWindow(this.AssociatedObject);

                // Each open replaces Content's RenderTransform with a fresh scale taken from the
                // preferences.
                Content.RenderTransform = new TransformGroup();
                (Content.RenderTransform as TransformGroup).Children.Add(new ScaleTransform() { ScaleX = ViewModelLocator.Preferences.Scale.UseScale, ScaleY = ViewModelLocator.Preferences.Scale.UseScale });

                // When both are set, Items is used as the DataContext in preference to Item.
                if (this.Items == null)
                {
                    this.Content.DataContext = this.Item;
                }
                else
                {
                    this.Content.DataContext = this.Items;
                }

                if (this.Item != null)
                {
                    // Reflection lets any content type with a public Item property receive the
                    // item. Types without one are left alone.
                    PropertyInfo property = Content.GetType().GetProperty("Item");
                    if (property != null)
                    {
                        property.SetValue(Content, Item, null);
                    }
                }

                // Closes the previous popup and empties it, so Content can become the child of the
                // new popup.
                if (popup != null)
                {
                    PopupBehavior.ClosePopup();
                    popup.Child = null;
                }

                popup = new Popup();
                // Width is capped at 200 times the scale, and an auto (NaN) width is also set to
                // that value. For example, a scale of 1.5 gives at most 300.
                if (this.Content.Width > 200 * ViewModelLocator.Preferences.Scale.UseScale || double.IsNaN(this.Content.Width))
                {
                    this.Content.Width = 200 * ViewModelLocator.Preferences.Scale.UseScale;
                }
                // Steps left by 10 until the right edge fits within the window width, then moves 5
                // more and mirrors a negative X to positive. Example: X 950, width 200, window
                // 1000 steps 950, 940, … 800, then ends at 795.
                while (this.Content.Width + pos.X > window.Width)
                {
                    pos.X = pos.X - 10;
                }

                pos.X = pos.X - 5;

                if (pos.X < 0)
                    pos.X = -pos.X;


                // If the content would run past the window bottom when shown below the element, it
                // is placed above with the "Bottom" state; otherwise it goes below with "Top". A
                // NaN Height makes the comparison false, so the content opens below.
                if (this.Content.Height + pos.Y + (this.AssociatedObject as FrameworkElement).ActualHeight > window.Height)
                {
                    VisualStateManager.GoToState(this.Content as Control, "Bottom", false);
                    popup.VerticalOffset = pos.Y - this.Content.Height;
                }
                else
                {
                    VisualStateManager.GoToState(this.Content as Control, "Top", false);
                    popup.VerticalOffset = pos.Y + (this.AssociatedObject as FrameworkElement).ActualHeight;
                }

                popup.HorizontalOffset = pos.X;
                // Losing focus closes the popup unless the pointer is inside it. A click in the
                // content or anywhere in the window content closes it as well.
                this.Content.LostFocus += this.Content_LostFocus;

                this.Content.MouseEnter += (sender, e) =>
                {
                    isInPopup = true;
                };

                this.Content.MouseLeave += (sender, e) =>
                {
                    isInPopup = false;
                };

                this.Content.MouseLeftButtonUp += (sender, e) =>
                {
                    PopupBehavior.ClosePopup();
                };

                (window.Content as UIElement).MouseLeftButtonDown += this.Content_MouseLeftButtonDown;

                popup.SetWindow(window as Window);
                popup.Child = this.Content;
                popup.IsOpen = true;
                // The counter goes up here and down only in ClosePopup.
                ViewModelLocator.CountOpenedPopup++;
            }
            catch (Exception e)
            {
                // Any failure while opening is logged and swallowed, and the click has no further
                // effect.
                CLogger.Error(e);
            }
        }

        /// <summary>
        /// Hooked on the window's root content, so a left button press anywhere there closes the
        /// popup.
        /// </summary>
        private void Content_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            PopupBehavior.ClosePopup();
        }

        private void Content_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!isInPopup)
                PopupBehavior.ClosePopup();
        }

        /// <summary>
        /// Acts only on an open popup. The counter therefore drops once per close, and repeated
        /// calls leave it unchanged.
        /// </summary>
        public static void ClosePopup()
        {
            if (popup != null)
                if (popup.IsOpen)
                {
                    popup.IsOpen = false;
                    ViewModelLocator.CountOpenedPopup--;
                }
        }
    }
}
