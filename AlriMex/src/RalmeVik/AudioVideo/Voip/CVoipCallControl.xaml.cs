/*
 * Checks the video-call or simple-call radio button from the saved VoIP preference.
 */
using System.Windows;
using System.Windows.Controls;
using ZenvoTec;

namespace RalmeVik.AudioVideo.Voip
{
    public partial class CVoipCallControl : UserControl
    {
        public CVoipCallControl()
        {
            InitializeComponent();

            // The preference is read once during construction; later changes to it are not
            // reflected here.
            if (ViewModelLocator.Preferences.AVParameter.IsVoipVideoCall)
            {
                rbVideoCall.IsChecked = true;
            }
            else
            {
                rbSimpleCall.IsChecked = true;    
            }
        }
    }
}
