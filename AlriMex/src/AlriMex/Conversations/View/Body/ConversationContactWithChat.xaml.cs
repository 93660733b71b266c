/*
 * Adjusts the host window for the combined contact and chat body. On load it finds the window if
 * none was assigned, remembers its width and raises its height to at least 450. Clear restores
 * only the remembered width.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Browser;
using ZenvoTec.ViewModels;
using ZenvoTec.ViewModels.Conversations;
using TWS_Logger;

namespace AlriMex.Conversations.View.Body
{
    public partial class ConversationContactWithChat : UserControl, IBody
    {
        private double lastWidth;
        public Window Currentwindow;
        public ConversationContactWithChat()
        {
            InitializeComponent();
            Loaded += new RoutedEventHandler(ConversationContactWithChat_Loaded);
        }

        private void ConversationContactWithChat_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                //Resize window
                if (Currentwindow == null)
                    Currentwindow = Window.GetWindow(this);

                // The width is saved so Clear can undo any width change made while this body is
                // shown.
                lastWidth = Currentwindow.Width;

                // 450 is a minimum, so taller windows keep their height.
                if (Currentwindow.Height < 450)
                    Currentwindow.Height = 450;
            }catch(Exception ex)
            {
                CLogger.Error(ex);
            }
        }

        public void Clear()
        {
            try
            {
                //Resize window
                if (Currentwindow != null)
                {
                    // Height is not restored, only the width.
                    Currentwindow.Width = lastWidth;
                }
            }catch(Exception ex)
            {
                CLogger.Error(ex);
            }
        }
    }
}
