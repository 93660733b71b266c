/*
 * Switches the control between three panels (contacts, call log, notifications), each chosen by
 * its own toggle button, and moves the quick-actions element between two grid rows depending on
 * how much width the visible toggles leave free. A button click and the "ShowCallLog" and
 * "ShowContact" messenger notifications all end in checkToggleButton, which shows the chosen panel
 * with a storyboard, hides any fully opaque panel, and disables all three toggles. When a show
 * storyboard completes, StoryBoardContactsCompleted re-enables the two toggles that are not
 * checked. The toggles are therefore locked while a panel animates in.
 */
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Threading;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using TWS_Constants_SL;
using TWS_Localizing_SL;
using TWS_Logger;
using ZenvoTec.ViewModels;
using ZenvoTec.ViewModels.Caller;
using ZenvoTec.Views;

namespace AlriMex.Components
{
    public partial class DisplayBody : UserControl
    {
        public DisplayBody()
        {
            // Any exception from InitializeComponent is swallowed here without logging.
            try
            {
                this.InitializeComponent();
                // Messenger, storyboard and layout wiring waits for Loaded, when the named
                // elements from the markup are in place.
                this.Loaded += this.onLoaded;
                this.SizeChanged += this.resize;
            }
            catch { }
        }

        private void onLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The tokens must match the ones senders use; both handlers ignore the message
                // itself.
                Messenger.Default.Register<NotificationMessage>(this, "ShowCallLog", this.ShowCallLog);
                Messenger.Default.Register<NotificationMessage>(this, "ShowContact", this.ShowContact);

                // LayoutUpdated runs after every layout pass, so the row choice is recomputed
                // whenever a toggle's width or visibility changes.
                this.ContentButton.LayoutUpdated += (s, e1) => resize();
                this.quickActions.SizeChanged += resize;
                this.resize();

                // All three show storyboards share one completion handler; the hide storyboards
                // are not hooked, so toggles are re-enabled only when a show animation ends.
                this.MyStoryBoardContactsShow.Completed += new EventHandler(this.StoryBoardContactsCompleted);
                this.MyStoryBoardCallLogShow.Completed += new EventHandler(this.StoryBoardContactsCompleted);
                this.MyStoryBoardNotificationsShow.Completed += new EventHandler(this.StoryBoardContactsCompleted);
                // The contacts grid keeps its markup visibility while the other two start
                // collapsed.
                this.GridCallLog.Visibility = System.Windows.Visibility.Collapsed;
                this.GridNotifications.Visibility = System.Windows.Visibility.Collapsed;

