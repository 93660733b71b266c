/*
 * Hosts the conversation's chat list in a scroll viewer and, once the list box loads, adds a
 * message entry box to row 4 of the root grid. The constructor keeps the view scrolled to the
 * bottom whenever the list's rendered height changes. The entry box sends through the
 * conversation's send command and gets its visibility from IsOnlineParticipants through
 * ConvertBooleanToVisibility. Each edit in it is reported to the conversation's room. DataContext
 * must already be a CConversation when the load handler runs, because both handlers cast it
 * directly.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using DalvaTro.Chat;
using System.Windows.Data;
using ZenvoTec.ViewModels.Conversations;
using TWS_Localizing.Languages;
using System.Windows.Interactivity;
using DalvaTro.Behavior;
using DalvaTro.Helpers;
using ZenvoTec.ViewModels;
using ZenvoTec.OrientedMessage;
using TWS_Logger;

namespace AlriMex.Conversations.View.Body
{
    public partial class ConversationChat : UserControl
    {
        /// <summary>
        /// Height seen on the last layout pass. It starts at 0, so the first layout with a non-zero
        /// height scrolls once.
        /// </summary>
        private double oldChatListBoxActualHeight; 
        public ConversationChat()
        {
            try
            {
                InitializeComponent();
                ChatListBox.LayoutUpdated += (sender, e) =>
                {
                    // LayoutUpdated fires on every layout pass in the tree, so the height
                    // comparison limits scrolling to passes where the list actually grew or
                    // shrank. Passing the whole list height as the offset moves the viewer to the
                    // end of its content.
                    if (oldChatListBoxActualHeight != ChatListBox.ActualHeight)
                    {
                        objScollViewer.ScrollToVerticalOffset(ChatListBox.ActualHeight);
                        oldChatListBoxActualHeight = ChatListBox.ActualHeight;
                    }
                };
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        private void ChatListBox_Loaded(object sender, RoutedEventArgs e)
        {
            // Add SendChatTextBox
            var chat = new SendChatTextBox();
            chat.TextChanged += new TextChangedEventHandler(chat_TextChanged);
            // The hard cast requires DataContext to be a CConversation at load time, otherwise
            // this throws.
            chat.CommandSendMessage = (((CConversation)DataContext).Command_SendMessage);
            Binding b = new Binding("IsOnlineParticipants");
            b.Converter = new ConvertBooleanToVisibility();
            chat.SetBinding(VisibilityProperty, b);

            Behavior<TextBox> watermark = new TextBoxWatermarkBehavior { WatermarkText = TWS_Localizing.Languages.Language.TypeMessage, WatermarkMargin = new Thickness(5, 5, 0, 0), WatermarkForeground = new SolidColorBrush(Colors.Gray) };
            Interaction.GetBehaviors(chat).Add(watermark);
            // Placing the box in row 4 puts it below the list inside LayoutRoot.
            Grid.SetRow(chat, 4);
            LayoutRoot.Children.Add(chat);
        }

        private void chat_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Every change is forwarded, including a cleared box. The call is skipped while the
            // conversation has no room.
            if (((CConversation)DataContext).Room != null)
                ((CConversation)DataContext).Room.OnWriting((((SendChatTextBox)sender).Text));
        }
    }
}
