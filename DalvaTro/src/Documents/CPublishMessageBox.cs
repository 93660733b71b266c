/*
 * Extends a text box into a message entry field that hands its text to a bound command. The
 * constructor applies a style loaded from a XAML resource dictionary and listens for key releases,
 * and OnApplyTemplate wires the template's publish button. Pressing Enter and clicking the button
 * both end in publish, which runs CommandPublish with the text and then empties the box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SELDAREX_Logger;
using ZenvoTec.Utils;

namespace DalvaTro.Documents
{
    public class CPublishMessageBox : TextBox
    {
        /// <summary>
        /// Registered through RegisterAttached, but read and written through the instance wrapper
        /// below; the default value is null.
        /// </summary>
        public static readonly DependencyProperty CommandPublishProperty = DependencyProperty.RegisterAttached(
            "CommandPublish", typeof(ICommand), typeof(CPublishMessageBox), new PropertyMetadata(null));

        public ICommand CommandPublish
        {
            get { 
                return (ICommand)GetValue(CommandPublishProperty); 
            }
            set { 
                SetValue(CommandPublishProperty, value); 
            }
        }
                
        public CPublishMessageBox()
        {
            try
            {
                ResourceDictionary themeResourceDictionary = CUtils.GetXamlResources("/DalvaTro;component/Documents/PublishMessageBoxStyle.xaml");
                Style = themeResourceDictionary["PublishMessageBoxStyle"] as Style;
                this.KeyUp += CPublishMessageBox_KeyUp;
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
        
        public override void OnApplyTemplate()
        {            
            // A template without a part named PublishButton leaves the Enter key as the only way
            // to publish.
            var publishButton = GetTemplateChild("PublishButton") as Button;
            if (publishButton != null)
            {
                publishButton.Click += publishButton_Click;
            }
            base.OnApplyTemplate();
        }
        
        private void publishButton_Click(object sender, RoutedEventArgs e)
        {
            publish();
        }

        private void CPublishMessageBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                publish();
            }
        }

        private void publish()
        {
            // Whitespace-only text is not sent, and the text is cleared only after Execute
            // returns.
            if (!string.IsNullOrWhiteSpace(this.Text))
            {
                this.CommandPublish.Execute(this.Text);
                this.Text = string.Empty;
            }
        }
    }
}
