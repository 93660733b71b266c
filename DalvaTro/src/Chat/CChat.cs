/*
 * A templated chat control that exposes dependency properties for a send command, a typing
 * command, a message source, a send-enabled flag and a typing-indicator string, and takes its look
 * from a style loaded from a XAML resource dictionary in the constructor. Its handlers report the
 * send box's text to CommandTypingMessage, show or collapse the send box when SendMessageEnabled
 * changes, and scroll the message list to the bottom when the list grows. The visibility and
 * scrolling handlers act on the template-part fields.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Ink;
using System.Windows.Input;
using ZenvoTec.ViewModel;
using ZenvoTec.Utils;
using SELDAREX_Logger;
using ZenvoTec;
using SELDAREX_Constants;

namespace DalvaTro.Chat
{
    /// <summary>
    /// These names must match the x:Name values in the template exactly, including the spelling
    /// MyChatScollViewer.
    /// </summary>
    [TemplatePart(Name = ("MySendChatTextBox"), Type = typeof(SendChatTextBox))]
    [TemplatePart(Name = ("MyChatListBox"), Type = typeof(ListBox))]
    [TemplatePart(Name = ("MyChatScollViewer"), Type = typeof(ScrollViewer))]
    public class CChat : ContentControl
    {
        /// <summary>
        /// The last list height the layout handler acted on. It starts at 0, so the first nonzero
        /// height always triggers a scroll.
        /// </summary>
        private double oldChatListBoxActualHeight = 0;

        #region CommandSendMessage
        public static readonly DependencyProperty CommandSendMessageProperty =
        DependencyProperty.Register("CommandSendMessage", typeof(ICommand), typeof(CChat), null); 
        
        public ICommand CommandSendMessage
        {
            get { return (ICommand)GetValue(CommandSendMessageProperty); }
            set { SetValue(CommandSendMessageProperty, value); }
        } 
        #endregion CommandSendMessage

        #region CommandTypingMessage
         /// <summary>
         /// When set, this command is executed with the full current send box text on every text
         /// change. When it is null, typing is not reported.
         /// </summary>
         public static readonly DependencyProperty CommandTypingMessageProperty =
        DependencyProperty.Register("CommandTypingMessage", typeof(ICommand), typeof(CChat), null);

        public ICommand CommandTypingMessage
        {
            get { return (ICommand)GetValue(CommandTypingMessageProperty); }
            set { SetValue(CommandTypingMessageProperty, value); }
        } 
        #endregion CommandTypingMessage

        #region MessagesSource
        public static readonly DependencyProperty MessagesSourceProperty
        = DependencyProperty.RegisterAttached("MessagesSource", typeof(IEnumerable), typeof(CChat),
          new PropertyMetadata(null));

        public IEnumerable MessagesSource
        {
            get { return (IEnumerable)GetValue(MessagesSourceProperty); }
            set { SetValue(MessagesSourceProperty, value); }
        } 
        #endregion MessagesSource

        #region SendMessageEnabled
        /// <summary>
        /// The default is true, so the send box is visible unless a binding sets it to false. Every
        /// change goes through onSendMessageEnabled.
        /// </summary>
        public static readonly DependencyProperty SendMessageEnabledProperty
        = DependencyProperty.RegisterAttached("SendMessageEnabled", typeof(bool), typeof(CChat), new PropertyMetadata(true, new PropertyChangedCallback(onSendMessageEnabled)));

        public bool SendMessageEnabled
        {
            get { return (bool)GetValue(SendMessageEnabledProperty); }
            set { SetValue(SendMessageEnabledProperty, value); }
        }

        /// <summary>
        /// While tbChat is null, the change is dropped rather than stored for later. A false value
        /// set at that point does not hide the box by itself.
        /// </summary>
        private static void onSendMessageEnabled(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CChat _chat = (CChat)d;
            if (_chat.tbChat != null)
                _chat.changeVisibilityChat((bool)e.NewValue);
        } 
        #endregion SendMessageEnabled

        #region ParticipantsTypingMessage
        /// <summary>
        /// ParticipantsTypingMessage
        /// </summary>
        public static readonly DependencyProperty ParticipantsTypingMessageProperty
        = DependencyProperty.RegisterAttached("ParticipantsTypingMessage", typeof(string), typeof(CChat),
          new PropertyMetadata(null));

        public string ParticipantsTypingMessage
        {
            get { return (string)GetValue(ParticipantsTypingMessageProperty); }
            set { SetValue(ParticipantsTypingMessageProperty, value); }
        } 
        #endregion ParticipantsTypingMessage

        #region Private Variables
        private ListBox myChatListBox;
        private ScrollViewer myChatScollViewer;
        private SendChatTextBox tbChat;  
        #endregion Private Variables

        /// <summary>
        /// A failure while loading the resource dictionary is logged and not rethrown, so
        /// construction still succeeds.
        /// </summary>
        public CChat()
        {
            try
            {
                ResourceDictionary rd = CUtils.GetXamlResources("/DalvaTro;component/Chat/MyChatTemplate.xaml");
                this.Style = rd["MyChatTemplate"] as Style;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        /// <summary>
        /// The command receives the sender's whole text, not just the edit. The sender must be a
        /// TextBox, or the cast throws.
        /// </summary>
        private void tbChat_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (CommandTypingMessage != null)
                this.CommandTypingMessage.Execute(((TextBox)sender).Text);
        }

        /// <summary>
        /// Collapsed, unlike Hidden, also removes the box from layout. Nothing happens while tbChat
        /// is null.
        /// </summary>
        private void changeVisibilityChat(bool value)
        {
            if (tbChat != null)
                if (value)
                    tbChat.Visibility = Visibility.Visible;
                else
                    tbChat.Visibility = Visibility.Collapsed;
        }

        public void CChat_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// LayoutUpdated fires on every layout pass. The height comparison makes it scroll only
        /// when the list's height really changes, for example from 300 to 340 after a new message;
        /// it then records 340, so later passes do nothing. The offset passed is the full list
        /// height, and the ScrollViewer clamps it to its maximum, so the view ends at the bottom.
        /// </summary>
        private void MyChatListBox_LayoutUpdated(object sender, EventArgs e)
        {
            if (oldChatListBoxActualHeight != myChatListBox.ActualHeight)
            {
                myChatScollViewer.ScrollToVerticalOffset(myChatListBox.ActualHeight);
                oldChatListBoxActualHeight = myChatListBox.ActualHeight;
            }
        }
    }
}
