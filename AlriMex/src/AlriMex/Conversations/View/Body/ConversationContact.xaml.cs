/*
 * Sizes the conversation window to fit the contact list shown in this body. Load, size changes and
 * DisplayDtmfPanel property changes all lead to checkContactSize. That method sums the rendered
 * heights of the list's item containers, or uses the response panel's height, then scales the
 * result and sets the window height. It adds a fixed search area while searching or while the DTMF
 * panel is visible. Typing in the search box toggles the search grid and the searching flag. A
 * static lock object serializes these handlers across all instances, and Clear detaches the
 * handlers and cleans up the conversation.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using ZenvoTec.ViewModels.Conversations;
using System.Windows.Browser;
using ZenvoTec;
using ZenvoTec.ViewModels;
using ZenvoTec.ViewModels.Conversations;
using ZenvoTec.ViewModels.Enums.Cisco;
using ZenvoTec.ViewModels.Enums;
using TWS_Logger;
using System.ComponentModel;
using Catel;
using ZenvoTec.Constants;
using System.Windows.Threading;

namespace AlriMex.Conversations.View.Body
{
    public partial class ConversationContact : UserControl, IBody
    {
        public Window CurrentWindow;
        public CConversation Conversation;

        /// <summary>
        /// Static, so the lock is shared by every instance. It is re-entrant on the UI thread,
        /// which lets a locked handler call checkContactSize directly.
        /// </summary>
        private static object locker = new object();

        /// <summary>
        /// True while the search box holds text. It makes checkContactSize add the search area.
        /// </summary>
        private bool searching;
        /// <summary>
        /// Window height saved when search text is typed, and restored when the box is emptied.
        /// </summary>
        private double lastHeight;
         /// <summary>
         /// Stays false until the deferred first measurement after Loaded. Until then, size changes
         /// are ignored.
         /// </summary>
         private bool isLoaded;

        /// <summary>
        /// Shared sequence number for checkContactSize calls. It lets all log lines of one pass be
        /// matched by their trailing number.
        /// </summary>
        private static int counter = 0;

        public ConversationContact(Window window, CConversation conversation)
        {
            try
            {
                lock (locker)
                {
                    ViewModelLocator.Debug.Add("ConversationContact");
                    InitializeComponent();
                    CurrentWindow = window;
                    Conversation = conversation;
                    Loaded += new RoutedEventHandler(onLoaded);
                    SizeChanged += new SizeChangedEventHandler(onSizeChanged);
                    // Both the control and the list trigger a recalculation, so the window tracks
                    // list growth even when the control's own size stays the same.
                    ContactsListBox.SizeChanged += new SizeChangedEventHandler(onSizeChanged);
                    if (DataContext == null)
                        DataContext = conversation;
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Pairs with the Debug.Add in the constructor. Exceptions are swallowed because an
        /// exception escaping a finalizer terminates the process.
        /// </summary>
        ~ConversationContact()
        {
            try
            {
                ViewModelLocator.Debug.Destroy("ConversationContact");
            }
            catch (Exception)
            {
            }
        }
        
        /// <summary>
        /// Restart checkContactSize when DisplayDtmfPanel changed.
        /// </summary>
        public void onConversationPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            lock (locker)
            {
                // Only the DTMF panel toggle matters here, since it adds or removes the
                // search-sized area in the height calculation.
                if (e.PropertyName == "DisplayDtmfPanel")
                {
                    checkContactSize("onConversationPropertyChanged");
                }
            }
        }

        private void onLoaded(object sender, RoutedEventArgs e)
        {
            // The weak subscription lets the conversation raise PropertyChanged without holding
            // this control alive.
            WeakEventListener<ConversationContact, CConversation>.SubscribeToWeakPropertyChangedEvent(
                this, Conversation, onConversationPropertyChanged, "PropertyChanged");

            // Queued to the dispatcher so that the measurement runs after the current load work
            // and item containers have a chance to exist. isLoaded is set only after this first
            // pass.
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                lock (locker)
                {
                    checkContactSize("onLoaded");
                    isLoaded = true;
                }
            });
        }

        private void onSizeChanged(object sender, SizeChangedEventArgs e)
        {
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                lock (locker)
                {
                    if (isLoaded)
                    {
                        checkContactSize("onSizeChanged");
                    }
                }
            });
        }

        /// <summary>
        /// The message argument only labels the log lines with the caller.
        /// </summary>
        private void checkContactSize(string message)
        {
            try
            {
                double contactsListBoxHeight = 0;
                
                int _counter = counter++;

                // While the response panel is shown, its height minus 32 replaces the item sum.
                if (ResponseWindow.Visibility == System.Windows.Visibility.Visible)
                {
                    contactsListBoxHeight = ResponseWindow.ActualHeight - 32;
                }
                else
                {
                    CLogger.Info("Conversation ContactsListBox.Items.Count " + ContactsListBox.Items.Count + " " + _counter + " ------------------------------------------");
                    for (int curIndex = 0; curIndex < ContactsListBox.Items.Count; ++curIndex)
                    {
                        // Containers are generated lazily, so one may still be null right after
                        // the items change.
                        FrameworkElement container = ContactsListBox.ItemContainerGenerator.ContainerFromIndex(curIndex) as FrameworkElement;

                        // In Response mode, container = null a little later
                        if (container != null)
                        {
                            CLogger.Info("Conversation item height " + container.ActualHeight + " " + _counter + " ------------------------------------------");
                            contactsListBoxHeight += container.ActualHeight;
                        }
                        else
                        {
                            CLogger.Info("Conversation item null" + _counter + " ------------------------------------------");

                            // A one-shot 50 ms timer retries the whole calculation. Returning at
                            // once avoids resizing from a partial sum, and the retry keeps going
                            // until every container exists.
                            DispatcherTimer timer = new DispatcherTimer();
                            timer.Interval = new TimeSpan(0, 0, 0, 0, 50);
                            timer.Tick += (s, e) =>
                                {
                                    timer.Stop();
                                    checkContactSize("Restart checkContactSize");
                                }; 

                            timer.Start();
                            return;
                        }
                    }

                    //Border effects borders
                    contactsListBoxHeight -= 46;
                }

                // All three values are scaled and rounded up. For example, at scale 1.5 three
                // 40-unit items give 120, minus 46 gives 74, which scales to 111, and the search
                // area becomes ceil(370.5) = 371.
                double cwindowDefaultHeight = Math.Ceiling(CWindowConversation.DefaultHeight * ViewModelLocator.Preferences.Scale.UseScale);
                double contactsListBoxHeightConverted = Math.Ceiling(contactsListBoxHeight * ViewModelLocator.Preferences.Scale.UseScale);
                double searchHeight = Math.Ceiling(247 * ViewModelLocator.Preferences.Scale.UseScale);

                // Nothing is resized once Clear has nulled the window or if the window has no
                // content.
                if (CurrentWindow != null && CurrentWindow.Content != null)
                {
                    CLogger.Info("Conversation Changing height " + message + " " + _counter + " ------------------------------------------");
                    CLogger.Info("Conversation Changing height " + contactsListBoxHeight + " " + _counter + " ------------------------------------------");               
                    CLogger.Info("Conversation CurrentWindow.IsVisible " + CurrentWindow.IsVisible + " " + _counter + " ------------------------------------------");

                    if (CurrentWindow.IsVisible)
                    {
                        // Top is saved and written back after the resize so the window keeps its
                        // vertical position.
                        double top = CurrentWindow.Top;

                        double defaultHeightValue = cwindowDefaultHeight + contactsListBoxHeightConverted;
                        double height = Math.Ceiling(180 * ViewModelLocator.Preferences.Scale.UseScale);


                        // With the DTMF panel visible, or while searching, the height becomes
                        // default plus list plus search area. Otherwise it is default plus list.
                        // The initial 180-based value is always replaced.
                        if (dtmfPanel.Visibility == System.Windows.Visibility.Visible && !searching)
                        {
                            CLogger.Info("Conversation Old height " + message + " " + _counter + "  " + height);
                            height = defaultHeightValue + searchHeight;
                            CLogger.Info("Conversation New height " + message + " " + _counter + " " + height);
                        }else
                        {
                            double newVal = !searching ? defaultHeightValue : defaultHeightValue + searchHeight;                            

                            CLogger.Info("Manuel resize " + _counter + " value:" + defaultHeightValue + " searchHeight:" + searchHeight +" searching:" + searching);
                            CLogger.Info("Manuel resize " + _counter + " val:" + newVal + " CurrentWindow.Height:" + height);

                            if (newVal != height)
                            {
                                CLogger.Info("Conversation Old height " + message + " " + _counter + " " + height);
                                height = newVal;
                                CLogger.Info("Conversation New height " + message + " " + _counter + " " + height);
                            }
                        }
                       

                        // Clamps to the default height. This happens when the list term is
                        // negative: an empty list gives 0 - 46 = -46, so the window falls back to
                        // the default.
                        if (height < cwindowDefaultHeight)
                        {                           
                            CurrentWindow.Height = cwindowDefaultHeight;
                        }
                        else
                        {                        
                            CurrentWindow.Height = height; 
                        }

                        CurrentWindow.Width = Math.Ceiling(CWindowConversation.DefaultWidth * ViewModelLocator.Preferences.Scale.UseScale);
                        CurrentWindow.Top = top;
                    }

                    CLogger.Info("Conversation height changed " + message + " " + _counter + " ----------------------------------------");
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// A textbox event
        /// </summary>
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                lock (locker)
                {
                    // Clearing the text restores the saved height and then recalculates, so the
                    // contents decide the final size.
                    if (string.IsNullOrEmpty((sender as TextBox).Text))
                    {
                        searching = false;
                        SearchGrid.Visibility = Visibility.Collapsed;
                        CurrentWindow.Height = lastHeight;

                        checkContactSize("TextBox_TextChanged");
                    }
                    else
                    {
                        searching = true;
                        // Typing any text saves the current height first.
                        lastHeight = CurrentWindow.Height;

                        SearchGrid.Visibility = Visibility.Visible;

                        // The search area is added only when the window is below 387 scaled units.
                        // At scale 1, a 300-unit window grows to 547, while a 400-unit one is left
                        // as is.
                        if (CurrentWindow.Height < Math.Ceiling(387 * CWindowConversation.scale))
                        {
                            CurrentWindow.Height += Math.Ceiling(247 * CWindowConversation.scale);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// Sets the first contact row to 150 units tall.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            (ContactsListBox.ItemContainerGenerator.ContainerFromIndex(0) as ListBoxItem).Height = 150;
        }

        /// <summary>
        /// Removes the handlers added in the constructor. A new delegate for the same method and
        /// target compares equal, so removal works. Clear then cleans up the conversation and drops
        /// both references, after which checkContactSize no longer resizes anything.
        /// </summary>
        public void Clear()
        {
            Loaded -= new RoutedEventHandler(onLoaded);
            SizeChanged -= new SizeChangedEventHandler(onSizeChanged);
            ContactsListBox.SizeChanged -= new SizeChangedEventHandler(onSizeChanged);
            (DataContext as CConversation).PropertyChanged -= onConversationPropertyChanged;
            Conversation.Cleanup();
            Conversation = null;
            CurrentWindow = null;
        }
    }
}
