/*
 * Acts as the conversation window's title bar. It drags the window, keeps the top edge reachable
 * on Windows, and swaps the maximize and restore buttons. It also toggles topmost and handles
 * closing. Closing may first show a yes/no popup on the root Grid: to confirm ending an active
 * call, to offer saving the chat, or both. The popup's callback sets ForceSaveChat and closes the
 * conversation through CConversationManager.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using ZenvoTec.Utils;
using ZenvoTec.ViewModels.Conversations;
using ZenvoTec;
using DalvaTro.PopUp;
using ZenvoTec.Utils.CustomEventArgs;
using TWS_Localizing.Languages;
using ZenvoTec.ViewModels;
using ZenvoTec.ViewModels.Enums;

namespace AlriMex.Conversations.View
{
    public partial class ConversationHeader : UserControl
    {
        /// <summary>
        /// Set on mouse down before dragging, and consumed by the next mouse move.
        /// </summary>
        bool moved;
        /// <summary>
        /// The open popup, if any. A non-null value blocks another close attempt until a callback
        /// clears it.
        /// </summary>
        private ConfirmationCaller confirmation;

        public ConversationHeader()
        {
            ViewModelLocator.Debug.Add("ConversationHeader");
            InitializeComponent();
            buttonRestore.Visibility = System.Windows.Visibility.Collapsed;
            MouseLeftButtonDown += new MouseButtonEventHandler(ConversationHeader_MouseLeftButtonDown);
            MouseMove += new MouseEventHandler(ConversationHeader_MouseMove);
        }

        ~ConversationHeader()
        {
            ViewModelLocator.Debug.Destroy("ConversationHeader");
        }


        void ConversationHeader_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove runs until the button is released, so the flag is still set when the next
            // move event arrives after the drag.
            moved = true;
            Window.GetWindow(this).DragMove();
        }

        /// <summary>
        /// Force the window to keep the close button accessible.
        /// </summary>
        void ConversationHeader_MouseMove(object sender, MouseEventArgs e)
        {
            if (CSettings.PlatformOS == EPlatformOS.Windows)
            {
                if (moved)
                {
                    var window = Window.GetWindow(this);
                    // After a drag, a window left with Top at or above 20 units is pulled back to
                    // 20, keeping the header and close button on screen.
                    if (window.Top <= 20)
                    {
                        window.Top = 20;
                    }
                }

                // Cleared on every move, so only the first move after a drag is checked.
                moved = false;
            }
        }

        private void buttonMinimize_Click(object sender, RoutedEventArgs e)
        {
            Window.GetWindow(this).WindowState = WindowState.Minimized;
        }

        private void buttonMaximize_Click(object sender, RoutedEventArgs e)
        {
            if (Window.GetWindow(this).WindowState == WindowState.Normal)
            {
                ChangeWindowState(WindowState.Maximized);
            }
            else
            {
                ChangeWindowState(WindowState.Normal);
            }
        }

        /// <summary>
        /// Exactly one of the restore and maximize buttons is visible at a time, matching the
        /// requested state. Nothing changes if the control has no window.
        /// </summary>
        public void ChangeWindowState(WindowState state)
        {
            Window window = Window.GetWindow(this);
            if (window != null)
            {
                if (state == WindowState.Normal)
                {
                    buttonRestore.Visibility = System.Windows.Visibility.Collapsed;
                    buttonMaximize.Visibility = System.Windows.Visibility.Visible;

                    window.WindowState = WindowState.Normal;
                }
                else //state = WindowState.Maximized;
                {
                    buttonRestore.Visibility = System.Windows.Visibility.Visible;
                    buttonMaximize.Visibility = System.Windows.Visibility.Collapsed;

                    window.WindowState = WindowState.Maximized;
                    CDisplayInfo.MoveWindowOnMaximiseIfOfficeIntegrated(this);
                }
            }
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            if (confirmation == null)
            {
                CConversation conversation = DataContext as CConversation;

                // The web browser kept for this conversation is hidden first. The cancel path of
                // the call confirmation shows it again.
                if (CConversationManager.WebBrowserKeeper != null && CConversationManager.WebBrowserKeeper.ContainsKey(conversation.ConversationId))
                    CConversationManager.WebBrowserKeeper[conversation.ConversationId].Visibility = Visibility.Collapsed;

                // This branch applies to an active call when call controls are not shown in the
                // sidebar. The user must confirm closing, which also hangs up.
                if (conversation != null && conversation.ConnectionState != null && conversation.ConnectionState.IsEnabledActiveCall
                    && !ViewModelLocator.Preferences.General.DisplayCallControlInSidebar)
                {
                    DependencyObject rootOfPhone = VisualTreeHelper.GetRoot(this);
                    if (rootOfPhone != null)
                    {
                        // The popup attaches to the first child of the visual root only if that
                        // child is a Grid. Otherwise no popup opens, confirmation stays null, and
                        // the conversation remains open.
                        DependencyObject child = VisualTreeHelper.GetChild(rootOfPhone, 0);
                        if (child is Grid)
                        {
                            confirmation = new ConfirmationCaller(child as Grid, TWS_Localizing.Languages.Language.CLoseConversationWithCommunication, ConfirmationCaller.EPopupAction.YesNo, confirmation_OnConfirmartionEvent, null);
                            // When manual chat saving is on, chat is active and the room has
                            // messages, the same popup also asks whether to save. Its answer
                            // arrives as e.Response.
                            if (ViewModelLocator.Preferences.ContactsParameter.SaveChatManually && conversation.ConversationWindow.IsActivatedChat
                                && conversation.Room != null && conversation.Room.Messages.Count > 0) //Ask to save the chat only is we had messages.
                            {
                                confirmation.ActiveQuestion(TWS_Localizing.Languages.Language.AskSaveChat);
                            }
                            confirmation.Show();
                        }
                    }
                }
                else if (ViewModelLocator.Preferences.ContactsParameter.SaveChatManually && conversation.ConversationWindow.IsActivatedChat
                    && conversation.Room != null && conversation.Room.Messages.Count > 0) //Ask to save the chat only is we had messages.
                {
                    // This branch has no active call, but the chat needs a save decision, so only
                    // the save question is asked.
                    DependencyObject rootOfPhone = VisualTreeHelper.GetRoot(this);
                    if (rootOfPhone != null)
                    {
                        DependencyObject child = VisualTreeHelper.GetChild(rootOfPhone, 0);
                        if (child is Grid)
                        {
                            confirmation = new ConfirmationCaller(child as Grid, TWS_Localizing.Languages.Language.AskSaveChat, ConfirmationCaller.EPopupAction.YesNo, confirmation_OnConfirmartionSaveChatEvent, null);
                            confirmation.Show();
                        }
                    }
                }
                else
                    CConversationManager.CloseConversation(conversation.ConversationId);
            }
        }

        /// <summary>
        /// Both answers close the conversation. Yes sets ForceSaveChat to true and No sets it to
        /// false.
        /// </summary>
        public void confirmation_OnConfirmartionSaveChatEvent(object sender, ConfirmationEventArgs e)
        {
            bool forceSaveMessage = e.IsOk;
            bool dummyResponse = e.Response;
            // Clearing the field allows a later close attempt.
            confirmation = null;
            CConversation conversation = DataContext as CConversation;
            conversation.ForceSaveChat = forceSaveMessage;
            CConversationManager.CloseConversation(conversation.ConversationId);
        }

        public void confirmation_OnConfirmartionEvent(object sender, ConfirmationEventArgs e)
        {
            bool isOk = e.IsOk;
            bool dummyResponse = e.Response;
            confirmation = null;
            CConversation conversation = DataContext as CConversation;
            // On Yes, the answer to the optional save question becomes ForceSaveChat, and then the
            // call is hung up before closing. On No, the conversation stays open and its hidden
            // browser is shown again.
            if (isOk)
            {
                conversation.ForceSaveChat = dummyResponse;
                conversation.Hangup();
                CConversationManager.CloseConversation(conversation.ConversationId);
            }
            else
            {
                if (CConversationManager.WebBrowserKeeper != null && CConversationManager.WebBrowserKeeper.ContainsKey(conversation.ConversationId))
                    CConversationManager.WebBrowserKeeper[conversation.ConversationId].Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Checking and unchecking the button set the window's TopMost directly.
        /// </summary>
        private void buttonTopMost_Checked(object sender, RoutedEventArgs e)
        {
            Window.GetWindow(this).TopMost = true;
        }

        private void buttonTopMost_Unchecked(object sender, RoutedEventArgs e)
        {
            Window.GetWindow(this).TopMost = false;
        }
    }
}
