/*
 * Registers the CTI action bar under its name in ViewModelLocator.Debug when constructed and
 * removes it when finalized. Constructor and finalizer errors are logged.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using TWS_Logger;
using ZenvoTec;

namespace AlriMex.Conversations.View
{
    public partial class ConversationCtiActionBar : UserControl
    {
        public ConversationCtiActionBar()
        {
            // This runs before InitializeComponent, so registration happens even when loading the
            // markup fails.
            ViewModelLocator.Debug.Add("ConversationCtiActionBar");
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        ~ConversationCtiActionBar()
        {
            try
            {
                ViewModelLocator.Debug.Destroy("ConversationCtiActionBar");
            }
            catch (Exception ex)
            {
                CLogger.Error(ex);
            }
        }
    }
}