                // Passing false keeps the call-log notification from being cleared on first load.
                checkToggleButton(false);
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// The optional parameters let the same method serve as a SizeChanged handler and as a
        /// direct call.
        /// </summary>
        private void resize(object sender = null, EventArgs e = null)
        {
            try
            {
                // Free width is the root width minus the widths of the visible toggles.
                double actualWidth = this.LayoutRoot.ActualWidth;
                double buttonWidth = 0;

                if (this.toggleButtonContacts.Visibility == System.Windows.Visibility.Visible)
                {
                    buttonWidth += this.toggleButtonContacts.ActualWidth;
                }
                if (this.toggleButtonCallLog.Visibility == System.Windows.Visibility.Visible)
                {
                    buttonWidth += this.toggleButtonCallLog.ActualWidth;
                }
                if (this.toggleButtonNotification.Visibility == System.Windows.Visibility.Visible)
                {
                    buttonWidth += this.toggleButtonNotification.ActualWidth;
                }
                // Example: root 500, all three toggles 100 wide, so 300 is free; quick actions 320
                // wide go to row 0, while 280 wide stay in row 1.
                if (this.quickActions.ActualWidth > actualWidth - buttonWidth)
                {
                    Grid.SetRow(this.quickActions, 0);    
                    // The negative bottom margin pulls the element 5 pixels down in row 0.
                    this.quickActions.Margin = new Thickness(0, 5, 5, -5);
                }
                else 
                {
                    Grid.SetRow(this.quickActions, 1);
                    this.quickActions.Margin = new Thickness(0, 0, 5, 5);
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// The message is unused and defaults to null so the method can also be called directly.
        /// </summary>
        public void ShowCallLog(NotificationMessage message = null)
        {
            try
            {
                // Setting IsChecked from code raises no Click, so the switch is run explicitly.
                this.toggleButtonCallLog.IsChecked = true;

                checkToggleButton();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        public void ShowContact(NotificationMessage message = null)
        {
            try
            {
                this.toggleButtonContacts.IsChecked = true;

                checkToggleButton();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Keeps the call-log counter to two characters: "99" stays, "100" becomes "+".
        /// </summary>
        private void TextBlock_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                if (this.txtCountCallLog != null) 
                {
                    if (this.txtCountCallLog.Text.Length > 2)
                    { 
                        this.txtCountCallLog.Text = "+";
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private void toggleButton1_Click(object sender, RoutedEventArgs e)
        {
            checkToggleButton();
        }

        /// <summary>
        /// Each branch needs its toggle checked and still enabled. The panel already shown keeps
        /// its toggle checked but disabled, so its branch is skipped and a newly checked toggle
        /// wins. Branch order gives contacts priority over call log and call log over
        /// notifications.
        /// </summary>
        private void checkToggleButton(Boolean cleanCallLog = true)
        {
            if (this.toggleButtonContacts.IsChecked == true && this.toggleButtonContacts.IsEnabled == true)
            {
                // The panel is made visible before its show storyboard starts so the animation can
                // be seen.
                this.GridContacts.Visibility = System.Windows.Visibility.Visible;

                // All toggles stay disabled until StoryBoardContactsCompleted re-enables the two
                // not chosen.
                this.toggleButtonContacts.IsEnabled = false;
                this.toggleButtonCallLog.IsChecked = false;
                this.toggleButtonCallLog.IsEnabled = false;
                this.toggleButtonNotification.IsChecked = false;
                this.toggleButtonNotification.IsEnabled = false;
                this.MyStoryBoardContactsShow.Begin();

                // Only a panel at exactly full opacity, that is one fully shown, gets its hide
                // storyboard; a panel mid-fade is left alone.
                if (this.GridCallLog.Opacity == 1.0)
                {
                    this.MyStoryBoardCallLogHide.Begin();
                }
                if (this.GridNotifications.Opacity == 1.0)
                {
                    this.MyStoryBoardNotificationsHide.Begin();
                }
            }
            else if (this.toggleButtonCallLog.IsChecked == true && this.toggleButtonCallLog.IsEnabled == true)
            {
                this.GridCallLog.Visibility = System.Windows.Visibility.Visible;


                this.toggleButtonCallLog.IsEnabled = false;
                this.toggleButtonContacts.IsChecked = false;
                this.toggleButtonContacts.IsEnabled = false;
                this.toggleButtonNotification.IsChecked = false;
                this.toggleButtonNotification.IsEnabled = false;
                this.MyStoryBoardCallLogShow.Begin();

                if (this.GridContacts.Opacity == 1.0)
                {
                    this.MyStoryBoardContactsHide.Begin();
                }
                if (this.GridNotifications.Opacity == 1.0)
                {
                    this.MyStoryBoardNotificationsHide.Begin();
                }
            }
            else if (this.toggleButtonNotification.IsChecked == true && this.toggleButtonNotification.IsEnabled == true)
            {
                this.GridNotifications.Visibility = System.Windows.Visibility.Visible;

                this.toggleButtonNotification.IsEnabled = false;
                this.toggleButtonContacts.IsChecked = false;
                this.toggleButtonContacts.IsEnabled = false;
                this.toggleButtonCallLog.IsChecked = false;
                this.toggleButtonCallLog.IsEnabled = false;
                this.MyStoryBoardNotificationsShow.Begin();

                if (this.GridContacts.Opacity == 1.0)
                {
                    this.MyStoryBoardContactsHide.Begin();
                }
                if (this.GridCallLog.Opacity == 1.0)
                {
                    this.MyStoryBoardCallLogHide.Begin();
                }
            }
            // This runs whether or not a branch matched. The DataContext must be a
            // ZenvoTec.ViewModelLocator, and the method has no try block, so a failure here
            // reaches the caller's catch.
            if (cleanCallLog) 
            {
                ((ZenvoTec.ViewModelLocator)this.DataContext).Caller.CallLog.ClearCallLogNotification();
            }
        }

        /// <summary>
        /// Serves all three show storyboards despite its name; the checked toggle stays disabled so
        /// the shown panel cannot be chosen again.
        /// </summary>
        private void StoryBoardContactsCompleted(object sender, EventArgs e)
        {
            if (this.toggleButtonContacts.IsChecked == true)
            {
                this.toggleButtonCallLog.IsEnabled = true;
                this.toggleButtonNotification.IsEnabled = true;
            }
            else if (this.toggleButtonCallLog.IsChecked == true)
            {
                this.toggleButtonContacts.IsEnabled = true;
                this.toggleButtonNotification.IsEnabled = true;
            }
            else if (this.toggleButtonNotification.IsChecked == true)
            {
                this.toggleButtonContacts.IsEnabled = true;
                this.toggleButtonCallLog.IsEnabled = true;
            }
        }
    }
}
