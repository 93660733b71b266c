/*
 * Renders a single row of a popup menu from the CMenuItem found in its DataContext. Once loaded, a
 * divider item switches to a divider visual state and nothing else happens. An enabled item in an
 * enabled control gets hover states, and a disabled item gets the "IsEnabled" state. Releasing the
 * left button on an enabled item sends the "CloseMenu" message that open Menu instances listen
 * for.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using ZenvoTec.ViewModels;
using DalvaTro.CustomMenu;
using SELDAREX_Localizing_SL;
using GalaSoft.MvvmLight.Messaging;
using ZenvoTec;
using System.Windows.Input;

namespace DalvaTro.CustomMenu
{
    /// <summary>
    /// Представляет элемент Меню 
    /// </summary>
    public class ItemMenu : ContentControl
    {
        /// <summary>
        /// Set only in the Loaded handler; before that, mouse-up sends nothing because this is
        /// null.
        /// </summary>
        CMenuItem currentItem;
        public ItemMenu()
			: base()
		{
            Template = Application.Current.Resources["ItemMenuTemplate"] as ControlTemplate;
            Loaded +=new RoutedEventHandler(customMenu_Loaded);
            MouseLeftButtonUp +=new MouseButtonEventHandler(ItemMenu_MouseLeftButtonUp);
            // A right press is marked handled so it does not bubble up past the menu item.
            MouseRightButtonDown += new MouseButtonEventHandler(delegate(object sender, MouseButtonEventArgs e) { e.Handled = true; });
        }

        public override void OnApplyTemplate()
        {
            // The template must contain a Grid named "grid1"; its text is translated before the
            // base template logic runs.
            TranslateComponent.RendererTranslate((Grid)GetTemplateChild("grid1"));
            base.OnApplyTemplate();
        }

        private void customMenu_Loaded(object sender, RoutedEventArgs e)
        {
            currentItem = this.DataContext as CMenuItem;
            if (currentItem != null)
            {
                // Dividers return early, so they get no hover handlers.
                if (currentItem.IsDivider)
                {
                    VisualStateManager.GoToState(this, "DisplayDivider", true);
                    return;
                }

                if (currentItem.IsEnabled)
                {
                    // Hover states are wired only when both the data item and the control are
                    // enabled.
                    if (this.IsEnabled)
                    {
                        this.MouseEnter += new MouseEventHandler((s, evt) =>
                        {
                            VisualStateManager.GoToState(this, "MouseOver", true);
                        });
                        this.MouseLeave += new MouseEventHandler((s, evt) =>
                        {
                            VisualStateManager.GoToState(this, "Normal", true);
                        });
                    }
                }
                else
                {
                    VisualStateManager.GoToState(this, "IsEnabled", true);
                }
            }
        }

        /// <summary>
        /// (So that when mouse back up close menu when Menu is CharacterListPage)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ItemMenu_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (currentItem != null && currentItem.IsEnabled)
            {
                // The message carries the "CloseMenu" token, which Menu registers for, so any menu
                // open at that moment closes.
                Messenger.Default.Send<GalaSoft.MvvmLight.Messaging.NotificationMessage<bool>>(new GalaSoft.MvvmLight.Messaging.NotificationMessage<bool>(true, string.Empty), "CloseMenu");
            }
        }

    }
}
