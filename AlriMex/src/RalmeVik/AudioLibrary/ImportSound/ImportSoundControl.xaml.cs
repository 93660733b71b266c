/*
 * Imports a sound file into the audio library and reports progress in the AddSoundInfo text
 * element. The button handler lets the user pick one file and passes it to the audio library's
 * save command. Messenger notifications then set the status text. "LoadingFile" shows a loading
 * message with no time limit. Any other registered token also starts a shared 4-second
 * DispatcherTimer, which collapses the text when it ticks.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using SELDAREX_Localizing;
using SELDAREX_Localizing.Languages;
using SELDAREX_Logger;
using ZenvoTec;

namespace RalmeVik.AudioLibrary.ImportSound
{
    public partial class ImportSoundControl : UserControl
    {
        /// <summary>
        /// Created lazily on the first notification other than "LoadingFile" and then reused, so
        /// only one Tick handler is ever attached.
        /// </summary>
        DispatcherTimer timer;

        public ImportSoundControl()
        {
            InitializeComponent();
            
            Messenger.Default.Register<NotificationMessage>(this, "FileAlreadyExist", showAddSoundInfo);
            Messenger.Default.Register<NotificationMessage>(this, "LoadFileError", showAddSoundInfo);
            Messenger.Default.Register<NotificationMessage>(this, "LoadingFile", showAddSoundInfo);
            Messenger.Default.Register<NotificationMessage>(this, "Confirmation_OK", showAddSoundInfo);
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // Only one file can be chosen, and the filter limits the list to .wav, .mp3 and .spx
            // files.
            OpenFileDialog fd = new OpenFileDialog();
            fd.Multiselect = false;
            fd.Filter = "Sound Files|*.wav;*.mp3;*.spx";
            bool? resFd = fd.ShowDialog();

            // ShowDialog returns false or null when the user cancels; only an explicit true
            // triggers the save.
            if (resFd.HasValue && resFd == true)
            {
                ViewModelLocator.Preferences.AudioLibrary.Command_SaveSound.Execute(fd.File);
            }
        }

        void showAddSoundInfo(NotificationMessage mess)
        {
            if (mess.Notification == "LoadingFile")
            {
                AddSoundInfo.Text = SELDAREX_Localizing.Languages.Language.Loading;           
            }
            else
            {
                if (timer == null)
                {
                    timer = new DispatcherTimer();
                    // 4000 milliseconds, so the message stays visible for 4 seconds after each
                    // start.
                    timer.Interval = new TimeSpan(0, 0, 0, 0, 4000);
                    timer.Tick +=(sender,e)=>
                    {
                        hideAddSoundInfo();
                    };
                }
                timer.Start();            

            }

            // "Confirmation_OK" clears the text, but the element is still made visible below and
            // the timer still runs.
            if (mess.Notification == "Confirmation_OK")
            {
                AddSoundInfo.Text = "";
            }

            if (mess.Notification == "FileAlreadyExist")
            {
              AddSoundInfo.Text = SELDAREX_Localizing.Languages.Language.FileAlreadyExist;
            }
            if (mess.Notification == "LoadFileError")
            {
                // Sender is cast to string for the detail. For example, Sender "a.mp3" yields the
                // localized LoadFileError text followed by " (a.mp3)".
                if (mess.Sender != null && !String.IsNullOrEmpty((string)mess.Sender))
                {
                    AddSoundInfo.Text = SELDAREX_Localizing.Languages.Language.LoadFileError+" ("+ (string)mess.Sender+")";    
                }
                else
                {
                   AddSoundInfo.Text = SELDAREX_Localizing.Languages.Language.LoadFileError;
                }
            }
            // Runs for every token, including "LoadingFile", whose text stays until another
            // notification starts the timer.
            AddSoundInfo.Visibility = Visibility.Visible;
        }

        void hideAddSoundInfo()
        {
            // Stopping makes the timer fire once per Start rather than on every 4-second interval.
            timer.Stop();
            AddSoundInfo.Visibility = Visibility.Collapsed;
        }
    }
}
