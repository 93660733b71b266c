/*
 * A UserControl chat whose parts are named in its XAML. The constructor builds the tree, hooks the
 * list's LayoutUpdated for auto-scroll, and defers wiring the send box until Loaded. On Loaded,
 * text changes are tied to CommandTypingMessage, CommandSendMessage is handed to the text box, and
 * the box's visibility is set from SendMessageEnabled. Later SendMessageEnabled changes arrive
 * through the property callback.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media.Animation;
using ZenvoTec;

namespace DalvaTro.Chat
{
    public partial class CChat2 : UserControl
    {
        #region CommandSendMessage
        public static readonly DependencyProperty CommandSendMessageProperty =
        DependencyProperty.Register("CommandSendMessage", typeof(ICommand), typeof(CChat2), null);

        public ICommand CommandSendMessage
        {
            get { return (ICommand)GetValue(CommandSendMessageProperty); }
            set { SetValue(CommandSendMessageProperty, value); }
        }
        #endregion CommandSendMessage

        #region CommandTypingMessage
        public static readonly DependencyProperty CommandTypingMessageProperty =
        DependencyProperty.Register("CommandTypingMessage", typeof(ICommand), typeof(CChat2), null);

        public ICommand CommandTypingMessage
        {
            get { return (ICommand)GetValue(CommandTypingMessageProperty); }
            set { SetValue(CommandTypingMessageProperty, value); }
        }
        #endregion CommandTypingMessage

        #region SendMessageEnabled
        /// <summary>
        /// The default is true, so the send box shows unless this is bound to false.
        /// </summary>
        public static readonly DependencyProperty SendMessageEnabledProperty
        = DependencyProperty.RegisterAttached("SendMessageEnabled", typeof(bool), typeof(CChat2), new PropertyMetadata(true, new PropertyChangedCallback(onSendMessageEnabled)));

        public bool SendMessageEnabled
        {
            get { return (bool)GetValue(SendMessageEnabledProperty); }
            set { SetValue(SendMessageEnabledProperty, value); }
        }

        /// <summary>
        /// Changes made while MySendChatTextBox is null are skipped. The Loaded handler applies
        /// whatever value is current at that point.
        /// </summary>
        private static void onSendMessageEnabled(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CChat2 _chat = (CChat2)d;
            if (_chat.MySendChatTextBox != null)
                _chat.changeVisibilityChat((bool)e.NewValue);
        } 
        #endregion SendMessageEnabled

        /// <summary>
        /// The last list height the auto-scroll acted on. It starts at 0, so the first real height
        /// scrolls.
        /// </summary>
        private double oldChatListBoxActualHeight = 0;

        public CChat2()
        {
            InitializeComponent();
            // Wiring the text box waits for Loaded so that bindings on CommandSendMessage and
            // SendMessageEnabled have their values by the time they are read.
            this.Loaded += new RoutedEventHandler(CChat2_Loaded);
            MyChatListBox.LayoutUpdated +=new EventHandler(MyChatListBox_LayoutUpdated);
        }

        /// <summary>
        /// This scrolls only when the list height changes, for example from 200 to 260. Passing the
        /// full height as the offset lands at the bottom because the viewer clamps it.
        /// </summary>
        private void MyChatListBox_LayoutUpdated(object sender, EventArgs e)
        {
            if (oldChatListBoxActualHeight != MyChatListBox.ActualHeight)
            {
                MyChatScollViewer.ScrollToVerticalOffset(MyChatListBox.ActualHeight);
                oldChatListBoxActualHeight = MyChatListBox.ActualHeight;
            }
        }

        private void CChat2_Loaded(object sender, RoutedEventArgs e)
        {
            MySendChatTextBox.TextChanged += new TextChangedEventHandler(MySendChatTextBox_TextChanged);
            // The command is copied once as a value, not bound. A command assigned to this control
            // after Loaded does not reach the text box.
            MySendChatTextBox.CommandSendMessage = CommandSendMessage;
            // This applies the load-time value and covers any change the property callback
            // skipped.
            this.changeVisibilityChat(SendMessageEnabled);
        }	

        /// <summary>
        /// The whole current text of the box is passed on each change. A null command means typing
        /// goes unreported.
        /// </summary>
        void MySendChatTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (CommandTypingMessage != null)
                this.CommandTypingMessage.Execute(((TextBox)sender).Text);
        }

        private void changeVisibilityChat(bool value)
        {
            if (MySendChatTextBox != null)
                if (value)
                    MySendChatTextBox.Visibility = Visibility.Visible;
                else
                    MySendChatTextBox.Visibility = Visibility.Collapsed;
        }
	}
}
