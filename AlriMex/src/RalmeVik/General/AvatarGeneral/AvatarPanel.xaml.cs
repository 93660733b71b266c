/*
 * Offers three ways to set the avatar: a webcam shot taken in a popup, an uploaded JPEG or PNG
 * file, or the default picture. Each choice is handed to a command on the shared avatar view
 * model. The webcam path hosts an AvatarGeneral in a ConfirmationCaller placed on the first child
 * of the visual root. Whatever the popup returns, its callback broadcasts FreeWebcam.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using DalvaTro.PopUp;
using ZenvoTec.Utils.CustomEventArgs;
using SELDAREX_Localizing.Languages;
using GalaSoft.MvvmLight.Messaging;
using ZenvoTec.ViewModelLocator.Notifications;
using ZenvoTec.ViewModelLocator;

namespace RalmeVik.General.AvatarGeneral
{
    public  partial class AvatarPanel : UserControl
    {
      
        public AvatarPanel()
        {
            InitializeComponent();
         
        }

        private void Webcam_Click_1(object sender, RoutedEventArgs e)
        {

            // The popup needs a Grid to attach to; if the root's first child is not a Grid, the
            // click does nothing.
            DependencyObject gg = VisualTreeHelper.GetChild(VisualTreeHelper.GetRoot(this), 0);
            if (gg is Grid)
            {

                AvatarGeneral ag = new AvatarGeneral();
                // The popup is fixed at 500 by 350, and its result arrives in the handler below.
                ConfirmationCaller cc = new ConfirmationCaller(gg as Grid, ag, ConfirmationCaller.EPopupAction.Valid, double.NaN, SELDAREX_Localizing.Languages.Language.ShootYou, confirmationCaller_OnConfirmartionEvent) 
                {Width = 500, Height = 350};
                cc.Show();
            }

            
           
          
           
        }

        public void confirmationCaller_OnConfirmartionEvent(object sender, ConfirmationEventArgs e)
        {
          // The outcome in e is not read; the same message is sent for OK and cancel alike.
          Messenger.Default.Send(new NotificationMessage("FreeWebcam"), "FreeWebcam");
        }


        /// <summary>
        /// Non-null only while the dialog is open. The null check stops a second click from opening
        /// another dialog, and the field is cleared afterwards whether or not a file was picked.
        /// </summary>
        OpenFileDialog dlg;
        private void Upload_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                if (dlg == null)
                {
                    dlg = new OpenFileDialog();

                    dlg.Multiselect = false;
                    // Two filter entries, so the dialog lists either JPEG or PNG files at a time,
                    // not both together.
                    dlg.Filter = "Jpeg images (*.jpg)|*.jpg|PNG Images (*.png)|*.png";

                    if (dlg.ShowDialog() == true)
                    {
                        // Runs only when the user confirms a file, and passes the selected file to
                        // the upload command.
                        ViewModelLocator.Preferences.Video.SELDAREXAvatar.Command_AvatarByUpload.Execute(dlg.File);                 
                    }
                    dlg = null;
                   
                }
            
            }
            catch (Exception ex)
            {
               SELDAREX_Logger.CLogger.Error( ex);
               // Cleared on error too, so the next click can open a fresh dialog.
               dlg = null;
            }
        }

        private void Default_Click_1(object sender, RoutedEventArgs e)
        {
            ViewModelLocator.Preferences.Video.SELDAREXAvatar.Command_AvatarByDefault.Execute(null);
        }


        private void TextBlock_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {

        }

       
    }
}
