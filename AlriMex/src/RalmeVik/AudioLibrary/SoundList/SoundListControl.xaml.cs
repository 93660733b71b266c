/*
 * Backs the sound list: plays items in the embedded player, deletes them after the user confirms,
 * and shows a message when a sound cannot be deleted. A delete request stores the file in _file
 * and opens a confirmation dialog. When that dialog confirms, p_OnConfirmEvent passes the stored
 * file to the audio library's delete command. So _file is the state shared between request and
 * confirmation. For a play request on an ActiveMedia item, URL2 may be replaced from a matching
 * template before the item is handed to the player.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using SELDAREX_Database;
using SELDAREX_Localizing;
using SELDAREX_Localizing.Languages;
using SELDAREX_Logger;
using ZenvoTec;
using ZenvoTec.Utils.CustomEventArgs;
using ZenvoTec.ViewModels.Preferences.AudioLibrary;
using DalvaTro;
using DalvaTro.GenericWindow;
using DalvaTro.Sound;
using AlriMex.Preferences.AudioLibrary.SoundList;
using GalaSoft.MvvmLight.Messaging;
using Catel;

namespace RalmeVik.AudioLibrary.SoundList
{
    public partial class SoundListControl : UserControl
    {
        /// <summary>
        /// Holds the file between a delete request and its confirmation; each new request
        /// overwrites it.
        /// </summary>
        private CMediaFile _file;

        public SoundListControl()
        {
            InitializeComponent();
            SoundItem.OnStreamingPlayEvent += SoundItem_OnStreamingPlayEvent;
            SoundItem.OnDeleteSoundEvent += SoundItem_OnDeleteSoundEvent;
            Messenger.Default.Register<NotificationMessage>(this, "Media_CantDelete", onShowInfoNoDeleteMedia);
        }

      

        void SoundItem_OnDeleteSoundEvent(object sender, MediaFileExtEventArgs e)
        {
            try
            {
                _file = e.MediaFile;


                Confirmation deleContactInfo = new Confirmation(SELDAREX_Localizing.Languages.Language.Delete, SELDAREX_Localizing.Languages.Language.AreYouSure, true, true)
                {
                    ParentElement = CGenericWindow.GetContent("MainWindowPreferences")
                };

                // Catel's weak event listener subscribes to the dialog's "OnConfirmEvent" without
                // the dialog holding a strong reference to this control.
                WeakEventListener<SoundListControl, Confirmation, ConfirmationEventArgs>.SubscribeToWeakGenericEvent(this, deleContactInfo, "OnConfirmEvent", p_OnConfirmEvent);
                deleContactInfo.Show();
            }
            catch (Exception exc)
            {
                CLogger.Error(exc);
            }
        }


        public void p_OnConfirmEvent(object sender, ConfirmationEventArgs e)
        {
            // Only a confirmed dialog deletes; a cancel leaves _file set but unused.
            if (e.IsOk)
            {    
                ViewModelLocator.Preferences.AudioLibrary.Command_DeleteSound.Execute(_file);
            }
        }



        void onShowInfoNoDeleteMedia(NotificationMessage obj)
        {
            try
            {
                // A null Sender shows nothing. Otherwise the sender's text becomes the dialog
                // message, under the localized "Delete" title.
                if (obj.Sender != null)
                {

                    Confirmation deleContactInfo = new Confirmation(LangHelper.GetString("Delete"), ((object)obj.Sender).ToString(), true, false)
                    {
                        ParentElement = CGenericWindow.GetContent("MainWindowPreferences")
                    };

                    deleContactInfo.Show();
                }
            }
            catch (Exception exc)
            {
                CLogger.Error(exc);
            }
        }

        

        void SoundItem_OnStreamingPlayEvent(object sender, MediaFileExtEventArgs e)
        {
            CMediaFileExt mediaFile = e.MediaFile;
            if (mediaFile != null)
            {
                // For ActiveMedia with a State, URL2 is taken from the template with the same
                // State. If no template matches, URL2 is left as it is.
                if (mediaFile.MediaType == SELDAREX_Constants.EMediaSELDAREXType.ActiveMedia)
                {
                    if (!string.IsNullOrEmpty(mediaFile.State))
                    {
                        // FirstOrDefault takes the first template whose State matches. For
                        // example, with two templates in state "X", the one listed earlier
                        // supplies the URL.
                        CMediaFileExt template = ViewModelLocator.Preferences.AudioLibrary.MyTemplates.FirstOrDefault<CMediaFileExt>(u => u.State == mediaFile.State);
                        if (template != null)
                        {
                            mediaFile.URL2 = template.URL;
                        }
                    }
                }

                // Non-ActiveMedia items, and ActiveMedia items without a matching template, reach
                // the player unchanged.
                myPlayer.SetSource(mediaFile, false);
            }    
        }
    }
}
