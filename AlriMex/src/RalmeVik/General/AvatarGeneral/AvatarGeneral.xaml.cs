/*
 * Shows a webcam preview inside a confirmation popup and switches it between live video, a play
 * button or neither, driven by messenger notifications. The constructor subscribes to three tokens
 * and starts the video straight away. The OK and cancel handlers report the user's choice through
 * OnConfirmEvent, close the popup held in pop, then broadcast FreeWebcam. This same instance also
 * receives that message and answers it by showing the play button.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using ZenvoTec.ViewModelLocator;
using GalaSoft.MvvmLight.Messaging;

using ZenvoTec.Utils.CustomEventArgs;
using DalvaTro.Chat.Chatting.UserControls;
using ZenvoTec.BusinessObjects;
using SELDAREX_Database;
using ZenvoTec.ViewModels.Chats;
using System.Windows.Threading;
using ZenvoTec.ViewModels.Notifications;
using ZenvoTec.ViewModelLocator.Notifications;
using SELDAREX_Localizing;
using DalvaTro;
using ZenvoTec.ViewModels.Contacts;



namespace RalmeVik.General.AvatarGeneral
{
    public partial class AvatarGeneral : UserControl
    {
      
        
   
        /// <summary>
        /// Must be assigned by whoever hosts this control before OK or cancel is clicked, because
        /// both handlers call Close on it without a null check.
        /// </summary>
        public CPopUp pop;
        /// <summary>
        /// Raised with a null sender; IsOk is true from OK and false from cancel.
        /// </summary>
        public event EventHandler< ConfirmationEventArgs > OnConfirmEvent;

        public AvatarGeneral()
        {
            InitializeComponent();

            // All three tokens go to one handler, which switches on the notification text rather
            // than on the token.
            Messenger.Default.Register<NotificationMessage>(this, "FreeWebcam", onChangeWebcamState);
            Messenger.Default.Register<NotificationMessage>(this, "NoWebcam", onChangeWebcamState);
            Messenger.Default.Register<NotificationMessage>(this, "ShowWebcam", onChangeWebcamState);
           
            // Starts the camera at construction, so the preview is live as soon as the control
            // exists.
            showVideo();
        }

      
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            showVideo();
          
        }



        /// <summary>
        /// Leaves neither the play button nor the video visible.
        /// </summary>
        void showMessage()
        {
            buttonPlay.Visibility = Visibility.Collapsed;
            webcamDisplay.Visibility = Visibility.Collapsed;
    
        }
        void showVideo()
        {
    
            
            // The shared video view model's start command runs before the display is made visible.
            ViewModelLocator.Preferences.Video.Command_StartVideo.Execute(null);
            buttonPlay.Visibility = Visibility.Collapsed;
            webcamDisplay.Visibility = Visibility.Visible;
           
            
        }

        void showPlayButton()
        {
         
            buttonPlay.Visibility = Visibility.Visible;
            webcamDisplay.Visibility = Visibility.Collapsed; 
           
        }

        void onCannotShowWebcam(NotificationMessage mess)
        {
             showMessage();
     

        }


        void onChangeWebcamState(NotificationMessage mess)
        {
              
            // For example, "NoWebcam" collapses both elements, and any text other than the three
            // known ones falls back to the play button.
            switch (mess.Notification)
            {
                case "FreeWebcam":
                    showPlayButton();
                    break;
                case "NoWebcam":
                    showMessage();
                    break;
                case "ShowWebcam":
                    showVideo();
                    break;
                default:
                    showPlayButton();
                    break;
            }
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
           
                if (OnConfirmEvent != null)
                {

                    ConfirmationEventArgs ceArg = new ConfirmationEventArgs();
                    ceArg.IsOk = true;
                    OnConfirmEvent(null, ceArg);
                }

                this.pop.Close();
         
            // Sent after the popup closes; this instance's own registration also receives it and
            // switches to the play button.
            Messenger.Default.Send(new NotificationMessage("FreeWebcam"), "FreeWebcam");
        }

        private void Cancels_Click(object sender, RoutedEventArgs e)
        {
         
                if (OnConfirmEvent != null)
                {

                    ConfirmationEventArgs ceArg = new ConfirmationEventArgs();
                    ceArg.IsOk = false;
                    OnConfirmEvent(null, ceArg);
                }
                this.pop.Close();

            Messenger.Default.Send(new NotificationMessage("FreeWebcam"), "FreeWebcam");
        }
      


    }
}
