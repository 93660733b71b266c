/*
 * Presents the advanced search panel, whose Style is taken from a XAML resource dictionary loaded
 * at construction. Its close button shuts every open popup in the window and lowers the shared
 * open-popup counter once for each popup closed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using ZenvoTec;
using ZenvoTec.Global;
using ZenvoTec.Utils;
using ZenvoTec.ViewModels;
using System.Windows.Media;

namespace DalvaTro.SearchBar
{
    [TemplatePart(Name = "MyCloseButton", Type = typeof(HyperlinkButton))]
    public class CAdvancedSearch : ContentControl
    {
        public CAdvancedSearch()
        {
            // Marking right-clicks as handled stops them from bubbling to the elements behind the
            // panel.
            this.MouseRightButtonDown += (sender, e) =>
            {
                e.Handled = true; 
            };
            ResourceDictionary template = CUtils.GetXamlResources("/DalvaTro;component/SearchBar/AdvancedSearchTemplate.xaml");
            this.Style = template["AdvancedSearchTemplate"] as Style;
        }

        public override void OnApplyTemplate()
        {
            (this.GetTemplateChild("MyCloseButton") as ButtonBase).Click += close_Click;

            base.OnApplyTemplate();
        }

        private void close_Click(object sender, RoutedEventArgs e)
        {
            close();
        }

        private void close()
        {
            foreach (Popup popup in VisualTreeHelper.GetOpenPopups(Window.GetWindow(this)))
            {
                popup.IsOpen = false;
                // The counter drops once per popup, so closing three open popups subtracts three.
                ViewModelLocator.CountOpenedPopup--;
            }
        }
    }
}
