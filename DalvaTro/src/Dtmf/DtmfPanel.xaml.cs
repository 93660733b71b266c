/*
 * Builds the DTMF keypad: the constructor may give each digit button a sound clip, and every
 * button click appends that button's CommandParameter to the text box. Sound sources are set only
 * when the local contact is not VoIP or when its current device's SIP configuration uses the
 * INBAND DTMF method; otherwise the buttons keep whatever the XAML assigns. Any exception during
 * setup, including one from InitializeComponent, is logged and swallowed, so the panel can still
 * be shown partly initialised.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Controls.Theming;
using ZenvoTec.ViewModels.Conversations;
using SELDAREX_Constants;
using SilverlightMarkupExtensions;
using System.Windows.Automation;
using SELDAREX_Localizing;

namespace DalvaTro.Dtmf
{
    public partial class DtmfPanel : UserControl
    {
        public DtmfPanel()
        {
            try
            {
                InitializeComponent();
                // The || short-circuits, so CurrentDevice and its SIP configuration are read only
                // for VoIP contacts.
                if (!ZenvoTec.ViewModelLocator.MyContact.IsVoip || ZenvoTec.ViewModelLocator.MyContact.CurrentDevice.SipConfiguration.DtmfMethod == EDtmfMethod.INBAND)
                {

                    // Keeps only the part of the theme URI before the first ';', which is then
                    // joined to ';component/resources/sound/dtmf/<name>.mp3' for each clip; a
                    // theme URI without ';' is used whole.
                    string path = Theme.GetApplicationThemeUri(Application.Current).OriginalString.Split(';')[0];

                    // Each URI is built as relative and turned back into a string, so SoundSource
                    // receives the concatenated path text.
                    dtmf0.SoundSource = (new Uri(path + ";component/resources/sound/dtmf/zero.mp3", UriKind.Relative)).ToString();
                    dtmf1.SoundSource = (new Uri(path + ";component/resources/sound/dtmf/one.mp3", UriKind.Relative)).ToString();
                    dtmf2.SoundSource = (new Uri(path + ";component/resources/sound/dtmf/two.mp3", UriKind.Relative)).ToString();
                    dtmf3.SoundSource = (new Uri(path + ";component/resources/sound/dtmf/three.mp3", UriKind.Relative)).ToString();
                    dtmf4.SoundSource = (new Uri(path + ";component/resources/sound/dtmf/four.mp3", UriKind.Relative)).ToString();
                    dtmf5.SoundSource = (new Uri(path + ";component/resources/sound/dtmf/five.mp3", UriKind.Relative)).ToString();
                    dtmf6.SoundSource = (new Uri(path + ";component/resources/sound/dtmf/six.mp3", UriKind.Relative)).ToString();
                    dtmf7.SoundSource = (new Uri(path + ";component/resources/sound/dtmf/seven.mp3", UriKind.Relative)).ToString();
                    dtmf8.SoundSource = (new Uri(path + ";component/resources/sound/dtmf/eight.mp3", UriKind.Relative)).ToString();
                    dtmf9.SoundSource = (new Uri(path + ";component/resources/sound/dtmf/nine.mp3", UriKind.Relative)).ToString();
                    dtmfDiez.SoundSource = (new Uri(path + ";component/resources/sound/dtmf/diese.mp3", UriKind.Relative)).ToString();
                    dtmfStar.SoundSource = (new Uri(path + ";component/resources/sound/dtmf/star.mp3", UriKind.Relative)).ToString();
                } 
            }
            catch (Exception ex)
            {
                SELDAREX_Logger.CLogger.Error(ex);
            }
        }

        private void dtmf_Click(object sender, RoutedEventArgs e)
        {
            // The cast throws if the sender is not a Button or its CommandParameter is null; e.g.
            // text "12" and a button whose parameter is "#" gives "12#".
            textbox.Text += ((Button)sender).CommandParameter.ToString();
            // Moves the caret to the end so it stays after the newest key.
            textbox.SelectionStart = textbox.Text.Length;
        }

    }

}
