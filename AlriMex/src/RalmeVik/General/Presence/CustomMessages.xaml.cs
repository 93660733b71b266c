/*
 * Code-behind for the custom presence messages view. Once its layout root has loaded, it wraps the
 * CustomPresences collection of the root's DataContext in a Catel ChangeNotificationWrapper and
 * subscribes to that wrapper's collection-changed event. Any text box wired to textBox_Loaded
 * receives keyboard focus as soon as it loads.
 */
using System.Windows.Controls;
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using ZenvoTec.ViewModels;
using ZenvoTec.ViewModels.Communicator.SidebarMenu.CustomPresences;
using ZenvoTec.Utils;
using Catel.Data;
using TWS_Logger;
using System.Collections.Specialized;


namespace RalmeVik.General.Presence
{
    public partial class CustomMessages : UserControl
    {
        public CustomMessages()
        {
            InitializeComponent();
            // The DataContext is read from LayoutRoot, so the hook waits for that element to load
            // rather than the control itself.
            LayoutRoot.Loaded += new RoutedEventHandler(LayoutRoot_Loaded);
        }

        void LayoutRoot_Loaded(object sender, RoutedEventArgs e)
        {
            // Assumes the DataContext is a CCustomPresences; anything else makes customPresences null and the
            // next line throws.
            var customPresences = LayoutRoot.DataContext as CCustomPresences;

          

           ChangeNotificationWrapper myChangeNotificationWrapper = new ChangeNotificationWrapper(customPresences.CustomPresences);
            
            // The handler is attached to the wrapper, not to the collection directly.
            myChangeNotificationWrapper.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(CustomPresences_CollectionChanged);
        }

        public void CustomPresences_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {

        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Focuses whichever TextBox raised Loaded; a sender of any other type makes the as-cast
        /// yield null and the call throw.
        /// </summary>
        private void textBox_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as TextBox).Focus();
        }
    }
}
