/*
 * Displays one avatar choice and, when the left button is released over it, passes its data
 * context to the shared avatar selection command. It only does this when that context is a
 * CContactPictureExt.
 */
using System;
using System.Windows.Controls;
using SELDAREX_Localizing.Languages;
using SELDAREX_Logger;
using ZenvoTec.BusinessObjects;
using ZenvoTec.ViewModelLocator;
using ZenvoTec.ViewModels.Preferences.Video.Avatar;
using System.Windows.Input;
using GalaSoft.MvvmLight.Messaging;
using System.Windows;
using ZenvoTec.ViewModelLocator.Notifications;
using ZenvoTec.ViewModels.Chats;
using ZenvoTec.BusinessObjects.SELDAREX;

namespace RalmeVik.General.AvatarGeneral
{
    public partial class AvatarItem : UserControl
    {
        public AvatarItem()
        {
            try
            {
                // A failure while loading the markup is logged rather than thrown, so construction
                // still succeeds.
                InitializeComponent();
            }
            catch(Exception ex)
            {
                CLogger.Error(ex);
            }
        }

       
        private void border1_MouseLeftButtonUp_1(object sender, MouseButtonEventArgs e)
        {
            // Any other data context type, including null, is ignored.
            if (this.DataContext as CContactPictureExt != null)
                ViewModelLocator.Preferences.Video.SELDAREXAvatar.Command_SelectAvatar.Execute(this.DataContext as CContactPictureExt);
          
        }

      

      
    }
}
