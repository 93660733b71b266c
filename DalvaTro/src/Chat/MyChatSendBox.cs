/*
 * A rich text box for composing formatted messages. The constructor applies its style, turns off
 * AcceptsReturn, and mirrors the document's XAML into XamlSource on every content change.
 * OnApplyTemplate looks up optional send, bold and italic buttons. Bold and italic toggle the
 * current selection's formatting. Sending, triggered by the button or by Enter on key-up, executes
 * CommandSendMessage with XamlSource and then clears the document.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Documents;
using ZenvoTec;
using System.Windows.Markup;
using ZenvoTec.Utils;
using DalvaTro;
using ZenvoTec.ViewModel;


namespace DalvaTro.Chat
{
    [TemplatePart(Name = ("MyButtonBold"), Type = typeof(Button))]
    [TemplatePart(Name = ("MyButtonItalic"), Type = typeof(Button))]
    public class MyChatSendBox : RichTextBox
    {
        #region XamlSource
        /// <summary>
        /// The serialized XAML of the box's content, and the value that gets sent. It holds
        /// whatever the last ContentChanged copied, and its default is null.
        /// </summary>
        public static readonly DependencyProperty XamlSourceProperty
        = DependencyProperty.RegisterAttached("XamlSource", typeof(string), typeof(MyChatSendBox), new PropertyMetadata(null));

        public string XamlSource
        {
            get { return GetValue(XamlSourceProperty) as string; }
            set { SetValue(XamlSourceProperty, value); }
        } 
        #endregion XamlSource

        #region CommandSendMessage
        public static readonly DependencyProperty CommandSendMessageProperty =
        DependencyProperty.Register("CommandSendMessage", typeof(ICommand), typeof(MyChatSendBox), null);

        public ICommand CommandSendMessage
        {
            get { return (ICommand)GetValue(CommandSendMessageProperty); }
            set { SetValue(CommandSendMessageProperty, value); }
        }	
        #endregion CommandSendMessage

        #region const
        private const string MySendChatButton = "MySendChatButton";
        private const string MyButtonBold = "MyButtonBold";
        private const string MyButtonItalic = "MyButtonItalic"; 
        #endregion const

        #region private
        private Button mySendChatButton;
        private Button myButtonBold;
        private Button myButtonItalic; 
        #endregion private

        public MyChatSendBox() 
		{
            ResourceDictionary rd = CUtils.GetXamlResources("/DalvaTro;component/Chat/MyChatSendBoxTemplate.xaml");
            this.Style = rd["MyChatSendBoxTemplate"] as Style;
            // With returns not accepted, Enter does not add a paragraph, and the KeyUp handler
            // treats it as send instead.
            AcceptsReturn = false;
            ContentChanged += new ContentChangedEventHandler(MyRichTextBox_ContentChanged);
            KeyUp += new KeyEventHandler(MyRichTextBox_KeyUp);
		}

        /// <summary>
        /// This copies the whole document's XAML on every edit, so XamlSource stays in step with
        /// what is shown.
        /// </summary>
        void MyRichTextBox_ContentChanged(object sender, ContentChangedEventArgs e)
        {
            XamlSource = Xaml;
        }

        /// <summary>
        /// Each part is optional. A template missing a button just leaves that action unwired.
        /// </summary>
        public override void OnApplyTemplate()
        {
            mySendChatButton = GetTemplateChild(MySendChatButton) as Button;
            if(mySendChatButton != null)
                mySendChatButton.Click += new RoutedEventHandler(mySendChatButton_Click);

            myButtonBold = GetTemplateChild(MyButtonBold) as Button;
            if(myButtonBold!=null)
                myButtonBold.Click +=new RoutedEventHandler(myButtonBold_Click);
            myButtonItalic = GetTemplateChild(MyButtonItalic) as Button;
            if(myButtonItalic!=null)
                myButtonItalic.Click +=new RoutedEventHandler(myButtonItalic_Click);
            base.OnApplyTemplate();
        }

        void mySendChatButton_Click(object sender, RoutedEventArgs e)
        {
            sendMessage();
        }

        /// <summary>
        /// Only a selection reporting a single Normal FontStyle becomes italic. An italic
        /// selection, or one that does not return a FontStyle value, such as mixed styles, is set
        /// to Normal.
        /// </summary>
        void myButtonItalic_Click(object sender, RoutedEventArgs e)
        {
            if(Selection.GetPropertyValue(Inline.FontStyleProperty) is FontStyle && (FontStyle)Selection.GetPropertyValue(Inline.FontStyleProperty) == FontStyles.Normal)
                Selection.ApplyPropertyValue(Inline.FontStyleProperty, FontStyles.Italic);
            else
                Selection.ApplyPropertyValue(Inline.FontStyleProperty, FontStyles.Normal);
        }

        /// <summary>
        /// Only a selection reporting a single Normal weight becomes bold. A bold selection, or one
        /// that does not return a FontWeight value, is set to Normal.
        /// </summary>
        void myButtonBold_Click(object sender, RoutedEventArgs e)
        {
            if (Selection.GetPropertyValue(Inline.FontWeightProperty) is FontWeight && (FontWeight)Selection.GetPropertyValue(Inline.FontWeightProperty) == FontWeights.Normal)
                Selection.ApplyPropertyValue(Inline.FontWeightProperty, FontWeights.Bold);
            else
                Selection.ApplyPropertyValue(Inline.FontWeightProperty, FontWeights.Normal);
        }

        /// <summary>
        /// With no command, nothing is sent and the text is kept. If no content change has happened
        /// yet, XamlSource is still null and null is what gets sent.
        /// </summary>
        private void sendMessage()
        {
            if (CommandSendMessage != null)
            {
                CommandSendMessage.Execute(XamlSource);
                Blocks.Clear();
            }
        }

        /// <summary>
        /// Enter is handled on key-up, and it sends whatever modifier keys are held.
        /// </summary>
        private void MyRichTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Enter)
            {
                sendMessage();
            }
        }
    }
}
