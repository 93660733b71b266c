/*
 * A plain text box that sends its trimmed text through CommandSendMessage when Enter is released
 * or the template's send button is clicked, then empties itself. Shift+Enter adds a new line
 * instead of sending. The send button is enabled only while the text is non-empty.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using TWS_Constants;
using ZenvoTec;
using DalvaTro;

namespace DalvaTro.Chat
{
    [TemplatePart(Name = ("MySendChatButton"), Type = typeof(Button))]
    public class SendChatTextBox : TextBox
    {
        #region CommandSendMessage
        public static readonly DependencyProperty CommandSendMessageProperty =
        DependencyProperty.Register("CommandSendMessage", typeof(ICommand), typeof(SendChatTextBox), null);

        public ICommand CommandSendMessage
        {
            get { return (ICommand)GetValue(CommandSendMessageProperty); }
            set { SetValue(CommandSendMessageProperty, value); }
        }
        #endregion CommandSendMessage

        #region MySendChatButton
        private const string MySendChatButton = "MySendChatButton";
        #endregion MySendChatButton

        private Button sendChatButton;

        public SendChatTextBox()
        {
            // The style comes from the application-level resource keyed SendMessageBox.
            this.Style = Application.Current.Resources["SendMessageBox"] as Style;
            this.TextChanged += new TextChangedEventHandler(SendChatTextBox_TextChanged);
            this.KeyUp += new KeyEventHandler(SendChatTextBox_KeyUp);
        }

        void SendChatTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Enter)
            {
                //If SHIFT option is used
                if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
                {
                    // The new line is appended at the end of the text, not at the caret, and the
                    // next line moves the caret to the end.
                    Text += System.Environment.NewLine;

                    //We locate the string on the end
                    this.Select(Text.Length, 0);
                }
                else
                {
                    //Send the message to the other user
                    sendMessage();
                }
            }
        }

        /// <summary>
        /// Text containing only whitespace still enables the button, although sendMessage will not
        /// send it.
        /// </summary>
        void SendChatTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (sendChatButton != null)
                if (string.IsNullOrEmpty(Text))
                    sendChatButton.IsEnabled = false;
                else
                    sendChatButton.IsEnabled = true;
        }

        /// <summary>
        /// The template must contain a Button named MySendChatButton, because the lookup result is
        /// used directly.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            sendChatButton = GetTemplateChild(MySendChatButton) as Button;
            sendChatButton.Click += new RoutedEventHandler(sendChatButton_Click);
            // The button starts disabled because no text change has happened yet.
            sendChatButton.IsEnabled = false;
        }

        void sendChatButton_Click(object sender, RoutedEventArgs e)
        {
            sendMessage();
        }

        /// <summary>
        /// Text that is whitespace-only or trimmed to empty is not sent. The box is cleared either
        /// way, even without a command, and that clear raises TextChanged, which disables the
        /// button again.
        /// </summary>
        private void sendMessage()
        {
            if (!string.IsNullOrEmpty(Text.Trim()))
                if (CommandSendMessage != null)
                    CommandSendMessage.Execute(this.Text.Trim());
            Text = string.Empty;
        }
    }
}
