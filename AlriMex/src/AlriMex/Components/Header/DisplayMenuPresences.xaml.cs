/*
 * Shows the presence menu as a popup toggled from a static entry point. Open builds a fresh menu
 * control and popup each time. The popup's Loaded handler focuses the menu so that losing focus
 * later closes it, and choosing any item other than the divider also closes it after a short
 * pause. The popup and menu are held in static fields, so only one menu exists at a time.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using GalaSoft.MvvmLight.Messaging;

using TWS_Constants;
using TWS_Logger;
using ZenvoTec;
using ZenvoTec.ViewModels;

using Application = System.Windows.Application;
using UserControl = System.Windows.Controls.UserControl;

namespace AlriMex.Components.Header
{
    public partial class DisplayMenuPresences : UserControl
    {
        #region Static

        /// <summary>
        /// False until a popup has been created, and after that the popup's own open state.
        /// </summary>
        public static bool IsOpen
        {
            get
            {
                if (myPopup == null)
                {
                    return false;
                }
                return myPopup.IsOpen;
            }
        }
        private static Popup myPopup;
        private static DisplayMenuPresences myMenuPresences;
        internal static void Open()
        {
            // Toggles the menu: a missing or closed popup is replaced by a new one and opened,
            // while an open one is closed.
            if (myPopup == null || (myPopup != null && !myPopup.IsOpen))
            {
                myMenuPresences = new DisplayMenuPresences();

                myPopup = new Popup();
                myPopup.Loaded += myPopup_Loaded;
                myMenuPresences.LostFocus += myMenuPresences_LostFocus;

                myMenuPresences.Width = 140;

                myPopup.Child = myMenuPresences;

                // Position du popup .
                Double x = ((FrameworkElement)Application.Current.MainWindow.Content).ActualWidth - myMenuPresences.Width - 30;
                // Pins the menu near the right edge, 25 from the top: with content 800 wide, x =
                // 800 - 140 - 30 = 630.
                myPopup.Margin = new Thickness(x, 25, 0, 0);

                myPopup.IsOpen = true;
            }
            else if (myPopup != null && myPopup.IsOpen)
            {
                Close();
            }
        }

        private static ObservableCollection<object> CreateContentMenu()
        {
            var collection = new ObservableCollection<object>();

            // Four presence states with their images, then a divider, then the offline entry,
            // which has no image.
            collection.Add(new MenuContent(EPRESENCE_STATES.ONLINE, "En Ligne", ViewModelLocator.Images.TWS_OnLine));
            collection.Add(new MenuContent(EPRESENCE_STATES.ABSENT, "Absent", ViewModelLocator.Images.TWS_Absent));
            collection.Add(new MenuContent(EPRESENCE_STATES.BUSY, "Occupé", ViewModelLocator.Images.TWS_Busy));
            collection.Add(new MenuContent(EPRESENCE_STATES.VOICEMAIL, "Messagerie", ViewModelLocator.Images.TWS_VoiceMail));
            collection.Add(new Divider());
            collection.Add(new MenuContent(EPRESENCE_STATES.OFFLINE, "Déconnexion"));

            return collection;
        }

        private static void myMenuPresences_LostFocus(object sender, RoutedEventArgs e)
        {
            Close();
        }
        private static void myPopup_Loaded(object sender, RoutedEventArgs e)
        {
            // Focusing the menu here is what lets the later LostFocus handler close the popup.
            myMenuPresences.Focus();
        }
        public static void Close()
        {
            if (myPopup != null)
            {
                myPopup.IsOpen = false;
            }
        }

        #endregion

        #region Constructor

        public DisplayMenuPresences()
        {
            InitializeComponent();
        }

        #endregion

        #region Private Methods

        private void listBoxMenu_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Choosing the divider leaves the menu open; at least one item must have been added.
            if (e.AddedItems[0] is Divider)
            {
                return;
            }

            // Blocks the UI thread for 250 ms before closing the popup.
            Thread.Sleep(250);
            Close();
        }

        #endregion
    }
}
