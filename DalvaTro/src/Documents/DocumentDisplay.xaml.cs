/*
 * Shows a person's documents in a frame and switches that frame to the details page when a
 * matching message arrives. Once loaded, it reads the person from the CDocumentsViewModel data
 * context and subscribes through the MVVM Light messenger. The handler ignores the message content
 * and only navigates.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Messaging;
using SELDAREX_Localizing.Languages;
using ZenvoTec;
using ZenvoTec.Extensions;
using ZenvoTec.ViewModels;
using ZenvoTec.ViewModels.CallerModels.Contacts;
using ZenvoTec.ViewModels.CallerModels.Documents;
using DalvaTro.Messaging;
using DalvaTro.Pages;
using DalvaTro.Pages.Contacts;

namespace DalvaTro.Documents
{
    public partial class DocumentDisplay : UserControl
    {
        public DocumentDisplay()
        {
            InitializeComponent();            
            this.Loaded += new RoutedEventHandler(DocumentDisplay_Loaded);
        }

        void DocumentDisplay_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.DataContext != null)
            {
                var itemPerson = (this.DataContext as CDocumentsViewModel).Person;
                // The token joins ShowDocument with the person's GUID, so only messages sent for
                // this person arrive; the main window is registered as the recipient.
                Messenger.Default.Register<GalaSoft.MvvmLight.Messaging.NotificationMessage<CDocumentsToDisplay>>(Application.Current.MainWindow, "ShowDocument" + itemPerson.PersonGuid, onReceiveDocument);
            }
        }
        
        private void onReceiveDocument(GalaSoft.MvvmLight.Messaging.NotificationMessage<CDocumentsToDisplay> e)
        {
            MainFrame.Navigate(new Uri("/Details", UriKind.Relative));
        }
    }
}
