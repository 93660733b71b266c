/*
 * Turns audio library notifications from the default MvvmLight messenger into user-facing windows.
 * The constructor registers this control for four tokens. Three of them open a Confirmation dialog
 * parented to the "MainWindowPreferences" content: a generic media error, a record error and a
 * missing free voice device. The fourth, "SetRecordMediaFileName", opens a SetRecordFileName
 * window. The two error handlers catch and log any exception, so a failure while building the
 * dialog never reaches the sender.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using SELDAREX_Localizing.Languages;
using SELDAREX_Logger;
using ZenvoTec;
using ZenvoTec.ViewModels.Preferences.AudioLibrary;
using DalvaTro;
using DalvaTro.GenericWindow;
using DalvaTro.PopUp;

namespace RalmeVik.AudioLibrary
{
    public partial class AudioLibraryControl : UserControl
    {
        public AudioLibraryControl()
        {
            InitializeComponent();

            // Each registration is keyed by a token, so a handler runs only for
            // NotificationMessage instances sent with that exact token, and this control is the
            // recipient.
            Messenger.Default.Register<NotificationMessage>(this, "Media_RecordError", onRecordError);
            Messenger.Default.Register<NotificationMessage>(this, "Media_GenericError", onMediaGenericError);
            Messenger.Default.Register<NotificationMessage>(this, "NoFreeVoiceDevice", onMediaDeviceInfo);
           
            Messenger.Default.Register<NotificationMessage>(this, "SetRecordMediaFileName", onSetRecordMediaFileName);
        }

        private void onMediaGenericError(NotificationMessage obj)
        {
            try
            {
                // The sender's text is appended to the localized message. A null Sender makes
                // ToString throw; the catch below logs that, and no dialog is shown.
                if (!String.IsNullOrEmpty(obj.Sender.ToString()))
                {
                    string info = SELDAREX_Localizing.Languages.Language.MediaGenericError + " " + obj.Sender.ToString();

                    Confirmation deleContactInfo = new Confirmation(SELDAREX_Localizing.Languages.Language.Error, info, true, false)
                    {
                        ParentElement = CGenericWindow.GetContent("MainWindowPreferences")
                    };

                    deleContactInfo.Show();
                }
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        void onMediaDeviceInfo(NotificationMessage obj)
        {
            
            // This handler has no try/catch, so an exception while creating or showing the dialog
            // propagates to whoever sent the message.
            if (obj.Notification == "NoFreeVoiceDevice")
            {

                Confirmation deleContactInfo = new Confirmation(SELDAREX_Localizing.Languages.Language.Warning, SELDAREX_Localizing.Languages.Language.NoFreeVoiceDevice, true, false)
                {
                    ParentElement = CGenericWindow.GetContent("MainWindowPreferences")
                };

                deleContactInfo.Show();
            } 
         
        }

        void onSetRecordMediaFileName(NotificationMessage obj)
        {
            // A new SetRecordFileName window is created for every message; nothing here keeps a
            // reference to it.
            SetRecordFileName SetRecordFileWindow = new SetRecordFileName();

            SetRecordFileWindow.Show();
        }
   
        void onRecordError(NotificationMessage obj)
        {
            try
            {

                Confirmation deleContactInfo = new Confirmation(SELDAREX_Localizing.Languages.Language.Error, SELDAREX_Localizing.Languages.Language.MediaRecordError, true, false)
                {
                    ParentElement = CGenericWindow.GetContent("MainWindowPreferences")
                };

                deleContactInfo.Show();
            }
            catch (Exception e)
            {
                CLogger.Error(e);
            }
        }

        void SoundListControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }

    }
}
