/*
 * Shows a templated panel for typing an SMS to the contact held in Item and sending it. The
 * constructor loads the ControlTemplate from a XAML resource and hooks Loaded, which copies Item
 * into DataContext. OnApplyTemplate then finds the named template parts and wires their events.
 * Typing enables or disables the send button. Both send and cancel end by closing the open popups
 * of the window, which dismisses the panel with them.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Resources;
using System.Windows.Markup;
using System.IO;
using ZenvoTec.Utils;
using System.Windows.Media;
using SELDAREX_Database;
using ZenvoTec.ViewModels;

namespace DalvaTro.SMS
{
    /// <summary>
    /// These names must match x:Name values inside SmsSenderTemplate with these types, because
    /// OnApplyTemplate uses each part right after looking it up.
    /// </summary>
    [TemplatePart(Name = MyCancelButton, Type = typeof(HyperlinkButton))]
    [TemplatePart(Name = MySendButton, Type = typeof(HyperlinkButton))]
    [TemplatePart(Name = MyMessage, Type = typeof(TextBox))]
    [TemplatePart(Name = MyScrollViewer, Type = typeof(ScrollViewer))]
    public class CSmsSender : ContentControl
    {
        public object Item
        {
            get { return GetValue(ItemProperty); }
            set { SetValue(ItemProperty, value); }
        }
        public static readonly DependencyProperty ItemProperty = DependencyProperty.Register("Item", typeof(object), typeof(CSmsSender), new PropertyMetadata(null));

        private const string MyCancelButton = "MyCancelButton";
        private const string MySendButton = "MySendButton";
        private const string MyMessage = "MyMessage";
        private const string MyScrollViewer = "MyScrollViewer";

        private HyperlinkButton myCancelButton;
        private HyperlinkButton mySendButton;
        private TextBox myMessage;
        private ScrollViewer myScrollViewer;
        public CSmsSender()
        {
            // The template is read as raw text from the assembly resource and parsed with
            // XamlReader. The resource must be a ResourceDictionary that holds a ControlTemplate
            // keyed SmsSenderTemplate, otherwise Template ends up null.
            StreamResourceInfo streamInfo = Application.GetResourceStream(new Uri(string.Format("/DalvaTro;component/SMS/SmsSenderTemplate.xaml"), UriKind.Relative));
            string xamlString = null;
            using(Stream stream = streamInfo.Stream)
            {
                using(StreamReader reader = new StreamReader(stream))
                {
                    xamlString = reader.ReadToEnd();
                }
            }

            ResourceDictionary resourceDictionary = XamlReader.Load(xamlString) as ResourceDictionary;
            this.Template = resourceDictionary["SmsSenderTemplate"] as ControlTemplate;
            this.Loaded += new RoutedEventHandler(CSmsSender_Loaded);
        }


        private void CSmsSender_Loaded(object sender, RoutedEventArgs e)
        {
            // Binding against Item waits until Loaded, so an Item set after construction but
            // before the control enters the tree is still picked up.
            this.DataContext = this.Item;
        }

        public override void OnApplyTemplate()
        {
            myCancelButton = this.GetTemplateChild(MyCancelButton) as HyperlinkButton;
            myCancelButton.Click += new RoutedEventHandler(cancelButton_Click);

            mySendButton = this.GetTemplateChild(MySendButton) as HyperlinkButton;
            mySendButton.Click += new RoutedEventHandler(sendButton_Click);

            myMessage = this.GetTemplateChild(MyMessage) as TextBox;
            myMessage.TextChanged += new TextChangedEventHandler(myMessage_TextChanged);

            // Running checkMessage once the box is loaded gives the send button its correct
            // starting state: disabled for empty text, enabled for prefilled text, without waiting
            // for a keystroke.
            myMessage.Loaded += (sender, e) =>
            {
                checkMessage();
            };
            myScrollViewer = this.GetTemplateChild(MyScrollViewer) as ScrollViewer;

            base.OnApplyTemplate();
        }

        private void sendButton_Click(object sender, RoutedEventArgs e)
        {
            CInfocardViewModel infocard = this.Item as CInfocardViewModel;
            SendSmsMessageContent content = new SendSmsMessageContent
            {
                PhoneNumber = infocard.Value, 
                Message = myMessage.Text, 
                Contact = infocard.Contact
            };
            infocard.Contact.SendSMS(content);
            // Clearing the text raises TextChanged, which disables the send button again.
            myMessage.Text = string.Empty;
            close();
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            close();
        }

        private void myMessage_TextChanged(object sender, TextChangedEventArgs e)
        {
            checkMessage();
        }

        private void checkMessage()
        {
            // Any non-empty text enables sending, including text that is only whitespace.
            if (myMessage.Text.Length > 0)
            {
                this.mySendButton.IsEnabled = true;
            }
            else
            {
                this.mySendButton.IsEnabled = false;
            }

            myScrollViewer.ScrollToBottom();
        }

        private void close()
        {
            // Every popup that is currently open in this control's window is closed, not only the
            // one hosting this panel.
            foreach(Popup popup in VisualTreeHelper.GetOpenPopups(Window.GetWindow(this)))
            {
                popup.IsOpen = false;
            }
        }
    }
}
