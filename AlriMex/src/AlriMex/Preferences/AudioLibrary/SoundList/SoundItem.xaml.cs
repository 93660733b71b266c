/*
 * Row control for one sound in the audio library list. It shows its stop button while messenger
 * notifications report that this row's media is playing. Play and delete clicks are forwarded
 * through static events, so one subscriber serves every row. Each event carries the clicked
 * button's DataContext as a CMediaFileExt and is raised with a null sender.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using TWS_Database;
using ZenvoTec.Utils.CustomEventArgs;
using ZenvoTec.Handlers;
using ZenvoTec.ViewModels;
using ZenvoTec.EventExposer;
using TWS_Constants;
using TWS_Logger;
using ZenvoTec.ViewModels.Preferences.PhoneLine;
using ZenvoTec.ViewModels.Preferences.AudioLibrary;
using GalaSoft.MvvmLight.Messaging;
using ZenvoTec;
using DalvaTro.MyMessageBox;
using TWS_Localizing.Languages;


namespace AlriMex.Preferences.AudioLibrary.SoundList
{
    public partial class SoundItem : UserControl
    {

        #region Public Events
        /// <summary>
        /// These events are static, so handlers stay attached for all rows and learn which sound
        /// was clicked from the event args rather than from the sender.
        /// </summary>
        public static event EventHandler<MediaFileExtEventArgs> OnDeleteSoundEvent;
        public static event EventHandler<MediaFileExtEventArgs> OnStreamingPlayEvent;
        #endregion

        #region Constructor
        public SoundItem()
        {
            InitializeComponent();

            // The tokens select which notifications reach this row; every row receives both, and
            // the sender check in the start handler picks out the row that is playing.
            Messenger.Default.Register<NotificationMessage>(this, "MediaEvent_StopPlay", onMediaEvent_StopPlay);
            Messenger.Default.Register<NotificationMessage>(this, "MediaEvent_StartPlay", onMediaEvent_StartPlay);
        }
        #endregion

        #region Private methods

        private void onMediaEvent_StartPlay(NotificationMessage obj)
        {
            // The button is shown only when the sender is a non-empty string equal to this row's
            // media Guid. A sender that is not a string makes the cast throw.
            if (obj != null && !string.IsNullOrEmpty((string)obj.Sender) && ((CMediaFile)this.DataContext).Guid == (string)obj.Sender)
            {
                buttonStopPlay.Visibility = Visibility.Visible;
            }
        }

        private void onMediaEvent_StopPlay(NotificationMessage obj)
        {
            // Hides the button on every row without checking the sender, so one stop message
            // resets the whole list.
            buttonStopPlay.Visibility = Visibility.Collapsed;
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            MediaFileExtEventArgs eventArgs;

            // The casts assume the sender is a Button whose DataContext is a CMediaFileExt;
            // anything else throws InvalidCastException.
            if (sender != null && ((Button)sender).DataContext != null)
            {
                if (OnStreamingPlayEvent != null)
                {
                    eventArgs = new MediaFileExtEventArgs { MediaFile = (CMediaFileExt)((Button)sender).DataContext };
                    OnStreamingPlayEvent.Invoke(null, eventArgs);
                }
            }
        }

        private void buttonDeleteSound_Click(object sender, RoutedEventArgs e)
        {
            MediaFileExtEventArgs eventArgs;

            // Errors from the cast or from subscribers are logged here and not rethrown.
            try
            {
                if (sender != null && ((Button)sender).DataContext != null)
                {
                    if (OnDeleteSoundEvent != null)
                    {
                        eventArgs = new MediaFileExtEventArgs { MediaFile = (CMediaFileExt)((Button)sender).DataContext };
                        OnDeleteSoundEvent.Invoke(null, eventArgs);
                    }
                }

            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
        #endregion

    }
}
